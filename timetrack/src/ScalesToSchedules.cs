/*
 * Lets the user pick a scale service and a period, then shows that service's scale cycle for each
 * of its employees. InitializeLanguageResource loads into the lookup the scale services that have
 * an IdService and sets a default period. Changing the lookup rebuilds the employees table from
 * EmployeeService. The refresh button then binds that table to the employee grid and builds
 * employeeSchedulesbyDays, one row per employee with a DiaN schedule-id column per cycle day, for
 * the day grid. setFormMainReference must run before InitializeLanguageResource, and a service
 * must be selected before refresh or before either date is validated.
 */
using DataLayer.AppDataSetTableAdapters;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using track.application.Services;
using track.domain.Entities;
using track.infrastructure.reporting.Models;
using track.infrastructure.reporting.Services;
using track.infrastructure.reporting;
using DevExpress.XtraEditors;
using track.domain.Services;

namespace time.track
{
    [ToolboxItem(false)]
    public class ScalesToSchedules : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Host form that supplies ScalesServiceOper and addComboBox; it stays null until
        /// setFormMainReference is called.
        /// </summary>
        private FormMain main;
        /// <summary>
        /// Built by lookUpEditScalesServices_EditValueChanged with string columns Id, Number, Name
        /// and Initials; it is null until a service is first selected, and InitializeScheduleGrid
        /// uses it without a check.
        /// </summary>
        private DataTable employees;
        /// <summary>
        /// Rebuilt on every refresh as an EmpId Guid column followed by DiaN string columns, with N
        /// running from 1 to the selected scale's MaximumCycleDay.
        /// </summary>
        private DataTable employeeSchedulesbyDays;
        /// <summary>
        /// Filled once in InitializeLanguageResource; every lookup matches its IdService against
        /// the lookup's EditValue string and takes the first hit.
        /// </summary>
        List<ScaleServiceDto> ScalesServices;//List for valid scales with idService

        DataTable shedulesRows;
        DataTable shedulesRowsSpecial;
        DataTable dtSimpleSchedules;

        AutoHeightHelper helper;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraGrid.GridControl gridControlData;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRefresh;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnIdEmployee;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnScheduleAbbrev;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSchedule;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDay2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDay1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday10;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday11;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday12;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday13;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday14;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday15;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday16;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday17;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday18;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday19;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday20;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday21;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday22;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday23;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday24;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday25;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday26;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday27;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday28;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday29;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday30;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnday31;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditScalesServices;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraEditors.DateEdit dateEditStartPeriod;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraEditors.DateEdit dateEditStopPeriod;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.GroupControl groupControlEmployees;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraGrid.GridControl gridControlEmployees;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewEmployees;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEmpIdEmployee;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEmpInitials;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEmpName;
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraEditors.TextEdit textEditBackImg;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraEditors.SimpleButton simpleButtonGenerateReportSpecial;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.SimpleButton simpleButtonLocateBackImg;
        private DevExpress.XtraEditors.SimpleButton simpleButtonBackChanges;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

        public ScalesToSchedules()
        {
            InitializeComponent();
        }
        public void setFormMainReference(FormMain fm)
        {
            main = fm;
        }

        /// <summary>
        /// Must run after setFormMainReference because it reads main; it binds the lookup to
        /// ScalesServices, sets the default period from today and wires the stop-date validation
        /// and header drawing.
        /// </summary>
        public void InitializeLanguageResource()
        {
            this.groupControlEmployees.Text = ResourceLoader.GetString2("Employees");

            Payload<List<ScaleServiceDto>> payload = main.ScalesServiceOper.GetScaleServices();

            ScalesServices = payload.Entity.Where(x=> x.IdService != null).ToList();//This is a list of valid scales with Idservices           
            main.addComboBox(ref lookUpEditScalesServices, ScalesServices, 0,true);
            

            helper = new AutoHeightHelper(0,toolTipController1);

            helper.InitializeTooltip();


            dateEditStartPeriod.EditValue = DateTime.Now.Date;

            // The stop date becomes the last day of the current month, or one month-length ahead
            // if today already is that day: on 10 June numdays is 30 and dias is 20, giving 30
            // June; on 30 June dias is 30, giving 30 July.
            int numdays = DateTime.DaysInMonth(DateTime.Now.Date.Year, DateTime.Now.Date.Month);

            int dias;

            if (numdays - DateTime.Now.Date.Day == 0)
            {
                dias = numdays;
            }

            else
            {
                dias = numdays - DateTime.Now.Date.Day;
            }

            dateEditStopPeriod.EditValue = DateTime.Now.Date.AddDays(dias);

            // Hooked here rather than in InitializeComponent, so each further call of this method
            // attaches the handler again; the EventArgs parameter is accepted by
            // CancelEventHandler through delegate contravariance.
            dateEditStopPeriod.Validating += new System.ComponentModel.CancelEventHandler(dateEditStopPeriod_Validating);

            gridView1.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.gridView1_CustomDrawColumnHeader);
        }

        /// <summary>
        /// Refresh path: rebinds the employee grid to employees and rebuilds
        /// employeeSchedulesbyDays for the day grid; it throws if no service is selected, because
        /// employees is then null and the lookup value cannot be matched.
        /// </summary>
        private void InitializeScheduleGrid()
        {
            // startDay and stopDay are dropped if present so they are not among the columns built
            // from the bound table.
            if (employees.Columns.Contains("startDay"))
                employees.Columns.Remove("startDay");
            if (employees.Columns.Contains("stopDay"))
                employees.Columns.Remove("stopDay");


            int numdays;



            // Both grids are unbound and the employee view's columns are cleared, so a repeated
            // refresh starts again from the three designer employee columns.
            gridControlEmployees.DataSource = null;
            gridControlData.DataSource = null;
            gridViewEmployees.Columns.Clear();

           gridControlEmployees.DataSource = employees;//Para os nome dos empreagdos

            gridViewEmployees.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            gridColumnEmpIdEmployee,gridColumnEmpName,gridColumnEmpInitials});

            gridViewEmployees.PopulateColumns();

            DateTime feditstartperiod = (DateTime)dateEditStartPeriod.EditValue;
            DateTime feditstopperiod = (DateTime)dateEditStopPeriod.EditValue;

            // Same check as EndPeriodHour: the stop date is reset to today, but the build carries
            // on; TimeSpan.Days truncates toward zero, so a stop less than a day before the start
            // passes.
            if ((feditstopperiod).Subtract(feditstartperiod).Days < 0)
            {
                XtraMessageBox.Show(ResourceLoader.GetString2("LabelNmberDays"));
                dateEditStopPeriod.EditValue = DateTime.Now.Date;
            }

            
            // The service is matched by its IdService string, and the cycle length comes only from
            // its first UserScales entry.
            var selectedScaleService = ScalesServices.Where(x => x.IdService == lookUpEditScalesServices.EditValue.ToString()).FirstOrDefault();
            numdays = Convert.ToInt32(selectedScaleService.UserScales[0].MaximumCycleDay);//getting the number of days of scale cycle

            employeeSchedulesbyDays = new DataTable("EmployeeSchedulesbyDaysTable");

            employeeSchedulesbyDays.Columns.Add("EmpId", typeof(Guid));

            // The names Dia1 to DiaN match the FieldNames of the designer day columns in
            // gridView1, which go up to Dia31.
            for (int i = 1; i <= numdays; i++)
            {
                DataColumn dc = new DataColumn("Dia" + i, typeof(string));
                employeeSchedulesbyDays.Columns.Add(dc);
            }

            // Popular a tabela employeeSchedulesbyDays
            foreach (DataRow employeeRow in employees.Rows)
            {
                // Every employee gets the same cycle from the first user scale; ScaleDetails is
                // read at indexes 1 through numdays, so index 0 is not read and the list needs
                // numdays + 1 entries (for a 7-day cycle, entries 1 to 7).
                var scaleDetail = selectedScaleService.UserScales[0].ScaleDetails;
                DataRow newRow = employeeSchedulesbyDays.NewRow();
                // Id was stored as a string in employees and is parsed back to a Guid here; an Id
                // that is not a Guid throws FormatException.
                newRow["EmpId"] = new Guid(employeeRow["Id"].ToString());
                for (int dia = 1; dia <= numdays; dia++)
                {
                    string idschedule = scaleDetail[dia].IdSchedule.ToString();
                    newRow["Dia" + dia] = idschedule;
                }



                employeeSchedulesbyDays.Rows.Add(newRow);
            }

            gridControlData.DataSource = employeeSchedulesbyDays;

            
        }

        /// <summary>
        /// Runs when the stop editor validates, passing both editors' current dates to
        /// EndPeriodHour.
        /// </summary>
        private void dateEditStopPeriod_Validating(object sender, EventArgs e)
        {
            EndPeriodHour(dateEditStartPeriod.DateTime, dateEditStopPeriod.DateTime);

        }
        /// <summary>
        /// When the stop date lies one whole day or more before the start, this shows a message and
        /// resets the stop date to today; the validation itself is never cancelled.
        /// </summary>
        private void EndPeriodHour(DateTime finico, DateTime ffim)
        {
            if ((ffim).Subtract(finico).Days < 0)
            {
                XtraMessageBox.Show(ResourceLoader.GetString2("EndWeekSchErrorMessageText"));
                dateEditStopPeriod.EditValue = DateTime.Now.Date;
            }
        }

        /// <summary>
        /// Recomputes the stop date from the cycle: it counts days forward from the start until the
        /// weekday equals the first scale's InitialCycleDay, then sets stop = start + cycle length
        /// - that count; for example a Wednesday start, a Monday InitialCycleDay and a 28-day cycle
        /// give a count of 5 and a stop 23 days after the start.
        /// </summary>
        private void dateEditStartPeriod_Validating(object sender, EventArgs e)
        {
            DateTime fimdoPeriodo;
            int numdays;
            int index = 0;

            var selectedScaleService = ScalesServices.Where(x => x.IdService == lookUpEditScalesServices.EditValue.ToString()).FirstOrDefault();
            numdays = Convert.ToInt32(selectedScaleService.UserScales[0].MaximumCycleDay);//getting the number of days of scale cycle asumming here that all scales in scaleservice have same cyle days
            
            DateTime haux = dateEditStartPeriod.DateTime.Date;

            // The count is 0 when the start already falls on InitialCycleDay and at most 6
            // otherwise.
            while (haux.DayOfWeek != selectedScaleService.UserScales[0].InitialCycleDay)//getting the offset day
            {
                haux = haux.AddDays(1);
                index++;
            }

            // Adds to DateTime rather than Date, so any time of day on the start is carried into
            // the stop.
            fimdoPeriodo = dateEditStartPeriod.DateTime.AddDays(numdays - index);

            dateEditStopPeriod.EditValue = fimdoPeriodo;

        }

        /// <summary>
        /// Returns midnight of the latest startOfWeek on or before dt; adding 7 keeps the modulo
        /// non-negative, so a Sunday (0) with a Monday (1) start gives (7 - 1) % 7 = 6 days back,
        /// and a Wednesday gives 2.
        /// </summary>
        public DateTime StartOfWeek(DateTime dt, DayOfWeek startOfWeek)
        {
            int diff = (7 + (dt.DayOfWeek - startOfWeek)) % 7;
            return dt.AddDays(-1 * diff).Date;
        }

        private void simpleButtonRefresh_Click(object sender, EventArgs e)
        {
            InitializeScheduleGrid();
        }

        /// <summary>
        /// Draws every gridView1 header itself and always sets Handled, so a header whose FieldName
        /// lacks Dia gets only its background and no caption.
        /// </summary>
        private void gridView1_CustomDrawColumnHeader(object sender, DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs e)
        {
            if (e.Column == null)
                return;

            // Ensure the column header is custom-drawn
            {
                var colname = e.Column.FieldName;

                // Draw the background before the header text
                e.Appearance.DrawBackground(e.Cache, e.Bounds);

                // Get the day number after "Dia"

                if (colname.Contains("Dia") && gridView1.Columns.Contains(e.Column))
                {
                    // Cuts everything up to and including Dia, so Dia12 leaves 12; text after Dia
                    // that is not a number makes Convert throw.
                    colname = colname.Substring(colname.IndexOf("Dia") + 3);
                    var unit = Convert.ToInt32(colname);
                    // Column DiaN shows the StartDate of CD.Current plus N - 1 days, so Dia1 shows
                    // that date itself; the ddd day name follows the current culture.
                    var text = (CD.Current.StartDate.AddDays(unit - 1)).ToString("dd/MM (ddd)");

                    // Create a StringFormat for the header text alignment
                    StringFormat stringFormat = new StringFormat();
                    stringFormat.Alignment = StringAlignment.Near; // Align text to the left
                    stringFormat.LineAlignment = StringAlignment.Center; // Center text vertically

                    // Define the rectangle area for the header text
                    RectangleF rect = new RectangleF(e.Bounds.Left + 5, e.Bounds.Top + 5, e.Bounds.Width - 10, e.Bounds.Height - 10);

                    // Draw the header text with vertical alignment
                    e.Graphics.DrawString(text, e.Appearance.GetFont(), Brushes.Black, rect, stringFormat);
                }

                // Prevent the default drawing
                e.Handled = true;


            }
        }


        #region Aplicação de carga horaria
        /// <summary>
        /// Runs on every lookup change and replaces employees with the selected service's
        /// employees, all values stored as strings; the employee grid is not rebound here and shows
        /// the new table only after refresh runs InitializeScheduleGrid.
        /// </summary>
        private void lookUpEditScalesServices_EditValueChanged(object sender, EventArgs e)
        {
            EmployeeService employeeService = new EmployeeService();
            Payload<List<Employee>> payload = employeeService.FindByScaleService(lookUpEditScalesServices.EditValue.ToString());

            List<Employee> empList = payload.Entity;

            employees = new DataTable("EmpTable");
            employees.Columns.Add("Id");
            employees.Columns.Add("Number");
            employees.Columns.Add("Name");
            employees.Columns.Add("Initials");

            empList.ForEach(delegate (Employee emp)
            {
                DataRow newRow = employees.NewRow();
                newRow["Id"] = emp.Id.ToString();
                newRow["Number"] = emp.Number;
                newRow["Name"] = emp.Name;
                newRow["Initials"] = emp.Initials;
                employees.Rows.Add(newRow);
            }); 
        }

        private void gridView1_ColumnFilterChanged(object sender, EventArgs e)
        {

        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the day grid has fixed columns bound to EmpId and Dia1 through Dia31,
        /// and the start date's Validating, the lookup change and the refresh click are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.gridControlData = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleButtonRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.gridColumnIdEmployee = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnScheduleAbbrev = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSchedule = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTimeEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.gridColumnDay1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDay2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday9 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday10 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday11 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday12 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday13 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday14 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday15 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday16 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday17 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday18 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday19 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday20 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday21 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday22 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday23 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday24 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday25 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday26 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday27 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday28 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday29 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday30 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnday31 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lookUpEditScalesServices = new DevExpress.XtraEditors.LookUpEdit();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.dateEditStartPeriod = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dateEditStopPeriod = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.groupControlEmployees = new DevExpress.XtraEditors.GroupControl();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.gridControlEmployees = new DevExpress.XtraGrid.GridControl();
            this.gridViewEmployees = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.gridColumnEmpIdEmployee = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnEmpInitials = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnEmpName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.textEditBackImg = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleButtonGenerateReportSpecial = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleButtonLocateBackImg = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonBackChanges = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.groupControl1.SuspendLayout();
            this.layoutControl1.SuspendLayout();
            this.groupControlEmployees.SuspendLayout();
            this.panelControl1.SuspendLayout();
            this.layoutControl2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.layoutControl1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Name = "groupControl1";
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.gridControlData);
            this.layoutControl1.Controls.Add(this.simpleButtonRefresh);
            this.layoutControl1.Controls.Add(this.lookUpEditScalesServices);
            this.layoutControl1.Controls.Add(this.dateEditStartPeriod);
            this.layoutControl1.Controls.Add(this.dateEditStopPeriod);
            this.layoutControl1.Controls.Add(this.groupControlEmployees);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup4,
            this.layoutControlGroup5});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem8,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.emptySpaceItem6});
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            // 
            // layoutControlGroup5
            // 
            this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.layoutControlItem1});
            this.layoutControlGroup5.Name = "layoutControlGroup5";
            // 
            // gridControlData
            // 
            this.gridControlData.MainView = this.gridView1;
            this.gridControlData.Name = "gridControlData";
            this.gridControlData.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTimeEdit1});
            this.gridControlData.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnIdEmployee,
            this.gridColumnScheduleAbbrev,
            this.gridColumnSchedule,
            this.gridColumnDay1,
            this.gridColumnDay2,
            this.gridColumnday3,
            this.gridColumnday4,
            this.gridColumnday5,
            this.gridColumnday6,
            this.gridColumnday7,
            this.gridColumnday8,
            this.gridColumnday9,
            this.gridColumnday10,
            this.gridColumnday11,
            this.gridColumnday12,
            this.gridColumnday13,
            this.gridColumnday14,
            this.gridColumnday15,
            this.gridColumnday16,
            this.gridColumnday17,
            this.gridColumnday18,
            this.gridColumnday19,
            this.gridColumnday20,
            this.gridColumnday21,
            this.gridColumnday22,
            this.gridColumnday23,
            this.gridColumnday24,
            this.gridColumnday25,
            this.gridColumnday26,
            this.gridColumnday27,
            this.gridColumnday28,
            this.gridColumnday29,
            this.gridColumnday30,
            this.gridColumnday31});
            this.gridView1.GridControl = this.gridControlData;
            this.gridView1.Name = "gridView1";
            this.gridView1.ColumnFilterChanged += new System.EventHandler(this.gridView1_ColumnFilterChanged);
            // 
            // gridColumnIdEmployee
            // 
            this.gridColumnIdEmployee.FieldName = "EmpId";
            this.gridColumnIdEmployee.Name = "gridColumnIdEmployee";
            // 
            // gridColumnScheduleAbbrev
            // 
            this.gridColumnScheduleAbbrev.Name = "gridColumnScheduleAbbrev";
            // 
            // gridColumnSchedule
            // 
            this.gridColumnSchedule.Name = "gridColumnSchedule";
            // 
            // day columns
            // 
            this.gridColumnDay1.FieldName = "Dia1";
            this.gridColumnDay1.Name = "gridColumnDay1";
            this.gridColumnDay1.Visible = true;
            this.gridColumnDay2.FieldName = "Dia2";
            this.gridColumnDay2.Name = "gridColumnDay2";
            this.gridColumnDay2.Visible = true;
            this.gridColumnday3.FieldName = "Dia3";
            this.gridColumnday3.Name = "gridColumnday3";
            this.gridColumnday3.Visible = true;
            this.gridColumnday4.FieldName = "Dia4";
            this.gridColumnday4.Name = "gridColumnday4";
            this.gridColumnday4.Visible = true;
            this.gridColumnday5.FieldName = "Dia5";
            this.gridColumnday5.Name = "gridColumnday5";
            this.gridColumnday5.Visible = true;
            this.gridColumnday6.FieldName = "Dia6";
            this.gridColumnday6.Name = "gridColumnday6";
            this.gridColumnday6.Visible = true;
            this.gridColumnday7.FieldName = "Dia7";
            this.gridColumnday7.Name = "gridColumnday7";
            this.gridColumnday7.Visible = true;
            this.gridColumnday8.FieldName = "Dia8";
            this.gridColumnday8.Name = "gridColumnday8";
            this.gridColumnday8.Visible = true;
            this.gridColumnday9.FieldName = "Dia9";
            this.gridColumnday9.Name = "gridColumnday9";
            this.gridColumnday9.Visible = true;
            this.gridColumnday10.FieldName = "Dia10";
            this.gridColumnday10.Name = "gridColumnday10";
            this.gridColumnday10.Visible = true;
            this.gridColumnday11.FieldName = "Dia11";
            this.gridColumnday11.Name = "gridColumnday11";
            this.gridColumnday11.Visible = true;
            this.gridColumnday12.FieldName = "Dia12";
            this.gridColumnday12.Name = "gridColumnday12";
            this.gridColumnday12.Visible = true;
            this.gridColumnday13.FieldName = "Dia13";
            this.gridColumnday13.Name = "gridColumnday13";
            this.gridColumnday13.Visible = true;
            this.gridColumnday14.FieldName = "Dia14";
            this.gridColumnday14.Name = "gridColumnday14";
            this.gridColumnday14.Visible = true;
            this.gridColumnday15.FieldName = "Dia15";
            this.gridColumnday15.Name = "gridColumnday15";
            this.gridColumnday15.Visible = true;
            this.gridColumnday16.FieldName = "Dia16";
            this.gridColumnday16.Name = "gridColumnday16";
            this.gridColumnday16.Visible = true;
            this.gridColumnday17.FieldName = "Dia17";
            this.gridColumnday17.Name = "gridColumnday17";
            this.gridColumnday17.Visible = true;
            this.gridColumnday18.FieldName = "Dia18";
            this.gridColumnday18.Name = "gridColumnday18";
            this.gridColumnday18.Visible = true;
            this.gridColumnday19.FieldName = "Dia19";
            this.gridColumnday19.Name = "gridColumnday19";
            this.gridColumnday19.Visible = true;
            this.gridColumnday20.FieldName = "Dia20";
            this.gridColumnday20.Name = "gridColumnday20";
            this.gridColumnday20.Visible = true;
            this.gridColumnday21.FieldName = "Dia21";
            this.gridColumnday21.Name = "gridColumnday21";
            this.gridColumnday21.Visible = true;
            this.gridColumnday22.FieldName = "Dia22";
            this.gridColumnday22.Name = "gridColumnday22";
            this.gridColumnday22.Visible = true;
            this.gridColumnday23.FieldName = "Dia23";
            this.gridColumnday23.Name = "gridColumnday23";
            this.gridColumnday23.Visible = true;
            this.gridColumnday24.FieldName = "Dia24";
            this.gridColumnday24.Name = "gridColumnday24";
            this.gridColumnday24.Visible = true;
            this.gridColumnday25.FieldName = "Dia25";
            this.gridColumnday25.Name = "gridColumnday25";
            this.gridColumnday25.Visible = true;
            this.gridColumnday26.FieldName = "Dia26";
            this.gridColumnday26.Name = "gridColumnday26";
            this.gridColumnday26.Visible = true;
            this.gridColumnday27.FieldName = "Dia27";
            this.gridColumnday27.Name = "gridColumnday27";
            this.gridColumnday27.Visible = true;
            this.gridColumnday28.FieldName = "Dia28";
            this.gridColumnday28.Name = "gridColumnday28";
            this.gridColumnday28.Visible = true;
            this.gridColumnday29.FieldName = "Dia29";
            this.gridColumnday29.Name = "gridColumnday29";
            this.gridColumnday29.Visible = true;
            this.gridColumnday30.FieldName = "Dia30";
            this.gridColumnday30.Name = "gridColumnday30";
            this.gridColumnday30.Visible = true;
            this.gridColumnday31.FieldName = "Dia31";
            this.gridColumnday31.Name = "gridColumnday31";
            this.gridColumnday31.Visible = true;
            // 
            // repositoryItemTimeEdit1
            // 
            this.repositoryItemTimeEdit1.Name = "repositoryItemTimeEdit1";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gridControlData;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.TextVisible = false;
            // 
            // simpleButtonRefresh
            // 
            this.simpleButtonRefresh.Name = "simpleButtonRefresh";
            this.simpleButtonRefresh.Click += new System.EventHandler(this.simpleButtonRefresh_Click);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.simpleButtonRefresh;
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.TextVisible = false;
            // 
            // lookUpEditScalesServices
            // 
            this.lookUpEditScalesServices.Name = "lookUpEditScalesServices";
            this.lookUpEditScalesServices.EditValueChanged += new System.EventHandler(this.lookUpEditScalesServices_EditValueChanged);
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.lookUpEditScalesServices;
            this.layoutControlItem8.Name = "layoutControlItem8";
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            // 
            // dateEditStartPeriod
            // 
            this.dateEditStartPeriod.Name = "dateEditStartPeriod";
            this.dateEditStartPeriod.Validating += new System.ComponentModel.CancelEventHandler(this.dateEditStartPeriod_Validating);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.dateEditStartPeriod;
            this.layoutControlItem5.Name = "layoutControlItem5";
            // 
            // dateEditStopPeriod
            // 
            this.dateEditStopPeriod.Name = "dateEditStopPeriod";
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.dateEditStopPeriod;
            this.layoutControlItem6.Name = "layoutControlItem6";
            // 
            // toolTipController1
            // 
            this.toolTipController1.AllowHtmlText = true;
            // 
            // groupControlEmployees
            // 
            this.groupControlEmployees.Controls.Add(this.gridControlEmployees);
            this.groupControlEmployees.Name = "groupControlEmployees";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.groupControlEmployees;
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.TextVisible = false;
            // 
            // gridControlEmployees
            // 
            this.gridControlEmployees.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlEmployees.MainView = this.gridViewEmployees;
            this.gridControlEmployees.Name = "gridControlEmployees";
            this.gridControlEmployees.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewEmployees});
            // 
            // gridViewEmployees
            // 
            this.gridViewEmployees.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnEmpIdEmployee,
            this.gridColumnEmpName,
            this.gridColumnEmpInitials});
            this.gridViewEmployees.GridControl = this.gridControlEmployees;
            this.gridViewEmployees.Name = "gridViewEmployees";
            // 
            // gridColumnEmpIdEmployee
            // 
            this.gridColumnEmpIdEmployee.FieldName = "Id";
            this.gridColumnEmpIdEmployee.Name = "gridColumnEmpIdEmployee";
            // 
            // gridColumnEmpName
            // 
            this.gridColumnEmpName.FieldName = "Name";
            this.gridColumnEmpName.Name = "gridColumnEmpName";
            this.gridColumnEmpName.Visible = true;
            // 
            // gridColumnEmpInitials
            // 
            this.gridColumnEmpInitials.FieldName = "Initials";
            this.gridColumnEmpInitials.Name = "gridColumnEmpInitials";
            this.gridColumnEmpInitials.Visible = true;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.layoutControl2);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Name = "panelControl1";
            // 
            // layoutControl2
            // 
            this.layoutControl2.Controls.Add(this.textEditBackImg);
            this.layoutControl2.Controls.Add(this.simpleButtonLocateBackImg);
            this.layoutControl2.Controls.Add(this.simpleButtonBackChanges);
            this.layoutControl2.Controls.Add(this.simpleButtonGenerateReportSpecial);
            this.layoutControl2.Controls.Add(this.simpleButtonCancel);
            this.layoutControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl2.Name = "layoutControl2";
            this.layoutControl2.Root = this.layoutControlGroup3;
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup3.GroupBordersVisible = false;
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem12,
            this.layoutControlItem4,
            this.layoutControlItem10,
            this.emptySpaceItem1,
            this.emptySpaceItem3,
            this.layoutControlItem13,
            this.layoutControlItem2});
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            // 
            // textEditBackImg
            // 
            this.textEditBackImg.Name = "textEditBackImg";
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.textEditBackImg;
            this.layoutControlItem12.Name = "layoutControlItem12";
            // 
            // simpleButtonLocateBackImg
            // 
            this.simpleButtonLocateBackImg.Name = "simpleButtonLocateBackImg";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.simpleButtonLocateBackImg;
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.TextVisible = false;
            // 
            // simpleButtonBackChanges
            // 
            this.simpleButtonBackChanges.Name = "simpleButtonBackChanges";
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.simpleButtonBackChanges;
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            // 
            // simpleButtonGenerateReportSpecial
            // 
            this.simpleButtonGenerateReportSpecial.Name = "simpleButtonGenerateReportSpecial";
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.simpleButtonGenerateReportSpecial;
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.TextVisible = false;
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.simpleButtonCancel;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.TextVisible = false;
            // 
            // ScalesToSchedules
            // 
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.panelControl1);
            this.Name = "ScalesToSchedules";
            this.Size = new System.Drawing.Size(1000, 600);
            this.layoutControl2.ResumeLayout(false);
            this.panelControl1.ResumeLayout(false);
            this.groupControlEmployees.ResumeLayout(false);
            this.layoutControl1.ResumeLayout(false);
            this.groupControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
