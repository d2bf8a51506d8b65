using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using time.track.Administration;
using track.domain.Entities;
using Resx = global::track.resources.Resources.Localization.Resx;

namespace time.track
{
    // The members the automatic ins/outs and contingents popups of the employee data assignment
    // screen call: their lookups, texts and message boxes, the program's date and the company's
    // options; what they save is given to the employees by the screen's OK (EmployeesDataAssignment.Members.cs).

    public partial class EmployeesDataAssignmentAutomaticInOut
    {
        /// <summary>
        /// The movement kinds as the popup reads them ("11" an entry, any other an exit), the days of the
        /// week with the numbers the automatic ins/outs store (1 Sunday .. 7 Saturday) and the two
        /// assiduity items the same combo holds.
        /// </summary>
        private void fillLookUps()
        {
            var kinds = new DataTable();
            kinds.Columns.Add("Id", typeof(string));
            kinds.Columns.Add("Name", typeof(string));
            kinds.Rows.Add("11", "IN");
            kinds.Rows.Add("12", "OUT");
            lookUpEditMovType.Properties.DataSource = kinds;
            lookUpEditMovType.Properties.ValueMember = "Id";
            lookUpEditMovType.Properties.DisplayMember = "Name";
            lookUpEditMovType.EditValue = "11";
            foreach (WeekDayDto day in WeekDayDto.GetData())
            {
                checkedComboBoxEdit.Properties.Items.Add(new CheckedListBoxItem(day.Id, day.Name, CheckState.Unchecked, true));
            }
            checkedComboBoxEdit.Properties.Items.Add(new CheckedListBoxItem("movTypeId", EmployeesDataAssignmentTexts.Get("MovTypeId"), CheckState.Unchecked, true));
            checkedComboBoxEdit.Properties.Items.Add(new CheckedListBoxItem("movTypeJorney", EmployeesDataAssignmentTexts.Get("MovTypeJorney"), CheckState.Unchecked, true));
            timeEdit1.EditValue = TimeSpan.Zero;
            timeEditrandomTime.EditValue = TimeSpan.Zero;
        }
    }

    public partial class EmployeesDataAssignmentContingents
    {
        /// <summary>
        /// The contingents of the database, and the calculation, period and days-or-hours lists with the
        /// texts and numbers the portal edits them with (ContingentCalcValuesDto, ContingentPeriodDto,
        /// ContingentDaysOrHoursDto), each at the position of its number, since the popup stores the
        /// position (ItemIndex); 0 is the portal's empty value.
        /// </summary>
        private void fillLookUps()
        {
            lookUpEditContingent.Properties.DataSource = Program.gConnection.CrudService.GetAll<ContingentDto>().Where(c => c.DeletedAt == null).OrderBy(c => c.Name).ToList();
            lookUpEditContingent.Properties.ValueMember = "IdContingent";
            lookUpEditContingent.Properties.DisplayMember = "Name";
            lookUpEditContingentCalc.Properties.DataSource = new[] { new ContingentCalcValuesDto { Name = "" } }.Concat(ContingentCalcValuesDto.GetData().OrderBy(c => c.CalcValues)).ToList();
            lookUpEditContingentCalc.Properties.ValueMember = "CalcValues";
            lookUpEditContingentCalc.Properties.DisplayMember = "Name";
            lookUpEditContingentPeriod.Properties.DataSource = new[] { new ContingentPeriodDto { Name = "" } }.Concat(ContingentPeriodDto.GetData().OrderBy(p => p.Period)).ToList();
            lookUpEditContingentPeriod.Properties.ValueMember = "Period";
            lookUpEditContingentPeriod.Properties.DisplayMember = "Name";
            lookUpEditContingentDaysOrHours.Properties.DataSource = ContingentDaysOrHoursDto.GetData().OrderBy(d => d.DaysOrHours).ToList();
            lookUpEditContingentDaysOrHours.Properties.ValueMember = "DaysOrHours";
            lookUpEditContingentDaysOrHours.Properties.DisplayMember = "Name";
        }
    }

    /// <summary>The company's last processing of movements: this program's database keeps none (the popups then keep their own dates).</summary>
    public partial class CompanyTrack
    {
        public DateTime? LastProcessingMovements { get; set; }
    }

    public partial class FormMain
    {
        /// <summary>An option of the clock company (such as LAST_CALC): this program's database keeps no such options.</summary>
        public string getOptionClockCompanyHashTable(string key) => null;
    }

    public partial class FormDefault
    {
        /// <summary>The date a text gives; DateTime.MinValue when it gives none.</summary>
        public DateTime parseDateTime(string text) => DateTime.TryParse(text, out DateTime date) ? date : DateTime.MinValue;
    }

    /// <summary>The program's clock.</summary>
    public static class ApplicationDateTime
    {
        public static DateTime getAppNow() => DateTime.Now;
    }

    /// <summary>The warnings and errors of the screens, in the program's message box.</summary>
    public static class JchartMessageBoxFactory
    {
        public static void showWarning(string text) => XtraMessageBox.Show(text, LanguageResource.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);

        public static void showError(string text) => XtraMessageBox.Show(text, LanguageResource.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    public static partial class LanguageResource
    {
        public static string Period => Resx.Period;
        public static string Days => Resx.Days;
        public static string Hours => Resx.Hours;
        public static string Movements => Resx.Movements;
        public static string True => EmployeesDataAssignmentTexts.Get("True");
        public static string False => EmployeesDataAssignmentTexts.Get("False");
        public static string AccordingScheduling => EmployeesDataAssignmentTexts.Get("AccordingScheduling");
        public static string AddPastInOutStatements => EmployeesDataAssignmentTexts.Get("AddPastInOutStatements");
        public static string AutoInOutsLegend => EmployeesDataAssignmentTexts.Get("AutoInOutsLegend");
        public static string AutomaticAssiduities => EmployeesDataAssignmentTexts.Get("AutomaticAssiduities");
        public static string CalcLimitValidation => EmployeesDataAssignmentTexts.Get("CalcLimitValidation");
        public static string Deseja_prosseguir => EmployeesDataAssignmentTexts.Get("Deseja_prosseguir");
        public static string Esta_opera_o_tem_a_finalidade_de_adicionar_movimentos_de_Entrada_e_Sa_da_de_forma_autom_tica => EmployeesDataAssignmentTexts.Get("AutoInOutsPurpose");
        public static string IsMarkedAsAnOfficialHoliday => EmployeesDataAssignmentTexts.Get("IsMarkedAsAnOfficialHoliday");
        public static string MapServicesAndEmployeeContingentWithValidIds => EmployeesDataAssignmentTexts.Get("MapServicesAndEmployeeContingentWithValidIds");
        public static string MapServicesAndJourneyWithValidIds => EmployeesDataAssignmentTexts.Get("MapServicesAndJourneyWithValidIds");
        public static string NotificationServicesWillBeDeactivated => EmployeesDataAssignmentTexts.Get("NotificationServicesWillBeDeactivated");
        public static string SelectLimitDateTomorrowOrLess => EmployeesDataAssignmentTexts.Get("SelectLimitDateTomorrowOrLess");
        public static string StartDateCannotBeGreaterThanEndDate => EmployeesDataAssignmentTexts.Get("StartDateCannotBeGreaterThanEndDate");
        public static string TheContingent => EmployeesDataAssignmentTexts.Get("TheContingent");
        public static string YouCannotInsertContingentsAbove => EmployeesDataAssignmentTexts.Get("YouCannotInsertContingentsAbove");
        public static string YouHaveToSelectAcontingent => EmployeesDataAssignmentTexts.Get("YouHaveToSelectAcontingent");
        public static string YouHaveToSelectAendDate => EmployeesDataAssignmentTexts.Get("YouHaveToSelectAendDate");
        public static string YouHaveToSelectAstartDate => EmployeesDataAssignmentTexts.Get("YouHaveToSelectAstartDate");
        public static string YouMustSelectTypeMov => EmployeesDataAssignmentTexts.Get("YouMustSelectTypeMov");
    }
}

namespace track.application.Services.BaseDados
{
    /// <summary>The company's calendar of processed days: this program's database keeps no processing record, so today is the first day not processed.</summary>
    public static class CalendarsService
    {
        public static DateTime GetFirstDateNotProcessedForCompany(Guid companyKey) => DateTime.Today;
    }
}

namespace track.application.Services.ContingentsIntegration
{
    /// <summary>
    /// The cache of an outside contingents integration (the date up to which it holds contingents):
    /// not part of this program, whose database holds no such cache; as for a database without a
    /// cache, there is no limit (null).
    /// </summary>
    public class ContingentsIntegrationDb
    {
        public DateTime? GetCacheMaxDate(Guid idContingent, Guid companyKey) => null;
    }
}

namespace track.DataAccessShared.Services
{
    public static partial class CompaniesService
    {
        /// <summary>
        /// Whether every automatic movement kind has its code in the outside integration's journey
        /// configuration (false lists those without): this program has no such integration, so none is missing.
        /// </summary>
        public static bool IntegrationCodeIsInconsistentForAutomaticMovs(Guid companyKey, out List<Guid?> idsMovKindsNotInJornadaAutomaticMovConfiguration)
        {
            idsMovKindsNotInJornadaAutomaticMovConfiguration = new List<Guid?>();
            return true;
        }

        /// <summary>The same for a contingent in the integration's employee contingents: none is missing here.</summary>
        public static bool ContingentIntegrationCodeIsInconsistentForAutomaticContingentConfiguration(string idContingent, out Guid? idContingentNotInContingentEmployees)
        {
            idContingentNotInContingentEmployees = null;
            return true;
        }
    }
}

namespace track.infrastructure.logging.Domain.Entities
{
    public enum LoggingTypes { SetInsertEmployeeMovementEntry }

    public enum LoggingServiceTypes { employee }

    public enum LoggingServiceStatus { OK }

    /// <summary>An entry of the log of what the screens do for a company.</summary>
    public class LogEntry
    {
        public Guid companyId { get; set; }
        public LoggingTypes type { get; set; }
        public LoggingServiceTypes serviceType { get; set; }
        public string companyTrackName { get; set; }
        public string device { get; set; }
        public DateTime createDate { get; set; }
        public DateTime updateDate { get; set; }
        public string description { get; set; }
        public string output { get; set; }
        public LoggingServiceStatus status { get; set; }
    }
}

namespace track.infrastructure.logging.Application
{
    /// <summary>Writes the screens' log entries to the program's log (AppLog).</summary>
    public class FileLoggingServices
    {
        public void Log(global::track.infrastructure.logging.Domain.Entities.LogEntry entry)
        {
            AppLog.Log.Info($"{entry.companyTrackName} {entry.serviceType} {entry.type} {entry.status}: {entry.description}");
        }
    }
}
