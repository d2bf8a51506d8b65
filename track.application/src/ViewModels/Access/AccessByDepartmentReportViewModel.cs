namespace track.application.ViewModels.Access
{
	/// <summary>
	/// ViewModel para relatório de acessos agrupados por departamento
	/// </summary>
	public sealed class AccessByDepartmentReportViewModel
	{
	}
}
