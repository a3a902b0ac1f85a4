/*
 * Stores xiangqi games, their read flags and category links through AccessUtilities.ExecSQL, using
 * the connection string held by the instance. Two methods download a page, cut fields out of
 * paired bracket tags, and turn the four-character move codes into notation by passing a board
 * string through ChessUtility.GetMove. Import01xq then saves the game with Insert, while
 * Get01xqGame returns it as a one-row DataTable and writes nothing. The read-flag wrappers all end
 * in the three-argument MarkAsRead or MarkAsUnRead, which choose between the game table and the
 * quiz table. The connection string has to be set, by constructor or property, before any database
 * call.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;

using System.Net;

using CYRINO.DBUtilities;

namespace ChessBank.Classes
{
    /// <summary>
    /// The connection string is the only state, so one instance can be reused for any number of
    /// calls.
    /// </summary>
    public class DALXiangqi
    {
        #region "Properties"
        public string ConnectionString
        {
            set
            {
                _ConnectionString = value;
            }
            get
            {
                return _ConnectionString;
            }
        }
        /// <summary>
        /// Starts empty, so an instance built with the parameterless constructor needs
        /// ConnectionString assigned before any method reaches ExecSQL.
        /// </summary>
        private string _ConnectionString = "";
        #endregion

        public DALXiangqi()
        {
            _ConnectionString = "";
        }

        public DALXiangqi(string sConnectionString)
        {
            _ConnectionString = sConnectionString;
        }
        #region "Insert"
        /// <summary>
        /// Adds one game row. BoardType, RedFirst and StartPos are fixed in the SQL text, so
        /// callers only supply the eight text fields.
        /// </summary>
        public void Insert(string sFirstPlayer, string sSecondPlayer, string sMoves, string sResult, string sEvent, string sRound, string sDate, string sSource)
        {
            string sSQL = "";
            // The literal values 'L', 'T' and 0 are written the same for every game inserted
            // through this method.
            sSQL = "INSERT INTO tblXiangqi(FirstPlayer, SecondPlayer, MoveList, BoardType, RedFirst, StartPos, Result, Event, Round, PlayDate, Source) " +
                " VALUES(@FirstPlayer, @SecondPlayer, @MoveList, 'L', 'T', 0, @Result, @Event, @Round, @PlayDate, @Source) ";
            // OleDb binds parameters by position, not by name, so this array must stay in the same
            // order as the placeholders in the VALUES list.
            OleDbParameter[] oParam = {
                                         new OleDbParameter("@FirstPlayer",OleDbType.VarWChar,255),new OleDbParameter("@SecondPlayer",OleDbType.VarWChar,255), 
                                         new OleDbParameter("@MoveList",OleDbType.LongVarWChar), new OleDbParameter("@Result",OleDbType.VarWChar,1),
                                         new OleDbParameter("@Event",OleDbType.VarWChar,255),new OleDbParameter("@Round",OleDbType.VarWChar,255),
                                         new OleDbParameter("@PlayDate",OleDbType.VarWChar,255),new OleDbParameter("@Source",OleDbType.VarWChar,255)};

            oParam[0].Value = sFirstPlayer;
            oParam[1].Value = sSecondPlayer;
            oParam[2].Value = sMoves;
            // Result is declared one character wide, which matches the single letters L, W or D
            // that Import01xq produces.
            oParam[3].Value = sResult;
            oParam[4].Value = sEvent;
            oParam[5].Value = sRound;
            oParam[6].Value = sDate;
            oParam[7].Value = sSource;

            AccessUtilities.ExecSQL(ConnectionString, sSQL, oParam);
        }

        /// <summary>
        /// Fetches a game page, parses it and inserts it. A tag that is missing leaves its field as
        /// an empty string, not null, so Insert still runs.
        /// </summary>
        public void Import01xq(string sURL)
        {
            // DownloadString throws on network or HTTP errors. In that case nothing is inserted;
            // the using block still releases the client.
            string sContent;
            using (WebClient client = new WebClient())
            {
                sContent = client.DownloadString(sURL);
            }

            string sEvent = "";
            string sRound = "";
            string sRedPlayer = "";
            string sRedRating = "";
            string sBlackPlayer = "";
            string sBlackRating = "";
            string sMoveList = "";
            string sDate = "";
            string sResult = "";

            int i = 0;
            int j = 0;

            // The opening tag is 14 characters long, which explains the offset of 14. For example,
            // with "[DHJHtmlXQ_11]Cup[/DHJHtmlXQ_11]" at the start, i is 0 and j is 17, so
            // Substring(14, 3) gives "Cup".
            i = sContent.IndexOf("[DHJHtmlXQ_11]");
            // When the opening tag is absent, i is -1 and the search starts at 0. The check on i
            // below then skips the field.
            j = sContent.IndexOf("[/DHJHtmlXQ_11]", i+1);
            if (i != -1 && j != -1 && j > i)
            {
                sEvent = sContent.Substring(i+14, j-i-14);
            }

            i = sContent.IndexOf("[DHJHtmlXQ_13]");
            j = sContent.IndexOf("[/DHJHtmlXQ_13]", i + 1);
            if (i != -1 && j != -1 && j > i)
            {
                sDate = sContent.Substring(i + 14, j - i - 14);
            }

            i = sContent.IndexOf("[DHJHtmlXQ_15]");
            j = sContent.IndexOf("[/DHJHtmlXQ_15]", i + 1);
            if (i != -1 && j != -1 && j > i)
            {
                sRound = sContent.Substring(i + 14, j - i - 14);
            }

            i = sContent.IndexOf("[DHJHtmlXQ_34]");
            j = sContent.IndexOf("[/DHJHtmlXQ_34]", i + 1);
            if (i != -1 && j != -1 && j > i)
            {
                sMoveList = sContent.Substring(i + 14, j - i - 14);
            }

            i = sContent.IndexOf("[DHJHtmlXQ_17]");
            j = sContent.IndexOf("[/DHJHtmlXQ_17]", i + 1);
            if (i != -1 && j != -1 && j > i)
            {
                sRedPlayer = sContent.Substring(i + 14, j - i - 14);
            }

            i = sContent.IndexOf("[DHJHtmlXQ_18]");
            j = sContent.IndexOf("[/DHJHtmlXQ_18]", i + 1);
            if (i != -1 && j != -1 && j > i)
            {
                sRedRating = sContent.Substring(i + 14, j - i - 14);
            }

            i = sContent.IndexOf("[DHJHtmlXQ_21]");
            j = sContent.IndexOf("[/DHJHtmlXQ_21]", i + 1);
            if (i != -1 && j != -1 && j > i)
            {
                sBlackPlayer = sContent.Substring(i + 14, j - i - 14);
            }

            i = sContent.IndexOf("[DHJHtmlXQ_22]");
            j = sContent.IndexOf("[/DHJHtmlXQ_22]", i + 1);
            if (i != -1 && j != -1 && j > i)
            {
                sBlackRating = sContent.Substring(i + 14, j - i - 14);
            }

            i = sContent.IndexOf("[DHJHtmlXQ_28]");
            j = sContent.IndexOf("[/DHJHtmlXQ_28]", i + 1);
            if (i != -1 && j != -1 && j > i)
            {
                sResult = sContent.Substring(i + 14, j - i - 14);
            }

            // Folds the name into the rating, so a name "Li" with rating "2500" becomes "Li,
            // 2500". With no name, the rating text is stored on its own.
            if (sRedPlayer.Length > 0)
            {
                sRedRating = sRedPlayer + ", " + sRedRating;
            }
            if (sBlackPlayer.Length > 0)
            {
                sBlackRating = sBlackPlayer + ", " + sBlackRating;
            }
            // The match ignores case, and LOSS is tested before WIN, so text that contains both
            // maps to L. Any other text, including an empty result, maps to D.
            if (sResult.ToUpper().Contains("LOSS"))
            {
                sResult = "L";
            }
            else if (sResult.ToUpper().Contains("WIN"))
            {
                sResult = "W";
            }
            else
            {
                sResult = "D";
            }

            string sNotation = "";
            // Both copies start from the same board string. GetMove reads the position before the
            // move and writes the position after it back into sFEN through ref.
            string sFEN = "rheakaehr0000000000c00000c0p0p0p0p0p000000000000000000P0P0P0P0P0C00000C0000000000RHEAKAEHR";
            string sOldFEN = "rheakaehr0000000000c00000c0p0p0p0p0p000000000000000000P0P0P0P0P0C00000C0000000000RHEAKAEHR";
            i = 0;
            // Each move takes four characters, so a 12-character list gives three moves at offsets
            // 0, 4 and 8. If the length is not a multiple of four, the last Substring throws
            // ArgumentOutOfRangeException. Every move is followed by a space, including the last.
            while (i < sMoveList.Length){
                sOldFEN = sFEN;
                sNotation += ChessUtility.GetMove(sMoveList.Substring(i, 4), sOldFEN, ref sFEN) + " ";
                i = i + 4;
            }

            // The combined name-and-rating strings fill the player columns, and the page URL is
            // saved as Source.
            Insert(sRedRating, sBlackRating, sNotation, sResult, sEvent, sRound, sDate, sURL);
        }
        #endregion
        #region "Update"
        /// <summary>
        /// Marks one row by its ID. The IsRead value is 'T' here and 'F' in the unread methods.
        /// </summary>
        public void MarkAsRead(bool bIsGame, int iID)
        {
            MarkAsRead(bIsGame, iID, false);
        }
        /// <summary>
        /// Passes -1 as the ID, but bAll is true, so that ID is never used.
        /// </summary>
        public void MarkAllAsRead(bool bIsGame)
        {
            MarkAsRead(bIsGame, -1, true);
        }
        /// <summary>
        /// bIsGame picks tblXiangqi, otherwise tblXiangqiQuiz. If bAll is true, the UPDATE has no
        /// WHERE clause and changes every row in that table.
        /// </summary>
        public void MarkAsRead(bool bIsGame, int iID, bool bAll)
        {
            string sTable = (bIsGame ? "tblXiangqi" : "tblXiangqiQuiz");
            string sSQL = "UPDATE " + sTable + " SET IsRead='T'";
            // The ID is appended as a number. An ID with no matching row updates nothing.
            if (!bAll)
                sSQL += " WHERE ID = " + iID;
            AccessUtilities.ExecSQL(ConnectionString, sSQL);
        }
        /// <summary>
        /// Mirrors MarkAsRead, but writes 'F' into the same IsRead column.
        /// </summary>
        public void MarkAsUnRead(bool bIsGame, int iID, bool bAll)
        {
            string sTable = (bIsGame ? "tblXiangqi" : "tblXiangqiQuiz");
            string sSQL = "UPDATE " + sTable + " SET IsRead='F'";
            if (!bAll)
                sSQL += " WHERE ID = " + iID;
            AccessUtilities.ExecSQL(ConnectionString, sSQL);
        }
        public void MarkAsUnRead(bool bIsGame, int iID)
        {
            MarkAsUnRead(bIsGame, iID, false);
        }
        public void MarkAllAsUnRead(bool bIsGame)
        {
            MarkAsUnRead(bIsGame, -1, true);
        }
        #endregion
        /// <summary>
        /// Links a game ID to a category ID in tblXiangqiCategory. Calling it twice with the same
        /// pair sends two identical inserts, and it is up to the database whether it accepts the
        /// second.
        /// </summary>
        public void AddCategory(int iID, int iCategoryID)
        {
            string sSQL = "";
            sSQL = "INSERT INTO tblXiangqiCategory(XiangqiID, CategoryID) " +
                " VALUES(@XiangqiiD, @CategoryID) ";
            // These parameters are bound in array order, the same as in the SQL text.
            OleDbParameter[] oParam = {
                                        new OleDbParameter("@XiangqiID", OleDbType.Integer), new OleDbParameter("@CategoryID", OleDbType.Integer)
                                         };

            oParam[0].Value = iID;
            oParam[1].Value = iCategoryID;

            AccessUtilities.ExecSQL(ConnectionString, sSQL, oParam);
            oParam = null;
        }
        /// <summary>
        /// Downloads and parses the page exactly as Import01xq does, but returns the fields without
        /// touching the database, so a caller can inspect a game before saving it.
        /// </summary>
        public DataTable Get01xqGame(string sURL)
        {
            string sContent;
            using (WebClient client = new WebClient())
            {
                sContent = client.DownloadString(sURL);
            }

            string sEvent = "";
            string sRound = "";
            string sRedPlayer = "";
            string sRedRating = "";
            string sBlackPlayer = "";
            string sBlackRating = "";
            string sMoveList = "";
            string sDate = "";
            string sResult = "";

            int i = 0;
            int j = 0;

            i = sContent.IndexOf("[DHJHtmlXQ_11]");
            j = sContent.IndexOf("[/DHJHtmlXQ_11]", i + 1);
            if (i != -1 && j != -1 && j > i)
            {
                sEvent = sContent.Substring(i + 14, j - i - 14);
            }

            i = sContent.IndexOf("[DHJHtmlXQ_13]");
            j = sContent.IndexOf("[/DHJHtmlXQ_13]", i + 1);
            if (i != -1 && j != -1 && j > i)
            {
                sDate = sContent.Substring(i + 14, j - i - 14);
            }

            i = sContent.IndexOf("[DHJHtmlXQ_15]");
            j = sContent.IndexOf("[/DHJHtmlXQ_15]", i + 1);
            if (i != -1 && j != -1 && j > i)
            {
                sRound = sContent.Substring(i + 14, j - i - 14);
            }

            i = sContent.IndexOf("[DHJHtmlXQ_34]");
            j = sContent.IndexOf("[/DHJHtmlXQ_34]", i + 1);
            if (i != -1 && j != -1 && j > i)
            {
                sMoveList = sContent.Substring(i + 14, j - i - 14);
            }

            i = sContent.IndexOf("[DHJHtmlXQ_17]");
            j = sContent.IndexOf("[/DHJHtmlXQ_17]", i + 1);
            if (i != -1 && j != -1 && j > i)
            {
                sRedPlayer = sContent.Substring(i + 14, j - i - 14);
            }

            i = sContent.IndexOf("[DHJHtmlXQ_18]");
            j = sContent.IndexOf("[/DHJHtmlXQ_18]", i + 1);
            if (i != -1 && j != -1 && j > i)
            {
                sRedRating = sContent.Substring(i + 14, j - i - 14);
            }

            i = sContent.IndexOf("[DHJHtmlXQ_21]");
            j = sContent.IndexOf("[/DHJHtmlXQ_21]", i + 1);
            if (i != -1 && j != -1 && j > i)
            {
                sBlackPlayer = sContent.Substring(i + 14, j - i - 14);
            }

            i = sContent.IndexOf("[DHJHtmlXQ_22]");
            j = sContent.IndexOf("[/DHJHtmlXQ_22]", i + 1);
            if (i != -1 && j != -1 && j > i)
            {
                sBlackRating = sContent.Substring(i + 14, j - i - 14);
            }

            i = sContent.IndexOf("[DHJHtmlXQ_28]");
            j = sContent.IndexOf("[/DHJHtmlXQ_28]", i + 1);
            if (i != -1 && j != -1 && j > i)
            {
                sResult = sContent.Substring(i + 14, j - i - 14);
            }

            if (sRedPlayer.Length > 0)
            {
                sRedRating = sRedPlayer + ", " + sRedRating;
            }
            if (sBlackPlayer.Length > 0)
            {
                sBlackRating = sBlackPlayer + ", " + sBlackRating;
            }
            if (sResult.ToUpper().Contains("LOSS"))
            {
                sResult = "L";
            }
            else if (sResult.ToUpper().Contains("WIN"))
            {
                sResult = "W";
            }
            else
            {
                sResult = "D";
            }

            string sNotation = "";
            string sFEN = "rheakaehr0000000000c00000c0p0p0p0p0p000000000000000000P0P0P0P0P0C00000C0000000000RHEAKAEHR";
            string sOldFEN = "rheakaehr0000000000c00000c0p0p0p0p0p000000000000000000P0P0P0P0P0C00000C0000000000RHEAKAEHR";
            i = 0;
            while (i < sMoveList.Length)
            {
                sOldFEN = sFEN;
                sNotation += ChessUtility.GetMove(sMoveList.Substring(i, 4), sOldFEN, ref sFEN) + " ";
                i = i + 4;
            }

            // Returns one row with eight columns. These are the same values Import01xq passes to
            // Insert, except that the source column is named URL.
            return new System.Data.DataTable() { Columns = { "FirstPlayer", "SecondPlayer", "MoveList", "Result", "Event", "Round", "PlayDate", "URL" }, Rows = { {sRedRating, sBlackRating, sNotation, sResult, sEvent, sRound, sDate, sURL } } };
        }
    }
}
