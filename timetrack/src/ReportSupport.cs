using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using track.domain.Entities;
using track.infrastructure.reporting.XtraReports;

namespace time.track
{
    /// <summary>The audit entries of a period, as a table: date, description (in the program's language), name (the user), app, IdReference (the user's id).</summary>
    public interface IAuditAppService
    {
        DataTable GetAll(DateTime start, DateTime end);
    }

    /// <summary>The system audit entries of a period, for a grid.</summary>
    public interface ISystemAuditAppService
    {
        DataTable GetSystemAudit(DateTime start, DateTime end);
    }

    /// <summary>The logins of the users by their id.</summary>
    public interface ICredentialBusinessService
    {
        Hashtable GetHashtable();
    }

    /// <summary>
    /// The audit services over the SystemAudit and Users tables (002's Logic): one class serves the
    /// three names the screens use.
    /// </summary>
    public class AuditAppService : IAuditAppService, ISystemAuditAppService, ICredentialBusinessService
    {
        private readonly global::track.composition.Logic logic;

        public AuditAppService(global::track.composition.Logic logic)
        {
            this.logic = logic;
        }

        public DataTable GetAll(DateTime start, DateTime end)
        {
            var users = logic.CrudService.GetAll<UserDto>().ToDictionary(u => u.IdUsers, u => u.Username);
            var table = new DataTable();
            table.Columns.Add("date", typeof(string));
            table.Columns.Add("description", typeof(string));
            table.Columns.Add("name", typeof(string));
            table.Columns.Add("app", typeof(string));
            table.Columns.Add("IdReference", typeof(Guid));
            string language = Parametro.appParameters?.Language ?? "PT";
            foreach (var audit in logic.CrudService.GetAll<SystemAuditDto>()
                .Where(a => a.DeletedAt == null && a.Date >= start.Date && a.Date < end.Date.AddDays(1))
                .OrderBy(a => a.Date))
            {
                string description = language.StartsWith("EN", StringComparison.OrdinalIgnoreCase) ? audit.DescriptionEN
                    : language.StartsWith("ES", StringComparison.OrdinalIgnoreCase) ? audit.DescriptionES
                    : language.StartsWith("FR", StringComparison.OrdinalIgnoreCase) ? audit.DescriptionFR
                    : audit.DescriptionPT;
                users.TryGetValue(audit.IdUsers, out string name);
                table.Rows.Add(audit.Date.ToString("yyyy-MM-dd HH:mm:ss"), description, name, audit.App, audit.IdUsers);
            }
            return table;
        }

        public DataTable GetSystemAudit(DateTime start, DateTime end) => GetAll(start, end);

        public Hashtable GetHashtable()
        {
            var logins = new Hashtable();
            foreach (var user in logic.CrudService.GetAll<UserDto>())
            {
                logins[user.IdUsers] = user.Username;
            }
            return logins;
        }
    }

    /// <summary>The services of the report screens by their interface, over the running program's Logic.</summary>
    public class AppServiceInject
    {
        public static AppServiceInject Default { get; } = new AppServiceInject();

        public T ExecuteService<T>() where T : class
        {
            return new AuditAppService(Parametro.appLogic.Logic) as T ?? new ScheduleAppService() as T;
        }
    }

    /// <summary>The audit report of the desktop: 005's system audit report over the program's Logic.</summary>
    public class ReportSystemReport : SystemAuditXtraReport
    {
        public ReportSystemReport() : base(Parametro.appLogic.Logic)
        {
            // The report prints the logged user: the Logic's details of the user the login let in.
            var logic = Parametro.appLogic.Logic;
            if (logic.EmployeeDetails?.User == null && Credentials.Current?.userId != null)
            {
                logic.LoadEmployeeDetails("TimeTrack", null, Guid.Parse(Credentials.Current.userId));
            }
        }
    }

    /// <summary>Called when a preview's print ends.</summary>
    public delegate void EndPrintForm();

    /// <summary>The wait shown while a report is built: it closes as soon as it has been shown.</summary>
    public class FormGenerateReportWait : XtraForm
    {
        public FormGenerateReportWait(FormMain main)
        {
            Text = Resources.ResourceManager.GetString("Wait") ?? "...";
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(240, 80);
            Shown += (s, e) => BeginInvoke(new Action(Close));
        }
    }

    /// <summary>
    /// The preview of a report screen: the report filled with the rows and the period, shown as its
    /// text, with an export to PDF (the other constructor is the exceptions screen's).
    /// </summary>
    public partial class ReportPreview
    {
        private readonly EndPrintForm endPrint;
        public readonly MemoEdit memoReport = new MemoEdit { Name = "memoReport", Dock = DockStyle.Fill };
        public readonly SimpleButton simpleButtonExport = new SimpleButton { Name = "simpleButtonExport", Dock = DockStyle.Bottom };
        public readonly SaveFileDialog saveFileDialog = new SaveFileDialog { Filter = "PDF|*.pdf" };

        public ReportPreview(ReportPrintTool tool, string title, DateTime? start, DateTime? end, DataTable data, EndPrintForm endPrint)
        {
            this.endPrint = endPrint;
            Report = tool.Report;
            Text = title;
            string period = start?.ToShortDateString() + " - " + end?.ToShortDateString();
            if (Report is SystemAuditXtraReport audit)
            {
                audit.addReportData(data, period, Parametro.appParameters?.BrandConfig ?? false);
            }
            else
            {
                Report.DataSource = data;
            }
            memoReport.Text = Regex.Replace(Regex.Replace(Report.ExportToHtmlString(), "</(tr|p|div|h\\d)>", Environment.NewLine), "<[^>]+>", " ");
            memoReport.ReadOnly = true;
            simpleButtonExport.Text = "PDF";
            simpleButtonExport.Click += (s, e) =>
            {
                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    Report.ExportToPdf(saveFileDialog.FileName);
                    this.endPrint?.Invoke();
                }
            };
            Controls.Add(memoReport);
            Controls.Add(simpleButtonExport);
            Size = new System.Drawing.Size(900, 650);
            StartPosition = FormStartPosition.CenterScreen;
        }
    }

    public partial class FormMain
    {
        /// <summary>The texts of the report screens.</summary>
        public ResourceManager resourcemanagerin => Resources.ResourceManager;

        public ReportSystemAudit OpenReportSystemAudit()
        {
            var screen = new ReportSystemAudit();
            screen.setFormMainReference(this);
            screen.InitializeLanguageResource();
            screen.Tag = Resources.ResourceManager.GetString("ReportSystemAudit") ?? "ReportSystemAudit";
            OpenForm(screen, screen.Tag.ToString(), false);
            return screen;
        }
    }
}
