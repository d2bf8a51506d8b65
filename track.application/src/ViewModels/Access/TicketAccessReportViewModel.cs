namespace track.application.ViewModels.Access
{
	/// <summary>
	/// ViewModel para relatório de acessos de ingressos
	/// </summary>
	public sealed class TicketAccessReportViewModel
	{
	}
}
