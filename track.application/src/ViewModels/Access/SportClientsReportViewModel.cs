namespace track.application.ViewModels.Access
{
	/// <summary>
	/// ViewModel para relatório de clientes de clube esportivo
	/// </summary>
	public sealed class SportClientsReportViewModel
	{
	}
}
