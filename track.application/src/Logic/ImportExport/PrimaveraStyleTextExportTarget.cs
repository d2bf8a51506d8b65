namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// The program a WintouchPortalExport text file is written for; it names the file.
    /// </summary>
    public enum PrimaveraStyleTextExportTarget
    {
        Wintouch,
        Primavera
    }
}
