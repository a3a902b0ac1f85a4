/*
 * Hosts the child windows as an MDI container and keeps a tab strip in step with them. Each page's
 * Tag holds its form, picking a page activates that form, and a child's own Activated handler
 * selects its page back. Toolbar buttons act on ActiveChild through IMDIChildForm, so they only do
 * something when the active child implements it. On load the start page is opened through the same
 * AddPage path that every child uses.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ChessBank.Forms
{
	/// <summary>
	/// The main window: an MDI container whose tab strip shows one page per open child and whose
	/// toolbar hands each action to the active child.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MenuStrip mnuMain;
		private System.Windows.Forms.ToolStripMenuItem mnuFile;
		private System.Windows.Forms.ToolStripMenuItem mnuImport;
		private System.Windows.Forms.ToolStripSeparator mnuSeparator;
		private System.Windows.Forms.ToolStripMenuItem mnuExit;
		private System.Windows.Forms.ToolStrip tsMain;
		private System.Windows.Forms.ToolStripButton tsbNew;
		private System.Windows.Forms.ToolStripButton tsbSave;
		private System.Windows.Forms.ToolStripButton tsbSaveAsHtml;
		private System.Windows.Forms.ToolStripButton tsbSaveAsPGN;
		private System.Windows.Forms.ToolStripButton tsbCopyCode;
		private System.Windows.Forms.ToolStripButton tsbCopyLink;
		internal System.Windows.Forms.TabControl tabForms;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frmMain()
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
			this.mnuMain = new System.Windows.Forms.MenuStrip();
			this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuImport = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
			this.tsMain = new System.Windows.Forms.ToolStrip();
			this.tsbNew = new System.Windows.Forms.ToolStripButton();
			this.tsbSave = new System.Windows.Forms.ToolStripButton();
			this.tsbSaveAsHtml = new System.Windows.Forms.ToolStripButton();
			this.tsbSaveAsPGN = new System.Windows.Forms.ToolStripButton();
			this.tsbCopyCode = new System.Windows.Forms.ToolStripButton();
			this.tsbCopyLink = new System.Windows.Forms.ToolStripButton();
			this.tabForms = new System.Windows.Forms.TabControl();
			this.mnuMain.SuspendLayout();
			this.tsMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// mnuMain
			// 
			this.mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile});
			this.mnuMain.Location = new System.Drawing.Point(0, 0);
			this.mnuMain.Name = "mnuMain";
			this.mnuMain.Size = new System.Drawing.Size(1134, 24);
			this.mnuMain.TabIndex = 0;
			// 
			// mnuFile
			// 
			this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuImport,
            this.mnuSeparator,
            this.mnuExit});
			this.mnuFile.Name = "mnuFile";
			this.mnuFile.Size = new System.Drawing.Size(37, 20);
			this.mnuFile.Text = "&File";
			// 
			// mnuImport
			// 
			this.mnuImport.Name = "mnuImport";
			this.mnuImport.Size = new System.Drawing.Size(180, 22);
			this.mnuImport.Text = "&Import games...";
			this.mnuImport.Click += new System.EventHandler(this.mnuImport_Click);
			// 
			// mnuSeparator
			// 
			this.mnuSeparator.Name = "mnuSeparator";
			this.mnuSeparator.Size = new System.Drawing.Size(177, 6);
			// 
			// mnuExit
			// 
			this.mnuExit.Name = "mnuExit";
			this.mnuExit.Size = new System.Drawing.Size(180, 22);
			this.mnuExit.Text = "E&xit";
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// tsMain
			// 
			this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbNew,
            this.tsbSave,
            this.tsbSaveAsHtml,
            this.tsbSaveAsPGN,
            this.tsbCopyCode,
            this.tsbCopyLink});
			this.tsMain.Location = new System.Drawing.Point(0, 24);
			this.tsMain.Name = "tsMain";
			this.tsMain.Size = new System.Drawing.Size(1134, 25);
			this.tsMain.TabIndex = 1;
			// 
			// tsbNew
			// 
			this.tsbNew.Name = "tsbNew";
			this.tsbNew.Size = new System.Drawing.Size(35, 22);
			this.tsbNew.Text = "New";
			this.tsbNew.ToolTipText = "New game";
			this.tsbNew.Click += new System.EventHandler(this.tsbNew_Click);
			// 
			// tsbSave
			// 
			this.tsbSave.Name = "tsbSave";
			this.tsbSave.Size = new System.Drawing.Size(35, 22);
			this.tsbSave.Text = "Save";
			this.tsbSave.ToolTipText = "Save";
			this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
			// 
			// tsbSaveAsHtml
			// 
			this.tsbSaveAsHtml.Name = "tsbSaveAsHtml";
			this.tsbSaveAsHtml.Size = new System.Drawing.Size(80, 22);
			this.tsbSaveAsHtml.Text = "Save as HTML";
			this.tsbSaveAsHtml.ToolTipText = "Save as HTML";
			this.tsbSaveAsHtml.Click += new System.EventHandler(this.tsbSaveAsHtml_Click);
			// 
			// tsbSaveAsPGN
			// 
			this.tsbSaveAsPGN.Name = "tsbSaveAsPGN";
			this.tsbSaveAsPGN.Size = new System.Drawing.Size(75, 22);
			this.tsbSaveAsPGN.Text = "Save as PGN";
			this.tsbSaveAsPGN.ToolTipText = "Save as PGN";
			this.tsbSaveAsPGN.Click += new System.EventHandler(this.tsbSaveAsPGN_Click);
			// 
			// tsbCopyCode
			// 
			this.tsbCopyCode.Name = "tsbCopyCode";
			this.tsbCopyCode.Size = new System.Drawing.Size(65, 22);
			this.tsbCopyCode.Text = "Copy code";
			this.tsbCopyCode.ToolTipText = "Copy code";
			this.tsbCopyCode.Click += new System.EventHandler(this.tsbCopyCode_Click);
			// 
			// tsbCopyLink
			// 
			this.tsbCopyLink.Name = "tsbCopyLink";
			this.tsbCopyLink.Size = new System.Drawing.Size(60, 22);
			this.tsbCopyLink.Text = "Copy link";
			this.tsbCopyLink.ToolTipText = "Copy link";
			this.tsbCopyLink.Click += new System.EventHandler(this.tsbCopyLink_Click);
			// 
			// tabForms
			// 
			this.tabForms.Dock = System.Windows.Forms.DockStyle.Top;
			this.tabForms.Location = new System.Drawing.Point(0, 49);
			this.tabForms.Name = "tabForms";
			this.tabForms.SelectedIndex = 0;
			this.tabForms.Size = new System.Drawing.Size(1134, 22);
			this.tabForms.TabIndex = 2;
			this.tabForms.SelectedIndexChanged += new System.EventHandler(this.tabForms_SelectedIndexChanged);
			// 
			// frmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1134, 640);
			this.Controls.Add(this.tabForms);
			this.Controls.Add(this.tsMain);
			this.Controls.Add(this.mnuMain);
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.IsMdiContainer = true;
			this.KeyPreview = true;
			this.MainMenuStrip = this.mnuMain;
			this.Name = "frmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ChessBank";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
			this.mnuMain.ResumeLayout(false);
			this.mnuMain.PerformLayout();
			this.tsMain.ResumeLayout(false);
			this.tsMain.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Adds the child's page to the strip and makes the form a child of this window; the
		/// caller hands the page and the strip to the child before showing it.
		/// </summary>
		public TabPage AddPage(Form frm)
		{
			TabPage tp = new TabPage(frm.Text);
			// The Tag is how tabForms_SelectedIndexChanged finds the form to activate when this
			// page is picked.
			tp.Tag = frm;
			tabForms.TabPages.Add(tp);
			tabForms.Visible = true;
			// Once MdiParent is set, the form opens inside this window when the caller shows it.
			frm.MdiParent = this;
			return tp;
		}

		/// <summary>
		/// Switches the buttons that act on the active child. New needs no child.
		/// </summary>
		public void EnableMDIButtons(bool bEnable)
		{
			tsbSave.Enabled = bEnable;
			tsbSaveAsHtml.Enabled = bEnable;
			tsbSaveAsPGN.Enabled = bEnable;
			tsbCopyCode.Enabled = bEnable;
			tsbCopyLink.Enabled = bEnable;
		}

		private IMDIChildForm ActiveChild
		{
			// This is null both when no child is open and when the active child does not implement
			// IMDIChildForm.
			get { return this.ActiveMdiChild as IMDIChildForm; }
		}

		private void frmMain_Load(object sender, System.EventArgs e)
		{
			frmStart frm = new frmStart();
			frm.TabCtrl = tabForms;
			// TabCtrl and TabPag are set before Show, which is the order a child such as
			// frmXiangqi needs, because its Activated handler uses both as soon as it is shown.
			frm.TabPag = AddPage(frm);
			frm.Show();

			//Apply style
			Program.ApplyStyle(this);
			//Application Language
			Program.ChangeLanguage(this);
		}

		private void tabForms_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The Tag check skips pages without a form. Activating the form makes its Activated
			// handler select this same page again; that leaves the index unchanged, so the event
			// does not fire a second time.
			if (tabForms.SelectedTab != null && tabForms.SelectedTab.Tag is Form)
			{
				((Form)tabForms.SelectedTab.Tag).Activate();
			}
		}

		private void tsbNew_Click(object sender, System.EventArgs e)
		{
			// With no IMDIChildForm child active, New still works by opening a fresh game through
			// Program.NewXiangqi.
			if (ActiveChild != null)
				ActiveChild.New();
			else
				Program.NewXiangqi();
		}

		private void tsbSave_Click(object sender, System.EventArgs e)
		{
			if (ActiveChild != null) ActiveChild.Save();
		}

		private void tsbSaveAsHtml_Click(object sender, System.EventArgs e)
		{
			if (ActiveChild != null) ActiveChild.SaveAsHtml();
		}

		private void tsbSaveAsPGN_Click(object sender, System.EventArgs e)
		{
			if (ActiveChild != null) ActiveChild.SaveAsPGN();
		}

		private void tsbCopyCode_Click(object sender, System.EventArgs e)
		{
			if (ActiveChild != null) ActiveChild.Copy(true);
		}

		private void tsbCopyLink_Click(object sender, System.EventArgs e)
		{
			if (ActiveChild != null) ActiveChild.Copy(false);
		}

		private void mnuImport_Click(object sender, System.EventArgs e)
		{
			frmImportXiangqi frm = new frmImportXiangqi();
			frm.ShowDialog(this);
			// A form shown with ShowDialog is not disposed when it closes, so it is released here
			// once the dialog returns.
			frm.Dispose();
		}

		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void frmMain_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			Program.FormKeyDown(sender, e, this);
		}
	}
}
