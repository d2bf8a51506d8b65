namespace track.application.ViewModels.Access
{
	/// <summary>
	/// ViewModel para relatório de acessos com dependentes
	/// </summary>
	public sealed class AccessWithDependenciesReportViewModel
	{
	}
}
