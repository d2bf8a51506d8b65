namespace track.application.ViewModels.Access
{
	/// <summary>
	/// ViewModel para resumo de vendas dos visitantes
	/// </summary>
	public sealed class VisitorSalesSummaryViewModel
	{
	}
}
