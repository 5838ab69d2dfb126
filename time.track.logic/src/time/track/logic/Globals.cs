/*
 * Keeps the application name and a branding name in static fields and offers helpers that use
 * them. The helpers name the app, replace the name in text, build a replacement map and forward
 * string encoding to EncryptDecryptFiles. GetApplicationName is the one that changes the branding
 * name, so the other helpers use the default name until it has been called with branding on.
 */
using System;
using System.Collections.Generic;
using track.infrastructure.logging;

namespace time.track.logic
{
    public class Globals
    {
        private static readonly string _AppName = "time.track";
        private static string _AppNameBranding = "time.track";

        /// <summary>
        /// With brandConfig false, the default name is returned and the stored branding name is
        /// left as it was.
        /// </summary>
        public static string GetApplicationName(Boolean brandConfig,string brandAppName)
        {
            string name = _AppName;

            try
            {
                if (brandConfig)
                { 
                    _AppNameBranding = brandAppName;
                    name = _AppNameBranding; }
            }
            catch (Exception) { }

            return name;
        }

        public static string ReplaceStrings(string pString)
        {
            string result = pString;
            try
            {
                if (_AppNameBranding.Length > 0)
                {
                    result = pString.Replace(_AppName, _AppNameBranding);
                    result = pString.Replace(_AppName.ToLower(), _AppNameBranding);
                }
            }
            catch (Exception) { }

            return result;
        }
        /// <summary>
        /// When the lower-cased name equals the name, as with 'time.track', the second Add throws
        /// on the duplicate key and the empty catch leaves a single entry.
        /// </summary>
        public static Dictionary<string, string> GetItensToTranslateOnResources()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            try
            {
                result.Add(_AppName,_AppNameBranding);
                result.Add(_AppName.ToLower(), _AppNameBranding);
            }
            catch (Exception) { }

            return result;
        }

        /// <summary>
        /// Errors such as a null path are logged, and the input comes back unchanged; Encode below
        /// swallows the same errors without logging.
        /// </summary>
        public static String Decode(String pString, string path)
        {
            string result = pString;

            try
            {
                result = EncryptDecryptFiles.Decode(pString, path);
            }
            catch (Exception ex) { AppLog.Log.Error("error decode string",ex);  }

            return result;
        }

        public static String Encode(String pString, string path)
        {
            string result = pString;

            try
            {
                result = EncryptDecryptFiles.Encode(pString,path);
            }
            catch (Exception) { }

            return result;
        }
    }
}
