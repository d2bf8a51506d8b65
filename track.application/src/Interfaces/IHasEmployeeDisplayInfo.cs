using System;

namespace track.application.Interfaces
{
    /// <summary>
    /// Interface para classes que exibem informações do colaborador na tela.
    /// Padrão Adaptador que permite reutilizar o UserControl EmployeeDisplayControl
    /// com qualquer classe que implemente informações do colaborador.
    /// </summary>
    public interface IHasEmployeeDisplayInfo
    {
        Guid IdEmployee { get; set; }

        int Number { get; set; }

        string Name { get; set; }

        string PhotoUrl { get; set; }

        string DepartmentName { get; set; }
    }
}
