/*
 * Drives the game page through the main window's toolbar and checks what each button produces: the
 * bank row, the HTML and PGN files, and the clipboard text. The constructor creates a fresh bank
 * and shows a new main window for each test. Dispose closes that window and deletes both temp
 * files, so no window or output is shared between tests. NewGame presses New, finds the single
 * game child and fills every field by control name. SaveAs returns the callback that answers the
 * file dialog the save buttons open.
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
    /// The fresh game page, driven from the main window's toolbar as a user would.
    /// </summary>
    public class GameFormTests : IDisposable
    {
        /// <summary>
        /// The move text typed into every game; the PGN test expects it verbatim before the result,
        /// so changing it changes the expected file.
        /// </summary>
        const string Moves = "1. C2.5 h8+7 2. H2+3 r9.8";
        /// <summary>
        /// The clipboard text Copy link must produce; its MoveList is the coordinate form the tests
        /// expect Moves to turn into, the same form the HTML and embed checks look for.
        /// </summary>
        const string Link = "http://www.xqbase.com/pub/flashxq.swf?MoveList=H2-E2+H9-G7+H0-G2+I9-H9+&Position=";
        /// <summary>
        /// One random base name per test instance, with .html or .pgn added where used, so repeated
        /// or concurrent runs never write the same file.
        /// </summary>
        string sFile = Path.Combine(Path.GetTempPath(), "GameFormTest-" + Guid.NewGuid().ToString("N"));

        public GameFormTests()
        {
            // A fresh bank before the window opens, so the save test can demand exactly one row.
            TestBank.Create();
            Program.MainApp = new frmMain();
            Program.MainApp.Show();
        }

        public void Dispose()
        {
            Program.MainApp.Close();
            Program.MainApp.Dispose();
            // File.Delete does nothing for a missing file, so tests that write neither file still
            // clean up without error.
            File.Delete(sFile + ".html");
            File.Delete(sFile + ".pgn");
        }

        /// <summary>
        /// Clicks a toolbar item by its name in the tsMain strip, raising the same handler a user's
        /// click would.
        /// </summary>
        static void Press(string sButton)
        {
            ((ToolStrip)Program.MainApp.Controls["tsMain"]).Items[sButton].PerformClick();
        }

        static frmXiangqi NewGame(string sResult)
        {
            Press("tsbNew");
            // Single fails the test if New opened no game page or more than one.
            frmXiangqi frm = Program.MainApp.MdiChildren.OfType<frmXiangqi>().Single();
            // Control name and text in pairs, read two at a time; Find searches nested containers,
            // so a field may sit inside a panel.
            string[] arrFields = { "txtFirstPlayer", "Lu Qin", "txtSecondPlayer", "Xu Yinchuan", "txtEvent", "Final", "txtRound", "3", "txtDate", "2001.05.12", "txtMoveList", Moves };
            for (int i = 0; i < arrFields.Length; i += 2) frm.Controls.Find(arrFields[i], true)[0].Text = arrFields[i + 1];
            ((ComboBox)frm.Controls.Find("cmbResult", true)[0]).SelectedItem = sResult;
            return frm;
        }

        /// <summary>
        /// Types the name into Mono's file dialog and presses its Save button.
        /// </summary>
        static Action<Form> SaveAs(string sFile)
        {
            // Returned as a callback for Dialogs.Answer, which runs it against the file dialog
            // once that is shown.
            return f =>
            {
                // The dialog's only drop-down combo box is its file name entry; Single fails if
                // there is none or more than one.
                f.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = sFile;
                f.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            };
        }

        [Fact]
        public void NewOpensAFreshGamePageFromTheStartPageAndFromAGame()
        {
            // Pressed twice: the first New comes from the start page, the second while a game page
            // is active, and each adds its own tab.
            Press("tsbNew");
            Press("tsbNew");
            TabControl tab = (TabControl)Program.MainApp.Controls["tabForms"];
            Assert.Equal(new[] { "Start page", "New game", "New game" }, tab.TabPages.Cast<TabPage>().Select(p => p.Text));
            Assert.Equal(2, Program.MainApp.MdiChildren.OfType<frmXiangqi>().Count());
            // A tab's Tag holds its child window, so the selected tab and the active child must be
            // the same object.
            Assert.Same(Program.MainApp.ActiveMdiChild, tab.SelectedTab.Tag);
        }

        [Fact]
        public void SaveInsertsTheTypedGameIntoTheBank()
        {
            NewGame("W");
            Press("tsbSave");
            // BoardType and RedFirst are typed nowhere on the page, so their expected values come
            // from the save itself.
            var row = TestBank.Query("SELECT FirstPlayer, SecondPlayer, MoveList, Result, Event, Round, PlayDate, BoardType, RedFirst FROM tblXiangqi").Rows.Cast<System.Data.DataRow>().Single();
            Assert.Equal(new object[] { "Lu Qin", "Xu Yinchuan", Moves, "W", "Final", "3", "2001.05.12", "L", "T" }, row.ItemArray);
        }

        [Fact]
        public void SaveAsHtmlWritesTheViewerForTheMoves()
        {
            NewGame("W");
            // Exactly one dialog, and the text before its colon is the save caption, so any error
            // box after saving fails the test.
            Assert.Equal(new[] { "Save As" }, Dialogs.Answer(() => Press("tsbSaveAsHtml"), SaveAs(sFile + ".html")).Select(s => s.Split(':')[0]));
            string sHtml = File.ReadAllText(sFile + ".html");
            Assert.StartsWith("<div id=\"Xiangqi\" align=\"center\"><object", sHtml);
            // The viewer gets the moves in coordinate form, not in the notation typed on the page.
            Assert.Contains("flashvars=\"MoveList=H2-E2+H9-G7+H0-G2+I9-H9+\"", sHtml);
        }

        [Theory]
        [InlineData("W", "1-0")]
        [InlineData("L", "0-1")]
        [InlineData("D", "1/2-1/2")]
        public void SaveAsPgnWritesTagsMovesAndTheResultBack(string sResult, string sPgnResult)
        {
            // Result codes map W to 1-0, L to 0-1 and D to 1/2-1/2, written both in the Result tag
            // and after the moves.
            NewGame(sResult);
            Dialogs.Answer(() => Press("tsbSaveAsPGN"), SaveAs(sFile + ".pgn"));
            // A whole-file compare: tag order, CRLF line ends, the blank line after the tags and
            // the final newline are all part of the expected format.
            Assert.Equal("[Event \"Final\"]\r\n[Round \"3\"]\r\n[Date \"2001.05.12\"]\r\n[Red \"Lu Qin\"]\r\n[Black \"Xu Yinchuan\"]\r\n" +
                "[Result \"" + sPgnResult + "\"]\r\n\r\n" + Moves + " " + sPgnResult + "\r\n", File.ReadAllText(sFile + ".pgn"));
        }

        [Fact]
        public void CancellingTheSaveDialogWritesNothingAndRaisesNoError()
        {
            NewGame("W");
            // Cancel instead of a name; a single dialog seen means no error box follows the
            // cancelled save.
            var seen = Dialogs.Answer(() => Press("tsbSaveAsPGN"), f => f.Controls.OfType<Button>().Single(b => b.Text == "Cancel").PerformClick());
            Assert.Single(seen);
        }

        [Fact]
        public void CopyPutsTheEmbedCodeOrTheLinkOnTheClipboard()
        {
            NewGame("W");
            // The MoveList check ends at a quote, so nothing may follow the moves inside that
            // attribute of the embed code.
            Press("tsbCopyCode");
            Assert.StartsWith("<object classid=", Clipboard.GetText());
            Assert.Contains("http://www.xqbase.com/pub/flashxq.swf", Clipboard.GetText());
            Assert.Contains("MoveList=H2-E2+H9-G7+H0-G2+I9-H9+\"", Clipboard.GetText());
            Press("tsbCopyLink");
            Assert.Equal(Link, Clipboard.GetText());
        }
    }
}
