// Stand-in for Microsoft.ApplicationBlocks.Data.SqlHelper: only the overloads the program calls
// (time.track.logic/src/time/track/logic/UtilsDatabase.cs), doing the work through System.Data.SqlClient.
using System.Data;
using System.Data.SqlClient;

namespace Microsoft.ApplicationBlocks.Data
{
    public sealed class SqlHelper
    {
        private SqlHelper()
        {
        }

        /// <summary>Runs the command and returns its result sets as tables of a new DataSet.</summary>
        public static DataSet ExecuteDataset(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            // A null connection fails here with a NullReferenceException, whereas the library's
            // SqlHelper throws ArgumentNullException.
            bool opened = Open(connection);
            try
            {
                using (SqlCommand command = Prepare(connection, commandType, commandText, commandParameters))
                using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                {
                    DataSet dataSet = new DataSet();
                    adapter.Fill(dataSet);
                    command.Parameters.Clear();
                    return dataSet;
                }
            }
            finally
            {
                if (opened)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>Runs the command and returns the first column of its first row (null when there is none).</summary>
        public static object ExecuteScalar(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            bool opened = Open(connection);
            try
            {
                using (SqlCommand command = Prepare(connection, commandType, commandText, commandParameters))
                {
                    object result = command.ExecuteScalar();
                    command.Parameters.Clear();
                    return result;
                }
            }
            finally
            {
                if (opened)
                {
                    connection.Close();
                }
            }
        }

        private static bool Open(SqlConnection connection)
        {
            if (connection.State == ConnectionState.Open)
            {
                return false;
            }
            connection.Open();
            return true;
        }

        private static SqlCommand Prepare(SqlConnection connection, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            SqlCommand command = new SqlCommand(commandText, connection);
            command.CommandType = commandType;
            if (commandParameters != null)
            {
                foreach (SqlParameter parameter in commandParameters)
                {
                    // A parameter whose Value is null is added as it is, whereas the library's
                    // SqlHelper first sets input and input-output parameters with a null Value to
                    // DBNull.Value.
                    if (parameter != null)
                    {
                        command.Parameters.Add(parameter);
                    }
                }
            }
            return command;
        }
    }
}
