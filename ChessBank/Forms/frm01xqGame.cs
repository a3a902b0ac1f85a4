/*
 * Lets the user type a game page address, press View to fill the grid from DALXiangqi.Get01xqGame,
 * and press Save to have DALXiangqi.Import01xq store the game in the bank. The two buttons work
 * independently: Save reads the address from the box again, so nothing needs to be loaded into the
 * grid before saving.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ChessBank.Classes;

namespace ChessBank.Forms
{
	/// <summary>
	/// Tray window that reads one game from a 01xq game page, shows it in a one-row grid and saves
	/// it into the bank.
	/// </summary>
	public class frm01xqGame : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtURL;
		private System.Windows.Forms.Button btnView;
		private System.Windows.Forms.DataGridView grdGame;
		private System.Windows.Forms.Button btnSave;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frm01xqGame()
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
			this.label1 = new System.Windows.Forms.Label();
			this.txtURL = new System.Windows.Forms.TextBox();
			this.btnView = new System.Windows.Forms.Button();
			this.grdGame = new System.Windows.Forms.DataGridView();
			this.btnSave = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.grdGame)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(10, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 15);
			this.label1.TabIndex = 0;
			this.label1.Text = "Game page address";
			// 
			// txtURL
			// 
			this.txtURL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtURL.Location = new System.Drawing.Point(140, 13);
			this.txtURL.Name = "txtURL";
			this.txtURL.Size = new System.Drawing.Size(545, 21);
			this.txtURL.TabIndex = 1;
			// 
			// btnView
			// 
			this.btnView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnView.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnView.Location = new System.Drawing.Point(693, 10);
			this.btnView.Name = "btnView";
			this.btnView.Size = new System.Drawing.Size(87, 27);
			this.btnView.TabIndex = 2;
			this.btnView.Text = "View";
			this.btnView.UseVisualStyleBackColor = false;
			this.btnView.Click += new System.EventHandler(this.btnView_Click);
			// 
			// grdGame
			// 
			this.grdGame.AllowUserToAddRows = false;
			this.grdGame.AllowUserToDeleteRows = false;
			this.grdGame.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grdGame.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.grdGame.Location = new System.Drawing.Point(13, 45);
			this.grdGame.Name = "grdGame";
			this.grdGame.ReadOnly = true;
			this.grdGame.Size = new System.Drawing.Size(767, 150);
			this.grdGame.TabIndex = 3;
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSave.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnSave.Location = new System.Drawing.Point(667, 203);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(113, 27);
			this.btnSave.TabIndex = 4;
			this.btnSave.Text = "Save to bank";
			this.btnSave.UseVisualStyleBackColor = false;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// frm01xqGame
			// 
			this.AcceptButton = this.btnView;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(792, 238);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtURL);
			this.Controls.Add(this.btnView);
			this.Controls.Add(this.grdGame);
			this.Controls.Add(this.btnSave);
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.KeyPreview = true;
			this.Name = "frm01xqGame";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "View 01xq game";
			this.Load += new System.EventHandler(this.frm01xqGame_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frm01xqGame_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.grdGame)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void frm01xqGame_Load(object sender, System.EventArgs e)
		{
			//Apply style
			Program.ApplyStyle(this);
			//Application Language
			Program.ChangeLanguage(this);
		}

		private void btnView_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The grid shows whatever Get01xqGame returns for the address as typed. If the
				// call throws, the assignment never happens and the grid keeps its earlier rows.
				grdGame.DataSource = new DALXiangqi(Program.ConnectionString).Get01xqGame(txtURL.Text);
			}
			catch (Exception ex)
			{
				Program.ErrorHandler(ex);
			}
		}

		/// <summary>
		/// Import01xq downloads the page again itself, so the bank gets what the address holds now.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				new DALXiangqi(Program.ConnectionString).Import01xq(txtURL.Text);
				// This line is reached only when Import01xq returns without throwing, so the
				// confirmation never follows a failed save.
				CYRINO.GlobalUtilities.Utilities.ShowMessageInformation("The game has been saved", "Save");
			}
			catch (Exception ex)
			{
				Program.ErrorHandler(ex);
			}
		}

		private void frm01xqGame_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is on, so keys pressed in the address box reach this handler too.
			Program.FormKeyDown(sender, e, this);
		}
	}
}
