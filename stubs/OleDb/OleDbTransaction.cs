// Replacement for System.Data.OleDb's transaction (stand-in for the Access database engine): a
// SQLite transaction on the connection's file. Only the members this program calls.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbTransaction
    {
        internal SqliteTransaction Inner;

        internal OleDbTransaction(OleDbConnection oConnection)
        {
            Connection = oConnection;
            Inner = oConnection.Inner.BeginTransaction();
        }

        public OleDbConnection Connection { get; private set; }

        /// <summary>
        /// Keeps the changes; a connection closed before this rolls them back.
        /// </summary>
        public void Commit()
        {
            Inner.Commit();
        }
    }
}
