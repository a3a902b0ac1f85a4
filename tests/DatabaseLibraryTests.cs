using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CYRINO.DBUtilities;
using CYRINO.GlobalUtilities;
using Xunit;

namespace ChessBank.Tests
{
    /// <summary>
    /// The HR database of the lookup library: the SQL Server stand-in, in this process, on a
    /// fresh file made from the shipped HR schema; DBString names it.
    /// </summary>
    public static class HrDb
    {
        /// <summary>
        /// Zero until the first call starts the server; later calls reuse the same server and
        /// database file.
        /// </summary>
        private static int iPort;

        public static void Use()
        {
            if (iPort == 0)
            {
                var server = new SqlServerStub.TdsServer(Path.Combine(Path.GetTempPath(), "HrTest-" + Guid.NewGuid().ToString("N") + ".db"));
                server.RunScript(File.ReadAllText(Path.Combine(TestBank.Dir, "HR.sql")));
                // Start(0) returns the port the server listens on, and that port goes into the
                // server name below.
                iPort = server.Start(0);
            }
            // Host and port are joined by a comma, the form SqlClient takes in a Data Source.
            DBString.SQLServerName = "127.0.0.1," + iPort;
            DBString.SQLDatabaseName = "HR";
            DBString.SQLUserName = "sa";
            DBString.SQLPassword = "";
            DBString.IsWinAuthenticate = false;
        }
    }

    public class DatabaseLibraryTests
    {
        public DatabaseLibraryTests() { HrDb.Use(); }

        [Fact]
        public void GetSQLDataSet_ReadsRows()
        {
            DataTable tbl = DBUtilities.GetSQLDataSet("SELECT CityName FROM dbo.tblCity WHERE CountryID = 3 ORDER BY CityName").Tables[0];
            Assert.Equal(new object[] { "Lyon", "Paris" }, new[] { tbl.Rows[0][0], tbl.Rows[1][0] });
        }

        [Fact]
        public void GetSQLDataReader_ReadsRows()
        {
            using (SqlDataReader dr = DBUtilities.GetSQLDataReader("SELECT CountryCode FROM dbo.tblCountry WHERE CountryID = 4"))
            {
                Assert.True(dr.Read());
                Assert.Equal("JP", dr.GetString(0));
            }
        }

        [Fact]
        public void GetSQLScalar_GivesTheFirstValueAsText()
        {
            Assert.Equal("9", DBUtilities.GetSQLScalar("SELECT COUNT(*) FROM dbo.tblCity"));
        }

        [Fact]
        public void ExecSQL_Writes()
        {
            DBUtilities.ExecSQL("UPDATE dbo.tblEthnic SET EthnicName = N'Hoa' WHERE EthnicID = 2");
            Assert.Equal("Hoa", DBUtilities.GetSQLScalar("SELECT EthnicName FROM dbo.tblEthnic WHERE EthnicID = 2"));
        }

        [Fact]
        public void StoredProcedures_TakeTheirParameters()
        {
            DBUtilities.ExecSQL("CREATE PROCEDURE dbo.spCityCount @CountryID INT AS SELECT COUNT(*) FROM dbo.tblCity WHERE CountryID = @CountryID");
            DBUtilities.ExecSQL("CREATE PROCEDURE dbo.spRenameHospital @HospitalID INT, @HospitalName NVARCHAR(200) AS UPDATE dbo.tblHospital SET HospitalName = @HospitalName WHERE HospitalID = @HospitalID");

            // Given parameters, the name is run as a stored procedure, and the count comes back as
            // the text "3".
            Assert.Equal("3", DBUtilities.GetSQLScalar("dbo.spCityCount", new SqlParameter("@CountryID", 1)));
            DBUtilities.ExecSQL("dbo.spRenameHospital", new SqlParameter("@HospitalID", 2), new SqlParameter("@HospitalName", "Hue Central Hospital"));
            Assert.Equal("Hue Central Hospital", DBUtilities.GetSQLScalar("SELECT HospitalName FROM dbo.tblHospital WHERE HospitalID = 2"));
        }

        [Fact]
        public void ABadStatement_RaisesSqlException()
        {
            Assert.Throws<SqlException>(() => DBUtilities.GetSQLDataSet("SELECT * FROM dbo.tblNoSuchTable"));
            Assert.Throws<SqlException>(() => DBUtilities.ExecSQL("UPDATE"));
        }

        [Fact]
        public void AFailedCallGivesBackItsConnectionAndTheParameters()
        {
            // A pool of one connection: a call that kept its connection would leave the next one
            // waiting until the timeout.
            DBString.SQLPassword = ";Max Pool Size=1;Connect Timeout=2";
            // The password is written last in the connection string, so this text adds two more
            // keywords, giving "...;Password=;Max Pool Size=1;Connect Timeout=2".
            var param = new SqlParameter("@CountryID", 1);

            Assert.Throws<SqlException>(() => DBUtilities.GetSQLScalar("SELECT * FROM dbo.tblNoSuchTable"));
            Assert.Throws<SqlException>(() => DBUtilities.GetSQLScalar("dbo.spNoSuchProcedure", param));
            Assert.Throws<SqlException>(() => DBUtilities.ExecSQL("UPDATE"));
            Assert.Throws<SqlException>(() => DBUtilities.ExecSQL("dbo.spNoSuchProcedure", param));
            Assert.Throws<SqlException>(() => DBUtilities.GetSQLDataReader("SELECT * FROM dbo.tblNoSuchTable"));
            Assert.Throws<SqlException>(() => DBUtilities.GetSQLDataReader("SELECT * FROM dbo.tblNoSuchTable", CommandBehavior.Default));

            // This call succeeds only if the single pooled connection was given back by every
            // failure above. A query with no row gives an empty string.
            Assert.Equal("", DBUtilities.GetSQLScalar("SELECT CityName FROM dbo.tblCity WHERE CityID = 0"));
            // The parameter is free to go into another command.
            new SqlCommand().Parameters.Add(param);
        }

        [Fact]
        public void DBString_LoadsTheExampleSettingsAndBuildsBothConnectionStrings()
        {
            DBString.LoadConfig(Path.Combine(TestBank.Dir, "HrLookup.xml"));
            // The server, port, database and user come from HrLookup.xml. With SQL authentication,
            // the user and password end the string.
            Assert.Equal("Data Source=127.0.0.1,14330;Initial Catalog=HR;User ID=sa;Password=", DBString.ConnectionString());
            DBString.IsWinAuthenticate = true;
            Assert.Equal("Data Source=127.0.0.1,14330;Initial Catalog=HR;Integrated Security=SSPI", DBString.ConnectionString());
        }

        [Fact]
        public void Utilities_QuoteTextAndDatesForSql()
        {
            // By default the text gets the N prefix and each quote is doubled. Passing false drops
            // the N, and empty text gives two quotes.
            Assert.Equal("N'abc''cba'", Utilities.CDBStr("abc'cba"));
            Assert.Equal("'abc''cba'", Utilities.CDBStr("abc'cba", false));
            Assert.Equal("''", Utilities.CDBStr(""));
            CultureInfo ciOld = Thread.CurrentThread.CurrentCulture;
            try
            {
                // The same text whatever the machine's culture puts first, the day or the month.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                // The date is written as yyyyMMdd and the time of day is dropped.
                Assert.Equal("'20000212'", Utilities.CDBDate(new DateTime(2000, 2, 12, 15, 30, 0)));
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
                Assert.Equal("'20000212'", Utilities.CDBDate(new DateTime(2000, 2, 12)));
            }
            finally { Thread.CurrentThread.CurrentCulture = ciOld; }
            // Null becomes 0, and any other value passes through unchanged.
            Assert.Equal(0, Utilities.CDBLNull(null));
            Assert.Equal(7, Utilities.CDBLNull(7));
        }

        [Fact]
        public void ClearDataOnForm_ClearsTextBoxesOnTheFormAndInGroupBoxesOnly()
        {
            var frm = new Form { Tag = "form" };
            var txtTop = new TextBox { Text = "a", Tag = "1" };
            var grp = new GroupBox();
            var txtInGroup = new TextBox { Text = "b", Tag = "2" };
            var pnl = new Panel();
            var txtInPanel = new TextBox { Text = "c", Tag = "3" };
            grp.Controls.Add(txtInGroup);
            pnl.Controls.Add(txtInPanel);
            frm.Controls.AddRange(new Control[] { txtTop, grp, pnl });

            Utilities.ClearDataOnForm(frm);

            // The Tags are cleared too, the form's own included. The TextBox inside the Panel
            // keeps both its text and its tag.
            Assert.Equal(new object[] { "", "", "", "", "" }, new object[] { frm.Tag, txtTop.Text, txtTop.Tag, txtInGroup.Text, txtInGroup.Tag });
            Assert.Equal(new object[] { "c", "3" }, new object[] { txtInPanel.Text, txtInPanel.Tag });
        }
    }
}
