using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace CYRINO.FormUtilities.CommonForms
{
	/// <summary>
	/// Pick-a-row dialog. The select code is the key (FormName) of a row of dbo.tblSharedInfo,
	/// which gives the SQL to run (Filter appended, so it starts with " AND "), and the width and
	/// heading of each of its columns, comma separated; a width of 0 hides the column.
	/// </summary>
	public class frmSelect : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblSearch;
		private System.Windows.Forms.TextBox txtSearch;
		private System.Windows.Forms.DataGridView grdData;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Vars
		public string SelectCode = "";
		public string Filter = "";
		/// <summary>
		/// Values of the @names in Filter, if it has any.
		/// </summary>
		public SqlParameter[] Parameters = null;
		/// <summary>
		/// The column the search box narrows the rows on.
		/// </summary>
		public int SearchColumn = 0;
		/// <summary>
		/// The chosen row's values in column order; null until OK is pressed on a row.
		/// </summary>
		public ArrayList ArrValue = null;
		private DataTable tblData = null;
		#endregion

		public frmSelect()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblSearch = new System.Windows.Forms.Label();
			this.txtSearch = new System.Windows.Forms.TextBox();
			this.grdData = new System.Windows.Forms.DataGridView();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.grdData)).BeginInit();
			this.SuspendLayout();
			// 
			// lblSearch
			// 
			this.lblSearch.AutoSize = true;
			this.lblSearch.Location = new System.Drawing.Point(8, 11);
			this.lblSearch.Name = "lblSearch";
			this.lblSearch.Size = new System.Drawing.Size(44, 13);
			this.lblSearch.TabIndex = 0;
			this.lblSearch.Text = "Search";
			// 
			// txtSearch
			// 
			this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtSearch.Location = new System.Drawing.Point(60, 8);
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.Size = new System.Drawing.Size(372, 20);
			this.txtSearch.TabIndex = 1;
			this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
			// 
			// grdData
			// 
			this.grdData.AllowUserToAddRows = false;
			this.grdData.AllowUserToDeleteRows = false;
			this.grdData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grdData.Location = new System.Drawing.Point(8, 34);
			this.grdData.MultiSelect = false;
			this.grdData.Name = "grdData";
			this.grdData.ReadOnly = true;
			this.grdData.RowHeadersVisible = false;
			this.grdData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.grdData.Size = new System.Drawing.Size(424, 280);
			this.grdData.TabIndex = 2;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(276, 320);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(357, 320);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "&Cancel";
			// 
			// frmSelect
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(440, 350);
			this.Controls.Add(this.lblSearch);
			this.Controls.Add(this.txtSearch);
			this.Controls.Add(this.grdData);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.MinimizeBox = false;
			this.Name = "frmSelect";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select";
			((System.ComponentModel.ISupportInitialize)(this.grdData)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region User code
		public void LoadDataToGrid(string strSelectCode)
		{
			SelectCode = strSelectCode;
			LoadDataToGrid();
		}

		/// <summary>
		/// Runs the select code's SQL with Filter appended on the SQL Server connection and shows
		/// the rows with the code's column widths and headings.
		/// </summary>
		public void LoadDataToGrid()
		{
			DataRow rowInfo = GetTable("SELECT SQLString, ColWidth, ColName FROM dbo.tblSharedInfo WHERE FormName = @FormName",
				new SqlParameter[] { new SqlParameter("@FormName", SelectCode) }).Rows[0];
			tblData = GetTable(rowInfo["SQLString"].ToString() + Filter, Parameters);
			string[] arrWidth = rowInfo["ColWidth"].ToString().Split(',');
			string[] arrName = rowInfo["ColName"].ToString().Split(',');
			grdData.AutoGenerateColumns = false;
			grdData.Columns.Clear();
			for (int i = 0; i < tblData.Columns.Count; i++)
			{
				int iWidth = int.Parse(arrWidth[i]);
				DataGridViewTextBoxColumn colData = new DataGridViewTextBoxColumn();
				colData.DataPropertyName = tblData.Columns[i].ColumnName;
				colData.HeaderText = arrName[i];
				colData.Visible = iWidth > 0;
				if (iWidth > 0) colData.Width = iWidth;
				grdData.Columns.Add(colData);
			}
			grdData.DataSource = tblData.DefaultView;
		}

		private DataTable GetTable(string strSQL, SqlParameter[] arrParams)
		{
			DataTable tbl = new DataTable();
			using (SqlConnection cnn = new SqlConnection(DBUtilities.DBUtilities.GetConnectionString()))
			using (SqlCommand cmd = new SqlCommand(strSQL, cnn))
			using (SqlDataAdapter adp = new SqlDataAdapter(cmd))
			{
				if (arrParams != null) cmd.Parameters.AddRange(arrParams);
				adp.Fill(tbl);
				cmd.Parameters.Clear();
			}
			return tbl;
		}
		#endregion

		#region Form Events
		private void txtSearch_TextChanged(object sender, EventArgs e)
		{
			tblData.DefaultView.RowFilter = "CONVERT([" + tblData.Columns[SearchColumn].ColumnName + "], 'System.String') LIKE '%" +
				System.Text.RegularExpressions.Regex.Replace(txtSearch.Text.Replace("'", "''"), @"[\[\]*%]", "[$0]") + "%'";
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (grdData.CurrentRow != null)
			{
				ArrValue = new ArrayList(((DataRowView)grdData.CurrentRow.DataBoundItem).Row.ItemArray);
			}
		}
		#endregion
	}
}
