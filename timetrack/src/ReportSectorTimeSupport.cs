using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using track.domain.Entities;

namespace time.track
{
    /// <summary>A user of the program, as the report screens list them.</summary>
    public class BoEmployee
    {
        public Guid IdUser { get; set; }
        public string Name { get; set; }
    }

    /// <summary>The users of the program (Users table, not deleted).</summary>
    public class UserManager
    {
        public List<BoEmployee> GetUsers()
        {
            return Parametro.appLogic.Logic.CrudService.GetAll<UserDto>().Where(u => u.DeletedAt == null)
                .Select(u => new BoEmployee { IdUser = u.IdUsers, Name = u.Username }).ToList();
        }
    }

    /// <summary>The queries and exports of the task-management report screens, over 013's task-management repository.</summary>
    public partial class AsyncServiceManager
    {
        /// <summary>The sectors, as the items of a checked combo (value the sector's id, text its name).</summary>
        public void FillSectors(CheckedComboBoxEdit combo)
        {
            combo.Properties.Items.Clear();
            foreach (var sector in Parametro.appLogic.Logic.QueryCustom<SectorRow>("SELECT idSectors AS IdSectors, name AS Name FROM Sectors WHERE deletedAt IS NULL ORDER BY number"))
            {
                combo.Properties.Items.Add(new CheckedListBoxItem(sector.IdSectors.ToString(), sector.Name, System.Windows.Forms.CheckState.Unchecked, true));
            }
        }

        /// <summary>
        /// The time of each task in the sectors (ids joined by commas) between the dates, the stop
        /// day whole, into the report's table: task, sector, total (hh:mm), cost, done, number of tasks.
        /// </summary>
        public DataTable GetReportSectorTime(DataTable result, GridView view, RepositoryItemTimeEdit timeEdit, DateTime start, DateTime stop, string sectors, bool justNotCompleted)
        {
            var rows = Parametro.appLogic.Logic.TaskManagementRepository.GetSectorTimeSummary(sectors, start.Date, stop.Date.AddDays(1).AddSeconds(-1), justNotCompleted);
            foreach (var row in rows)
            {
                result.Rows.Add(row.TaskCode, null, row.IdSectors.ToString(), row.Task, row.Sector,
                    (row.TotalMinutes / 60).ToString("00") + ":" + (row.TotalMinutes % 60).ToString("00"), row.Cost.ToString(), row.Done.ToString(), rows.Count(r => r.IdSectors == row.IdSectors).ToString());
            }
            return result;
        }

        /// <summary>The rows of a report grid to an Excel file the user names.</summary>
        public void ExportGridViewToExcel(GridView view)
        {
            if (view.GridControl.DataSource is DataTable table)
            {
                new ExportExcelFactory().Create(view.GridControl.Parent?.Name ?? "Report", table);
            }
        }

        private class SectorRow
        {
            public Guid IdSectors { get; set; }
            public string Name { get; set; }
        }
    }

    public partial class FormMain
    {
        public AsyncServiceManager AsyncServiceManager { get; } = new AsyncServiceManager();
        public UserManager UserManager { get; } = new UserManager();

        public ReportSectorTime OpenReportSectorTime()
        {
            var screen = new ReportSectorTime();
            screen.setFormMainReference(this);
            screen.InitializeLanguageResource();
            OpenForm(screen, Resources.ResourceManager.GetString("ReportSectorTime"), false);
            return screen;
        }
    }
}
