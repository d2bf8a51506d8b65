namespace track.application.ViewModels.Access
{
	/// <summary>
	/// ViewModel para envio manual de SMS
	/// </summary>
	public sealed class SendManualSmsViewModel
	{
	}
}
