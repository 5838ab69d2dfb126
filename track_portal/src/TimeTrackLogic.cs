using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Web;
using track.domain.Entities;

namespace TimeTrackLogic
{
    /// <summary>
    /// What a signed-in portal user works with, kept in the session: the logic opened on the
    /// database of web.config with the user's details loaded, the licence, and the site settings
    /// the pages read.
    /// </summary>
    public class TimeTrackLogicContext
    {
        public const string AppVersion = "1.0.0";

        /// <summary>The product licence. None is read or shipped, so every module of it is off.</summary>
        public readonly Licence fLicence = new Licence();

        private TimeTrackLogicContext(time.track.logic.Logic logic)
        {
            Logic = logic;
            BrandConfig = string.Equals(ConfigurationManager.AppSettings["BrandConfig"], "true", StringComparison.OrdinalIgnoreCase);
            string downloads = ConfigurationManager.AppSettings["DownloadsFolder"] ?? "~/Downloads/";
            DownloadsPath = HttpContext.Current.Server.MapPath(downloads);
            DownloadsUrl = VirtualPathUtility.ToAbsolute(downloads);
            Directory.CreateDirectory(DownloadsPath);
        }

        public time.track.logic.Logic Logic { get; }

        /// <summary>Set for a white-label brand: no street names are looked up for movements.</summary>
        public bool BrandConfig { get; }

        /// <summary>The folder of the DownloadsFolder setting (a path of the site), where exports are written.</summary>
        public string DownloadsPath { get; }

        /// <summary>The URL of DownloadsPath (ends with "/").</summary>
        public string DownloadsUrl { get; }

        /// <summary>True in the cloud; the site opens its logic on premises (one database, no cloud accounts).</summary>
        public bool IsCloud()
        {
            return Logic.UseCloud;
        }

        /// <summary>
        /// Opens the logic on the site's database (installing or updating it from Database/ under
        /// the site root) and signs the user in: null when no user has this name and password.
        /// </summary>
        public static TimeTrackLogicContext SignIn(string username, string password)
        {
            string root = HttpRuntime.AppDomainAppPath;
            string pictures = Path.Combine(root, "Pictures");
            var logic = new time.track.logic.Logic("", pictures, ConfigurationManager.ConnectionStrings["timetrack"].ConnectionString, false, root, "PT", AppVersion, true);
            UserDto user = logic.Database.GetUserDto(login: username, password: password);
            if (user == null)
            {
                return null;
            }

            var context = new TimeTrackLogicContext(logic);
            logic.LoadParameters(pictures);
            logic.LoadEmployeeDetails("Portal", user, portal: true);
            logic.LoadDetails(true, new Dictionary<string, bool>
            {
                { "ModuleExportation", context.fLicence.ModuleExportation },
                { "ModuleScalesServices", context.fLicence.ModuleScalesServices }
            });
            return context;
        }
    }

    /// <summary>
    /// The module flags of the product licence. The code reads no licence file or key, so on
    /// premises every module is off and the pages it gates refuse.
    /// </summary>
    public sealed class Licence
    {
        public bool ModuleExportation { get; }

        public bool ModuleScalesServices { get; }
    }
}

namespace TimeTrackLogic.Logic
{
}
