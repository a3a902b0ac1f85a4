/*
 * Shows a start page as a tabbed MDI child: a web browser fills the form and loads a fixed news
 * page. The owner sets TabPag and TabCtrl after construction. On activation the form selects its
 * tab and shows the tab strip. On closing it removes its page and hides the strip once no pages
 * remain. Of the IMDIChildForm commands, only New does anything, and it hands off to
 * Program.NewXiangqi.
 */
namespace ChessBank.Forms {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using ChessBank;
	using ChessBank.Classes;

	public class frmStart : System.Windows.Forms.Form , IMDIChildForm{
		#region Declarations
		private System.Windows.Forms.WebBrowser webBrowser1;
		private System.Windows.Forms.TabControl _TabCtrl;
		private System.Windows.Forms.TabPage _TabPag;
		#endregion Declarations
		#region Vars

		#endregion

		#region User code
		private System.ComponentModel.IContainer components = null;
		#region Overrides
		protected override void Dispose( bool disposing ) {
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.SuspendLayout();
			// 
			// webBrowser1
			// 
			this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
			this.webBrowser1.Location = new System.Drawing.Point(0, 0);
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.Size = new System.Drawing.Size(1126, 556);
			this.webBrowser1.TabIndex = 4;
			this.webBrowser1.Url = new System.Uri("http://app-news.example/thong-tin-cap-nhat", System.UriKind.Absolute);
			// 
			// frmStart
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1126, 556);
			this.Controls.Add(this.webBrowser1);
			this.KeyPreview = true;
			this.Name = "frmStart";
			this.Text = "Start page";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Activated += new System.EventHandler(this.frmStart_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmStart_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmStart_KeyDown);
			this.ResumeLayout(false);

		}
		#endregion Overrides
		public frmStart() {

			#region Windows Form Designer generated code
			InitializeComponent();
			#endregion Windows Form Designer generated code
		}

		/// <summary>
		/// Assign this before the form is first activated or closed, because both handlers use it.
		/// </summary>
		public TabPage TabPag {
			set { _TabPag = value; }
			get { return _TabPag; }
		}

		#region IMDIChildForm
		void IMDIChildForm.LoadDataToGrid() {
		}
		TabPage IMDIChildForm.TabPag() {
			return _TabPag;
		}

        /// <summary>
        /// Write-only, and it must be set before activation, because Activated and FormClosing
        /// dereference it.
        /// </summary>
        public TabControl TabCtrl
        {
            set { _TabCtrl = value; }
        }

		void IMDIChildForm.New() {
			Program.NewXiangqi();
		}

		void IMDIChildForm.Save() {
		}

		void IMDIChildForm.SaveAsHtml() {
		}

		void IMDIChildForm.SaveAsPGN() {
		}

		void IMDIChildForm.Delete() {
		}

		void IMDIChildForm.Copy(bool bFull) {
		}

		void IMDIChildForm.Open() {
		}

		void IMDIChildForm.ExportToExcel() {
		}
		#endregion



		#region Form Overrides
		/// <summary>
		/// Disposing the page first takes it out of the tab control, so HasChildren counts only the
		/// pages still open.
		/// </summary>
		private void frmStart_FormClosing(object sender, FormClosingEventArgs e) {
			_TabPag.Dispose();
			if(!_TabCtrl.HasChildren) {
				_TabCtrl.Visible = false;
				Program.EnableMDIButtons(false);
			}
		}

		private void frmStart_Activated(object sender, EventArgs e) {

			_TabCtrl.SelectedTab = this.TabPag;
			if(!_TabCtrl.Visible) _TabCtrl.Visible = true;
			//enable disable toolbar buttons
			Program.EnableMDIButtons(true);
		}
		#endregion
		#region User commands

		#endregion
		#region Form Events
		/// <summary>
		/// KeyPreview is set in InitializeComponent, so keys reach Program.FormKeyDown before the
		/// focused control sees them.
		/// </summary>
		private void frmStart_KeyDown(object sender, KeyEventArgs e) {

			Program.FormKeyDown(sender, e, this);
		}

		#endregion

		private void tscOpen_Click(object sender, EventArgs e) {
			((IMDIChildForm)this).Open();
		}
		#endregion
	}
}
