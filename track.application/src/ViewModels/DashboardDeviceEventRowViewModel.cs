/*
 * A dashboard device event row type with no members, so it carries no data.
 */
namespace track.application.ViewModels
{
    public class DashboardDeviceEventRowViewModel
    {
    }
}
