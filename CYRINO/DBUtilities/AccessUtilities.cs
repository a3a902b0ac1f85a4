/*
 * Runs OleDb commands against the data source named by the caller's connection string. Each call
 * opens its own connection and releases it before returning, except where a reader or an adapter
 * takes charge of it. Results come back as a filled DataSet, a forward-only reader, a scalar
 * converted to a string, or nothing at all for non-queries, and every command gets a 300-second
 * timeout. The parameter overloads attach the caller's OleDbParameter objects and detach them
 * again afterwards.
 */
using System.Data;
using System.Data.OleDb;


namespace CYRINO.DBUtilities
{
    public static class AccessUtilities
    {
        public static DataSet GetDataSet(string strConnectionString, string strSQL)
        {
            // The adapter opens the closed connection for Fill and closes it again afterwards, so
            // no explicit Open or Close is needed; the DataSet gets one table per result set.
            var dataSet = new DataSet("DataSet");
            var cnn = new OleDbConnection(strConnectionString);
            var cmd = new OleDbCommand(strSQL, cnn);
            // CommandTimeout counts seconds, so a query may run up to five minutes before it
            // fails.
            cmd.CommandTimeout = 300;

            var adp = new OleDbDataAdapter(cmd);
            adp.Fill(dataSet);
            return dataSet;
        }


        public static OleDbDataReader GetDataReader(string strConnectionString, string strSQL)
        {
            var cnn = new OleDbConnection();
            var cmd = new OleDbCommand();

            cnn.ConnectionString = strConnectionString;
            cnn.Open();
            cmd.CommandText = strSQL;
            cmd.CommandTimeout = 300;
            cmd.Connection = cnn;
            OleDbDataReader dr;
            try
            {
                // CloseConnection ties the connection to the reader, so the caller must close or
                // dispose the returned reader to close the connection opened above.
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


        public static string GetScalar(string strConnectionString, string strSQL)
        {
            var cnn = new OleDbConnection();
            var cmd = new OleDbCommand();

            cnn.ConnectionString = strConnectionString;
            cnn.Open();
            cmd.CommandText = strSQL;
            cmd.CommandTimeout = 300;

            cmd.Connection = cnn;
            // ExecuteScalar returns null when the query yields no rows; that and a DBNull first
            // column both give an empty string.
            string returnValue;
            try
            {
                returnValue = System.Convert.ToString(cmd.ExecuteScalar());
            }
            finally
            {
                cnn.Close();
            }
            return returnValue;
        }


        public static string GetScalar(string strConnectionString, string strStoredProcedureName,
            params OleDbParameter[] cmdParams)
        {
            var cnn = new OleDbConnection();
            var cmd = new OleDbCommand();

            cnn.ConnectionString = strConnectionString;
            cnn.Open();
            cmd.CommandText = strStoredProcedureName;
            // StoredProcedure makes the provider call the procedure by name instead of treating
            // CommandText as a query; a missing row or DBNull still yields an empty string.
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = 300;

            cmd.Connection = cnn;
            // The params array is null only when a caller passes null explicitly, and then the
            // command runs with no parameters.
            if (!(cmdParams == null))
            {
                foreach (var cmdParameter in cmdParams)
                {
                    cmd.Parameters.Add(cmdParameter);
                }
            }
            string returnValue;
            try
            {
                returnValue = System.Convert.ToString(cmd.ExecuteScalar());
            }
            finally
            {
                // A parameter object can belong to only one parameter collection at a time, so
                // clearing detaches the caller's objects and lets them be reused with another
                // command.
                cmd.Parameters.Clear();
                cnn.Close();
            }
            return returnValue;
        }


        public static void ExecSQL(string strConnectionString, string strSQL)
        {
            var cnn = new OleDbConnection();
            var cmd = new OleDbCommand();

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


        public static void ExecSQL(string strConnectionString, string strStoredProcedureName,
            params OleDbParameter[] cmdParams)
        {
            var cnn = new OleDbConnection();
            var cmd = new OleDbCommand();

            cnn.ConnectionString = strConnectionString;
            cnn.Open();
            cmd.CommandText = strStoredProcedureName;
            // CommandType.Text sends the string as command text, and OleDb binds the added
            // parameters to '?' placeholders by position in array order.
            cmd.CommandType = CommandType.Text;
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
                cmd.Parameters.Clear();
                cnn.Close();
            }
        }
    }
}
