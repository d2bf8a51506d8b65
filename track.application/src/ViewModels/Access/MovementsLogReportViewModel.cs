namespace track.application.ViewModels.Access
{
	/// <summary>
	/// ViewModel para relatório de log de movimentos
	/// </summary>
	public sealed class MovementsLogReportViewModel
	{
	}
}
