using DataLayer;
using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using track.composition;
using track.domain.Entities;

namespace time.track
{
    public class Parametro
    {
        /// <summary>
        /// Per-instance reference to the main form, separate from the static state above; each
        /// Parametro keeps its own.
        /// </summary>
        private FormMain fMain;
        /// <summary>
        /// Public mutable field rather than a property, so any holder of the instance can overwrite
        /// it without going through an accessor.
        /// </summary>
        public string ClientID;
        /// <summary>
        /// Static, so every Parametro instance and every form reads and replaces the same AppLogic;
        /// setting it from one place changes it for all callers.
        /// </summary>
        public static AppLogic appLogic
        {
            // NoInlining keeps this accessor as its own method in stack traces and profiler
            // output; the same attribute on the other members does the same for them.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// Also static and shared process-wide, like appLogic; an instance of Parametro holds no
        /// copy of its own.
        /// </summary>
        public static time.track.Core.AppParameters appParameters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Parametro()
        {
            appParameters = new time.track.Core.AppParameters();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadParameters()
        {
            // A failure leaves appLogic null, which Main checks before going on.
            try
            {
                appLogic = new AppLogic(ClientID ?? "", appParameters.PicturesLocattion ?? "", appParameters.SqlConnectionString, appParameters.UseCloud, appParameters.PathToExe, appParameters.Language ?? "");
            }
            catch (Exception ex)
            {
                global::track.infrastructure.logging.AppLog.Log.Error("LoadParameters", ex);
                appLogic = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitializeLanguageResource()
        {
            if (!string.IsNullOrEmpty(appParameters.AppLanguage))
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(appParameters.AppLanguage);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMainReference(FormMain fMainRef)
        {
            fMain = fMainRef;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool LoadParametro()
        {
            try
            {
                appLogic.Logic.LoadParameters(appParameters.PicturesLocattion ?? "");
                return true;
            }
            catch (Exception ex)
            {
                global::track.infrastructure.logging.AppLog.Log.Error("LoadParametro", ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LoadEmployees()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckValue(string value)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadDevices(bool loader, bool initSDKs)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HasAlreadySupremaDevLoaded()
        {
            return true;
        }


        /// <summary>
        /// Takes one device connection at a time, so loading fingerprints for several devices means
        /// one call per connection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadUsersFingerPrints(DeviceConnections.DeviceConnection tmp)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int BoolToInt(bool value)
        {
            return value ? 1 : 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DeviceConnections.DeviceConnection GetDevice(string idDevice)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ConvertToInt32(object integrer, int exReturnValue)
        {
            try
            {
                return Convert.ToInt32(integrer);
            }
            catch
            {
                return exReturnValue;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Windows.Forms.DialogResult ShowMessage(string text, string caption, System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon)
        {
            return XtraMessageBox.Show(text, caption, buttons, icon);
        }

        /// <summary>
        /// The eight edit values arrive as strings rather than numbers, so callers pass text
        /// straight from the editors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CalcDataPayroll(string idEmployees, string nib, DateTime startDateMonth, DateTime endDateMonth,
            string loanEdit, string transportEdit, string subChristmasEdit, string subVacationsEdit, string faultsEdit, string vacationsEdit, string extraHoursEdit, string workDaysEdit)
        {
        }

        /// <summary>
        /// The backColor flag chooses between background and foreground colour for the same cell
        /// text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Color GetColorForCell(string cellText, bool backColor)
        {
            return default(Color);
        }
    }
}
