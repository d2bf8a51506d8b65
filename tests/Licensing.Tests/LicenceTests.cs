/*
 * Checks that a Licence with no licence installed reports the blocked version, zero limits and no
 * modules. It also checks that UpdateLicence is refused without writing any licence file into a
 * folder. Each test instance has its own temporary folder, which Dispose removes.
 */
using System;
using System.IO;
using System.Linq;
using time.track.framework;
using Xunit;
using VersionType = track.application.Logic.Version.VersionType;

namespace Licensing.Tests
{
    /// <summary>
    /// The programs' Licence against the licence server stand-in (LICENCE_API_URL, which the
    /// Licence reads when the program's appSettings don't name the server).
    /// </summary>
    public class LicenceTests : IDisposable
    {
        /// <summary>
        /// Unique to each test, since xUnit creates a new instance of the class for every test.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "licence-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void Without_a_licence_the_programs_get_the_blocked_version_and_no_modules()
        {
            var licence = new Licence();

            var version = licence.GetLicenceInfo("Service");

            Assert.True(Licence.NeedToRegister());
            Assert.Equal("TIME_BLOCK", Licence.GetVersion());
            Assert.Equal(VersionType.BLOCK, version.AppVersionType);
            Assert.Equal(0, version.QuantUsersLimit);
            Assert.Equal(0, version.QuantDevicesLimit);
            // No module in the dictionary may be switched on.
            Assert.DoesNotContain(true, licence.GetModuleDictionary().Values);
            Assert.Equal(0, licence.UsersLimit + licence.DevicesLimit + licence.NumberSms + licence.NumberLoginsCloud);
            Assert.False(licence.ModuleService || licence.TimeCloud || licence.AccessCloud || licence.CloudDemo);
            Assert.Equal(VersionType.BLOCK, licence.GetLicenceInfoCloud("client1", null, "Portal").AppVersionType);
        }

        [Fact]
        public void UpdateLicence_is_refused_and_writes_no_licence()
        {
            Directory.CreateDirectory(_folder);
            var licence = new Licence();

            Assert.False(licence.UpdateLicence(_folder));

            // Files ending in .sync.json are tolerated. Any other file in the folder fails the
            // test.
            Assert.Empty(Directory.GetFiles(_folder).Where(f => !f.EndsWith(".sync.json")));
            Assert.Equal(VersionType.BLOCK, licence.GetLicenceInfo("Portal").AppVersionType);
            Assert.False(licence.ModulePortal);
            // With no licence, adding an SMS message is refused as well.
            Assert.False(licence.AddMessage("time Alert SMS", "910000000", "text", "client1"));
        }

        public void Dispose()
        {
            // Only one test creates the folder, so Dispose checks that it exists before deleting.
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }
    }
}
