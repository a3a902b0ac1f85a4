// Replacement for System.Data.OleDb's command (stand-in for the Access database engine): it runs
// the SQL on the connection's SQLite file through Mono.Data.Sqlite.
using System;
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbCommand : IDisposable
    {
        public OleDbCommand()
        {
            CommandText = "";
            CommandType = CommandType.Text;
            Parameters = new OleDbParameterCollection();
        }

        public OleDbCommand(string sCommandText, OleDbConnection oConnection)
            : this()
        {
            CommandText = sCommandText;
            Connection = oConnection;
        }

        public string CommandText { get; set; }
        public CommandType CommandType { get; set; }
        public int CommandTimeout { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbTransaction Transaction { get; set; }
        public OleDbParameterCollection Parameters { get; private set; }

        /// <summary>
        /// Builds the SQLite command on the open connection. As under OLE DB, each "@name" or "?"
        /// placeholder outside a quoted literal takes the next parameter in order, whatever its
        /// name. A stored procedure is the saved query of that name, a view in the file.
        /// </summary>
        internal SqliteCommand ToSqlite()
        {
            string sSQL = CommandText;
            if (CommandType == CommandType.StoredProcedure)
            {
                sSQL = "SELECT * FROM \"" + CommandText + "\"";
            }
            int iNext = 0;
            sSQL = Regex.Replace(sSQL, @"'(?:[^']|'')*'|@\w+|\?", m => m.Value.StartsWith("'") ? m.Value : "@p" + iNext++);
            var cmd = new SqliteCommand(sSQL, Connection.Inner, Transaction == null ? null : Transaction.Inner);
            for (int i = 0; i < iNext && i < Parameters.Count; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, Parameters[i].Value ?? DBNull.Value);
            }
            return cmd;
        }

        public int ExecuteNonQuery()
        {
            using (var cmd = ToSqlite())
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public object ExecuteScalar()
        {
            using (var cmd = ToSqlite())
            {
                return cmd.ExecuteScalar();
            }
        }

        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            return new OleDbDataReader(ToSqlite().ExecuteReader(behavior));
        }

        public void Dispose()
        {
        }
    }
}
