using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace track.application.ViewModels.Parking.Canvas
{
    /// <summary>
    /// One playlist entry; Duration applies to images only and videos advance when they end.
    /// </summary>
    public class MultimediaItem
    {
        /// <summary>Ordem de exibição (0-based).</summary>
        public int Order { get; set; }

        /// <summary>Nome do arquivo original (ex: "foto1.bmp", "promo.wmv").</summary>
        public string Name { get; set; } = "";

        /// <summary>Duração de exibição em segundos (apenas para imagens).</summary>
        public int Duration { get; set; } = 5;

        /// <summary>Animação de transição: Fade, SlideLeft, SlideRight, SlideUp, SlideDown, Zoom, None.</summary>
        public string Animation { get; set; } = "Fade";

        /// <summary>Se usa transição entre slides (transitionImages no tracklib).</summary>
        public bool UsesImageFade() => !IsVideo && !string.Equals(Animation, "None", StringComparison.OrdinalIgnoreCase);

        /// <summary>Tipo do arquivo: "image" ou "video".</summary>
        public string Type { get; set; } = "image";

        /// <summary>Se o vídeo possui áudio e deve reproduzir som (sound no tracklib).</summary>
        public bool Sound { get; set; }

        /// <summary>Se o vídeo deve manter a proporção original (keepAspectRatio no tracklib).</summary>
        public bool KeepAspectRatio { get; set; } = true;

        /// <summary>Opacidade 0..1 (IMediaClientResource.Opacity).</summary>
        public double Opacity { get; set; } = 1.0;

        /// <summary>Se true, o item é um vídeo.</summary>
        public bool IsVideo => string.Equals(Type, "video", StringComparison.OrdinalIgnoreCase);

        /// <summary>URL do arquivo para preview (se aplicável).</summary>
        public string PreviewUrl { get; set; } = "";

        /// <summary>Id da imagem para preview.</summary>
        public string ImageId { get; set; } = "";

        /// <summary>
        /// Field-by-field copy; IsVideo is derived from Type and needs no copying.
        /// </summary>
        public MultimediaItem Clone()
        {
            return new MultimediaItem
            {
                Order = this.Order,
                Name = this.Name,
                Duration = this.Duration,
                Animation = this.Animation,
                Type = this.Type,
                Sound = this.Sound,
                KeepAspectRatio = this.KeepAspectRatio,
                Opacity = this.Opacity,
                PreviewUrl = this.PreviewUrl,
                ImageId = this.ImageId
            };
        }
    }

    /// <summary>
    /// Objeto de multimídia (MultimediaClientElement no tracklib).
    /// Apenas 1 por tela. InstanceId único por objeto.
    /// </summary>
    public class MultimediaObject : CanvasObject
    {
        /// <summary>
        /// Multimedia playlist element; only one per screen is expected and InstanceId names its
        /// media folder.
        /// </summary>
        public override string ObjectType => "Mixed";

        public override string DisplayName => "Multimedia";

        /// <summary>Extensões de imagem suportadas.</summary>
        public static readonly string[] ImageExtensions = new[] { ".bmp", ".jpg", ".jpeg", ".gif", ".png", ".webp", ".jfif" };

        /// <summary>Extensões de vídeo suportadas.</summary>
        public static readonly string[] VideoExtensions = new[] { ".wmv", ".avi", ".mp4", ".webm" };

        /// <summary>
        /// Retorna true se a extensão do arquivo é reconhecida como imagem ou vídeo suportado
		/// pelo plugin multimedia do cliente C++.
		/// </summary>
		public static bool IsPlayableMultimediaFile(string fileName)
		{
			// Null, empty or whitespace names are rejected before the extension is parsed.
			if (string.IsNullOrWhiteSpace(fileName))
				return false;

			// Example: "promo.MP4" yields ".MP4", which matches ".mp4" because comparison ignores
			// case.
			var ext = System.IO.Path.GetExtension(fileName);
			// A name without an extension, such as "readme", is not playable.
			if (string.IsNullOrEmpty(ext))
				return false;

			if (VideoExtensions.Any(e => e.Equals(ext, StringComparison.OrdinalIgnoreCase)))
				return true;

			if (ImageExtensions.Any(e => e.Equals(ext, StringComparison.OrdinalIgnoreCase)))
				return true;

			return false;
		}

		/// <summary>Descrição para o usuário final.</summary>
		public string Description { get; set; } = "";

		/// <summary>
		/// Id único da instância (GUID aleatório no tracklib).
		/// Usado para pasta multimedia/{InstanceId}/input/.
		/// </summary>
		public string InstanceId { get; set; } = System.Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Caminho do diretório para multimídia (ex: "multimedia/{InstanceId}/input").
        /// </summary>
        public string Path { get; set; } = ""; // Nome no tracklib: "path"

        /// <summary>
        /// Regenera o InstanceId e o caminho Path. Chamar ao remover o objeto do canvas
        /// para evitar conflitos de cache na próxima adição.
        /// </summary>
        public void RegenerateInstanceId()
        {
            // Eight hex characters from a new GUID; Path is rebuilt from it so both always agree
            // after this call.
            InstanceId = System.Guid.NewGuid().ToString("N").Substring(0, 8);
            Path = "multimedia/" + InstanceId + "/input";
        }

        /// <summary>
        /// Indica se os vídeos devem reproduzir áudio. Nome no tracklib: "sound".
        /// </summary>
        public bool Sound { get; set; } = false;

		/// <summary>Se true, usa VLC em vez de mostrar.exe para vídeos no cliente (Classe B).</summary>
		public bool Vlc { get; set; }

		/// <summary>Tempo padrão em segundos para imagens sem animação individual. Nome no tracklib: "timer.imgs".</summary>
		public int TimerImgs { get; set; } = 5;

        /// <summary>Lista de itens de mídia (ordenada por Order).</summary>
        public List<MultimediaItem> Items { get; set; } = new List<MultimediaItem>();

        /// <summary>
        /// Índice do item atual no preview (qual imagem/vídeo está sendo exibido).
        /// Avança a cada TimerImgs segundos para imagens e ao fim do vídeo para vídeos.
        /// </summary>
        public int CurrentPreviewIndex { get; set; } = 0;

        /// <summary>UTC da última troca de slide — usado para avaliar o fade e timing da apresentação.</summary>
        public DateTime LastTransitionTime { get; set; } = DateTime.UtcNow;

        /// <summary>Opacidade resultado da interpolação do fade (0.0=slide saindo, 1.0=slide entrando). Consumida pelo PresentationCanvas.</summary>
        public double FadeOpacity { get; set; } = 1.0;

        /// <summary>
        /// Clone keeps the same InstanceId and Path, so the copy points at the same media folder.
        /// </summary>
        public override CanvasObject Clone()
        {
            var clone = new MultimediaObject
            {
                Description = this.Description,
                InstanceId = this.InstanceId,
                Path = this.Path,
                TimerImgs = this.TimerImgs,
                Sound = this.Sound,
                Vlc = this.Vlc,
                Items = this.Items.Select(i => i.Clone()).ToList(),
                CurrentPreviewIndex = 0
            };
            // copiar base
            CopyBaseTo(clone);
            // Preview state restarts: CurrentPreviewIndex is set to 0, while LastTransitionTime
            // and FadeOpacity take fresh defaults.
            return clone;
        }

        public static string DetectType(string fileName)
        {
            // Throws when fileName is null, because GetExtension returns null and ToLowerInvariant
            // is then called on it.
            var ext = System.IO.Path.GetExtension(fileName).ToLowerInvariant();
            if (VideoExtensions.Contains(ext))
                return "video";
            // Any non-video extension, including unsupported or missing ones, is reported as
            // "image".
            return "image";
        }
    }
}
