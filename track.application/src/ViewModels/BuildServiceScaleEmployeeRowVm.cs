/*
 * Adds department and photo URL fields to a ScaleServiceViewModel row.
 */
namespace track.application.ViewModels
{
    public class BuildServiceScaleEmployeeRowVm : ScaleServiceViewModel
    {
        public string DepartmentName { get; set; } = string.Empty;

        public string EmployeePhotoUrl { get; set; } = string.Empty;
    }
}
