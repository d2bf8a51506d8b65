using track.application.Interfaces;

namespace track.application.Reporting
{
    /// <summary>
    /// Base of the report builders: holds the logic context they read through, with shortcuts to
    /// the CRUD service and the work resume repository.
    /// </summary>
    public abstract class ReportBase
    {
        protected ReportBase(ILogicContext logic)
        {
            pLogic = logic;
        }

        protected ILogicContext pLogic { get; }

        protected ICrudService CrudService => pLogic.CrudService;

        protected IWorkResumeRepository WorkResumeRepository => pLogic.WorkResumeRepository;

        protected Logic.Core Core => pLogic.Core;
    }
}
