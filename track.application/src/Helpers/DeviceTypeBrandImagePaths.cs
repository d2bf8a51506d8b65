/*
 * Turns a device brand id into the web path of its brand image, using a static dictionary from
 * brand Guid to file name. Every path is the base directory plus a file name. Any brand id that is
 * absent, empty or not in the map resolves to the same fallback file that the Others brand uses.
 */
using System;
using System.Collections.Generic;
using track.domain;

namespace track.application.Helpers
{
    /// <summary>
    /// Mapeia a marca do dispositivo (<c>IdDevicesTypeBrand</c>) para o caminho web da imagem.
    /// Caminhos nos ficheiros: <c>images/png/Devices/brand/&lt;ficheiro&gt;</c>.
    /// </summary>
    public static class DeviceTypeBrandImagePaths
    {
        /// <summary>Diretório virtual (web) das imagens de marca.</summary>
        public const string BaseWebPath = "/images/png/Devices/brand/";

        private const string DefaultFileName = "outros.png";

        private static IReadOnlyDictionary<Guid, string> BuildMap()
        {
            return new Dictionary<Guid, string>
            {
                [AppIdentifiers.idDevicesTypeBrandZK] = "zkteco.png",
                [AppIdentifiers.idDevicesTypeBrandAnviz] = "anviz.png",
                [AppIdentifiers.idDevicesTypeBrandSuprema] = "suprema.png",
                [AppIdentifiers.idDevicesTypeBrandVirdi] = "virdi.png",
                [AppIdentifiers.idDevicesTypeBrandKimaldi] = "kimaldi.png",
                [AppIdentifiers.idDevicesTypeBrandHikivision] = "hikivision.png",
                [AppIdentifiers.idDevicesTypeBrandOthers] = DefaultFileName
            };
        }

        /// <summary>
        /// Built once at type initialisation; a brand not listed in BuildMap gets the fallback
        /// image.
        /// </summary>
        private static readonly IReadOnlyDictionary<Guid, string> FileNameByBrand = BuildMap();

        /// <summary>Caminho web, ex. <c>/images/png/Devices/brand/zkteco.png</c>. Sem marca ou não mapeado: <c>outros.png</c>.</summary>
        public static string GetWebPath(Guid? idDevicesTypeBrand)
        {
            if (!idDevicesTypeBrand.HasValue || idDevicesTypeBrand.Value == Guid.Empty)
            {
                return BaseWebPath + DefaultFileName;
            }

            // Uses Guid equality; unmapped ids end at the same fallback as null or empty ones.
            if (FileNameByBrand.TryGetValue(idDevicesTypeBrand.Value, out var file))
            {
                return BaseWebPath + file;
            }

            return BaseWebPath + DefaultFileName;
        }
    }
}
