/*
 * Collects the options for adding automatic entry and exit movements over a date range. The
 * constructor fills the date pickers from the company's last processing date, the Local_Type
 * setting and the calendar service. Save checks the checked-combo items and, under the new sync
 * system, the integration codes. It then copies the editor values into the public fields and shows
 * a confirmation dialog. On OK it writes a log entry and closes the host form through FindForm.
 * Cancel sets the cancel flag and closes the host form the same way.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DeviceConnections;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.Data;
using System.Data.SqlClient;
using track.infrastructure.integration;
using track.domain.Entities;
using DevExpress.XtraEditors.Repository;
using System.Security.Cryptography;
using track.infrastructure.logging.Domain.Entities;
using track.infrastructure.logging.Application;
using track.domain.Dtos;
using System.Configuration;
using static track.domain.Dtos.Device.ReasonNewClockDto;
using track.DataAccessShared.Services;

namespace time.track
{
    [ToolboxItem(false)]
    public partial class EmployeesDataAssignmentAutomaticInOut : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Only the constructor uses it, to parse the LAST_CALC option.
        /// </summary>
        private readonly FormDefault _formDefault;
        /// <summary>
        /// Supplies the current company for dates, the sync check and logging, and also loads the
        /// images.
        /// </summary>
        private readonly FormMain formMain;

        /// <summary>
        /// These public fields carry the chosen options out. Only the Save handler writes them,
        /// except useSchedule, which the checkbox handler sets. cancel stays true unless Save gets
        /// past validation.
        /// </summary>
        public double quantity = 0;
        public double waste = 0;
        public bool packageHours = false;
        public bool useSchedule = false;
        public bool onlyAddIfHaveMovements = false;
        public int accordingToSchedule = 0;
        /// <summary>
        /// Text of the movement-type lookup value. The confirmation shows "11" as IN and any other
        /// value as OUT.
        /// </summary>
        public string movType = "";
        /// <summary>
        /// Text of timeEdit1's EditValue, copied without parsing.
        /// </summary>
        public string time = "";
        public DateTime start = DateTime.Now;
        public DateTime end = DateTime.Now;
        /// <summary>
        /// Comma list that always starts with "0", followed by each checked integer value.
        /// </summary>
        public string daysToRepeat = "";
        /// <summary>
        /// Taken from the DateTime property of the random-time editor, not from its EditValue.
        /// </summary>
        public DateTime randomTime = DateTime.Now;
        public bool addEntryExitMovements = false;
        public bool addBreakMovements = false;

        /// <summary>
        /// Starts true. Cancel sets it true again, and Save sets it false once validation has
        /// passed.
        /// </summary>
        public bool cancel = true;

        /// <summary>
        /// The default start date depends on Local_Type. The date pickers keep their designer
        /// values when the last processing date is before year 2000.
        /// </summary>
        public EmployeesDataAssignmentAutomaticInOut(FormDefault formDefaultRef, FormMain main)
        {

            // Creates the designer controls, so it has to run before the date pickers or image
            // buttons are touched.
            InitializeComponent();
            _formDefault = formDefaultRef;
            formMain = main;

            // A null date converts to DateTime.MinValue, which is year 1, so a null also skips the
            // defaults.
            if (2000 <= Convert.ToDateTime(main.currentCompanyTrack.LastProcessingMovements).Date.Year)
            {
                // Local_Type must parse as an int. Below 3, the period starts the day after the
                // last processing date.
                int localType = int.Parse(ConfigurationSettings.AppSettings["Local_Type"]);
                if (localType < 3)
                {
                    dateEdit1.DateTime = Convert.ToDateTime(main.currentCompanyTrack.LastProcessingMovements).AddDays(1);
                }
                else if (_formDefault.parseDateTime(main.getOptionClockCompanyHashTable("LAST_CALC")) == ApplicationDateTime.getAppNow())
                {
                    // When LAST_CALC equals the app's current time exactly, the period starts at
                    // the last processing date itself. Otherwise the calendar supplies the first
                    // unprocessed date.
                    dateEdit1.DateTime = Convert.ToDateTime(main.currentCompanyTrack.LastProcessingMovements);
                }
                else
                {
                    dateEdit1.DateTime = global::track.application.Services.BaseDados.CalendarsService.GetFirstDateNotProcessedForCompany(main.currentCompanyTrack.Key);
                }
                // The end defaults to the last second of today: any time on a day becomes 23:59:59
                // of that day.
                dateEdit2.DateTime = ApplicationDateTime.getAppNow().Date.AddHours(23).AddMinutes(59).AddSeconds(59);
            }

            // Runs after the dates are set, whichever branch set them.
            fillLookUps();

            // The size is set before the images are loaded into the collection.
            imageCollection1.ImageSize = new Size(32, 32);
            // Images are looked up by name, and the two buttons below take theirs from this
            // collection.
            formMain.LoadImagesToImageCollection(imageCollection1);
            simpleButtonCancel.Image = imageCollection1.Images["error2_24x24"];
            simpleButtonSave.Image = imageCollection1.Images["ok_24x24"];
        }

        private void simpleButtonSave_Click(object sender, EventArgs e)
        {
            // Created up front but used only when the confirmation returns OK.
            var fileLoggingServices = new FileLoggingServices();
            // Only Unchecked counts as not selected, so an indeterminate item counts as selected.
            bool movTypeIdWasSelected = !checkedComboBoxEdit.Properties.GetItemByValue("movTypeId").CheckState.Equals(CheckState.Unchecked);
            bool movTypeJorneyWasSelected = !checkedComboBoxEdit.Properties.GetItemByValue("movTypeJorney").CheckState.Equals(CheckState.Unchecked);

            // At least two items must be checked. The same combo also holds the movTypeId and
            // movTypeJorney items.
            if (checkedComboBoxEdit.Properties.GetItems().GetCheckedValues().Count < 2)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(LanguageResource.YouMustSelectTypeMov, LanguageResource.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The integration-code check runs only under the new sync system. Otherwise the save
            // goes straight to copying values.
            if (global::track.application.Services.CronJobServices.IsNewSyncSystem(formMain.currentCompanyTrack.Key))
            {
                // A false result stops the save and lists the movement kind ids returned by the
                // check.
                if (!global::track.DataAccessShared.Services.CompaniesService.IntegrationCodeIsInconsistentForAutomaticMovs(formMain.currentCompanyTrack.Key, out List<Guid?> idsMovKindsNotInJornadaAutomaticMovConfiguration))
                {
                    // The message starts with a heading and a blank line, then lists the ids.
                    string needConfigureJorneysTables = LanguageResource.NotificationServicesWillBeDeactivated + "\r\n\r\n";
                    // Ids are written ten per line, so 23 ids give lines of 10, 10 and 3.
                    int lineCount = 10;
                    foreach (var mov in idsMovKindsNotInJornadaAutomaticMovConfiguration)
                    {
                        // Every id is followed by a semicolon, so ids a and b give "a;b;". A null
                        // id adds only the semicolon.
                        needConfigureJorneysTables += $"{mov};";
                        lineCount--;

                        // The counter is reset after each newline, so every tenth id ends its
                        // line.
                        if (lineCount == 0)
                        {
                            needConfigureJorneysTables += "\r\n";
                            lineCount = 10;
                        }
                    }

                    needConfigureJorneysTables += "\r\n\r\n";
                    needConfigureJorneysTables += LanguageResource.MapServicesAndJourneyWithValidIds;

                    // The save stops here, and no public field has been changed yet.
                    JchartMessageBoxFactory.showError(needConfigureJorneysTables);
                    return;
                }
            }
            
            // From here on, the values are copied into the public fields in this order.
            start = dateEdit1.DateTime;
            end = dateEdit2.DateTime;
            accordingToSchedule = checkEditAccordingToSchedule.Checked ? 1 : 0;
            // The lookup value and the time value are kept as text, not as typed values.
            movType = lookUpEditMovType.EditValue.ToString();
            time = timeEdit1.EditValue.ToString();
            // The day list always starts with "0". Checking days 1 and 3 gives "0,1,3".
            daysToRepeat = "0";
            randomTime = timeEditrandomTime.DateTime;

            // strReason describes the chosen flags and days and goes into the confirmation text
            // below.
            string strReason = " MovTypeId: " + movTypeIdWasSelected.ToString() + "\r\n";
            strReason += " MovTypeJorney: " + movTypeJorneyWasSelected.ToString() + "\r\n";
            strReason += " AddEntryExitMovements: " + checkEditaddEntryExitMovements.Checked.ToString() + "\r\n";
            strReason += " AddBreakMovements: " + checkEditaddBreakMovements.Checked.ToString() + "\r\n";
            foreach (object checkedValue in checkedComboBoxEdit.Properties.GetItems().GetCheckedValues())
            {
                // Only integer values count as days, so items such as "movTypeId" are skipped.
                // Checked values "movTypeId", 2 and 5 give daysToRepeat "0,2,5" and two "Days:"
                // lines.
                if (!(checkedValue is int daysHere))
                {
                    continue;
                }
                daysToRepeat += "," + daysHere;
                strReason += "Days: " + daysHere + "\r\n";
            }

            // These flags are copied only after the day loop.
            addEntryExitMovements = checkEditaddEntryExitMovements.Checked;
            addBreakMovements = checkEditaddBreakMovements.Checked;

            // Cleared before the confirmation is shown, so a declined confirmation still leaves it
            // false.
            cancel = false;

            // A movType of "11" is shown as IN, and any other value as OUT.
            var form = new FormPriority(null, false,
                formDefaultRef: this._formDefault,
                null, null, null, null, null, null, null,
                LanguageResource.AutoInOutsLegend,
                LanguageResource.Esta_opera_o_tem_a_finalidade_de_adicionar_movimentos_de_Entrada_e_Sa_da_de_forma_autom_tica + "\r\n" + LanguageResource.Deseja_prosseguir + "\r\n\r\n" + LanguageResource.Period + ": " + start.ToString("dd-MM-yyyy") + " -> " + end.ToString("dd-MM-yyyy") + "\r\n" + LanguageResource.AccordingScheduling + ": " + (checkEditAccordingToSchedule.Checked ? "true" : "false") + "\r\n" + LanguageResource.Movements + ": " + (movType == "11" ? "IN" : "OUT") + "\r\n" + LanguageResource.Hours + ": " + time + "\r\n" + LanguageResource.Days + ": " + daysToRepeat + "\r\n" + LanguageResource.AutomaticAssiduities + ":\r\n" + strReason, "", "");

            // Only the OK image is set on the confirmation form.
            form.ImageOk = imageCollection1.Images["ok_24x24"];
            // Modal: the code below runs after the dialog closes, and it reads DialogResult.
            form.ShowDialog();
            // Logging and closing happen only on OK. Otherwise the control stays open.
            if (form.DialogResult == DialogResult.OK)
            {
                string strTextToLog = LanguageResource.AddPastInOutStatements
                    .Replace("####", start.ToString())
                    .Replace("#####", end.ToString())
                    .Replace("######", accordingToSchedule == 1 ? LanguageResource.True : LanguageResource.False);

                // The company key and name come from formMain, and both dates are stamped with the
                // local current time.
                var logEntry = new LogEntry
                {
                    companyId = formMain.currentCompanyTrack.Key,
                    type = LoggingTypes.SetInsertEmployeeMovementEntry,
                    serviceType = LoggingServiceTypes.employee,
                    companyTrackName = formMain.currentCompanyTrack.Name,
                    device = "",
                    createDate = DateTime.Now,
                    updateDate = DateTime.Now,
                    description = strTextToLog,
                    output = "",
                    status = LoggingServiceStatus.OK,
                };
                fileLoggingServices.Log(logEntry);
                // The null-conditional skips the close when the control has no parent form.
                this.FindForm()?.Close();

            }
        }

        private void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            // Set again in case an earlier Save cleared it.
            cancel = true;
            this.FindForm()?.Close();
        }

        private void checkEditAccordingToSchedule_CheckedChanged(object sender, EventArgs e)
        {
            // The only public field that changes outside Save. It follows the checkbox as it
            // toggles.
            useSchedule = checkEditAccordingToSchedule.Checked;
        }

        /// <summary>
        /// Exceptions from disposing components are swallowed, and base.Dispose always runs from
        /// finally.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // components is disposed whatever the value of disposing.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            catch
            {
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSave;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraEditors.CheckEdit checkEditAccordingToSchedule;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.DateEdit dateEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.DateEdit dateEdit2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        /// <summary>
        /// Holds the integer day values together with the movTypeId and movTypeJorney items. Save
        /// reads both kinds from it.
        /// </summary>
        private DevExpress.XtraEditors.CheckedComboBoxEdit checkedComboBoxEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraEditors.TimeEdit timeEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        /// <summary>
        /// Its EditValue text becomes movType.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit lookUpEditMovType;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraEditors.CheckEdit checkEditOnlyAddIfHaveMovements;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.CheckEdit checkEditaddBreakMovements;
        private DevExpress.XtraEditors.CheckEdit checkEditaddEntryExitMovements;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        /// <summary>
        /// Source of randomTime.
        /// </summary>
        private DevExpress.XtraEditors.TimeEdit timeEditrandomTime;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemrandomTime;
    }
}
