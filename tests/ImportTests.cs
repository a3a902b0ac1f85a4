/*
 * Runs the import window over the sample ccf and pgn folders under the test bank directory. It
 * checks the rows written, the closing message and the ImportXiangqi.txt log beside the
 * executable. Import creates a fresh bank, deletes any old log, shows the window, sets folder and
 * file type, and clicks Import. It returns the one dialog text followed by the log contents, so
 * each test asserts on one string plus queries. An optional callback lets a test act on the window
 * while the first file is being imported.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ChessBank.Forms;
using Xunit;

namespace ChessBank.Tests
{
    /// <summary>
    /// frmImportXiangqi as the main window's menu opens it: pick a folder, choose the file type,
    /// press Import.
    /// </summary>
    public class ImportTests
    {
        private static string Import(string sFolder, bool bPgn, Action<frmImportXiangqi> whileImporting = null)
        {
            TestBank.Create();
            string sLog = Path.Combine(Application.StartupPath, "ImportXiangqi.txt");
            // Deleting first means any log read afterwards was written by this import alone.
            File.Delete(sLog);
            using (var frm = new frmImportXiangqi())
            {
                frm.Show();
                ((TextBox)frm.Controls.Find("txtFolder", true)[0]).Text = sFolder;
                ((RadioButton)frm.Controls.Find(bPgn ? "rbtnPgn" : "rbtnCcf", true)[0]).Checked = true;
                if (whileImporting != null)
                {
                    // A click that arrives while the first file is imported, as the folder loop lets it.
                    Label lblDescription = (Label)frm.Controls.Find("lblDescription", true)[0];
                    // The handler unhooks itself on the first description change, so the callback
                    // runs once; BeginInvoke queues it on the window's message loop instead of
                    // running it inside the change event.
                    EventHandler once = null;
                    once = (s, e) => { lblDescription.TextChanged -= once; frm.BeginInvoke(new Action(() => whileImporting(frm))); };
                    lblDescription.TextChanged += once;
                }
                // Exactly one dialog is allowed: the finishing or error message box.
                var seen = Dialogs.Answer(() => ((Button)frm.Controls.Find("btnOK", true)[0]).PerformClick());
                Assert.Single(seen);
                // With no log file only the dialog text is returned.
                return seen[0] + "\n" + (File.Exists(sLog) ? File.ReadAllText(sLog) : "");
            }
        }

        [Fact]
        public void CcfFolderBecomesGameRowsAndTheBrokenFileIsLogged()
        {
            string sOut = Import(Path.Combine(TestBank.Dir, "Data", "ccf"), false);

            Assert.StartsWith("Import: Finished importing xiangqi games from .ccf folder", sOut);
            // The broken file is logged by full path, yet the import goes on and the two good
            // games still land.
            Assert.Contains("Error at file:" + Path.Combine(TestBank.Dir, "Data", "ccf", "broken.ccf"), sOut);
            var rows = TestBank.Query("SELECT * FROM tblXiangqi ORDER BY FirstPlayer").Rows;
            Assert.Equal(2, rows.Count);
            // Ordered by first player, so row 0 is the game with event, round and date, and row 1
            // the one whose missing tags are stored as empty strings.
            Assert.Equal(new object[] { "Le Van A", "Tran Thi B", "1. C2.5 h8+7 2. H2+3 r9.8 3. R1.2 h2+3", "W", "Spring Cup", "3", "2009.04.12" },
                new[] { "FirstPlayer", "SecondPlayer", "MoveList", "Result", "Event", "Round", "PlayDate" }.Select(c => rows[0][c]).ToArray());
            Assert.Equal(new object[] { "Nguyen C", "Pham D", "1. P7+1 p7+1 2. H8+7 h8+7", "D", "", "", "" },
                new[] { "FirstPlayer", "SecondPlayer", "MoveList", "Result", "Event", "Round", "PlayDate" }.Select(c => rows[1][c]).ToArray());
        }

        [Fact]
        public void ImportAndCancelAreOffWhileAFolderIsImported()
        {
            // Import and Cancel clicked mid-import must do nothing: the window stays open and the
            // folder is not imported twice, which the count of two rows checks.
            string sOut = Import(Path.Combine(TestBank.Dir, "Data", "ccf"), false, frm =>
            {
                ((Button)frm.Controls.Find("btnOK", true)[0]).PerformClick();
                ((Button)frm.Controls.Find("btnCancel", true)[0]).PerformClick();
                Assert.True(frm.Visible);
            });

            Assert.StartsWith("Import: Finished importing xiangqi games from .ccf folder", sOut);
            Assert.Equal(2, TestBank.Query("SELECT * FROM tblXiangqi").Rows.Count);
        }

        [Fact]
        public void PgnFolderBecomesQuizRows()
        {
            string sOut = Import(Path.Combine(TestBank.Dir, "Data", "pgn"), true);

            Assert.StartsWith("Import: Finished importing xiangqi quizzes from .pgn folder", sOut);
            Assert.Contains("broken.pgn", sOut);
            // RedFirst descending puts the red-to-move quiz (T) before the black-to-move one (F).
            var rows = TestBank.Query("SELECT Fen, RedFirst, Result, MoveList FROM tblXiangqiQuiz ORDER BY RedFirst DESC").Rows;
            Assert.Equal(2, rows.Count);
            Assert.Equal(new object[] { "3k5/9/9/9/9/9/9/9/4R4/4K4", "T", "W" }, rows[0].ItemArray.Take(3).ToArray());
            // The comment between two moves leaves both its spaces; the viewer drops all white space.
            Assert.Equal("R5+7 K4.5 R5.6", System.Text.RegularExpressions.Regex.Replace(rows[0]["MoveList"].ToString(), @"\s+", " ").Trim());
            Assert.Equal(new object[] { "rnbakabnr/9/1c5c1/p1p1p1p1p/9/9/P1P1P1P1P/1C5C1/9/RNBAKABNR", "F", "L" }, rows[1].ItemArray.Take(3).ToArray());
            // This list is only trimmed, so its inner spacing must already be single spaces.
            Assert.Equal("C8.5 C2.5 H8+7", rows[1]["MoveList"].ToString().Trim());
        }

        [Fact]
        public void EmptyFolderPathGoesToTheErrorHandler()
        {
            string sOut = Import("", false);

            Assert.StartsWith("Error: ", sOut);
            // An empty path ends in the error dialog with nothing written to the games table.
            Assert.Equal(0, TestBank.Query("SELECT * FROM tblXiangqi").Rows.Count);
        }
    }
}
