/*
 * Imports Xiangqi games from the .ccf or .pgn files in one chosen folder into database tables
 * through OLE DB. The user picks the folder with Browse and the format with the radio buttons.
 * Import then runs a folder loop that lists the matching files, updates the label and progress
 * bar, and hands each path to a per-file parser. The .ccf parser fills a tblXiangqi row, and the
 * .pgn parser turns a position and its moves into a tblXiangqiQuiz row. A failing file is logged
 * to ImportXiangqi.txt and the loop goes on, while folder-level errors go to Program.ErrorHandler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;

namespace ChessBank.Forms
{
	public class frmImportXiangqi : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnBrowse;
        /// <summary>
        /// It is read-only in the designer, so its text changes only through the Browse dialog; an
        /// empty value makes Directory.GetFiles throw, and the folder loop passes that to
        /// Program.ErrorHandler.
        /// </summary>
        internal System.Windows.Forms.TextBox txtFolder;
		private System.Windows.Forms.ProgressBar proBar;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.RadioButton rbtnCcf;
		private System.Windows.Forms.RadioButton rbtnPgn;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// This is a disabled drop-down whose selection follows the radio buttons: index 0 for .ccf
		/// and 1 for .pgn.
		/// </summary>
		private System.Windows.Forms.ComboBox cmbCategory;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frmImportXiangqi()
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cmbCategory = new System.Windows.Forms.ComboBox();
			this.rbtnPgn = new System.Windows.Forms.RadioButton();
			this.rbtnCcf = new System.Windows.Forms.RadioButton();
			this.lblDescription = new System.Windows.Forms.Label();
			this.proBar = new System.Windows.Forms.ProgressBar();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.txtFolder = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.SystemColors.Window;
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cmbCategory);
			this.groupBox1.Controls.Add(this.rbtnPgn);
			this.groupBox1.Controls.Add(this.rbtnCcf);
			this.groupBox1.Controls.Add(this.lblDescription);
			this.groupBox1.Controls.Add(this.proBar);
			this.groupBox1.Controls.Add(this.btnBrowse);
			this.groupBox1.Controls.Add(this.txtFolder);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Location = new System.Drawing.Point(3, 1);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(589, 201);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label1.Location = new System.Drawing.Point(10, 102);
			this.label1.Margin = new System.Windows.Forms.Padding(3, 3, 1, 1);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(98, 15);
			this.label1.TabIndex = 150;
			this.label1.Text = "Game category*";
			// 
			// cmbCategory
			// 
			this.cmbCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCategory.Enabled = false;
			this.cmbCategory.FormattingEnabled = true;
			this.cmbCategory.Items.AddRange(new object[] {
            "Full game",
            "Mid-game/ End-game"});
			this.cmbCategory.Location = new System.Drawing.Point(128, 98);
			this.cmbCategory.Name = "cmbCategory";
			this.cmbCategory.Size = new System.Drawing.Size(338, 23);
			this.cmbCategory.TabIndex = 149;
			// 
			// rbtnPgn
			// 
			this.rbtnPgn.AutoSize = true;
			this.rbtnPgn.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.rbtnPgn.Location = new System.Drawing.Point(204, 42);
			this.rbtnPgn.Name = "rbtnPgn";
			this.rbtnPgn.Size = new System.Drawing.Size(166, 19);
			this.rbtnPgn.TabIndex = 148;
			this.rbtnPgn.Text = "Folder contains .pgn files";
			this.rbtnPgn.UseVisualStyleBackColor = true;
			this.rbtnPgn.CheckedChanged += new System.EventHandler(this.rbtnPgn_CheckedChanged);
			// 
			// rbtnCcf
			// 
			this.rbtnCcf.AutoSize = true;
			this.rbtnCcf.Checked = true;
			this.rbtnCcf.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.rbtnCcf.Location = new System.Drawing.Point(14, 42);
			this.rbtnCcf.Name = "rbtnCcf";
			this.rbtnCcf.Size = new System.Drawing.Size(163, 19);
			this.rbtnCcf.TabIndex = 147;
			this.rbtnCcf.TabStop = true;
			this.rbtnCcf.Text = "Folder contains .ccf files";
			this.rbtnCcf.UseVisualStyleBackColor = true;
			this.rbtnCcf.CheckedChanged += new System.EventHandler(this.rbtnCcf_CheckedChanged);
			// 
			// lblDescription
			// 
			this.lblDescription.AutoSize = true;
			this.lblDescription.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDescription.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblDescription.Location = new System.Drawing.Point(10, 135);
			this.lblDescription.Margin = new System.Windows.Forms.Padding(3, 3, 1, 1);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(81, 15);
			this.lblDescription.TabIndex = 146;
			this.lblDescription.Text = "Description...";
			// 
			// proBar
			// 
			this.proBar.Location = new System.Drawing.Point(14, 160);
			this.proBar.Name = "proBar";
			this.proBar.Size = new System.Drawing.Size(565, 27);
			this.proBar.TabIndex = 145;
			this.proBar.Visible = false;
			// 
			// btnBrowse
			// 
			this.btnBrowse.BackColor = System.Drawing.Color.FromArgb(77, 144, 254);
			this.btnBrowse.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(128, 255, 128);
			this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBrowse.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnBrowse.ForeColor = System.Drawing.SystemColors.Window;
			this.btnBrowse.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnBrowse.Location = new System.Drawing.Point(474, 66);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(105, 27);
			this.btnBrowse.TabIndex = 144;
			this.btnBrowse.Text = "Browse...";
			this.btnBrowse.UseVisualStyleBackColor = false;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// txtFolder
			// 
			this.txtFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtFolder.BackColor = System.Drawing.Color.Beige;
			this.txtFolder.Location = new System.Drawing.Point(14, 68);
			this.txtFolder.Margin = new System.Windows.Forms.Padding(1, 3, 3, 3);
			this.txtFolder.MaxLength = 0;
			this.txtFolder.Name = "txtFolder";
			this.txtFolder.ReadOnly = true;
			this.txtFolder.Size = new System.Drawing.Size(452, 21);
			this.txtFolder.TabIndex = 143;
			this.txtFolder.WordWrap = false;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label2.Location = new System.Drawing.Point(10, 16);
			this.label2.Margin = new System.Windows.Forms.Padding(3, 3, 1, 1);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(386, 15);
			this.label2.TabIndex = 142;
			this.label2.Text = "Choose folder which contains .ccf/.pgn files you need to import... (*)";
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.FromArgb(77, 144, 254);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(128, 255, 128);
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnCancel.ForeColor = System.Drawing.SystemColors.Window;
			this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnCancel.Location = new System.Drawing.Point(505, 209);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(87, 27);
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.FromArgb(77, 144, 254);
			this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(128, 255, 128);
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOK.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnOK.ForeColor = System.Drawing.SystemColors.Window;
			this.btnOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnOK.Location = new System.Drawing.Point(415, 209);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(89, 27);
			this.btnOK.TabIndex = 7;
			this.btnOK.Text = "Import...";
			this.btnOK.UseVisualStyleBackColor = false;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// frmImportXiangqi
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(596, 243);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.groupBox1);
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "frmImportXiangqi";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Import Xiangqi Game";
			this.Load += new System.EventHandler(this.frmImportXiangqi_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmImportXiangqi_KeyDown);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			// A cancelled dialog leaves the previous folder unchanged.
			if (dialog.ShowDialog() != DialogResult.Cancel)
			{
				txtFolder.Text = dialog.SelectedPath;
			}
			dialog = null;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The folder loops let clicks through (DoEvents), so Import and Cancel are off until
			// the import ends; both import methods catch their own errors.
			btnOK.Enabled = btnCancel.Enabled = false;
			// .ccf is checked in the designer, so the game import runs unless the user switches to
			// .pgn.
			if (rbtnCcf.Checked)
			{
				ImportXiangqiCCF();
			}
			else
			{
				ImportXiangqiQuizPGN();
			}
			btnOK.Enabled = btnCancel.Enabled = true;
		}

		/// <summary>
		/// Reads the whole file and finds each field by searching for its keyword, then takes the
		/// text from just after it up to the next CRLF, with tabs and semicolons stripped. Any
		/// exception is logged with the file path and the file is skipped, so the folder loop
		/// continues.
		/// </summary>
		private void ImportXiangqiCCF(string sFile)
		{
			try
			{
				StreamReader reader = new StreamReader(sFile);
				string strText = reader.ReadToEnd();

				reader.Close();
				reader = null;

				//get movelist
				int i = strText.IndexOf("START") + 6;
				int j = strText.IndexOf("END");
				string strMovelist = strText.Substring(i, j - i - 1);
				// Braces are dropped and ")" becomes "."; line breaks and tabs then become spaces,
				// and each pair of spaces becomes one.
				strMovelist = strMovelist.Replace("{", "").Replace("}", "").Replace(")", ".");
				strMovelist = strMovelist.Replace("\r\n", " ").Replace("\t"," ").Replace("  ", " ").Trim();
				
				//get first player
				i = strText.IndexOf("RED") + 4;
				j = strText.IndexOf("\r\n", i + 1);
				string strFirstPlayer = strText.Substring(i + 1, j - i - 1).Replace("\t", "").Replace(";", "").Trim();
				
				//get second player
				i = strText.IndexOf("BLACK") + 6;
				j = strText.IndexOf("\r\n", i + 1);
				string strSecondPlayer = strText.Substring(i + 1, j - i - 1).Replace("\t", "").Replace(";", "").Trim();

				//get event
				string strEvent = "";
				// EVENT, ROUND and DATE stay empty when their keyword is absent; RED, BLACK and
				// RESULT are read without this check.
				if (strText.IndexOf("EVENT") > -1)
				{
					i = strText.IndexOf("EVENT") + 6;
					j = strText.IndexOf("\r\n", i + 1);
					strEvent = strText.Substring(i + 1, j - i - 1).Replace("\t", "").Replace(";", "").Trim();
				}

				//get round
				string strRound = "";
				if (strText.IndexOf("ROUND") > -1)
				{
					i = strText.IndexOf("ROUND") + 6;
					j = strText.IndexOf("\r\n", i + 1);
					strRound = strText.Substring(i + 1, j - i - 1).Replace("\t", "").Replace(";", "").Trim();
				}

				//get play date
				string strDate = "";
				if (strText.IndexOf("DATE") > -1)
				{
					i = strText.IndexOf("DATE") + 5;
					j = strText.IndexOf("\r\n", i + 1);
					strDate = strText.Substring(i + 1, j - i - 1).Replace("\t", "").Replace(";", "").Trim();
				}

				//get result
				i = strText.IndexOf("RESULT") + 7;
				j = strText.IndexOf("\r\n", i + 1);
				string strResult = strText.Substring(i + 1, j - i - 1).Replace("\t", "").Replace(";", "").Trim();
				// Only the exact texts "1-0" and "0-1" give W and L; anything else is stored as D.
				if (strResult == "1-0")
				{
					strResult = "W";
				}
				else if (strResult == "0-1")
				{
					strResult = "L";
				}
				else
				{
					strResult = "D";
				}

				//save to database
				string strSQL = "INSERT INTO tblXiangqi(FirstPlayer, SecondPlayer, MoveList, BoardType, RedFirst, StartPos, Result, Event, Round, PlayDate) " 
					+ " VALUES(@FirstPlayer, @SecondPlayer, @MoveList, 'L', 'T', 0, @Result, @Event, @Round, @PlayDate) ";
				// The array follows the order of the VALUES placeholders, which matters because
				// OLE DB binds parameters by position. Board type 'L', red-first 'T' and start
				// position 0 are fixed in the SQL.
				OleDbParameter[] param = new OleDbParameter[7];
				param[0] = new OleDbParameter("@FirstPlayer", OleDbType.VarWChar, 255);
				param[0].Value = strFirstPlayer;
				param[1] = new OleDbParameter("@SecondPlayer", OleDbType.VarWChar, 255);
				param[1].Value = strSecondPlayer;
				param[2] = new OleDbParameter("@MoveList", OleDbType.LongVarWChar);
				param[2].Value = strMovelist;
				param[3] = new OleDbParameter("@Result", OleDbType.VarWChar, 1);
				param[3].Value = strResult;
				param[4] = new OleDbParameter("@Event", OleDbType.VarWChar, 255);
				param[4].Value = strEvent;
				param[5] = new OleDbParameter("@Round", OleDbType.VarWChar, 255);
				param[5].Value = strRound;
				param[6] = new OleDbParameter("@PlayDate", OleDbType.VarWChar, 255);
				param[6].Value = strDate;

				CYRINO.DBUtilities.AccessUtilities.ExecSQL(Program.ConnectionString, strSQL, param);
			}
			catch (Exception ex)
			{					
				UpdateLogFile("Error at file:" + sFile + ", error message: " + ex.Message);
			}
		}

		/// <summary>
		/// Appends one entry to ImportXiangqi.txt in the startup folder: OpenOrCreate plus the seek
		/// to the end keeps earlier entries. Each text also ends in "\n", so entries are spaced by
		/// blank lines. Every exception is swallowed, so a logging failure never stops an import.
		/// </summary>
		private void UpdateLogFile(string strMessage)
		{
			try
			{
				//Create Log File
                FileStream fs = new FileStream(Application.StartupPath + "\\ImportXiangqi.txt", FileMode.OpenOrCreate, FileAccess.Write);
				StreamWriter m_streamWriter = new StreamWriter(fs);
				m_streamWriter.BaseStream.Seek(0, SeekOrigin.End);
				
				//Write to file
				m_streamWriter.WriteLine("-----------------------------------\n");
				m_streamWriter.WriteLine("Date Time: " + DateTime.Now.ToString() + "\n");
				m_streamWriter.WriteLine(strMessage  + "\n");

				//Flush
				m_streamWriter.Flush();
				m_streamWriter.Close();
			}
			catch
			{
			}
		}

		private void rbtnCcf_CheckedChanged(object sender, System.EventArgs e)
		{
			// Unchecking also raises CheckedChanged, so only the newly checked button sets the
			// index.
			if (rbtnCcf.Checked)
			{
				cmbCategory.SelectedIndex = 0;
			}
		}

		private void frmImportXiangqi_Load(object sender, System.EventArgs e)
		{
			// rbtnCcf is checked before its handler is attached, so that handler never ran; this
			// sets the matching category.
			cmbCategory.SelectedIndex = 0;

			//Apply style
			Program.ApplyStyle(this);
			//Application Language
			Program.ChangeLanguage(this);
		}

		/// <summary>
		/// Reads the result and FEN tags, then takes the text between the FEN tag's closing bracket
		/// and the next occurrence of the result text as the move list. Errors are logged per file,
		/// as in the .ccf parser.
		/// </summary>
		private void ImportXiangqiQuizPGN(string sFile)
		{
			try
			{
				StreamReader reader = new StreamReader(sFile, System.Text.Encoding.UTF7);
				string strText = reader.ReadToEnd();

				reader.Close();
				reader = null;

				//get result
				int i = strText.IndexOf("[Result") + 7;
				int j = strText.IndexOf("]", i + 1);
				// The length j - i - 1 stops before the closing quote, and the opening quote is
				// then removed, so [Result "1-0"] yields 1-0.
				string strResult = strText.Substring(i, j - i - 1).Replace("\"", "").Trim();
				string strPlayerResult = "";

                if (strResult == "1-0")
				{
					strPlayerResult = "W";
				}
				else if (strResult == "0-1")
				{
					strPlayerResult = "L";
				}
				else
				{
					strPlayerResult = "D";
				}

				//get FEN
				i = strText.IndexOf("[FEN") + 4;
				j = strText.IndexOf("]", i + 1);
				string strFEN = strText.Substring(i, j - i - 1).Replace("\"", "").Trim();
				// The first space-separated field is the board and the second is the side to move.
				// A second field of "w" gives RedFirst "T" and any other gives "F"; a FEN with no
				// space throws, so the file is logged and skipped.
				string strBoardFEN = strFEN.Split(' ')[0];
				string strPlayerTurn = strFEN.Split(' ')[1];
				string strRedFirst = strPlayerTurn == "w" ? "T" : "F";

				//get movelist
				i = j + 1;
				// Searching from just after the FEN tag finds the result written after the moves,
				// as long as no later tag holds the same text.
				j = strText.IndexOf(strResult, i);
				string strMovelist = strText.Substring(i, j - i - 1);
				// Braces are joined to their text first, and every line break, tab and vertical
				// tab becomes a space, so the regexes below work on a single line.
				strMovelist = strMovelist.Replace("{\r\n", "{").Replace("\r\n}", "}");
				strMovelist = strMovelist.Replace("\r"," ").Replace("\n"," ").Replace("\t"," ").Replace("\x0B", " ");

				strMovelist = System.Text.RegularExpressions.Regex.Replace(strMovelist, @"\s+"," ");
				// Once whitespace runs are single spaces, brace comments are removed whole.
				strMovelist = System.Text.RegularExpressions.Regex.Replace(strMovelist, @"\{.[^}]+\}","");

				// These multi-character tokens become the piece letters, the digits and the signs
				// "+", "-" and "." used in the stored move list.
				strMovelist = strMovelist.Replace("½ø", "+").Replace("ÍË", "-").Replace("Æ½", ".");
				strMovelist = strMovelist.Replace("±ø", "P").Replace("×ä", "P").Replace("½«", "K").Replace("Ë§","K").Replace("ÊË", "A").Replace("Ê¿", "A");
				strMovelist = strMovelist.Replace("Ïà", "E").Replace("Ïó", "E").Replace("³µ", "R").Replace("ÅÚ","C").Replace("Âí", "H");
				strMovelist = strMovelist.Replace("Ò»","1").Replace("£±","1");
				strMovelist = strMovelist.Replace("¶þ","2").Replace("£²","2");
				strMovelist = strMovelist.Replace("Èý","3").Replace("£³","3");
				strMovelist = strMovelist.Replace("ËÄ","4").Replace("£´","4");
				strMovelist = strMovelist.Replace("Îå","5").Replace("£µ","5");
				strMovelist = strMovelist.Replace("Áù","6").Replace("£¶","6");
				strMovelist = strMovelist.Replace("Æß","7").Replace("£·","7");
				strMovelist = strMovelist.Replace("°Ë","8").Replace("£¸","8");
				strMovelist = strMovelist.Replace("¾Å","9").Replace("£¹","9");
				strMovelist = strMovelist.Replace("Ç°","+").Replace("ºó","-");

				// The order matters: removing "\d\. " first would leave the "1" of "12. " in front
				// of the move; going from three digits down removes "123. ", "12. " and "7. "
				// whole.
				strMovelist = System.Text.RegularExpressions.Regex.Replace(strMovelist, @"\d{3}\. ","");
				strMovelist = System.Text.RegularExpressions.Regex.Replace(strMovelist, @"\d{2}\. ","");
				strMovelist = System.Text.RegularExpressions.Regex.Replace(strMovelist, @"\d\. ","");

				// A sign in front of a piece letter moves behind it, so " +R" becomes " R+"; the
				// leading space limits this to the start of a move token.
				strMovelist = strMovelist.Replace(" +P", " P+").Replace(" -P", " P-");
				strMovelist = strMovelist.Replace(" +R", " R+").Replace(" -R", " R-");
				strMovelist = strMovelist.Replace(" +C", " C+").Replace(" -C", " C-");
				strMovelist = strMovelist.Replace(" +H", " H+").Replace(" -H", " H-");

				//save to database
				string strSQL = "INSERT INTO tblXiangqiQuiz(QuizName, Fen, MoveList, BoardType, RedFirst, StartPos, Result) " 
					+ " VALUES(@QuizName, @Fen, @MoveList, 'L', @RedFirst, 0, @Result) ";
				// These are in placeholder order as well. Every quiz gets the name "Untitled quiz"
				// and the fixed board type and start position.
				OleDbParameter[] param = new OleDbParameter[5];
				param[0] = new OleDbParameter("@QuizName", OleDbType.VarWChar, 255);
				param[0].Value = "Untitled quiz";
				param[1] = new OleDbParameter("@Fen", OleDbType.VarWChar, 255);
				param[1].Value = strBoardFEN;
				param[2] = new OleDbParameter("@MoveList", OleDbType.LongVarWChar);
				param[2].Value = strMovelist;
				param[3] = new OleDbParameter("@RedFirst", OleDbType.VarWChar, 1);
				param[3].Value = strRedFirst;
				param[4] = new OleDbParameter("@Result", OleDbType.VarWChar, 1);
				param[4].Value = strPlayerResult;

				CYRINO.DBUtilities.AccessUtilities.ExecSQL(Program.ConnectionString, strSQL, param);
			}
			catch (Exception ex)
			{					
				UpdateLogFile("Error at file:" + sFile + ", error message: " + ex.Message);
			}
		}

		private void ImportXiangqiCCF()
		{
			try
			{
				// Only the folder itself is searched, not its subfolders.
				string[] fileList = Directory.GetFiles(txtFolder.Text, "*.ccf");
				// With no files the bar stays hidden and the loop is skipped, but the finish
				// message still appears.
				if (fileList.Length > 0)
				{
					proBar.Maximum = fileList.Length;
					proBar.Value = 0;
					proBar.Visible = true;
				}

				int i = 1;
				UpdateLogFile("Started importing xiangqi from .ccf folder");
				foreach (string s in fileList)
				{
					lblDescription.Text = "Importing file " + i.ToString() + "/" + fileList.Length + ": " + s;
					// Lets the label repaint before each file is parsed.
					Application.DoEvents();

					// Per-file errors are caught inside, so one bad file only adds a log entry.
					ImportXiangqiCCF(s);
					i += 1;
					proBar.Value += 1;
				}

				UpdateLogFile("Finished importing xiangqi from .ccf folder");
				CYRINO.GlobalUtilities.Utilities.ShowMessageInformation("Finished importing xiangqi games from .ccf folder", "Import");
				lblDescription.Text = "";
				proBar.Visible = false;
			}
			catch (Exception ex)
			{
				// Reached for folder-level failures such as an empty or missing path; the label
				// and bar are then left as they were.
				Program.ErrorHandler(ex);
			}

		}
		/// <summary>
		/// Runs the same loop as the .ccf import, for .pgn files, calling the quiz parser.
		/// </summary>
		private void ImportXiangqiQuizPGN()
		{
			try
			{
				string[] fileList = Directory.GetFiles(txtFolder.Text, "*.pgn");
				if (fileList.Length > 0)
				{
					proBar.Maximum = fileList.Length;
					proBar.Value = 0;
					proBar.Visible = true;
				}

				int i = 1;
				UpdateLogFile("Started importing xiangqi quiz from .pgn folder");
				foreach (string s in fileList)
				{
					lblDescription.Text = "Importing file " + i.ToString() + "/" + fileList.Length + ": " + s;
					Application.DoEvents();

					ImportXiangqiQuizPGN(s);
					i += 1;
					proBar.Value += 1;
				}
				UpdateLogFile("Finished importing xiangqi from .pgn folder");
				CYRINO.GlobalUtilities.Utilities.ShowMessageInformation("Finished importing xiangqi quizzes from .pgn folder", "Import");
				lblDescription.Text = "";
				proBar.Visible = false;
			}
			catch (Exception ex)
			{
				Program.ErrorHandler(ex);
			}
		}

		private void rbtnPgn_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbtnPgn.Checked)
			{
				cmbCategory.SelectedIndex = 1;
			}
		}

		private void frmImportXiangqi_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is on, so a key pressed in any control reaches this handler first.
			Program.FormKeyDown(sender, e, this);
		}
	}
}
