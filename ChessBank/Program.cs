using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ChessBank.Classes;
using ChessBank.Forms;

namespace ChessBank
{
	/// <summary>
	/// Starts the program and holds what every screen shares: the main window, the game bank's
	/// connection string, the style, the captions and the error message.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// The main window; SystemTray sets it each time it makes a new one.
		/// </summary>
		public static frmMain MainApp;

		/// <summary>
		/// The game bank beside the exe.
		/// </summary>
		public static string ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;" +
			"Data Source=" + Application.StartupPath + "\\ChessBank.mdb;";

		/// <summary>
		/// LTStyle starts all white: its colours come from ChessBank.settings beside the exe, one
		/// "Name=Value" line per LTStyle property (colours as hex strings, flat types as text).
		/// </summary>
		static Program()
		{
			string sFile = Application.StartupPath + "\\ChessBank.settings";
			if (!File.Exists(sFile)) return;
			foreach (string sLine in File.ReadAllLines(sFile))
			{
				int i = sLine.IndexOf('=');
				PropertyInfo prop = i > 0 ? typeof(LTStyle).GetProperty(sLine.Substring(0, i).Trim()) : null;
				if (prop == null) continue;
				string sValue = sLine.Substring(i + 1).Trim();
				if (prop.PropertyType == typeof(Color))
					prop.SetValue(null, ChessUtility.HexStringToColor(sValue), null);
				else if (prop.PropertyType == typeof(bool))
					prop.SetValue(null, bool.Parse(sValue), null);
				else
					prop.SetValue(null, sValue, null);
			}
		}

		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new SystemTray());
		}

		public static void ErrorHandler(Exception ex)
		{
			CYRINO.GlobalUtilities.Utilities.ShowMessageCritical(ex.Message, "Error");
		}

		/// <summary>
		/// Applies the captions stored for this form in Language.dat.
		/// </summary>
		public static void ChangeLanguage(Form frm)
		{
			new CYRINO.Language.Language().LoadControlText(frm);
		}

		public static void FormKeyDown(object sender, KeyEventArgs e, Form frm)
		{
			// This program has no users, so the admin-only keys stay off.
			new LANRAVO.CommonUtilities.CommonUtilities().FormKeyDown(sender, e, "ChessBank", frm);
		}

		/// <summary>
		/// Opens a fresh game as a page of the main window.
		/// </summary>
		public static void NewXiangqi()
		{
			frmXiangqi frm = new frmXiangqi();
			frm.TabCtrl = MainApp.tabForms;
			frm.TabPag = MainApp.AddPage(frm);
			frm.Show();
		}

		public static void EnableMDIButtons(bool bEnable)
		{
			MainApp.EnableMDIButtons(bEnable);
		}

		#region Style
		public static void ApplyStyle(Form frm)
		{
			frm.BackColor = LTStyle.FormBackColor;
			frm.ForeColor = LTStyle.FormForeColor;
			ApplyStyle(frm.Controls);
		}

		private static void ApplyStyle(Control.ControlCollection controls)
		{
			foreach (Control ctl in controls)
			{
				if (ctl is TextBox)
				{
					ApplyStyle(ctl, LTStyle.TextBoxBackColor, LTStyle.TextBoxForeColor, LTStyle.TextBoxFontBold, LTStyle.TextBoxFontItalic);
				}
				else if (ctl is ComboBox)
				{
					ApplyStyle(ctl, LTStyle.ComboBoxBackColor, LTStyle.ComboBoxForeColor, LTStyle.ComboBoxFontBold, LTStyle.ComboBoxFontItalic);
					((ComboBox)ctl).FlatStyle = (FlatStyle)Enum.Parse(typeof(FlatStyle), LTStyle.ComboBoxFlatType);
				}
				else if (ctl is Button)
				{
					ApplyStyle(ctl, LTStyle.ButtonBackColor, LTStyle.ButtonForeColor, LTStyle.ButtonFontBold, LTStyle.ButtonFontItalic);
					((Button)ctl).FlatStyle = (FlatStyle)Enum.Parse(typeof(FlatStyle), LTStyle.ButtonFlatType);
					((Button)ctl).FlatAppearance.MouseOverBackColor = LTStyle.ButtonMouseOverBackColor;
				}
				else if (ctl is DataGridView)
				{
					DataGridView grd = (DataGridView)ctl;
					ApplyStyle(ctl, LTStyle.GridBackColor, LTStyle.GridForeColor, LTStyle.GridFontBold, LTStyle.GridFontItalic);
					grd.BackgroundColor = LTStyle.GridBackColor;
					grd.DefaultCellStyle.BackColor = LTStyle.GridBackColor;
					grd.DefaultCellStyle.ForeColor = LTStyle.GridForeColor;
					grd.DefaultCellStyle.SelectionBackColor = LTStyle.GridSelectionBackColor;
					grd.DefaultCellStyle.SelectionForeColor = LTStyle.GridSelectionForeColor;
					grd.RowsDefaultCellStyle.SelectionBackColor = LTStyle.GridSelectedBackColor;
					grd.RowsDefaultCellStyle.SelectionForeColor = LTStyle.GridSelectedForeColor;
					grd.EnableHeadersVisualStyles = false;
					grd.ColumnHeadersDefaultCellStyle.BackColor = LTStyle.GridColumnHeaderBackColor;
					grd.ColumnHeadersDefaultCellStyle.ForeColor = LTStyle.GridColumnHeaderForeColor;
					grd.ColumnHeadersDefaultCellStyle.SelectionBackColor = LTStyle.GridColumnHeaderSelectionBackColor;
					grd.ColumnHeadersDefaultCellStyle.SelectionForeColor = LTStyle.GridColumnHeaderSelectionForeColor;
					grd.RowHeadersDefaultCellStyle.BackColor = LTStyle.GridRowHeaderBackColor;
					grd.RowHeadersDefaultCellStyle.ForeColor = LTStyle.GridRowHeaderForeColor;
					grd.RowHeadersDefaultCellStyle.SelectionBackColor = LTStyle.GridRowHeaderSelectionBackColor;
					grd.RowHeadersDefaultCellStyle.SelectionForeColor = LTStyle.GridRowHeaderSelectionForeColor;
				}
				else if (ctl is GroupBox)
				{
					ApplyStyle(ctl, LTStyle.GroupBoxBackColor, LTStyle.GroupBoxForeColor, LTStyle.GroupBoxFontBold, LTStyle.GroupBoxFontItalic);
					((GroupBox)ctl).FlatStyle = (FlatStyle)Enum.Parse(typeof(FlatStyle), LTStyle.GroupBoxFlatType);
				}
				ApplyStyle(ctl.Controls);
			}
		}

		private static void ApplyStyle(Control ctl, Color clrBack, Color clrFore, bool bBold, bool bItalic)
		{
			ctl.BackColor = clrBack;
			ctl.ForeColor = clrFore;
			ctl.Font = new Font(ctl.Font, (bBold ? FontStyle.Bold : FontStyle.Regular) | (bItalic ? FontStyle.Italic : FontStyle.Regular));
		}
		#endregion
	}
}
