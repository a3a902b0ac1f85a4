/*
 * Fills combo boxes from a database table and runs a modal selection dialog, returning the picked
 * row or copying it into text boxes. LoadDataToComboBox queries an ID column and a display column
 * and binds the first result table to the combo box. Each SelectInfo method loads frmSelect's grid
 * from a select code, shows it, reads ArrValue only on OK, then disposes the form.
 */
using System.Data;
using System.Windows.Forms;
using System.Collections;
using CYRINO.DBUtilities;
using CYRINO.FormUtilities.CommonForms;

namespace CYRINO.FormUtilities
{
    public class LoadData
    {
        public static void LoadDataToComboBox(ComboBox cmb, string strTableName, string strColDisplay, 
                                            string strColID, bool bFirstRowBlank)
        {
            string strSQL;
            DataSet dsData;
            
            strSQL = " SELECT " + strColID + ", " + strColDisplay + " FROM " + strTableName;
            if (bFirstRowBlank == true)
            {
                // The extra row has ID 0 and a null display value, giving a blank choice; because
                // UNION is used rather than UNION ALL, duplicate rows in the table are also
                // collapsed.
                strSQL += " UNION SELECT 0, Null ";
            }

            dsData = DBUtilities.DBUtilities.GetSQLDataSet(strSQL);
            
            cmb.DataSource = dsData.Tables[0];
            cmb.DisplayMember = strColDisplay;
            // The result columns keep the names from the first SELECT, so both column names still
            // match after the union.
            cmb.ValueMember = strColID;
            dsData = null;
        }
        public static void LoadDataToGrid(DataGridView dtgrd)
        {

        
        }
    }
    public  static class SelectInfo
    {
        public static ArrayList SelectData(string strSelectCode)
        {
            ArrayList arrRes = null;
            frmSelect frmNew = new frmSelect();
            frmNew.LoadDataToGrid(strSelectCode);
            // Any result other than OK leaves arrRes null, so callers must check for null.
            if (frmNew.ShowDialog() == DialogResult.OK)
            {
               arrRes = frmNew.ArrValue;
            }
            frmNew.Dispose();
            return arrRes;
        }
        public static void SelectOneData(string strSelectCode, TextBox txtTextBox)
        {
            ArrayList arrRes = null;
            frmSelect frmNew = new frmSelect();
            frmNew.LoadDataToGrid(strSelectCode);
            if (frmNew.ShowDialog() == DialogResult.OK)
            {
                arrRes = frmNew.ArrValue;
                // Element 0 is kept in Tag as the ID and element 1 is shown as text, so ArrValue
                // needs at least two entries.
                txtTextBox.Tag = arrRes[0].ToString();
                txtTextBox.Text = arrRes[1].ToString();
            }
            frmNew.Dispose();
            arrRes = null;
        }
        public static void SelectTwoData(string strSelectCode, TextBox txtTextBox1, TextBox txtTextBox2)
        {
            ArrayList arrRes = null;
            frmSelect frmNew = new frmSelect();
            frmNew.LoadDataToGrid(strSelectCode);
            if (frmNew.ShowDialog() == DialogResult.OK)
            {
                arrRes = frmNew.ArrValue;
                txtTextBox1.Tag = arrRes[0].ToString();
                txtTextBox1.Text = arrRes[1].ToString();
                // This needs a third entry in ArrValue; the second box's Tag is left unchanged.
                txtTextBox2.Text = arrRes[2].ToString();
            }
            frmNew.Dispose();
            arrRes = null;
        }
    }
}
