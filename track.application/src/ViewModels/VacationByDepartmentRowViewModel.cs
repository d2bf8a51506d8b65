/*
 * Declares a row type with no properties of its own.
 */
namespace track.application.ViewModels
{
    public class VacationByDepartmentRowViewModel
    {
    }
}
