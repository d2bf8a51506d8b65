namespace track.application.ViewModels.Access
{
	/// <summary>
	/// ViewModel para histórico de adição de movimentos de visitantes
	/// </summary>
	public sealed class VisitorAddMovementViewModel
	{
	}
}
