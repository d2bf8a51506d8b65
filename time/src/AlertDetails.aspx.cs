/*
 * Creates or edits a single alert: its schedule, message templates, type-specific properties and
 * the employees linked to it. Page_Load checks access and, on the first GET only, binds the type
 * combo and day list, then either presets the employee tree for a new alert or loads the stored
 * one through BindDetails. Choosing a type runs LoadScreen, which shows that type's property
 * controls, rebuilds the property list and, only when the query string has no idAlerts, fills
 * default Portuguese templates through FillTemplates. ButtonAdd_Click validates the form and
 * encodes the days and the type-specific Properties into strings that BindDetails later parses
 * back. It then saves the alert and adds or deletes EmployeeAlertDto links, giving new links a
 * LastProcess date that depends on the type.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

public partial class AlertDetails : BasePageExtended
{
    /// <summary>
    /// ValidateUserAccess and loadLanguageResources run on every request, postbacks and callbacks
    /// included, so captions and infoTemplates are rebuilt each time. Everything after them that
    /// loads data runs only on the first GET.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // When ValidateUserAccess returns false, the method stops before any caption is set or
            // any data is loaded.
            if (!ValidateUserAccess()) return;
            // This has to run on every request. infoTemplates is an instance field that starts as
            // "" on each new page instance, so skipping this on a postback would leave it empty.
            loadLanguageResources();
            // Initial binding runs only on the first GET. Callbacks and postbacks keep control
            // state, so rebinding here would discard the user's edits.
            if (!IsCallback && !IsPostBack)
            {
                // This is recorded inside the first-GET branch, so a postback or callback on the
                // same page does not add another view entry.
                AddViewPageAudit("Alerts", "");

                // Only the presence of the key decides between create and edit, even if its value
                // is not a valid Guid. ButtonAdd_Click and LoadScreen use the same test.
                var isNewItem = Request.QueryString["idAlerts"] == null;

                // Creating needs the create function and editing needs the update function. Either
                // one missing sends the user to their home page before any data is loaded.
                if ((!Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAlertsCreate) && isNewItem)
                    || (!Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAlertsUpdate) && !isNewItem))
                {
                    ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", Logic.EmployeeDetails.HomeUrl);
                    return;
                }

                // This runs before the create/edit branch because BindDetails sets the type
                // combo's value and LoadScreen copies the combo's display text into the name. Both
                // need the combo already bound to the translated alert types.
                LoadInitialData();

                if (isNewItem)
                {
                    // A new alert starts with the tree selection taken from the current employee's
                    // TreeDepartmentsEmployeesList. No type is chosen yet, so LoadScreen has not
                    // run and the type-dependent controls keep their markup state.
                    SelectionTree.SetCustomSelection(Logic.EmployeeDetails.TreeDepartmentsEmployeesList);
                }
                else
                {
                    // This is reached whenever the idAlerts key is present. An empty value such as
                    // "?idAlerts=" still counts as an edit, and it then fails TryParse below.
                    Guid idAlert;
                    // A malformed id shows a warning and skips binding. An id for a missing alert
                    // gets the not-found message instead.
                    if (Guid.TryParse(Request.QueryString["idAlerts"], out idAlert))
                    {
                        // The alert is loaded by its key through the generic CRUD service. A null
                        // result means no stored alert has this id.
                        var alertDto = Logic.CrudService.Get<AlertDto>(idAlert);
                        if (alertDto == null)
                        {
                            ShowAlertBox(Resx.Alert + " " + Resx.NotFoundM, "Warning", "AlertList.aspx");
                            return;
                        }
                        // BindDetails fills every control from the stored alert, including the
                        // employee tree and the type-specific property controls.
                        BindDetails(alertDto);
                    }
                    else
                    {
                        // This is the last step of the first-GET branch, so no return is needed.
                        // The form keeps the state LoadInitialData left.
                        ShowAlertBox(Resx.TheIdIsNotValid, "Warning", "AlertList.aspx");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure while loading is only logged, and the page renders with whatever
            // controls were already filled.
            AppLog.Log.Error("", ex);
        }
    }
    /// <summary>
    /// Binds the lookup controls that both create and edit need, once per first GET. Because it has
    /// its own try, a failure here is logged and Page_Load still goes on to bind the details.
    /// </summary>
    private void LoadInitialData()
    {
        try
        {
            // The items come from Logic.AuxiliarTables.AlertsTypes, passed through a translation
            // helper. LoadScreen and ButtonAdd_Click both parse the selected value back with
            // Guid.Parse, so the item values must be alert-type Guids.
            ASPxComboBoxType.DataSource = Logic.GetTranslatedAlertsTypeComboSource(Logic.AuxiliarTables.AlertsTypes);
            ASPxComboBoxType.DataBind();

            // A new alert defaults to today. BindDetails later replaces this with the stored date
            // when editing.
            ASPxDateEditDate.Date = DateTime.Now;

            // LoadDays is also called from both scheduling checkbox handlers. This first call
            // gives BindDetails the seven items it selects by index.
            LoadDays();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("", ex);
        }
    }
    /// <summary>
    /// Rebuilds the weekday list inside the days drop-down. It runs on first load and again
    /// whenever either scheduling checkbox changes.
    /// </summary>
    private void LoadDays()
    {
        try
        {
            // The list box lives inside the drop-down template, so it must be found through
            // FindControl. When it is absent, the days are not listed and the rest still runs.
            var listBox = (ASPxListBox)ASPxDropDownEditDaysToRepeat.FindControl("listBoxDaysToRepeat");
            if (listBox != null)
            {
                // Clears items before rebinding, so repeated calls from the checkbox handlers do
                // not duplicate days. Any earlier day selection is lost as well.
                listBox.Items.Clear();
                // The row order of WeekDayDto.GetData() fixes the item indexes that BindDetails
                // selects. The item values are what ButtonAdd_Click writes into DaysToRepeat.
                listBox.DataSource = WeekDayDto.GetData();
                listBox.DataBind();
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("", ex);
        }
    }
    /// <summary>
    /// Fills the form from a stored alert. A null DTO leaves the form unchanged.
    /// </summary>
    private void BindDetails(AlertDto alertDto)
    {

        if (alertDto != null)
        {
            // The value is set before LoadScreen runs, because LoadScreen reads both the combo's
            // Value, to pick the type branch, and its Text, to default the name.
            ASPxComboBoxType.Value = alertDto.IdAlertType;
            // LoadScreen must run before the fields below are filled. It rebuilds the properties
            // list that the selections below index into. It also clears Repeat and OneTimeMonth,
            // so those must be set afterwards. It copies the type text into the name only while
            // the name is empty, and the next line then overwrites that with the stored name. For an
            // existing alert it does not fill templates, because the query string holds idAlerts.
            LoadScreen();
            // This overwrites whatever LoadScreen put in the name, so the stored name wins. Even
            // an empty stored name replaces the type text.
            ASPxTextBoxName.Text = alertDto.Name;
            // Time is stored as text. It is joined to today's date so the time editor gets a full
            // DateTime, for example "2024-05-10 08:30". Text that Convert.ToDateTime cannot parse
            // throws, and Page_Load catches and logs it.
            string dateTime = DateTime.Now.ToString("yyyy-MM-dd") + " " + alertDto.Time;
            // ButtonAdd_Click saves the time editor's Text, not this DateTime, so the date part
            // joined here is never written back.
            ASPxTimeEditTime.Value = Convert.ToDateTime(dateTime);
            ASPxDateEditDate.Date = alertDto.Date;
            // Active and Repeat are stored as 1/0 integers. Any value other than 1 reads as
            // unchecked.
            ASPxCheckBoxEnable.Checked = alertDto.Active == 1 ? true : false;

            ASPxCheckBoxRepeat.Checked = alertDto.Repeat == 1 ? true : false;
            
            // DaysToRepeat holds WeekDayDto values joined with ';'. Digit 1 is Sunday through 7
            // Saturday, mapped to list items 0..6, so the order of WeekDayDto.GetData() must
            // match.
            string daysToRepeat = alertDto.DaysToRepeat;

            // This is the same FillControl lookup that LoadDays uses. When the template has no
            // such list box, no day is selected and the drop-down text below stays empty.
            var listBox = (ASPxListBox)ASPxDropDownEditDaysToRepeat.FindControl("listBoxDaysToRepeat");
            string text = "";
            if (listBox != null)
            {
                
                // Every item is set explicitly either way, so selections left from LoadDays or an
                // earlier bind never persist.
                if (daysToRepeat.Contains("1")) 
                { 
                    // Matching is by substring, so "1;3;5;" selects Sunday, Tuesday and Thursday,
                    // and any '1' in the string counts whatever surrounds it. A null DaysToRepeat
                    // throws on Contains, and Page_Load's catch logs it.
                    listBox.Items[0].Selected = true;
                    // Names are appended in Sunday-to-Saturday order, whatever order the digits
                    // have in the stored string. For example, "5;1;" shows "Sunday; Thursday; ".
                    text = text + Resx.Sunday + "; ";
                }
                else listBox.Items[0].Selected = false;
                if (daysToRepeat.Contains("2"))
                {
                    listBox.Items[1].Selected = true;
                    text = text + Resx.Monday + "; ";
                }
                else listBox.Items[1].Selected = false;
                if (daysToRepeat.Contains("3"))
                {
                    listBox.Items[2].Selected = true;
                    text = text + Resx.Tuesday + "; ";
                }
                else listBox.Items[2].Selected = false;
                if (daysToRepeat.Contains("4"))
                {
                    listBox.Items[3].Selected = true;
                    text = text + Resx.Wednesday + "; ";
                }
                else listBox.Items[3].Selected = false;
                if (daysToRepeat.Contains("5"))
                {
                    listBox.Items[4].Selected = true;
                    text = text + Resx.Thursday + "; ";
                }
                else listBox.Items[4].Selected = false;
                if (daysToRepeat.Contains("6"))
                {
                    listBox.Items[5].Selected = true;
                    text = text + Resx.Friday + "; ";
                }
                else listBox.Items[5].Selected = false;
                if (daysToRepeat.Contains("7"))
                {
                    listBox.Items[6].Selected = true;
                    text = text + Resx.Saturday + "; ";
                }
                else listBox.Items[6].Selected = false;
            }
            // The drop-down shows the chosen day names as "Sunday; Monday; ", with the trailing
            // separator kept. It is empty when no day is stored.
            ASPxDropDownEditDaysToRepeat.Text = text;

            // These fields are set after LoadScreen on purpose. For an edit, LoadScreen skips
            // FillTemplates, so the subjects, bodies and send flags shown here are the alert's
            // own.
            ASPxCheckBoxSendEmployees.Checked = alertDto.SendToEmployees;
            ASPxTextBoxSubjectEmployee.Text = alertDto.EmployeesSubjectTemplate; 
            ASPxMemoBodyEmployee.Text = alertDto.EmployeesBodyTemplate;
            ASPxCheckBoxSendToSuperior.Checked = alertDto.SendToSuperior; 
            ASPxTextBoxSubjectSuperior.Text = alertDto.SuperiorSubjectTemplate; 
            ASPxMemoBodySuperior.Text = alertDto.SuperiorBodyTemplate;

            ASPxCheckBoxOneTimeMonth.Checked = alertDto.OneTimePerMonth; 
            // DayOfMonth is restored whether or not OneTimePerMonth is set, because
            // ButtonAdd_Click saves the spin value either way.
            ASPxSpinEditDay.Value = alertDto.DayOfMonth;

            ASPxTextBoxSpecificEmail.Text = alertDto.SendToSpecificEmail;
            ASPxTextBoxSMS.Text = alertDto.SendToSpecificSMS;
            ASPxCheckBoxSendEmployeesSMS.Checked = alertDto.SendToEmployeesSMS;
            ASPxCheckBoxSendToSuperiorSMS.Checked = alertDto.SendToSuperiorSMS;

            ASPxCheckBoxAssociateWithNewEmployees.Checked = alertDto.AssociateWithNewEmployees;
            ASPxCheckBoxonlySendIfEmployeeHasFingerPrint.Checked = alertDto.OnlySendIfEmployeeHasFingerPrint;
            ASPxCheckBoxonlySendOnScheduledTime.Checked = alertDto.OnlySendOnScheduledTime;
            ASPxCheckBoxmergeEmailsIntoOne.Checked= alertDto.MergeEmailsIntoOne;

            // ToDictionary throws if two employees share an id. Employees missing from the
            // auxiliary table still appear in the tree, with an empty name.
            var employeeNamesById = Logic.AuxiliarTables.Employees.ToDictionary(e => e.IdEmployees, e => e.Name);


            // On save, the update path reloads the links for the saved alert and compares the tree
            // selection against them to decide which links to add or delete.
            var employeeAlertList = Logic.CrudService.GetByColumn<EmployeeAlertDto>(alertDto.IdAlerts, "idAlerts").ToList();

            // Each link row becomes one TreeDto, so the list has one entry per row, not one per
            // distinct employee. An alert with no links gives an empty selection.
            var selectedList = employeeAlertList
                .Select(employeeAlert => new TreeDto
                {
                    Id = employeeAlert.IdEmployees,
                    Name = employeeNamesById.TryGetValue(employeeAlert.IdEmployees, out var fullName) ? fullName : string.Empty
                })
                .ToList();

            // This replaces the tree selection, using the same call the create path makes with the
            // employee's own list.
            SelectionTree.SetCustomSelection(selectedList);
            
            // The list box is looked up once for all three list-based branches below. Each branch
            // checks it for null, and still writes the drop-down text when it is missing.
            var listBoxProperties = (ASPxListBox)ASPxDropDownEditProperties.FindControl("listBoxProperties");
            var properties = alertDto.Properties;
            // These are the types that ButtonAdd_Click saves as a bare integer: its threshold
            // group plus NetworkFailure. Adding a type to one place means adding it to the other.
            // The stored value here also overrides the spin default that LoadScreen has just set,
            // such as 30 or 10.
            if (alertDto.IdAlertType == AppIdentifiers.idAlertsTypeConsecutiveFaults
                || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeConsecutivesLates
                || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeDayExtraHours
                || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeLateLimite
                || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeMonthExtraHours
                || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeMonthFaults
                || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeYearExtraHours
                || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeYearFaults
                || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeMonthLate
                || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeReactivation
                || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeMonthlyPayment
                || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeUntrainedDays
                || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeHomeYears
                || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeNetworkFailure
                || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeMovementsTasksToBeApproved
                || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeProofOfLifeApproachingDate
                || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeTravelBreakYearLimit
                || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeTravelBreakDaysWithoutBreak
                || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeTravelBreakOutsideHomeArea
                )
            {
                // Threshold types store a bare integer in Properties. A null or non-numeric value
                // makes Convert.ToInt32 fail. ToInt32(null) gives 0, while text throws.
                ASPxSpinProperties.Value = Convert.ToInt32(properties);
            }
            else if (alertDto.IdAlertType == AppIdentifiers.idAlertsTypeDocumentsEnding)
            {
                // The text is built in Items order and assigned to the drop-down once at the end,
                // even when nothing matched.
                var propertiesText = "";
                // Expects the "Days=n:Documents=ids" form written by ButtonAdd_Click. Without a
                // ':' the spin and the list are left as LoadScreen set them, and only the
                // drop-down text is cleared.
                var objs = properties.Split(':');
                // For "Days=30:Documents=1;4;", Split(':') gives "Days=30" and "Documents=1;4;",
                // so objs.Length is 2. A value with more colons also passes, and only its first
                // two pieces are read.
                if(objs.Length > 1)
                {
                    // objs[0] is "Days=n", so obj[1] is the number. Convert.ToInt32 throws on a
                    // non-numeric value, and the exception ends BindDetails inside Page_Load's
                    // catch.
                    var obj = objs[0].Split('=');
                    // This guards against a first piece with no '='. In that case the spin keeps
                    // LoadScreen's default of 30.
                    if(obj.Length > 1)
                    {
                        ASPxSpinProperties.Value = Convert.ToInt32(obj[1]);
                    }
                    if (listBoxProperties != null)
                    {
                        // UnselectAll clears the list before the substring checks. The
                        // "Documents=" prefix contains no digit, so only the ids after it can
                        // match.
                        listBoxProperties.UnselectAll();
                        // Matching is by substring on the "ids;" part, and each id maps to a fixed
                        // list index: id n goes to Items[n-1]. The order of rows in LoadScreen
                        // must match.
                        if (objs[1].Contains("1"))
                        {
                            // With "Documents=1;4;", this branch and the Exam branch fire. That
                            // selects Items[0] and Items[3] and gives the text for Contracts and
                            // Exam in the page language.
                            listBoxProperties.Items[0].Selected = true;
                            propertiesText = propertiesText + Resx.Contracts + "; ";
                        }
                        if (objs[1].Contains("2"))
                        {
                            listBoxProperties.Items[1].Selected = true;
                            propertiesText = propertiesText + Resx.Competencies + "; ";
                        }
                        if (objs[1].Contains("3"))
                        {
                            listBoxProperties.Items[2].Selected = true;
                            propertiesText = propertiesText + Resx.ProfessionalCategory + "; ";
                        }
                        if (objs[1].Contains("4"))
                        {
                            listBoxProperties.Items[3].Selected = true;
                            propertiesText = propertiesText + Resx.Exam + "; ";
                        }
                        if (objs[1].Contains("5"))
                        {
                            listBoxProperties.Items[4].Selected = true;
                            propertiesText = propertiesText + Resx.OperationalSkills + "; ";
                        }
                        if (objs[1].Contains("6"))
                        {
                            listBoxProperties.Items[5].Selected = true;
                            propertiesText = propertiesText + Resx.Documents + "; ";
                        }
                        if (objs[1].Contains("7"))
                        {
                            listBoxProperties.Items[6].Selected = true;
                            propertiesText = propertiesText + Resx.DocumentDelivered + "; ";
                        }
                    }
                }
                // The drop-down text is written even when the list box was not found or the value
                // had no ':'.
                ASPxDropDownEditProperties.Text = propertiesText;
            }
            else if(alertDto.IdAlertType == AppIdentifiers.idAlertsTypeReportsAvailaible)
            {
                var propertiesText = "";
                if (listBoxProperties != null)
                {
                    // Unlike the documents-ending branch, Properties has no prefix here, so the
                    // checks run on the whole stored string, such as "1;3;6;". A null Properties
                    // throws on Contains, and Page_Load logs it.
                    listBoxProperties.UnselectAll();
                    // Report ids 1..6 map to Items[0..5] in the same order as the rows added in
                    // LoadScreen.
                    if (properties.Contains("1"))
                    {
                        // There are only ids 1 to 6, so substring matching on single digits is
                        // enough. For example, "2;5;" selects Items[1] and Items[4].
                        listBoxProperties.Items[0].Selected = true;
                        propertiesText = propertiesText + Resx.ReportDailySummary + "; ";
                    }
                    if (properties.Contains("2"))
                    {
                        listBoxProperties.Items[1].Selected = true;
                        propertiesText = propertiesText + Resx.WeekReport + "; ";
                    }
                    if (properties.Contains("3"))
                    {
                        listBoxProperties.Items[2].Selected = true;
                        propertiesText = propertiesText + Resx.MonthResume + "; ";
                    }
                    if (properties.Contains("4"))
                    {
                        listBoxProperties.Items[3].Selected = true;
                        propertiesText = propertiesText + Resx.FaultsAndExceptionsReport + "; ";
                    }
                    if (properties.Contains("5"))
                    {
                        listBoxProperties.Items[4].Selected = true;
                        propertiesText = propertiesText + Resx.AccessesSummary + "; ";
                    }
                    if (properties.Contains("6"))
                    {
                        listBoxProperties.Items[5].Selected = true;
                        propertiesText = propertiesText + Resx.DailySummaryOfPackageHours + "; ";
                    }
                }
                ASPxDropDownEditProperties.Text = propertiesText;
            }
            else if(alertDto.IdAlertType == AppIdentifiers.idAlertsTypeDocumentsNotFilled)
            {
                var propertiesText = "";
                if (listBoxProperties != null)
                {
                    listBoxProperties.UnselectAll();
                    // Splitting on ';' and then using LINQ Contains on the array matches whole
                    // ids. This matters because ids go up to 13: "10;" gives the pieces "10" and
                    // "" and selects only Items[9]. A substring test for "1" would also have
                    // matched it. The trailing empty piece matches no id.
                    var ids = properties.Split(';');
                    // Document ids 1..13 map to Items[0..12]. The labels here repeat the literal
                    // names LoadScreen puts in the list, so both places must change together.
                    if (ids.Contains("1"))
                    {
                        listBoxProperties.Items[0].Selected = true;
                        // These captions are fixed Portuguese text, so this drop-down text does
                        // not follow the page language.
                        propertiesText += "NIF; ";
                    }
                    if (ids.Contains("2"))
                    {
                        listBoxProperties.Items[1].Selected = true;
                        propertiesText += "CC/BI; ";
                    }
                    if (ids.Contains("3"))
                    {
                        listBoxProperties.Items[2].Selected = true;
                        propertiesText += "Passaporte; ";
                    }
                    if (ids.Contains("4"))
                    {
                        listBoxProperties.Items[3].Selected = true;
                        propertiesText += "Morada; ";
                    }
                    if (ids.Contains("5"))
                    {
                        listBoxProperties.Items[4].Selected = true;
                        propertiesText += "Código-postal; ";
                    }
                    if (ids.Contains("6"))
                    {
                        listBoxProperties.Items[5].Selected = true;
                        propertiesText += "Telemovel pessoal; ";
                    }
                    if (ids.Contains("7"))
                    {
                        listBoxProperties.Items[6].Selected = true;
                        propertiesText += "Telemovel empresa; ";
                    }
                    if (ids.Contains("8"))
                    {
                        listBoxProperties.Items[7].Selected = true;
                        propertiesText += "Telefone pessoal; ";
                    }
                    if (ids.Contains("9"))
                    {
                        listBoxProperties.Items[8].Selected = true;
                        propertiesText += "Telefone empresa; ";
                    }
                    if (ids.Contains("10"))
                    {
                        listBoxProperties.Items[9].Selected = true;
                        propertiesText += "Email pessoal; ";
                    }
                    if (ids.Contains("11"))
                    {
                        listBoxProperties.Items[10].Selected = true;
                        propertiesText += "Email empresa; ";
                    }
                    if (ids.Contains("12"))
                    {
                        listBoxProperties.Items[11].Selected = true;
                        propertiesText += "NIB; ";
                    }
                    if (ids.Contains("13"))
                    {
                        listBoxProperties.Items[12].Selected = true;
                        propertiesText += "Segurança Social; ";
                    }
                }
                ASPxDropDownEditProperties.Text = propertiesText;
            }
        }
    }
    /// <summary>
    /// Sets every visible caption from Resx on each request and rebuilds infoTemplates. Page_Load
    /// calls it after the access check and before any data is bound.
    /// </summary>
    private void loadLanguageResources()
    {
        // The breadcrumb and the active menu item both use the Settings and Alerts entries.
        UpdateBreadcrumbText(Resx.Settings, Resx.Alerts);
        SetActiveMenuItems("ParentSettings", "Alerts");
        PageHeaderLabel.Text = Resx.Alerts;
        // The leading "*" marks the two fields that ButtonAdd_Click checks first: the name here
        // and the alert type below.
        ASPxLabelName.Text = "*" + Resx.Name + ":";
        ASPxCheckBoxEnable.Text = Resx.ActiveM;
        ASPxLabelTime.Text = Resx.TimeAlertWillBeSent;
        ASPxTimeEditTime.ToolTip = Resx.TimeAlertWillBeSentInfo;
        ASPxLabel6.Text = Resx.AlertsSendDate;
        ASPxDateEditDate.ToolTip = Resx.AlertsSendDateInfo;
        ASPxLabel10.Text = Resx.SendToSpecificEmail; 
        ASPxTextBoxSpecificEmail.ToolTip = Resx.SendToSpecificEmailInfo;
        ASPxCheckBoxSendEmployees.Text = Resx.SendEmailToEmployeesAssociatedWithTheAlert;
        ASPxCheckBoxSendEmployeesSMS.Text = Resx.SendSMSToEmployeesAssociatedWithAlert;
        ASPxLabel16.Text = Resx.SubjectTemplateToSendEmployees;
        ASPxLabel4.Text = Resx.BodyTemplateToSendEmployees;

        ASPxLabelType.Text = "*" + Resx.AlertType;
        ASPxCheckBoxRepeat.Text = Resx.RepeatAlertOnMoreThanOneDayOfTheWeek;
        ASPxLabelDaysToRepeat.Text = Resx.DaysOfTheWeekTheAlertIsRepeated;
        ASPxLabelPropertiesCheck.Text = Resx.AlertProperties;
        ASPxLabelPropertiesCheck.Text = Resx.AlertProperties;

        ASPxLabel11.Text = Resx.SendSMSToASpecificNumber;
        ASPxTextBoxSMS.ToolTip = Resx.SendSMSToASpecificNumberInfo;
        ASPxCheckBoxSendToSuperior.Text = Resx.SendEmailToTheSuperiorsOfTheEmployeesAssociatedWithTheAlert;
        ASPxCheckBoxSendToSuperiorSMS.Text = Resx.SendSMSToTheSuperiorsOfTheEmployeesAssociatedWithTheAlert;
        ASPxLabel17.Text = Resx.SubjectTemplateToSendSuperiors;
        ASPxLabel18.Text = Resx.BodyTemplateToSendSuperiors;

        ASPxCheckBoxOneTimeMonth.Text = Resx.SendAlertOnlyOnceAMonth;
        ASPxLabel9.Text = Resx.DayOfMonthAlertWillBeSent;

        ASPxLabelProperties.Text = Resx.AlertProperties;
        
        ASPxLabel3.Text = Resx.Departments;
        
        ButtonSave.Text = Resx.Save;
        ButtonBack.Text = Resx.Return;
        ASPxCheckBoxAssociateWithNewEmployees.Text = Resx.AssociateWithNewEmployees;

        // Rebuilt on every request as "Name - Value" lines joined by <br/>. It is a public field,
        // so page markup can read it.
        infoTemplates = "";
        // Each template in Logic.AuxiliarTables.AlertsEmailTemplates adds one "Name - Value" line,
        // with <br/> only between entries. With no templates the field stays "".
        foreach (AlertsEmailTemplateDto template in Logic.AuxiliarTables.AlertsEmailTemplates)
        {
            if (infoTemplates != "") infoTemplates += "<br/>";
            infoTemplates = infoTemplates + template.Name + " - " + template.Value;
        }
    }

    /// <summary>
    /// Saves the alert, then creates or syncs its employee links, and redirects to the list only
    /// when the alert itself saved.
    /// </summary>
    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
        // Validation runs in order (name, type, at least one employee) and the first failure stops
        // the save, so nothing is written.
        if (ASPxTextBoxName.Text.CompareTo(string.Empty) == 0)
        {
            ShowAlertBox(Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning", "");
            return;
        }
        if (ASPxComboBoxType.Value == null)
        {
            // This message is a fixed Portuguese literal, while the other validation messages come
            // from Resx.
            ShowAlertBox("Tem de escolher um tipo de alerta", "Warning", "");
            return;
        }

        // Only employee nodes count. A department ticked with no employees under it still fails
        // this check.
        var selectedItems = GetSelectedItems(SelectionTree.TreeDeps, type: TreeChildType.Employee);
        if (selectedItems.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
            return;
        }

        // Page_Load's permission check ran only on the first GET, so the save repeats the same
        // create/update test before anything is written.
        var isNewItem = Request.QueryString["idAlerts"] == null;
        if ((!Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAlertsCreate) && isNewItem)
            || (!Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAlertsUpdate) && !isNewItem))
        {
            ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", Logic.EmployeeDetails.HomeUrl);
            return;
        }
        // This is read even for a new alert, where the ternary below ignores it. For an edit it is
        // the key that loads the stored alert.
        var idAlerts = Conversions.GetGuid(Request.QueryString["idAlerts"]);

        // Editing reloads the stored alert and overwrites only the fields below. Anything this
        // page does not set keeps its stored value.
        var alertDto = isNewItem ? new AlertDto() : Logic.CrudService.Get<AlertDto>(idAlerts);
        // The name is stored exactly as typed. A name of only spaces passes the empty check above
        // and is saved as is.
        alertDto.Name = ASPxTextBoxName.Text;
        // The time is kept as the editor's text. BindDetails prepends today's date and parses it
        // with Convert.ToDateTime, so the format this editor displays must be one that call
        // accepts.
        alertDto.Time = ASPxTimeEditTime.Text;
        alertDto.Date = ASPxDateEditDate.Date;
        // Active and Repeat become 1/0 integers, the encoding BindDetails reads back. The flags
        // further down are stored as bools.
        alertDto.Active = ASPxCheckBoxEnable.Checked == true ? 1 : 0;
        alertDto.Repeat = ASPxCheckBoxRepeat.Checked == true ? 1 : 0;

        // Reset first so unticked days drop out. The result looks like "1;3;5;", with a trailing
        // ';', and is "" when no day is picked.
        alertDto.DaysToRepeat = string.Empty;
        var listBoxDaysToRepeat = (ASPxListBox)ASPxDropDownEditDaysToRepeat.FindControl("listBoxDaysToRepeat");
        if (listBoxDaysToRepeat != null)
        {
            // SelectedItems are walked in list order, so ticking Friday and then Monday still
            // writes Monday's value first.
            foreach (ListEditItem item in listBoxDaysToRepeat.SelectedItems)
            {
                alertDto.DaysToRepeat = alertDto.DaysToRepeat + item.Value.ToString() + ";";
            }
        }

        // The email and SMS targets are saved as free text. Nothing on this page checks their
        // format.
        alertDto.SendToSpecificEmail = ASPxTextBoxSpecificEmail.Text;
        alertDto.SendToSpecificSMS = ASPxTextBoxSMS.Text;
        alertDto.SendToEmployeesSMS = ASPxCheckBoxSendEmployeesSMS.Checked;
        alertDto.SendToSuperiorSMS = ASPxCheckBoxSendToSuperiorSMS.Checked;

        alertDto.AssociateWithNewEmployees = ASPxCheckBoxAssociateWithNewEmployees.Checked;
        alertDto.OnlySendIfEmployeeHasFingerPrint = ASPxCheckBoxonlySendIfEmployeeHasFingerPrint.Checked;
        alertDto.OnlySendOnScheduledTime = ASPxCheckBoxonlySendOnScheduledTime.Checked;
        alertDto.MergeEmailsIntoOne = ASPxCheckBoxmergeEmailsIntoOne.Checked;
        
        alertDto.SendToEmployees = ASPxCheckBoxSendEmployees.Checked;
        alertDto.EmployeesSubjectTemplate = ASPxTextBoxSubjectEmployee.Text; 
        alertDto.EmployeesBodyTemplate = ASPxMemoBodyEmployee.Text;
        alertDto.SendToSuperior = ASPxCheckBoxSendToSuperior.Checked;
        alertDto.SuperiorSubjectTemplate = ASPxTextBoxSubjectSuperior.Text; 
        alertDto.SuperiorBodyTemplate = ASPxMemoBodySuperior.Text;

        // OneTimePerMonth is saved together with DayOfMonth below, and the spin value is saved
        // whether or not the box is ticked.
        alertDto.OneTimePerMonth = ASPxCheckBoxOneTimeMonth.Checked; 
        // Convert.ToInt32 turns an empty spin (null) into 0.
        alertDto.DayOfMonth = Convert.ToInt32(ASPxSpinEditDay.Value);

        // The combo value holds the alert-type Guid. Null was rejected above.
        alertDto.IdAlertType = Guid.Parse(ASPxComboBoxType.Value.ToString());


        // This stays "" unless a branch below fills it. Each type group has its own format, and
        // BindDetails parses each format back.
        string properties = "";
        // Baseline for LastProcess on every employee link made by this save: today at 04:00:00.
        // The alert-type branches below move it, and the final value is used only when new links
        // are added (the two EmployeeAlertDto adds below).
        var date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 4, 0, 0);
        // Types in this event-driven group have no property value, so Properties stays "". A type
        // in no group at all, such as PortalWarnings, keeps the baseline of today at 04:00. Saved
        // at 15:20, that value is already in the past.
        if (alertDto.IdAlertType == AppIdentifiers.idAlertsTypeApprovedRejectedInfo
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeEmployeesVacationsFaults
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeMarkVacations
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeApproveVacations
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeMarkAbsences
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeApproveAbences
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeApprovePackageHours
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeMarkMoviments
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeApproveMoviments
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeProofOfLifeSuccess
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeVacationsExceeded
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeSchedulesChangesRequest
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeSchedulesChangesApproved
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeSchedulesChangesRejected
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeSchedulesChangesDeleted
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeSchedulesChangesEmployeesRequest
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeSchedulesChangesEmployeesApproved
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeSchedulesChangesEmployeesRejected
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeSchedulesChangesEmployeesDeleted
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeSchedulesChangesEmployeesApprovedByEmployee
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeSchedulesChangesEmployeesRejectedByEmployee
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeUnmarkVacations
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeExpensesApprovedRejected
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeExpensesRequest
            )
        {
            // Event-driven types get a baseline 100 years ahead. For example, if today is the
            // 10th, the value is 04:00 on the 10th a century later. No link created here ever
            // carries a near date for these types.
            date = date.AddYears(100);
        }
        else if (alertDto.IdAlertType == AppIdentifiers.idAlertsTypeConsecutiveFaults 
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeConsecutivesLates
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeDayExtraHours
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeLateLimite
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeMonthExtraHours
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeMonthFaults
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeYearExtraHours
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeYearFaults
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeMonthLate
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeReactivation
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeMonthlyPayment
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeUntrainedDays
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeHomeYears
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeMovementsTasksToBeApproved
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeProofOfLifeApproachingDate
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeTravelBreakYearLimit
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeTravelBreakDaysWithoutBreak
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeTravelBreakOutsideHomeArea
            )
        {
            // Threshold types start tomorrow at 04:00, and their spin value is stored as a plain
            // integer string such as "5". BindDetails reads it back with Convert.ToInt32, so it must
            // stay a bare number.
            date = date.AddDays(1);
            properties = Convert.ToInt32(ASPxSpinProperties.Value).ToString();
        }
        else if (alertDto.IdAlertType == AppIdentifiers.idAlertsTypeMovimentFailure
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeAnnuity
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeBirthday
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeScheduleFailure
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeLate
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeWeekScheduleFailure
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeFixedScheduleFailure
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeMovimentMissing
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeProofOfLifeSuspended
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeEntryExitDependencies
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeNoMovementsUntilEntryTolerance
            )
        {
            // Daily-check types with no property start tomorrow at 04:00. Properties stays "" for
            // them.
            date = date.AddDays(1);
        }
        else if (alertDto.IdAlertType == AppIdentifiers.idAlertsTypePackageHoursAvailable
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeVisitorRegister
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeAccessOnUnauthorizedDoors
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeImmediateLate
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeImmediateWhenMovementsOutsideSchedule
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeImmediateWhenMissingMovementsOnSchedule
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeImmediateMovimentFailure
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeTemperature
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeMovementsWithReasons
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeCountPeopleMinimunPeople
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeCountPeopleMaximunPeople
            )
        {
            // Immediate types use the current moment, time of day included, not the 04:00
            // baseline.
            date = DateTime.Now;
        }
        else if (alertDto.IdAlertType == AppIdentifiers.idAlertsTypeNetworkFailure)
        {
            // Network failure also starts now, and its spin value (minutes, default 30) is stored
            // as a bare integer string.
            date = DateTime.Now;
            properties = Convert.ToInt32(ASPxSpinProperties.Value).ToString();
        }
        else if (alertDto.IdAlertType == AppIdentifiers.idAlertsTypeDocumentsEnding)
        {
            // Document-expiry alerts start now, not at 04:00 tomorrow like the threshold group.
            date = DateTime.Now;
            // Builds "Days=<n>:Documents=<ids>;". For example, 30 days with Contracts and Exam
            // gives "Days=30:Documents=1;4;". BindDetails splits this on ':' and then '=', so both
            // separators and the key order must stay as they are.
            properties = "Days=" + Convert.ToInt32(ASPxSpinProperties.Value) + ":Documents=";
            // This is the list that LoadScreen filled with the seven document ids for this type.
            // Its selected items supply the ids after "Documents=".
            var listBox = (ASPxListBox)ASPxDropDownEditProperties.FindControl("listBoxProperties");
            if (listBoxDaysToRepeat != null)
            {
                foreach (ListEditItem item in listBox.SelectedItems)
                {
                    // Item values are the string ids "1".."7" from the DataTable built in
                    // LoadScreen, each followed by ';'.
                    properties = properties + item.Value.ToString() + ";";
                }
            }
        }
        else if (alertDto.IdAlertType == AppIdentifiers.idAlertsTypeReportsAvailaible
            || alertDto.IdAlertType == AppIdentifiers.idAlertsTypeDocumentsNotFilled
            )
        {
            // Both list-based types start at the current moment, like the immediate group.
            date = DateTime.Now;
            // Reports and unfilled-document types store only the selected ids, for example
            // "1;3;6;", with no prefix.
            properties = "";
            // For reports the list holds ids 1 to 6, and for unfilled documents ids 1 to 13, both
            // as built in LoadScreen. Ticking NIF, Email pessoal and NIB gives "1;10;12;".
            var listBox = (ASPxListBox)ASPxDropDownEditProperties.FindControl("listBoxProperties");
            if (listBoxDaysToRepeat != null)
            {
                foreach (ListEditItem item in listBox.SelectedItems)
                {
                    properties = properties + item.Value.ToString() + ";";
                }
            }
        }
        // Any type not matched above stores "", which clears a value kept from an earlier type.
        alertDto.Properties = properties;

        bool success;
        // Employee links are written only after the alert itself saves. For a new alert, IdAlerts
        // is read from alertDto after Add.
        if (isNewItem)
        {
            success = Logic.CrudService.Add(alertDto);
        }
        else
        {
            success = Logic.CrudService.Update(alertDto);
        }

        // On failure, the error branch at the end runs and no link is written, so the form stays
        // as the user left it.
        if (success)
        {
            if (isNewItem)
            {
                // A new alert links every selected employee, each with the LastProcess computed
                // above.
                foreach (var item in selectedItems)
                {
                    // Every link of a new alert gets the same LastProcess. For example, saving at
                    // 15:20 on the 10th gives 04:00 on the 11th for a MonthFaults alert and 15:20
                    // on the 10th for a Temperature alert.
                    Logic.CrudService.Add(new EmployeeAlertDto { IdAlerts = alertDto.IdAlerts, IdEmployees = item.Id, LastProcess = date });
                }
                // The add and update paths show different messages. Both successes name
                // AlertList.aspx, while the error calls pass an empty target.
                ShowAlertBox(Resx.AlertAddedSuccessfully, "Success", "AlertList.aspx");
            }
            else
            {
                // Set-based diff. Employees already linked keep their rows and their existing
                // LastProcess. Only newly selected employees get rows with the new date, and only
                // deselected ones are deleted, by their link id.
                var employeeAlertList = Logic.CrudService.GetByColumn<EmployeeAlertDto>(alertDto.IdAlerts, "idAlerts").ToList();
                // Both sets are keyed by employee Guid, so the comparison ignores link ids and
                // repeated selections.
                var selectedIds = new HashSet<Guid>(selectedItems.Select(x => x.Id));
                var existingIds = new HashSet<Guid>(employeeAlertList.Select(x => x.IdEmployees));


                // With stored links for employees A and B and a selection of B and C, add holds C
                // and remove holds A's row. B's row and its LastProcess stay as they were.
                var add = selectedItems.Where(x => !existingIds.Contains(x.Id)).ToList();
                // A duplicate row for one employee in the snapshot is removed only when that
                // employee is deselected.
                var remove = employeeAlertList.Where(x => !selectedIds.Contains(x.IdEmployees)).ToList();


                foreach (var item in add)
                {

                    Logic.CrudService.Add(new EmployeeAlertDto { IdAlerts = alertDto.IdAlerts, IdEmployees = item.Id, LastProcess = date });
                }

                foreach (var item in remove)
                {
                    // Links are deleted by their own id, IdEmployeesAlerts, not by employee id, so
                    // exactly the rows found above are removed.
                    Logic.CrudService.Delete<EmployeeAlertDto>(item.IdEmployeesAlerts);
                }
                ShowAlertBox(Resx.AlertUpdatedSuccessfully, "Success", "AlertList.aspx");
            }
        }
        else
        {
            if (isNewItem)
                ShowAlertBox(Resx.ErrorAddingAlert, "Error", "");
            else
                ShowAlertBox(Resx.ErrorUpdatingAlert, "Error", "");
        }
    }

    /// <summary>
    /// Leaves without saving. Response.Redirect with a single argument ends the current response,
    /// so nothing after it runs in this request.
    /// </summary>
    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/Alerts/AlertList.aspx");
    }

    public string infoTemplates = "";

    /// <summary>
    /// Reruns LoadScreen for the newly chosen type. LoadScreen keeps a non-empty name, so the name
    /// follows the type only until the user types one.
    /// </summary>
    protected void ASPxComboBoxType_ValueChanged(object sender, EventArgs e)
    {
        LoadScreen();
    }
    /// <summary>
    /// Sets the default Portuguese subject, body and send flags for a type. It is called only for
    /// new alerts.
    /// </summary>
    private void FillTemplates(Guid idAlertsType)
    {
        // Everything is cleared first, so switching type never leaves the previous type's template
        // behind. Types with empty branches end up with no template and both send boxes unticked.
        ASPxCheckBoxSendEmployees.Checked = false;
        ASPxTextBoxSubjectEmployee.Text = string.Empty;
        ASPxMemoBodyEmployee.Text = string.Empty;
        ASPxCheckBoxSendToSuperior.Checked = false;
        ASPxTextBoxSubjectSuperior.Text = string.Empty;
        ASPxMemoBodySuperior.Text = string.Empty;

        // Each branch takes one of three shapes: employee only, superior only, or both. A type
        // that matches no branch ends the same way as an empty branch. The placeholders used are
        // %employeeName%, %employeeNumber%, %occurrenceDate%, %approvedDeleted% and %deviceName%.
        if (idAlertsType == AppIdentifiers.idAlertsTypeApprovedRejectedInfo)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Férias, ausências ou movimentos %approvedDeleted%";
            // The %...% tokens are placeholders kept as literal text here. The sender's
            // substitution has to recognise the same names.
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que as suas férias, ausências ou movimentos foram %approvedDeleted% na data %occurrenceDate%.";
        }
        else if (idAlertsType == AppIdentifiers.idAlertsTypeMonthFaults)
        {
            // Threshold types like this one notify both sides. The superior body adds
            // %employeeNumber% after the name.
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Atingiu o limite de faltas mensais";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que atingiu o limite de faltas mensais estabelecido.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% atingiu o limite de faltas mensais";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "atingiu o limite de faltas mensais estabelecido.";
        }
        else if (idAlertsType == AppIdentifiers.idAlertsTypeMonthExtraHours)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Atingiu o limite de horas extra mensais";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que atingiu o limite de horas extra mensais estabelecido.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% atingiu o limite de horas extra mensais";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "atingiu o limite de horas extra mensais estabelecido.";
        }
        else if (idAlertsType == AppIdentifiers.idAlertsTypeLateLimite)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Atingiu o limite de atrasos mensais";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que atingiu o limite de atrasos mensais estabelecido.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% atingiu o limite de atrasos mensais";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "atingiu o limite de atrasos mensais estabelecido.";
        }
        else if (idAlertsType == AppIdentifiers.idAlertsTypeConsecutivesLates)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Atingiu o limite de atrasos consecutivos";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que atingiu o limite de atrasos consecutivos estabelecido.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% atingiu o limite de atrasos consecutivos";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "atingiu o limite de atrasos consecutivos estabelecido.";
        }
        else if (idAlertsType == AppIdentifiers.idAlertsTypePackageHoursAvailable)
        {
            // Only the employee is notified, so the superior fields stay cleared.
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Bolsa de horas disponível";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que o saldo de bolsa de horas já se encontra validado e disponível para consulta.";
        }
        else if (idAlertsType == AppIdentifiers.idAlertsTypeDayExtraHours)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Atingiu o limite de horas extra diárias";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%," 
                + "\n\nInformamos que atingiu o limite de horas extra diárias estabelecido.";
            
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% atingiu o limite de horas extra diárias";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "atingiu o limite de horas extra diárias estabelecido.";
        }
        else if (idAlertsType == AppIdentifiers.idAlertsTypeYearExtraHours)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Atingiu o limite de horas extra anuais";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que atingiu o limite de horas extra anuais estabelecido.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% atingiu o limite de horas extra anuais";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "atingiu o limite de horas extra anuais estabelecido.";
        }
        else if (idAlertsType == AppIdentifiers.idAlertsTypeConsecutiveFaults)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Atingiu o limite de faltas consecutivas";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que atingiu o limite de faltas consecutivas estabelecido.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% atingiu o limite de faltas consecutivas";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "atingiu o limite de faltas consecutivas estabelecido.";
        }
        else if (idAlertsType == AppIdentifiers.idAlertsTypeReportsAvailaible)
        {
            // Report alerts go to superiors only and use no placeholder. The body refers to an
            // attached report.
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Relatório disponível";
            ASPxMemoBodySuperior.Text = "Segue em anexo o relatório dos seus funcionários.";
        }
        else if (idAlertsType == AppIdentifiers.idAlertsTypeDocumentsEnding)
        {
            // The "30 dias" in both bodies is fixed text. It matches the spin default of 30 that
            // LoadScreen sets for this type, but it does not change when the spin value changes.
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Documentos a terminar validade";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que tem documentos a terminar a validade em 30 dias.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% com documentos a terminar a validade";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "tem documentos a terminar a validade em 30 dias.";
        }
        else if (idAlertsType == AppIdentifiers.idAlertsTypeDocumentsNotFilled)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Documentos por preencher";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que tem documentos por preencher. Regulize a situação na sua ficha pessoal.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% com documentos por preencher";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "tem documentos por preencher.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeEmployeesVacationsFaults)
        {
            // Request-type alerts go to the superior and use %occurrenceDate% in the body.
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% fez um pedido de férias, ausências ou movimentos";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "fez um pedido de férias, ausências ou movimentos na data %occurrenceDate%.";
        }
        else if (idAlertsType == AppIdentifiers.idAlertsTypeYearFaults)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Atingiu o limite de faltas anuais";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que atingiu o limite de faltas anuais estabelecido.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% atingiu o limite de faltas anuais";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "atingiu o limite de faltas anuais estabelecido.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeMovimentFailure)
        {
            // Daily-check types like this one refer to the previous day in the body and notify
            // only the employee.
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Marcação em falta";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que no dia de ontem teve marcações em falta. Pedimos que regularize a situação.";
        }
        else if (idAlertsType == AppIdentifiers.idAlertsTypeMonthLate)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Atingiu o limite de atrasos mensais";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que atingiu o limite de atrasos mensais estabelecido.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% atingiu o limite de atrasos mensais";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "atingiu o limite de atrasos mensais estabelecido.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeMarkVacations)
        {
            // Marking and approving come in pairs: the marking branch notifies the superior, and
            // the matching approve branch notifies the employee with %approvedDeleted%.
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% fez um pedido de férias";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "fez um pedido de férias na data %occurrenceDate%.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeApproveVacations)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Férias %approvedDeleted%";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que as suas férias foram %approvedDeleted% na data %occurrenceDate%.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeMarkAbsences)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% fez um pedido de ausência";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "fez um pedido de ausência na data %occurrenceDate%.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeApproveAbences)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Ausências %approvedDeleted%";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que as suas ausências foram %approvedDeleted% na data %occurrenceDate%.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeApprovePackageHours)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Bolsa de horas %approvedDeleted%";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que a sua bolsa de horas do dia %occurrenceDate% foi %approvedDeleted%.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeMarkMoviments)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% fez um pedido de movimentos";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "fez um pedido de movimentos na data %occurrenceDate%.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeApproveMoviments)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Movimentos %approvedDeleted%";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que os seus movimentos foram %approvedDeleted% na data %occurrenceDate%.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeReactivation || idAlertsType == AppIdentifiers.idAlertsTypeAnnuity)
        {
            
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeBirthday)
        {
            // Birthday notifies both sides, and neither body uses a date placeholder.
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Parabéns!!";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nVimos por este meio desejar-lhe um feliz aniversário.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Aniversário do funcionário %employeeName%";
            ASPxMemoBodySuperior.Text = "Informamos que hoje é o aniversário do funcionário %employeeName%, com número %employeeNumber%.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeMonthlyPayment || idAlertsType == AppIdentifiers.idAlertsTypeUntrainedDays)
        {

        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeScheduleFailure)
        {
            // This subject is the same as WeekScheduleFailure's. Only the body tells the previous
            // day apart from the previous week.
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Incumprimento de horas previstas";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que no dia de ontem não cumpriu as horas prevista no horário. Pedimos que regularize a situação.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeLate)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Atraso";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que no dia de ontem chegou atrasado. Pedimos que regularize a situação.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeWeekScheduleFailure)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Incumprimento de horas previstas";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que na semana anterior não cumpriu as horas prevista no horário. Pedimos que regularize a situação.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeHomeYears)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            // The fixed 10 years here matches only the HomeYears spin default (in LoadScreen).
            ASPxTextBoxSubjectEmployee.Text = "Parabéns pelos seus 10 anos de serviço";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nVimos por este meio expressar o nosso reconhecimento e apreço pelos seus 10 anos de serviço.";

            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% atingiu 10 anos de serviço";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "atingiu 10 anos de serviço na empresa.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeVisitorRegister
            || idAlertsType == AppIdentifiers.idAlertsTypeAccessOnUnauthorizedDoors)
        {

        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeImmediateLate)
        {
            // The immediate types that have a template here notify only the superior.
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% encontra-se atrasado";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "se encontra atrasado.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeNetworkFailure)
        {
            // Subject and body are filled without ticking the superior checkbox, so the superior
            // send stays off until the user enables it.
            ASPxTextBoxSubjectSuperior.Text = "Terminal %deviceName% sem comunicação";
            ASPxMemoBodySuperior.Text = "Informamos que o Terminal %deviceName% está sem comunicação à 30 minutos.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeFixedScheduleFailure)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Incumprimento de período fixo";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que no dia de ontem não cumpriu o período fixo estipulado. Pedimos que regularize a situação.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypePortalWarnings || idAlertsType == AppIdentifiers.idAlertsTypeTemperature)
        {

        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeMovementsWithReasons)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% com marcação em dias com ausências ou férias";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "fez uma marcação de entrada de trabalho quando se encontrava com uma ausência ou férias marcadas.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeImmediateWhenMovementsOutsideSchedule)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% fez uma marcação fora do horário de trabalho";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "fez uma marcação fora do horário de trabalho definido.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeImmediateWhenMissingMovementsOnSchedule)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% não realizou marcação";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "não realizou a sua marcação no horário de trabalho definido.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeInfoOfSchedule)
        {

        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeUnmarkVacations)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% fez um pedido de desmarcação de férias";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "fez um pedido de desmarcação de férias na data %occurrenceDate%.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeMovimentMissing)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% não realizou marcação";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "não realizou qualquer marcação ontem, tendo horário atribuído.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeMovementsTasksToBeApproved)
        {
            // No placeholder is used. The "30 dias" is fixed text that matches LoadScreen's spin
            // default of 30 for this type.
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Tem movimentos por aprovar";
            ASPxMemoBodySuperior.Text = "Informamos que tem movimentos por aprovar à mais de 30 dias. Pedimos que regularize a situação.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeImmediateMovimentFailure)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% não realizou marcação";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "não realizou a sua marcação no horário de trabalho definido.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeProofOfLifeApproachingDate)
        {
            // The "30 dias" is fixed text that matches LoadScreen's spin default of 30 for this
            // type. It does not follow a changed spin value.
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Prova de vida em 30 dias";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que tem de realizar a sua prova de vida nos próximos 30 dias.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeProofOfLifeSuspended)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Prova de vida suspensa";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que a sua prova de vida foi suspensa por não a ter regularizado.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeProofOfLifeSuccess)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Prova de vida realizada com sucesso";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que a sua prova de vida foi realizada com sucesso.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeVacationsExceeded)
        {

        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeTravelBreakYearLimit)
        {
            // Only the year-limit travel-break type gets a template. The other two travel-break
            // types have empty branches.
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Limite de pausa de deslocação atingido";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que atingiu o limite de pausa de deslocação permitido para o ano atual.";
        }
        else if (idAlertsType == AppIdentifiers.idAlertsTypeTravelBreakDaysWithoutBreak)
        {

        }
        else if (idAlertsType == AppIdentifiers.idAlertsTypeTravelBreakOutsideHomeArea)
        {

        }
        else if (idAlertsType == AppIdentifiers.idAlertsTypeCountPeopleMinimunPeople
            || idAlertsType == AppIdentifiers.idAlertsTypeCountPeopleMaximunPeople)
        {

        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeNoMovementsUntilEntryTolerance)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% não realizou entrada de trabalho";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "não realizou a sua marcação de entrada de trabalho.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeEntryExitDependencies)
        {

        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeSchedulesChangesRequest)
        {
            // Schedule-change requests go to the superior. The approved, rejected and deleted
            // outcomes below go to the employee.
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% fez um pedido de troca de horário";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "fez um pedido de troca de horário.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeSchedulesChangesApproved)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Pedido de troca de horário aprovado";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que o seu pedido de troca de horário foi aprovado.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeSchedulesChangesRejected)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Pedido de troca de horário rejeitado";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que o seu pedido de troca de horário foi rejeitado.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeSchedulesChangesDeleted)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Pedido de troca de horário eliminado";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que o seu pedido de troca de horário foi eliminado.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeSchedulesChangesEmployeesRequest)
        {
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% fez um pedido de troca de horário entre funcionários";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% "
                + "fez um pedido de troca de horário entre funcionários.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeSchedulesChangesEmployeesApproved)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Pedido de troca de horário entre funcionários aprovado";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que o seu pedido de troca de horário entre funcionário foi aprovado.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeSchedulesChangesEmployeesRejected)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Pedido de troca de horário entre funcionários rejeitado";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que o seu pedido de troca de horário entre funcionário foi rejeitado.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeSchedulesChangesEmployeesDeleted)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Pedido de troca de horário entre funcionários eliminado";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que o seu pedido de troca de horário entre funcionário foi eliminado.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeSchedulesChangesEmployeesApprovedByEmployee)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Pedido de troca de horário entre funcionários aceite";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que o seu pedido de troca de horário entre funcionário foi aceite pelo funcionário, terá agora de ser aprovado pela chefia.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeSchedulesChangesEmployeesRejectedByEmployee)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Pedido de troca de horário entre funcionários rejeitado";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que o seu pedido de troca de horário entre funcionário foi rejeitado pelo outro funcionário.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeExpensesRequest)
        {
            // Expenses follow the same split: the request goes to the superior, and the outcome
            // goes to the employee with %approvedDeleted% and %occurrenceDate%.
            ASPxCheckBoxSendToSuperior.Checked = true;
            ASPxTextBoxSubjectSuperior.Text = "Funcionário %employeeName% fez um pedido de despesa";
            ASPxMemoBodySuperior.Text = "Informamos que o funcionário %employeeName%, com número %employeeNumber% fez um pedido de despesa.";
        }
        else if(idAlertsType == AppIdentifiers.idAlertsTypeExpensesApprovedRejected)
        {
            ASPxCheckBoxSendEmployees.Checked = true;
            ASPxTextBoxSubjectEmployee.Text = "Despesa %approvedDeleted%";
            ASPxMemoBodyEmployee.Text = "Exmo./Exma. %employeeName%,"
                + "\n\nInformamos que o seu pedido de despesa foi %approvedDeleted% na data %occurrenceDate%.";
        }
    }
    #region LoadScreen
    /// <summary>
    /// Adjusts name, visibility, property controls and default templates to the selected type. It
    /// is called on type change and from BindDetails.
    /// </summary>
    private void LoadScreen()
    {
        try
        {
            // With no type chosen, only the two scheduling checkboxes at the end are reset.
            // Visibility and templates stay as they were.
            if (ASPxComboBoxType.Value != null)
            {
                // The combo value has to be a Guid string. Anything else throws into the catch
                // below before any control has changed.
                Guid idAlertsType = Guid.Parse(ASPxComboBoxType.Value.ToString());
                // A blank name takes the type's display text. A name the user typed is kept when
                // the type changes.
                if (string.IsNullOrEmpty(ASPxTextBoxName.Text))
                {
                    // The combo's display text is used, so the default name is the translated type
                    // name in the page language.
                    ASPxTextBoxName.Text = ASPxComboBoxType.Text;
                }


                // The send-settings section appears only for these five types and is hidden for
                // every other type.
                if (idAlertsType == AppIdentifiers.idAlertsTypeDocumentsEnding
                    || idAlertsType == AppIdentifiers.idAlertsTypePackageHoursAvailable
                    || idAlertsType == AppIdentifiers.idAlertsTypeReportsAvailaible
                    || idAlertsType == AppIdentifiers.idAlertsTypeDocumentsNotFilled
                    || idAlertsType == AppIdentifiers.idAlertsTypeInfoOfSchedule
                    )

                {
                    sendSettingsSection.Visible = true;
                }
                else
                {
                    sendSettingsSection.Visible = false;
                }

                // All property controls start hidden, so only the branch for the current type
                // shows its own.
                ASPxLabelProperties.Visible = false;
                ASPxSpinProperties.Visible = false;

                ASPxLabelPropertiesCheck.Visible = false;
                ASPxDropDownEditProperties.Visible = false;


                // Default templates apply only when creating. When editing, the stored templates
                // survive type changes and the bind in BindDetails.
                if (Request.QueryString["idAlerts"] == null)
                {
                    // FillTemplates touches only the template and send controls, and the branches
                    // below touch only the property controls, so the two do not depend on each
                    // other's order.
                    FillTemplates(idAlertsType);
                }

                // Both bounds at 0 leave a DevExpress spin editor without a range limit. This
                // branch sets no Value, so the spin keeps what it held: switching from
                // NetworkFailure, which sets 30, to MonthFaults leaves 30 in place.
                if (idAlertsType == AppIdentifiers.idAlertsTypeMonthFaults)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.NumberOfAbsences;

                    // Spin bounds are set on each type branch.
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeMonthExtraHours)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.QuantityOfExtraHours;

                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeLateLimite)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.LimitDelays;

                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeConsecutivesLates)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.NumberOfDelays;

                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeDayExtraHours)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.NumberOfExtraHours;

                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeYearExtraHours)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.QuantityOfExtraHours;

                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeConsecutiveFaults)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.NumberOfAbsences;

                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeReportsAvailaible)
                {
                    // Reports use only the multi-select drop-down, so the spin stays hidden from
                    // the reset above.
                    ASPxLabelPropertiesCheck.Visible = true;
                    ASPxDropDownEditProperties.Visible = true;
                    ASPxLabelPropertiesCheck.Text = Resx.Reports;
                    
                    // The list is cleared and rebuilt from a fixed DataTable each time. Its string
                    // ids are what gets saved and parsed back, and their order fixes the Items
                    // indexes used in BindDetails.
                    var listBox = (ASPxListBox)ASPxDropDownEditProperties.FindControl("listBoxProperties");
                    if (listBox != null)
                    {
                        listBox.Items.Clear();

                        // The id column is typed string, so the ints passed to Rows.Add are stored
                        // as "1" to "6". Those strings become the item values that ButtonAdd_Click
                        // joins with ';'.
                        DataTable dt = new DataTable();
                        dt.Columns.Add("id", typeof(string));
                        dt.Columns.Add("name", typeof(string));

                        dt.Rows.Add(1, Resx.ReportDailySummary);
                        dt.Rows.Add(2, Resx.WeekReport);
                        dt.Rows.Add(3, Resx.MonthResume);
                        dt.Rows.Add(4, Resx.FaultsAndExceptionsReport);
                        dt.Rows.Add(5, Resx.AccessesSummary);
                        dt.Rows.Add(6, Resx.DailySummaryOfPackageHours);

                        // ValueField and TextField are set before DataBind, so each item takes its
                        // value from id and its caption from name.
                        listBox.DataSource = dt;
                        listBox.ValueField = "id";
                        listBox.TextField = "name";
                        listBox.DataBind();
                    }
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeDocumentsEnding)
                {
                    // Document expiry is the only type that shows both the spin (days) and the
                    // drop-down (document kinds), matching the two parts of its
                    // "Days=n:Documents=ids" value.
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.DaysToExpire;

                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                    // The default of 30 matches the "30 dias" in the template text.
                    ASPxSpinProperties.Value = 30;

                    ASPxLabelPropertiesCheck.Visible = true;
                    ASPxDropDownEditProperties.Visible = true;
                    ASPxLabelPropertiesCheck.Text = Resx.Documents;

                    var listBox = (ASPxListBox)ASPxDropDownEditProperties.FindControl("listBoxProperties");
                    if (listBox != null)
                    {
                        listBox.Items.Clear();

                        DataTable dt = new DataTable();
                        dt.Columns.Add("id", typeof(string));
                        dt.Columns.Add("name", typeof(string));

                        dt.Rows.Add(1, Resx.Contracts);
                        dt.Rows.Add(2, Resx.Competencies);
                        dt.Rows.Add(3, Resx.ProfessionalCategory);
                        dt.Rows.Add(4, Resx.Exam);
                        dt.Rows.Add(5, Resx.OperationalSkills);
                        dt.Rows.Add(6, Resx.Documents);
                        dt.Rows.Add(7, Resx.DocumentDelivered);

                        listBox.DataSource = dt;
                        listBox.ValueField = "id";
                        listBox.TextField = "name";
                        listBox.DataBind();
                    }
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeDocumentsNotFilled)
                {
                    ASPxLabelPropertiesCheck.Visible = true;
                    ASPxDropDownEditProperties.Visible = true;
                    ASPxLabelPropertiesCheck.Text = Resx.Documents;

                    var listBox = (ASPxListBox)ASPxDropDownEditProperties.FindControl("listBoxProperties");
                    if (listBox != null)
                    {
                        listBox.Items.Clear();

                        DataTable dt = new DataTable();
                        dt.Columns.Add("id", typeof(string));
                        dt.Columns.Add("name", typeof(string));

                        // Row order here is id order: id n lands at Items[n-1], the index that
                        // BindDetails selects.
                        dt.Rows.Add(1, "NIF");
                        dt.Rows.Add(2, "CC/BI");
                        dt.Rows.Add(3, "Passaporte");
                        dt.Rows.Add(4, "Morada");
                        dt.Rows.Add(5, "Código-postal");
                        dt.Rows.Add(6, "Telemovel pessoal");
                        dt.Rows.Add(7, "Telemovel empresa");
                        dt.Rows.Add(8, "Telefone pessoal");
                        dt.Rows.Add(9, "Telefone empresa");
                        dt.Rows.Add(10, "Email pessoal");
                        dt.Rows.Add(11, "Email empresa");
                        dt.Rows.Add(12, "NIB");
                        dt.Rows.Add(13, "Segurança Social");

                        listBox.DataSource = dt;
                        listBox.ValueField = "id";
                        listBox.TextField = "name";
                        listBox.DataBind();
                    }
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeYearFaults)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.NumberOfAbsences;

                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeMonthLate)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.NumberOfDelays;

                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeReactivation)
                {
                    // Reactivation, MonthlyPayment and UntrainedDays share the Days caption and
                    // the 0/0 bounds, and set no default value.
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.Days;

                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeMonthlyPayment)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.Days;

                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeUntrainedDays)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = Resx.Days;

                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 0;
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeHomeYears)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    // This label and the ones below are Portuguese literals, not Resx entries, so
                    // they do not follow the page language.
                    ASPxLabelProperties.Text = "Número de anos de casa:";
                    ASPxSpinProperties.MinValue = 0;
                    // From here down, the branches set a real range of 0 to 9999 plus a default,
                    // unlike the 0/0 threshold branches above.
                    ASPxSpinProperties.MaxValue = 9999;
                    ASPxSpinProperties.Value = 10;
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeNetworkFailure)
                {
                    // The default of 30 matches the "30 minutos" in this type's superior template.
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = "Número de minutos para considerar falha de comunicação:";
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 9999;
                    ASPxSpinProperties.Value = 30;
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeMovementsTasksToBeApproved)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = "Número de dias com movimentos por aprovar:";
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 9999;
                    ASPxSpinProperties.Value = 30;
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeProofOfLifeApproachingDate)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = "Número de dias de antecedência:";
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 9999;
                    ASPxSpinProperties.Value = 30;
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeTravelBreakYearLimit)
                {
                    // The three travel-break types share the same caption, range and default of
                    // 30.
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = "Número de dias:";
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 9999;
                    ASPxSpinProperties.Value = 30;
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeTravelBreakDaysWithoutBreak)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = "Número de dias:";
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 9999;
                    ASPxSpinProperties.Value = 30;
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeTravelBreakOutsideHomeArea)
                {
                    ASPxSpinProperties.Visible = true;
                    ASPxLabelProperties.Visible = true;
                    ASPxLabelProperties.Text = "Número de dias:";
                    ASPxSpinProperties.MinValue = 0;
                    ASPxSpinProperties.MaxValue = 9999;
                    ASPxSpinProperties.Value = 30;
                }
            }
            
            // Changing type resets both scheduling checkboxes. This is why BindDetails sets them
            // only after calling LoadScreen.
            ASPxCheckBoxRepeat.Checked = false;
            ASPxCheckBoxOneTimeMonth.Checked = false;
        }
        catch (Exception ex)
        {
            // Failures are logged and the controls stay in whatever partial state they reached.
            AppLog.Log.Error("", ex);
        }
    }
    #endregion
    /// <summary>
    /// Handles a change of the repeat checkbox. Together with the once-a-month handler, it decides
    /// which scheduling inputs can be edited.
    /// </summary>
    protected void ASPxCheckBoxRepeat_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            // Repeating on weekdays replaces the single date, so the two editors are toggled
            // opposite to each other.
            ASPxDropDownEditDaysToRepeat.Enabled = ASPxCheckBoxRepeat.Checked;
            // With Repeat ticked the date editor is disabled, and unticking enables it again. The
            // time editor is left as it is.
            ASPxDateEditDate.Enabled = !ASPxCheckBoxRepeat.Checked;
            // Rebinding the day list clears any days already ticked.
            LoadDays();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("", ex);
        }
    }
    /// <summary>
    /// Handles the once-a-month checkbox, which controls more scheduling inputs than the repeat
    /// checkbox does.
    /// </summary>
    protected void ASPxCheckBoxOneTimeMonth_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            // Once a month disables every other scheduling input and enables only the day-of-month
            // spin. Unticking it reverses this.
            ASPxCheckBoxRepeat.Enabled = !ASPxCheckBoxOneTimeMonth.Checked;
            // This also disables the repeat checkbox itself, so Repeat cannot be toggled while
            // once-a-month is on.
            ASPxDropDownEditDaysToRepeat.Enabled = !ASPxCheckBoxOneTimeMonth.Checked;
            ASPxTimeEditTime.Enabled = !ASPxCheckBoxOneTimeMonth.Checked;
            ASPxDateEditDate.Enabled = !ASPxCheckBoxOneTimeMonth.Checked;
            ASPxSpinEditDay.Enabled = ASPxCheckBoxOneTimeMonth.Checked;
            // Rebinding here clears the ticked days whether the box was ticked or unticked.
            LoadDays();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("", ex);
        }
    }
    protected void listBoxDaysToRepeat_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
