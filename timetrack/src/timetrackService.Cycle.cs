using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using DataLayer;
using time.track.logic;
using track.domain;
using track.infrastructure.logging;

namespace time.track
{
    /// <summary>
    /// One client of the service: its Logic, opened on the database of the settings (in cloud mode
    /// on the database of its account), and the work of each minute.
    /// </summary>
    internal partial class timetrackService
    {
        /// <summary>The exe's folder: the pictures, the Database scripts and the logs are there.</summary>
        private static readonly string RootPath = AppDomain.CurrentDomain.BaseDirectory;

        private static readonly string AppVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(3);

        public string ClientId { get; }
        public bool UseCloud { get; }

        /// <summary>The client's own database; empty when there is none or it cannot be opened.</summary>
        public string SqlConnectionString { get; } = "";

        public Logic Logic { get; }

        /// <summary>
        /// Opens the client's database, installing or updating it to this version. With
        /// databaseOnly (a cloud account without the service) nothing more is loaded; otherwise
        /// the parameters, the lookup tables and the system user the background work runs as.
        /// </summary>
        public timetrackService(string clientId, bool databaseOnly)
        {
            ClientId = clientId;
            UseCloud = UseCloudSetting();
            try
            {
                Logic = new Logic(clientId, RootPath, ConnectionStringSetting(), UseCloud, RootPath, Setting("Language", "PT"), AppVersion, true);
                if (Logic.Database.ConnectionString != "" && !databaseOnly)
                {
                    Logic.LoadParameters(RootPath);
                    Logic.LoadEmployeeDetails(Program.ServiceName, idUsers: AppIdentifiers.idUsers);
                }
                SqlConnectionString = Logic.Database.ConnectionString;
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId + " " : "") + "Cannot open the database", ex);
            }
        }

        /// <summary>
        /// False for a single database. In cloud mode true when the cloud database lists accounts;
        /// each active, unexpired timetrack account is given as "id|has service".
        /// </summary>
        public static bool CheckCloud(out List<string> cloudValues)
        {
            cloudValues = new List<string>();
            if (!UseCloudSetting())
            {
                return false;
            }

            string cloudConnectionString = ConnectionStringSetting();
            if (UtilsDatabase.GetCloudClients(cloudConnectionString) <= 0)
            {
                AppLog.Log.Info("The cloud database lists no account");
                return false;
            }

            var accounts = new DataLayerDtos(true, "", cloudConnectionString).GetAllAccountDto()
                .Where(a => a.AccountType_id == "TIMETRACK_CLOUD" && SharedUtils.GetInt(a.State, 0) > 0 && a.ExpirationDate >= DateTime.Today);
            foreach (var account in accounts)
            {
                cloudValues.Add(account.Id + "|" + account.HasService);
            }
            return true;
        }

        /// <summary>
        /// The work of one minute: the parameters and lookup tables are read again (the portal may
        /// have changed them), then the pending task scans, the automatic ins and outs, today's
        /// statistics and the HR import.
        /// </summary>
        public void ProcessService()
        {
            using (AppLog.PushClienteContext(UseCloud ? ClientId : null))
            {
                Logic.LoadParameters(RootPath);
                Logic.Core.processTaskMoviments();
                Logic.Core.CheckAutomaticInsOuts();
                Logic.Core.calcStatistics();

                string apiUrl = Setting("uManApiUrl", "");
                if (apiUrl != "")
                {
                    uManImportEmployees(apiUrl, Setting("uManLogin", ""), Setting("uManPassword", "")).Wait();
                }
            }
        }

        private static bool UseCloudSetting()
        {
            return bool.TryParse(Setting("UseCloud", "false"), out bool useCloud) && useCloud;
        }

        private static string ConnectionStringSetting()
        {
            return ConfigurationManager.ConnectionStrings["timetrack"]?.ConnectionString ?? "";
        }

        private static string Setting(string key, string defaultValue)
        {
            return ConfigurationManager.AppSettings[key]?.Trim() ?? defaultValue;
        }
    }
}
