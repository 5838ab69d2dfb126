using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using time.track.logic;
using track.domain;
using track.infrastructure.logging;

namespace DataLayer
{
    /// <summary>
    /// The DataTable-based data access the logic library reaches through Logic.DbMethods. Every
    /// statement takes its values as SqlParameters. Reads skip rows with deletedAt set, and
    /// removals only set deletedAt. Reads that fail are logged and give null, writes that report
    /// a result give -1 (or "-1" for a new id); the other writes let their errors reach the
    /// caller.
    /// </summary>
    public partial class DataLayer
    {
        public string ClientId { get; }
        public string PicturesLocation { get; }
        public string ConnectionString { get; }
        public bool UseCloud { get; }
        public string CloudConnectionString { get; }

        /// <summary>
        /// Copied from the parameters after they load (Parameters.LoadConfigurationParametro).
        /// </summary>
        public bool SendToCloud { get; private set; }

        /// <summary>
        /// The connection string is the one already resolved by DataLayerDtos (in cloud mode the
        /// tenant's). It is kept as an empty string when none is given, because Logic compares it
        /// with "" before checking the database version.
        /// </summary>
        public DataLayer(string clientId, string picturesLocation, string connectionString, bool useCloud, string cloudConnectionString)
        {
            ClientId = clientId ?? string.Empty;
            PicturesLocation = picturesLocation ?? string.Empty;
            ConnectionString = connectionString ?? string.Empty;
            UseCloud = useCloud;
            CloudConnectionString = cloudConnectionString ?? string.Empty;
        }

        public void SetSendToCloud(bool sendToCloud)
        {
            SendToCloud = sendToCloud;
        }

        #region Database version

        /// <summary>
        /// An empty stored version means a new database: the schema, the base data and, when its
        /// file exists, the language data are installed. A stored version older than appVersion
        /// runs the update script when there is one. The new version is recorded only when no
        /// script failed, so a failed install is tried again on the next start.
        /// </summary>
        public void CheckDatabaseVersion(string path, string language, string appVersion)
        {
            string database = GetDatabaseName();
            string storedVersion = UtilsDatabase.GetDatabaseVersion(ConnectionString);
            bool ok = true;

            if (string.IsNullOrWhiteSpace(storedVersion))
            {
                AppLog.Log.Info(LogPrefix() + "Database without version: installing schema and data");
                ok = RunScript(0, path, language, database)
                    && RunScript(1, path, language, database);

                if (ok && File.Exists(LanguageDataFile(path, language)))
                {
                    ok = RunScript(2, path, language, database);
                }
            }
            else if (CompareVersions(storedVersion, appVersion) < 0)
            {
                AppLog.Log.Info(LogPrefix() + "Database version " + storedVersion + " is older than " + appVersion + ": updating");
                if (File.Exists(ScriptFolder(path) + "Database\\update.sql"))
                {
                    ok = RunScript(3, path, language, database);
                }
            }
            else
            {
                return;
            }

            if (ok)
            {
                UtilsDatabase.UpdateDatabaseVersion(ConnectionString, appVersion);
            }
            else
            {
                AppLog.Log.Error(LogPrefix() + "Database scripts failed; version " + appVersion + " not recorded", null);
            }
        }

        private bool RunScript(int option, string path, string language, string database)
        {
            int result = UtilsDatabase.RunScripts(ConnectionString, option, path, language, database);
            if (result < 0)
            {
                AppLog.Log.Error(LogPrefix() + "Database script " + option + " failed with " + result, null);
                return false;
            }
            return true;
        }

        /// <summary>The folder as UtilsDatabase.RunScripts builds it, ending with a backslash.</summary>
        private static string ScriptFolder(string path)
        {
            path = path ?? string.Empty;
            return path.EndsWith("\\") ? path : path + "\\";
        }

        /// <summary>The language data file RunScripts reads for option 2.</summary>
        private static string LanguageDataFile(string path, string language)
        {
            string folder = ScriptFolder(path);
            if (language == "AO")
            {
                return folder + "Database\\AO_data.sql";
            }
            if (language == "MZ")
            {
                return folder + "\\Database\\MZ_data.sql";
            }
            return folder + "Database\\PT_data.sql";
        }

        /// <summary>
        /// Compares as System.Version when both parse, otherwise as ordinal text.
        /// </summary>
        private static int CompareVersions(string left, string right)
        {
            if (System.Version.TryParse((left ?? string.Empty).Trim(), out System.Version leftVersion)
                && System.Version.TryParse((right ?? string.Empty).Trim(), out System.Version rightVersion))
            {
                return leftVersion.CompareTo(rightVersion);
            }
            return string.CompareOrdinal(left ?? string.Empty, right ?? string.Empty);
        }

        private string GetDatabaseName()
        {
            try
            {
                return new SqlConnectionStringBuilder(ConnectionString).InitialCatalog;
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(LogPrefix() + "Cannot read the database name from the connection string", ex);
                return string.Empty;
            }
        }

        #endregion

        #region Batches

        /// <summary>
        /// Runs a batch the caller has built, on the tenant database or, with onCloudDatabase, on
        /// the cloud database. Returns 1 when it ran and -1 when it failed (logged).
        /// </summary>
        public int ExecuteQueries(string sql, bool onCloudDatabase)
        {
            try
            {
                using (var connection = new SqlConnection(onCloudDatabase ? CloudConnectionString : ConnectionString))
                using (var command = new SqlCommand(sql, connection))
                {
                    command.CommandTimeout = 600;
                    connection.Open();
                    command.ExecuteNonQuery();
                }
                return 1;
            }
            catch (Exception ex)
            {
                AppLog.Log.Debug(LogPrefix() + "ExecuteQueries: " + sql);
                AppLog.Log.Error(LogPrefix() + "ExecuteQueries: " + ex.Message, ex);
                return -1;
            }
        }

        #endregion

        #region Helpers

        private string LogPrefix()
        {
            return UseCloud && ClientId != "" ? ClientId + " " : "";
        }

        /// <summary>Runs a query and returns its rows. Errors reach the caller.</summary>
        private DataTable GetTable(string sql, params SqlParameter[] parameters)
        {
            using (var connection = new SqlConnection(ConnectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                var table = new DataTable();
                using (var adapter = new SqlDataAdapter(command))
                {
                    adapter.Fill(table);
                }
                return table;
            }
        }

        /// <summary>Runs a query; a failure is logged and gives null.</summary>
        private DataTable Query(string sql, params SqlParameter[] parameters)
        {
            try
            {
                return GetTable(sql, parameters);
            }
            catch (Exception ex)
            {
                AppLog.Log.Debug(LogPrefix() + "GetFromDB: " + sql);
                AppLog.Log.Error(LogPrefix() + "GetFromDB: " + ex.Message, ex);
                return null;
            }
        }

        /// <summary>Runs a statement and returns the rows it changed. Errors reach the caller.</summary>
        private int Execute(string sql, params SqlParameter[] parameters)
        {
            using (var connection = new SqlConnection(ConnectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                connection.Open();
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>Runs a statement; returns the rows changed, or -1 (logged) on failure.</summary>
        private int TryExecute(string sql, params SqlParameter[] parameters)
        {
            try
            {
                return Execute(sql, parameters);
            }
            catch (Exception ex)
            {
                AppLog.Log.Debug(LogPrefix() + "ExecuteQuery: " + sql);
                AppLog.Log.Error(LogPrefix() + "ExecuteQuery: " + ex.Message, ex);
                return -1;
            }
        }

        private object Scalar(string sql, params SqlParameter[] parameters)
        {
            using (var connection = new SqlConnection(ConnectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// An id given as text. Text that is not a Guid becomes NULL, so a lookup by it finds
        /// nothing.
        /// </summary>
        private static SqlParameter IdParam(string name, string id)
        {
            object value = Guid.TryParse((id ?? string.Empty).Trim().Trim('\''), out Guid guid) ? (object)guid : DBNull.Value;
            return new SqlParameter(name, SqlDbType.UniqueIdentifier) { Value = value };
        }

        /// <summary>An id that must be valid, for the rows being written: Guid.Parse throws otherwise.</summary>
        private static SqlParameter KeyParam(string name, string id)
        {
            return new SqlParameter(name, SqlDbType.UniqueIdentifier) { Value = Guid.Parse((id ?? string.Empty).Trim()) };
        }

        private static SqlParameter GuidParam(string name, Guid id)
        {
            return new SqlParameter(name, SqlDbType.UniqueIdentifier) { Value = id };
        }

        /// <summary>
        /// A date and time. Values before the first date SQL Server's datetime holds (such as
        /// DateTime.MinValue) are sent as that first date.
        /// </summary>
        private static SqlParameter DateParam(string name, DateTime value)
        {
            if (value < SqlDateTime.MinValue.Value)
            {
                value = SqlDateTime.MinValue.Value;
            }
            else if (value > SqlDateTime.MaxValue.Value)
            {
                value = SqlDateTime.MaxValue.Value;
            }
            return new SqlParameter(name, SqlDbType.DateTime) { Value = value };
        }

        /// <summary>
        /// A time of day or a duration, stored on SharedUtils.GetMinimunDate() as the schedule
        /// code reads them (for example MinWeekWorkHours minus that date).
        /// </summary>
        private static SqlParameter HourParam(string name, DateTime value)
        {
            return new SqlParameter(name, SqlDbType.DateTime) { Value = SharedUtils.GetMinimunDate().Add(value.TimeOfDay) };
        }

        private static SqlParameter TextParam(string name, string value)
        {
            return new SqlParameter(name, SqlDbType.NVarChar, -1) { Value = (object)value ?? DBNull.Value };
        }

        private static SqlParameter IntParam(string name, int value)
        {
            return new SqlParameter(name, SqlDbType.Int) { Value = value };
        }

        private static SqlParameter FloatParam(string name, double value)
        {
            return new SqlParameter(name, SqlDbType.Float) { Value = value };
        }

        private static SqlParameter BitParam(string name, bool value)
        {
            return new SqlParameter(name, SqlDbType.Bit) { Value = value };
        }

        private static SqlParameter NowParam()
        {
            return DateParam("@now", DateTime.Now);
        }

        /// <summary>Every Guid written in the text, in order (quotes, commas and spaces around them are ignored).</summary>
        private static List<Guid> ParseGuids(string text)
        {
            var result = new List<Guid>();
            foreach (Match match in GuidPattern.Matches(text ?? string.Empty))
            {
                result.Add(Guid.Parse(match.Value));
            }
            return result;
        }

        private static readonly Regex GuidPattern = new Regex("[0-9a-fA-F]{8}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{12}", RegexOptions.Compiled);

        /// <summary>
        /// "(@p0, @p1, ...)" for an IN list, adding one parameter per id to parameters. An empty
        /// list gives "(NULL)", which matches nothing.
        /// </summary>
        private static string InList(string prefix, IEnumerable<Guid> ids, List<SqlParameter> parameters)
        {
            var names = new List<string>();
            foreach (Guid id in ids)
            {
                string name = "@" + prefix + names.Count;
                names.Add(name);
                parameters.Add(GuidParam(name, id));
            }
            return names.Count == 0 ? "(NULL)" : "(" + string.Join(", ", names) + ")";
        }

        /// <summary>"(@p0, @p1, ...)" for an IN list of texts; an empty list gives "(NULL)".</summary>
        private static string InTextList(string prefix, IEnumerable<string> values, List<SqlParameter> parameters)
        {
            var names = new List<string>();
            foreach (string value in values)
            {
                string name = "@" + prefix + names.Count;
                names.Add(name);
                parameters.Add(TextParam(name, value));
            }
            return names.Count == 0 ? "(NULL)" : "(" + string.Join(", ", names) + ")";
        }

        /// <summary>
        /// The texts of a list of SQL string literals such as 'A1', 'B''2' (as SGMApi.QuoteLiteral
        /// writes them). Text outside quotes is ignored.
        /// </summary>
        private static List<string> ParseQuotedList(string text)
        {
            var result = new List<string>();
            text = text ?? string.Empty;
            int i = 0;
            while (i < text.Length)
            {
                if (text[i] != '\'')
                {
                    i++;
                    continue;
                }
                var value = new StringBuilder();
                i++;
                while (i < text.Length)
                {
                    if (text[i] == '\'')
                    {
                        if (i + 1 < text.Length && text[i + 1] == '\'')
                        {
                            value.Append('\'');
                            i += 2;
                            continue;
                        }
                        i++;
                        break;
                    }
                    value.Append(text[i]);
                    i++;
                }
                result.Add(value.ToString());
            }
            return result;
        }

        /// <summary>
        /// SQL condition: the employee (column given) is in a department linked to the user in
        /// UsersDepartment, or the user has no department links at all. Uses @idUsers.
        /// </summary>
        private static string UserDepartmentsCondition(string departmentColumn)
        {
            return "(NOT EXISTS (SELECT 1 FROM UsersDepartment udx WHERE udx.deletedAt IS NULL AND udx.idUsers = @idUsers) OR "
                + departmentColumn + " IN (SELECT ud.idDepartment FROM UsersDepartment ud WHERE ud.deletedAt IS NULL AND ud.idUsers = @idUsers))";
        }

        #endregion
    }
}
