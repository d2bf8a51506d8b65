using MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes;
using PdfSharpCore.Fonts;
using PdfSharpCore.Utils;
using SixLabors.ImageSharp.PixelFormats;

namespace track.infrastructure.export.Helpers
{
    /// <summary>
    /// What MigraDocCore and PdfSharpCore need before a PDF is rendered: a reader for pictures
    /// given as bytes, and fonts from the installed ones, a font family that is not installed
    /// falling back to FallbackFamily in the weight and style asked for.
    /// </summary>
    internal static class MigraDocCoreSettings
    {
        internal const string FallbackFamily = "DejaVu Sans";

        private static readonly object Sync = new object();
        private static bool _applied;

        internal static void Apply()
        {
            lock (Sync)
            {
                if (_applied)
                {
                    return;
                }

                ImageSource.ImageSourceImpl = new ImageSharpImageSource<Rgba32>();
                GlobalFontSettings.FontResolver = new InstalledFontResolver();
                _applied = true;
            }
        }

        private sealed class InstalledFontResolver : IFontResolver
        {
            private readonly FontResolver _installed = new FontResolver { NullIfFontNotFound = true };
            private readonly FontResolver _any = new FontResolver();

            public string DefaultFontName => _installed.DefaultFontName;

            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                return _installed.ResolveTypeface(familyName, isBold, isItalic)
                    ?? _installed.ResolveTypeface(FallbackFamily, isBold, isItalic)
                    ?? _any.ResolveTypeface(familyName, isBold, isItalic);
            }

            public byte[] GetFont(string faceName)
            {
                return _installed.GetFont(faceName);
            }
        }
    }
}
