/*
 * Keeps a process-wide table of text replacements and applies it to strings, either to given text
 * or to a localized resource looked up by id. Both methods run every key-to-value replacement in
 * the dictionary's enumeration order and swallow any exception, returning whatever text they had
 * reached.
 */
using System;
using track.application.Dtos.Helpers;

using c=System.Collections; 
      

namespace track.application.Logic
{
    public class Shared
    {
        #region variaveis
        /// <summary>
        /// Static, so every caller shares one table; assigning Translate replaces it for all of
        /// them.
        /// </summary>
        static c.Generic.Dictionary<string, string> _Translate = new c.Generic.Dictionary<string, string>();
        #endregion

        #region acesso a propriedades
        public static c.Generic.Dictionary<string, string> Translate { get => _Translate; set => _Translate = value; }


        
        #endregion

        #region métodos
        public static string ReplaceStrings(string pText)
        {
            
            string lText = pText;
            try {
                lText = pText;
                // Replacements run one after another, so a later key can match text produced by an
                // earlier value; null input comes back as null.
                foreach (var item in _Translate)
                    lText = lText.Replace(item.Key, item.Value);
            } catch (Exception) { }
            return lText;
        }
        
        public static string Rm_GetString(string pId, string culture="")
        {
            string lText2 = pId;
            try {
                // An empty culture uses the resource manager's current culture and PT, EN, FR or
                // ES pick a fixed culture; any other code, or a missing resource, leaves the id
                // itself, which is then run through the table.
                switch (culture)
                {
                    case "":
                        lText2 =  track.resources.Resources.Localization.Resx.ResourceManager.GetString(pId);
                        break;
                    case "PT":
                        lText2 = track.resources.Resources.Localization.Resx.ResourceManager.GetString(pId, System.Globalization.CultureInfo.GetCultureInfo("pt-PT"));
                        break;
                    case "EN":
                        lText2 =   track.resources.Resources.Localization.Resx.ResourceManager.GetString(pId, System.Globalization.CultureInfo.GetCultureInfo("en-GB"));
                        break;
                    case "FR":
                        lText2 =  track.resources.Resources.Localization.Resx.ResourceManager.GetString(pId, System.Globalization.CultureInfo.GetCultureInfo("fr-FR"));
                        break;
                    case "ES":
                        lText2 =  track.resources.Resources.Localization.Resx.ResourceManager.GetString(pId, System.Globalization.CultureInfo.GetCultureInfo("es-ES"));
                        break;
                }
                if (lText2 == null) lText2 =  pId;
                foreach (var item in _Translate)
                lText2 = lText2.Replace(item.Key, item.Value);
            } catch (Exception ) { }
            return lText2;
        }

        #endregion métodos
    }
}
