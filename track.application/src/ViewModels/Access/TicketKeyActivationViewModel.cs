namespace track.application.ViewModels.Access
{
	/// <summary>
	/// ViewModel para ativação de chave de ingressos
	/// </summary>
	public sealed class TicketKeyActivationViewModel
	{
	}
}
