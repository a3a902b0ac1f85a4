using System.Data.SqlClient;
using CYRINO.FormUtilities.CommonForms;

namespace LANRAVO.Security
{
	/// <summary>
	/// Security of the screens, as recorded in dbo.tblUserRight of the HR database.
	/// </summary>
	public static class UserRight
	{
		/// <summary>
		/// Lets an admin view (not change) the rights recorded for one form of one module.
		/// </summary>
		public static void FormRight(string strModuleName, string strFormName)
		{
			frmSelect frm = new frmSelect();
			frm.SelectCode = "FormRight";
			frm.Filter = " AND ModuleName = @ModuleName AND FormName = @FormName";
			frm.Parameters = new SqlParameter[] { new SqlParameter("@ModuleName", strModuleName), new SqlParameter("@FormName", strFormName) };
			frm.Text = "Rights of " + strModuleName + " / " + strFormName;
			frm.LoadDataToGrid();
			frm.ShowDialog();
			frm = null;
		}
	}
}
