using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using track.application.Logic.ImportExport;
using track.application.ViewModels.SapViewModel;

namespace time.track
{
    /// <summary>The old generation's way to the SAP integration: the one SAP class of 004, over the desktop's logic.</summary>
    public static partial class TrackApi
    {
        public static SAP GetSAPData()
        {
            SAP.Desktop ??= Parametro.appLogic.Logic;
            return new SAP();
        }
    }

    /// <summary>
    /// The Pelbevo extra hours to export: those of every employee (not deleted) in the period, the
    /// current month unless set (SAP.LoadExtraHoursPelbevo).
    /// </summary>
    public class Export
    {
        public DateTime StartDate { get; set; } = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        public DateTime EndDate { get; set; } = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1).AddSeconds(-1);

        public List<SapExtraHourPelbevo> GetExportPelbevoExtraTime()
        {
            using (var sap = TrackApi.GetSAPData())
            {
                return sap.LoadExtraHoursPelbevo(StartDate, EndDate);
            }
        }
    }

    /// <summary>Texts the older screens take from the system: the user's documents folder.</summary>
    public static class ResourceText
    {
        public static string MyDocuments => Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
    }

    /// <summary>The older screens' error log (to the application's log; shown as well when asked).</summary>
    public static class TrackFrameworkUtils
    {
        public static void RegistaErro(Exception ex, bool log)
        {
            if (log)
            {
                global::track.infrastructure.logging.AppLog.Log.Error(ex.Message, ex);
            }
        }
    }

    /// <summary>
    /// The older screens' message boxes. Shown on the main window's thread: a screen's background
    /// work posts its message there and goes on.
    /// </summary>
    public static class TrackMessageBox
    {
        public static void ShowAlert(string text) => Show(text, MessageBoxIcon.Warning);

        public static void ShowInformation(string text) => Show(text, MessageBoxIcon.Information);

        private static void Show(string text, MessageBoxIcon icon)
        {
            Form owner = Application.OpenForms.Cast<Form>().FirstOrDefault();
            if (owner != null && owner.InvokeRequired)
            {
                owner.BeginInvoke(new Action(() => XtraMessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, icon)));
                return;
            }
            XtraMessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, icon);
        }
    }

    /// <summary>The older screens' wait form.</summary>
    public static class ResultClass
    {
        public class WaitFormLoading : DevExpress.XtraWaitForm.WaitForm
        {
        }
    }
}
