using System;
using System.ComponentModel;
using time.track.framework;
using track.infrastructure.logging;

namespace GenTime
{
    /// <summary>
    /// The licence provider of Program (LicenseManager.Validate): hands on to time.track.framework.Licence
    /// and grants a licence only while the installation holds a valid one; otherwise Validate throws and
    /// the program stops.
    /// </summary>
    internal class AppLicenseProvider : LicenseProvider
    {
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            if (!Licence.NeedToRegister())
            {
                return new AppLicense(Licence.GetVersion());
            }

            AppLog.Log.Error("Licence: no valid licence for " + type.FullName + ", the program stops");
            return null;
        }

        private sealed class AppLicense : License
        {
            private readonly string _key;

            public AppLicense(string key)
            {
                _key = key;
            }

            public override string LicenseKey => _key;

            public override void Dispose()
            {
            }
        }
    }
}
