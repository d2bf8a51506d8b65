namespace track.application.ViewModels.Access
{
	/// <summary>
	/// ViewModel para busca de crachás de funcionários
	/// </summary>
	public sealed class EmployeeCardSearchViewModel
	{
	}
}
