/*
 * Opens the caption editor through FormKeyDown with Ctrl+Shift+L for an admin user and reads its
 * dtLanguage grid. It then checks what a save leaves in the tblLanguage table of Language.dat.
 * Stored reads the saved captions straight from the file with SQLite, so the check does not pass
 * through the editor. The save test plants a trigger that aborts one particular insert. A finally
 * block drops the trigger and every stored row, so later tests start with no captions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANRAVO.CommonUtilities;
using Mono.Data.Sqlite;
using Xunit;

namespace ChessBank.Tests
{
    /// <summary>
    /// The caption editor as the lookup library opens it for an admin (Ctrl+Shift+L), and its
    /// save into Language.dat beside the exe.
    /// </summary>
    public class LanguageTests
    {
        private static readonly string sLanguage = Path.Combine(Application.StartupPath, "Language.dat");

        private static List<string> OpenEditor(Form frm, Action<Form> answer)
        {
            // The editor opens modally inside FormKeyDown, so the answer callback is the only
            // place its grid can be read and edited.
            return Dialogs.Answer(() => new CommonUtilities().FormKeyDown(frm, new KeyEventArgs(Keys.Control | Keys.Shift | Keys.L), "Test", frm, "admin"), answer);
        }

        private static string[] Rows(Form f, int iColumn)
        {
            // Column 0 holds the control name; the chosen column follows an equals sign, and an
            // empty value leaves a bare name=.
            return ((DataGridView)f.Controls["dtLanguage"]).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "=" + r.Cells[iColumn].Value).ToArray();
        }

        private static string Stored()
        {
            using (var cnn = new SqliteConnection("Data Source=" + sLanguage))
            using (var cmd = new SqliteCommand("SELECT group_concat(ControlName || '=' || ControlText) FROM tblLanguage WHERE FormName = 'frmSaveTest'", cnn))
            {
                cnn.Open();
                return cmd.ExecuteScalar().ToString();
            }
        }

        [Fact]
        public void TheEditorOffersTheMenuCaptionsAtEveryDepth()
        {
            var frm = new Form { Name = "frmMenuTest", Text = "Menu test" };
            var mnuMain = new MenuStrip { Name = "mnuMain" };
            var mnuFile = new ToolStripMenuItem("File") { Name = "mnuFile" };
            mnuFile.DropDownItems.Add(new ToolStripMenuItem("Import...") { Name = "mnuImport" });
            mnuMain.Items.Add(mnuFile);
            frm.Controls.Add(mnuMain);
            string[] arrRows = null;

            OpenEditor(frm, f => { arrRows = Rows(f, 1); f.Close(); });

            // The form's own caption comes first, then the menu strip with no text, then an item
            // at each depth of the menu.
            Assert.Equal(new[] { "frmMenuTest=Menu test", "mnuMain=", "mnuFile=File", "mnuImport=Import..." }, arrRows);
        }

        [Fact]
        public void ASaveThatFailsKeepsTheStoredCaptionsAndOneThatWorksReplacesThem()
        {
            var frm = new Form { Name = "frmSaveTest", Text = "Save test" };
            frm.Controls.Add(new Label { Name = "lblName", Text = "Name" });
            // One label caption is stored first; the trigger aborts any insert whose text is Ten,
            // so the first save fails part way.
            TestBank.Run(sLanguage, "INSERT INTO tblLanguage VALUES('frmSaveTest', 'lblName', 'Ho ten', 'Label'); " +
                "CREATE TRIGGER tgDiskFull BEFORE INSERT ON tblLanguage WHEN NEW.ControlText = 'Ten' BEGIN SELECT RAISE(ABORT, 'disk full'); END;");
            try
            {
                List<string> seen = null;
                string[] arrRows = null;
                string sStored = null;
                OpenEditor(frm, f =>
                {
                    arrRows = Rows(f, 2);
                    ((DataGridView)f.Controls["dtLanguage"])[2, 0].Value = "Ten";
                    seen = Dialogs.Answer(() => ((Button)f.Controls["btnOK"]).PerformClick());
                    sStored = Stored();
                    ((DataGridView)f.Controls["dtLanguage"])[2, 0].Value = "Luu thu";
                    seen.AddRange(Dialogs.Answer(() => ((Button)f.Controls["btnOK"]).PerformClick()));
                    f.Close();
                });

                Assert.Equal(new[] { "frmSaveTest=", "lblName=Ho ten" }, arrRows);
                Assert.Contains("disk full", seen.Single());
                Assert.Equal("lblName=Ho ten", sStored);
                Assert.Equal("frmSaveTest=Luu thu,lblName=Ho ten", Stored());
            }
            finally
            {
                // Runs whether or not the asserts pass, so no trigger or row is left in
                // Language.dat.
                TestBank.Run(sLanguage, "DROP TRIGGER tgDiskFull; DELETE FROM tblLanguage");
            }
        }
    }
}
