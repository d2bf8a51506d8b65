/*
 * Runs LicensingService against the licence server named by LICENCE_API_URL, using each test
 * instance's own folder as LicenseBasePath. Three cases must each be refused and report NoLicense:
 * validation with no file, validation with a hand-written file, and registration. None of them may
 * leave the licence file behind. Dispose deletes the folder when a test created it.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using track.infrastructure.licensing.Abstractions;
using track.infrastructure.licensing.Models;
using track.infrastructure.licensing.Services;
using Xunit;

namespace Licensing.Tests
{
    /// <summary>
    /// The portal licence against the licence server stand-in that .ci/run starts (LICENCE_API_URL).
    /// </summary>
    public class PortalLicenceTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "licence-" + Guid.NewGuid().ToString("N"));

        private LicensingService CreateService()
        {
            // A new service and HttpClient on each call. When the variable is unset, a loopback
            // default is used.
            return new LicensingService(new HttpClient(), new LicensingOptions
            {
                ApiBaseUrl = Environment.GetEnvironmentVariable("LICENCE_API_URL") ?? "http://127.0.0.1:5089/",
                LicenseBasePath = _folder
            });
        }

        /// <summary>
        /// The file name comes from a default LicensingOptions, and CreateService does not change
        /// it, so it matches the name the service uses.
        /// </summary>
        private string LicenceFile => Path.Combine(_folder, new LicensingOptions().LicenseFilename);

        [Fact]
        public async Task Validation_without_a_licence_asks_the_server_and_is_refused()
        {
            var result = await CreateService().ValidatePortalLicenceAsync();

            Assert.False(result.Success);
            Assert.Equal(PortalLicenceState.NoLicense, result.State);
            Assert.True(result.ShouldRegister);
            // The refusal has to come from the server's answer rather than from a local check
            // alone.
            Assert.True(result.IsFromServer);
            Assert.Equal("Licence refused by the licence server.", result.ErrorMessage);
            Assert.False(File.Exists(LicenceFile));
        }

        [Fact]
        public async Task A_licence_file_written_by_hand_is_not_accepted()
        {
            Directory.CreateDirectory(_folder);
            // A plain-text file that claims the full version, the portal module and 500 users. The
            // service must not accept it, so the user limit stays 0.
            File.WriteAllText(LicenceFile, "version=TIME_FULL\ntimetrack_Portal=true\nall_NumberUsers=500\n", Encoding.UTF8);

            var result = await CreateService().ValidatePortalLicenceAsync();

            Assert.False(result.Success);
            Assert.Equal(PortalLicenceState.NoLicense, result.State);
            Assert.Equal(0, result.UsersLimit);
        }

        [Fact]
        public async Task Registration_is_refused_and_writes_no_licence()
        {
            var result = await CreateService().RegisterPortalLicenceAsync(new PortalLicenceRegisterRequest
            {
                SoftwareKey = " KEY-1234 ",
                Name = "Test",
                Company = "Test company",
                Email = "test@example.com"
            });

            Assert.False(result.Success);
            Assert.Equal(PortalLicenceState.NoLicense, result.State);
            Assert.True(result.ShouldRegister);
            Assert.Equal("Licence refused by the licence server.", result.ErrorMessage);
            // A refused registration must not create the licence file.
            Assert.False(File.Exists(LicenceFile));
        }

        public void Dispose()
        {
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }
    }
}
