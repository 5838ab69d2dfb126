/*
 * Applies a static table of text replacements to strings, either to text given directly or to
 * resource strings looked up by id. Translate is set from outside and used by both methods. Errors
 * are swallowed, and each method returns whatever text it had built when the error happened.
 */
using System;
using System.Collections.Generic;
using track.resources.Resources.Localization;

namespace time.track.logic
{
    public class Shared
    {
        private static Dictionary<string, string> _Translate = new Dictionary<string, string>();

        public static Dictionary<string, string> Translate
        {
            get => _Translate;
            set => _Translate = value;
        }

        /// <summary>
        /// With a null input, the first Replace throws, the exception is swallowed, and null is
        /// returned.
        /// </summary>
        public static string ReplaceStrings(string pText)
        {
            string text = pText;
            try
            {
                if (text == null)
                {
                    text = pText;
                }
                // Pairs are applied one after another in the dictionary's enumeration order, so
                // the output of one replacement can be matched by a later key.
                foreach (KeyValuePair<string, string> keyValuePair in _Translate)
                {
                    text = text.Replace(keyValuePair.Key, keyValuePair.Value);
                }
            }
            catch (Exception ex)
            {
            }
            return text;
        }

        /// <summary>
        /// culture takes '' for the current UI culture, or 'PT', 'EN', 'FR' or 'ES' for a fixed
        /// culture; any other code skips the lookup and uses pId as the text.
        /// </summary>
        public static string Rm_GetString(string pId, string culture = "")
        {
            string str = pId;
            try
            {
                string s1;
                switch (culture)
                {
                    case "":
                        s1 = Resx.ResourceManager.GetString(pId);
                        break;
                    case "PT":
                        s1 = Resx.ResourceManager.GetString(pId, System.Globalization.CultureInfo.GetCultureInfo("pt-PT"));
                        break;
                    case "EN":
                        s1 = Resx.ResourceManager.GetString(pId, System.Globalization.CultureInfo.GetCultureInfo("en-GB"));
                        break;
                    case "FR":
                        s1 = Resx.ResourceManager.GetString(pId, System.Globalization.CultureInfo.GetCultureInfo("fr-FR"));
                        break;
                    case "ES":
                        s1 = Resx.ResourceManager.GetString(pId, System.Globalization.CultureInfo.GetCultureInfo("es-ES"));
                        break;
                    default:
                        s1 = pId;
                        break;
                }
                // An id with no resource falls back to the id itself, e.g. Rm_GetString("Unknown")
                // yields "Unknown" before replacements.
                str = s1 == null ? pId : s1;
                foreach (KeyValuePair<string, string> keyValuePair in _Translate)
                {
   
                    str = str.Replace(keyValuePair.Key, keyValuePair.Value);
                }
            }
            catch (Exception ex)
            {
            }
            return str;
        }
    }
}
