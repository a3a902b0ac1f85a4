/*
 * A sample form that fills its controls through one shared CommonUtilities instance, cuLookup, or
 * through LoadData. The combo boxes are filled on load, and the three address boxes are filled by
 * pickers behind their buttons. The country name comes from a search run on each key released in
 * the code box, and grid dates come from a calendar opened at the double-clicked cell. The form's
 * keys also go to cuLookup, along with this form's name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYRINO.FormUtilities;
using LANRAVO.CommonUtilities;

namespace HrLookup
{
	/// <summary>
	/// One window, each of its controls filled by a job of the lookup library.
	/// </summary>
	public class frmHrLookup : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox grpAddress;
		private System.Windows.Forms.Label lblCountry;
		private System.Windows.Forms.TextBox txtCountry;
		private System.Windows.Forms.Button btnCountry;
		private System.Windows.Forms.Label lblCity;
		private System.Windows.Forms.TextBox txtCity;
		private System.Windows.Forms.Button btnCity;
		private System.Windows.Forms.Label lblDistrict;
		private System.Windows.Forms.TextBox txtDistrict;
		private System.Windows.Forms.Button btnDistrict;
		private System.Windows.Forms.GroupBox grpLists;
		private System.Windows.Forms.Label lblSkillLevel;
		private System.Windows.Forms.ComboBox cmbSkillLevel;
		private System.Windows.Forms.Label lblCountries;
		private System.Windows.Forms.ComboBox cmbCountry;
		private System.Windows.Forms.Label lblCountryCode;
		private System.Windows.Forms.TextBox txtCountryCode;
		private System.Windows.Forms.TextBox txtCountryName;
		private System.Windows.Forms.DataGridView grdDates;
		private System.Windows.Forms.DataGridViewTextBoxColumn colEvent;
		private System.Windows.Forms.DataGridViewTextBoxColumn colDate;
		private System.Windows.Forms.Label lblKeys;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Vars
		private CommonUtilities cuLookup = new CommonUtilities();
		#endregion

		public frmHrLookup()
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
			this.grpAddress = new System.Windows.Forms.GroupBox();
			this.lblCountry = new System.Windows.Forms.Label();
			this.txtCountry = new System.Windows.Forms.TextBox();
			this.btnCountry = new System.Windows.Forms.Button();
			this.lblCity = new System.Windows.Forms.Label();
			this.txtCity = new System.Windows.Forms.TextBox();
			this.btnCity = new System.Windows.Forms.Button();
			this.lblDistrict = new System.Windows.Forms.Label();
			this.txtDistrict = new System.Windows.Forms.TextBox();
			this.btnDistrict = new System.Windows.Forms.Button();
			this.grpLists = new System.Windows.Forms.GroupBox();
			this.lblSkillLevel = new System.Windows.Forms.Label();
			this.cmbSkillLevel = new System.Windows.Forms.ComboBox();
			this.lblCountries = new System.Windows.Forms.Label();
			this.cmbCountry = new System.Windows.Forms.ComboBox();
			this.lblCountryCode = new System.Windows.Forms.Label();
			this.txtCountryCode = new System.Windows.Forms.TextBox();
			this.txtCountryName = new System.Windows.Forms.TextBox();
			this.grdDates = new System.Windows.Forms.DataGridView();
			this.colEvent = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.lblKeys = new System.Windows.Forms.Label();
			this.grpAddress.SuspendLayout();
			this.grpLists.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdDates)).BeginInit();
			this.SuspendLayout();
			// 
			// grpAddress
			// 
			this.grpAddress.Controls.Add(this.lblCountry);
			this.grpAddress.Controls.Add(this.txtCountry);
			this.grpAddress.Controls.Add(this.btnCountry);
			this.grpAddress.Controls.Add(this.lblCity);
			this.grpAddress.Controls.Add(this.txtCity);
			this.grpAddress.Controls.Add(this.btnCity);
			this.grpAddress.Controls.Add(this.lblDistrict);
			this.grpAddress.Controls.Add(this.txtDistrict);
			this.grpAddress.Controls.Add(this.btnDistrict);
			this.grpAddress.Location = new System.Drawing.Point(8, 8);
			this.grpAddress.Name = "grpAddress";
			this.grpAddress.Size = new System.Drawing.Size(544, 110);
			this.grpAddress.TabIndex = 0;
			this.grpAddress.TabStop = false;
			this.grpAddress.Text = "Address (a changed country clears city and district)";
			// 
			// lblCountry
			// 
			this.lblCountry.AutoSize = true;
			this.lblCountry.Location = new System.Drawing.Point(12, 24);
			this.lblCountry.Name = "lblCountry";
			this.lblCountry.Size = new System.Drawing.Size(43, 13);
			this.lblCountry.TabIndex = 0;
			this.lblCountry.Text = "Country";
			// 
			// txtCountry
			// 
			this.txtCountry.Location = new System.Drawing.Point(90, 21);
			this.txtCountry.Name = "txtCountry";
			this.txtCountry.ReadOnly = true;
			this.txtCountry.Size = new System.Drawing.Size(380, 20);
			this.txtCountry.TabIndex = 1;
			this.txtCountry.Tag = "0";
			// 
			// btnCountry
			// 
			this.btnCountry.Location = new System.Drawing.Point(476, 19);
			this.btnCountry.Name = "btnCountry";
			this.btnCountry.Size = new System.Drawing.Size(30, 23);
			this.btnCountry.TabIndex = 2;
			this.btnCountry.Text = "...";
			this.btnCountry.Click += new System.EventHandler(this.btnCountry_Click);
			// 
			// lblCity
			// 
			this.lblCity.AutoSize = true;
			this.lblCity.Location = new System.Drawing.Point(12, 52);
			this.lblCity.Name = "lblCity";
			this.lblCity.Size = new System.Drawing.Size(24, 13);
			this.lblCity.TabIndex = 3;
			this.lblCity.Text = "City";
			// 
			// txtCity
			// 
			this.txtCity.Location = new System.Drawing.Point(90, 49);
			this.txtCity.Name = "txtCity";
			this.txtCity.ReadOnly = true;
			this.txtCity.Size = new System.Drawing.Size(380, 20);
			this.txtCity.TabIndex = 4;
			this.txtCity.Tag = "0";
			// 
			// btnCity
			// 
			this.btnCity.Location = new System.Drawing.Point(476, 47);
			this.btnCity.Name = "btnCity";
			this.btnCity.Size = new System.Drawing.Size(30, 23);
			this.btnCity.TabIndex = 5;
			this.btnCity.Text = "...";
			this.btnCity.Click += new System.EventHandler(this.btnCity_Click);
			// 
			// lblDistrict
			// 
			this.lblDistrict.AutoSize = true;
			this.lblDistrict.Location = new System.Drawing.Point(12, 80);
			this.lblDistrict.Name = "lblDistrict";
			this.lblDistrict.Size = new System.Drawing.Size(39, 13);
			this.lblDistrict.TabIndex = 6;
			this.lblDistrict.Text = "District";
			// 
			// txtDistrict
			// 
			this.txtDistrict.Location = new System.Drawing.Point(90, 77);
			this.txtDistrict.Name = "txtDistrict";
			this.txtDistrict.ReadOnly = true;
			this.txtDistrict.Size = new System.Drawing.Size(380, 20);
			this.txtDistrict.TabIndex = 7;
			this.txtDistrict.Tag = "0";
			// 
			// btnDistrict
			// 
			this.btnDistrict.Location = new System.Drawing.Point(476, 75);
			this.btnDistrict.Name = "btnDistrict";
			this.btnDistrict.Size = new System.Drawing.Size(30, 23);
			this.btnDistrict.TabIndex = 8;
			this.btnDistrict.Text = "...";
			this.btnDistrict.Click += new System.EventHandler(this.btnDistrict_Click);
			// 
			// grpLists
			// 
			this.grpLists.Controls.Add(this.lblSkillLevel);
			this.grpLists.Controls.Add(this.cmbSkillLevel);
			this.grpLists.Controls.Add(this.lblCountries);
			this.grpLists.Controls.Add(this.cmbCountry);
			this.grpLists.Controls.Add(this.lblCountryCode);
			this.grpLists.Controls.Add(this.txtCountryCode);
			this.grpLists.Controls.Add(this.txtCountryName);
			this.grpLists.Location = new System.Drawing.Point(8, 124);
			this.grpLists.Name = "grpLists";
			this.grpLists.Size = new System.Drawing.Size(544, 84);
			this.grpLists.TabIndex = 1;
			this.grpLists.TabStop = false;
			this.grpLists.Text = "Lists and search";
			// 
			// lblSkillLevel
			// 
			this.lblSkillLevel.AutoSize = true;
			this.lblSkillLevel.Location = new System.Drawing.Point(12, 24);
			this.lblSkillLevel.Name = "lblSkillLevel";
			this.lblSkillLevel.Size = new System.Drawing.Size(54, 13);
			this.lblSkillLevel.TabIndex = 0;
			this.lblSkillLevel.Text = "Skill level";
			// 
			// cmbSkillLevel
			// 
			this.cmbSkillLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSkillLevel.Location = new System.Drawing.Point(90, 21);
			this.cmbSkillLevel.Name = "cmbSkillLevel";
			this.cmbSkillLevel.Size = new System.Drawing.Size(180, 21);
			this.cmbSkillLevel.TabIndex = 1;
			// 
			// lblCountries
			// 
			this.lblCountries.AutoSize = true;
			this.lblCountries.Location = new System.Drawing.Point(12, 52);
			this.lblCountries.Name = "lblCountries";
			this.lblCountries.Size = new System.Drawing.Size(51, 13);
			this.lblCountries.TabIndex = 2;
			this.lblCountries.Text = "Countries";
			// 
			// cmbCountry
			// 
			this.cmbCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCountry.Location = new System.Drawing.Point(90, 49);
			this.cmbCountry.Name = "cmbCountry";
			this.cmbCountry.Size = new System.Drawing.Size(180, 21);
			this.cmbCountry.TabIndex = 3;
			// 
			// lblCountryCode
			// 
			this.lblCountryCode.AutoSize = true;
			this.lblCountryCode.Location = new System.Drawing.Point(290, 24);
			this.lblCountryCode.Name = "lblCountryCode";
			this.lblCountryCode.Size = new System.Drawing.Size(90, 13);
			this.lblCountryCode.TabIndex = 4;
			this.lblCountryCode.Text = "Country code";
			// 
			// txtCountryCode
			// 
			this.txtCountryCode.Location = new System.Drawing.Point(390, 21);
			this.txtCountryCode.Name = "txtCountryCode";
			this.txtCountryCode.Size = new System.Drawing.Size(50, 20);
			this.txtCountryCode.TabIndex = 5;
			this.txtCountryCode.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtCountryCode_KeyUp);
			// 
			// txtCountryName
			// 
			this.txtCountryName.Location = new System.Drawing.Point(390, 49);
			this.txtCountryName.Name = "txtCountryName";
			this.txtCountryName.ReadOnly = true;
			this.txtCountryName.Size = new System.Drawing.Size(140, 20);
			this.txtCountryName.TabIndex = 6;
			// 
			// grdDates
			// 
			this.grdDates.AllowUserToAddRows = false;
			this.grdDates.AllowUserToDeleteRows = false;
			this.grdDates.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colEvent,
            this.colDate});
			this.grdDates.Location = new System.Drawing.Point(8, 214);
			this.grdDates.Name = "grdDates";
			this.grdDates.ReadOnly = true;
			this.grdDates.Size = new System.Drawing.Size(544, 120);
			this.grdDates.TabIndex = 2;
			this.grdDates.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdDates_CellDoubleClick);
			// 
			// colEvent
			// 
			this.colEvent.HeaderText = "Event";
			this.colEvent.Name = "colEvent";
			this.colEvent.Width = 280;
			// 
			// colDate
			// 
			this.colDate.HeaderText = "Date (double-click)";
			this.colDate.Name = "colDate";
			this.colDate.Width = 160;
			// 
			// lblKeys
			// 
			this.lblKeys.AutoSize = true;
			this.lblKeys.Location = new System.Drawing.Point(8, 342);
			this.lblKeys.Name = "lblKeys";
			this.lblKeys.Size = new System.Drawing.Size(400, 13);
			this.lblKeys.TabIndex = 3;
			this.lblKeys.Text = "User admin: Ctrl+R rights of this form, Ctrl+Shift+L its captions";
			// 
			// frmHrLookup
			// 
			this.ClientSize = new System.Drawing.Size(560, 364);
			this.Controls.Add(this.grpAddress);
			this.Controls.Add(this.grpLists);
			this.Controls.Add(this.grdDates);
			this.Controls.Add(this.lblKeys);
			this.KeyPreview = true;
			this.Name = "frmHrLookup";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "HR lookup";
			this.Load += new System.EventHandler(this.frmHrLookup_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmHrLookup_KeyDown);
			this.grpAddress.ResumeLayout(false);
			this.grpAddress.PerformLayout();
			this.grpLists.ResumeLayout(false);
			this.grpLists.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdDates)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Form Events
		private void frmHrLookup_Load(object sender, EventArgs e)
		{
			LoadData.LoadDataToComboBox(cmbSkillLevel, "dbo.tblSkillLevel", "SkillLevelName", "SkillLevelID", true);
			cmbCountry.DataSource = cuLookup.GetAllCountry();
			cmbCountry.DisplayMember = "CountryName";
			cmbCountry.ValueMember = "CountryId";
			// Each row starts with an empty date. Because the grid is read-only, the date column
			// can only be filled through the calendar on double-click.
			grdDates.Rows.Add("Joined the company", "");
			grdDates.Rows.Add("Contract signed", "");
		}

		private void frmHrLookup_KeyDown(object sender, KeyEventArgs e)
		{
			cuLookup.FormKeyDown(sender, e, "HrLookup", this, "admin");
		}

		private void btnCountry_Click(object sender, EventArgs e)
		{
			// Each address button passes the box it fills first and the other two after it, in an
			// order that differs per button, so keep the argument order when editing these calls.
			cuLookup.SelectCountry(txtCountry, txtCity, txtDistrict);
		}

		private void btnCity_Click(object sender, EventArgs e)
		{
			cuLookup.SelectCity(txtCity, txtCountry, txtDistrict);
		}

		private void btnDistrict_Click(object sender, EventArgs e)
		{
			cuLookup.SelectDistrict(txtDistrict, txtCity, txtCountry);
		}

		private void txtCountryCode_KeyUp(object sender, KeyEventArgs e)
		{
			cuLookup.SearchOnKeyUp("dbo.tblCountry", "CountryID", "CountryCode", "CountryName", txtCountryCode, txtCountryName, e);
		}

		private void grdDates_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// RowIndex is -1 for the column header, and only the date column (index 1, after
			// colEvent) opens the calendar.
			if (e.RowIndex < 0 || e.ColumnIndex != colDate.Index) return;
			// The calendar opens just below the cell.
			Rectangle rctCell = grdDates.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
			// The cell rectangle is in grid coordinates, so its bottom-left corner is converted to
			// screen coordinates. For example, a cell with Left 283 and Bottom 45, in a grid whose
			// client area starts at screen point (100, 300), puts the calendar at (383, 345).
			Point ptCell = grdDates.PointToScreen(new Point(rctCell.Left, rctCell.Bottom));
			cuLookup.SelectOneDate(grdDates, e.RowIndex, e.ColumnIndex, "dd/MM/yyyy", ptCell.X, ptCell.Y);
		}
		#endregion
	}
}
