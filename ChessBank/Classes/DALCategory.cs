/*
 * Runs single SQL statements against the quiz-category and game-category link tables and the
 * category table, using the connection string stored at construction. Each method builds its
 * statement and passes it with that string to AccessUtilities.ExecSQL. The insert uses two integer
 * OleDb parameters, while the deletes write the integer IDs straight into the text.
 */
#region Using Directives

using System.Data.OleDb;
using System.Data.SqlClient;
using CYRINO.DBUtilities;
using System.Windows.Forms;

#endregion

namespace ChessBank.Classes
{
	/// <summary>
	/// DAL
	/// </summary>
	public class DALCategory
	{
		/// <summary>
		/// Read by every method and set only by the constructor.
		/// </summary>
		string _ConnectionString = "";

		public DALCategory (string sConnectionString)
		{
			_ConnectionString = sConnectionString;
		}				

		public void AddQuizCategory (int iQuizID, int  iCategoryID)
		{
			string sSQL = "";

			sSQL = "INSERT INTO " + 
				"tblXiangqiQuizCategory" + 
				"(QuizID, CategoryID) " + 
				" VALUES" + 
				"(@QuizID, @CategoryID) ";
			
			// OleDb matches parameters by position, so these stay in placeholder order: QuizID
			// first, then CategoryID.
			OleDbParameter [] oledbParameters = new OleDbParameter [2];			
		
			// QuizID
			oledbParameters[0] = new OleDbParameter("@QuizID", 
				OleDbType.Integer );

			oledbParameters[0].Value = iQuizID;

			// CategoryID
			oledbParameters[1] = new OleDbParameter("@CategoryID", 
				OleDbType.Integer );

			oledbParameters[1].Value = iCategoryID;

			AccessUtilities.ExecSQL(_ConnectionString, sSQL, oledbParameters);
			oledbParameters = null;		
		}

		public void DeleteQuizCategory (int iQuizID, int iCategoryID)
		{
			string sSQL = "";
			// For quiz 7 and category 3 this yields WHERE QuizID = 7 AND CategoryID = 3.
			sSQL = "DELETE FROM tblXiangqiQuizCategory " + 
				" WHERE QuizID = " + iQuizID.ToString() + 
				" AND CategoryID = " + iCategoryID.ToString();
			AccessUtilities.ExecSQL(_ConnectionString, sSQL);
		}

		public void DeleteGameCategory (int iGameID, int iCategoryID)
		{
			string sSQL = "";
			// Game links use the XiangqiID column, which receives iGameID.
			sSQL = "DELETE FROM tblXiangqiCategory " + 
				" WHERE XiangqiID = " + iGameID.ToString() + 
				" AND CategoryID = " + iCategoryID.ToString();
			AccessUtilities.ExecSQL(_ConnectionString, sSQL);
		}

		public void DeleteCategory (int iID)
		{
			string sSQL = "DELETE FROM tblCategory WHERE ID = " + iID.ToString();
			AccessUtilities.ExecSQL(_ConnectionString, sSQL);		
		}
	}
}
