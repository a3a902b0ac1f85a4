/*
 * Lists a form's captions for editing and applies stored captions back onto a form's controls.
 * LoadControlLanguage walks the form's control tree and tool strips, adds one row per caption to
 * the grid of a frmFormLanguage dialog, then shows that dialog modally. LoadControlText reads
 * ControlName/ControlText pairs for the form from tblLanguage and walks the same kinds of trees,
 * replacing text wherever a control or item name matches. Both paths pick a branch by exact
 * runtime type name, so a class derived from TextBox or ToolStrip falls into the generic branch.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using CYRINO.GlobalUtilities;
using CYRINO.DBUtilities;

namespace CYRINO.Language
{
    public class Language
    {
        /// <summary>
        /// OLE DB connection through the ACE 12.0 provider to an Access-format file, Language.dat,
        /// in the application's startup folder; LoadControlText is the only method here that opens
        /// it.
        /// </summary>
        private string sCnnString = "Provider=Microsoft.ACE.OLEDB.12.0;" +
            "Data Source=" + Application.StartupPath + "\\Language.dat;" +
            "Jet OLEDB:Database Password=DB_PASSWORD_PLACEHOLDER;";

        #region Get language
        /// <summary>
        /// Gathers frmSource's captions into a new dialog's grid and returns only after that dialog
        /// closes and is disposed. Column 0 holds the control name, 1 the caption and 3 the runtime
        /// type name; column 2 is not written here.
        /// </summary>
        public void LoadControlLanguage(Form frmSource)
        {
            int i = 0;
            int iRow = 0;
            string sType = "";

            frmFormLanguage frm = new frmFormLanguage();
            frm.FormName = frmSource.Name;
            frm.dtLanguage.Rows.Clear();
            // Row 0 always describes the form itself, before any child rows.
            iRow = frm.dtLanguage.Rows.Add();
            frm.dtLanguage[0, iRow].Value = frmSource.Name;
            frm.dtLanguage[1, iRow].Value = frmSource.Text;
            frm.dtLanguage[3, iRow].Value = frmSource.GetType().Name;

            for (i = 0; i < frmSource.Controls.Count; i++)
            {

                sType = frmSource.Controls[i].GetType().Name;

                // Top-level strips get their own overload because their captions live in Items,
                // not in Controls; MenuStrip and StatusStrip derive from ToolStrip, so the cast
                // holds.
                if (sType == "ToolStrip" || sType == "MenuStrip" || sType == "StatusStrip")
                {
                    LoadControlLanguage(frm, (ToolStrip)frmSource.Controls[i]);
                }
                else if (sType == "TextBox" || sType == "DateTimePicker" || sType == "VScrollBar" ||
                    sType == "HScrollBar" || sType == "DataGridView" || sType == "PictureBox" ||
                    sType == "WebBrowser" || sType == "RichTextBox" || sType == "ComboBox")
                {

                }
                else
                {
                    // The input-type controls listed above are skipped along with their children.
                    // Any other control gets a row only when its caption is non-empty and it is
                    // not a container or strip type; for example, a GroupBox captioned Options
                    // yields a row, followed by rows for its labels.
                    if (frmSource.Controls[i].Text.Length > 0 &&
                        sType != "TabControl" && sType != "SplitContainer" && sType != "SplitterPanel" &&
                        sType != "StatusStrip" && sType != "ToolStrip" && sType != "MenuStrip")
                    {
                        iRow = frm.dtLanguage.Rows.Add();
                        frm.dtLanguage[0, iRow].Value = frmSource.Controls[i].Name;
                        frm.dtLanguage[1, iRow].Value = frmSource.Controls[i].Text;
                        frm.dtLanguage[3, iRow].Value = sType;
                    }

                    // Recursion runs even when no row was added, so captions inside captionless
                    // panels and split containers are still found.
                    LoadControlLanguage(frm, frmSource.Controls[i]);
                }
            }

            // LoadLanguage is called only after every row has been added.
            frm.LoadLanguage();
            frm.ShowDialog();
            frm.Dispose();
            frm = null;
        }

        /// <summary>
        /// Depth-first walk of ctrl's children with the same skip and row rules as the top level,
        /// but with no routing for strips.
        /// </summary>
        private void LoadControlLanguage(frmFormLanguage frm, Control ctrl)
        {
            int i = 0;
            int iRow = 0;
            string sType = "";

            for (i = 0; i < ctrl.Controls.Count; i++)
            {
                sType = ctrl.Controls[i].GetType().Name;

                if (sType == "TextBox" || sType == "DateTimePicker" || sType == "VScrollBar" ||
                    sType == "HScrollBar" || sType == "DataGridView" || sType == "PictureBox" ||
                    sType == "WebBrowser" || sType == "RichTextBox" || sType == "ComboBox")
                {

                }
                else
                {
                    // A strip nested inside a panel or tab page lands here. It gets no row, and
                    // the recursion walks only its Controls, so its menu items and buttons are not
                    // collected.
                    if (ctrl.Controls[i].Text.Length > 0 &&
                        sType != "TabControl" && sType != "SplitContainer" && sType != "SplitterPanel" &&
                        sType != "StatusStrip" && sType != "ToolStrip" && sType != "MenuStrip")
                    {
                        iRow = frm.dtLanguage.Rows.Add();
                        frm.dtLanguage[0, iRow].Value = ctrl.Controls[i].Name;
                        frm.dtLanguage[1, iRow].Value = ctrl.Controls[i].Text;
                        frm.dtLanguage[3, iRow].Value = sType;
                    }

                    LoadControlLanguage(frm, ctrl.Controls[i]);
                }
            }
        }

        private void LoadControlLanguage(frmFormLanguage frm, ToolStrip ts)
        {
            int i = 0;
            int iRow = -1;

            string sType = "";
            
            ToolStripMenuItem tsMenuItem;
            ToolStripButton tsButton;

            // Adds a row for the strip itself only when its exact type is one of the three strip
            // types; its items are visited either way.
            if (ts.GetType().Name == "StatusStrip" || ts.GetType().Name == "ToolStrip" ||
                ts.GetType().Name == "MenuStrip")
            {
                iRow = frm.dtLanguage.Rows.Add();
                frm.dtLanguage[0, iRow].Value = ts.Name;
                frm.dtLanguage[1, iRow].Value = ts.Text;
                frm.dtLanguage[3, iRow].Value = ts.GetType().Name;
            }

            // Only menu items and buttons are handled. Button tooltips are collected as captions,
            // and menu items their text, nested items included, in the overload below.
            if (ts.Items.Count > 0)
            {
                // Only menu items and buttons are visited; labels, separators and other item types
                // are passed over.
                for (i = 0; i < ts.Items.Count; i++)
                {
                    sType = ts.Items[i].GetType().Name;

                    if (sType == "ToolStripMenuItem")
                    {
                        tsMenuItem = (ToolStripMenuItem)ts.Items[i];
                        LoadControlLanguage(frm, tsMenuItem);
                    }
                    else if (sType == "ToolStripButton")
                    {
                        tsButton = (ToolStripButton)ts.Items[i];
                        LoadControlLanguage(frm, tsButton);
                    }
                }
            }
        }

        private void LoadControlLanguage(frmFormLanguage frm, ToolStripMenuItem tsMenuItem)
        {
            int i = 0;
            int iRow = -1;
            // Callers pass only items whose type name is exactly ToolStripMenuItem, so this check
            // holds on each call.
            if (tsMenuItem.GetType().Name == "ToolStripMenuItem")
            {
                iRow = frm.dtLanguage.Rows.Add();
                frm.dtLanguage[0, iRow].Value = tsMenuItem.Name;
                frm.dtLanguage[1, iRow].Value = tsMenuItem.Text;
                frm.dtLanguage[3, iRow].Value = tsMenuItem.GetType().Name;
            }

            if (tsMenuItem.DropDownItems.Count > 0)
            {
                for (i = 0; i < tsMenuItem.DropDownItems.Count; i++)
                {
                    // Separators and other drop-down item types are skipped; nested menu items
                    // recurse to any depth.
                    if (tsMenuItem.DropDownItems[i].GetType().Name == "ToolStripMenuItem")
                    {
                        LoadControlLanguage(frm, (ToolStripMenuItem)tsMenuItem.DropDownItems[i]);
                    }
                }
            }
        }

        private void LoadControlLanguage(frmFormLanguage frm, ToolStripButton tsButton)
        {
            // A button's row records ToolTipText rather than Text as its caption; LoadControlText
            // later writes the stored value into both.
            int iRow = frm.dtLanguage.Rows.Add();
            frm.dtLanguage[0, iRow].Value = tsButton.Name;
            frm.dtLanguage[1, iRow].Value = tsButton.ToolTipText;
            frm.dtLanguage[3, iRow].Value = tsButton.GetType().Name;
        }
        #endregion

        #region Load Text
        /// <summary>
        /// Applies stored captions to frm by control name. Errors are shown in a message box and
        /// not rethrown. A repeated ControlName in the result makes Dictionary.Add throw before any
        /// caption changes, so the form is left untouched.
        /// </summary>
        public void LoadControlText(Form frm)
        {
            string sFormName = frm.Name;
            string sType = "";

            Dictionary<string, string> dicNameValue = new Dictionary<string, string>();


            try
            {
                // Rows are chosen by the form's Name, the same value LoadControlLanguage hands the
                // dialog as FormName.
                string sSQL = "SELECT ControlName, ControlText, ControlType FROM tblLanguage WHERE FormName = " + 
                    Utilities.CDBStr(sFormName, false);

                DataSet ds = AccessUtilities.GetDataSet(sCnnString, sSQL);

                // A null DataSet or an empty result leaves the dictionary empty, and the form is
                // not walked.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        dicNameValue.Add(ds.Tables[0].Rows[i]["ControlName"].ToString(), 
                            ds.Tables[0].Rows[i]["ControlText"].ToString());
                    }
                }

                if (dicNameValue.Count > 0)
                {
                    // Only children are walked, so the form's own Text is never changed here.
                    // Unlike the gathering pass, ComboBox, RichTextBox and WebBrowser fall into
                    // the generic branch and change only if a stored row names them.
                    for (int i = 0; i < frm.Controls.Count; i++)
                    {
                        sType = frm.Controls[i].GetType().Name;

                        if (sType == "ToolStrip" || sType == "MenuStrip" || sType == "StatusStrip")
                        {
                            LoadControlText((ToolStrip)frm.Controls[i], dicNameValue);
                        }
                        else if (sType == "TextBox" || sType == "DateTimePicker" || sType == "VScrollBar" ||
                            sType == "HScrollBar" || sType == "DataGridView" || sType == "PictureBox")
                        {

                        }
                        else
                        {
                            LoadControlText(frm.Controls[i], dicNameValue);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Utilities.ShowMessageExclamation(ex.Message, "Error");
            }

        }


        /// <summary>
        /// Sets the strip's own Text when its name is stored, then visits its top-level menu items
        /// and buttons; other item types keep their captions.
        /// </summary>
        private void LoadControlText(ToolStrip tsCtrl, Dictionary<string, string> dicNameValue)
        {
            int i = 0;

            string sType = "";

            ToolStripMenuItem tsMenuItem;
            ToolStripButton tsButton;

            if(dicNameValue.Count ==0) return;

            if (dicNameValue.ContainsKey(tsCtrl.Name)) tsCtrl.Text = dicNameValue[tsCtrl.Name];


            if (tsCtrl.Items.Count > 0)
            {
                for (i = 0; i < tsCtrl.Items.Count; i++)
                {
                    sType = tsCtrl.Items[i].GetType().Name;

                    if (sType == "ToolStripMenuItem")
                    {
                        
                        tsMenuItem = (ToolStripMenuItem)tsCtrl.Items[i];
                        LoadControlText(tsMenuItem, dicNameValue);
                    }
                    else if (sType == "ToolStripButton")
                    {

                        tsButton = (ToolStripButton)tsCtrl.Items[i];
                        LoadControlText(tsButton, dicNameValue);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces Text on a name match, then recurses into every child with no type filter, so at
        /// this depth even a text box changes if a stored row names it. A nested strip's items are
        /// not reached, because only Controls is walked.
        /// </summary>
        private void LoadControlText(Control ctrl, Dictionary<string, string> dicNameValue)
        {
            int i = 0;

            if (dicNameValue.Count == 0) return;

            if (dicNameValue.ContainsKey(ctrl.Name)) ctrl.Text = dicNameValue[ctrl.Name];


            if (ctrl.HasChildren)
            {
                for (i = 0; i < ctrl.Controls.Count; i++)
                {
                    LoadControlText(ctrl.Controls[i], dicNameValue);
                }
            }
        }

        private void LoadControlText(ToolStripMenuItem tsMenuItem, Dictionary<string, string> dicNameValue)
        {
            int i = 0;

            if (dicNameValue.Count == 0) return;

            // The stored text goes into both Text and ToolTipText, so the item's tooltip mirrors
            // its caption.
            if (dicNameValue.ContainsKey(tsMenuItem.Name)) tsMenuItem.Text = tsMenuItem.ToolTipText =
                dicNameValue[tsMenuItem.Name];


            if (tsMenuItem.DropDownItems.Count > 0)
            {
                for (i = 0; i < tsMenuItem.DropDownItems.Count; i++)
                {
                    if (tsMenuItem.DropDownItems[i].GetType().Name == "ToolStripMenuItem")
                    {
                        LoadControlText((ToolStripMenuItem)tsMenuItem.DropDownItems[i], dicNameValue);
                    }
                }
            }


        }

        private void LoadControlText(ToolStripButton tsButton, Dictionary<string, string> dicNameValue)
        {

            if (dicNameValue.Count == 0) return;

            // Matches the gathering side, which read ToolTipText: the stored value is written to
            // both Text and ToolTipText.
            if (dicNameValue.ContainsKey(tsButton.Name)) tsButton.Text = tsButton.ToolTipText = dicNameValue[tsButton.Name];

        }

        #endregion
    }
}
