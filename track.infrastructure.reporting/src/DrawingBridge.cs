using System;
using System.Drawing;
using System.IO;
using System.Linq;

namespace track.infrastructure.reporting
{
    /// <summary>
    /// DrawingBridge converte bytes em System.Drawing.Image.
    /// </summary>
    public static class DrawingBridge
    {
        private static Image _defaultEmployeePhoto;

        /// <summary>
        /// Converte os bytes da foto do empregado em imagem.
        /// </summary>
        public static Image ToGacImageFromBytes(this byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
                return null;
            // GDI+ needs the source stream to stay open for the image's whole life, so this
            // MemoryStream is left undisposed.
            return Image.FromStream(new MemoryStream(bytes));
        }

        /// <summary>
        /// Retorna a foto padrão do empregado, carregada dos recursos embutidos.
        /// </summary>
        public static Image CreateDefaultEmployeePhoto()
        {
            // Every caller gets the same cached instance, so disposing it would break later calls.
            if (_defaultEmployeePhoto != null)
                return _defaultEmployeePhoto;

            // The resource is copied into a MemoryStream because this stream closes when the using
            // block ends.
            using (System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly()
                .GetManifestResourceStream("track.infrastructure.reporting.Resources.Imagem_default.png"))
            {
                // If the resource is missing, null is returned and nothing is cached, so the load
                // is tried again on the next call.
                if (stream != null)
                    _defaultEmployeePhoto = Image.FromStream(new MemoryStream(ReadAllBytes(stream)));
            }

            return _defaultEmployeePhoto;
        }

        private static byte[] ReadAllBytes(System.IO.Stream stream)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }


    }
}
