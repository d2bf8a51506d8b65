/*
 * Gives the construction screens their host control and their data access. ToolBase stacks a tree
 * panel and five tool-bar panels and hands the screens the main window's menu and current screens.
 * Facade builds one reason facade over Logic's CrudService and one school-schedule facade over the
 * DataLayer, and all screens share them. ReasonFacade saves reasons in two steps: SetContingents
 * stores the chosen contingents, then UpdateOrInsert writes the reason, its links and the cached
 * Logic.AuxiliarTables.Reasons list. SchoolSchedulesFacade maps DataTable rows to
 * SchoolScheduleRecord and reads each saved schedule back after writing it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using track.domain.Entities;
using track.domain.PO.Response;

namespace time.track.Construction
{
    /// <summary>
    /// The host of the construction screens (reasons, school schedules) in the main window: its side
    /// bar (the menu), its tree and tool bars, and the screens it shows. Shown again, it is the main
    /// page: the open screen closes.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class ToolBase : XtraUserControl
    {
        private readonly FormMain main;
        /// <summary>
        /// Docked Fill and first in the collection, so WinForms docks it last and it takes whatever
        /// space the Top-docked tool bars leave.
        /// </summary>
        private readonly PanelControl layoutTreeView = new PanelControl { Name = "layoutTreeView", Dock = DockStyle.Fill };
        private readonly PanelControl toolBarAlterations = new PanelControl { Name = "toolBarAlterations", Dock = DockStyle.Top };
        private readonly PanelControl toolBarVacations = new PanelControl { Name = "toolBarVacations", Dock = DockStyle.Top };
        private readonly PanelControl toolBarTimeBalancesRules = new PanelControl { Name = "toolBarTimeBalancesRules", Dock = DockStyle.Top };
        private readonly PanelControl toolBarDelegations = new PanelControl { Name = "toolBarDelegations", Dock = DockStyle.Top };
        private readonly PanelControl toolBarSchoolSchedules = new PanelControl { Name = "toolBarSchoolSchedules", Dock = DockStyle.Top };

        public ToolBase(FormMain main)
        {
            this.main = main;
            Name = "toolBase";
            // The order matters for docking: the last control added docks first, so
            // toolBarSchoolSchedules sits highest and layoutTreeView fills the rest.
            Controls.AddRange(new Control[] { layoutTreeView, toolBarAlterations, toolBarVacations, toolBarTimeBalancesRules, toolBarDelegations, toolBarSchoolSchedules });
        }

        public FormMain getFormMain() => main;
        /// <summary>
        /// The side bar is the main window's menu panel, not a child of this control.
        /// </summary>
        public Control getsideBar() => main.panelMenu;
        public Control getLayoutTreeView() => layoutTreeView;
        public Control getToolBarAlterations() => toolBarAlterations;
        public Control getToolBarVacations() => toolBarVacations;
        public Control getToolBarTimeBalancesRules() => toolBarTimeBalancesRules;
        public Control getToolBarDelegations() => toolBarDelegations;
        public Control getToolBarSchoolSchedules() => toolBarSchoolSchedules;

        /// <summary>The screens as they are now (not reloaded).</summary>
        public ShowReasons getShowReasons() => main.ShowReasonsScreen;
        public DetailReasons getDetailReasons() => main.DetailReasonsScreen;
        public ShowSchoolSchedules getShowSchoolSchedules() => main.ShowSchoolSchedulesScreen;

        /// <summary>
        /// Because this hides rather than overrides Control.Show, a call through a Control-typed
        /// reference runs only base.Show and leaves the main page open.
        /// </summary>
        public new void Show()
        {
            main.closePaginaPrincipal();
            base.Show();
        }
    }

    /// <summary>
    /// The services of the construction screens (GetFacade()): reasons over 002's CrudService, school
    /// schedules over 016's DataLayer, both on the program's database.
    /// </summary>
    public class Facade
    {
        /// <summary>
        /// Built once in the constructor, so every caller of the getters gets the same instances.
        /// </summary>
        private readonly ReasonFacade reasons;
        private readonly SchoolSchedulesFacade schoolSchedules;
        private readonly ConnectionFacade connection;

        /// <summary>
        /// Kept for GetCostCenters, which reads through the CrudService directly instead of through
        /// a sub-facade.
        /// </summary>
        private readonly global::track.composition.Logic logic;

        public Facade(global::track.composition.Logic logic, DataLayer.DataLayer dataLayer)
        {
            this.logic = logic;
            reasons = new ReasonFacade(logic);
            schoolSchedules = new SchoolSchedulesFacade(dataLayer);
            connection = new ConnectionFacade(dataLayer);
        }

        public ReasonFacade getReasonFacade() => reasons;

        /// <summary>The stored cost centres, by name.</summary>
        public List<CostCenterDto> GetCostCenters()
        {
            // Rows with a DeletedAt value are left out, so soft-deleted cost centres never reach
            // the screens.
            return logic.CrudService.GetAll<CostCenterDto>().Where(c => c.DeletedAt == null).OrderBy(c => c.Name).ToList();
        }
        public SchoolSchedulesFacade getSchoolSchedulesFacade() => schoolSchedules;
        public ConnectionFacade getConnectionFacade() => connection;
    }

    /// <summary>The program's database connection, for the loggers.</summary>
    public class ConnectionFacade
    {
        public ConnectionFacade(DataLayer.DataLayer dataLayer)
        {
            DataLayer = dataLayer;
        }

        public DataLayer.DataLayer DataLayer { get; }
    }

    /// <summary>
    /// The reasons, as the portal keeps them: added or updated with the CrudService, and kept in
    /// Logic.AuxiliarTables.Reasons (sorted by name) for the other screens.
    /// </summary>
    public class ReasonFacade
    {
        private readonly global::track.composition.Logic logic;

        public ReasonFacade(global::track.composition.Logic logic)
        {
            this.logic = logic;
        }

        public List<ReasonDto> GetAll()
        {
            // Same soft-delete filter as the cost centres; the result is a new list, so sorting or
            // editing it does not touch the store.
            return logic.CrudService.GetAll<ReasonDto>().Where(r => r.DeletedAt == null).OrderBy(r => r.Name).ToList();
        }

        public ReasonDto Find(string id)
        {
            // An id that is not a GUID returns null without querying the store.
            return Guid.TryParse(id, out Guid guid) ? logic.CrudService.Get<ReasonDto>(guid) : null;
        }

        public List<ContingentDto> GetContingents()
        {
            return logic.CrudService.GetAll<ContingentDto>().Where(c => c.DeletedAt == null).ToList();
        }

        /// <summary>How many levels the deepest chain of superiors has.</summary>
        public int GetMaxSuperiorLevels()
        {
            return logic.EmployeeRepository.GetMaxEmployeeSuperior();
        }

        public List<ReasonContingentDto> GetReasonContingents(Guid idReasons)
        {
            // Links are found by the IdReasons column, and soft-deleted links are dropped.
            return logic.CrudService.GetByColumn<ReasonContingentDto>(idReasons, "IdReasons").Where(c => c.DeletedAt == null).ToList();
        }

        /// <summary>A reason with no id is added under a new one; one with an id is updated.</summary>
        public ReasonResponse UpdateOrInsert(ReasonDto reason)
        {
            // Guid.Empty marks a reason not yet stored; the new id is assigned before Add, so the
            // stored row and the caller's object carry the same id.
            bool insert = reason.IdReasons == Guid.Empty;
            if (insert)
            {
                reason.IdReasons = Guid.NewGuid();
            }
            bool success = insert ? logic.CrudService.Add(reason) : logic.CrudService.Update(reason);
            if (!success)
            {
                if (insert)
                {
                    // Resetting the id after a failed Add keeps the next save an insert instead of
                    // an update of a row that was never written.
                    reason.IdReasons = Guid.Empty;
                }
                // A failed save returns here before SaveContingents, so the pending contingents
                // stay set for the next attempt.
                return new ReasonResponse(false, global::time.track.Resources.ResourceManager.GetString("Error") ?? "Error", reason);
            }
            SaveContingents(reason.IdReasons);
            var reasons = logic.AuxiliarTables?.Reasons;
            if (reasons != null)
            {
                // Remove then add keeps exactly one cached copy per id, whether the reason was new
                // or updated; the sort keeps the list in name order.
                reasons.RemoveAll(r => r.IdReasons == reason.IdReasons);
                reasons.Add(reason);
                reasons.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.CurrentCulture));
            }
            return new ReasonResponse(true, string.Empty, reason);
        }

        /// <summary>
        /// Null means "leave links alone"; set by SetContingents and cleared after each successful
        /// save, so one choice applies to one saved reason only.
        /// </summary>
        private List<Guid> pendingContingents;

        /// <summary>The contingents the next saved reason is linked to (as read from the details).</summary>
        public void SetContingents(IEnumerable<Guid> idContingents)
        {
            // Copied into a new list, so later changes to the caller's sequence do not affect the
            // save.
            pendingContingents = idContingents.ToList();
        }

        /// <summary>As the portal does: links added for the contingents chosen, removed for those no longer chosen.</summary>
        private void SaveContingents(Guid idReasons)
        {
            if (pendingContingents == null)
            {
                return;
            }
            // Example: existing links to A and B, pending B and C: C gets a new link, A's link is
            // deleted, B is untouched. An empty pending list deletes every link.
            List<ReasonContingentDto> existing = GetReasonContingents(idReasons);
            // Except yields distinct ids, so a contingent listed twice still gets one link.
            foreach (Guid idContingent in pendingContingents.Except(existing.Select(r => r.IdContingent)))
            {
                logic.CrudService.Add(new ReasonContingentDto { IdReasonsContingent = Guid.NewGuid(), IdContingent = idContingent, IdReasons = idReasons });
            }
            foreach (ReasonContingentDto link in existing.Where(r => !pendingContingents.Contains(r.IdContingent)))
            {
                logic.CrudService.Delete<ReasonContingentDto>(link.IdReasonsContingent);
            }
            pendingContingents = null;
        }

        public bool Delete(Guid idReasons)
        {
            bool deleted = logic.CrudService.Delete<ReasonDto>(idReasons);
            if (deleted)
            {
                // The cache changes only when the store delete succeeded, so the list never drops
                // a reason that is still stored.
                logic.AuxiliarTables?.Reasons?.RemoveAll(r => r.IdReasons == idReasons);
            }
            return deleted;
        }
    }

    /// <summary>A school schedule (a class of a course) as the screens read it.</summary>
    public class SchoolScheduleRecord
    {
        /// <summary>
        /// Kept as a string because the DataLayer takes and returns schedule ids as text.
        /// </summary>
        public string Id { get; set; }
        public string Name { get; set; }
        public string Course { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Matter { get; set; }
        public string AcademicGroup { get; set; }
        public int Number { get; set; }
        public string NumberCourse { get; set; }
        /// <summary>
        /// CostCenter holds the idCostCenter column and CostCenterName the costCenter column; see
        /// ToRecord.
        /// </summary>
        public string CostCenter { get; set; }
        public string CostCenterName { get; set; }
        public string Model { get; set; }
        public string Section { get; set; }
    }

    /// <summary>The school schedules, over 016's DataLayer (table SchoolSchedules).</summary>
    public class SchoolSchedulesFacade
    {
        private readonly DataLayer.DataLayer dataLayer;

        public SchoolSchedulesFacade(DataLayer.DataLayer dataLayer)
        {
            this.dataLayer = dataLayer;
        }

        public List<SchoolScheduleRecord> GetAll()
        {
            DataTable table = dataLayer.GetAllSchoolSchedules();
            // A null table gives an empty list, so callers can bind the result without a null
            // check.
            return table == null ? new List<SchoolScheduleRecord>() : table.Rows.Cast<DataRow>().Select(ToRecord).ToList();
        }

        public SchoolScheduleRecord GetSchoolScheduleById(string idSchoolSchedules)
        {
            DataTable table = dataLayer.GetSchoolSchedulesById(idSchoolSchedules);
            // Only the first matching row is read; a null or empty table gives null.
            return table == null || table.Rows.Count == 0 ? null : ToRecord(table.Rows[0]);
        }

        public SchoolScheduleRecord Find(string idSchoolSchedules) => GetSchoolScheduleById(idSchoolSchedules);

        /// <summary>With no id the schedule is added (and the id kept in the response), else changed.</summary>
        public ServiceResponse<SchoolScheduleRecord> UpdateOrInsert(string idSchoolSchedules, string name, string course, DateTime start, DateTime end,
            string matter, string academicGroup, string number, string numberCourse, string idCostCenter, string model, string section)
        {
            bool success;
            if (string.IsNullOrEmpty(idSchoolSchedules))
            {
                idSchoolSchedules = dataLayer.addSchoolSchedules(idCostCenter, number, name, numberCourse, academicGroup, matter, start, end, section, model, course);
                // addSchoolSchedules returns the new id as text, and "-1" signals failure.
                success = idSchoolSchedules != "-1";
            }
            else
            {
                // changeSchoolSchedules returns a number; any value of zero or more counts as
                // success.
                success = dataLayer.changeSchoolSchedules(idSchoolSchedules, idCostCenter, number, name, numberCourse, academicGroup, matter, start, end, section, model, course) >= 0;
            }
            // The record is read back so the response carries the stored values, including the id
            // assigned on insert.
            var saved = success ? GetSchoolScheduleById(idSchoolSchedules) : null;
            // Success needs both the write and the read-back: if the write works but the read
            // returns null, the response fails with an empty message.
            return new ServiceResponse<SchoolScheduleRecord>(success && saved != null, success ? string.Empty : (global::time.track.Resources.ResourceManager.GetString("Error") ?? "Error"), saved);
        }

        private static SchoolScheduleRecord ToRecord(DataRow row)
        {
            // A missing column or a DBNull value gives null, so tables without some columns still
            // map.
            string Text(string column) => row.Table.Columns.Contains(column) && row[column] != DBNull.Value ? Convert.ToString(row[column]) : null;
            // Missing or DBNull times become DateTime.MinValue, not an error.
            DateTime Time(string column) => row.Table.Columns.Contains(column) && row[column] != DBNull.Value ? Convert.ToDateTime(row[column]) : DateTime.MinValue;
            // Number is parsed from text: "12" gives 12, while a null or non-numeric value such as
            // "x" gives 0.
            return new SchoolScheduleRecord
            {
                Id = Text("idSchoolSchedules"),
                Name = Text("name"),
                Course = Text("course"),
                Start = Time("startTime"),
                End = Time("endTime"),
                Matter = Text("matter"),
                AcademicGroup = Text("academicGroup"),
                Number = int.TryParse(Text("number"), out int n) ? n : 0,
                NumberCourse = Text("courseNumber"),
                CostCenter = Text("idCostCenter"),
                CostCenterName = Text("costCenter"),
                Model = Text("model"),
                Section = Text("classSection"),
            };
        }
    }
}
