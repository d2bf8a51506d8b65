namespace track.application.ViewModels.Access
{
	/// <summary>
	/// ViewModel para relatório de clientes em aulas
	/// </summary>
	public sealed class SportClientsInClassesReportViewModel
	{
	}
}
