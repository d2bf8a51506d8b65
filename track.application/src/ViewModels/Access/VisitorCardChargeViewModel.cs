namespace track.application.ViewModels.Access
{
	/// <summary>
	/// ViewModel para lista de cobranças de entrada de visitantes
	/// </summary>
	public sealed class VisitorCardChargeViewModel
	{
	}
}
