using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace ChessBank.Tests
{
    /// <summary>
    /// Test-side helpers for the program's windows: the files the program opens beside its exe
    /// (here the test host's folder), and answering the modal dialogs a job opens.
    /// </summary>
    public static class Dialogs
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void BesideTheExe()
        {
            File.Copy(Path.Combine(TestBank.Dir, "ChessBank.settings"), Path.Combine(Application.StartupPath, "ChessBank.settings"), true);
            string sLanguage = Path.Combine(Application.StartupPath, "Language.dat");
            File.Delete(sLanguage);
            TestBank.Run(sLanguage, File.ReadAllText(Path.Combine(TestBank.Dir, "Language.sql")));
        }

        /// <summary>
        /// Runs act; each modal window it opens meanwhile is handed to answer (which picks a
        /// button or closes it). Returns the titles and texts of those windows, in order.
        /// </summary>
        public static List<string> Answer(Action act, Action<Form> answer = null)
        {
            var seen = new List<string>();
            var before = Application.OpenForms.Cast<Form>().ToList();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (before.Contains(f) || !f.Modal || !f.Visible) continue;
                    timer.Stop();
                    // A message box draws its text itself; Mono keeps it in a private field.
                    var text = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    seen.Add(f.Text + ": " + (text != null ? text.GetValue(f) + " " : "") + string.Join(" ", AllText(f)));
                    if (answer != null) answer(f); else f.Close();
                    timer.Start();
                    return;
                }
            };
            timer.Start();
            try { act(); } finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        private static IEnumerable<string> AllText(Control c)
        {
            foreach (Control child in c.Controls)
            {
                if (child.Text.Length > 0) yield return child.Text;
                foreach (string s in AllText(child)) yield return s;
            }
        }
    }
}
