/*
 * Runs SQL Server commands through SqlClient, with each call opening its own connection and
 * releasing it before returning, unless a reader or an adapter owns it. Most operations come in
 * pairs: one overload takes a connection string and the other gets it from GetConnectionString.
 * Results come back as a DataSet, a forward-only reader, a scalar as a string, or nothing for
 * non-queries, and every command has a 300-second timeout. The stored-procedure overloads attach
 * the caller's SqlParameter objects and detach them in a finally block. GetOracleDataSet fills a
 * DataSet through OleDb instead.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using CYRINO.GlobalUtilities;

namespace CYRINO.DBUtilities
{
    public static class DBUtilities
    {
        public static DataSet GetSQLDataSet(string strConnectionString, string strSQL)
        {
            var dataSet = new DataSet("DataSet");
            var cnn = new SqlConnection(strConnectionString);
            var cmd = new SqlCommand(strSQL, cnn);
            cmd.CommandTimeout = 300;

            var adp = new SqlDataAdapter(cmd);
            // Fill opens the closed connection and closes it again afterwards, so the connection
            // is not left open once the DataSet is returned.
            adp.Fill(dataSet);
            return dataSet;
        }


        public static DataSet GetSQLDataSet(string strSQL)
        {
            return GetSQLDataSet(GetConnectionString(), strSQL);
        }


        public static SqlDataReader GetSQLDataReader(string strConnectionString, string strSQL)
        {
            var cnn = new SqlConnection();
            var cmd = new SqlCommand();

            cnn.ConnectionString = strConnectionString;
            cnn.Open();
            cmd.CommandText = strSQL;
            cmd.CommandTimeout = 300;
            cmd.Connection = cnn;
            SqlDataReader dr;
            try
            {
                // Closing or disposing the returned reader also closes this connection, and until
                // the caller does that the connection stays open.
                dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // No reader holds the connection yet, so it is closed here.
                cnn.Close();
                throw;
            }
            return dr;
        }


        /// <summary>
        /// Same as the overload above, but with the connection string taken from
        /// GetConnectionString.
        /// </summary>
        public static SqlDataReader GetSQLDataReader(string strSQL)
        {
            return GetSQLDataReader(GetConnectionString(), strSQL);
        }


        public static SqlDataReader GetSQLDataReader(string strSQL, CommandBehavior cmbBehavior)
        {
            var cnn = new SqlConnection();
            var cmd = new SqlCommand();

            cnn.ConnectionString = GetConnectionString();
            cnn.Open();
            cmd.CommandText = strSQL;
            cmd.CommandTimeout = 300;
            cmd.Connection = cnn;
            SqlDataReader dr;
            try
            {
                // CloseConnection is OR-ed into whatever flags the caller passes, so the reader
                // always owns the connection; passing SingleRow, for example, runs with SingleRow
                // | CloseConnection.
                dr = cmd.ExecuteReader(cmbBehavior | CommandBehavior.CloseConnection);
            }
            catch
            {
                // No reader holds the connection yet, so it is closed here.
                cnn.Close();
                throw;
            }
            return dr;
        }


        public static string GetSQLScalar(string strConnectionString, string strSQL)
        {
            var cnn = new SqlConnection();
            var cmd = new SqlCommand();

            cnn.ConnectionString = strConnectionString;
            cnn.Open();
            cmd.CommandText = strSQL;
            cmd.CommandTimeout = 300;

            cmd.Connection = cnn;
            string returnValue;
            try
            {
                // No row and DBNull both become an empty string here too, and the finally block
                // closes the connection even when the query throws.
                returnValue = System.Convert.ToString(cmd.ExecuteScalar());
            }
            finally
            {
                cnn.Close();
            }
            return returnValue;
        }


        public static string GetSQLScalar(string strSQL)
        {
            return GetSQLScalar(GetConnectionString(), strSQL);
        }


        public static string GetSQLScalar(string strConnectionString, string strStoredProcedureName,
            params SqlParameter[] cmdParams)
        {
            var cnn = new SqlConnection();
            var cmd = new SqlCommand();

            cnn.ConnectionString = strConnectionString;
            cnn.Open();
            cmd.CommandText = strStoredProcedureName;
            // StoredProcedure makes SqlClient call the procedure by name, passing each added
            // parameter by its ParameterName.
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = 300;

            cmd.Connection = cnn;
            // The params array is null only when a caller passes null explicitly, and the
            // procedure then runs without parameters.
            if (!(cmdParams == null))
            {
                foreach (var cmdParameter in cmdParams)
                {
                    cmd.Parameters.Add(cmdParameter);
                }
            }
            // No result row (null) and a DBNull value both become an empty string.
            string returnValue;
            try
            {
                returnValue = System.Convert.ToString(cmd.ExecuteScalar());
            }
            finally
            {
                // A SqlParameter can sit in only one SqlParameterCollection, so clearing lets the
                // caller pass the same objects to another call without an exception.
                cmd.Parameters.Clear();
                cnn.Close();
            }
            return returnValue;
        }


        public static string GetSQLScalar(string strStoredProcedureName, params SqlParameter[] cmdParams)
        {
            return GetSQLScalar(GetConnectionString(), strStoredProcedureName, cmdParams);
        }


        public static void ExecSQL(string strConnectionString, string strSQL)
        {
            var cnn = new SqlConnection();
            var cmd = new SqlCommand();

            cnn.ConnectionString = strConnectionString;
            cnn.Open();
            cmd.CommandText = strSQL;
            cmd.CommandTimeout = 300;

            cmd.Connection = cnn;
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                cnn.Close();
            }
        }


        public static void ExecSQL(string strSQL)
        {
            ExecSQL(GetConnectionString(), strSQL);
        }


        public static void ExecSQL(string strConnectionString, string strStoredProcedureName,
            params SqlParameter[] cmdParams)
        {
            var cnn = new SqlConnection();
            var cmd = new SqlCommand();

            cnn.ConnectionString = strConnectionString;
            cnn.Open();
            cmd.CommandText = strStoredProcedureName;
            // This overload runs the name as a stored procedure, unlike the OleDb ExecSQL overload
            // that sends it as text.
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = 300;

            cmd.Connection = cnn;
            if (!(cmdParams == null))
            {
                foreach (var cmdParameter in cmdParams)
                {
                    cmd.Parameters.Add(cmdParameter);
                }
            }
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                // Cleared for the same reason as in GetSQLScalar; output values already written to
                // the caller's parameter objects remain readable.
                cmd.Parameters.Clear();
                cnn.Close();
            }
        }


        public static void ExecSQL(string strStoredProcedureName, params SqlParameter[] cmdParams)
        {
            ExecSQL(GetConnectionString(), strStoredProcedureName, cmdParams);
        }


        /// <summary>
        /// All overloads that take no connection string get it from here, and the value comes from
        /// DBString.ConnectionString.
        /// </summary>
        public static string GetConnectionString()
        {
            return DBString.ConnectionString();
        }

        public static DataSet GetOracleDataSet(string strConnectionString, string strSQL)
        {
            var dataSet = new DataSet("DataSet");
            // OleDb is used rather than SqlClient, so the provider named in the connection string
            // decides which database is queried; Fill opens and closes the connection as in
            // GetSQLDataSet.
            var cnn = new OleDbConnection(strConnectionString);
            var cmd = new OleDbCommand(strSQL, cnn);
            cmd.CommandTimeout = 300;

            OleDbDataAdapter adp = new OleDbDataAdapter(cmd);
            adp.Fill(dataSet);
            return dataSet;
        }
    }
}
