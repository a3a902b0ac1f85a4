/*
 * Drives the tray's viewer forms against the test bank and checks what each one hands to its
 * browser or shows in its grid. The random viewers are opened through Open, which swaps the
 * browser control's private webHost for a BrowserHost proxy before Show. The HTML written through
 * set_OuterHTML is caught in the static sHtml and stored under the form's caption. The 01xq tests
 * fill in a page URL, click View and Save, and compare the grid row, the dialog texts collected by
 * Dialogs.Answer and the saved tblXiangqi row. Every test calls TestBank.Create first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using ChessBank.Forms;
using Xunit;

namespace ChessBank.Tests
{
    /// <summary>
    /// The tray's viewers: a random game, a random quiz, and a game read from a 01xq page.
    /// </summary>
    public class ViewerTests
    {
        /// <summary>
        /// Mono's browser has no engine and drops DocumentText; this host takes its place and keeps
        /// the last HTML handed over. Every interface it returns is another such proxy.
        /// </summary>
        class BrowserHost : RealProxy
        {
            /// <summary>
            /// Static, so it holds one capture at a time: Open clears it to null before each Show
            /// and reads it right after, so a form that sets no HTML records null.
            /// </summary>
            public static string sHtml;
            public BrowserHost(Type t) : base(t) { }
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Type t = ((MethodInfo)call.MethodBase).ReturnType;
                if (call.MethodName == "set_OuterHTML") sHtml = (string)call.Args[0];
                // Interface results become further proxies so chained calls keep going; value
                // types get their default, such as 0 or false, because null can't be unboxed into
                // them; void and reference types get null.
                object ret = t.IsInterface ? new BrowserHost(t).GetTransparentProxy() : t.IsValueType && t != typeof(void) ? Activator.CreateInstance(t) : null;
                // Hands back ret with no out arguments, so the caller's call completes normally.
                return new ReturnMessage(ret, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// Opens a viewer n times; returns each title seen with the HTML its browser was handed.
        /// </summary>
        static Dictionary<string, string> Open(Func<Form> make, int n)
        {
            var seen = new Dictionary<string, string>();
            for (int i = 0; i < n; i++)
            {
                Form frm = make();
                var web = frm.Controls.Find("webBrowser1", true)[0];
                // The field is private to WebBrowserBase, so it is looked up there, and its
                // declared type is the type the proxy must stand in for.
                FieldInfo fld = typeof(WebBrowserBase).GetField("webHost", BindingFlags.NonPublic | BindingFlags.Instance);
                fld.SetValue(web, new BrowserHost(fld.FieldType).GetTransparentProxy());
                BrowserHost.sHtml = null;
                frm.Show();
                // Keyed by caption, so repeats overwrite: 30 opens over two rows yield at most two
                // keys, each holding the last HTML seen for that title.
                seen[frm.Text] = BrowserHost.sHtml;
                frm.Close();
            }
            return seen;
        }

        [Fact]
        public void RandomGame_ShowsEachGameInTheBank()
        {
            TestBank.Create();
            TestBank.Exec("INSERT INTO tblXiangqi(MoveList, RedFirst, Description) VALUES('1. C2.5 H8+7', 'T', 'Cannon game');"
                + "INSERT INTO tblXiangqi(MoveList, RedFirst, Description) VALUES('1. P7+1 C8.5', 'T', 'Pawn game')");
            // Thirty opens give the random pick many chances to reach both rows; the assertions
            // below need both captions to have turned up.
            var seen = Open(() => new frmRandomGame(), 30);
            // A SortedSet puts the titles in order, so the check doesn't depend on which game came
            // first.
            Assert.Equal(new[] { "Cannon game", "Pawn game" }, new SortedSet<string>(seen.Keys));
            // The closing quote pins the end of the attribute, so extra moves after these would
            // fail the match.
            Assert.Contains("MoveList=H2-E2+H9-G7+\"", seen["Cannon game"]);
            Assert.Contains("MoveList=C3-C4+H7-E7+\"", seen["Pawn game"]);
        }

        [Fact]
        public void RandomQuiz_ShowsEachQuizInTheBank()
        {
            TestBank.Create();
            TestBank.Exec("INSERT INTO tblXiangqiQuiz(Fen, MoveList, RedFirst, Description) VALUES('3k5/9/9/9/9/9/9/9/4R4/4K4', 'R5.6', 'T', 'Chariot quiz');"
                + "INSERT INTO tblXiangqiQuiz(Fen, MoveList, RedFirst, Description) VALUES('4k4/9/9/9/9/9/9/9/9/3RK4', 'R6+9', 'T', 'Rank quiz')");
            var seen = Open(() => new frmRandomQuiz(), 30);
            Assert.Equal(new[] { "Chariot quiz", "Rank quiz" }, new SortedSet<string>(seen.Keys));
            // A quiz's HTML carries both the converted moves and a Position equal to the row's
            // Fen.
            Assert.Contains("MoveList=E1-D1+&Position=3k5/9/9/9/9/9/9/9/4R4/4K4", seen["Chariot quiz"]);
            Assert.Contains("MoveList=D0-D9+&Position=4k4/9/9/9/9/9/9/9/9/3RK4", seen["Rank quiz"]);
        }

        /// <summary>
        /// With nothing in the bank both viewers keep their caption and show the standard opening
        /// (no Position) with no moves.
        /// </summary>
        [Fact]
        public void RandomViewers_EmptyBank_ShowStandardOpening()
        {
            TestBank.Create();
            // Each viewer is opened once, and the same checks run on both results.
            foreach (var seen in new[] { Open(() => new frmRandomGame(), 1), Open(() => new frmRandomQuiz(), 1) })
            {
                foreach (var kv in seen)
                {
                    Assert.StartsWith("View random", kv.Key);
                    // An empty MoveList value is followed directly by the closing quote and
                    // bracket.
                    Assert.Contains("value=\"MoveList=\">", kv.Value);
                    Assert.DoesNotContain("Position", kv.Value);
                }
            }
        }

        /// <summary>
        /// Returns the form already shown with the URL typed in, and hands out the grid so its rows
        /// can still be read after Close.
        /// </summary>
        static Form Open01xq(string sURL, out DataGridView grd)
        {
            var frm = new frm01xqGame();
            frm.Show();
            frm.Controls.Find("txtURL", true)[0].Text = sURL;
            grd = (DataGridView)frm.Controls.Find("grdGame", true)[0];
            return frm;
        }

        static void Click(Form frm, string sButton)
        {
            ((Button)frm.Controls.Find(sButton, true)[0]).PerformClick();
        }

        [Fact]
        public void View01xq_ShowsThePageGame_AndSavesIt()
        {
            TestBank.Create();
            // A file URI under TestBank.Dir makes the form read the page from disk; the same
            // string is expected back as Source.
            string sURL = new Uri(Path.Combine(TestBank.Dir, "01xq", "game.html")).AbsoluteUri;
            DataGridView grd;
            Form frm = Open01xq(sURL, out grd);
            Click(frm, "btnView");
            // The trailing space is part of the expected text in both the grid and the saved
            // MoveList.
            string sMoves = "C2.5 H8+7 H2+3 R9.8 H8+7 H2+3 ";
            var row = new List<object>();
            // Cell values are collected in column order, matching the expected array.
            foreach (DataGridViewCell cell in grd.Rows[0].Cells) row.Add(cell.Value);
            Assert.Equal(new object[] { "Red Player, 2400", "Black Player, 2350", sMoves, "W", "Stand-in Cup", "Round 3", "2026-12-14", sURL }, row);

            // Answer runs the click and returns each dialog shown, written as caption, colon and
            // text.
            Assert.Equal(new[] { "Save: The game has been saved OK" }, Dialogs.Answer(() => Click(frm, "btnSave")));
            frm.Close();
            DataRow r = TestBank.Query("SELECT * FROM tblXiangqi").Rows[0];
            Assert.Equal("Red Player, 2400|Black Player, 2350|" + sMoves + "|W|Stand-in Cup|Round 3|2026-12-14|" + sURL,
                string.Join("|", r["FirstPlayer"], r["SecondPlayer"], r["MoveList"], r["Result"], r["Event"], r["Round"], r["PlayDate"], r["Source"]));
        }

        /// <summary>
        /// A page that can't be read goes to the error message, for viewing and for saving alike,
        /// and leaves the grid and the bank empty.
        /// </summary>
        [Fact]
        public void View01xq_MissingPage_ShowsTheError()
        {
            TestBank.Create();
            DataGridView grd;
            Form frm = Open01xq(new Uri(Path.Combine(TestBank.Dir, "01xq", "none.html")).AbsoluteUri, out grd);
            // Both clicks run inside one Answer, so a failed View followed by a failed Save should
            // give exactly two error dialogs.
            var seen = Dialogs.Answer(() => { Click(frm, "btnView"); Click(frm, "btnSave"); });
            frm.Close();
            Assert.Equal(2, seen.Count);
            Assert.All(seen, s => Assert.StartsWith("Error: ", s));
            Assert.Equal(0, grd.Rows.Count);
            Assert.Equal(0, TestBank.Query("SELECT * FROM tblXiangqi").Rows.Count);
        }
    }
}
