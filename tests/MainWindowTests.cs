/*
 * Checks the main window as a user meets it: the start page tab and which toolbar buttons are
 * enabled. It also covers the Import item and the colours of its dialog, keys passed to the lookup
 * library, captions from Language.dat, and the tray that creates and rebuilds the window. Most
 * tests assign a new frmMain to Program.MainApp and dispose it with using. The tray tests let the
 * SystemTray constructor create the window. They use reflection on the tray's private fields to
 * click its menu and release its icon.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ChessBank.Forms;
using Xunit;

namespace ChessBank.Tests
{
    /// <summary>
    /// Program and frmMain as the program joins them: the tray makes the main window, which opens
    /// the start page; the toolbar, the menu, the style and the captions.
    /// </summary>
    public class MainWindowTests
    {
        private static string Enabled(frmMain frm)
        {
            // The texts of the enabled toolbar items, comma-joined in strip order, so one string
            // compares the whole toolbar state.
            return string.Join(",", ((ToolStrip)frm.Controls["tsMain"]).Items.Cast<ToolStripItem>().Where(i => i.Enabled).Select(i => i.Text));
        }

        [Fact]
        public void ClosingTheLastPageHidesTheStripAndGreysTheButtonsAndNewStillOpensAGame()
        {
            TestBank.Create();
            using (Program.MainApp = new frmMain())
            {
                Program.MainApp.Show();
                var tab = (TabControl)Program.MainApp.Controls["tabForms"];
                Assert.Equal("Start page", tab.TabPages.Cast<TabPage>().Single().Text);
                Assert.IsType<frmStart>(Program.MainApp.MdiChildren.Single());

                // Closing the only child hides the tab strip and leaves only New enabled.
                Program.MainApp.MdiChildren.Single().Close();
                Assert.False(tab.Visible);
                Assert.Equal("New", Enabled(Program.MainApp));

                ((ToolStrip)Program.MainApp.Controls["tsMain"]).Items["tsbNew"].PerformClick();
                Assert.True(tab.Visible);
                Assert.Equal("New game", tab.SelectedTab.Text);
                // With a game page open, every save and copy button is enabled.
                Assert.Equal("New,Save,Save as HTML,Save as PGN,Copy code,Copy link", Enabled(Program.MainApp));
            }
        }

        [Fact]
        public void TheMenuOpensTheImportDialogInTheProgramsColours()
        {
            using (Program.MainApp = new frmMain())
            {
                Program.MainApp.Show();
                var mnuFile = (ToolStripMenuItem)((MenuStrip)Program.MainApp.Controls["mnuMain"]).Items["mnuFile"];
                Button btnOK = null;
                TextBox txtFolder = null;
                // The Import item opens its window modally; the callback grabs the controls and
                // closes it so their colours can be checked afterwards.
                var seen = Dialogs.Answer(() => mnuFile.DropDownItems["mnuImport"].PerformClick(), f =>
                {
                    btnOK = (Button)f.Controls.Find("btnOK", true)[0];
                    txtFolder = (TextBox)f.Controls.Find("txtFolder", true)[0];
                    f.Close();
                });

                Assert.Equal("Import Xiangqi Game", seen.Single().Split(':')[0]);
                // ChessBank.settings: buttons 4D90FE with white text and 80FF80 under the pointer,
                // text boxes beige.
                Assert.Equal(System.Drawing.Color.FromArgb(0x4D, 0x90, 0xFE).ToArgb(), btnOK.BackColor.ToArgb());
                Assert.Equal(System.Drawing.Color.White.ToArgb(), btnOK.ForeColor.ToArgb());
                Assert.Equal(System.Drawing.Color.FromArgb(0x80, 0xFF, 0x80).ToArgb(), btnOK.FlatAppearance.MouseOverBackColor.ToArgb());
                Assert.Equal(FlatStyle.Flat, btnOK.FlatStyle);
                Assert.Equal(System.Drawing.Color.Beige.ToArgb(), txtFolder.BackColor.ToArgb());
            }
        }

        [Fact]
        public void KeysGoToTheLookupLibraryWithTheAdminKeysOff()
        {
            using (Program.MainApp = new frmMain())
            {
                Program.MainApp.Show();
                // OnKeyDown is protected, so reflection raises the key handling directly, with no
                // focus or real key press needed.
                MethodInfo onKeyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);

                var seen = Dialogs.Answer(() => onKeyDown.Invoke(Program.MainApp, new object[] { new KeyEventArgs(Keys.Control | Keys.Shift | Keys.F) }));
                // Ctrl+Shift+F reaches the lookup library and shows the form-name box.
                Assert.Equal("Form name: Hi, my name's frmMain. Have a nice day! OK", seen.Single());

                seen = Dialogs.Answer(() => onKeyDown.Invoke(Program.MainApp, new object[] { new KeyEventArgs(Keys.Control | Keys.R) }));
                // Ctrl+R, an admin key, shows no dialog from the main window.
                Assert.Empty(seen);
            }
        }

        [Fact]
        public void CaptionsStoredInLanguageDatAreApplied()
        {
            string sLanguage = System.IO.Path.Combine(Application.StartupPath, "Language.dat");
            // The captions are applied when the window is built, so they must be stored before the
            // new frmMain; the finally clears them again.
            TestBank.Run(sLanguage, "INSERT INTO tblLanguage VALUES('frmMain', 'mnuImport', 'Nhap van co...', 'ToolStripMenuItem'); " +
                "INSERT INTO tblLanguage VALUES('frmMain', 'tsbSave', 'Luu', 'ToolStripButton');");
            try
            {
                using (var frm = new frmMain())
                {
                    Program.MainApp = frm;
                    frm.Show();
                    var mnuFile = (ToolStripMenuItem)((MenuStrip)frm.Controls["mnuMain"]).Items["mnuFile"];
                    Assert.Equal("Nhap van co...", mnuFile.DropDownItems["mnuImport"].Text);
                    Assert.Equal("Luu", ((ToolStrip)frm.Controls["tsMain"]).Items["tsbSave"].Text);
                }
            }
            finally
            {
                TestBank.Run(sLanguage, "DELETE FROM tblLanguage");
            }
        }

        private static T TrayField<T>(SystemTray tray, string sName)
        {
            // Reads a private instance field of SystemTray by exact name; a wrong name makes
            // GetField return null and the call fail.
            return (T)typeof(SystemTray).GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tray);
        }

        private static void Choose(SystemTray tray, string sItem)
        {
            // Clicks the tray menu entry with that text, as choosing it from the menu would.
            TrayField<ContextMenu>(tray, "cmNotify").MenuItems.Cast<MenuItem>().Single(m => m.Text == sItem).PerformClick();
        }

        [Fact]
        public void ClosingTheMainWindowLeavesTheTrayAndRestoreBringsANewWindow()
        {
            SystemTray tray = null;
            // The constructor itself builds and shows the first main window and sets
            // Program.MainApp.
            Dialogs.Answer(() => tray = new SystemTray());
            frmMain first = Program.MainApp;
            Assert.True(first.Visible);
            try
            {
                first.Close();
                // Closing disposes the window, while the tray lives on.
                Assert.True(first.IsDisposed);
                Choose(tray, "Restore");
                // Restore builds a new window rather than reviving the closed one, and it opens
                // with its start page.
                Assert.NotSame(first, Program.MainApp);
                Assert.True(Program.MainApp.Visible);
                Assert.Equal("Start page", ((TabControl)Program.MainApp.Controls["tabForms"]).TabPages[0].Text);
            }
            finally
            {
                Program.MainApp.Dispose();
                // The icon is released here so it does not outlast the test.
                TrayField<NotifyIcon>(tray, "notify").Dispose();
            }
        }

        [Fact]
        public void ExitFromTheTrayWithTheMainWindowOpenEndsTheTraysLoop()
        {
            SystemTray tray = null;
            // A modal main window would hold the constructor, and Exit would end only its loop.
            Assert.Empty(Dialogs.Answer(() => tray = new SystemTray()));
            frmMain main = Program.MainApp;
            // Turns false only if the timer has to end the loop itself.
            bool bEndedByExit = true;
            using (var timer = new Timer { Interval = 100 })
            {
                // A second tick means Exit left the loop running: end it so the test fails, not hangs.
                timer.Tick += (s, e) => { if (main.IsDisposed) { bEndedByExit = false; tray.ExitThread(); } else Choose(tray, "Exit"); };
                timer.Start();
                // Runs the tray as the application context; the first tick chooses Exit, which
                // must dispose the main window and return from this call.
                Application.Run(tray);
            }
            // Exit posts a second quit message: a throwaway dialog takes it, not the next test's.
            Dialogs.Answer(() => new Form().ShowDialog());
            Assert.True(bEndedByExit);
            // Exit also disposed the main window it found open.
            Assert.True(main.IsDisposed);
        }
    }
}
