using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ChessBank.Tests
{
    /// <summary>
    /// A fresh, empty game bank made from the shipped schema, which Program.ConnectionString then
    /// names; and a way to read its rows back without the code under test.
    /// </summary>
    public static class TestBank
    {
        public static string Dir = AppDomain.CurrentDomain.BaseDirectory;

        public static string Create()
        {
            string sFile = Path.Combine(Path.GetTempPath(), "ChessBankTest-" + Guid.NewGuid().ToString("N") + ".mdb");
            Run(sFile, File.ReadAllText(Path.Combine(Dir, "ChessBank.sql")));
            ChessBank.Program.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + sFile + ";";
            return ChessBank.Program.ConnectionString;
        }

        public static void Run(string sFile, string sSQL)
        {
            using (var cnn = new SqliteConnection("Data Source=" + sFile))
            {
                cnn.Open();
                using (var cmd = new SqliteCommand(sSQL, cnn)) cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Rows of the current bank, read straight from the SQLite file.
        /// </summary>
        public static DataTable Query(string sSQL)
        {
            string sFile = ChessBank.Program.ConnectionString.Split(new[] { "Data Source=" }, StringSplitOptions.None)[1].TrimEnd(';');
            var tbl = new DataTable();
            using (var cnn = new SqliteConnection("Data Source=" + sFile))
            using (var adp = new SqliteDataAdapter(sSQL, cnn)) adp.Fill(tbl);
            return tbl;
        }

        public static void Exec(string sSQL)
        {
            string sFile = ChessBank.Program.ConnectionString.Split(new[] { "Data Source=" }, StringSplitOptions.None)[1].TrimEnd(';');
            Run(sFile, sSQL);
        }
    }
}
