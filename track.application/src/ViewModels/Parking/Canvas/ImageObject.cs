namespace track.application.ViewModels.Parking.Canvas
{
    /// <summary>
    /// Image element; Path, ImageUrl and Opacity map to the tracklib names noted below.
    /// </summary>
    public class ImageObject : CanvasObject
    {
        public override string ObjectType => "Image";

        /// <summary>
        /// Caminho físico do arquivo dentro da pasta ressource na Web.
        /// </summary>
        public string Path { get; set; } = ""; // Nome no tracklib: "path"

        /// <summary>
        /// Nome original do arquivo selecionado.
        /// </summary>
        public string FileName { get; set; } = "";

        /// <summary>
        /// URL da imagem para o Cef no Trackview.
        /// </summary>
        public string ImageUrl { get; set; } = ""; // Nome no tracklib: "image"

        /// <summary>
        /// Descrição para o usuário final.
        /// </summary>
        public string Description { get; set; } = "";

        /// <summary>
        /// Opacidade da imagem (0.0 a 1.0). Padrão: 1.0 (totalmente opaca).
        /// Nome no tracklib: "opacity"
        /// </summary>
        public double Opacity { get; set; } = 1.0;

        /// <summary>
        /// Opacity is copied too, so same-type pastes keep the image's transparency as part of the
        /// clone.
        /// </summary>
        public override CanvasObject Clone()
        {
            var clone = new ImageObject
            {
                Path = this.Path,
                FileName = this.FileName,
                ImageUrl = this.ImageUrl,
                Description = this.Description,
                Opacity = this.Opacity
            };
            // copiar base
            CopyBaseTo(clone);
            return clone;
        }
    }
}
