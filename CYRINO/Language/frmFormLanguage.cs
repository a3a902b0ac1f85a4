/*
 * A dialog for editing the display texts of one screen's controls, one grid row per control,
 * stored in a password-protected Access database file through OLE DB. The grid's control name and
 * type cells must already be filled before LoadLanguage runs. LoadLanguage copies any stored text
 * for FormName into the New text column, matched by control name. Editing any cell enables Save,
 * and Save rewrites the stored rows for FormName. Each database call opens its own connection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using CYRINO.GlobalUtilities;
using System.Drawing;

namespace CYRINO.Language {
    public class frmFormLanguage : Form {
        /// <summary>
        /// These indexes follow the column order given to Columns.AddRange in InitializeComponent:
        /// ControlName 0, DefaultText 1, NewText 2, Type 3. Reordering the columns there means
        /// changing these too.
        /// </summary>
        private const int lcNewText = 2; // coot new text 
        private const int lcControlName = 0; // cot ControlName 
        private const int lcControlType = 3; // cot ControlType 
        internal Button btnCancel;
        internal Button btnOK;
        internal DataGridView dtLanguage;
        private DataGridViewTextBoxColumn ControlName;
        private DataGridViewTextBoxColumn DefaultText;
        private DataGridViewTextBoxColumn NewText;
        private DataGridViewTextBoxColumn Type;

        /// <summary>
        /// Key for both loading and saving. It defaults to an empty string, so set it before
        /// LoadLanguage or Save.
        /// </summary>
        public string FormName {
            get {
                return _FormName;
            }
            set {
                _FormName = value;
            }
        }

        private string _FormName = "";
        /// <summary>
        /// Built once per instance and points to Language.dat in the application's startup folder.
        /// </summary>
        private string sCnnString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + Application.StartupPath + "\\Language.dat;Jet OLEDB:Database Password=<database-password>;";
        private IContainer components = null;

        public frmFormLanguage() {
            InitializeComponent();
        }

        #region  Event

        private void btnCancel_Click(object sender, EventArgs e) {
            Close();
        }

        private void frmFormLanguage_Load(object sender, EventArgs e) {
        }

        /// <summary>
        /// Replace-all save: every stored row for this screen is deleted first, then one row is
        /// inserted per grid row. Stored rows for controls no longer in the grid are dropped. All
        /// of it is one transaction, so a failed insert leaves the stored rows as they were.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e) {
            var cnn = new OleDbConnection(sCnnString);
            try {
                cnn.Open();
                OleDbTransaction tr = cnn.BeginTransaction();
                // Xoa FormName 
                string query = "DELETE FROM tblLanguage WHERE FormName = ?";
                ExecSQL(tr, query, FormName);
                // Them text
                for (int i = 0; i <= dtLanguage.Rows.Count - 1; i++) {
                    string s = "";
                    // An empty New text cell is stored as an empty string, not DBNull.
                    if (dtLanguage[lcNewText, i].Value != null) {
                        s = dtLanguage[lcNewText, i].Value.ToString();
                    }
                    query = "INSERT INTO tblLanguage(FormName, ControlName, ControlText, ControlType) VALUES(?, ?, ?, ?)";
                    // The control name and type cells are converted with ToString and no null
                    // check, so each row must have both filled.
                    ExecSQL(tr, query, FormName, dtLanguage[lcControlName, i].Value.ToString(), s, dtLanguage[lcControlType, i].Value.ToString());
                }
                tr.Commit();
                // Save stays disabled until the next cell edit re-enables it. After a failure it
                // stays enabled so the user can retry.
                btnOK.Enabled = false;
            } catch (Exception ex) {
                Utilities.ShowMessageExclamation(ex.Message, "Error");
            } finally {
                // Closed before Commit, the connection rolls the delete back.
                cnn.Dispose();
            }
        }

        private void dtLanguage_CellPainting(object sender, DataGridViewCellPaintingEventArgs e) {
            var f = new StringFormat();
            f.Alignment = StringAlignment.Center;
            // A negative column index is the row header, which gets a 1-based row number: row
            // index 0 is drawn as "1". Setting Handled skips the default header painting.
            if (e.ColumnIndex < 0 && e.RowIndex >= 0 && e.RowIndex < dtLanguage.Rows.Count) {
                e.PaintBackground(e.ClipBounds, true);
                e.Graphics.DrawString((e.RowIndex + 1).ToString(), Font, Brushes.Black, e.CellBounds, f);
                e.Handled = true;
            }
            f.Dispose();
        }

        #endregion

        public void LoadLanguage() {
            var dic = new Dictionary<string, string>();
            try {
                string query = "SELECT ControlName, ControlText FROM tblLanguage WHERE FormName = ?";
                DataSet ds = GetDataSet(query, FormName);
                if (ds != null && ds.Tables[0].Rows.Count > 0) {
                    for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++) {
                        // A repeated ControlName for the same FormName makes Add throw. The error
                        // is shown, and no grid cell changes because copying starts only after the
                        // dictionary is built.
                        dic.Add(ds.Tables[0].Rows[i]["ControlName"].ToString(), ds.Tables[0].Rows[i]["ControlText"].ToString());
                    }
                }

                if (dic.Count >0) {
                    for (int i = 0; i <= dtLanguage.Rows.Count - 1; i++) {
                        string s = "";
                        // Rows with no stored text keep whatever New text they already hold.
                        if (dic.TryGetValue(dtLanguage[lcControlName, i].Value.ToString(), out s)) {
                            dtLanguage[lcNewText, i].Value = s;
                        }
                    }
                }
            } catch (Exception ex) {
                Utilities.ShowMessageExclamation(ex.Message, "Error");
            }
        }

        private void dtLanguage_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            btnOK.Enabled = true;
        }

        /// <summary>
        /// OLE DB binds "?" placeholders by position, so values must come in placeholder order. A
        /// null value is sent as DBNull.
        /// </summary>
        private void ExecSQL(OleDbTransaction tr, string query, params object[] values) {
            using (var cmd = new OleDbCommand(query, tr.Connection)) {
                cmd.Transaction = tr;
                foreach (object v in values) {
                    cmd.Parameters.AddWithValue("?", v ?? DBNull.Value);
                }
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs outside any transaction on its own connection, which Fill opens and closes. The
        /// returned DataSet holds the result as its first table.
        /// </summary>
        private DataSet GetDataSet(string query, params object[] values) {
            using (var cnn = new OleDbConnection(sCnnString))
            using (var cmd = new OleDbCommand(query, cnn))
            using (var da = new OleDbDataAdapter(cmd)) {
                foreach (object v in values) {
                    cmd.Parameters.AddWithValue("?", v ?? DBNull.Value);
                }
                var ds = new DataSet();
                da.Fill(ds);
                return ds;
            }
        }

        #region "Khoi tao "

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AllowUserToAddRows is false so the grid has no blank new-row entry, whose empty cells
        /// would break the ToString calls in the save loop.
        /// </summary>
        private void InitializeComponent() {
            dtLanguage = new DataGridView();
            btnCancel = new Button();
            btnOK = new Button();
            ControlName = new DataGridViewTextBoxColumn();
            DefaultText = new DataGridViewTextBoxColumn();
            NewText = new DataGridViewTextBoxColumn();
            Type = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)dtLanguage).BeginInit();
            SuspendLayout();
            // 
            // dtLanguage
            // 
            dtLanguage.AllowUserToAddRows = false;
            dtLanguage.AllowUserToDeleteRows = false;
            dtLanguage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dtLanguage.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dtLanguage.Columns.AddRange(new DataGridViewColumn[] { ControlName, DefaultText, NewText, Type });
            dtLanguage.Location = new Point(3, 3);
            dtLanguage.Name = "dtLanguage";
            dtLanguage.Size = new Size(749, 477);
            dtLanguage.TabIndex = 7;
            dtLanguage.CellValueChanged += dtLanguage_CellValueChanged;
            dtLanguage.CellPainting += dtLanguage_CellPainting;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            btnCancel.ImeMode = ImeMode.NoControl;
            btnCancel.Location = new Point(684, 484);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(68, 23);
            btnCancel.TabIndex = 63;
            btnCancel.Text = "&Quit";
            btnCancel.Click += btnCancel_Click;
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.ImageAlign = ContentAlignment.MiddleLeft;
            btnOK.ImeMode = ImeMode.NoControl;
            btnOK.Location = new Point(600, 484);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(78, 23);
            btnOK.TabIndex = 62;
            btnOK.Text = "&Save";
            btnOK.Click += btnOK_Click;
            // 
            // ControlName
            // 
            ControlName.HeaderText = "Control name";
            ControlName.Name = "ControlName";
            ControlName.ReadOnly = true;
            ControlName.Visible = false;
            // 
            // DefaultText
            // 
            DefaultText.HeaderText = "DefaultText";
            DefaultText.Name = "DefaultText";
            DefaultText.ReadOnly = true;
            DefaultText.Width = 300;
            // 
            // NewText
            // 
            NewText.HeaderText = "New text";
            NewText.Name = "NewText";
            NewText.Width = 300;
            // 
            // Type
            // 
            Type.HeaderText = "Type";
            Type.Name = "Type";
            Type.ReadOnly = true;
            // 
            // frmFormLanguage
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(756, 512);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(dtLanguage);
            Name = "frmFormLanguage";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Form language";
            Load += frmFormLanguage_Load;
            ((ISupportInitialize)dtLanguage).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
