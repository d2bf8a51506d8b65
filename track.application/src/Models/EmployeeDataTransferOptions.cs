namespace track.application.Models;

/// <summary>
/// Opções passadas pelo usuário para a transferência de dados entre funcionários.
/// Cada flag indica se a respetiva informação será transferida.
/// </summary>
public class EmployeeDataTransferOptions
{
    public bool TransferMovements { get; set; }

    public bool TransferCard { get; set; }

    public bool TransferFingerPrint { get; set; }

    public bool TransferFace { get; set; }

    public bool TransferFaceV2 { get; set; }

    public bool TransferBioPhoto { get; set; }

    public bool TransferPalm { get; set; }

    /// <summary>
    /// False when every flag is off. Callers can use this to reject an empty transfer request.
    /// </summary>
    public bool HasAnySelected
        => TransferMovements
           || TransferCard
           || TransferFingerPrint
           || TransferFace
           || TransferFaceV2
           || TransferBioPhoto
           || TransferPalm;
}
