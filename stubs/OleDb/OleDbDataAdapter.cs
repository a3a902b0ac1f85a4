// Replacement for System.Data.OleDb's data adapter (stand-in for the Access database engine):
// Fill opens the connection when it is closed and closes it again, as the real one does.
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbDataAdapter : IDisposable
    {
        private OleDbCommand _SelectCommand;

        public OleDbDataAdapter(OleDbCommand oSelectCommand)
        {
            _SelectCommand = oSelectCommand;
        }

        public int Fill(DataSet dataSet)
        {
            OleDbConnection cnn = _SelectCommand.Connection;
            bool bOpened = cnn.State != ConnectionState.Open;
            if (bOpened)
            {
                cnn.Open();
            }
            try
            {
                using (var adp = new SqliteDataAdapter(_SelectCommand.ToSqlite()))
                {
                    return adp.Fill(dataSet);
                }
            }
            finally
            {
                if (bOpened)
                {
                    cnn.Dispose();
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
