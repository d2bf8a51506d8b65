namespace track.application.ViewModels.Access
{
	/// <summary>
	/// ViewModel para relatório de aulas em clube esportivo
	/// </summary>
	public sealed class SportClassesReportViewModel
	{
	}
}
