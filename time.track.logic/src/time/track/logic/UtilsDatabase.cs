/*
 * Static helpers for SQL Server: testing a connection, checking for and creating a database,
 * running setup or update scripts batch by batch, and reading or writing the version row in
 * DBVersion for app 'time'. Each method opens and disposes its own connection, so the methods
 * share no state. Except for CheckDatabaseExists, failures come back as return values such as
 * false, -1 or an empty string, in most cases after logging through AppLog.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.ApplicationBlocks.Data;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using track.infrastructure.logging;

namespace time.track.logic
{
    public class UtilsDatabase
    {
        /// <summary>
        /// Returns false only for a SqlException from Open; other exceptions, such as a malformed
        /// connection string rejected by the constructor, reach the caller.
        /// </summary>
        public static bool TestSqlConnection(string masterConnection)
        {
            using (SqlConnection conn = new SqlConnection(masterConnection))
            {
                try
                {
                    conn.Open();
                    return true;
                }
                catch (SqlException)
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Returns true when sys.databases gives at least one row for the name. Nothing is caught
        /// here, so connection or query errors reach the caller; a null name is sent as an empty
        /// string.
        /// </summary>
        public static bool CheckDatabaseExists(string masterConnection, string database)
        {
            string sqlCreateDBQuery;
            DataSet lDataSet = null;
            sqlCreateDBQuery = "SELECT database_id FROM sys.databases WHERE Name = @name; ";

            using (SqlConnection conn = new SqlConnection(masterConnection))
            {
                lDataSet = SqlHelper.ExecuteDataset(conn, CommandType.Text, sqlCreateDBQuery,
                    new SqlParameter("@name", (object)database ?? string.Empty));
            }


            if (lDataSet != null)
            {
                if (lDataSet.Tables.Count > 0 && lDataSet.Tables[0].Rows.Count>0)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Returns 1 on success, also when the database already exists and nothing is created, and
        /// -1 after logging on failure. QUOTENAME brackets the name so the dynamic CREATE DATABASE
        /// treats it as one identifier.
        /// </summary>
        public static int CreateDatabase(string masterConnection, string database)
        {
            string sqlCreateDBQuery;
            int roles = 1;
            sqlCreateDBQuery = "IF NOT EXISTS(SELECT * FROM sys.databases WHERE name = @name) BEGIN DECLARE @sql nvarchar(max) = N'CREATE DATABASE ' + QUOTENAME(@name); EXEC(@sql); END; ";

            try
            {
                using (SqlConnection conn = new SqlConnection(masterConnection))
                {
                    SqlHelper.ExecuteScalar(conn, CommandType.Text, sqlCreateDBQuery,
                        new SqlParameter("@name", (object)database ?? DBNull.Value));
                }
            }
            catch (Exception e)
            {
                roles = -1;
                AppLog.Log.Debug("ExecuteScalar: " + sqlCreateDBQuery);
                AppLog.Log.Error("ExecuteScalar: " + e.Message, e);
            }
            
            return roles;
        }

        /// <summary>
        /// The option picks the script under path\Database: 0 is sql.sql, 1 is data.sql, 2 is a
        /// data file chosen by language (AO, MZ, else PT), 3 is update.sql, 4 is customsql.sql and
        /// 5 is customupdate.sql. Returns 1 when every batch runs, 0 when an optional custom file
        /// is absent, -2 when the script cannot be read or prepared, and -1 when a batch fails.
        /// </summary>
        public static int RunScripts(string connectionString, int option, string path, string language, string database)
        {
            // For example, C:\app becomes C:\app\ so that file names join directly as
            // C:\app\Database\sql.sql.
            if (!path.EndsWith("\\")) path += "\\";
            FileInfo f = null;
            string sqlContent=string.Empty;
            if (option == 0)
            {
                f = new FileInfo(path + "Database\\sql.sql");
            }
            else if (option == 1)
            {
                f = new FileInfo(path + "Database\\data.sql");
            }
            else if (option == 2)
            {
                if (language == "AO")
                {
                    f = new FileInfo(path + "Database\\AO_data.sql");
                }
                else if (language == "MZ")
                {
                    f = new FileInfo(string.Format(path + "\\Database\\MZ_data.sql", language));
                }
                else
                {
                    f = new FileInfo(path + "Database\\PT_data.sql");
                }
            }
            else if (option == 3)
            {
                f = new FileInfo(path + "Database\\update.sql");
            }
            else if (option == 4)
            {
                // A missing custom file is not an error: the method returns 0 without touching the
                // database.
                if (!File.Exists(path + "Database\\customsql.sql")) return 0; 
                f = new FileInfo(path + "Database\\customsql.sql");
            }
            else if (option == 5)
            {
                if (!File.Exists(path + "Database\\customupdate.sql")) return 0;
                f = new FileInfo(path + "Database\\customupdate.sql");
            }
            int r;

            try
            {
                // Any option outside 0 to 5 leaves f null, so f.FullName throws here and the
                // method returns -2.
                using (StreamReader sr = new StreamReader(f.FullName, System.Text.Encoding.GetEncoding(1252)))
                {
                    sqlContent = sr.ReadToEnd();
                }

                // Every DB_NAME placeholder becomes the target database name. Otherwise a script
                // that opens with USE loses all text before its first IF, so it runs against the
                // connection's own database; with no IF, IndexOf gives -1, Remove throws and the
                // method returns -2.
                if (sqlContent.Contains("DB_NAME"))
                {
                    sqlContent = sqlContent.Replace("DB_NAME", database);
                }
                else if (sqlContent.StartsWith("USE "))
                {
                    sqlContent = sqlContent.Remove(0, sqlContent.IndexOf("IF"));
                }

            } catch (Exception ex)
            {
                AppLog.Log.Error("Cannot load Update Script!! ", ex);
                return -2;
            }
            r = 1;
            try
            {
                // Only the exact text " GO ", with a space on each side, splits batches; a GO
                // between line breaks does not.
                string[] splitters = new string[] { " GO " };
                string[] arrayTemp = sqlContent.Split(splitters, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < arrayTemp.Length; i++)
                {
                    // Fragments that hold only line breaks or comment lines are skipped. A
                    // fragment with code after a leading comment is run.
                    if (HasStatements(arrayTemp[i]))
                    {
                        AppLog.Log.Debug(string.Format("{0}/{1}> [{2}]", i + 1, arrayTemp.Length - 1, arrayTemp[i]));
                        try
                        {
                            // Each batch uses a fresh connection and no transaction spans the
                            // batches, so batches run before a failure stay applied.
                            using (SqlConnection conn = new SqlConnection(connectionString))
                            {
                                conn.Open();
                                using (SqlCommand lCommand = new SqlCommand(arrayTemp[i], conn))
                                {
                                    lCommand.CommandType = CommandType.Text;
                                    lCommand.CommandTimeout = 600;
                                    lCommand.ExecuteScalar();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            string msgLog = string.Format("bool ProcessDump(Session pXpoSession, string pFilename, " + "string pCommandSeparator, Dictionary<string, string> pReplaceables) :: " + "Error executing Sql Command: [{0}]{1}Exception: [{2}]",
                                arrayTemp[i], Environment.NewLine, ex.Message);
                            AppLog.Log.Error(string.Format("{0} : {1}", msgLog, ex.Message),  ex);
                            // HACK -> para passar esta instruçao que já nao se utiliza dá erro na sql
                            if (arrayTemp[i].Contains("select * from sys.columns where Name = N'radius' and Object_ID = Object_ID(N'Zones')")) continue;
                            // Any other failing batch ends the run with -1; later batches are not
                            // tried.
                            return -1;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                r = -1;
                AppLog.Log.Debug("ExecuteScalar: " + sqlContent);
                AppLog.Log.Error("ExecuteScalar: " + e.Message, e);
            }
            return r;
            
        }
        /// <summary>
        /// Returns true when any line, once trimmed, is non-empty and does not start with --. "--
        /// note\nSELECT 1" gives true; "\r\n-- a\r\n" gives false. Block comments count as
        /// statements.
        /// </summary>
        private static bool HasStatements(string batch)
        {
            foreach (string line in batch.Split('\n'))
            {
                string t = line.Trim();
                if (t.Length > 0 && !t.StartsWith("--")) return true;
            }
            return false;
        }

        /// <summary>
        /// Returns 1 even when no DBVersion row has app 'time' and nothing changes, and -1 after
        /// logging on error.
        /// </summary>
        public static int UpdateDatabaseVersion(string connectionString, string version)
        {
            string sqlQuery = "UPDATE DBVersion SET version = @version WHERE app = 'time' ";
            int r = 1;
            try
            {
                using (SqlConnection conn = new SqlConnection(connectionString))
                {
                    SqlHelper.ExecuteScalar(conn, CommandType.Text, sqlQuery,
                        new SqlParameter("@version", (object)version ?? string.Empty));
                }
            }
            catch (Exception e)
            {
                r = -1;
                AppLog.Log.Debug("ExecuteScalar: " + sqlQuery);
                AppLog.Log.Error("ExecuteScalar: " + e.Message, e);
            }

            return r;


        }

        /// <summary>
        /// Returns the first column of the first matching row, so the result depends on the column
        /// order of DBVersion under SELECT *. Returns an empty string on error or when no row
        /// exists.
        /// </summary>
        public static string GetDatabaseVersion(string connectionString)
        {
            string sqlQuery = "SELECT * FROM DBVersion WHERE app = 'time' "  ;
            DataSet ds = null;
            try
            {
                using (SqlConnection conn = new SqlConnection(connectionString))
                {
                    ds = SqlHelper.ExecuteDataset(conn, CommandType.Text, sqlQuery);
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Debug("GetFromDB: " + sqlQuery);
                AppLog.Log.Error("GetFromDB: " + e.Message, e);
            }


            if (ds != null)
            {
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    return ds.Tables[0].Rows[0][0].ToString();
                }
            }

            return "";
        }
        
        /// <summary>
        /// Returns the row count of Accounts, or -1 on error and also when the table is empty, so
        /// zero accounts is never returned as 0.
        /// </summary>
        public static int GetCloudClients(string connectionString)
        {
            string sqlQuery = "SELECT * FROM Accounts";

            try
            {

                DataSet ds = null;

                using (SqlConnection conn = new SqlConnection(connectionString))
                {
                    ds = SqlHelper.ExecuteDataset(conn, CommandType.Text, sqlQuery);
                }

                if (ds != null)
                {
                    if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        return ds.Tables[0].Rows.Count;
                    }
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Debug("GetFromDB: " + sqlQuery);
                AppLog.Log.Error("GetFromDB: " + e.Message, e);
            }

            return -1;
        }

    }

}
