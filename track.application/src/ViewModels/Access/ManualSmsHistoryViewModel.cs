namespace track.application.ViewModels.Access
{
	/// <summary>
	/// ViewModel para o histórico de SMS
	/// </summary>
	public sealed class ManualSmsHistoryViewModel
	{
	}
}
