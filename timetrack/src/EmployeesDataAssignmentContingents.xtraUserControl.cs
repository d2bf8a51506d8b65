/*
 * Dialog that collects a contingent, a date range and calculation options, checks them, and hands
 * them back through public fields. The constructor pre-fills the dates from the company's
 * processing state. Save runs its checks in order and stops with a warning at the first one that
 * fails. Only a Save that passes every check sets cancel to false before closing the host form, so
 * the caller should read the fields after the form closes and ignore them while cancel is true.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DeviceConnections;

using System;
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
using track.application.Services.ContingentsIntegration;
using track.DataAccessShared.Services;

namespace time.track
{
    [ToolboxItem(false)]
    public partial class EmployeesDataAssignmentContingents : DevExpress.XtraEditors.XtraUserControl
    {
        private readonly FormDefault _formDefault;
        private readonly FormMain main;

        /// <summary>
        /// Results read by the caller. They keep their defaults until Save passes its checks.
        /// </summary>
        public string idContingent = "";
        public DateTime startDate = DateTime.Now;
        public DateTime endDate = DateTime.Now;
        public int calcValues = 0;
        public double fixedValue = 0.0;
        public int period = 0;
        public int daysOrHours = 0;

        /// <summary>
        /// Starts true, so closing the form any way other than a successful Save reports a cancel.
        /// </summary>
        public bool cancel = true;

        public EmployeesDataAssignmentContingents(FormDefault formDefaultRef, FormMain main)
        {

            InitializeComponent();
            _formDefault = formDefaultRef;
            this.main = main;

            // Defaults are set only when the last processing date reaches year 2000.
            // Convert.ToDateTime turns null into DateTime.MinValue, year 1, which leaves the date
            // editors as they are.
            if (2000 <= Convert.ToDateTime(main.currentCompanyTrack.LastProcessingMovements).Date.Year)
            {
                // Local_Type must parse as an integer. Below 3, the start is the day after the
                // last processing. Otherwise the start is the last processing moment itself when
                // LAST_CALC parses to exactly the app's current time, and the company's first
                // unprocessed calendar date in every other case.
                int localType = int.Parse(ConfigurationSettings.AppSettings["Local_Type"]);
                if (localType < 3)
                {
                    dateEditContingentStartDate.DateTime = Convert.ToDateTime(main.currentCompanyTrack.LastProcessingMovements).AddDays(1);
                }
                else if (_formDefault.parseDateTime(this.main.getOptionClockCompanyHashTable("LAST_CALC")) == ApplicationDateTime.getAppNow())
                {
                    dateEditContingentStartDate.DateTime = Convert.ToDateTime(main.currentCompanyTrack.LastProcessingMovements);
                }
                else
                {
                    dateEditContingentStartDate.DateTime = global::track.application.Services.BaseDados.CalendarsService.GetFirstDateNotProcessedForCompany(main.currentCompanyTrack.Key);
                }
                // The end defaults to the last second of today: midnight plus 23 h 59 min 59 s.
                dateEditContingentEndDate.DateTime = ApplicationDateTime.getAppNow().Date.AddHours(23).AddMinutes(59).AddSeconds(59);
            }

            fillLookUps();

            imageCollection1.ImageSize = new Size(32, 32);
            main.LoadImagesToImageCollection(imageCollection1);
            simpleButtonCancel.Image = imageCollection1.Images["error2_24x24"];
            simpleButtonSave.Image = imageCollection1.Images["ok_24x24"];
        }

        private void simpleButtonSave_Click(object sender, EventArgs e)
        {
            // A contingent flagged as an official holiday is rejected, and the lookup is cleared,
            // before any other check runs.
            var selectedContingent = (ContingentDto)lookUpEditContingent.GetSelectedDataRow();
            if (selectedContingent != null && !isValidOfficialHoliday(selectedContingent))
            {
                JchartMessageBoxFactory.showWarning($"{LanguageResource.TheContingent} \"{selectedContingent.Name}\" {LanguageResource.IsMarkedAsAnOfficialHoliday}");

                lookUpEditContingent.EditValue = "";
                lookUpEditContingent.Text = "";

                return;
            }

            // An empty lookup value stops the save, whether nothing was ever chosen or the value
            // was just cleared above.
            if (Convert.ToString(lookUpEditContingent.EditValue) == "")
            {
                JchartMessageBoxFactory.showWarning(LanguageResource.YouHaveToSelectAcontingent);
                return;
            }
            else
            {
                idContingent = lookUpEditContingent.EditValue.ToString();
            }
            if (dateEditContingentStartDate.EditValue == null)
            {
                JchartMessageBoxFactory.showWarning(LanguageResource.YouHaveToSelectAstartDate);
                return;
            }
            startDate = Convert.ToDateTime(dateEditContingentStartDate.EditValue.ToString());

            if (dateEditContingentEndDate.EditValue == null)
            {
                JchartMessageBoxFactory.showWarning(LanguageResource.YouHaveToSelectAendDate);
                return;
            }
            // The end is set to 23:59:59 of the chosen day, so an end picked at 08:00 still covers
            // that whole day.
            endDate = dateEditContingentEndDate.DateTime.Date.AddHours(23).AddMinutes(59).AddSeconds(59);

            if (startDate > endDate)
            {
                JchartMessageBoxFactory.showWarning(LanguageResource.StartDateCannotBeGreaterThanEndDate);
                return;
            }

            // A start before the last processing moment is refused. With no processing date, this
            // check is skipped.
            if (main.currentCompanyTrack.LastProcessingMovements != null && startDate < main.currentCompanyTrack.LastProcessingMovements)
            {
                JchartMessageBoxFactory.showWarning(LanguageResource.CalcLimitValidation.Replace("###", Convert.ToDateTime(main.currentCompanyTrack.LastProcessingMovements).ToString("dd-MM-yyyy HH:mm:ss")) + "\r\n" + LanguageResource.SelectLimitDateTomorrowOrLess);
                return;
            }

            // When the contingent has a cache max date, an end date after it is refused.
            DateTime? maxDateToCache = new ContingentsIntegrationDb().GetCacheMaxDate(new Guid(Convert.ToString(lookUpEditContingent.EditValue)), this.main.currentCompanyTrack.Key);

            if (maxDateToCache.HasValue && this.dateEditContingentEndDate.DateTime > maxDateToCache)
            {
                JchartMessageBoxFactory.showWarning(LanguageResource.YouCannotInsertContingentsAbove + " " + $"{maxDateToCache:dd-MM-yyyy}");
                return;
            }
            
            // Under the new sync system, the contingent's integration code is checked. When the
            // call returns false, the id it reports is shown in an error and the save stops.
            if (global::track.application.Services.CronJobServices.IsNewSyncSystem(main.currentCompanyTrack.Key))
            {
                if (!global::track.DataAccessShared.Services.CompaniesService.ContingentIntegrationCodeIsInconsistentForAutomaticContingentConfiguration($"{lookUpEditContingent.EditValue}", out Guid? idContingentNotInContingentEmployees))
                {
                    string needConfigureContingentTables = LanguageResource.NotificationServicesWillBeDeactivated + "\r\n\r\n" + idContingentNotInContingentEmployees + "\r\n\r\n" + LanguageResource.MapServicesAndEmployeeContingentWithValidIds;

                    JchartMessageBoxFactory.showError(needConfigureContingentTables);
                    return;
                }
            }

            idContingent = lookUpEditContingent.EditValue.ToString();
            // Calc, period and days-or-hours are stored as lookup item indexes, which are -1 when
            // nothing is selected.
            calcValues = lookUpEditContingentCalc.ItemIndex;
            fixedValue = (double)spinEditContingentFixedValue.Value;
            period = lookUpEditContingentPeriod.ItemIndex;
            daysOrHours = lookUpEditContingentDaysOrHours.ItemIndex;

            cancel = false;

            // FindForm returns null when the control is not hosted, and then nothing is closed.
            this.FindForm()?.Close();

        }

        /// <summary>
        /// True only for a non-null contingent whose IsOfficialHoliday is false. Save treats a
        /// false result as a clash with an official holiday.
        /// </summary>
        private bool isValidOfficialHoliday(ContingentDto selectedContingent) => selectedContingent is not null
                       && !String.IsNullOrEmpty($"{selectedContingent.IsOfficialHoliday}") && !selectedContingent.IsOfficialHoliday;

        /// <summary>
        /// Sets cancel to true so that the caller ignores the fields, then closes the host form.
        /// </summary>
        private void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            cancel = true;
            this.FindForm()?.Close();
        }

        /// <summary>
        /// Any exception from disposing the components is swallowed, and the finally block still
        /// runs the base disposal. The container is disposed whatever the value of disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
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
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditContingent;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.DateEdit dateEditContingentStartDate;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.DateEdit dateEditContingentEndDate;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditContingentCalc;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditContingentPeriod;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditContingentDaysOrHours;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraEditors.SpinEdit spinEditContingentFixedValue;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
    }
}
