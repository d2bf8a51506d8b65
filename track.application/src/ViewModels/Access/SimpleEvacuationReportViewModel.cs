namespace track.application.ViewModels.Access
{
	/// <summary>
	/// ViewModel para relatório de evacuação simples
	/// </summary>
	public sealed class SimpleEvacuationReportViewModel
	{
	}
}
