namespace track.application.Logic
{
    public partial class Core
    {
    }
}
