namespace track.application.ViewModels.Access
{
	/// <summary>
	/// ViewModel para relatório de acessos de visitantes de parque
	/// </summary>
	public sealed class ParkVisitorAccessReportViewModel
	{
	}
}
