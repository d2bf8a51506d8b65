/*
 * Creates or edits one visitor record, or a sport client when the query option is "2", together
 * with its card requisition, portal login user, photo, number plates, sport access-zone rules and
 * access-group memberships. On the first request Page_Load checks access rights, InitData fills
 * the lookup lists and defaults, and for an existing visitor LoadVisitorDetails copies the record
 * and its related rows into the controls and into the session-backed properties. ButtonSave_Click
 * copies the controls back through SaveVisitorDetails and adds or updates the visitor. It then
 * compares the form with the loaded card, user and group snapshots to add, update or delete those
 * related rows. The plate and access-zone grids write each row change to the database at once and
 * mirror it in their session lists, while an uploaded photo becomes a scaled JPEG file that the
 * next save stores with the visitor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.Web.Data;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.Services;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.infrastructure.export.Helpers;
using track.resources.Resources.Localization;

public partial class VisitorDetails : BasePageExtended
{
    #region Private Fields

    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonBack;
    protected ASPxButton ASPxButtonForward;
    protected ASPxButton ButtonBack;
    protected ASPxButton ButtonSave;
    protected ASPxImage ASPxImagePhoto;
    protected ASPxButton ASPxButtonDeletePhoto;
    protected DevExpress.Web.ASPxUploadControl UploadControl;
    protected ASPxLabel ASPxLabelName;
    protected ASPxTextBox ASPxTextBoxName;
    protected ASPxLabel ASPxLabelNum;
    protected ASPxSpinEdit ASPxSpinEditNumber;
    protected ASPxLabel ASPxLabelAccessGroup;
    protected ASPxDropDownEdit ASPxDropDownEditAccessGroup;
    protected ASPxCheckBox ASPxCheckBoxEnable;
    protected ASPxCheckBox ASPxCheckBoxAllowAccess;
    protected ASPxLabel ASPxLabelGender;
    protected ASPxRadioButtonList ASPxRadioButtonListGender;
    protected ASPxCheckBox ASPxCheckBoxAllowMasterAssociation;
    protected ASPxLabel ASPxLabelDateBirth;
    protected ASPxDateEdit ASPxDateEditDateBirth;
    protected ASPxLabel ASPxLabeAge;
    protected ASPxLabel ASPxLabelAgeShow;
    protected ASPxLabel ASPxLabelNotas;
    protected ASPxMemo ASPxMemoNotes;
    protected ASPxPageControl ASPxPageControl1;
    protected DevExpress.Web.ContentControl ContentControl1;
    protected ASPxLabel ASPxLabelIdentityTicketType1;
    protected ASPxComboBox ASPxComboBoxIdentityTicketType1;
    protected ASPxLabel ASPxLabelIdentityTicket;
    protected ASPxTextBox ASPxTextBoxIdentityTicket;
    protected ASPxLabel ASPxLabelFiscalNumber;
    protected ASPxTextBox ASPxTextBoxFiscalNumber;
    protected ASPxLabel ASPxLabelHousePhone;
    protected ASPxTextBox ASPxTextBoxHousePhone;
    protected ASPxLabel ASPxLabelMobilePhone;
    protected ASPxTextBox ASPxTextBoxMobilePhone;
    protected ASPxLabel ASPxLabelEmail;
    protected ASPxTextBox ASPxTextBoxEmail;
    protected ASPxLabel ASPxLabelMaritalStatus;
    protected ASPxTextBox ASPxTextBoxMaritalStatus;
    protected ASPxLabel ASPxLabelEmergencyContact;
    protected ASPxTextBox ASPxTextBoxEmergencyContact;
    protected ASPxLabel ASPxLabelEmergencyContactNumber;
    protected ASPxTextBox ASPxTextBoxEmergencyContactNumber;
    protected ASPxLabel ASPxLabelAddress;
    protected ASPxMemo ASPxMemoAddress;
    protected ASPxLabel ASPxLabelCompany;
    protected ASPxTextBox ASPxTextBoxCompany;
    protected ASPxLabel ASPxLabelProfession;
    protected ASPxTextBox ASPxTextBoxProfession;
    protected DevExpress.Web.ContentControl ContentControl6;
    protected ASPxLabel ASPxLabel12;
    protected ASPxTextBox ASPxTextBoxPin;
    protected System.Web.UI.WebControls.Label LabelPortalAccess;
    protected ASPxLabel ASPxLabelL;
    protected ASPxTextBox ASPxTextBoxL;
    protected ASPxLabel ASPxLabelP;
    protected ASPxTextBox ASPxTextBoxP;
    protected System.Web.UI.WebControls.Label LabelSeparatorCard;
    protected ASPxCheckBox ASPxCheckBoxCardEnable;
    protected ASPxCheckBox ASPxCheckBoxCardMaster;
    protected ASPxCheckBox ASPxCheckBoxAllowNegativeBalance;
    protected ASPxLabel ASPxLabelCardNumber;
    protected ASPxTextBox ASPxTextBoxCardNumber;
    protected ASPxLabel ASPxLabelCardInternalNumber;
    protected ASPxTextBox ASPxTextBoxCardInternalNumber;
    protected ASPxLabel ASPxLabelCardExpirationDate;
    protected ASPxDateEdit ASPxDateEditCardExpirationDate;
    protected ASPxLabel ASPxLabelCardProfile;
    protected ASPxComboBox ASPxComboBoxCardProfile;
    protected System.Web.UI.WebControls.Label LabelSeparatorQrCode;
    protected ASPxCheckBox ASPxCheckBoxRandomQrCode;
    protected System.Web.UI.WebControls.Label LabelPlates;
    protected ASPxGridView ASPxGridViewPlate;
    protected GridViewCommandColumnCustomButton deletePlate;
    protected ASPxButton ASPxButtonDeletePlates;
    protected DevExpress.Web.ContentControl ContentControlSport;
    protected ASPxLabel ASPxLabelRegisterDate;
    protected ASPxDateEdit ASPxDateEditRegisterDate;
    protected ASPxLabel ASPxLabelProtocol;
    protected ASPxTextBox ASPxTextBoxProtocol;
    protected ASPxLabel ASPxLabelPackage;
    protected ASPxTextBox ASPxTextBoxPackage;
    protected ASPxLabel ASPxLabelFamily;
    protected ASPxTextBox ASPxTextBoxFamily;
    protected ASPxLabel ASPxLabelWeight;
    protected ASPxTextBox ASPxTextBoxWeight;
    protected ASPxLabel ASPxLabelHealth;
    protected ASPxTextBox ASPxTextBoxHealth;
    protected ASPxLabel ASPxLabelPersonalTrainerName;
    protected ASPxTextBox ASPxTextBoxPersonalTrainerName;
    protected ASPxLabel ASPxLabelPersonalTrainerSchedule;
    protected ASPxTextBox ASPxTextBoxPersonalTrainerSchedule;
    protected ASPxLabel ASPxLabelGoals;
    protected ASPxTextBox ASPxTextBoxGoals;
    protected ASPxLabel ASPxLabelMonthlyPayment;
    protected ASPxDateEdit ASPxDateEditMonthlyPayment;
    protected ASPxLabel ASPxLabelLastPayment;
    protected ASPxDateEdit ASPxDateEditLastPayment;
    protected ASPxLabel ASPxLabelAnnuity;
    protected ASPxDateEdit ASPxDateEditAnnuity;
    protected ASPxLabel ASPxLabelPreferences;
    protected ASPxTextBox ASPxTextBoxPreferences;
    protected DevExpress.Web.ContentControl ContentControl13;
    protected ASPxGridView ASPxGridViewVisitorSportAccessZone;
    protected GridViewCommandColumnCustomButton deleteAptitudeExam;
    protected ASPxButton ASPxButtonDeleteVisitorSportAccessZone;
    /// <summary>
    /// Holds the "option" query value, or "1" when it is absent. It chooses both the access right
    /// and licence module checked in Page_Load and the header and menu set in
    /// loadLanguageResources.
    /// </summary>
    private string option;

    #endregion // Private Fields

    #region Public Properties

    /// <summary>
    /// Property that wraps the "VisitorDetailsDto" session object for this page
    /// </summary>
    public VisitorDto VisitorDetailsDto
    {
        // Read again from session on every access. Because of this, the DTO filled on the first
        // request is the same one that SaveVisitorDetails changes and ButtonSave_Click persists on
        // a later postback.
        get { return GetSessionValue<VisitorDto>("VisitorDetailsDto"); }
        set { SetSessionValue("VisitorDetailsDto", value); }
    }

    /// <summary>
    /// Property that wraps the "VisitorCardRequisitionDto" session object for this page
    /// </summary>
    public VisitorCardRequisitionDto VisitorCardRequisitionDto
    {
        // Null when the visitor has no requisition. ButtonSave_Click uses that null to choose
        // between adding a new requisition and updating or deleting the loaded one.
        get { return GetSessionValue<VisitorCardRequisitionDto>("VisitorCardRequisitionDto"); }
        set { SetSessionValue("VisitorCardRequisitionDto", value); }
    }

    /// <summary>
    /// Property that wraps the "VisitorUserDto" session object for this page
    /// </summary>
    public UserDto VisitorUserDto
    {
        // Set by LoadVisitorDetails from UserService.GetByVisitorId. A null value makes the save
        // create a user instead of updating or deleting one.
        get { return GetSessionValue<UserDto>("VisitorUserDto"); }
        set { SetSessionValue("VisitorUserDto", value); }
    }

    /// <summary>
    /// Property that wraps the "GroupVisitorListDto" session object for this page
    /// </summary>
    public List<GroupVisitorDto> GroupVisitorListDto
    {
        // Snapshot of the visitor's group rows as loaded. ButtonSave_Click diffs the list-box
        // selection against it to find the memberships to add and remove.
        get { return GetSessionValue<List<GroupVisitorDto>>("GroupVisitorListDto"); }
        set { SetSessionValue("GroupVisitorListDto", value); }
    }

    /// <summary>
    /// Property that wraps the "GenericListDto" session object for this page
    /// </summary>
    public List<GenericDto> GenericListDto
    {
        // Shared item list for the IdType combo. FillTypeCombo replaces it for each type and
        // BindVisitorSportAccessZone binds it to the IdType grid column, so the column shows
        // whatever type was filled last.
        get { return GetSessionValue<List<GenericDto>>("GenericListDto"); }
        set { SetSessionValue("GenericListDto", value); }
    }

    /// <summary>
    /// Property that wraps the "VisitorSportAccessZoneListDto" session object for this page
    /// </summary>
    public BindingList<VisitorSportAccessZoneDto> VisitorSportAccessZoneListDto
    {
        // Backing list of the access-zone grid. The row handlers keep it in step with the database
        // by changing it only after the matching CrudService call.
        get { return GetSessionValue<BindingList<VisitorSportAccessZoneDto>>("VisitorSportAccessZoneListDto"); }
        set { SetSessionValue("VisitorSportAccessZoneListDto", value); }
    }

    /// <summary>
    /// Property that wraps the "PlateListDto" session object for this page
    /// </summary>
    public BindingList<PlateDto> PlateListDto
    {
        // Backing list of the plate grid. It is kept in step with the database in the same way as
        // the access-zone list.
        get { return GetSessionValue<BindingList<PlateDto>>("PlateListDto"); }
        set { SetSessionValue("PlateListDto", value); }
    }

    #endregion Public Properties

    #region Protected Methods

    private void Page_Load(object sender, EventArgs e)
    {
        // A missing option falls back to "1", the visitor mode.
        option = Request.QueryString["option"] != null ? Request.QueryString["option"].ToString() : "1";
        // Either a missing idVisitor or the value "-1" means the page is creating a visitor.
        var isNew = Request.QueryString["idVisitor"] == null || Request.QueryString["idVisitor"].ToString() == "-1";

        // Example: option "2" with no idVisitor selects the sport-client create right. Option "1"
        // with an id selects the visitor edit right. Any option other than "1" or "2" uses the
        // access-control schedules right.
        var accessId = option == "1" ? isNew ? AppIdentifiers.idFunctionsPortalAccessVisitorsNew : AppIdentifiers.idFunctionsPortalAccessVisitorsEdit : option == "2" ? isNew ? AppIdentifiers.idFunctionsPortalAccessSportClientsCreate : AppIdentifiers.idFunctionsPortalAccessSportClientsUpdate : AppIdentifiers.idFunctionsPortalAccessAccessControlSchedules;
        // The matching licence module must be on for option "1" or "2". A missing licence object
        // counts as off through the null-conditional and "?? false", and any other option passes
        // with true.
        var accessCondition = option == "1" ? TimeTrackLogic?.fLicence?.ModuleVisitors ?? false : option == "2" ? TimeTrackLogic?.fLicence?.ModuleSport ?? false : true;
        // When the check fails, the method returns before any control is loaded or bound.
        if (!ValidateUserAccess(accessId, accessCondition))
            return;
        
        // Runs on every request, before the first-load block, so labels and header texts are set
        // on postbacks and callbacks too.
        loadLanguageResources();
        // Defaults, lookups and the stored record are loaded only on the first GET. After that the
        // controls and session properties carry the state.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Visitors", "");
            // InitData must run before LoadVisitorDetails. It binds the document, card-profile and
            // group lists whose values LoadVisitorDetails then selects, and it sets defaults that
            // the stored record overwrites.
            UpdateTempPath();
            InitData();
            try
            {
               
                if (!isNew)
                {
                    // Guid.Parse throws on a malformed id. The catch below then logs the error and
                    // sends the user back to the list.
                    VisitorDetailsDto =
                        TimeTrackLogic.Logic.CrudService.Get<VisitorDto>(Guid.Parse(Request.QueryString["idVisitor"]));
                    LoadVisitorDetails();
                }
                else
                {
                    // Only the new flag is set. The DTO fields stay empty until SaveVisitorDetails
                    // copies the form into them.
                    VisitorDetailsDto = new VisitorDto
                    {
                        IsNew = true
                    };
                    // A new visitor belongs to no access group yet; the save compares the chosen groups with this list.
                    GroupVisitorListDto = new List<GroupVisitorDto>();
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error in page load of add new Visitor: " + ex.Message, ex);
                // Any failure while loading sends the user to the visitor list instead of showing
                // a half-filled form.
                this.Page.Response.Redirect("VisitorList.aspx");
            }
        }

        // Both grids are bound again on every request from the session lists, so row commands and
        // callbacks find their data.
        BindVisitorSportAccessZone();
        BindPlate();

        
    }

    /// <summary>
    /// Supplies the three combo columns of the access-zone grid with their item lists, then binds
    /// the grid to the session list. A column that is not found by FieldName is skipped.
    /// </summary>
    private void BindVisitorSportAccessZone()
    {
        var columnAccessZones =
            ASPxGridViewVisitorSportAccessZone.Columns.OfType<GridViewDataComboBoxColumn>()
                .FirstOrDefault(c => c.FieldName == "IdAccessZones");
        // Only enabled access zones are offered, ordered by name.
        if (columnAccessZones != null)
            columnAccessZones.PropertiesComboBox.DataSource = CrudService.GetAll<AccessZoneDto>()
                .Where(x => x.Enable)
                .OrderBy(x => x.Name)
                .ToList();

        var columnType =
            ASPxGridViewVisitorSportAccessZone.Columns.OfType<GridViewDataComboBoxColumn>()
                .FirstOrDefault(c => c.FieldName == "Type");
        if (columnType != null)
            columnType.PropertiesComboBox.DataSource = SportAccessZoneTypeDto.GetData();

        var columnIdType =
            ASPxGridViewVisitorSportAccessZone.Columns.OfType<GridViewDataComboBoxColumn>()
                .FirstOrDefault(c => c.FieldName == "IdType");
        // GenericListDto is null until FillTypeCombo has run once, so the IdType column can have
        // no items on the first load.
        if (columnIdType != null)
            columnIdType.PropertiesComboBox.DataSource = GenericListDto;
        
        // A null list, for example after the session has lost the value, leaves the grid unbound
        // instead of throwing.
        if (VisitorSportAccessZoneListDto != null)
        {
            ASPxGridViewVisitorSportAccessZone.DataSource = VisitorSportAccessZoneListDto;
            ASPxGridViewVisitorSportAccessZone.DataBind();
        }
    }

    /// <summary>
    /// Sets localized texts for the header, breadcrumb, active menu, grids, labels and buttons. Any
    /// exception is logged and the rest of the page still loads.
    /// </summary>
    private void loadLanguageResources()
    {
        try
        {
            // Only options "1" and "2" set a breadcrumb and active menu. Other options leave them
            // as the base page has them.
            if (option == "1")
            {
                PageHeaderLabel.Text = Resx.Visitors;
                UpdateBreadcrumbText(Resx.Visitors, PageHeaderLabel.Text);
                SetActiveMenuItems("ParentVisitors", "VisitorList");
            }
            else if (option == "2")
            {
                PageHeaderLabel.Text = Resx.Clients;
                UpdateBreadcrumbText(Resx.Sport, PageHeaderLabel.Text);
                SetActiveMenuItems("ParentSport", "ClientList");
            }

            ConfigureGridResources(ASPxGridViewVisitorSportAccessZone);
            ConfigureGridResources(ASPxGridViewPlate);

            PageHeaderLabel.Text = Resx.Visitors;
            // The leading asterisk marks the number and name fields, which ButtonSave_Click
            // requires.
            ASPxLabelNum.Text = "*" + Resx.Number + ":";
            ASPxLabelName.Text = "*" + Resx.Name + ":";
            ASPxLabelGender.Text = Resx.Gender + ":";
            ASPxLabelDateBirth.Text = Resx.Birthdate + ":";
            ASPxLabeAge.Text = Resx.Age + ":";
            ASPxLabelAgeShow.Text = Resx.Years;
            ASPxLabelFiscalNumber.Text = Resx.FiscalNumber + ":";
            ASPxLabelIdentityTicketType1.Text = Resx.IdentificationsType + ":";
            ASPxLabelIdentityTicket.Text = Resx.IdentificationNo + ":";
            ASPxLabelAddress.Text = Resx.Address + ":";
            ASPxLabelNotas.Text = Resx.Notes + ":";
            ASPxLabelMobilePhone.Text = Resx.Mobile + ":";
            ASPxLabelHousePhone.Text = Resx.Phone + ":";
            ButtonSave.Text = Resx.Save;
            ButtonBack.Text = Resx.Back;
            ASPxLabel12.Text = Resx.Pin + ":";
            ASPxLabelL.Text = Resx.Login + ":";
            ASPxLabelP.Text = Resx.Password + ":";
            ASPxButtonDeleteVisitorSportAccessZone.Text = Resx.Delete;

            // Gender items are matched by their value, "0" or "1", not by position. Items with any
            // other value keep their markup text.
            for (var i = 0; i < ASPxRadioButtonListGender.Items.Count; i++)
            {
                if (ASPxRadioButtonListGender.Items[i].Value.ToString().Equals("0"))
                {
                    ASPxRadioButtonListGender.Items[i].Text = Resx.Male;
                }
                else if (ASPxRadioButtonListGender.Items[i].Value.ToString().Equals("1"))
                {
                    ASPxRadioButtonListGender.Items[i].Text = Resx.Female;
                }
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("", ex);
        }
    }

    /// <summary>
    /// Copies the stored visitor into the controls. It then loads the related card requisition,
    /// user, plates, access zones, groups and photo into the session properties and controls. Any
    /// exception is logged and the form stays as far as it got.
    /// </summary>
    private void LoadVisitorDetails()
    {
        try
        {
            //responsible for the details
                                    
            ASPxSpinEditNumber.Value = VisitorDetailsDto.Number;
            ASPxTextBoxName.Text = VisitorDetailsDto.Name;
            ASPxMemoNotes.Text = VisitorDetailsDto.Observations;
            ASPxDateEditDateBirth.Date = VisitorDetailsDto.DateBirthDecrypt;
            ASPxLabelAgeShow.Text = MathHelper.CalculateYearsToDate(VisitorDetailsDto.DateBirthDecrypt, DateTime.Now).ToString();
            ASPxCheckBoxEnable.Checked = VisitorDetailsDto.Active;
            ASPxCheckBoxAllowAccess.Checked = VisitorDetailsDto.AllowAcess;
            // The radio list index is used directly as the stored gender. SaveVisitorDetails
            // writes SelectedIndex back, so the item order in the markup must match the stored
            // values.
            ASPxRadioButtonListGender.SelectedIndex = VisitorDetailsDto.Gender;
            ASPxCheckBoxAllowMasterAssociation.Checked = VisitorDetailsDto.AllowMasterAssociation;
            ASPxCheckBoxAllowNegativeBalance.Checked = VisitorDetailsDto.AllowNegativeBalance;
            ASPxMemoNotes.Text = VisitorDetailsDto.ObservationsDecrypt;
            //Identification details
             
            ASPxComboBoxIdentityTicketType1.Value = VisitorDetailsDto.IdDocuments;
            ASPxTextBoxIdentityTicket.Text = VisitorDetailsDto.DocNumberDecrypt;
            ASPxTextBoxFiscalNumber.Text = VisitorDetailsDto.FiscalNumberDecrypt;
            ASPxTextBoxHousePhone.Text = VisitorDetailsDto.PhoneDecrypt;
            ASPxTextBoxMobilePhone.Text = VisitorDetailsDto.CellphoneDecrypt;
            ASPxTextBoxEmail.Text = VisitorDetailsDto.EmailDecrypt;
            ASPxTextBoxMaritalStatus.Text = VisitorDetailsDto.MaritalStatusDecrypt;
            ASPxTextBoxEmergencyContact.Text = VisitorDetailsDto.EmergencyNameDecrypt;
            ASPxTextBoxEmergencyContactNumber.Text =  VisitorDetailsDto.EmergencyPhoneDecrypt;
            ASPxMemoAddress.Text =  VisitorDetailsDto.AddressDecrypt;
            ASPxTextBoxCompany.Text = VisitorDetailsDto.CompanyDecrypt;
            ASPxTextBoxProfession.Text = VisitorDetailsDto.ProfessionDecrypt;

            //Card System
            
            ASPxTextBoxPin.Text = VisitorDetailsDto.Password;
            // Master is stored as an int. Only the value 1 checks the box, and the save writes
            // back 1 or 0.
            ASPxCheckBoxCardMaster.Checked = VisitorDetailsDto.Master == 1;
            ASPxCheckBoxRandomQrCode.Checked = VisitorDetailsDto.GenerateRandomQrcode;
            ASPxDateEditRegisterDate.Date = VisitorDetailsDto.RegisterDateDecrypt;
            ASPxTextBoxProtocol.Text = VisitorDetailsDto.ProtocolDecrypt;
            ASPxTextBoxPackage.Text = VisitorDetailsDto.PackageDecrypt;
            ASPxTextBoxFamily.Text = VisitorDetailsDto.FamilyDecrypt;
            ASPxTextBoxWeight.Text = VisitorDetailsDto.WeightDecrypt;
            ASPxTextBoxHealth.Text = VisitorDetailsDto.HealthObservationsDecrypt;
            ASPxTextBoxPersonalTrainerName.Text = VisitorDetailsDto.PersonalTrainerNameDecrypt;
            ASPxTextBoxPersonalTrainerSchedule.Text = VisitorDetailsDto.PersonalTrainerScheduleDecrypt;
            ASPxTextBoxGoals.Text = VisitorDetailsDto.GoalsDecrypt;
            ASPxDateEditMonthlyPayment.Date = VisitorDetailsDto.MonthlyPaymentDecrypt;
            ASPxDateEditLastPayment.Date = VisitorDetailsDto.LastPaymentDecrypt;
            ASPxDateEditAnnuity.Date = VisitorDetailsDto.AnnuityDecrypt;
            ASPxTextBoxPreferences.Text = VisitorDetailsDto.PreferencesDecrypt;

            //Card requisition details

           
            VisitorCardRequisitionDto = TimeTrackLogic.Logic.CrudService.GetByColumn<VisitorCardRequisitionDto>(VisitorDetailsDto.IdVisitors, "idVisitor").ToList().FirstOrDefault();
            if (VisitorCardRequisitionDto != null)
            {
                // The card box is checked only when a requisition exists. Otherwise the card
                // fields keep their empty defaults.
                ASPxCheckBoxCardEnable.Checked = true;
                ASPxTextBoxCardNumber.Text = VisitorCardRequisitionDto.CardNumber;
                ASPxTextBoxCardInternalNumber.Text = VisitorCardRequisitionDto.OriginalNumber;
                ASPxDateEditCardExpirationDate.Date =
                    VisitorCardRequisitionDto.ExpiringDate;
                ASPxComboBoxCardProfile.Value = VisitorCardRequisitionDto.IdCardProfile;
            }
        //user details
            VisitorUserDto = UserService.GetByVisitorId(VisitorDetailsDto.IdVisitors);
            if (VisitorUserDto != null)
            {
                ASPxTextBoxL.Text = VisitorUserDto.Username;
            }

            //Plate list details
            

            PlateListDto = new BindingList<PlateDto>(TimeTrackLogic.Logic.CrudService.GetByColumn<PlateDto>(
                VisitorDetailsDto.IdVisitors, "idVisitors").ToList());

            VisitorSportAccessZoneListDto =
                new BindingList<VisitorSportAccessZoneDto>(
                    TimeTrackLogic.Logic.CrudService.GetByColumn<VisitorSportAccessZoneDto>(
                        VisitorDetailsDto.IdVisitors, "idVisitors").ToList());

            // This list is the "before" set that ButtonSave_Click compares against the list-box
            // selection.
            GroupVisitorListDto = TimeTrackLogic.Logic.CrudService.GetByColumn<GroupVisitorDto>(
                VisitorDetailsDto.IdVisitors, "idVisitors").ToList();
            // Binds the access-zone grid again now that its list holds the visitor's rows. The
            // call from Page_Load happens only after this method returns.
            BindVisitorSportAccessZone();
            var lb = GetListBoxAccessGroup();
            if (lb != null)
            {
                lb.UnselectAll();
                // Selection is rebuilt from the stored memberships. UnselectAll first clears
                // anything left from earlier state.
                var currentSet = new HashSet<Guid>(GroupVisitorListDto.Select(x => x.IdGroups));
                for (var i = 0; i < lb.Items.Count; i++)
                {
                    // The cast needs the list-box item values to be boxed Guids. Any other type
                    // throws, and the outer catch logs it.
                    var val = (Guid)lb.Items[i].Value;
                    lb.Items[i].Selected = currentSet.Contains(val);
                }
            }

            //last photo show

            try
            {
                // Only the first picture row is shown, and only when it has bytes.
                var visitorPhotoDto =
                    TimeTrackLogic.Logic.CrudService.GetByColumn<VisitorPictureDto>(VisitorDetailsDto.IdVisitors,
                        "idVisitors").ToList().FirstOrDefault();
                if (visitorPhotoDto?.ImageBytes != null && visitorPhotoDto.ImageBytes.Length > 0)
                {
                    // The decoded bitmap is disposed when the block ends. The scaled copy is what
                    // gets written and displayed.
                    using (var bmp = visitorPhotoDto.ImageBytes.Bytes2Bitmap())
                    {
                        if (bmp != null)
                        {
                            var scaled = ImageHelper.ScaleImage(bmp, out _);
                            // Uses the stored image name, or "v_" plus the shown number when no
                            // name is stored. Example: number 42 gives "v_42.jpg".
                            sessionPhotoFileName = string.IsNullOrEmpty(visitorPhotoDto.ImageName)
                                ? "v_" + ASPxSpinEditNumber.Text + ".jpg"
                                : visitorPhotoDto.ImageName;
                            var physicalPath = Path.Combine(TimeTrackLogic.PicturesPath, sessionPhotoFileName);
                            // The file is written only when no file of that name exists in the
                            // pictures folder. An existing file is served as it is.
                            if (!File.Exists(physicalPath))
                            {
                                // A failed write is only logged, and the image URL below is still
                                // set.
                                try { scaled.Save(physicalPath); }
                                catch (System.Runtime.InteropServices.ExternalException gdi)
                                { AppLog.Log.Error("Error saving image file (GDI+): " + physicalPath, gdi); }
                                catch (Exception ex)
                                { AppLog.Log.Error("Unexpected error while saving image file.", ex); }
                            }
                            // A fresh GUID in base64, with "=" and "+" removed, goes into an "r"
                            // query value. Each page load then gets a different URL, so a browser
                            // cannot answer it from a copy cached under an earlier URL.
                            var signature = Guid.NewGuid();
                            var b64 = Convert.ToBase64String(signature.ToByteArray())
                                .Replace("=", "")
                                .Replace("+", "");
                            var payload = TimeTrackLogic.PicturesUrl + sessionPhotoFileName + "?r=" + b64;
                            ASPxImagePhoto.ImageUrl = payload;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error creating pictures directory or save file!", ex);
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("", ex);
        }
    }

    /// <summary>
    /// Resets the form for a new visitor and binds the lookup lists. It also gives both grid
    /// session lists an empty list, which LoadVisitorDetails replaces for an existing visitor.
    /// </summary>
    private void InitData()
    {
        //primary details
        ASPxDateEditDateBirth.Date = new DateTime(2000, 1, 1).Date;
        ASPxLabelAgeShow.Text = MathHelper.CalculateYearsToDate(ASPxDateEditDateBirth.Date, System.DateTime.Now).ToString();
        // Clears the photo state from any earlier page use, so a save does not store an old
        // upload.
        sessionPhotoFileName = string.Empty;
        sessionPhotoChanged = false;
        //calculate a new visitor number

        var newVisitorNumber = TimeTrackLogic.Logic.VisitorRepository.GetMaxVisitorNumber() + 1;
        if (newVisitorNumber < ParametersDto.MinIntervalVisitors)
        {
            newVisitorNumber = ParametersDto.MinIntervalVisitors;
        }

        ASPxSpinEditNumber.Value = newVisitorNumber;
        //photo
        ASPxImagePhoto.ImageUrl = "../Content/Images/svg/Imagem_default.svg";
        //Identification details
        ASPxComboBoxIdentityTicketType1.Items.Clear();
        // Only document types with an empty or whitespace Path are offered, ordered by name.
        ASPxComboBoxIdentityTicketType1.DataSource = CrudService.GetAll<DocumentDto>().Where(x => string.IsNullOrWhiteSpace(x.Path)).OrderBy(x=>x.Name).ToList();
        ASPxComboBoxIdentityTicketType1.DataBind();
        //Card System
        ASPxComboBoxCardProfile.Items.Clear();
        ASPxComboBoxCardProfile.DataSource = CrudService.GetAll<CardProfileDto>().ToList();
        ASPxComboBoxCardProfile.DataBind();

        //list

        var lb = GetListBoxAccessGroup();
        if (lb != null)
        {
            lb.Items.Clear();
            lb.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Groups;
            lb.DataBind();
        }

        // Empty lists let the grid handlers add rows to a new visitor without null checks.
        VisitorSportAccessZoneListDto = new BindingList<VisitorSportAccessZoneDto>();
        PlateListDto = new BindingList<PlateDto>();
    }

    /// <summary>
    /// Returns the list box inside the access-group drop-down. It returns null when the control is
    /// not found, and every caller checks for that.
    /// </summary>
    private ASPxListBox GetListBoxAccessGroup()
    {
        return (ASPxListBox)ASPxDropDownEditAccessGroup.FindControl("ASPxListBoxAccessGroup");
    }

    #region Buttons

    protected void ASPxButtonSelectDeps_OnClick(object sender, EventArgs e)
    {
    }

    protected void ButtonLocalizar_Click(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Shows the default image and clears the file name. sessionPhotoChanged is left as it is, and
    /// with an empty name the save writes no picture row.
    /// </summary>
    protected void ButtonApagar_Click(object sender, EventArgs e)
    {
        ASPxImagePhoto.ImageUrl = "../Content/Images/svg/Imagem_default.svg";
        sessionPhotoFileName = string.Empty;
    }

    /// <summary>
    /// Points the panel's image at the URL that SavePostedFile last stored. The control is found by
    /// its id inside the callback panel.
    /// </summary>
    protected void ASPxCallbackPanel1_Callback(object sender, CallbackEventArgsBase e)
    {
        var myImage = (ASPxImage)((ASPxCallbackPanel)sender).FindControl("ASPxImagePhoto");

        myImage.ImageUrl = sessionPhotoPath;
    }

    #region ASPxCallbackPanel1
    /// <summary>
    /// Copies every form control into the session DTO without persisting it. ButtonSave_Click does
    /// the Add or Update afterwards, and an exception here is logged and swallowed.
    /// </summary>
    private void SaveVisitorDetails()
    {
        try
        {
            //responsible details 
            VisitorDetailsDto.Number = Convert.ToInt32(ASPxSpinEditNumber.Value);
            VisitorDetailsDto.Name = ASPxTextBoxName.Text;
            VisitorDetailsDto.Observations = ASPxMemoNotes.Text;
            VisitorDetailsDto.DateBirthDecrypt = ASPxDateEditDateBirth.Date;
            VisitorDetailsDto.Active = ASPxCheckBoxEnable.Checked;
            VisitorDetailsDto.AllowAcess = ASPxCheckBoxAllowAccess.Checked;
            VisitorDetailsDto.Gender = ASPxRadioButtonListGender.SelectedIndex;
            VisitorDetailsDto.AllowMasterAssociation = ASPxCheckBoxAllowMasterAssociation.Checked;
            VisitorDetailsDto.AllowNegativeBalance = ASPxCheckBoxAllowNegativeBalance.Checked;
            VisitorDetailsDto.ObservationsDecrypt = ASPxMemoNotes.Text;
            // With no document type chosen the DTO gets Guid.Empty. Otherwise the combo value is
            // parsed from its string form.
            VisitorDetailsDto.IdDocuments = ASPxComboBoxIdentityTicketType1.Value != null ? Guid.Parse(ASPxComboBoxIdentityTicketType1.Value.ToString()) : Guid.Empty;
            VisitorDetailsDto.DocNumberDecrypt = ASPxTextBoxIdentityTicket.Text;
            VisitorDetailsDto.FiscalNumberDecrypt = ASPxTextBoxFiscalNumber.Text;
            VisitorDetailsDto.PhoneDecrypt = ASPxTextBoxHousePhone.Text;
            VisitorDetailsDto.CellphoneDecrypt = ASPxTextBoxMobilePhone.Text;
            VisitorDetailsDto.EmailDecrypt = ASPxTextBoxEmail.Text;
            VisitorDetailsDto.MaritalStatusDecrypt = ASPxTextBoxMaritalStatus.Text;
            VisitorDetailsDto.EmergencyNameDecrypt = ASPxTextBoxEmergencyContact.Text;
            VisitorDetailsDto.EmergencyPhoneDecrypt = ASPxTextBoxEmergencyContactNumber.Text;
            VisitorDetailsDto.AddressDecrypt = ASPxMemoAddress.Text;
            VisitorDetailsDto.CompanyDecrypt = ASPxTextBoxCompany.Text;
            VisitorDetailsDto.ProfessionDecrypt = ASPxTextBoxProfession.Text;

            //Card System
            VisitorDetailsDto.Password = ASPxTextBoxPin.Text;
            // Writes the master flag back as 1 or 0, the inverse of the mapping in
            // LoadVisitorDetails.
            VisitorDetailsDto.Master = ASPxCheckBoxCardMaster.Checked ? 1 : 0;
            VisitorDetailsDto.GenerateRandomQrcode = ASPxCheckBoxRandomQrCode.Checked;
            VisitorDetailsDto.RegisterDateDecrypt = ASPxDateEditRegisterDate.Date;
            VisitorDetailsDto.ProtocolDecrypt = ASPxTextBoxProtocol.Text;
            VisitorDetailsDto.PackageDecrypt = ASPxTextBoxPackage.Text;
            VisitorDetailsDto.FamilyDecrypt = ASPxTextBoxFamily.Text;
            VisitorDetailsDto.WeightDecrypt = ASPxTextBoxWeight.Text;
            VisitorDetailsDto.HealthObservationsDecrypt = ASPxTextBoxHealth.Text;
            VisitorDetailsDto.PersonalTrainerNameDecrypt = ASPxTextBoxPersonalTrainerName.Text;
            VisitorDetailsDto.PersonalTrainerScheduleDecrypt = ASPxTextBoxPersonalTrainerSchedule.Text;
            VisitorDetailsDto.GoalsDecrypt = ASPxTextBoxGoals.Text;
            VisitorDetailsDto.MonthlyPaymentDecrypt = ASPxDateEditMonthlyPayment.Date;
            VisitorDetailsDto.LastPaymentDecrypt = ASPxDateEditLastPayment.Date;
            VisitorDetailsDto.AnnuityDecrypt = ASPxDateEditAnnuity.Date;
            VisitorDetailsDto.PreferencesDecrypt = ASPxTextBoxPreferences.Text;

        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error saving visitor details", ex);
        }
    }
    #endregion

    /// <summary>
    /// Validates, persists the visitor, and then brings the card requisition, user, photo and group
    /// memberships in line with the form. It finishes with a success alert that redirects.
    /// </summary>
    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        // Number and name are required. An empty value shows a warning and nothing is saved.
        if (ASPxSpinEditNumber.Text == "")
        {
            ShowAlertBox(Resx.YouHaveToFillInTheNumberField, "Warning", "");
            return;
        }
        if (ASPxTextBoxName.Text == "")
        {
            ShowAlertBox(Resx.YouHaveToFillInTheNameField, "Warning", "");
            return;
        }
        // Looks up visitors that already use the typed number. Only the first match is compared,
        // and a match with the same id is the visitor being edited. Example: editing visitor
        // number 12 and keeping 12 passes, but typing a number another visitor holds is refused.
        var visitorTestDtos = TimeTrackLogic.Logic.CrudService.GetByColumn<VisitorDto>(ASPxSpinEditNumber.Value.GetInt(0), "number").ToList();
        if (visitorTestDtos != null && visitorTestDtos.Count > 0 && visitorTestDtos.FirstOrDefault().IdVisitors != VisitorDetailsDto.IdVisitors)
        {
            ShowAlertBox(Resx.VisitorNumberAlreadyExists, "Error", "");
            return;
        }
        // The form has to be copied into the DTO before Add or Update, which read it.
        SaveVisitorDetails();
        var result = false;
        if (VisitorDetailsDto.IsNew)
        {
             // A failed insert stops the save with an error alert, before any related row is
             // written.
             if (TimeTrackLogic.Logic.CrudService.Add(VisitorDetailsDto))
             {
                 result = true;
             }
             else
             {
                 ShowAlertBox(Resx.ErrorChangingTheData, "Error", "");
                 return;
             }
        }
        else
        {
            // A failed update leaves result false, so none of the related rows are touched.
            if (TimeTrackLogic.Logic.CrudService.Update(VisitorDetailsDto))
            {
                result = true;
            }
        }
            
        if (result)
        {
            //Card requisition details
            if ((VisitorDetailsDto.IsNew || VisitorCardRequisitionDto == null) && !string.IsNullOrEmpty(ASPxTextBoxCardNumber.Text))
            {
                VisitorCardRequisitionDto = new VisitorCardRequisitionDto
                {
                    CardNumber = ASPxTextBoxCardNumber.Text,
                    OriginalNumber = ASPxTextBoxCardInternalNumber.Text,
                    ExpiringDate = ASPxDateEditCardExpirationDate.Date,
                    IdCardProfile = ASPxComboBoxCardProfile.Value != null ? Guid.Parse(ASPxComboBoxCardProfile.Value.ToString()) : AppIdentifiers.idCardProfile,
                    IdVisitor = VisitorDetailsDto.IdVisitors,
                    IdDevicesType = AppIdentifiers.idDevicesType,
                    Balance = "0",
                    RequisitionDate = DateTime.Now
                };
                CrudService.Add(VisitorCardRequisitionDto);
                // Writes the new requisition id back onto the visitor, which needs this second
                // update.
                VisitorDetailsDto.IdVisitorCardRequisition = VisitorCardRequisitionDto.IdVisitorCardRequisition;
                CrudService.Update(VisitorDetailsDto);
            }
            else if(VisitorCardRequisitionDto != null && string.IsNullOrEmpty(ASPxTextBoxCardNumber.Text))
            {
                CrudService.Delete<VisitorCardRequisitionDto>(VisitorCardRequisitionDto.IdVisitorCardRequisition);
            }
            else if (VisitorCardRequisitionDto != null && !string.IsNullOrEmpty(ASPxTextBoxCardNumber.Text))
            {
                VisitorCardRequisitionDto.CardNumber = ASPxTextBoxCardNumber.Text;
                VisitorCardRequisitionDto.OriginalNumber = ASPxTextBoxCardInternalNumber.Text;
                VisitorCardRequisitionDto.ExpiringDate = ASPxDateEditCardExpirationDate.Date;
                VisitorCardRequisitionDto.IdCardProfile = ASPxComboBoxCardProfile.Value != null ? Guid.Parse(ASPxComboBoxCardProfile.Value.ToString()) : AppIdentifiers.idCardProfile;
                CrudService.Update(VisitorCardRequisitionDto);
            }

            //user profile

            if ((VisitorDetailsDto.IsNew || VisitorUserDto == null) && !string.IsNullOrEmpty(ASPxTextBoxL.Text) && !string.IsNullOrEmpty(ASPxTextBoxP.Text))
            {
                VisitorUserDto = new UserDto
                {
                    IdVisitors = VisitorDetailsDto.IdVisitors,
                    Name = VisitorDetailsDto.Name,
                    Active = VisitorDetailsDto.Active,
                    Username = ASPxTextBoxL.Text,
                    Password = ASPxTextBoxP.Text.GetMd5Hash(),
                    IdEmployees = AppIdentifiers.idEmployee                      
                };
                CrudService.Add(VisitorUserDto);
            }
            else if (VisitorUserDto != null && string.IsNullOrEmpty(ASPxTextBoxL.Text))
            {
                CrudService.Delete<UserDto>(VisitorUserDto.IdUsers);
            }
            else if(VisitorUserDto != null && !string.IsNullOrEmpty(ASPxTextBoxL.Text))
            {
                VisitorUserDto.Username = ASPxTextBoxL.Text;
                if (!string.IsNullOrEmpty(ASPxTextBoxP.Text))
                {
                    VisitorUserDto.Password = ASPxTextBoxP.Text.GetMd5Hash();
                }
                CrudService.Update(VisitorUserDto);
            }

            

            //photo record
            if (sessionPhotoChanged)
            {
                if (sessionPhotoFileName != string.Empty)
                {
                    // Reads back the scaled file that SavePostedFile wrote into the pictures
                    // folder and turns it into bytes for the database row.
                    var bytes =
                        (DevExpress.Utils.Controls.ImageHelper.LoadImageFromFileEx(
                            Path.Combine(TimeTrackLogic.PicturesPath, sessionPhotoFileName)) as Bitmap).Bitmap2Bytes();
                    // A new visitor cannot have a picture row yet, so the lookup is skipped and a
                    // row is added.
                    var visitorPhotoDto = VisitorDetailsDto.IsNew ? null: TimeTrackLogic.Logic.CrudService.GetByColumn<VisitorPictureDto>(VisitorDetailsDto.IdVisitors, "idVisitors").ToList().FirstOrDefault();
                    if (visitorPhotoDto == null)
                    {
                        visitorPhotoDto = new VisitorPictureDto
                        {
                            IdVisitors = VisitorDetailsDto.IdVisitors,
                            ImageBytes = bytes,
                            ImageName = sessionPhotoFileName
                        };
                        TimeTrackLogic.Logic.CrudService.Add(visitorPhotoDto);
                    }
                    else
                    {
                        visitorPhotoDto.ImageBytes = bytes;
                        visitorPhotoDto.ImageName = sessionPhotoFileName;
                        TimeTrackLogic.Logic.CrudService.Update(visitorPhotoDto);
                    }
                }
            }
            //list

            var lb = GetListBoxAccessGroup();
            if (lb != null)
            {
                // Item values may be Guids or strings depending on the list box's ValueType, and
                // each case is turned into a set of Guids.
                var selected = lb.ValueType == typeof(Guid)
                    ? new HashSet<Guid>(lb.SelectedItems.Cast<DevExpress.Web.ListEditItem>().Select(i => (Guid)i.Value))
                    : new HashSet<Guid>(lb.SelectedItems.Cast<DevExpress.Web.ListEditItem>().Select(i => Guid.Parse(i.Value.ToString())));
                // Example: stored groups {A, B} and selected {B, C} give toAdd {C} and toRemove
                // {A}. B is left untouched.
                var current = new HashSet<Guid>(GroupVisitorListDto.Select(x => x.IdGroups));
                var toAdd = selected.Except(current);
                var toRemove = current.Except(selected);
                foreach (var idGroup in toAdd)
                    TimeTrackLogic.Logic.CrudService.Add(new GroupVisitorDto { IdVisitors = VisitorDetailsDto.IdVisitors, IdGroups = idGroup });
                // A membership is deleted by matching both the visitor id and the group id.
                foreach (var idGroup in toRemove)
                    TimeTrackLogic.Logic.CrudService.DeleteByColumns<GroupVisitorDto>(
                        new System.Collections.Generic.Dictionary<string, object>
                        {
                            { "idVisitors", VisitorDetailsDto.IdVisitors },
                            { "idGroups", idGroup }
                        });
            }

            if (result)
            {
                // After a new visitor is saved the page reopens with its id. An edit returns to
                // the list.
                ShowAlertBox(Resx.DataChangesWithSuccess, "Success", VisitorDetailsDto.IsNew ? "VisitorDetails.aspx?idVisitor=" + VisitorDetailsDto.IdVisitors.ToString() : "VisitorList.aspx");
            }
            else
            {
                ShowAlertBox(Resx.ErrorProcessingUserCheckTheDataEnteredInTheUserDataTab, "Error", "");
            }
        }
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Visitors/VisitorList.aspx");
    }

    /// <summary>
    /// Deletes every picture row of a stored visitor and shows the default image. For a new visitor
    /// nothing happens.
    /// </summary>
    protected void ASPxButtonDeletePhoto_Click(object sender, EventArgs e)
    {
        if (!VisitorDetailsDto.IsNew)
        {
            TimeTrackLogic.Logic.CrudService.DeleteByColumn<VisitorPictureDto>(VisitorDetailsDto.IdVisitors, "idVisitors");
            ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.Photo), "Success", "");
            ASPxImagePhoto.ImageUrl = "../Content/Images/svg/Imagem_default.svg";
            // sessionPhotoChanged is not reset here. If it is still set from an upload, the next
            // save will look for a file under this name in the pictures folder.
            sessionPhotoFileName = "Imagem_default.svg";
        }
    }

    /// <summary>
    /// Opens the visitor that GetNextVisitorId returns for the shown number. A null result leaves
    /// the page as it is.
    /// </summary>
    protected void ASPxButtonForward_Click(object sender, EventArgs e)
    {
        try
        {
            var visitorId = TimeTrackLogic.Logic.VisitorRepository.GetNextVisitorId(ASPxSpinEditNumber.Value.GetInt(0));
            // Response.Redirect ends the request by throwing ThreadAbortException. The empty catch
            // below stops that from being logged as an error.
            if (visitorId != null)
                Response.Redirect("~/Visitors/VisitorDetails.aspx?idVisitor=" + visitorId);
        }
        catch (ThreadAbortException)
        {

        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error on Detail Visitors - ASPxButtonForward_Click!", ex);
        }
    }

    /// <summary>
    /// Bound to the back arrow. It opens the visitor that GetPreviousVisitorId returns for the
    /// shown number, with the same redirect handling as the forward button.
    /// </summary>
    protected void ASPxButton34_Click(object sender, EventArgs e)
    {
        try
        {
            var visitorId = TimeTrackLogic.Logic.VisitorRepository.GetPreviousVisitorId(ASPxSpinEditNumber.Value.GetInt(0));
            if (visitorId != null)
            {
                Response.Redirect("~/Visitors/VisitorDetails.aspx?idVisitor=" + visitorId);
            }
        }
        catch (ThreadAbortException)
        {

        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error on Detail Visitors - ASPxButtonBack_Click!", ex);
        }
    }

    #endregion

    #region VisitorSportAccessZoneDtos

    /// <summary>
    /// Builds the row from the editor values and saves it to the database at once, outside the
    /// visitor save. The casts of IdAccessZones and IdType need values, which RowValidating
    /// requires.
    /// </summary>
    protected void ASPxGridViewVisitorSportAccessZone_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        var visitorSportAccessZoneDto = new VisitorSportAccessZoneDto
        {
            IdVisitors = VisitorDetailsDto.IdVisitors,
            IdAccessZones = (Guid)e.NewValues["IdAccessZones"],
            Type = Conversions.GetInt(e.NewValues["Type"], 0),
            IdType = (Guid)e.NewValues["IdType"],
            StartDate = Conversions.GetDateTime(e.NewValues["StartDate"]),
            EndDate = Conversions.GetDateTime(e.NewValues["EndDate"]),
            DailyEntries = Conversions.GetInt(e.NewValues["DailyEntries"], 0),
            WeekEntries = Conversions.GetInt(e.NewValues["WeekEntries"], 0),
            MonthEntries = Conversions.GetInt(e.NewValues["MonthEntries"], 0),
            Balance = Conversions.GetInt(e.NewValues["MonthEntries"], 0).ToString()
        };

        // The row is added to the session list even when Add reports failure.
        TimeTrackLogic.Logic.CrudService.Add(visitorSportAccessZoneDto);
        VisitorSportAccessZoneListDto.Add(visitorSportAccessZoneDto);
        // Cancelling stops the grid from running its own data operation. CancelEdit closes the
        // edit form, and rebinding shows the changed list.
        e.Cancel = true;
        ASPxGridViewVisitorSportAccessZone.CancelEdit();
        BindVisitorSportAccessZone();
    }

    /// <summary>
    /// Deletes the row from the database first and removes it from the session list only if that
    /// succeeds. Cancelling and rebinding refresh the grid either way.
    /// </summary>
    protected void ASPxGridViewVisitorSportAccessZone_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        var id = (Guid)e.Keys["IdVisitorsSportAccessZones"];
        var itemToRemove =
            VisitorSportAccessZoneListDto.FirstOrDefault(x => x.IdVisitorsSportAccessZones == id);

        if (itemToRemove != null)
        {
            if (TimeTrackLogic.Logic.CrudService.Delete<VisitorSportAccessZoneDto>(id))
                VisitorSportAccessZoneListDto.Remove(itemToRemove);
        }
        e.Cancel = true;
        BindVisitorSportAccessZone();
    }

    /// <summary>
    /// Updates the matching object in the session list and then saves it to the database. A key not
    /// in the list changes nothing.
    /// </summary>
    protected void ASPxGridViewVisitorSportAccessZone_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        var id = (Guid)e.Keys["IdVisitorsSportAccessZones"];
        var itemToUpdate = VisitorSportAccessZoneListDto.FirstOrDefault(x => x.IdVisitorsSportAccessZones == id);

        if (itemToUpdate != null)
        {
            itemToUpdate.IdAccessZones = (Guid)e.NewValues["IdAccessZones"];
            itemToUpdate.Type = Conversions.GetInt(e.NewValues["Type"], 0);
            itemToUpdate.IdType = (Guid)e.NewValues["IdType"];
            itemToUpdate.StartDate = Conversions.GetDateTime(e.NewValues["StartDate"]);
            itemToUpdate.EndDate = Conversions.GetDateTime(e.NewValues["EndDate"]);
            itemToUpdate.DailyEntries = Conversions.GetInt(e.NewValues["DailyEntries"], 0);
            itemToUpdate.WeekEntries = Conversions.GetInt(e.NewValues["WeekEntries"], 0);
            itemToUpdate.MonthEntries = Conversions.GetInt(e.NewValues["MonthEntries"], 0);
            itemToUpdate.Balance = Conversions.GetInt(e.NewValues["MonthEntries"], 0).ToString();
            TimeTrackLogic.Logic.CrudService.Update(itemToUpdate);
        }
        e.Cancel = true;
        ASPxGridViewVisitorSportAccessZone.CancelEdit();
        BindVisitorSportAccessZone();
    }

    /// <summary>
    /// All five fields must have a value before the insert or update handlers run, which lets those
    /// handlers cast them directly.
    /// </summary>
    protected void ASPxGridViewVisitorSportAccessZone_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e,
            new[] { "StartDate", "EndDate", "IdAccessZones", "Type", "IdType" }, "Campo obrigatório");
    }

    /// <summary>
    /// A new row starts with today for both dates, one entry for each limit and a balance of zero.
    /// </summary>
    protected void ASPxGridViewVisitorSportAccessZone_InitNewRow(object sender, ASPxDataInitNewRowEventArgs e)
    {
        e.NewValues["StartDate"] = DateTime.Now.Date;
        e.NewValues["EndDate"] = DateTime.Now.Date;
        e.NewValues["DailyEntries"] = 1;
        e.NewValues["WeekEntries"] = 1;
        e.NewValues["MonthEntries"] = 1;
        e.NewValues["Balance"] = 0;
    }

    /// <summary>
    /// Deletes the checked rows one by one, and the success alert appears only when every delete
    /// succeeded. A checked id that is not in the session list is skipped and does not count as a
    /// failure.
    /// </summary>
    protected void ASPxButtonDeleteVisitorSportAccessZone_Click(object sender, EventArgs e)
    {
        try
        {
            var selectedValues = ASPxGridViewVisitorSportAccessZone.GetSelectedFieldValues("IdVisitorsSportAccessZones");

            if (selectedValues.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;

            }

            var allDeleted = true;

            foreach (var value in selectedValues)
            {
                // Selected key values come back as objects, so each one is parsed from its string
                // form.
                var idToDelete = Guid.Parse(value.ToString());
                var row =
                     VisitorSportAccessZoneListDto.FirstOrDefault(x => x.IdVisitorsSportAccessZones == idToDelete);

                if (row != null)
                {
                    if (TimeTrackLogic.Logic.CrudService.Delete<VisitorSportAccessZoneDto>(idToDelete))
                        VisitorSportAccessZoneListDto.Remove(row);
                    else
                        allDeleted = false;
                }
            }

            if (allDeleted)
                ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.CityOfWork), "Success", "");
            BindVisitorSportAccessZone();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete VisitorSportAccessZone! ", ex);
        }
    }

    #region Photo

    /// <summary>
    /// The value returned by SavePostedFile, either the new image URL or an empty string, goes back
    /// to the client as the upload's callback data.
    /// </summary>
    protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
    {
        e.CallbackData = SavePostedFile(e.UploadedFile);
    }

    /// <summary>
    /// Scales the uploaded image and saves it as a JPEG in the pictures folder. It records the name
    /// and URL in session state for the save and the callback panel, and returns the URL with a
    /// unique "r" query value. An invalid upload returns an empty string.
    /// </summary>
    protected string SavePostedFile(UploadedFile uploadedFile)
    {
        if (!uploadedFile.IsValid)
            return string.Empty;
        
        var prefix = "emp";
        string fileName;
        // The name is "emp" plus the visitor number, a dot and the original file name. Example:
        // number 7 with "me.png" gives "emp7.me.png", and the content is still written as JPEG.
        fileName = prefix + VisitorDetailsDto.Number + "." + Path.GetFileName(uploadedFile.FileName);
        var savedFileName = Path.Combine(TimeTrackLogic.PicturesPath, fileName);
        var bmp = ImageHelper.ScaleImage(new Bitmap(Image.FromStream(uploadedFile.FileContent)), out _);
        bmp.Save(savedFileName, ImageFormat.Jpeg);

        var signature = Guid.NewGuid();
        var b64 = Convert.ToBase64String(signature.ToByteArray())
            .Replace("=", "")
            .Replace("+", "");
        var payload = fileName + "?r=" + b64;
        sessionPhotoPath = TimeTrackLogic.PicturesUrl + payload;
        sessionPhotoFileName = fileName;
        // Marks the photo as changed, so that ButtonSave_Click reads this file back and stores its
        // bytes.
        sessionPhotoChanged = true;
        ASPxImagePhoto.ImageUrl = sessionPhotoPath;

        return sessionPhotoPath;
    }
    #endregion
    #endregion
    #region Plates

    /// <summary>
    /// Binds the plate grid to its session list. A null list leaves the grid unbound.
    /// </summary>
    private void BindPlate()
    {
        if (PlateListDto != null)
        {
            ASPxGridViewPlate.DataSource = PlateListDto;
            ASPxGridViewPlate.DataBind();
        }
    }

    /// <summary>
    /// Saves the plate at once and adds it to the session list only if Add succeeds. RowValidating
    /// has already rejected a null plate, which ToString would otherwise throw on.
    /// </summary>
    protected void ASPxGridViewPlate_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        var plateDto = new PlateDto
        {
            IdVisitors = VisitorDetailsDto.IdVisitors,
            Plate = e.NewValues["Plate"].ToString()
        };

        if (TimeTrackLogic.Logic.CrudService.Add(plateDto))
        {
            PlateListDto.Add(plateDto);
        }
        e.Cancel = true;
        ASPxGridViewPlate.CancelEdit();
        BindPlate();
    }

    /// <summary>
    /// Same delete pattern as the access-zone grid: the row leaves the session list only after the
    /// database delete succeeds.
    /// </summary>
    protected void ASPxGridViewPlate_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        var id = (Guid)e.Keys["IdPlates"];
        var itemToRemove = PlateListDto.FirstOrDefault(x => x.IdPlates == id);

        if (itemToRemove != null)
        {
            if (TimeTrackLogic.Logic.CrudService.Delete<PlateDto>(id))
                PlateListDto.Remove(itemToRemove);
        }
        e.Cancel = true;
        BindPlate();
    }

    /// <summary>
    /// Only the plate text can change. The object is updated in the session list and saved.
    /// </summary>
    protected void ASPxGridViewPlate_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        var id = (Guid)e.Keys["IdPlates"];
        var itemToUpdate = PlateListDto.FirstOrDefault(x => x.IdPlates == id);

        if (itemToUpdate != null)
        {
            itemToUpdate.Plate = e.NewValues["Plate"].ToString();
            TimeTrackLogic.Logic.CrudService.Update(itemToUpdate);
        }
        e.Cancel = true;
        ASPxGridViewPlate.CancelEdit();
        BindPlate();
    }

    protected void ASPxGridViewPlate_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        // Only a null value is rejected. The error is set both on the Plate column editor and in
        // the row error text.
        if (e.NewValues["Plate"] == null)
        {
            e.Errors[ASPxGridViewPlate.Columns["Plate"]] = "Campo obrigatório";
            e.RowError = e.RowError + "O campo '" + ASPxGridViewPlate.Columns["Plate"].Caption + "' é obrigatório. ";
        }
    }

    /// <summary>
    /// Deletes the checked plates one by one. The success alert appears only when every delete
    /// succeeded, and ids not in the session list are skipped.
    /// </summary>
    protected void ASPxButtonDeletePlates_Click(object sender, EventArgs e)
    {
        try
        {
            var selectedValues = ASPxGridViewPlate.GetSelectedFieldValues("IdPlates");

            if (selectedValues.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;

            }

            var allDeleted = true;

            foreach (var value in selectedValues)
            {
                var idToDelete = Guid.Parse(value.ToString());
                var row =
                     PlateListDto.FirstOrDefault(x => x.IdPlates == idToDelete);

                if (row != null)
                {
                    if (TimeTrackLogic.Logic.CrudService.Delete<PlateDto>(idToDelete))
                        PlateListDto.Remove(row);
                    else
                        allDeleted = false;
                }
            }

            if (allDeleted)
                ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.Plate), "Success", "");
            BindPlate();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete Plate! ", ex);
        }
    }
    #endregion Plates

    /// <summary>
    /// Acts only on the IdType editor while a row is being edited. It attaches a callback so the
    /// client can refill that combo when the type changes, and it fills the combo for an existing
    /// row's saved type.
    /// </summary>
    protected void ASPxGridViewVisitorSportAccessZone_CellEditorInitialize(object sender, ASPxGridViewEditorEventArgs e)
    {
        ASPxGridView grid = sender as ASPxGridView;
        if (grid.IsEditing && e.Column.FieldName == "IdType")
        {
            ASPxComboBox comboBox = e.Editor as ASPxComboBox;
            comboBox.Callback += new DevExpress.Web.CallbackEventHandlerBase(cmbCity_OnCallback);
            object type = grid.GetRowValues(e.VisibleIndex, new string[] { "Type" });
            // A new row has no key, so its IdType combo starts empty until the client sends a type
            // through the callback.
            if (e.KeyValue != DBNull.Value && e.KeyValue != null && type != null && type != DBNull.Value)
            {
                FillTypeCombo(comboBox, type.ToString());
            }
            else
            {
                comboBox.DataSourceID = null;
                comboBox.Items.Clear();
            }
        }

    }

    /// <summary>
    /// The callback parameter is taken as the type code that FillTypeCombo expects.
    /// </summary>
    void cmbCity_OnCallback(object source, DevExpress.Web.CallbackEventArgsBase e)
    {
        FillTypeCombo(source as ASPxComboBox, e.Parameter);
    }

    /// <summary>
    /// Fills the combo with the choices for a type code and stores them in GenericListDto, which
    /// the IdType grid column also uses. An empty code returns without changing the combo, and an
    /// unknown code binds the previous list again.
    /// </summary>
    protected void FillTypeCombo(ASPxComboBox cmb, string type)
    {
        if (string.IsNullOrEmpty(type))
            return;
        
        if (type == "1")
        {
            // Codes "1" and "2" list the enabled team classes or enabled classes by name, mapped
            // to the shared id-and-name shape.
            var itens = CrudService.GetAll<SportTeamClassDto>().Where(x => x.Enable).OrderBy(x => x.Name).ToList();
            GenericListDto = itens.Select(x => new GenericDto() { Id = x.IdSportTeamClasses, Name = x.Name }).ToList();
        }
        else if (type == "2")
        {
            var itens = CrudService.GetAll<SportClassDto>().Where(x => x.Enable).OrderBy(x => x.Name).ToList();
            GenericListDto = itens.Select(x => new GenericDto() { Id = x.IdSportClasses, Name = x.Name }).ToList();
        }
        else if (type == "3")
        {
            // Codes "3" and "4" each offer a single fixed choice instead of rows loaded from the
            // database.
            GenericListDto = new List<GenericDto>() { new GenericDto { Id = AppIdentifiers.DefaultF, Name = "Preço" } };
        }
        else if (type == "4")
        {
            GenericListDto = new List<GenericDto>() { new GenericDto { Id = Guid.Empty, Name = "Entradas" } };
        }

        // DataSourceID is cleared so the combo binds to the list set here and not to any declared
        // data source.
        cmb.DataSourceID = null;
        cmb.DataSource = GenericListDto;
        cmb.DataBindItems();
    }

    #endregion Protected Methods
}
