namespace CYRINO.GlobalUtilities
{
    using System.Windows.Forms;
    using System;

    public static class Utilities
    {
        /// <summary>
        /// Convert a string to Sql string, for example: 
        /// abc'cba should convert to 'abc''cba'
        /// </summary>
        /// <param name="str"></param>
        /// <param name="bIsUnicode">the string to be converted is Unicode or not.</param>
        /// <returns></returns>
        public static string CDBStr(string str, bool bIsUnicode)
        {
            string strR = "";
            // A null str throws NullReferenceException here. An empty string returns '' without
            // the N prefix, even when bIsUnicode is true.
            if (str.Length != 0)
            {
                // Each single quote is doubled and the result is wrapped in quotes, so abc'cba
                // becomes 'abc''cba', or N'abc''cba' when Unicode is requested.
                strR = "'" + str.Replace("'", "''") + "'";
                //convert to unicode?
                if (bIsUnicode) strR = "N" + strR;
            }
            else
                strR = "''";
            return strR;
        }

        /// <summary>
        /// Convert a string to Sql string, the string to be converted is unicode defaultly.
        /// for example: abc'cba should convert to 'abc''cba'
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string CDBStr(string str)
        {
            // Always asks for the N prefix.
            return CDBStr(str, true);
        }

        /// <summary>
        /// Convert a DateTime value to Sql string, the result will be like '20000212';
        /// </summary>
        /// <param name="dtValue"></param>
        /// <returns></returns>
        public static string CDBDate(DateTime dtValue)
        {
            // yyyyMMdd is read the same way by SQL Server whatever its language or date format,
            // and is written the same on every machine: 12 February 2000 gives '20000212'. The
            // time part is dropped.
            return "'" + dtValue.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture) + "'";
        }

        /// <summary>
        /// Convert object(number) values to double value. if value is null or DBNull, then return 0
        /// </summary>
        /// <param name="oValue"></param>
        /// <returns></returns>
        public static double CDBLNull(Object oValue)
        {
            if (oValue != null && oValue != DBNull.Value)
                return System.Convert.ToDouble(oValue);
            else return 0;
        }

        /// <summary>
        /// Clears the text and tag of all the TextBoxes on form. 
        /// </summary>
        /// <param name="frm"></param>
        public static void ClearDataOnForm(Form frm)
        {
            // The form's own Tag is cleared as well as those of its text boxes.
            frm.Tag = "";
            foreach (Control ctl in frm.Controls)
            {
                // Matching is on the exact runtime type name, so a class derived from TextBox is
                // skipped under its own name. Only GroupBox containers are descended into, so text
                // boxes inside a Panel or TabControl keep their contents. Only the TextBox and
                // GroupBox branches do anything.
                switch (ctl.GetType().Name)
                {
                    case "TextBox":
                        ctl.Tag = "";
                        ctl.Text = "";
                        break;
                    case "ComboBox":
                        break;
                    case "OptionButton":
                        break;
                    case "DateTimePicker":
                        break;
                    case "GroupBox":
                        // Recurses so text boxes in nested group boxes are cleared too.
                        ClearDataOnControl(ctl);
                        break;
                    case "PictureBox":
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Clear the text and tag of all the TextBoxes on the control.
        /// </summary>
        /// <param name="ParentControl"></param>
        private static void ClearDataOnControl(Control ParentControl)
        {
            // Same rules as ClearDataOnForm, except the container's own Tag is left unchanged.
            foreach (Control ctl in ParentControl.Controls)
            {
                switch (ctl.GetType().Name)
                {
                    case "TextBox":
                        ctl.Tag = "";
                        ctl.Text = "";
                        break;
                    case "ComboBox":
                        break;
                    case "OptionButton":
                        break;
                    case "DateTimePicker":
                        break;
                    case "GroupBox":
                        ClearDataOnControl(ctl);
                        break;
                    case "PictureBox":
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// A Information style MessageBox
        /// </summary>
        /// <param name="strMessage"></param>
        /// <param name="strTitle"></param>
        public static void ShowMessageInformation(string strMessage, string strTitle)
        {
            MessageBox.Show(strMessage, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// A Exclamation style MessageBox
        /// </summary>
        /// <param name="strMessage"></param>
        /// <param name="strTitle"></param>
        public static void ShowMessageExclamation(string strMessage, string strTitle)
        {
            // Warning and Exclamation are the same MessageBoxIcon value.
            MessageBox.Show(strMessage, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// A Critical style MessageBox
        /// </summary>
        /// <param name="strMessage"></param>
        /// <param name="strTitle"></param>
        public static void ShowMessageCritical(string strMessage, string strTitle)
        {
            // Error shows the same icon as Stop and Hand.
            MessageBox.Show(strMessage, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// A Question style MessageBox
        /// </summary>
        /// <param name="strMessage">A message that contains Yes and No button</param>
        /// <param name="strTitle"></param>
        /// <returns>Returns ture if the Yes button is clecked, otherwise returns false. 
        /// Default value is False</returns>
        public static bool ShowMessageQuestion(string strMessage, string strTitle)
        {
            DialogResult r = MessageBox.Show(strMessage, strTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Any result other than Yes returns false.
            if (r == DialogResult.Yes)
                return true;
            else
                return false;
        }
    }
}
