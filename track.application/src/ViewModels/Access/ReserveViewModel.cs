namespace track.application.ViewModels.Access
{
	/// <summary>
	/// ViewModel para reserva em aulas
	/// </summary>
	public sealed class ReserveViewModel
	{
	}
}
