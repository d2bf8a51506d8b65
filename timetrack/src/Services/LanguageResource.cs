using System.Resources;

namespace time.track
{
    /// <summary>The screens' texts as LanguageResource names them: the resource manager of time.track.Resources.</summary>
    public static partial class LanguageResource
    {
        public static ResourceManager Resources => global::time.track.Resources.ResourceManager;
    }
}
