// Replacement for System.Data.OleDb's connection (stand-in for the Access database engine, which
// can't be had here): it opens the file that "Data Source" names as a SQLite database through
// Mono.Data.Sqlite. Only the members this program calls.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        private string _ConnectionString = "";
        internal SqliteConnection Inner;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string sConnectionString)
        {
            ConnectionString = sConnectionString;
        }

        public string ConnectionString
        {
            get { return _ConnectionString; }
            set { _ConnectionString = value; }
        }

        public ConnectionState State
        {
            get { return Inner == null ? ConnectionState.Closed : Inner.State; }
        }

        /// <summary>
        /// The file is the "Data Source" of the connection string, its backslashes turned into
        /// slashes. A missing file fails, as it does under the real engine; the provider and
        /// password parts are not used.
        /// </summary>
        public void Open()
        {
            var builder = new DbConnectionStringBuilder();
            builder.ConnectionString = _ConnectionString;
            string sFile = builder.ContainsKey("Data Source") ? builder["Data Source"].ToString().Replace('\\', '/') : "";
            if (!File.Exists(sFile))
            {
                throw new FileNotFoundException("Could not find file '" + sFile + "'.", sFile);
            }
            Inner = new SqliteConnection("Data Source=" + sFile);
            Inner.Open();
        }

        public OleDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(this);
        }

        public void Close()
        {
            if (Inner != null)
            {
                Inner.Close();
            }
        }

        public void Dispose()
        {
            if (Inner != null)
            {
                Inner.Dispose();
                Inner = null;
            }
        }
    }
}
