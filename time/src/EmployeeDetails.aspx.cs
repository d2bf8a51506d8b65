/*
 * Code-behind for the employee details page, which loads one employee record, or a blank one for a
 * new employee, into a set of tabs and locks or hides parts of it according to the user's rights,
 * licence and portal settings. On the first request Page_Load checks access, picks the record from
 * the idEmployee query value, stores it in session under a key unique to this page instance,
 * disables editors for people viewing their own record and hides tabs through HideTabs. On every
 * request after that it reapplies grid resources and, for an existing employee, rebinds every grid
 * from the stored aggregate.
 */
using DevExpress.Web;
using DevExpress.XtraPrinting;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.HtmlControls;
using track.application.Dtos.Aggregates;
using track.application.ViewModels;
using track.resources.Resources.Localization;
using track.domain;
using track.domain.Entities;
using track.infrastructure.export;
using track.infrastructure.logging;
using track.infrastructure.notifications;
using System.Drawing.Printing;
using Resources = track.resources.Resources;

public partial class EmployeeDetails : BasePageExtended
{
    /// <summary>
    /// Each label is read from the localization resources on every access, so it follows the
    /// culture of the current request; textFaceVisibleLight adds " v2" to the face label, and
    /// textBiophoto is a fixed text that is not localized.
    /// </summary>
    public string textPassword => Resources.Localization.Resx.Password;
    public string textCard => Resources.Localization.Resx.Card;
    public string textFP => Resources.Localization.Resx.Fingerprint;
    public string textFace => Resources.Localization.Resx.Face;
    public string textFaceVisibleLight => Resources.Localization.Resx.Face + " v2";
    public string textBiophoto => "Biophoto";
    public string textPalm => Resources.Localization.Resx.Palm;



    #region Properties and Session

    /// <summary>
    /// The aggregate lives in session under a per-instance key, so two browser tabs open on
    /// different employees keep separate records; a read returns whatever the last set stored for
    /// this page instance.
    /// </summary>
    public EmployeeAggregateDto EmployeeAggregate { get { return GetSessionValue<EmployeeAggregateDto>(PageInstanceSessionKey("EmployeeAggregate")); } set { SetSessionValue(PageInstanceSessionKey("EmployeeAggregate"), value); } }

    /// <summary>
    /// Builds a session key tied to this page instance, so each opened page keeps its own record.
    /// </summary>
    private string PageInstanceSessionKey(string name)
    {
        // ViewState is empty on the first request, so the GUID is created once and then travels
        // with the page's ViewState on each postback and callback; a new visit to the page gets a
        // new GUID.
        if (ViewState["PageInstanceKey"] == null)
            ViewState["PageInstanceKey"] = Guid.NewGuid().ToString("N");
        // With the "N" format the GUID is 32 hex digits without hyphens, so the key looks like
        // "EmployeeAggregate_" followed by those 32 characters.
        return name + "_" + ViewState["PageInstanceKey"];
    }
    /// <summary>
    /// Unlike EmployeeAggregate, this property and the two after it use fixed session keys, so
    /// every page instance in the same session reads and writes the same values.
    /// </summary>
    public string SalaryFileName { get { return GetSessionValue<string>("SalaryFileName"); } set { SetSessionValue("SalaryFileName", value); } }
    public string DocumentFileName { get { return GetSessionValue<string>("DocumentFileName"); } set { SetSessionValue("DocumentFileName", value); } }
    public List<EmployeeTerminalViewModel> EmployeeTerminalsDataSource { get { return GetSessionValue<List<EmployeeTerminalViewModel>>("EmployeeTerminalsDataSource"); } set { SetSessionValue("EmployeeTerminalsDataSource", value); } }
    #endregion


    #region Events

    /// <summary>
    /// On the first request it checks rights, builds or loads the aggregate, applies the own-record
    /// lockdown and hides tabs. Every request, including postbacks and callbacks, then reapplies
    /// grid resources and, for an existing employee, rebinds the grids.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        // Nothing else runs when access is refused, so no aggregate is loaded or bound.
        if (!ValidateUserAccess())
            return;

        // The whole setup block runs only on a plain first GET. Later postbacks and callbacks rely
        // on the aggregate already in session and on control state kept across requests.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Employees","");
            // A missing idEmployee or the value "-1" means a new employee. The value "mine" sets
            // loadMine and leaves hasEmptyID false. Any other value is taken as an employee GUID.
            bool hasEmptyID = Request.QueryString["idEmployee"] == null || Request.QueryString["idEmployee"].ToString() == "-1";
            bool loadMine = Request.QueryString["idEmployee"] != null && Request.QueryString["idEmployee"].ToString() == "mine";
            
            loadLanguageResources();

            // && binds tighter than ||, so there are three separate cases. A new record needs the
            // create function, "mine" needs the personal-info function, and a GUID needs the
            // update function. For example, ?idEmployee=mine with no personal-info right shows the
            // warning, and the alert carries the home URL.
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesCreate) && hasEmptyID
                   || !TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesUpdate) && !hasEmptyID && !loadMine
                   || !TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalPersonalInfo) && loadMine)
            {
                ShowAlertBox(Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage,"Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                // Returning here skips all loading, so no aggregate is stored for this page
                // instance.
                return;
            }

            // Temp path and reference data are set up before the record is loaded, so the editors
            // filled by LoadEmployeeDetails already have their lists.
            UpdateTempPath();
            InitData();
            // The confirm text is built into an inline onclick handler. Returning false from
            // confirm stops the button's postback, so the form is kept when the user cancels.
            ButtonAddNewSchedule.Attributes.Add("onclick", "return confirm('"+ Resources.Localization.Resx.YouWillAddANewMonthlyScaleDataEnteredInThisFormWillBeLostYouWantToContinue + "');");

            try
            {

                // An existing record is loaded both for "mine" and for an explicit id. "mine" uses
                // the logged-in user's employee id instead of parsing the query value.
                if (loadMine || !hasEmptyID)
                {
                    // Guid.Parse throws FormatException for a value that is neither "-1", "mine"
                    // nor a GUID, for example "abc". The catch below then logs it and redirects to
                    // the list.
                    EmployeeAggregate =  loadMine ? TimeTrackLogic.Logic.GetEmployeeAggregateDto(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees) : TimeTrackLogic.Logic.GetEmployeeAggregateDto(Guid.Parse(Request.QueryString["idEmployee"].ToString()));
                       
                    
                    LoadEmployeeDetails();
                    // An existing record gets all its tabs enabled. A new one gets them disabled
                    // further down.
                    EnableDisableTabs(true);
                }

                else
                {
                    // A new aggregate is flagged IsNew and given empty Employee and Department
                    // objects rather than null ones. The IsNew flag also keeps the grid binding at
                    // the end of Page_Load from running.
                    EmployeeAggregate = new EmployeeAggregateDto { IsNew = true };
                    EmployeeAggregate.Employee = new EmployeeDto();
                    EmployeeAggregate.Department = new DepartmentDto();

                    ASPxTextBoxPin.Text = "";                    
                    
                    //Check the number of employees in the client database, if exceeds the number of available users not save details
                    if(TimeTrackLogic.Logic.EmployeeRepository.GetEmployeesCount() >= TimeTrackLogic.fLicence.UsersLimit)
                    {                        
                        ButtonSave.Enabled = false;
                        ShowAlertBox(String.Format(Resources.Localization.Resx.Version0OnlySupports1Employees, TimeTrackLogic.Logic.Parameters.TimeTrackPermitions.AppVersionName, TimeTrackLogic.fLicence.UsersLimit), "Warning", "EmployeeList.aspx");
                        return;
                    }
                    // The cross-database count is done only in cloud mode, and only when the
                    // portal URL does not contain that host fragment. Its limit is separate from
                    // the per-database one checked above.
                    if (TimeTrackLogic.IsCloud() && !TimeTrackLogic.PortalUrl.Contains(".portal-host.example"))
                    {
                        //If is the cloud version check the number of employees in all client databases.
                        int clientusers = TimeTrackLogic.DbMethods.GetNumberOfUsersCloud();
                        // As above, equality with UsersLimitCloud already counts as the limit
                        // being hit.
                        if(clientusers >= TimeTrackLogic.fLicence.UsersLimitCloud)
                        {
                            AppLog.Log.Debug(String.Format("Current users in all database: {0}. Licence limit: {1}",clientusers, TimeTrackLogic.fLicence.UsersLimitCloud));
                            ButtonSave.Enabled = false;
                            ShowAlertBox(Resources.Localization.Resx.EmployeesLimitTheCloudVersionHit, "Warning", "EmployeeList.aspx");
                            return;
                        }
                    }
                    
                    // Tabs stay disabled for a new employee that passed both licence checks.
                    EnableDisableTabs(false);
                }


            }
            catch (Exception ex)
            {
                // Any failure while loading or creating the record is logged with the exception.
                // Response.Redirect then sends the browser to the employee list.
                AppLog.Log.Error("Error in page load of add new employee: " + ex.Message, ex);
                Page.Response.Redirect("EmployeeList.aspx");
            }

            // People viewing their own record get one of two lockdowns. With
            // PortalOnlyViewPersonalData set, the first branch turns off almost every editor and
            // delete button, including Save. Otherwise the else branch locks only company-managed
            // fields.
            if (EmployeeAggregate.EmployeeMine)
            {
                
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalOnlyViewPersonalData)
                {

                    //Controlling disabled controls in the tab personal data
                    ASPxButtonDeletePhoto.Enabled = false;
                    ASPxButtonDeleteDocument.Enabled = false;
                    ASPxTextBoxName.Enabled = false;
                    ASPxSpinEditNumber.Enabled = false;
                    ASPxDateEditDateBirth.Enabled = false;
                    ASPxDateEditEntryDate.Enabled = false;
                    ASPxDateEditExitDate.Enabled = false;
                    ASPxDateEditA1.Enabled = false;
                    SelectionTree.DdNodes.Enabled = false;
                    ASPxRadioButtonListGender.Enabled = false;
                    ASPxRadioButtonListDeficient.Enabled = false;
                    ASPxRadioButtonListMaritalStatus.Enabled = false;


                    //Controlling disabled controllers in the tab data
                    ButtonSave.Enabled = false;
                    ASPxTextBoxIdentityTicket.Enabled = false;
                    ASPxTextBoxIdentityTicket2.Enabled = false;
                    ASPxTextBoxFiscalNumber.Enabled =false;
                    ASPxSpinEditDependenceNumber.Enabled = false;
                    ASPxTextBoxNib.Enabled = false;
                    ASPxTextBoxNib4.Enabled = false;
                    ASPxTextBoxPrimaverCode.Enabled = false;
                    ASPxDateEditIdentityTicketDate.Enabled = false;
                    ASPxTextBoxSocialSecurity.Enabled = false;
                    ASPxSpinEditChilds.Enabled = false;
                    ASPxTextBoxNib2.Enabled = false;
                    ASPxComboBoxAcademicDegree.Enabled = false;
                    ASPxTextBoxBloodType.Enabled = false;
                    ASPxComboBoxIdentityTicketPlace.Enabled = false;
                    ASPxComboBoxCountry.Enabled = false;
                    ASPxComboBoxPassportCountry.Enabled = false;
                    ASPxComboBoxNationality.Enabled = false;
                    ASPxTextBoxNib3.Enabled = false;
                    ASPxTextBoxInitials.Enabled = false;
                    ASPxTextBoxCompanyPhone.Enabled = false;
                    ASPxComboBoxWorkCity.Enabled = false;
                    ASPxComboBoxRegime.Enabled = false;
                    ASPxDateEditPublicFunctionJoinDate.Enabled = false;
                    ASPxTextBoxCompanyCellPhone.Enabled = false;
                    ASPxTextBoxPrice.Enabled = false;
                    ASPxTextBoxProfessionalSituation.Enabled = false;
                    ASPxTextBoxWeekHours.Enabled = false;
                    ASPxTextBoxCompanyEmail.Enabled = false;
                    ASPxTextBoxNumberProfessionalSituation.Enabled = false;
                    

                    //controllers in the tab contacts
                    ASPxMemoAddress.Enabled = false;
                    ASPxTextBoxMobilePhone.Enabled = false;
                    ASPxTextBoxEmergencyContactName1.Enabled = false;
                    ASPxTextBoxEmergencyContactName2.Enabled = false;
                    ASPxTextBoxActiveDir.Enabled = false;
                    ASPxComboBoxCity.Enabled = false;
                    ASPxTextBoxHousePhone.Enabled = false;
                    ASPxTextBoxEmergencyContact1.Enabled = false;
                    ASPxTextBoxEmergencyContact2.Enabled = false;
                    ASPxTextBoxPostalCode.Enabled = false;
                    ASPxTextBoxPersonalEmail.Enabled = false;
                    ASPxCheckBoxContacts.Enabled = false;
                    ASPxButtonDeleteProfile.Enabled = false;

                    //schedules
                    ASPxCheckBoxRemoveLunchHour.Enabled = false;
                    ASPxCheckBoxRemoveLunchHourWithoutMoviments.Enabled = false;
                    ASPxCheckBoxHolidaysIgnored.Enabled = false;
                    ASPxCheckBoxExtraHoursIgnored.Enabled = false;
                    ASPxButtonDeleteCareer.Enabled = false;

                    //access method
                    ASPxTextBoxPin.Enabled = false;
                    ASPxTextBoxDeviceNumber.Enabled = false;
                    ASPxComboBoxPrivilege.Enabled = false;
                    ASPxTextBoxDeviceName.Enabled = false;
                    ASPxButtonDeleteFingerPrints.Enabled = false;
                    ASPxButtonDeleteFaces.Enabled = false;

                    //Controllers in the tab user data
                    ASPxTextBoxU.Enabled = false;
                    ASPxTextBoxUAD.Enabled = false;
                    ASPxTextBoxUP.Enabled = false;
                    ASPxTextBoxUPR.Enabled = false;
                    ASPxComboBoxRoles.Enabled = false;
                    ASPxCheckBoxAutomaticApproval.Enabled = false;
                    ASPxCheckBoxChangePasswordNextLogin.Enabled = false;
                    ASPxCheckBoxAdminApproval.Enabled = false;
                    SelectionTree1.DdNodes.Enabled = false;
                    ASPxCheckBoxNeed2FA.Enabled = false;
                    ASPxCheckBoxAllReasonsAvailable.Enabled = false;
                    ASPxCheckBoxallSectorsAvailable.Enabled = false;
                    ASPxCheckBoxallScalesAvailable.Enabled = false;
                    ASPxCheckBoxAllowCloseTasks.Enabled = false;
                    ASPxCheckBoxshowAllSectorOnSectorsAddMovements.Enabled = false;
                    ASPxCheckBoxnotAppearOnSectorsAddMovements.Enabled = false;
                    ASPxCheckBoxshowAllTasks.Enabled = false;
                    ASPxDropDownEditUserDevices.Enabled = false;
                    ASPxDropDownEditUserReason.Enabled = false;
                    ASPxDropDownEditUsersSectors.Enabled = false;
                    ASPxDropDownEditUsersScales.Enabled = false;
                    ASPxCheckBoxDefaultHourPackage.Enabled = false;

                    // These two tabs are chosen by position, not by name. If the tab order in the
                    // page markup changes, a different pair of tabs becomes disabled.
                    ASPxPageControl1.TabPages[8].Enabled = false;
                    ASPxPageControl1.TabPages[9].Enabled = false;

                    //Controlling the buttons
                    ASPxButtonDeletePhoto.Enabled = false;
                    ASPxButtonDeletePersonalData.Enabled = false;
                    ASPxButton9.Enabled = false;
                    ASPxButtonDeleteVacationsResume.Enabled = false;
                    ASPxButtonDeleteVacationsNotAllowed.Enabled = false;
                    ASPxButtonDeleteProfile.Enabled = false;
                    ASPxButtonClearPackageHours.Enabled = false;
                    ASPxButton13.Enabled = false;
                    ASPxButtonPackageHoursRemoveBalance.Enabled = false;
                    ASPxButton3.Enabled = false;
                    ASPxButton5.Enabled = false;
                    ASPxButton6.Enabled = false;
                    ASPxButton32.Enabled = false;
                    ASPxButton31.Enabled = false;
                    ASPxButtonDeleteTraining.Enabled = false;
                    ASPxButtonDeleteContracts.Enabled = false;
                    ASPxButtonDeleteEmployeeWorkCity.Enabled = false;
                    ASPxButtonDeleteCareer.Enabled = false;
                    ASPxButtonDeleteAptitudeExamEmployee.Enabled = false;
                    ASPxButtonDeleteDocument.Enabled = false;

                    ASPxTextBoxCompanyNumber.Enabled = false;
                    ASPxTextBoxCompanyName.Enabled = false;

                    //health tab
                    ASPxTextBoxPharmaceuticalAssociationRegistrationNumber.Enabled = false;
                    ASPxTextBoxPharmaceuticalAssociationProfessionalCard.Enabled = false;

                    //insurrance tab
                    ASPxTextBoxInsuranceType.Enabled = false;
                    ASPxTextBoxInsuranceCompany.Enabled = false;
                    ASPxTextBoxInsurancePolicy.Enabled = false;
                    ASPxDateEditInsuranceStartDate.Enabled = false;
                    ASPxDateEditInsuranceEndDate.Enabled = false;

                    //work place
                    ASPxCheckBoxdislocated.Enabled = false;
                    ASPxCheckBoxLunchAllowed.Enabled = false;
                    ASPxCheckBoxLunchEntryAllowed.Enabled = false;

                    //premium tab
                    ASPxTextBoxmeasure.Enabled = false;
                    ASPxTextBoxmeasureDescription.Enabled = false;
                    ASPxTextBoxhumanResourcesArea.Enabled = false;
                    ASPxTextBoxhumanResourcesAreaDescription.Enabled = false;
                    ASPxTextBoxhumanResourcesSubarea.Enabled = false;
                    ASPxTextBoxhumanResourcesSubareaDescription.Enabled = false;
                    ASPxTextBoxemployeeGroup.Enabled = false;
                    ASPxTextBoxemployeeGroupDescription.Enabled = false;
                    ASPxTextBoxemployeeSubgroup.Enabled = false;
                    ASPxTextBoxemployeeSubgroupDescription.Enabled = false;
                    ASPxTextBoxprocessingArea.Enabled = false;
                    ASPxTextBoxprocessingAreaDescription.Enabled = false;
                    ASPxTextBoxposition.Enabled = false;
                    ASPxTextBoxpositionDescription.Enabled = false;
                    ASPxTextBoxprofession.Enabled = false;
                    ASPxTextBoxprofessionDescription.Enabled = false;


                }

                else
                {
                    //In the page "Dados pessoais"
                    ASPxTextBoxName.Enabled = false;
                    ASPxSpinEditNumber.Enabled = false;
                    ASPxTextBoxPrimaverCode.Enabled = false;
                    ASPxTextBoxWeekHours.Enabled = false;
                    SelectionTree.DdNodes.Enabled = false;

                    ASPxButtonDeletePhoto.Enabled = false;
                    ASPxButtonDeleteDocument.Enabled = false;
                    ASPxTextBoxNib2.Enabled = false;
                    
                    ASPxTextBoxNib3.Enabled = false;
                    ASPxTextBoxNib4.Enabled = false;
                    ASPxTextBoxCompanyPhone.Enabled = false;
                    ASPxTextBoxCompanyCellPhone.Enabled = false;
                    ASPxTextBoxPrice.Enabled = false;
                    ASPxTextBoxCompanyEmail.Enabled = false;

                    ASPxComboBoxWorkCity.Enabled = false;
                }
            }

            //Hide the tabs the user has no rights to see
            var hiddenTabs = new HashSet<string>();
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorPersonalData))
                hiddenTabs.Add("DadosFunc");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorCompany))
                hiddenTabs.Add("Company");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorLeader))
                hiddenTabs.Add("Leader");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorVacations))
                hiddenTabs.Add("Ferias");
            // The schedules right covers two tabs, the regular schedules and the AiSchedule tab.
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorSchedules))
            {
                hiddenTabs.Add("Horarios");
                hiddenTabs.Add("AiSchedule");
            }
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorAccessMethods))
                hiddenTabs.Add("accessMethods");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorUserData))
                hiddenTabs.Add("DadosUser");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorPackageHours))
                hiddenTabs.Add("PackageHours");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorPackageHoursConfigs))
                hiddenTabs.Add("PackageHoursConfigs");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorParameters))
                hiddenTabs.Add("Parameters");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorTypeExtraHours))
                hiddenTabs.Add("TypeExtraHours");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorContingents))
                hiddenTabs.Add("contingents");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorAutomaticInsOuts))
                hiddenTabs.Add("AutomaticInsOuts");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorZones))
                hiddenTabs.Add("Zones");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorTasks))
                hiddenTabs.Add("Tasks");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorTraining))
                hiddenTabs.Add("Training");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorContract))
                hiddenTabs.Add("Contract");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorSkills))
                hiddenTabs.Add("Skills");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorOperationReq))
                hiddenTabs.Add("OperationReq");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorCareer))
                hiddenTabs.Add("Career");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorAptitudeExams))
                hiddenTabs.Add("AptitudeExams");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorDocuments))
                hiddenTabs.Add("Documents");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorSalary))
                hiddenTabs.Add("Salary");
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesSeparatorDocumentsType))
                hiddenTabs.Add("DocumentsType");

            //The own user data is hidden when the user has no automatic approval
            if (TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == EmployeeAggregate.IdEmployees && !TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval)
                hiddenTabs.Add("DadosUser");

            // This call hides the tabs gathered so far. Names added below take effect only through
            // the second HideTabs call.
            HideTabs(hiddenTabs.ToArray());

            // In AccessBrand mode most HR and scheduling tabs are added to the hidden set, and the
            // access method and access group blocks are shown.
            if (TimeTrackLogic.AccessBrand)
            {
                string[] accessBrandHiddenTabs = { "Leader", "Ferias", "Horarios", "PackageHours", "PackageHoursConfigs", "Parameters", "TypeExtraHours", "contingents", "AutomaticInsOuts", "Zones", "Tasks", "Training", "Contract", "Skills", "OperationReq", "Career", "Salary", "DocumentsType" };
                foreach (string tabName in accessBrandHiddenTabs)
                    hiddenTabs.Add(tabName);

                access_method_div.Visible = true;
                access_group_div.Visible = true;
            }

            // Without the automatic-scales licence module the AiSchedule tab is hidden, even when
            // the schedules right exists.
            if (!TimeTrackLogic.fLicence.ModuleAutomaticScales)
                hiddenTabs.Add("AiSchedule");

            // The set still holds the names hidden by the first call. Hiding them again leaves
            // them hidden, and the newly added names are hidden now.
            HideTabs(hiddenTabs.ToArray());
        }

        // Grid resources are applied on every request, not only the first. The binding calls below
        // also run on postbacks and callbacks.
        SetGridResources();

        // Grids bound in code need their data source again on each postback and callback, so an
        // existing employee's grids are rebound every time. A new employee has nothing stored yet,
        // so binding is skipped.
        if (!EmployeeAggregate.IsNew)
        {
            BindContracts();
            BindEmployeeWorkCity();
            BindEmployeeSuperior();
            BindVacationResume();
            BindEmployeeNotAllowVacation();
            BindEmployeeProfile();
            BindEmployeeScaleService();
            BindHourPackage();
            BindHourPackageManualAdjustment();
            BindEmployeeTypeExtraHour();
            BindEmployeeContingent();
            BindEmployeeContingentValue();
            BindEmployeeAutomaticInOut();
            BindEmployeeWorkRegime();
            BindEmployeeZone();
            BindEmployeeTaskManagement();
            BindEmployeeDocumentType();
            BindEmployeeSalary();
            BindDocument();
            BindAptitudeExamEmployee();
            BindEmployeeCareerFunction();
            BindEmployeeOperationalSkill();
            BindEmployeeSkill();
            BindTraining();
            BindRfidCard();
            BindPlate();
            BindAiEmployeeAllowedSchedule();
            BindAiEmployeeParameter();
        }
    }
    #endregion

    /// <summary>
    /// Each name is looked up on the page control. A name with no matching tab returns null and is
    /// skipped, so the lists may name tabs this page does not have.
    /// </summary>
    private void HideTabs(string[] tabNames)
    {
        foreach (string tabName in tabNames)
        {
            TabPage tab = ASPxPageControl1.TabPages.FindByName(tabName);
            // ClientVisible hides the tab on the client only. The tab stays in the server's
            // TabPages collection and can still be found there.
            if (tab != null)
                tab.ClientVisible = false;
        }
    }

}
