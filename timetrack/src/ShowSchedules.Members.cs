using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using track.domain.Entities;
using track.domain.interfaces.services;

namespace time.track
{
    public partial class ShowSchedules
    {
        private DevExpress.XtraGrid.GridControl gridControlBreaks;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewBreaks;

        /// <summary>Reloads the schedules (refreshForm) before repainting.</summary>
        public override void Refresh()
        {
            refreshForm();
            base.Refresh();
        }

        /// <summary>The schedule chosen in the list (the edit and consult dialogs' schedule).</summary>
        internal ScheduleDto GetSelectedSchedule() =>
            serviceFactory.ScheduleService.GetSchedulesByName(GetSelectedScheduleName()).FirstOrDefault(s => s.Id == (Guid)gridView1.GetRowCellValue(gridView1.GetSelectedRows().First(), "Id"));
    }

    public static partial class serviceFactory
    {
        public static global::track.application.services.ScheduleService ScheduleService { get; } = new global::track.application.services.ScheduleService();
    }

    public partial class EmployeeAuthenticationService
    {
        /// <summary>How many employees work this schedule today (their profile's schedule for the day).</summary>
        public int countEmployeeUsingSchedule(Guid idSchedule)
        {
            return Parametro.appLogic.Logic.ScheduleRepository.GetEmployeesOnScheduleOnDate(DateTime.Today, idSchedule).Count;
        }
    }

    public static partial class ResourceLoader
    {
        public static string MESSAGEBOX_REMOVE_SCHEDULE => GetString(nameof(MESSAGEBOX_REMOVE_SCHEDULE));
        public static string Register_Deleted => GetString(nameof(Register_Deleted));
        public static string Register_DeleteError => GetString(nameof(Register_DeleteError));
        public static string Register_Saved => GetString(nameof(Register_Saved));
    }

    /// <summary>
    /// The schedule dialogs of the schedules screen: a name, an abbreviation, the entry and exit hours
    /// and whether the schedule is exempt (Isento). AddNewSchedule creates one, EditSchedule changes
    /// the selected one, ConsultSchedule shows it read-only with its breaks. A schedule needs a name.
    /// </summary>
    public class ScheduleDialog : XtraForm
    {
        protected readonly TextEdit textEditName = new TextEdit { Name = "textEditName" };
        protected readonly TextEdit textEditAbbreviation = new TextEdit { Name = "textEditAbbreviation" };
        protected readonly TimeEdit timeEditEntryHour = new TimeEdit { Name = "timeEditEntryHour" };
        protected readonly TimeEdit timeEditExitHour = new TimeEdit { Name = "timeEditExitHour" };
        protected readonly CheckEdit checkEditIsento = new CheckEdit { Name = "checkEditIsento" };
        protected readonly SimpleButton simpleButtonSave = new SimpleButton { Name = "simpleButtonSave" };
        protected readonly ShowSchedules owner;
        protected ScheduleDto schedule;

        protected ScheduleDialog(ShowSchedules owner, ScheduleDto schedule)
        {
            this.owner = owner;
            this.schedule = schedule;
            simpleButtonSave.Text = Properties.Resources.btn_save;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.AddRange(new Control[] { textEditName, textEditAbbreviation, timeEditEntryHour, timeEditExitHour, checkEditIsento, simpleButtonSave });
            Controls.Add(panel);
            textEditName.Text = schedule.Name;
            textEditAbbreviation.Text = schedule.Abbreviation;
            timeEditEntryHour.EditValue = schedule.EntryHour;
            timeEditExitHour.EditValue = schedule.ExitHour;
            checkEditIsento.Checked = schedule.Isento;
            simpleButtonSave.Click += simpleButtonSave_Click;
        }

        private void simpleButtonSave_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(textEditName.Text))
            {
                XtraMessageBox.Show(Resources.nameIsRequired, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            schedule.Name = textEditName.Text.Trim();
            schedule.Abbreviation = textEditAbbreviation.Text;
            schedule.EntryHour = global::track.domain.Constants.AppConstants.GetMinimunDate() + ((DateTime)timeEditEntryHour.EditValue).TimeOfDay;
            schedule.ExitHour = global::track.domain.Constants.AppConstants.GetMinimunDate() + ((DateTime)timeEditExitHour.EditValue).TimeOfDay;
            schedule.Isento = checkEditIsento.Checked;
            if (serviceFactory.ScheduleService.SaveSchedule(schedule))
            {
                DialogResult = DialogResult.OK;
            }
        }
    }

    public class AddNewSchedule : ScheduleDialog
    {
        /// <summary>The break types the new schedule's breaks may take.</summary>
        public List<BreakTypeDto> BreakTypes { get; }

        public AddNewSchedule(ShowSchedules owner, List<BreakTypeDto> breakTypes) : base(owner, new ScheduleDto())
        {
            BreakTypes = breakTypes;
        }
    }

    public class EditSchedule : ScheduleDialog
    {
        public EditSchedule(ShowSchedules owner) : base(owner, owner.GetSelectedSchedule())
        {
        }
    }

    public class ConsultSchedule : ScheduleDialog
    {
        public ConsultSchedule(ShowSchedules owner) : base(owner, owner.GetSelectedSchedule())
        {
            foreach (Control control in new Control[] { textEditName, textEditAbbreviation, timeEditEntryHour, timeEditExitHour, checkEditIsento })
            {
                control.Enabled = false;
            }
            simpleButtonSave.Visible = false;
        }
    }
}

namespace track.domain.custom
{
    /// <summary>The product a message of the main window belongs to.</summary>
    public enum TrackProduct
    {
        Time,
        Access
    }
}

namespace track.domain.interfaces.services
{
    /// <summary>The kind of schedule the schedules service lists: the ordinary ones or the school timetables.</summary>
    public enum ScheduleType
    {
        Default,
        School
    }
}

namespace track.application.services
{
    /// <summary>
    /// The work schedules (table Schedules) and their breaks as the schedules screen reaches them
    /// (serviceFactory.ScheduleService), over 002's Logic and 013's ScheduleRepository.
    /// </summary>
    public class ScheduleService
    {
        private static global::track.composition.Logic Logic => global::time.track.Parametro.appLogic.Logic;

        private static IEnumerable<ScheduleDto> Schedules() => Logic.CrudService.GetAll<ScheduleDto>().Where(s => s.DeletedAt == null);

        public List<BreakTypeDto> getAllBreakTypes() => Logic.CrudService.GetAll<BreakTypeDto>().Where(b => b.DeletedAt == null).ToList();

        /// <summary>The schedules of this kind (school timetables or the others).</summary>
        public List<ScheduleDto> GetSchedulesByName(ScheduleType type) => Schedules().Where(s => s.SchoolSchedule == (type == ScheduleType.School)).ToList();

        /// <summary>The schedules with this name.</summary>
        public List<ScheduleDto> GetSchedulesByName(string name) => Schedules().Where(s => s.Name == name).ToList();

        public List<BreakDto> getAllScheduleBreaks(Guid idSchedule) => Logic.ScheduleRepository.GetBreakListDtoBySchedule(idSchedule);

        /// <summary>Whether this is the program's own schedule, named "Default".</summary>
        public bool IsDefault(string name) => name == "Default";

        /// <summary>Stores a new schedule (one without an id) or writes a changed one; the schedules the work plans read are loaded again, as the portal does.</summary>
        public bool SaveSchedule(ScheduleDto schedule)
        {
            bool saved;
            if (schedule.Id != Guid.Empty)
            {
                saved = Logic.CrudService.Update(schedule);
            }
            else
            {
                schedule.Id = Guid.NewGuid();
                schedule.Enabled = true;
                saved = Logic.CrudService.Add(schedule);
            }
            Logic.AuxiliarTables.Schedules = Logic.CrudService.GetAll<ScheduleDto>().OrderBy(x => x.Name).ToList();
            return saved;
        }

        /// <summary>Marks the schedule deleted.</summary>
        public bool DeleteSchedule(ScheduleDto schedule)
        {
            ScheduleDto stored = Logic.CrudService.Get<ScheduleDto>(schedule.Id);
            if (stored == null || stored.DeletedAt != null)
            {
                return false;
            }
            stored.DeletedAt = DateTime.Now;
            return Logic.CrudService.Update(stored);
        }
    }
}

namespace track.infrastructure.reporting.templates
{
    /// <summary>
    /// A schedule (or a work plan) and its breaks on a date, for printing: a header line with the
    /// title and the date, then the breaks.
    /// </summary>
    public class ScheduledEmployeeBreakReport : XtraReport
    {
        public ScheduledEmployeeBreakReport(System.Windows.Forms.Form owner, string header, string footer, string title, string breaks, DateTime date, bool showBreaks)
        {
            var band = new DetailBand();
            band.Controls.Add(new XRLabel { Name = "xrLabelTitle", Text = header + title + " " + date.ToString("yyyy-MM-dd") + footer });
            if (showBreaks)
            {
                band.Controls.Add(new XRLabel { Name = "xrLabelBreaks", Text = breaks ?? string.Empty });
            }
            Bands.Add(band);
        }
    }
}

namespace track.infrastructure.reporting.view.preview
{
    /// <summary>The report preview of the reporting part: the desktop's preview window does the work.</summary>
    public class ReportPreview : global::time.track.ReportPreview
    {
        public ReportPreview(XtraReport report) : base(report)
        {
        }
    }
}
