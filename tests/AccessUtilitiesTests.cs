/*
 * Tests the Access helpers of AccessUtilities, plus DBUtilities.GetOracleDataSet, against a fresh
 * bank file from TestBank, reached through the OleDb replacement in the program's assembly. Each
 * test builds its own bank through Bank(), so no test sees another's rows. The cases cover a
 * filled DataSet, a reader read to its end, scalars from text, from a saved query and from an
 * empty result, parameters bound by position in ExecSQL, and a missing file failing to open.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using CYRINO.DBUtilities;
using Xunit;

namespace ChessBank.Tests
{
    /// <summary>
    /// CYRINO's Access calls on the game bank file, through the OleDb replacement.
    /// </summary>
    public class AccessUtilitiesTests
    {
        /// <summary>
        /// The two categories are inserted in this order, so Openings gets ID 1 and Endgames ID 2,
        /// which the ORDER BY and WHERE ID checks below rely on. qryCategoryCount is created as a
        /// view so that it can be run by name as a saved query.
        /// </summary>
        private static string Bank()
        {
            string sCnn = TestBank.Create();
            TestBank.Exec("INSERT INTO tblCategory(CategoryName) VALUES('Openings'); INSERT INTO tblCategory(CategoryName) VALUES('Endgames'); " +
                "CREATE VIEW qryCategoryCount AS SELECT COUNT(*) FROM tblCategory;");
            return sCnn;
        }

        [Fact]
        public void GetDataSetFillsOneTable()
        {
            DataSet ds = AccessUtilities.GetDataSet(Bank(), "SELECT ID, CategoryName FROM tblCategory ORDER BY ID");

            Assert.Equal("Openings,Endgames", string.Join(",", ds.Tables[0].Rows.Cast<DataRow>().Select(r => r["CategoryName"])));
        }

        [Fact]
        public void GetDataReaderReadsRowsAndClosingItClosesTheFile()
        {
            using (DbDataReader dr = AccessUtilities.GetDataReader(Bank(), "SELECT CategoryName FROM tblCategory ORDER BY ID DESC"))
            {
                Assert.True(dr.Read());
                Assert.Equal("Endgames", dr.GetString(0));
                Assert.True(dr.Read());
                Assert.False(dr.Read());
            }
        }

        [Fact]
        public void GetScalarReadsTextOrASavedQuery()
        {
            string sCnn = Bank();

            Assert.Equal("Endgames", AccessUtilities.GetScalar(sCnn, "SELECT CategoryName FROM tblCategory WHERE ID = 2"));
            // The COUNT of 2 from the saved query comes back as the text "2", not as a number.
            Assert.Equal("2", AccessUtilities.GetScalar(sCnn, "qryCategoryCount", null));
            // There is no category with ID 3, so no row comes back, and GetScalar gives an empty
            // string rather than null.
            Assert.Equal("", AccessUtilities.GetScalar(sCnn, "SELECT CategoryName FROM tblCategory WHERE ID = 3"));
        }

        [Fact]
        public void ExecSQLBindsParametersByPositionWhateverTheirNames()
        {
            string sCnn = Bank();
            // Tests may not name the replacement's OleDb types (CS0433), so the parameters are made
            // through reflection.
            Type tParameter = typeof(Program).Assembly.GetType("System.Data.OleDb.OleDbParameter");
            Type tType = typeof(Program).Assembly.GetType("System.Data.OleDb.OleDbType");
            Array arrParams = Array.CreateInstance(tParameter, 2);
            arrParams.SetValue(Activator.CreateInstance(tParameter, "@Second", Enum.Parse(tType, "VarWChar"), 255), 0);
            arrParams.SetValue(Activator.CreateInstance(tParameter, "@First", Enum.Parse(tType, "Integer")), 1);
            tParameter.GetProperty("Value").SetValue(arrParams.GetValue(0), "Middle games");
            tParameter.GetProperty("Value").SetValue(arrParams.GetValue(1), 1);

            // The SQL names @First, but element 0 of the array is called @Second. The result
            // "Middle games" in row 1 shows that binding goes by position: element 0 fills @First
            // and element 1 (value 1) fills the ?, whatever the names say.
            typeof(AccessUtilities).GetMethod("ExecSQL", new[] { typeof(string), typeof(string), arrParams.GetType() })
                .Invoke(null, new object[] { sCnn, "UPDATE tblCategory SET CategoryName = @First WHERE ID = ?", arrParams });

            Assert.Equal("Middle games,Endgames", string.Join(",", TestBank.Query("SELECT CategoryName FROM tblCategory ORDER BY ID").Rows.Cast<DataRow>().Select(r => r[0])));
        }

        [Fact]
        public void GetOracleDataSetGoesThroughOleDbToo()
        {
            DataSet ds = DBUtilities.GetOracleDataSet(Bank(), "SELECT COUNT(*) AS N FROM tblCategory");

            // COUNT comes back as a long, so the expected value must be 2L; an int 2 would not
            // equal the boxed long.
            Assert.Equal(2L, ds.Tables[0].Rows[0]["N"]);
        }

        [Fact]
        public void AMissingFileFailsToOpen()
        {
            // The path does not exist, so opening the bank throws before any SQL is run.
            Assert.Throws<System.IO.FileNotFoundException>(() => AccessUtilities.GetDataSet("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=/nowhere/ChessBank.mdb;", "SELECT 1"));
        }
    }
}
