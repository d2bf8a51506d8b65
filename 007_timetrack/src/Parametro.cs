using DataLayer;
using DevExpress.XtraEditors;
using DevExpress.XtraScheduler.Localization;
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using track.application.AppLogic;
using track.application.Dtos.DataPayroll;
using track.application.Resources.Language;
using track.application.Resources.Parameters;
using track.application.Resources.StartUp;
using track.composition;
using track.composition.Resources.Integrations;
using track.domain.Entities;
using Permission = track.domain.Entities.Permission;
using User = track.domain.Entities.User;
using track.application.Dtos.Employee;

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
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadParameters()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitializeLanguageResource()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMainReference(FormMain fMainRef)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool LoadParametro()
        {
            return true;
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
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DeviceConnections.DeviceConnection GetDevice(string idDevice)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ConvertToInt32(object integrer, int exReturnValue)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Windows.Forms.DialogResult ShowMessage(string text, string caption, System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon)
        {
            return default(System.Windows.Forms.DialogResult);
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
