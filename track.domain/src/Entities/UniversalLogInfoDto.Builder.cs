namespace track.domain.Entities
{
    /// <summary>
    /// A log entry of what a screen did: the module (what was changed, with the record) and the
    /// process (insert, update, delete), made with Builder() as the desktop's screens do.
    /// </summary>
    public partial class UniversalLogInfoDto
    {
        public object Module { get; set; }
        public object Process { get; set; }

        public static UniversalLogInfoDtoBuilder Builder() => new UniversalLogInfoDtoBuilder();

        public override string ToString() => Process + " " + Module;
    }

    public class UniversalLogInfoDtoBuilder
    {
        private readonly UniversalLogInfoDto info = new UniversalLogInfoDto();

        public UniversalLogInfoDtoBuilder CreateModule(object module)
        {
            info.Module = module;
            return this;
        }

        public UniversalLogInfoDtoBuilder CreateProcess(object process)
        {
            info.Process = process;
            return this;
        }

        public UniversalLogInfoDto Build() => info;
    }
}
