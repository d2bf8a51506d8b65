namespace track.application.Models;

/// <summary>
/// Filter for movement aggregation queries. Null dates and empty lists apply no restriction on
/// those fields.
/// </summary>
public class MovementAggregateFilter
{
    /// <summary>
    /// Data inicial do intervalo.
    /// </summary>
    public DateTime? StartDate { get; set; }

    /// <summary>
    /// Data final do intervalo.
    /// </summary>
    public DateTime? EndDate { get; set; }

    /// <summary>
    /// Data mínima de criação dos movimentos.
    /// </summary>
    public DateTime? CreatedAtStart { get; set; }

    /// <summary>
    /// Filtro por estado de aprovação.
    /// </summary>
    public int ApprovedFilter { get; set; } = 1;

    /// <summary>
    /// Ordenação: <c>ASC</c> ou <c>DESC</c>.
    /// </summary>
    public string Order { get; set; } = "ASC";

    /// <summary>
    /// Número máximo de registos.
    /// </summary>
    public int Top { get; set; }

    /// <summary>
    /// Quando <c>true</c>, inclui apenas movimentos de tempo.
    /// </summary>
    public bool OnlyTimeMovements { get; set; } = true;

    /// <summary>
    /// Quando <c>true</c>, inclui apenas movimentos com coordenadas preenchidas.
    /// </summary>
    public bool OnlyWithCoordinates { get; set; }

    /// <summary>
    /// Quando <c>true</c>, inclui apenas movimentos de acesso.
    /// </summary>
    public bool OnlyAccessMovements { get; set; }

    /// <summary>
    /// Lista opcional de ids de funcionário.
    /// </summary>
    public List<Guid> EmployeeIds { get; set; } = new List<Guid>();

    /// <summary>
    /// Lista opcional de ids de dispositivo.
    /// </summary>
    public List<Guid> DeviceIds { get; set; } = new List<Guid>();

    /// <summary>
    /// Lista opcional de códigos de trabalho.
    /// </summary>
    public List<string> WorkCodes { get; set; } = new List<string>();
}
