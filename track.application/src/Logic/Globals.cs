using System;
using System.Collections.Generic;
using static track.infrastructure.logging.AppLog;

namespace track.application.Logic
{
    public class Globals
    {
        #region Mensagem da aplicacao

        private static readonly string _AppName = "time.track";
        private static string _AppNameBranding = "time.track";

        /***************************************************************/
        /* utilizada para definir normalmente Application mas que
        /* tambem ser manipulada para aplicacoes Branded.
        /***************************************************************/
        public static string GetApplicationName(bool brandConfig, string brandAppName)
        {
            /* validar se e para ser usada a aplicacao base ou outro brand name
             * Isto quer dizer que a variavel global "AppNameBranding" contera o nome a aplicar em todo o sitemas
             */
            
            var vAppName = _AppName;
            try
            {
                if (brandConfig)
                {
                    _AppNameBranding = brandAppName;
                    vAppName = _AppNameBranding;
                }
            }
            catch (Exception e)
            {
            }

            return vAppName;
        }

        /// <summary>
        /// Esta funcao vai alterar Strings que contenham determinada mensagem com a string "_AppName"
        /// </summary>
        /// <param name="pString">a string a alterar</param>
        public static string ReplaceStrings(string pString)
        {
            var vString = pString;
            try
            {
                if (_AppNameBranding.Length > 0)
                {
                    vString = pString.Replace(_AppName, _AppNameBranding);
                    vString = pString.Replace(_AppName.ToLower(), _AppNameBranding);
                }
            }
            catch (Exception e)
            {
            }

            return vString;
        }

        public static Dictionary<string, string> GetItensToTranslateOnResources()
        {
            var vItens = new Dictionary<string, string>();
            try
            {
                vItens.Add(_AppName, _AppNameBranding);
                vItens.Add(_AppName.ToLower(), _AppNameBranding);
          
            }
            catch (Exception e)
            {
            }

            return vItens;
        }

        public static string Decode(string pString, string path)
        {
            var vDecode = pString;
            try
            {
                vDecode = EncryptDecryptFiles.Decode(pString, path);
            }
            catch (Exception ex)
            {
                Log.Error("Decode", ex);
            }
            return vDecode;
        }

        public static string Encode(string pString, string path)
        {
            var vEncode = pString;
            try
            {
                vEncode = EncryptDecryptFiles.Encode(pString, path);
            }
            catch (Exception e)
            {
            }
            return vEncode;
        }

        #endregion




    }
}
