/*
 * Serves the school schedule detail form and its list screen. ShowSchoolSchedules shows the
 * schedules from the facade in a read-only grid. Its New button and a double-click on a row both
 * go through OpenDetails, which loads the cost centres into the details first, then either clears
 * the form or loads the chosen id, and opens it through main. setFormMainReference must run before
 * loading or opening, since both use main.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;

namespace time.track.Construction
{
    /// <summary>The school schedule's details, own members: a new schedule, the cost centres, the checks before a save.</summary>
    public partial class SchoolSchedulesDetails
    {
        private Facade GetFacade() => main.getFacade();

        private static string GetTranslation(object tag)
        {
            string key = tag as string;
            return key == null ? null : global::time.track.Resources.ResourceManager.GetString(key) ?? key;
        }

        /// <summary>The cost centres a schedule can belong to (value: the id as text).</summary>
        public void LoadCostCenters()
        {
            // Ids are turned into text, so the lookup's edit value is a string.
            lookUpEditCostCenter.Properties.DataSource = GetFacade().GetCostCenters()
                .Select(c => new { Id = c.IdCostCenter.ToString(), c.Name }).ToList();
        }

        /// <summary>Empty fields for a new schedule; the name can be typed.</summary>
        public void NewSchoolSchedule()
        {
            // Cleared so the form no longer refers to the schedule shown before.
            _idSchoolSchedules = null;
            foreach (TextEdit edit in new[] { textEditName, textEditCourse, textEditMatter, textEditAcademicGroup, textEditNumber, textEditNumberCourse, textEditModel, textEditSection })
            {
                edit.Text = string.Empty;
            }
            timeEditStartHour.EditValue = null;
            timeEditEndHour.EditValue = null;
            lookUpEditCostCenter.EditValue = null;
            // Both items are enabled so the name can be typed for a new schedule.
            layoutControlItemName.Enabled = true;
            layoutControlItem1.Enabled = true;
            dxErrorProvider1.ClearErrors();
        }

        private int GetDataFromForm()
        {
            return 1;
        }

        /// <summary>True (the fields marked) when the name or the cost centre is missing, or the number is not a number.</summary>
        private bool CheckRequiredMethod()
        {
            // Every check runs before any message, so all faulty fields are marked at once and
            // HasErrors decides the result.
            dxErrorProvider1.ClearErrors();
            if (string.IsNullOrWhiteSpace(textEditName.Text))
            {
                dxErrorProvider1.SetError(textEditName, Messages.FIELD_REQUIRED, ErrorType.Critical);
            }
            if (lookUpEditCostCenter.EditValue == null)
            {
                dxErrorProvider1.SetError(lookUpEditCostCenter, Messages.FIELD_REQUIRED, ErrorType.Critical);
            }
            // An empty number passes. Text like "12a" fails int.TryParse and is marked.
            if (textEditNumber.Text.Length > 0 && !int.TryParse(textEditNumber.Text, out _))
            {
                dxErrorProvider1.SetError(textEditNumber, Messages.FIELD_REQUIRED, ErrorType.Critical);
            }
            if (dxErrorProvider1.HasErrors)
            {
                XtraMessageBox.Show(Messages.FIELD_REQUIRED, Messages.TEXT_INFORMATION, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// The school schedules list the details return to: the stored schedules, New and (double-click) Edit
    /// open the details.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class ShowSchoolSchedules : XtraUserControl
    {
        private FormMain main;
        private readonly DevExpress.XtraGrid.GridControl gridControlSearch = new DevExpress.XtraGrid.GridControl { Name = "gridControlSearch", Dock = DockStyle.Fill };
        private readonly DevExpress.XtraGrid.Views.Grid.GridView gridViewSearch = new DevExpress.XtraGrid.Views.Grid.GridView { Name = "gridViewSearch" };
        private readonly SimpleButton simpleButtonNew = new SimpleButton { Name = "simpleButtonNew", Dock = DockStyle.Bottom };

        public ShowSchoolSchedules()
        {
            gridControlSearch.MainView = gridViewSearch;
            gridViewSearch.OptionsBehavior.Editable = false;
            foreach (var field in new[] { "Name", "Course", "Matter", "AcademicGroup", "Number", "CostCenterName", "Start", "End" })
            {
                gridViewSearch.Columns.Add(new DevExpress.XtraGrid.Columns.GridColumn { FieldName = field, Name = "gridColumn" + field, Caption = global::time.track.Resources.ResourceManager.GetString(field) ?? field, Visible = true });
            }
            simpleButtonNew.Text = global::time.track.Resources.ResourceManager.GetString("New") ?? "New";
            // A null id makes OpenDetails clear the form for a new schedule.
            simpleButtonNew.Click += (s, e) => OpenDetails(null);
            gridViewSearch.DoubleClick += (s, e) =>
            {
                // Only a focused row bound to a SchoolScheduleRecord opens. A double-click with no
                // such row does nothing.
                var record = gridViewSearch.GetFocusedRow() as SchoolScheduleRecord;
                if (record != null)
                {
                    OpenDetails(record.Id);
                }
            };
            Controls.Add(gridControlSearch);
            Controls.Add(simpleButtonNew);
            Name = "ShowSchoolSchedules";
        }

        public void setFormMainReference(FormMain fm)
        {
            main = fm;
        }

        public DevExpress.XtraGrid.GridControl getgridControlSearch() => gridControlSearch;

        public void LoadSchoolSchedules()
        {
            // main must be set through setFormMainReference first.
            gridControlSearch.DataSource = main.getFacade().getSchoolSchedulesFacade().GetAll();
            gridViewSearch.RefreshData();
        }

        /// <summary>The details of a stored schedule (its id) or of a new one (null).</summary>
        public SchoolSchedulesDetails OpenDetails(string idSchoolSchedules)
        {
            SchoolSchedulesDetails details = main.getSchoolSchedulesDetails();
            // Cost centres load before the values, so the lookup has its list before a value is
            // set.
            details.LoadCostCenters();
            if (idSchoolSchedules == null)
            {
                details.NewSchoolSchedule();
            }
            else
            {
                details.AddDataToForm(idSchoolSchedules);
            }
            main.OpenForm(details, string.Empty, true);
            return details;
        }
    }
}
