using System;
using System.Windows.Forms;
using CYRINO.GlobalUtilities;

namespace HrLookup
{
	static class Program
	{
		/// <summary>
		/// Reads the HR database's settings beside the exe, then shows the window.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			DBString.LoadConfig(Application.StartupPath + "\\HrLookup.xml");
			Application.Run(new frmHrLookup());
		}
	}
}
