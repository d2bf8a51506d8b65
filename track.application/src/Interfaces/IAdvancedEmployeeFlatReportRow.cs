namespace track.application.Interfaces;

/// <summary>
/// Linhas de relatório avançado de funcionário que podem carregar foto.
/// </summary>
public interface IAdvancedEmployeeFlatReportRow
{
    /// <summary>
    /// Lets the export embed a photo without knowing the concrete row type.
    /// </summary>
    byte[] PhotoBytes { get; }
}
