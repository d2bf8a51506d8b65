using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using track.domain.Entities;

namespace time.track
{
    /// <summary>The task report of the employees: the cost centres to tick, and the time each employee spent on the tasks of the ticked ones.</summary>
    public partial class AsyncServiceManager
    {
        /// <summary>
        /// The cost centres (not deleted) as the tree of the task reports: Id, ParentId, Type
        /// ("CostCenter": a cost centre may be ticked), Name, Number (code) and Check (unticked).
        /// </summary>
        public void FillCostCenters(TreeList tree)
        {
            var table = new DataTable();
            table.Columns.Add("Id", typeof(Guid));
            table.Columns.Add("ParentId", typeof(Guid));
            table.Columns.Add("Type", typeof(string));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Number", typeof(string));
            table.Columns.Add("Check", typeof(bool));
            foreach (var costCenter in Parametro.appLogic.Logic.CrudService.GetAll<CostCenterDto>().Where(c => c.DeletedAt == null).OrderBy(c => c.Code))
            {
                table.Rows.Add(costCenter.IdCostCenter, (object)costCenter.CostCenterParentId ?? DBNull.Value, "CostCenter", costCenter.Description ?? costCenter.Code, costCenter.Code, false);
            }
            tree.DataSource = table;
        }

        /// <summary>
        /// The time of each employee on each task of the cost centres (ids joined by commas), or on
        /// the listed tasks only when a task list is given, from the task movements that started
        /// between the dates (the stop day whole), into the report's table: number, auxiliary code,
        /// employee, cost centre, task, hours (hh:mm).
        /// </summary>
        public DataTable ReportEmployeeTask(DataTable result, GridView view, RepositoryItemTimeEdit timeEdit, DateTime start, DateTime stop, string costCenters, string taskManagements)
        {
            var logic = Parametro.appLogic.Logic;
            var centres = new HashSet<Guid>(costCenters.Split(',').Select(Guid.Parse));
            var tasks = string.IsNullOrEmpty(taskManagements) ? null : new HashSet<Guid>(taskManagements.Split(',').Select(Guid.Parse));
            var names = logic.CrudService.GetAll<CostCenterDto>().ToDictionary(c => c.IdCostCenter, c => c.Description ?? c.Code);
            var movements = logic.QueryCustom<EmployeeTaskRow>(@"SELECT e.number AS Number, e.name AS Employee, tm.codeAuxiliar AS CodeAuxiliar, tm.name AS Task,
                    tm.idCostCenter AS IdCostCenter, tm.idTaskManagement AS IdTaskManagement, m.startDate AS StartDate, m.endDate AS EndDate
                FROM TaskManagementEmployeesOrMachinesMovements m, Employees e, TaskManagement tm
                WHERE m.deletedAt IS NULL AND tm.deletedAt IS NULL AND m.idEmployees = e.idEmployees AND m.idTaskManagement = tm.idTaskManagement
                    AND m.startDate BETWEEN @Start AND @Stop", new { Start = start.Date, Stop = stop.Date.AddDays(1).AddSeconds(-1) })
                .Where(m => m.IdCostCenter.HasValue && centres.Contains(m.IdCostCenter.Value) && (tasks == null || tasks.Contains(m.IdTaskManagement)));
            foreach (var group in movements.GroupBy(m => new { m.Number, m.Employee, m.CodeAuxiliar, m.IdCostCenter, m.Task }).OrderBy(g => g.Key.Number).ThenBy(g => g.Key.Task))
            {
                int minutes = (int)group.Where(m => m.EndDate.HasValue).Sum(m => (m.EndDate.Value - m.StartDate).TotalMinutes);
                names.TryGetValue(group.Key.IdCostCenter.Value, out string centre);
                result.Rows.Add(group.Key.Number.ToString(), group.Key.CodeAuxiliar, group.Key.Employee, centre, group.Key.Task, (minutes / 60).ToString("00") + ":" + (minutes % 60).ToString("00"));
            }
            return result;
        }

        private class EmployeeTaskRow
        {
            public int Number { get; set; }
            public string Employee { get; set; }
            public string CodeAuxiliar { get; set; }
            public string Task { get; set; }
            public Guid? IdCostCenter { get; set; }
            public Guid IdTaskManagement { get; set; }
            public DateTime StartDate { get; set; }
            public DateTime? EndDate { get; set; }
        }
    }

    /// <summary>The texts of the report screens by key (the program's resources; the key itself when it has none).</summary>
    public class AppResources
    {
        public string GetResource(string key) => Resources.ResourceManager.GetString(key) ?? key;
    }

    /// <summary>A warning of a report screen: its text and, below, the option asked about (none when empty), with an OK button.</summary>
    public class FormAlertMessage : XtraForm
    {
        private readonly LabelControl labelInformation = new LabelControl { Dock = DockStyle.Top, AutoSize = false, Height = 60 };
        private readonly LabelControl labelQueryOption = new LabelControl { Dock = DockStyle.Top };

        public FormAlertMessage()
        {
            var ok = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(labelQueryOption);
            Controls.Add(labelInformation);
            Controls.Add(ok);
            AcceptButton = ok;
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(400, 160);
        }

        public string LabelInformation { get => labelInformation.Text; set => labelInformation.Text = value; }

        public string LabelQueryOption { get => labelQueryOption.Text; set => labelQueryOption.Text = value; }
    }

    public partial class FormMain
    {
        public AppResources AppResources { get; } = new AppResources();

        public ReportTaskEmployee OpenReportTaskEmployee()
        {
            var screen = new ReportTaskEmployee();
            screen.setFormMainReference(this);
            screen.InitializeLanguageResource();
            OpenForm(screen, Resources.ResourceManager.GetString("ReportTaskEmployee"), false);
            return screen;
        }
    }
}
