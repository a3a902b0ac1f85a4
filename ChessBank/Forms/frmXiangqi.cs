/*
 * Holds a hand-entered game and serves it to the main window's toolbar through IMDIChildForm. Save
 * inserts the fields as a new bank row, SaveAsHtml and Copy both build their output from the move
 * list with GenerateChess.GenerateXQBase, and SaveAsPGN writes the fields and moves to a text
 * file. The main window must hand this form its tab strip and page before showing it; Activated
 * and FormClosing then keep the strip and the toolbar buttons in step with the form. Errors from
 * every action go to Program.ErrorHandler rather than leaving the handler.
 */
namespace ChessBank.Forms {
	using System;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
	using ChessBank;
	using ChessBank.Classes;

	/// <summary>
	/// A fresh game typed in by hand, as a page of the main window: the fields tblXiangqi stores
	/// and the move list in the bank's notation ("1. C2.5 h8+7 2. ...").
	/// </summary>
	public class frmXiangqi : System.Windows.Forms.Form , IMDIChildForm{
		#region Declarations
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblFirstPlayer;
		private System.Windows.Forms.TextBox txtFirstPlayer;
		private System.Windows.Forms.Label lblSecondPlayer;
		private System.Windows.Forms.TextBox txtSecondPlayer;
		private System.Windows.Forms.Label lblEvent;
		private System.Windows.Forms.TextBox txtEvent;
		private System.Windows.Forms.Label lblRound;
		private System.Windows.Forms.TextBox txtRound;
		private System.Windows.Forms.Label lblDate;
		private System.Windows.Forms.TextBox txtDate;
		private System.Windows.Forms.Label lblResult;
		private System.Windows.Forms.ComboBox cmbResult;
		private System.Windows.Forms.Label lblMoveList;
		private System.Windows.Forms.TextBox txtMoveList;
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblFirstPlayer = new System.Windows.Forms.Label();
			this.txtFirstPlayer = new System.Windows.Forms.TextBox();
			this.lblSecondPlayer = new System.Windows.Forms.Label();
			this.txtSecondPlayer = new System.Windows.Forms.TextBox();
			this.lblEvent = new System.Windows.Forms.Label();
			this.txtEvent = new System.Windows.Forms.TextBox();
			this.lblRound = new System.Windows.Forms.Label();
			this.txtRound = new System.Windows.Forms.TextBox();
			this.lblDate = new System.Windows.Forms.Label();
			this.txtDate = new System.Windows.Forms.TextBox();
			this.lblResult = new System.Windows.Forms.Label();
			this.cmbResult = new System.Windows.Forms.ComboBox();
			this.lblMoveList = new System.Windows.Forms.Label();
			this.txtMoveList = new System.Windows.Forms.TextBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblFirstPlayer);
			this.groupBox1.Controls.Add(this.txtFirstPlayer);
			this.groupBox1.Controls.Add(this.lblSecondPlayer);
			this.groupBox1.Controls.Add(this.txtSecondPlayer);
			this.groupBox1.Controls.Add(this.lblEvent);
			this.groupBox1.Controls.Add(this.txtEvent);
			this.groupBox1.Controls.Add(this.lblRound);
			this.groupBox1.Controls.Add(this.txtRound);
			this.groupBox1.Controls.Add(this.lblDate);
			this.groupBox1.Controls.Add(this.txtDate);
			this.groupBox1.Controls.Add(this.lblResult);
			this.groupBox1.Controls.Add(this.cmbResult);
			this.groupBox1.Controls.Add(this.lblMoveList);
			this.groupBox1.Controls.Add(this.txtMoveList);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(1126, 556);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// lblFirstPlayer
			// 
			this.lblFirstPlayer.AutoSize = true;
			this.lblFirstPlayer.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblFirstPlayer.Location = new System.Drawing.Point(10, 20);
			this.lblFirstPlayer.Name = "lblFirstPlayer";
			this.lblFirstPlayer.Size = new System.Drawing.Size(110, 15);
			this.lblFirstPlayer.TabIndex = 100;
			this.lblFirstPlayer.Text = "First player (red)";
			// 
			// txtFirstPlayer
			// 
			this.txtFirstPlayer.Location = new System.Drawing.Point(150, 17);
			this.txtFirstPlayer.Name = "txtFirstPlayer";
			this.txtFirstPlayer.Size = new System.Drawing.Size(250, 21);
			this.txtFirstPlayer.TabIndex = 1;
			// 
			// lblSecondPlayer
			// 
			this.lblSecondPlayer.AutoSize = true;
			this.lblSecondPlayer.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSecondPlayer.Location = new System.Drawing.Point(430, 20);
			this.lblSecondPlayer.Name = "lblSecondPlayer";
			this.lblSecondPlayer.Size = new System.Drawing.Size(135, 15);
			this.lblSecondPlayer.TabIndex = 101;
			this.lblSecondPlayer.Text = "Second player (black)";
			// 
			// txtSecondPlayer
			// 
			this.txtSecondPlayer.Location = new System.Drawing.Point(580, 17);
			this.txtSecondPlayer.Name = "txtSecondPlayer";
			this.txtSecondPlayer.Size = new System.Drawing.Size(250, 21);
			this.txtSecondPlayer.TabIndex = 2;
			// 
			// lblEvent
			// 
			this.lblEvent.AutoSize = true;
			this.lblEvent.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblEvent.Location = new System.Drawing.Point(10, 50);
			this.lblEvent.Name = "lblEvent";
			this.lblEvent.Size = new System.Drawing.Size(40, 15);
			this.lblEvent.TabIndex = 102;
			this.lblEvent.Text = "Event";
			// 
			// txtEvent
			// 
			this.txtEvent.Location = new System.Drawing.Point(150, 47);
			this.txtEvent.Name = "txtEvent";
			this.txtEvent.Size = new System.Drawing.Size(250, 21);
			this.txtEvent.TabIndex = 3;
			// 
			// lblRound
			// 
			this.lblRound.AutoSize = true;
			this.lblRound.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblRound.Location = new System.Drawing.Point(430, 50);
			this.lblRound.Name = "lblRound";
			this.lblRound.Size = new System.Drawing.Size(45, 15);
			this.lblRound.TabIndex = 103;
			this.lblRound.Text = "Round";
			// 
			// txtRound
			// 
			this.txtRound.Location = new System.Drawing.Point(580, 47);
			this.txtRound.Name = "txtRound";
			this.txtRound.Size = new System.Drawing.Size(250, 21);
			this.txtRound.TabIndex = 4;
			// 
			// lblDate
			// 
			this.lblDate.AutoSize = true;
			this.lblDate.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDate.Location = new System.Drawing.Point(10, 80);
			this.lblDate.Name = "lblDate";
			this.lblDate.Size = new System.Drawing.Size(35, 15);
			this.lblDate.TabIndex = 104;
			this.lblDate.Text = "Date";
			// 
			// txtDate
			// 
			this.txtDate.Location = new System.Drawing.Point(150, 77);
			this.txtDate.Name = "txtDate";
			this.txtDate.Size = new System.Drawing.Size(250, 21);
			this.txtDate.TabIndex = 5;
			// 
			// lblResult
			// 
			this.lblResult.AutoSize = true;
			this.lblResult.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblResult.Location = new System.Drawing.Point(430, 80);
			this.lblResult.Name = "lblResult";
			this.lblResult.Size = new System.Drawing.Size(45, 15);
			this.lblResult.TabIndex = 105;
			this.lblResult.Text = "Result";
			// 
			// cmbResult
			// 
			this.cmbResult.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbResult.FormattingEnabled = true;
			this.cmbResult.Items.AddRange(new object[] {
            "W",
            "L",
            "D"});
			this.cmbResult.Location = new System.Drawing.Point(580, 77);
			this.cmbResult.Name = "cmbResult";
			this.cmbResult.Size = new System.Drawing.Size(80, 23);
			this.cmbResult.TabIndex = 6;
			// 
			// lblMoveList
			// 
			this.lblMoveList.AutoSize = true;
			this.lblMoveList.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMoveList.Location = new System.Drawing.Point(10, 110);
			this.lblMoveList.Name = "lblMoveList";
			this.lblMoveList.Size = new System.Drawing.Size(190, 15);
			this.lblMoveList.TabIndex = 106;
			this.lblMoveList.Text = "Moves (1. C2.5 h8+7 2. ...)";
			// 
			// txtMoveList
			// 
			this.txtMoveList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtMoveList.Location = new System.Drawing.Point(14, 130);
			this.txtMoveList.Multiline = true;
			this.txtMoveList.Name = "txtMoveList";
			this.txtMoveList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtMoveList.Size = new System.Drawing.Size(1098, 412);
			this.txtMoveList.TabIndex = 7;
			// 
			// frmXiangqi
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1126, 556);
			this.Controls.Add(this.groupBox1);
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.KeyPreview = true;
			this.Name = "frmXiangqi";
			this.Text = "New game";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Activated += new System.EventHandler(this.frmXiangqi_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmXiangqi_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmXiangqi_KeyDown);
			this.Load += new System.EventHandler(this.frmXiangqi_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion Overrides
		public frmXiangqi() {

			#region Windows Form Designer generated code
			InitializeComponent();
			#endregion Windows Form Designer generated code
		}

		/// <summary>
		/// The caller sets this to the page AddPage made for this form. Activated selects it and
		/// FormClosing disposes it, so it must be set before the form is shown.
		/// </summary>
		public TabPage TabPag {
			set { _TabPag = value; }
			get { return _TabPag; }
		}

		/// <summary>
		/// This property is write-only. FormClosing and Activated both dereference the strip, so it
		/// too must be set before Show.
		/// </summary>
		public TabControl TabCtrl {
			set { _TabCtrl = value; }
		}

		#region IMDIChildForm
		void IMDIChildForm.LoadDataToGrid() {
		}
		TabPage IMDIChildForm.TabPag() {
			return _TabPag;
		}

		void IMDIChildForm.New() {
			Program.NewXiangqi();
		}

		/// <summary>
		/// Adds the game to the bank as a new row; a game typed in has no source.
		/// </summary>
		void IMDIChildForm.Save() {
			try {
				// Every field goes in as typed, including an empty result when nothing was picked
				// in cmbResult; nothing is checked here.
				new DALXiangqi(Program.ConnectionString).Insert(txtFirstPlayer.Text, txtSecondPlayer.Text, txtMoveList.Text,
					cmbResult.Text, txtEvent.Text, txtRound.Text, txtDate.Text, "");
			}
			catch(Exception ex) {
				Program.ErrorHandler(ex);
			}
		}

		void IMDIChildForm.SaveAsHtml() {
			string sCode = "";
			string sShortCode = "";
			try {
				SaveFileDialog dialog = new SaveFileDialog();
				dialog.Filter = "HTML files (*.html)|*.html";
				if(dialog.ShowDialog() != DialogResult.Cancel) {
					// Any dialog result other than Cancel writes the file. The page written is
					// GenerateXQBase's return value, while the two codes it fills by reference are
					// what Copy puts on the clipboard.
					File.WriteAllText(dialog.FileName, new GenerateChess().GenerateXQBase("", txtMoveList.Text, ref sCode, ref sShortCode));
				}
				dialog = null;
			}
			catch(Exception ex) {
				Program.ErrorHandler(ex);
			}
		}

		/// <summary>
		/// Writes the fields as tags and the moves as typed. The result goes back the way the
		/// import reads it: W as "1-0", L as "0-1" and anything else as a draw.
		/// </summary>
		void IMDIChildForm.SaveAsPGN() {
			// The same string fills both the Result tag and the token after the last move, so the
			// two always agree; for example, picking L writes "0-1" in both places.
			string sResult = (cmbResult.Text == "W" ? "1-0" : (cmbResult.Text == "L" ? "0-1" : "1/2-1/2"));
			try {
				SaveFileDialog dialog = new SaveFileDialog();
				dialog.Filter = "PGN files (*.pgn)|*.pgn";
				if(dialog.ShowDialog() != DialogResult.Cancel) {
					File.WriteAllText(dialog.FileName, "[Event \"" + txtEvent.Text + "\"]\r\n[Round \"" + txtRound.Text + "\"]\r\n" +
						"[Date \"" + txtDate.Text + "\"]\r\n[Red \"" + txtFirstPlayer.Text + "\"]\r\n[Black \"" + txtSecondPlayer.Text + "\"]\r\n" +
						"[Result \"" + sResult + "\"]\r\n\r\n" + txtMoveList.Text + " " + sResult + "\r\n");
				}
				dialog = null;
			}
			catch(Exception ex) {
				Program.ErrorHandler(ex);
			}
		}

		void IMDIChildForm.Delete() {
		}

		/// <summary>
		/// bFull copies the embed code, otherwise the short link to the viewer.
		/// </summary>
		void IMDIChildForm.Copy(bool bFull) {
			string sCode = "";
			string sShortCode = "";
			try {
				new GenerateChess().GenerateXQBase("", txtMoveList.Text, ref sCode, ref sShortCode);
				// Both codes are rebuilt on each call from the current move list, so the clipboard
				// matches what is typed at that moment.
				Clipboard.SetText(bFull ? sCode : sShortCode);
			}
			catch(Exception ex) {
				Program.ErrorHandler(ex);
			}
		}

		void IMDIChildForm.Open() {
		}

		void IMDIChildForm.ExportToExcel() {
		}
		#endregion



		#region Form Overrides
		/// <summary>
		/// As on the start page: the page goes with the form, and the last page to close hides the
		/// strip and switches the toolbar buttons off.
		/// </summary>
		private void frmXiangqi_FormClosing(object sender, FormClosingEventArgs e) {
			// Disposing the page also takes it off the strip, so HasChildren below is false once
			// the last page has closed.
			_TabPag.Dispose();
			if(!_TabCtrl.HasChildren) {
				_TabCtrl.Visible = false;
				Program.EnableMDIButtons(false);
			}
		}

		private void frmXiangqi_Activated(object sender, EventArgs e) {

			// This keeps the strip on this form's page whenever the form becomes active, and shows
			// the strip again if closing the last page hid it.
			_TabCtrl.SelectedTab = this.TabPag;
			if(!_TabCtrl.Visible) _TabCtrl.Visible = true;
			//enable disable toolbar buttons
			Program.EnableMDIButtons(true);
		}
		#endregion
		#region User commands

		#endregion
		#region Form Events
		private void frmXiangqi_Load(object sender, EventArgs e) {
			//Apply style
			Program.ApplyStyle(this);
			//Application Language
			Program.ChangeLanguage(this);
		}

		private void frmXiangqi_KeyDown(object sender, KeyEventArgs e) {

			Program.FormKeyDown(sender, e, this);
		}

		#endregion
		#endregion
	}
}
