namespace track.application.Logic
{
    /// <summary>
    /// Direction of EncryptDecryptFiles.Convert: OriginalFinal encodes, FinalOriginal decodes.
    /// </summary>
    public enum Sentido
    {
        OriginalFinal,
        FinalOriginal
    }
}
