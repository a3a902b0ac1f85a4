/*
 * Keeps a tree of topics in tblXiangqiBook and links games and quizzes to topics through
 * tblXiangqiBookDetail, all by SQL run through AccessUtilities with the connection string set in
 * the constructor or property. Each topic row stores ParentPath, the chain of its ancestor IDs:
 * "/" for a top-level book, "/5/12/" for a child of 12 under 5. UpdateTopic builds that path from
 * the parent's stored path. GetXiangqiBook and DeleteTopic find descendants by matching a path
 * prefix with LIKE.
 */
using System;
using System.Data.SqlClient;
using CYRINO.DBUtilities;
using System.Data.OleDb;
using System.Data;

namespace ChessBank.Classes
{
     public class DALXiangqiBook
     {
          /// <summary>
          /// Used by every query; stays empty until the constructor or the setter supplies it.
          /// </summary>
          private String _ConnectionString = "";

          public String ConnectionString
          {
               get
               {
                    return _ConnectionString;
               }
               set
               {
                    _ConnectionString = value;
               }
          }

          /// <summary>
          /// Updates the row when iID is above zero, otherwise inserts one, and returns the row's
          /// ID.
          /// </summary>
          public int UpdateTopic(int iID, String sTopic, int iParentID)
          {
               int iRetID = 0;

               string sPath = "";
               string sSQL = "";

               string sParentPath = "/";
               // A parent ID of zero or below leaves the path as "/", making the topic top-level.
               // Otherwise, if parent 12 has path "/5/", the new path is "/5/12/".
               if (iParentID > 0)
               {
                    sPath = "SELECT ParentPath FROM tblXiangqiBook WHERE ID = " + iParentID.ToString();
                    sParentPath = AccessUtilities.GetScalar(_ConnectionString, sPath);
                    sParentPath = sParentPath + iParentID.ToString() + "/";
               }

               if (iID > 0)
               {
                    sSQL = "UPDATE tblXiangqiBook SET Topic = @Topic , ParentID = @ParentID , ParentPath = @ParentPath WHERE ID = " + iID.ToString();
               }
               else
               {
                    sSQL = "INSERT INTO tblXiangqiBook(Topic, ParentID, ParentPath) VALUES(@Topic, @ParentID, @ParentPath)";
               }

               // These are filled in the same order as the placeholders, which both the UPDATE and
               // the INSERT list as Topic, ParentID, ParentPath.
               OleDbParameter[] parms = new OleDbParameter[3];
               parms[0] = new OleDbParameter("@Topic", OleDbType.VarWChar, 255);
               parms[0].Value = sTopic;
               parms[1] = new OleDbParameter("@ParentID", OleDbType.Integer);
               parms[1].Value = iParentID;
               parms[2] = new OleDbParameter("@ParentPath", OleDbType.LongVarWChar);
               parms[2].Value = sParentPath;

               AccessUtilities.ExecSQL(_ConnectionString, sSQL, parms);

               // After an insert, the new ID is taken as the largest ID in the table. If no row
               // comes back, the iID passed in is returned unchanged.
               if (iID <= 0)
               {
                    sSQL = "SELECT MAX(ID) FROM tblXiangqiBook";
                    DataSet ds = AccessUtilities.GetDataSet(_ConnectionString, sSQL);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                         iID = int.Parse(ds.Tables[0].Rows[0][0].ToString());
                    }
                    ds = null;
               }

               iRetID = iID;
               parms = null;

               return iRetID;
          }

          public DALXiangqiBook(String sConnectionString)
          {
               _ConnectionString = sConnectionString;
          }

          /// <summary>
          /// Returns every row whose path begins with "/iID/", which fits descendants only when iID
          /// is a top-level book. A book with ID 5 matches "/5/" and "/5/12/" but not its own row,
          /// whose path is "/". A topic 12 under 5 matches nothing, since its children carry
          /// "/5/12/".
          /// </summary>
          public DataSet GetXiangqiBook(int iID)
          {
               DataSet ds = null;

               string sSQL = "SELECT ID, Topic, ParentID FROM tblXiangqiBook WHERE ParentPath LIKE '/" + iID.ToString() + "/%'";
               ds = AccessUtilities.GetDataSet(_ConnectionString, sSQL);

               return ds;
          }

          /// <summary>
          /// Same rows as the other overload, plus the Topic of row iID itself, passed back in
          /// sBookName.
          /// </summary>
          public DataSet GetXiangqiBook(int iID, ref String sBookName)
          {
               DataSet ds = null;

               string sSQL = "SELECT ID, Topic, ParentID FROM tblXiangqiBook WHERE ParentPath LIKE '/" + iID.ToString() + "/%'";
               ds = AccessUtilities.GetDataSet(_ConnectionString, sSQL);

               sSQL = "SELECT Topic FROM tblXiangqiBook WHERE ID = " + iID.ToString();
               sBookName = AccessUtilities.GetScalar(_ConnectionString, sSQL);

               return ds;
          }

          /// <summary>
          /// Adds one link row per call; nothing here stops a duplicate, which IsGameAdded can
          /// detect beforehand.
          /// </summary>
          public void AddGame(int iTopicID, int iGameID)
          {
               String sSQL = "INSERT INTO tblXiangqiBookDetail(TopicID, XiangqiID) VALUES(" + iTopicID.ToString() + ", " + iGameID.ToString() + ")";
               AccessUtilities.ExecSQL(_ConnectionString, sSQL);
          }

          /// <summary>
          /// Like AddGame, but fills QuizID instead of XiangqiID.
          /// </summary>
          public void AddQuiz(int iTopicID, int iQuizID)
          {
               String sSQL = "INSERT INTO tblXiangqiBookDetail(TopicID, QuizID) VALUES(" + iTopicID.ToString() + ", " + iQuizID.ToString() + ")";
               AccessUtilities.ExecSQL(_ConnectionString, sSQL);
          }

          /// <summary>
          /// True when at least one detail row links this quiz to this topic.
          /// </summary>
          public bool IsQuizAdded(int iTopicID, int iQuizID)
          {
               String sSQL = "SELECT 1 FROM tblXiangqiBookDetail  WHERE TopicID = " + iTopicID.ToString() + " AND QuizID = " + iQuizID.ToString();

               DataSet ds = AccessUtilities.GetDataSet(_ConnectionString, sSQL);
               if (ds != null && ds.Tables[0].Rows.Count > 0)
               {
                    return true;
               }
               else
               {
                    return false;
               }
          }

          /// <summary>
          /// Removes the topic, its links, and every descendant with their links.
          /// </summary>
          public void DeleteTopic(int iID)
          {
               String sSQL = "";
               string sPath = "SELECT ParentPath FROM tblXiangqiBook WHERE ID = " + iID.ToString();
               string sParentPath = AccessUtilities.GetScalar(_ConnectionString, sPath);

               // Builds the path its children carry: topic 12 with path "/5/" gives "/5/12/".
               sParentPath = sParentPath + iID.ToString() + "/";

               // Delete the topic's details.
               sSQL = "DELETE FROM tblXiangqiBookDetail WHERE TopicID = " + iID.ToString();
               AccessUtilities.ExecSQL(_ConnectionString, sSQL);

               // Delete the topic.
               sSQL = "DELETE FROM tblXiangqiBook WHERE ID = " + iID.ToString();
               AccessUtilities.ExecSQL(_ConnectionString, sSQL);

               // Delete child books' details.
               sSQL = "DELETE FROM tblXiangqiBookDetail  WHERE TopicID IN (SELECT ID FROM tblXiangqiBook WHERE ParentPath LIKE @ParentPath)";
               OleDbParameter[] parms = new OleDbParameter[1];
               parms[0] = new OleDbParameter("@ParentPath", OleDbType.LongVarWChar);
               // The trailing "%" makes LIKE match children and every deeper level, such as
               // "/5/12/30/".
               parms[0].Value = sParentPath + "%";
               AccessUtilities.ExecSQL(_ConnectionString, sSQL, parms);

               // Delete child books.
               sSQL = "DELETE FROM tblXiangqiBook WHERE ParentPath LIKE @ParentPath";
               parms = new OleDbParameter[1];
               parms[0] = new OleDbParameter("@ParentPath", OleDbType.LongVarWChar);
               parms[0].Value = sParentPath + "%";
               AccessUtilities.ExecSQL(_ConnectionString, sSQL, parms);
          }

          /// <summary>
          /// True when at least one detail row links this game, stored as XiangqiID, to this topic.
          /// </summary>
          public bool IsGameAdded(int iTopicID, int iGameID)
          {
               String sSQL = "SELECT 1 FROM tblXiangqiBookDetail  WHERE TopicID = " + iTopicID.ToString() + " AND XiangqiID = " + iGameID.ToString();

               DataSet ds = AccessUtilities.GetDataSet(_ConnectionString, sSQL);
               if (ds != null && ds.Tables[0].Rows.Count > 0)
               {
                    return true;
               }
               else
               {
                    return false;
               }
          }
     }
}
