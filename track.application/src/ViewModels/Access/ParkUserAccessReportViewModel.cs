namespace track.application.ViewModels.Access
{
	/// <summary>
	/// ViewModel para relatório de acessos de usuários de parque
	/// </summary>
	public sealed class ParkUserAccessReportViewModel
	{
	}
}
