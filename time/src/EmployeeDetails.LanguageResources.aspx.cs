/*
 * Sets the visible text of the employee details page from localized resources: the breadcrumb, the
 * active menu, the page header, field labels, buttons, check boxes, radio list items and tab
 * captions, plus four page-level string members. All the work happens in one private method of the
 * partial page class. It reads each caption from Localization.Resx, often appends a colon, a
 * number or a unit, and assigns it in a fixed order. Radio list items and tab pages are matched by
 * their value or name strings rather than by position. A single try/catch wraps the whole body, so
 * one failing assignment is logged and every later control keeps the text it already had.
 */
using System;
using DevExpress.Web;
using DevExpress.Data;
using track.domain;
using track.domain.Entities;
using time.track.framework;
using track.infrastructure.reporting;
using System.Web.UI;
using System.Web;
using track.infrastructure.migration;
using static track.infrastructure.logging.AppLog;
using track.infrastructure.integration;
using track.resources.Resources;
using Localization = track.resources.Resources.Localization;
using track.infrastructure.logging;

public partial class EmployeeDetails : BasePageExtended
{

    /// <summary>
    /// Takes no parameters and returns nothing. Its only effects are writing Text and ToolTip
    /// properties on controls and assigning four string members. Calling it again reapplies the
    /// captions using whatever Localization.Resx returns at that moment.
    /// </summary>
    private void loadLanguageResources()
    {

        // The whole body is guarded, so an exception from any single caption cannot stop the page.
        // The catch at the bottom only logs it.
        try
        {

            
            // The breadcrumb and menu highlight are set before any control caption, so they are
            // already in place if a later assignment throws into the catch. The same Employees
            // resource is passed for both breadcrumb arguments.
            UpdateBreadcrumbText(Localization.Resx.Employees, Localization.Resx.Employees);
            
            // These two literals are passed as they are instead of being looked up in
            // Localization.Resx, unlike the caption text set in the rest of this method.
            SetActiveMenuItems("ParentEmployees", "Employees");
            PageHeaderLabel.Text = Localization.Resx.Employees;

            // Captions are built by concatenation at run time: with a Name resource of "Name", the
            // label below reads "*Name:". Only the employee number and name labels get the leading
            // asterisk.
            ASPxLabelNum.Text = "*" + Localization.Resx.NumberEmployee + ":";
            ASPxLabelName.Text = "*" + Localization.Resx.Name + ":";
            ASPxLabelGender.Text = Localization.Resx.Gender + ":";
            ASPxLabelDateBirth.Text = Localization.Resx.Birthdate + ":";
            ASPxLabelEntryDate.Text = Localization.Resx.EntryDate + ":";
            ASPxLabelExitDate.Text = Localization.Resx.ExitDate + ":";
            ASPxLabeAge.Text = Localization.Resx.Age + ":";
            // These two labels get the bare Years word with no colon, unlike the caption labels
            // around them.
            ASPxLabelAgeShow.Text = Localization.Resx.Years;
            ASPxLabelServiceShow.Text = Localization.Resx.Years;
            // Several controls keep generic numbered names such as ASPxLabel1 and ASPxLabel4.
            // Within this method, the resource assigned to each is the only indication of which
            // field it captions.
            ASPxLabel1.Text = Localization.Resx.Department + ":";
            ASPxLabel4.Text = Localization.Resx.WeeklyHours + ":";
            ASPxLabelDef.Text = Localization.Resx.Deficient + ":";
            ASPxLabel40.Text = Localization.Resx.ServiceYears + ":";
            ASPxLabelCountry.Text = Localization.Resx.Country + ":";
            // The Country resource is reused for the country label and the passport country label,
            // so editing that one resource relabels both.
            ASPxLabelPassportCountry.Text = Localization.Resx.Country + ":";
            ASPxLabelNationality.Text = Localization.Resx.Nationality + ":";
            ASPxLabelFiscalNumber.Text = Localization.Resx.FiscalNumber + ":";
            ASPxLabelSocialSecurity.Text = Localization.Resx.NoSocialSecurity + ":";
            ASPxLabelAcademicDegree.Text = Localization.Resx.Qualifications + ":";

            // The numbered suffix is a literal appended after the resource text. For an
            // IdentificationsType value of "ID type", the two labels read "ID type 1:" and "ID
            // type 2:", and only the words before the digit change between languages.
            ASPxLabelIdentityTicketType1.Text = Localization.Resx.IdentificationsType + " 1:";
            ASPxLabelIdentityTicketType2.Text = Localization.Resx.IdentificationsType + " 2:";
            ASPxLabelIdentityTicket.Text = Localization.Resx.IdentificationNo + " 1:";
            ASPxLabelIdentityTicket2.Text = Localization.Resx.IdentificationNo + " 2:";
            ASPxLabelIdentityTicketDate.Text = Localization.Resx.ExpirationDate + ":";
            ASPxLabelIdentityTicketPlace.Text = Localization.Resx.PlaceOfEmission + ":";
            ASPxLabelPrimaveraCode.Text = Localization.Resx.ErpCode + ":";
            // Many delete buttons across the tabs share the single Delete resource. Each button is
            // assigned separately, so a button that is not listed here keeps its markup text.
            ASPxButtonDeleteVacationsResume.Text = Localization.Resx.Delete;
            ASPxLabelAddress.Text = Localization.Resx.Address + ":";
            ASPxLabelNotas.Text = Localization.Resx.Notes + ":";
            ASPxLabelCity.Text = Localization.Resx.Locality + ":";
            ASPxLabelActiveDir.Text = Localization.Resx.ActiveDir + ":";
            ASPxLabelPostalCode.Text = Localization.Resx.PostalCode + ":";
            ASPxLabelMobilePhone.Text = Localization.Resx.Mobile + ":";
            ASPxLabelHousePhone.Text = Localization.Resx.Phone + ":";
            ASPxLabelPersonalEmail.Text = Localization.Resx.Email + ":";
            // The Contacts resource is shared by this check box, LabelContact and the tab whose
            // Name is "Contats", so one resource edit relabels all three.
            ASPxCheckBoxContacts.Text = Localization.Resx.Contacts;

            ASPxLabel13.Text = Localization.Resx.User + ":";
            // The " AD:" suffix is a literal. With a User resource of "User", this label reads
            // "User AD:", and the "AD" part stays the same in every language.
            ASPxLabel6.Text = Localization.Resx.User + " AD:";
            ASPxLabel8.Text = Localization.Resx.Password + ":";
            ASPxLabel10.Text = Localization.Resx.ConfirmationOfTheNewPassword + ":";
            ASPxLabel11.Text = Localization.Resx.Permissions + ":";
            ButtonAddNewSchedule.Text = Localization.Resx.AddSchedule;
            ButtonSave.Text = Localization.Resx.Save;
            ButtonBack.Text = Localization.Resx.Back;
            // Check box captions take the resource text with no colon, because the Text sits
            // beside the box rather than before an input.
            ASPxCheckBoxRemoveLunchHour.Text = Localization.Resx.AutomaticallyRemoveLunchtime;
            ASPxCheckBoxRemoveLunchHourWithoutMoviments.Text = Localization.Resx.RemoveBreakTimesIfThereAreNoMovements;
            ASPxCheckBoxExtraHoursIgnored.Text = Localization.Resx.IgnoreExtraHours;
            ASPxCheckBoxHolidaysIgnored.Text = Localization.Resx.TheHolidaysAreIgnored;
            LabelServices.Text = Localization.Resx.Services;

            ASPxLabelDependenceNumber.Text = Localization.Resx.DependenceNumber + ":";
            ASPxLabelChilds.Text = Localization.Resx.NumberOfChildren + ":";
            // The Phone, Mobile and Email resources are each applied twice, here and in the
            // personal block above, so both groups of fields use the same words.
            ASPxLabel17.Text = Localization.Resx.Phone + ":";
            ASPxLabel31.Text = Localization.Resx.CityOfWork + ":";
            ASPxLabel18.Text = Localization.Resx.Mobile + ":";
            ASPxLabelInitials.Text = Localization.Resx.Initials + ":";
            ASPxLabel4.Text = Localization.Resx.WeeklyHours + ":";
            ASPxLabel19.Text = Localization.Resx.Email + ":";
            ASPxButtonDeleteCareer.Text = Localization.Resx.Delete;
            ASPxLabel12.Text = Localization.Resx.Pin + ":";
            ASPxLabel30.Text = Localization.Resx.NibMealCard + ":";
            ASPxLabel15.Text = Localization.Resx.NIB + ":";
            ASPxLabel28.Text = Localization.Resx.NibOfExpenses + ":";
            ASPxLabel29.Text = Localization.Resx.NibSupplementary + ":";
            ASPxLabel20.Text = Localization.Resx.BloodType + ":";
            // Name 1/2 and Contact 1/2 follow the same literal-suffix pattern as the
            // identification labels. With resources "Name" and "Contact", they produce "Name 1:",
            // "Name 2:", "Contact 1:" and "Contact 2:".
            ASPxLabel21.Text = Localization.Resx.Name + " 1:";
            ASPxLabel22.Text = Localization.Resx.Name + " 2:";
            ASPxLabel23.Text = Localization.Resx.Contact + " 1:";
            ASPxLabel24.Text = Localization.Resx.Contact + " 2:";
            ASPxLabel9.Text = Localization.Resx.Departments + ":";
            ASPxLabelMaritalStatus.Text = Localization.Resx.MaritalStatus + ":";
            ASPxLabelDeviceName.Text = Localization.Resx.NameTerminal + ":";
            ASPxLabelDeviceNumber.Text = Localization.Resx.DeviceNumber + ":";
            ASPxLabel33.Text = Localization.Resx.ProfessionalSituation + ":";
            ASPxLabel34.Text = Localization.Resx.NumberProfessionalSituation + ":";
            ASPxLabel32.Text = Localization.Resx.DatePublicServiceEntry + ":";
            ASPxLabelRegime.Text = Localization.Resx.Regime + ":";
            ASPxLabelPrice.Text = Localization.Resx.Price + ":";
            ASPxButtonDeleteProfile.Text = Localization.Resx.Delete;
            ASPxButtonServicesDelete.Text = Localization.Resx.Delete;

            // The package-hours value label gets a colon, while the check box that enables it
            // takes the resource text unchanged.
            ASPxLabel38.Text = Localization.Resx.ValuePackageHours + ":";
            ASPxCheckBoxDefaultHourPackage.Text = Localization.Resx.UsesPackageHours;

            ASPxButtonPackageHoursRemoveBalance.Text = Localization.Resx.Delete;
            ASPxButtonClearPackageHours.Text = Localization.Resx.ClearPackageHours;
            ASPxButton3.Text = Localization.Resx.Delete;
            // Among the numbered buttons, ASPxButton5 and ASPxButton13 get Recalculate and
            // ASPxButton32 gets Restart. The others in these two groups are Delete buttons.
            ASPxButton5.Text = Localization.Resx.Recalculate;
            ASPxButton6.Text = Localization.Resx.Delete;
            ASPxButton9.Text = Localization.Resx.Delete;
            ASPxButton13.Text = Localization.Resx.Recalculate;

            ASPxButtonDeleteAptitudeExamEmployee.Text = Localization.Resx.Delete;
            ASPxButtonDeleteEmployeeOperationalSkill.Text = Localization.Resx.Delete;
            ASPxButtonDeleteEmployeeSkill.Text = Localization.Resx.Delete;
            ASPxButtonDeleteContracts.Text = Localization.Resx.Delete;
            ASPxButtonDeleteEmployeeWorkCity.Text = Localization.Resx.Delete;
            ASPxButtonSalaryDelete.Text = Localization.Resx.Delete;
            ASPxButtonDeleteTraining.Text = Localization.Resx.Delete;

            ASPxButton31.Text = Localization.Resx.Delete;
            ASPxButton32.Text = Localization.Resx.Restart;

            ASPxLabelNoExport.Text = Localization.Resx.NotExportExtraHours + ":";
            // The lowercase resource name difParameters is used as it stands and must match the
            // property on Localization.Resx.
            ASPxCheckBoxDifferParameters.Text = Localization.Resx.difParameters;
            ASPxLabelInitHourNoc.Text = Localization.Resx.StartNocHour + ":";
            ASPxLabelEndHourNoc.Text = Localization.Resx.EndNocHour + ":";

            ASPxCheckBoxAllowMobileMovement.Text = Localization.Resx.AllowMobileMovement;
            ASPxCheckBoxAllowPortalMovement.Text = Localization.Resx.AllowPortalMovement;
            ASPxCheckBoxAllowTeleworkMovement.Text = Localization.Resx.AllowTeleworkMovement;
            ASPxCheckBoxAllowDrag.Text = Localization.Resx.AllowDrag;

            // The privilege label follows the usual caption-plus-colon pattern.
            ASPxLabel36.Text = Localization.Resx.Privilege + ":";

            //documentos
            ASPxButtonDeleteDocument.Text = Localization.Resx.Delete;
            // The document tab's delete and download buttons take plain verbs with no colon.
            ASPxButtonDownloadDocument.Text = Localization.Resx.Download;


            //RadioButtonList
            for (int i = 0; i < ASPxRadioButtonListGender.Items.Count; i++)
            {
                // Items are matched by value, not by index: Value is converted with ToString and
                // compared with "0" and "1" using case-sensitive string equality. An item with any
                // other value keeps its markup text, and an empty list skips the loop entirely.
                if (ASPxRadioButtonListGender.Items[i].Value.ToString().Equals("0"))
                {
                    ASPxRadioButtonListGender.Items[i].Text = Localization.Resx.Male;
                }
                else
                {
                    if (ASPxRadioButtonListGender.Items[i].Value.ToString().Equals("1"))
                    {
                        ASPxRadioButtonListGender.Items[i].Text = Localization.Resx.Female;
                    }
                }
            }

            for (int i = 0; i < ASPxRadioButtonListDeficient.Items.Count; i++)
            {
                // This uses the same value-to-caption pattern as gender, with "0" mapped to No and
                // "1" mapped to Yes.
                if (ASPxRadioButtonListDeficient.Items[i].Value.ToString().Equals("0"))
                {
                    ASPxRadioButtonListDeficient.Items[i].Text = Localization.Resx.No;
                }
                else
                {
                    if (ASPxRadioButtonListDeficient.Items[i].Value.ToString().Equals("1"))
                    {
                        ASPxRadioButtonListDeficient.Items[i].Text = Localization.Resx.Yes;
                    }
                }
            }

            for (int i = 0; i < ASPxRadioButtonListMaritalStatus.Items.Count; i++)
            {
                // The nested chain maps the values "0" through "5" to Single, Married, Divorced,
                // Widowed, UnmarriedPartners and Separate, in that order. For example, an item
                // with value "3" fails the first three comparisons and gets Widowed.
                if (ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("0"))
                {
                    ASPxRadioButtonListMaritalStatus.Items[i].Text = Localization.Resx.Single;
                }
                else
                {
                    if (ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("1"))
                    {
                        ASPxRadioButtonListMaritalStatus.Items[i].Text = Localization.Resx.Married;
                    }
                    else
                    {
                        if (ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("2"))
                        {
                            ASPxRadioButtonListMaritalStatus.Items[i].Text = Localization.Resx.Divorced;
                        }
                        else
                        {
                            if (ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("3"))
                            {
                                ASPxRadioButtonListMaritalStatus.Items[i].Text = Localization.Resx.Widowed;
                            }
                            else
                            {
                                if (ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("4"))
                                {
                                    ASPxRadioButtonListMaritalStatus.Items[i].Text = Localization.Resx.UnmarriedPartners;
                                }
                                else
                                {
                                    if (ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("5"))
                                    {
                                        // The innermost branch has no else. An item whose value
                                        // lies outside "0" to "5" passes through every test
                                        // unchanged and keeps its markup caption.
                                        ASPxRadioButtonListMaritalStatus.Items[i].Text = Localization.Resx.Separate;
                                    }
                                }

                            }

                        }

                    }



                }
            }

            // ASPxPageControl
            //TabPages
            for (int i = 0; i < ASPxPageControl1.TabPages.Count; i++)
            {
                // Tabs are identified by their Name property using exact, case-sensitive string
                // equality. The checks are separate ifs rather than else-ifs, so each tab is
                // tested against every name below, and a tab whose name matches none keeps its
                // markup caption.
                if (ASPxPageControl1.TabPages[i].Name.Equals("DadosFunc"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.PersonalInformation;
                }

                if (ASPxPageControl1.TabPages[i].Name.Equals("Leader"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.Leadership;
                }

                // Name strings are fixed identifiers that are independent of the displayed
                // caption; "Ferias" here receives the Vacations resource. If a tab is renamed in
                // the markup, the string here must change too, or that tab keeps its markup text.
                if (ASPxPageControl1.TabPages[i].Name.Equals("Ferias"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.Vacations;
                }

                if (ASPxPageControl1.TabPages[i].Name.Equals("Horarios"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.Schedules;
                }

                if (ASPxPageControl1.TabPages[i].Name.Equals("AiSchedule"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.AutomaticScales;
                }

                if (ASPxPageControl1.TabPages[i].Name.Equals("DadosUser"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.UserData;
                }

                // The comparison uses the exact spelling "Contats", so the tab's Name must be
                // spelled the same way for the Contacts caption to apply.
                if (ASPxPageControl1.TabPages[i].Name.Equals("Contats"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.Contacts;
                }

                if (ASPxPageControl1.TabPages[i].Name.Equals("Company"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.CompanyData;
                }

                if (ASPxPageControl1.TabPages[i].Name.Equals("Career"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.ProfessionalCategory;
                }

                // Case matters in these comparisons: "accessMethods" and "contingents" start with
                // a lowercase letter, and a tab named "AccessMethods" would not match.
                if (ASPxPageControl1.TabPages[i].Name.Equals("accessMethods"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.AccessMethods;
                }

                if (ASPxPageControl1.TabPages[i].Name.Equals("PackageHours"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.PackageHours;
                }

                // Exact equality keeps this case separate from "PackageHours". A tab named
                // "PackageHoursConfigs" fails the earlier check and gets the composed caption, for
                // example "Package hours - Settings" when those are the two resource values.
                if (ASPxPageControl1.TabPages[i].Name.Equals("PackageHoursConfigs"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.PackageHours + " - " + Localization.Resx.Settings;
                }

                if (ASPxPageControl1.TabPages[i].Name.Equals("contingents"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.Contingents;
                }

                if (ASPxPageControl1.TabPages[i].Name.Equals("Documents"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.Documents;
                }

                if (ASPxPageControl1.TabPages[i].Name.Equals("AptitudeExams"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.AptitudeExams;
                }

                if (ASPxPageControl1.TabPages[i].Name.Equals("OperationReq"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.OperationalSkills;
                }

                if (ASPxPageControl1.TabPages[i].Name.Equals("Skills"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.Competencies;
                }

                if (ASPxPageControl1.TabPages[i].Name.Equals("Contract"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.Contract;
                }

                if (ASPxPageControl1.TabPages[i].Name.Equals("Training"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.Training;
                }

                if (ASPxPageControl1.TabPages[i].Name.Equals("AutomaticInsOuts"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.AutomaticInsAndOuts;
                }

                if (ASPxPageControl1.TabPages[i].Name.Equals("Parameters"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.Parameters;
                }

                if (ASPxPageControl1.TabPages[i].Name.Equals("Zones"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.Zones;
                }

                if (ASPxPageControl1.TabPages[i].Name.Equals("Tasks"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.Tasks;
                }

                if (ASPxPageControl1.TabPages[i].Name.Equals("Salary"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.Salary;
                }

                // As with the package-hours tabs, "DocumentsType" and "Documents" are distinct
                // names under exact equality, so each gets only its own caption.
                if (ASPxPageControl1.TabPages[i].Name.Equals("DocumentsType"))
                {
                    ASPxPageControl1.TabPages[i].Text = Localization.Resx.TypeOfDocuments;
                }

            }




            // These check box captions take resource text directly, with no colon or suffix.
            ASPxCheckBoxAutomaticApproval.Text = Localization.Resx.AutomaticApproval;
            ASPxCheckBoxChangePasswordNextLogin.Text = Localization.Resx.ChangePasswordForNextUse;
            ASPxCheckBoxAdminApproval.Text = Localization.Resx.AdminPermissionsForApproval;
            ASPxCheckBoxallSectorsAvailable.Text = Localization.Resx.AllSectorsAvailable;
            ASPxCheckBoxAllowCloseTasks.Text = Localization.Resx.AllowCompletingTasksMobileApplication;
            ASPxCheckBoxallScalesAvailable.Text = Localization.Resx.AllAvailableServiceSchedules;
            // This is a single caption for the button that removes the employee record along with
            // its related data.
            ASPxButtonDeletePersonalData.Text = Localization.Resx.DeleteEmployeeAndAllTheirData;
            LabelContact.Text = Localization.Resx.Contacts;
            LabelEmergencies.Text = Localization.Resx.Emergencies;
            LabelVacationsNotAllowed.Text = Localization.Resx.HolidaysPeriodNot;
            LabelContigent.Text = Localization.Resx.CalcContingents;
            LabelPackageHours.Text = Localization.Resx.ManualAdjustments;
            ASPxButtonDeleteVacationsNotAllowed.Text = Localization.Resx.Delete;
            ASPxButtonDeleteFingerPrints.Text = Localization.Resx.DeleteFingerprints;
            ASPxButtonDeleteFaces.Text = Localization.Resx.DeleteFaces;

            // These four members are plain strings rather than control properties. Anything that
            // reads them after this point sees these localized values; if an earlier line throws,
            // they keep whatever values they had before.
            deleteFingerPrint = Localization.Resx.SureDeleteAllFingerPrints;
            deleteFaces = Localization.Resx.SureDeleteAllFaces;

            // The yes and no members take the Confirm and Cancel resources, not the Yes and No
            // resources used for the deficient radio list.
            yes = Localization.Resx.Confirm;
            no = Localization.Resx.Cancel;

            // Each hour-package setting pairs a short caption on its label with a longer Info
            // resource on the matching spin edit's ToolTip.
            ASPxLabelHourPackageFirstToExtraHours.Text = Localization.Resx.HourPackageFirstToExtraHours + ":";
            ASPxSpinEditHourPackageFirstToExtraHours.ToolTip = Localization.Resx.HourPackageFirstToExtraHoursInfo;
            ASPxLabelHourPackageFirstToPackageHours.Text = Localization.Resx.HourPackageFirstToPackageHours + ":";
            ASPxSpinEditHourPackageFirstToPackageHours.ToolTip = Localization.Resx.HourPackageFirstToPackageHoursInfo;
            ASPxLabelHoursPackagePercent.Text = Localization.Resx.HoursPackagePercent + ":";
            ASPxSpinEditHoursPackagePercent.ToolTip = Localization.Resx.HoursPackagePercentInfo;
            // These two negative-limit labels have captions but get no tooltip text here.
            ASPxLabelHourPackageMaxDayMinutesNegative.Text = Localization.Resx.MaximumTimeToCountPerDayMinutesNegative + ":";
            ASPxLabelHourPackageMaxMonthMinutesNegative.Text = Localization.Resx.MaximumAmountPerMonthMinutesNegative + ":";

            // The zones tab gets its "all zones" check box caption and its delete button text
            // together.
            ASPxCheckBoxAllZones.Text = Localization.Resx.AllowMovementsInAllZones;
            ASPxButtonZonesDelete.Text = Localization.Resx.Delete;

            ASPxButtonDocumentsTypeDelete.Text = Localization.Resx.Delete;

            ASPxCheckBoxAllowAllTasks.Text = Localization.Resx.AllowMovementsAllTasks;
            ASPxButtonTasksDelete.Text = Localization.Resx.Delete;

            ASPxCheckBoxNotAllowRemoveSendPosition.Text = Localization.Resx.NotAllowRemoveSendPosition;
            ASPxCheckBoxNeedToSendDetails.Text = Localization.Resx.RequiredSendDetailsMobile;

            ASPxCheckBoxAllowOfflineMovements.Text = Localization.Resx.AllowOfflineAppointmentsMobileApp;

            // The E and D prefixes are literal letters, so they stay the same in every language
            // while the explanation after them is localized. For an AbsencesDueToVacationsOfYear
            // value of "Vacation absences", the label reads "E = Vacation absences".
            LabelVacationsLegendE.Text = "E = " + Localization.Resx.AbsencesDueToVacationsOfYear;
            LabelVacationsLegendD.Text = "D = " + Localization.Resx.NumberOfDaysApproved;
            ASPxLabelCompanyNumber.Text = Localization.Resx.NEnterprise + ":";
            ASPxLabelCompanyName.Text = Localization.Resx.CompanyName + ":";
            ASPxLabelGmtTime.Text = Localization.Resx.TimeZone + ":";
            ASPxLabelReason.Text = Localization.Resx.ReasonsAbsences + ":";
            // Unlike the other check boxes in this method, these two captions end with a colon.
            ASPxCheckBoxAllReasonsAvailable.Text = Localization.Resx.AllReasonsAvailable + ":";
            ASPxCheckBoxNeed2FA.Text = Localization.Resx.NeedTwoFactorAuth + ":";

            // These captions cover the package-hours configuration options, and the two day labels
            // after them get a colon like other field captions.
            ASPxCheckBoxPackageDiffer.Text = Localization.Resx.differentPackageHoursConfigurations;
            ASPxCheckBoxAutoApprove.Text = Localization.Resx.ApprovePackageHoursAutomatically;
            ASPxCheckBoxNegativeValues.Text = Localization.Resx.AllowNegativeTotalValues;
            ASPxLabelDaysPackagePos.Text = Localization.Resx.DaysUsingPackageHoursPositive + ":";
            ASPxLabelDaysPackageNeg.Text = Localization.Resx.DaysUsingPackageHoursNegative + ":";

            // These four check boxes cover when package hours may be deducted. Each takes its
            // resource text with no colon.
            ASPxCheckBoxPermitDiscount.Text = Localization.Resx.DiscountPackageHoursIfEffectiveWorkLessExpected;
            ASPxCheckBoxAutoUsePackage.Text = Localization.Resx.AutomaticallyDeductPackageHoursInFaults;
            ASPxCheckBoxPermitDiscountFullDay.Text = Localization.Resx.AllowDiscountIfTheEmployeeLacksAFullDay;
            ASPxCheckBoxAutoUsePackageDelays.Text = Localization.Resx.AutomaticallyDeductPackageHoursInDelays;

            ASPxCheckBoxHourPackageNotCount.Text = Localization.Resx.HourPackageNotCountNightWork;
            ASPxCheckBoxHolidayFullDay.Text = Localization.Resx.WorkOnHolidaysFullDayWorkAccountForPackageHours;
            // The minute units are part of the resource names, so any unit shown to the user comes
            // from the resource text rather than from a literal here.
            ASPxLabelMinTime.Text = Localization.Resx.TimeMinToCountPerDayMinutes + ":";
            ASPxLabelMaxValue.Text = Localization.Resx.MaximumAmountPerMonthMinutes + ":";
            ASPxLabelHourPackageMaxQuarterPass.Text = Localization.Resx.HourPackageMaxQuarterPass + ":";

            ASPxLabelMaxTime.Text = Localization.Resx.MaximumTimeToCountPerDayMinutes + ":";
            ASPxLabelMinMonth.Text = Localization.Resx.MinutesThatGoToNextMonth + ":";

            // This check box gets both a caption and a longer tooltip from a paired Info resource,
            // the same pattern used for the spin edits above.
            ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.Text = Localization.Resx.RequiredApprovalOfMovementsOutsideWorkingHours;
            ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.Text = Localization.Resx.RejectedMovementsOutsideWorkingHoursKeepTheTimeOfDay;
            ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.ToolTip = Localization.Resx.RejectedMovementsOutsideWorkingHoursKeepTheTimeOfDayInfo;

            // This follows the same caption-plus-Info-tooltip pairing as the movement approval
            // check box above.
            ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.Text = Localization.Resx.NeedToBeInZoneForMovimentsBeAccepted;
            ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.ToolTip = Localization.Resx.NeedToBeInZoneForMovimentsBeAcceptedInfo;

            // The two pharmaceutical registration labels use the standard caption-plus-colon
            // pattern.
            ASPxLabelPharmaceuticalAssociationRegistrationNumber.Text = Localization.Resx.RegistrationNumberInThePharmaceuticalOrder + ":";
            ASPxLabelPharmaceuticalAssociationProfessionalCard.Text = Localization.Resx.ProfessionalCardNumberInThePharmacistOrder + ":";

            // The five insurance field labels all use the caption-plus-colon pattern.
            ASPxLabelInsuranceType.Text = Localization.Resx.TypeOfInsurance + ":";
            ASPxLabelInsuranceCompany.Text = Localization.Resx.InsuranceCompany + ":";
            ASPxLabelInsurancePolicy.Text = Localization.Resx.PolicyNo + ":";
            ASPxLabelInsuranceStartDate.Text = Localization.Resx.InsuranceStartDate + ":";
            ASPxLabelInsuranceEndDate.Text = Localization.Resx.InsuranceEndDate + ":";

            // This label and the two hourPackageHoliday labels below take the resource text with
            // no colon appended. The label between them does get one.
            ASPxLabelHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Text = Localization.Resx.NumberOfMinutesToAccumulateForEachOvertime;
            ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.ToolTip = Localization.Resx.NumberOfMinutesToAccumulateForEachOvertimeInfo;

            ASPxLabelHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text = Localization.Resx.DaysWhereTheParameterNumberOfMinutesToAccumulateForEachOvertimeIsUsed + ":";

            ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.Text = Localization.Resx.OnlyTheUnroundedTimeOfOvertimeCountsForTheHourlyPool;
            ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.ToolTip = Localization.Resx.OnlyTheUnroundedTimeOfOvertimeCountsForTheHourlyPoolInfo;

            // The " (%):" suffix is literal. For a PercentageOfFirstHour value of "First hour",
            // the label reads "First hour (%):".
            ASPxLabelHourPackageFirstHourPercentage.Text = Localization.Resx.PercentageOfFirstHour + " (%):";
            ASPxLabelHourPackageSecondHourPercentage.Text = Localization.Resx.PercentageOfSecondHour + " (%):";
            ASPxLabelHourPackageThirdHourPercentage.Text = Localization.Resx.PercentageOfThirdHour + " (%):";
            ASPxLabelHourPackageSaturdayPercentage.Text = Localization.Resx.PercentageOfHoursWorkedOnSaturdays + " (%):";
            ASPxLabelHourPackageSundayPercentage.Text = Localization.Resx.PercentageOfHoursWorkedOnSundays + " (%):";
            ASPxLabelHourPackageHolidayPercentage.Text = Localization.Resx.PercentageOfHoursWorkedOnHolidays + " (%):";

            // This check box takes its resource text unchanged, with no tooltip.
            ASPxCheckBoxHourPackageNeedEmployeeJustification.Text = Localization.Resx.JustificationByTheEmployeeBeforeGoingToApproval;

            // The lowercase hourPackageHoliday resource names are used as they stand. Each label's
            // Info text goes on its spin edit's ToolTip.
            ASPxLabelHourPackageHolidayFixedValue.Text = Localization.Resx.hourPackageHolidayFixedValue;
            ASPxSpinEditHourPackageHolidayFixedValue.ToolTip = Localization.Resx.hourPackageHolidayFixedValueInfo;

            ASPxLabelHourPackageHolidayMinTimeToUseFixedValue.Text = Localization.Resx.hourPackageHolidayMinTimeToUseFixedValue;
            ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.ToolTip = Localization.Resx.hourPackageHolidayMinTimeToUseFixedValueInfo;

            // Each of the three move-count check boxes gets both a caption and an Info tooltip.
            ASPxCheckBoxoneMoveADay.Text = Localization.Resx.OneMoveADay;
            ASPxCheckBoxoneMoveADay.ToolTip = Localization.Resx.OneMoveADayInfo;

            ASPxCheckBoxtwoMovesADay.Text = Localization.Resx.TwoMovesADay;
            ASPxCheckBoxtwoMovesADay.ToolTip = Localization.Resx.TwoMovesADayInfo;

            ASPxCheckBoxfourMovesADay.Text = Localization.Resx.FourMovesADay;
            ASPxCheckBoxfourMovesADay.ToolTip = Localization.Resx.FourMovesADayInfo;

            
        }
        catch (Exception e)
        {
            // Any exception from the assignments above is logged with an empty message and is not
            // rethrown, so the page still renders. Controls assigned before the failure show
            // localized text, and the rest keep whatever text they had.
            AppLog.Log.Error("", e);
        }


    }
}
