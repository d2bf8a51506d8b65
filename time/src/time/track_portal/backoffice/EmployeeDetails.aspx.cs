/*
 * Holds references to the employee details page's server controls as fields of the page class, so
 * the class's code can read and set each control by name. ASP.NET assigns each protected field the
 * control whose ID matches the field's name while it builds the page's control tree, before the
 * Init stage. A field whose name no markup control carries as its ID stays null. The fields come
 * in runs headed by section labels or content controls: header and navigation, personal and
 * contact data, company data, and lists of related records, each a grid usually paired with delete
 * buttons. After those come device and access data, user account settings, hour package and
 * movement settings, and document-type access. ASP.NET creates a new page instance, with a new set
 * of these fields, for each request, so nothing held in them outlives that request unless code
 * copies it elsewhere.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DevExpress.Data;
using DevExpress.Web;
using DevExpress.Web.Data;
using DevExpress.XtraReports.UI;
using track.infrastructure.migration;
using track.infrastructure.reporting;
using System.Drawing;
using System.Security.Cryptography;

    /// <summary>
    /// Employee management page.
    /// </summary>
    public partial class EmployeeDetails : BasePageExtended
    {
        /// <summary>
        /// Controls inside an ASP.NET AJAX UpdatePanel can post back asynchronously, and then only
        /// update panel content is re-rendered, so a change made in code to a control outside the
        /// panel during such a postback does not reach the browser.
        /// </summary>
        protected UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        /// <summary>
        /// ASPxButtonBack here and ButtonBack below are separate controls of the same type whose
        /// names differ only by prefix, so an event hookup or property change must name the exact
        /// one it means.
        /// </summary>
        protected ASPxButton ASPxButtonBack;
        protected ASPxButton ASPxButtonForward;
        protected ASPxButton ButtonBack;
        protected ASPxButton ButtonSave;
        /// <summary>
        /// Unlike its neighbours this is a standard WebControls Button, not a DevExpress button, so
        /// DevExpress-specific properties and its client-side API are not available on it.
        /// </summary>
        protected Button ButtonAddNewSchedule;
        /// <summary>
        /// ASPxUploadControl receives files posted from the browser, while ASPxImage only displays
        /// what its properties point to, so receiving a photo and showing it go through separate
        /// controls.
        /// </summary>
        protected ASPxImage ASPxImagePhoto;
        protected ASPxButton ASPxButtonDeletePhoto;
        protected ASPxUploadControl UploadControl;
        protected ASPxLabel ASPxLabelName;
        protected ASPxTextBox ASPxTextBoxName;
        protected ASPxLabel ASPxLabelNum;
        /// <summary>
        /// A spin edit rather than a text box, so the employee number comes back as a number rather
        /// than as text that has to be parsed.
        /// </summary>
        protected ASPxSpinEdit ASPxSpinEditNumber;
        protected ASPxLabel ASPxLabel1;
        /// <summary>
        /// C# lets a member share its type's name, so in this class an access such as
        /// SelectionTree.X resolves to the field when X is an instance member and to the type when
        /// X is static.
        /// </summary>
        protected SelectionTree SelectionTree;
        /// <summary>
        /// Setting Visible to false on an HtmlGenericControl renders neither the element nor any
        /// child inside it; the field name must match the element's id exactly, underscores
        /// included, for the field to be assigned.
        /// </summary>
        protected HtmlGenericControl access_group_div;
        protected ASPxLabel ASPxLabelAccessGroup;
        /// <summary>
        /// A drop-down edit has no item list of its own; its drop-down content comes from a
        /// template, so any choices made there live in the template's controls and in the Text the
        /// editor is given.
        /// </summary>
        protected ASPxDropDownEdit ASPxDropDownEditAccessGroup;
        protected ASPxLabel ASPxLabelGender;
        /// <summary>
        /// Radio button lists return the chosen option through SelectedItem, which is null while no
        /// option is picked, so reading any of these three lists must allow for an unset choice.
        /// </summary>
        protected ASPxRadioButtonList ASPxRadioButtonListGender;
        protected ASPxLabel ASPxLabelDef;
        protected ASPxRadioButtonList ASPxRadioButtonListDeficient;
        protected ASPxLabel ASPxLabelMaritalStatus;
        protected ASPxRadioButtonList ASPxRadioButtonListMaritalStatus;
        protected ASPxLabel ASPxLabelDateBirth;
        /// <summary>
        /// A date editor left empty reports a null Value, so each of the birth, entry and exit
        /// dates needs a null check before code treats it as a DateTime.
        /// </summary>
        protected ASPxDateEdit ASPxDateEditDateBirth;
        /// <summary>
        /// The label is spelled ASPxLabeAge, and any reference must use that exact spelling.
        /// </summary>
        protected ASPxLabel ASPxLabeAge;
        /// <summary>
        /// ASPxLabelAgeShow, like ASPxLabelServiceShow below, is a label, so its text comes only
        /// from code and never from user input.
        /// </summary>
        protected ASPxLabel ASPxLabelAgeShow;
        protected ASPxLabel ASPxLabelEntryDate;
        protected ASPxDateEdit ASPxDateEditEntryDate;
        protected ASPxLabel ASPxLabelExitDate;
        protected ASPxDateEdit ASPxDateEditExitDate;
        protected ASPxLabel ASPxLabel40;
        protected ASPxLabel ASPxLabelServiceShow;
        protected ASPxLabel ASPxLabelNotas;
        protected ASPxMemo ASPxMemoNotes;
        protected ASPxLabel ASPxLabel5;
        protected ASPxLabel ASPxLabel43;
        /// <summary>
        /// Each ContentControl field refers to a content area inside a DevExpress container such as
        /// this page control. Their numbers do not follow the order of declaration (1, 7, 3, 4, 5,
        /// 25, 6, 2 and so on), so a number alone does not tell where its section sits.
        /// </summary>
        protected ASPxPageControl ASPxPageControl1;
        protected ContentControl ContentControl1;
        /// <summary>
        /// Section headings here are standard WebControls Labels, while field captions are
        /// ASPxLabels; the two types do not share DevExpress styling properties.
        /// </summary>
        protected Label LabelPersonalData;
        protected ASPxLabel ASPxLabelIdentityTicketType1;
        /// <summary>
        /// A combo box reports SelectedIndex -1 and a null SelectedItem when nothing is chosen,
        /// which applies to every identity, degree, nationality and country list that follows.
        /// </summary>
        protected ASPxComboBox ASPxComboBoxIdentityTicketType1;
        protected ASPxLabel ASPxLabelIdentityTicket;
        protected ASPxTextBox ASPxTextBoxIdentityTicket;
        protected ASPxLabel ASPxLabelIdentityTicketPlace;
        protected ASPxComboBox ASPxComboBoxIdentityTicketPlace;
        protected ASPxLabel ASPxLabelIdentityTicketDate;
        protected ASPxDateEdit ASPxDateEditIdentityTicketDate;
        protected ASPxLabel ASPxLabelIdentityTicketType2;
        protected ASPxComboBox ASPxComboBoxIdentityTicketType2;
        protected ASPxLabel ASPxLabelIdentityTicket2;
        protected ASPxTextBox ASPxTextBoxIdentityTicket2;
        protected ASPxLabel ASPxLabelFiscalNumber;
        protected ASPxTextBox ASPxTextBoxFiscalNumber;
        protected ASPxLabel ASPxLabelSocialSecurity;
        protected ASPxTextBox ASPxTextBoxSocialSecurity;
        protected ASPxLabel ASPxLabelAcademicDegree;
        protected ASPxComboBox ASPxComboBoxAcademicDegree;
        protected ASPxLabel ASPxLabelNationality;
        protected ASPxComboBox ASPxComboBoxNationality;
        protected ASPxLabel ASPxLabelPassportCountry;
        protected ASPxComboBox ASPxComboBoxPassportCountry;
        protected ASPxLabel ASPxLabelPrimaveraCode;
        /// <summary>
        /// The label and the text box spell this name differently, so a search for one spelling
        /// will not find the other.
        /// </summary>
        protected ASPxTextBox ASPxTextBoxPrimaverCode;
        protected ASPxLabel ASPxLabel15;
        /// <summary>
        /// The four Nib text boxes sit next to ASPxLabel15, ASPxLabel29, ASPxLabel30 and
        /// ASPxLabel28, and Nib4 is declared after the spin edits rather than beside Nib3, so
        /// neither the label numbers nor the position show which caption belongs to which box.
        /// </summary>
        protected ASPxTextBox ASPxTextBoxNib;
        protected ASPxLabel ASPxLabel29;
        protected ASPxTextBox ASPxTextBoxNib2;
        protected ASPxLabel ASPxLabel30;
        protected ASPxTextBox ASPxTextBoxNib3;
        protected ASPxLabel ASPxLabelChilds;
        /// <summary>
        /// ASPxSpinEditChilds and ASPxSpinEditDependenceNumber come back as numbers, while the
        /// surrounding identity fields are text boxes that hold whatever text was typed.
        /// </summary>
        protected ASPxSpinEdit ASPxSpinEditChilds;
        protected ASPxLabel ASPxLabelDependenceNumber;
        protected ASPxSpinEdit ASPxSpinEditDependenceNumber;
        protected ASPxLabel ASPxLabel28;
        protected ASPxTextBox ASPxTextBoxNib4;
        protected ASPxLabel ASPxLabelPharmaceuticalAssociationRegistrationNumber;
        protected ASPxTextBox ASPxTextBoxPharmaceuticalAssociationRegistrationNumber;
        protected ASPxLabel ASPxLabelPharmaceuticalAssociationProfessionalCard;
        protected ASPxTextBox ASPxTextBoxPharmaceuticalAssociationProfessionalCard;
        protected Label LabelContact;
        protected ASPxLabel ASPxLabelCountry;
        protected ASPxComboBox ASPxComboBoxCountry;
        protected ASPxLabel ASPxLabelCity;
        protected ASPxComboBox ASPxComboBoxCity;
        protected ASPxLabel ASPxLabelPostalCode;
        protected ASPxTextBox ASPxTextBoxPostalCode;
        protected ASPxLabel ASPxLabelHousePhone;
        protected ASPxTextBox ASPxTextBoxHousePhone;
        protected ASPxLabel ASPxLabelMobilePhone;
        protected ASPxTextBox ASPxTextBoxMobilePhone;
        protected ASPxLabel ASPxLabelPersonalEmail;
        protected ASPxTextBox ASPxTextBoxPersonalEmail;
        protected ASPxLabel ASPxLabelAddress;
        /// <summary>
        /// The address is a memo, so it can hold line breaks that single-line text boxes such as
        /// the postal code do not accept.
        /// </summary>
        protected ASPxMemo ASPxMemoAddress;
        protected Label LabelEmergencies;
        protected ASPxLabel ASPxLabel21;
        /// <summary>
        /// The emergency fields form two sets of a name and a contact, with the blood type box
        /// declared between the sets; all of them are text boxes, so the control type enforces no
        /// format.
        /// </summary>
        protected ASPxTextBox ASPxTextBoxEmergencyContactName1;
        protected ASPxLabel ASPxLabel23;
        protected ASPxTextBox ASPxTextBoxEmergencyContact1;
        protected ASPxLabel ASPxLabel20;
        protected ASPxTextBox ASPxTextBoxBloodType;
        protected ASPxLabel ASPxLabel22;
        protected ASPxTextBox ASPxTextBoxEmergencyContactName2;
        protected ASPxLabel ASPxLabel24;
        protected ASPxTextBox ASPxTextBoxEmergencyContact2;
        protected ASPxLabel ASPxLabelActiveDir;
        protected ASPxTextBox ASPxTextBoxActiveDir;
        protected ASPxButton ASPxButtonDeletePersonalData;
        protected ContentControl ContentControl7;
        protected Label LabelCompanyData;
        protected ASPxLabel ASPxLabel19;
        protected ASPxTextBox ASPxTextBoxCompanyEmail;
        /// <summary>
        /// A check box exposes its state through the Checked boolean.
        /// </summary>
        protected ASPxCheckBox ASPxCheckBoxContacts;
        protected ASPxLabel ASPxLabel17;
        protected ASPxTextBox ASPxTextBoxCompanyPhone;
        protected ASPxLabel ASPxLabel18;
        protected ASPxTextBox ASPxTextBoxCompanyCellPhone;
        protected ASPxLabel ASPxLabel32;
        protected ASPxDateEdit ASPxDateEditPublicFunctionJoinDate;
        protected ASPxLabel ASPxLabelInitials;
        protected ASPxTextBox ASPxTextBoxInitials;
        protected ASPxLabel ASPxLabel4;
        /// <summary>
        /// Week hours, and price further on, are text boxes rather than spin edits, so their values
        /// arrive as strings. Parsing depends on culture: "37,5" gives 37.5 under a culture with a
        /// decimal comma but 375 under the invariant culture, where the comma is a group separator.
        /// </summary>
        protected ASPxTextBox ASPxTextBoxWeekHours;
        protected ASPxLabel ASPxLabel34;
        protected ASPxTextBox ASPxTextBoxNumberProfessionalSituation;
        protected ASPxLabel ASPxLabel33;
        protected ASPxTextBox ASPxTextBoxProfessionalSituation;
        protected ASPxLabel ASPxLabelA1;
        protected ASPxDateEdit ASPxDateEditA1;
        protected ASPxLabel ASPxLabelCompanyNumber;
        protected ASPxTextBox ASPxTextBoxCompanyNumber;
        protected ASPxLabel ASPxLabelCompanyName;
        protected ASPxTextBox ASPxTextBoxCompanyName;
        protected ASPxLabel ASPxLabelPrice;
        protected ASPxTextBox ASPxTextBoxPrice;
        protected ASPxLabel ASPxLabelInsuranceCompany;
        protected ASPxTextBox ASPxTextBoxInsuranceCompany;
        protected ASPxLabel ASPxLabelInsuranceStartDate;
        protected ASPxDateEdit ASPxDateEditInsuranceStartDate;
        protected ASPxLabel ASPxLabelInsuranceEndDate;
        protected ASPxDateEdit ASPxDateEditInsuranceEndDate;
        protected ASPxLabel ASPxLabelInsuranceType;
        protected ASPxTextBox ASPxTextBoxInsuranceType;
        protected ASPxLabel ASPxLabelInsurancePolicy;
        protected ASPxTextBox ASPxTextBoxInsurancePolicy;
        protected ASPxLabel ASPxLabelRegime;
        protected ASPxComboBox ASPxComboBoxRegime;
        protected ASPxLabel ASPxLabelmeasure;
        /// <summary>
        /// From measure down to profession, each item is a pair of text boxes, one bare and one
        /// ending in Description, named with a lowercase letter after the prefix. C# names are
        /// case-sensitive, so ASPxTextBoxmeasure and ASPxTextBoxMeasure would be different
        /// identifiers.
        /// </summary>
        protected ASPxTextBox ASPxTextBoxmeasure;
        protected ASPxLabel ASPxLabelmeasureDescription;
        protected ASPxTextBox ASPxTextBoxmeasureDescription;
        protected ASPxLabel ASPxLabelhumanResourcesArea;
        protected ASPxTextBox ASPxTextBoxhumanResourcesArea;
        protected ASPxLabel ASPxLabelhumanResourcesAreaDescription;
        protected ASPxTextBox ASPxTextBoxhumanResourcesAreaDescription;
        protected ASPxLabel ASPxLabelhumanResourcesSubarea;
        protected ASPxTextBox ASPxTextBoxhumanResourcesSubarea;
        protected ASPxLabel ASPxLabelhumanResourcesSubareaDescription;
        protected ASPxTextBox ASPxTextBoxhumanResourcesSubareaDescription;
        protected ASPxLabel ASPxLabelemployeeGroup;
        protected ASPxTextBox ASPxTextBoxemployeeGroup;
        protected ASPxLabel ASPxLabelemployeeGroupDescription;
        protected ASPxTextBox ASPxTextBoxemployeeGroupDescription;
        protected ASPxLabel ASPxLabelemployeeSubgroup;
        protected ASPxTextBox ASPxTextBoxemployeeSubgroup;
        protected ASPxLabel ASPxLabelemployeeSubgroupDescription;
        protected ASPxTextBox ASPxTextBoxemployeeSubgroupDescription;
        protected ASPxLabel ASPxLabelprocessingArea;
        protected ASPxTextBox ASPxTextBoxprocessingArea;
        protected ASPxLabel ASPxLabelprocessingAreaDescription;
        protected ASPxTextBox ASPxTextBoxprocessingAreaDescription;
        protected ASPxLabel ASPxLabelposition;
        protected ASPxTextBox ASPxTextBoxposition;
        protected ASPxLabel ASPxLabelpositionDescription;
        protected ASPxTextBox ASPxTextBoxpositionDescription;
        protected ASPxLabel ASPxLabelprofession;
        protected ASPxTextBox ASPxTextBoxprofession;
        protected ASPxLabel ASPxLabelprofessionDescription;
        protected ASPxTextBox ASPxTextBoxprofessionDescription;
        /// <summary>
        /// These check boxes mix lowercase and capitalised names (isPensioner, dislocated,
        /// LunchAllowed), and each must be written exactly as declared.
        /// </summary>
        protected ASPxCheckBox ASPxCheckBoxisPensioner;
        protected ASPxCheckBox ASPxCheckBoxisDeceased;
        protected ASPxCheckBox ASPxCheckBoxdislocated;
        protected ASPxCheckBox ASPxCheckBoxLunchAllowed;
        protected ASPxCheckBox ASPxCheckBoxLunchEntryAllowed;
        protected Label LabelWorkCities;
        /// <summary>
        /// From here on most record lists follow one pattern: an ASPxGridView, a
        /// GridViewCommandColumnCustomButton field for its per-row delete button, and often a
        /// separate delete ASPxButton. The grid's server-side custom button events identify the
        /// pressed button by its ButtonID, not by this field, so that ID and the code that checks
        /// it must stay in step.
        /// </summary>
        protected ASPxGridView ASPxGridViewEmployeeWorkCity;
        protected GridViewCommandColumnCustomButton deleteWorkCity;
        protected ASPxButton ASPxButtonDeleteEmployeeWorkCity;
        protected ASPxLabel ASPxLabel31;
        /// <summary>
        /// The work city combo box is a separate control from the contact city list above, with its
        /// own selection.
        /// </summary>
        protected ASPxComboBox ASPxComboBoxWorkCity;
        protected ContentControl ContentControl3;
        protected ASPxGridView ASPxGridViewEmployeeSuperior;
        protected GridViewCommandColumnCustomButton deleteEmployeeSuperior;
        protected ASPxButton ASPxButton9;
        protected ContentControl ContentControl4;
        /// <summary>
        /// The vacation summary grid is followed by three legend labels, delete and recalculation
        /// buttons, and then the NotAllowVacation grid with its own delete custom button and delete
        /// button. Code handling a delete must therefore know which of the two grids raised it.
        /// </summary>
        protected ASPxGridView ASPxGridViewVacationResume;
        protected GridViewCommandColumnCustomButton deleteVacations;
        protected Label LabelVacationsLegendC;
        protected Label LabelVacationsLegendD;
        protected Label LabelVacationsLegendE;
        protected ASPxButton ASPxButtonDeleteVacationsResume;
        protected ASPxButton ASPxButtonRecalc;
        protected Label LabelVacationsNotAllowed;
        protected ASPxGridView ASPxGridViewEmployeeNotAllowVacation;
        protected GridViewCommandColumnCustomButton deleteNotAllowVacations;
        protected ASPxButton ASPxButtonDeleteVacationsNotAllowed;
        protected ContentControl ContentControl5;
        protected ASPxGridView ASPxGridViewEmployeeProfile;
        protected GridViewCommandColumnCustomButton deleteProfile;
        protected ASPxButton ASPxButtonDeleteProfile;
        protected Label LabelServices;
        protected ASPxGridView ASPxGridViewEmployeeScaleService;
        protected GridViewCommandColumnCustomButton deleteServices;
        protected ASPxButton ASPxButtonServicesDelete;
        protected ContentControl ContentControl25;
        /// <summary>
        /// Each of the two Ai grids has its own delete custom button and delete button.
        /// </summary>
        protected ASPxGridView ASPxGridViewAiEmployeeParameter;
        protected GridViewCommandColumnCustomButton deleteAiEmployeeParameter;
        protected ASPxButton ASPxButtonAiEmployeeParameter;
        protected Label Label1;
        protected ASPxGridView ASPxGridViewAiEmployeeAllowedSchedule;
        protected GridViewCommandColumnCustomButton deleteAiEmployeeAllowedSchedule;
        protected ASPxButton ASPxButtonAiEmployeeAllowedSchedule;
        protected ContentControl ContentControl6;
        /// <summary>
        /// Device name, number and PIN are text boxes, so a value is kept exactly as typed: a PIN
        /// of 0042 stays four characters and does not become 42.
        /// </summary>
        protected ASPxLabel ASPxLabelDeviceName;
        protected ASPxTextBox ASPxTextBoxDeviceName;
        protected ASPxLabel ASPxLabelDeviceNumber;
        protected ASPxTextBox ASPxTextBoxDeviceNumber;
        protected ASPxLabel ASPxLabel36;
        protected ASPxComboBox ASPxComboBoxPrivilege;
        protected ASPxLabel ASPxLabel12;
        protected ASPxTextBox ASPxTextBoxPin;
        /// <summary>
        /// Each biometric delete action has its own button, including separate Faces and Facesv2
        /// buttons.
        /// </summary>
        protected ASPxButton ASPxButtonDeleteFingerPrints;
        protected ASPxButton ASPxButtonDeleteFaces;
        protected ASPxButton ASPxButtonDeleteFacesv2;
        protected ASPxButton ASPxButtonDeleteDevicePhoto;
        protected ASPxButton ASPxButtonDeletePalm;
        protected Label LabelSeparatorCard;
        protected ASPxGridView ASPxGridViewRfidCards;
        protected GridViewCommandColumnCustomButton deleteRfidCard;
        protected ASPxButton ASPxButtonConvertLast6;
        protected ASPxButton ASPxButtonDeleteRfidCard;
        /// <summary>
        /// Like access_group_div, this is a plain HTML element whose visibility governs every child
        /// inside it.
        /// </summary>
        protected HtmlGenericControl access_method_div;
        protected Label LabelSeparatorQrCode;
        /// <summary>
        /// The QR code is a plain text box beside a generate button and a random-code check box.
        /// Nothing in these control types ties them together, so keeping the text box in step with
        /// generation is left to code.
        /// </summary>
        protected ASPxLabel ASPxLabelQrCode;
        protected ASPxTextBox ASPxTextBoxQrCode;
        protected ASPxButton ASPxButtonGenerateQrCode;
        protected ASPxCheckBox ASPxCheckBoxRandomQrCode;
        protected Label LabelPlates;
        protected ASPxGridView ASPxGridViewPlate;
        protected GridViewCommandColumnCustomButton deletePlate;
        protected ASPxButton ASPxButtonDeletePlates;
        protected Label LabelTag;
        protected ASPxLabel ASPxLabelTag;
        protected ASPxTextBox ASPxTextBoxTag;
        protected Label LabelSeparatorTerminals;
        /// <summary>
        /// The terminals grid has no delete custom button, unlike the other record grids, and is
        /// paired with a consult button instead.
        /// </summary>
        protected ASPxButton ASPxButtonConsultEmployeeTerminals;
        protected ASPxGridView ASPxGridViewEmployeeTerminals;
        protected ContentControl ContentControl2;
        protected ASPxLabel ASPxLabel11;
        protected ASPxComboBox ASPxComboBoxRoles;
        protected ASPxLabel ASPxLabel9;
        protected SelectionTree SelectionTree1;
        protected ASPxCheckBox ASPxCheckBoxAdminApproval;
        protected ASPxLabel ASPxLabel13;
        protected ASPxTextBox ASPxTextBoxU;
        protected ASPxLabel ASPxLabel6;
        protected ASPxTextBox ASPxTextBoxUAD;
        protected ASPxCheckBox ASPxCheckBoxAutomaticApproval;
        protected ASPxLabel ASPxLabel8;
        protected ASPxTextBox ASPxTextBoxUP;
        protected ASPxLabel ASPxLabel10;
        protected ASPxTextBox ASPxTextBoxUPR;
        protected ASPxCheckBox ASPxCheckBoxChangePasswordNextLogin;
        protected ASPxCheckBox ASPxCheckBoxNeed2FA;
        protected ASPxLabel ASPxLabelUserDevices;
        /// <summary>
        /// Three of these drop-down edits follow an "all available" check box (reasons, sectors,
        /// scales), while the devices drop-down has none. The controls do not disable a drop-down
        /// when its check box is set, and the check box names differ in case (AllReasons versus
        /// allSectors and allScales).
        /// </summary>
        protected ASPxDropDownEdit ASPxDropDownEditUserDevices;
        protected ASPxCheckBox ASPxCheckBoxAllReasonsAvailable;
        protected ASPxLabel ASPxLabelReason;
        protected ASPxDropDownEdit ASPxDropDownEditUserReason;
        protected ASPxCheckBox ASPxCheckBoxallSectorsAvailable;
        protected ASPxLabel ASPxLabelUsersSectors;
        protected ASPxDropDownEdit ASPxDropDownEditUsersSectors;
        protected ASPxCheckBox ASPxCheckBoxallScalesAvailable;
        protected ASPxLabel ASPxLabelUsersScales;
        protected ASPxDropDownEdit ASPxDropDownEditUsersScales;
        protected ContentControl ContentControl11;
        protected ASPxCheckBox ASPxCheckBoxDefaultHourPackage;
        protected ASPxLabel ASPxLabel38;
        protected ASPxTextBox ASPxTextBoxPackageHoursBalance;
        protected ASPxGridView ASPxGridViewHourPackage;
        protected ASPxButton ASPxButtonRemovePackageHoursMonth;
        protected ASPxButton ASPxButton13;
        protected ASPxButton ASPxButtonClearPackageHours;
        protected Label LabelPackageHours;
        protected ASPxGridView ASPxGridViewHourPackageManualAdjustment;
        /// <summary>
        /// The custom button field is spelled deletePacakheHourBalance, and code must use that
        /// spelling.
        /// </summary>
        protected GridViewCommandColumnCustomButton deletePacakheHourBalance;
        protected ASPxButton ASPxButtonPackageHoursRemoveBalance;
        protected ContentControl ContentControl12;
        protected ASPxCheckBox ASPxCheckBoxPackageDiffer;
        protected ASPxCheckBox ASPxCheckBoxAutoApprove;
        protected ASPxCheckBox ASPxCheckBoxNegativeValues;
        protected ASPxCheckBox ASPxCheckBoxHourPackageNeedEmployeeJustification;
        /// <summary>
        /// The positive and negative day choices are drop-down edits, so their selections come from
        /// template content, as with the other drop-down edits.
        /// </summary>
        protected ASPxLabel ASPxLabelDaysPackagePos;
        protected ASPxDropDownEdit ASPxDropDownEditPackagePos;
        protected ASPxLabel ASPxLabelDaysPackageNeg;
        protected ASPxDropDownEdit ASPxDropDownEditPackageNeg;
        protected ASPxCheckBox ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts;
        protected ASPxCheckBox ASPxCheckBoxAutoUsePackage;
        protected ASPxCheckBox ASPxCheckBoxPermitDiscountFullDay;
        protected ASPxCheckBox ASPxCheckBoxAutoUsePackageDelays;
        protected ASPxCheckBox ASPxCheckBoxPermitDiscount;
        protected ASPxCheckBox ASPxCheckBoxHolidayFullDay;
        protected ASPxCheckBox ASPxCheckBoxHourPackageNotCount;
        protected ASPxLabel ASPxLabelMinTime;
        /// <summary>
        /// The limits and percentages in this section are spin edits, so they are entered and read
        /// as numbers rather than text.
        /// </summary>
        protected ASPxSpinEdit ASPxSpinEditMinTime;
        protected ASPxLabel ASPxLabelMaxTime;
        protected ASPxSpinEdit ASPxSpinEditMaxTime;
        protected ASPxLabel ASPxLabelHourPackageMaxDayMinutesNegative;
        protected ASPxSpinEdit ASPxSpinEditHourPackageMaxDayMinutesNegative;
        protected ASPxLabel ASPxLabelMaxValue;
        protected ASPxSpinEdit ASPxSpinEditMaxValue;
        protected ASPxLabel ASPxLabelHourPackageMaxMonthMinutesNegative;
        protected ASPxSpinEdit ASPxSpinEditHourPackageMaxMonthMinutesNegative;
        protected ASPxLabel ASPxLabelMinMonth;
        protected ASPxSpinEdit ASPxSpinEditMinMonth;
        protected ASPxLabel ASPxLabelHourPackageMaxQuarterPass;
        protected ASPxSpinEdit ASPxSpinEditHourPackageMaxQuarterPass;
        protected ASPxLabel ASPxLabelHourPackageFirstToExtraHours;
        protected ASPxSpinEdit ASPxSpinEditHourPackageFirstToExtraHours;
        protected ASPxLabel ASPxLabelHourPackageFirstToPackageHours;
        protected ASPxSpinEdit ASPxSpinEditHourPackageFirstToPackageHours;
        protected ASPxLabel ASPxLabelHoursPackagePercent;
        protected ASPxSpinEdit ASPxSpinEditHoursPackagePercent;
        protected ASPxLabel ASPxLabelHourPackageNumberOfMinutesToAccumulateForEachExtraHours;
        protected ASPxSpinEdit ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours;
        protected ASPxLabel ASPxLabelHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours;
        protected ASPxDropDownEdit ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours;
        protected ASPxLabel ASPxLabelHourPackageFirstHourPercentage;
        protected ASPxSpinEdit ASPxSpinEditHourPackageFirstHourPercentage;
        protected ASPxLabel ASPxLabelHourPackageSecondHourPercentage;
        protected ASPxSpinEdit ASPxSpinEditHourPackageSecondHourPercentage;
        protected ASPxLabel ASPxLabelHourPackageThirdHourPercentage;
        protected ASPxSpinEdit ASPxSpinEditHourPackageThirdHourPercentage;
        protected ASPxLabel ASPxLabelHourPackageSaturdayPercentage;
        protected ASPxSpinEdit ASPxSpinEditHourPackageSaturdayPercentage;
        protected ASPxLabel ASPxLabelHourPackageSundayPercentage;
        protected ASPxSpinEdit ASPxSpinEditHourPackageSundayPercentage;
        protected ASPxLabel ASPxLabelHourPackageHolidayPercentage;
        protected ASPxSpinEdit ASPxSpinEditHourPackageHolidayPercentage;
        protected ASPxLabel ASPxLabelHourPackageHolidayFixedValue;
        protected ASPxSpinEdit ASPxSpinEditHourPackageHolidayFixedValue;
        protected ASPxLabel ASPxLabelHourPackageHolidayMinTimeToUseFixedValue;
        protected ASPxSpinEdit ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue;
        protected ContentControl ContentControl19;
        protected Label LabelSeparatorGeral;
        protected ASPxCheckBox ASPxCheckBoxRemoveLunchHour;
        protected ASPxCheckBox ASPxCheckBoxRemoveLunchHourWithoutMoviments;
        protected ASPxCheckBox ASPxCheckBoxHolidaysIgnored;
        protected ASPxCheckBox ASPxCheckBoxExtraHoursIgnored;
        protected ASPxLabel ASPxLabelNoExport;
        protected ASPxSpinEdit ASPxSpinEditNoExport;
        protected ASPxCheckBox ASPxCheckBoxAllowPortalMovement;
        protected ASPxCheckBox ASPxCheckBoxAllowMobileMovement;
        protected ASPxCheckBox ASPxCheckBoxAllowTeleworkMovement;
        protected ASPxCheckBox ASPxCheckBoxAllowDrag;
        protected ASPxCheckBox ASPxCheckBoxNotAllowRemoveSendPosition;
        protected ASPxLabel ASPxLabelGmtTime;
        protected ASPxComboBox ASPxComboBoxGmtTime;
        /// <summary>
        /// mandatoryToMake2Movements, mandatoryToMake4Movements and the one, two and four
        /// moves-a-day options are five independent check boxes. The controls do not make them
        /// exclusive, so any rule allowing only one of them must be enforced in code.
        /// </summary>
        protected ASPxCheckBox ASPxCheckBoxmandatoryToMake2Movements;
        protected ASPxCheckBox ASPxCheckBoxmandatoryToMake4Movements;
        protected ASPxCheckBox ASPxCheckBoxoneMoveADay;
        protected ASPxCheckBox ASPxCheckBoxtwoMovesADay;
        protected ASPxCheckBox ASPxCheckBoxfourMovesADay;
        protected Label LabelSeparatorMobile;
        protected ASPxCheckBox ASPxCheckBoxNotShowMap;
        protected ASPxCheckBox ASPxCheckBoxAllowOfflineMovements;
        protected ASPxCheckBox ASPxCheckBoxsendDriveStatus;
        protected ASPxCheckBox ASPxCheckBoxmandatoryChooseTask;
        protected ASPxCheckBox ASPxCheckBoxAllowCloseTasks;
        protected ASPxCheckBox ASPxCheckBoxshowAllTasks;
        protected ASPxCheckBox ASPxCheckBoxshowAllSectorOnSectorsAddMovements;
        protected ASPxCheckBox ASPxCheckBoxnotAppearOnSectorsAddMovements;
        protected ASPxCheckBox ASPxCheckBoxNeedToSendDetails;
        protected Label LabelSeparatorParameters;
        protected ASPxCheckBox ASPxCheckBoxDifferParameters;
        protected ASPxCheckBox ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule;
        protected ASPxCheckBox ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule;
        protected ASPxCheckBox ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted;
        protected ASPxLabel ASPxLabelInitHourNoc;
        /// <summary>
        /// A time editor's value is a DateTime whose TimeOfDay carries the chosen time, so compare
        /// the start and end times by TimeOfDay and not by the full value.
        /// </summary>
        protected ASPxTimeEdit ASPxTimeEditInitHourNoc;
        protected ASPxLabel ASPxLabelEndHourNoc;
        protected ASPxTimeEdit ASPxTimeEditEndHourNoc;
        protected ContentControl ContentControl23;
        /// <summary>
        /// The extra-hour type grid has a delete custom button but no separate delete ASPxButton,
        /// unlike most grids here.
        /// </summary>
        protected ASPxCheckBox ASPxCheckBoxDifferentTypeExtraHours;
        protected ASPxGridView ASPxGridViewEmployeeTypeExtraHour;
        protected GridViewCommandColumnCustomButton deleteTypeExtraHours;
        protected ContentControl ContentControl9;
        /// <summary>
        /// The contingent grid and the contingent value grid each have their own delete custom
        /// button, with generically numbered buttons declared beside them.
        /// </summary>
        protected ASPxGridView ASPxGridViewEmployeeContingent;
        protected GridViewCommandColumnCustomButton deleteContingent;
        protected ASPxButton ASPxButton3;
        protected Label LabelContigent;
        protected ASPxGridView ASPxGridViewEmployeeContingentValue;
        protected GridViewCommandColumnCustomButton deleteContingentValue;
        protected ASPxButton ASPxButton5;
        protected ASPxButton ASPxButton6;
        protected ContentControl ContentControl18;
        /// <summary>
        /// The automatic in/out grid is declared with a process button as well as its delete custom
        /// button.
        /// </summary>
        protected ASPxGridView ASPxGridViewEmployeeAutomaticInOut;
        protected GridViewCommandColumnCustomButton deleteAutomaticaInOut;
        protected ASPxButton ASPxButtonProcess;
        protected ASPxButton ASPxButton32;
        protected ASPxButton ASPxButton31;
        protected ContentControl ContentControlEmployeeWorkRegime;
        protected ASPxGridView ASPxGridViewEmployeeWorkRegime;
        protected GridViewCommandColumnCustomButton deleteEmployeeWorkRegime;
        protected ASPxButton ASPxButtonDeleteEmployeeWorkRegime;
        protected ContentControl ContentControl20;

        /// <summary>
        /// A check box comes before the zone grid, as it does before the task and document-type
        /// grids below. Each pairs an "all" option with a grid of specific entries, and the
        /// controls do not disable the grid when the check box is set.
        /// </summary>
        protected ASPxCheckBox ASPxCheckBoxAllZones;
        protected ASPxGridView ASPxGridViewEmployeeZone;
        protected GridViewCommandColumnCustomButton deleteZone;
        protected ASPxButton ASPxButtonZonesDelete;
        protected ContentControl ContentControl21;

        protected ASPxCheckBox ASPxCheckBoxAllowAllTasks;
        protected ASPxGridView ASPxGridViewEmployeeTaskManagement;
        protected GridViewCommandColumnCustomButton deleteTask;
        protected ASPxButton ASPxButtonTasksDelete;
        protected ContentControl ContentControl17;

        /// <summary>
        /// The training, contract, skill, operational skill, career and aptitude exam grids each
        /// follow the grid, delete custom button and delete button pattern.
        /// </summary>
        protected ASPxGridView ASPxGridViewTraining;
        protected GridViewCommandColumnCustomButton deleteTraining;
        protected ASPxButton ASPxButtonDeleteTraining;
        protected ContentControl ContentControl16;

        protected ASPxGridView ASPxGridViewContract;
        protected GridViewCommandColumnCustomButton deleteContract;
        protected ASPxButton ASPxButtonDeleteContracts;
        protected ContentControl ContentControl15;

        protected ASPxGridView ASPxGridViewEmployeeSkill;
        protected GridViewCommandColumnCustomButton deleteSkill;
        protected ASPxButton ASPxButtonDeleteEmployeeSkill;
        protected ContentControl ContentControl14;

        protected ASPxGridView ASPxGridViewEmployeeOperationalSkill;
        protected GridViewCommandColumnCustomButton deleteOperationalSkill;
        protected ASPxButton ASPxButtonDeleteEmployeeOperationalSkill;
        protected ContentControl ContentControl8;

        protected ASPxGridView ASPxGridViewEmployeeCareerFunction;
        protected GridViewCommandColumnCustomButton deleteCareer;
        protected ASPxButton ASPxButtonDeleteCareer;
        protected ContentControl ContentControl13;

        protected ASPxGridView ASPxGridViewAptitudeExamEmployee;
        protected GridViewCommandColumnCustomButton deleteAptitudeExam;
        protected ASPxButton ASPxButtonDeleteAptitudeExamEmployee;
        protected ContentControl ContentControl10;
        /// <summary>
        /// The document grid, like the salary grid below, adds a download button to the usual
        /// delete controls.
        /// </summary>
        protected ASPxGridView ASPxGridViewDocument;
        protected GridViewCommandColumnCustomButton deleteDocument;
        protected ASPxButton ASPxButtonDownloadDocument;
        protected ASPxButton ASPxButtonDeleteDocument;
        protected ContentControl ContentControl22;
        protected ASPxGridView ASPxGridViewEmployeeSalary;
        protected GridViewCommandColumnCustomButton deleteSalary;
        protected ASPxButton ASPxButtonSalaryDownload;
        protected ASPxButton ASPxButtonSalaryDelete;
        protected ContentControl ContentControl24;


        protected ASPxCheckBox ASPxCheckBoxallowAllDocumentsType;
        protected ASPxGridView ASPxGridViewEmployeeDocumentType;
        protected GridViewCommandColumnCustomButton deleteDocumentsType;
        protected ASPxButton ASPxButtonDocumentsTypeDelete;
        /// <summary>
        /// These four strings are public, unlike the control fields, so code outside the class can
        /// read or set them; like any string field, they are null until assigned.
        /// </summary>
        public string deleteFingerPrint;
        public string deleteFaces;
        public string yes;
        public string no;

        /// <summary>
        /// A System.Drawing Bitmap holds unmanaged GDI+ resources until it is disposed. As a
        /// private field of a page created for each request, it is reachable only from this class's
        /// code and only for that request unless code stores it elsewhere.
        /// </summary>
        private Bitmap photo;
    }
