namespace track.application.ViewModels.Access
{
	/// <summary>
	/// ViewModel para relatório de acessos por hora em clube esportivo
	/// </summary>
	public sealed class SportAccessByHourViewModel
	{
	}
}
