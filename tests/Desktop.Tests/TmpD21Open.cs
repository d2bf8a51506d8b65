using Xunit;
namespace Desktop.Tests
{
    public class TmpD21Open
    {
        [Fact]
        public void Opens()
        {
            var main = DesktopSession.OpenMain();
            DesktopSession.Run(() => { var s = main.OpenScales(); Assert.NotNull(s); main.OpenShowExceptions(); main.OpenDeviceLogsSynchronize(); main.OpenRolesAdministration(); });
        }
    }
}
