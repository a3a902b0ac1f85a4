using System.Windows.Forms;

namespace ChessBank
{
	/// <summary>
	/// What the main window's toolbar asks of the active child page.
	/// </summary>
	public interface IMDIChildForm
	{
		void LoadDataToGrid();
		TabPage TabPag();
		void New();
		void Save();
		void SaveAsHtml();
		void SaveAsPGN();
		void Delete();
		void Copy(bool bFull);
		void Open();
		void ExportToExcel();
	}
}
