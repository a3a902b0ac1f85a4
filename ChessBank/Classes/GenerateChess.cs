/*
 * Turns a xiangqi game written as four-character moves into a chain of board positions and a list
 * of coordinate moves, then builds HTML object and embed markup that plays them. A move is a piece
 * letter, a file digit or a +/- marker, a direction (+, - or .), then a digit. GenerateXQBase
 * cleans the move text, fills arrFen[0] from a given or default position, and calls GetNextFen
 * once per move. Each call reads arrFen[i], returns the value stored in arrFen[i+1] and writes
 * arrMoves[i] itself. Those arrays are shared instance state, so GetNextFen only works after
 * GenerateXQBase has sized them and set the preceding position. The two ID-based methods read a
 * move list, side to move and description from a database table and pass them to GenerateXQBase.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;

using CYRINO.DBUtilities;

namespace ChessBank.Classes
{
    /// <summary>
    /// Each call to GenerateXQBase replaces arrFen and arrMoves, so one instance holds the state of
    /// the last game it processed.
    /// </summary>
    public class GenerateChess
    {
        #region Properties
        /// <summary>
        /// Passed to AccessUtilities.GetDataSet by the two ID-based methods; it stays empty unless
        /// set through the constructor or the property.
        /// </summary>
        private string _ConnectionString = "";
        public string ConnectionString
        {
            get { return _ConnectionString; }
            set { _ConnectionString = value; }
        }
        #endregion

        /// <summary>
        /// One coordinate move per input move, such as "H2-E2", filled by GetNextFen and joined by
        /// GenerateXQBase.
        /// </summary>
        private string[] arrMoves = null;
        /// <summary>
        /// Positions before and after each move: entry 0 is the start and entry n+1 is the board
        /// after move n. Each is ten rows of nine characters separated by "/", with "0" for every
        /// empty point.
        /// </summary>
        private string[] arrFen = null;

        #region Constructors
        public GenerateChess()
        {
            _ConnectionString = "";
        }
        /// <summary>
        /// Stores the connection string used by the ID-based loaders.
        /// </summary>
        public GenerateChess(string sCnnString)
        {
            _ConnectionString = sCnnString;
        }
        #endregion

        /// <summary>
        /// Formats a move as two squares, each a file letter plus a rank number, joined by "-".
        /// Columns 0 to 8 map to A to I, and any other column leaves the letter empty. Rows are
        /// written as given, so callers pass ranks already counted from red's side.
        /// </summary>
        private string GetCordinate(int iRowS, int iColS, int iRowT, int iColT)
        {
            string sResult = "";
            string sColCordinateS = "";
            string sColCordinateT = "";

            switch (iColS)
            {
                case 0:
                    sColCordinateS = "A";
                    break;
                case 1:
                    sColCordinateS = "B";
                    break;
                case 2:
                    sColCordinateS = "C";
                    break;
                case 3:
                    sColCordinateS = "D";
                    break;
                case 4:
                    sColCordinateS = "E";
                    break;
                case 5:
                    sColCordinateS = "F";
                    break;
                case 6:
                    sColCordinateS = "G";
                    break;
                case 7:
                    sColCordinateS = "H";
                    break;
                case 8:
                    sColCordinateS = "I";
                    break;
            }
            sColCordinateS = sColCordinateS + iRowS.ToString();
            switch (iColT)
            {
                case 0:
                    sColCordinateT = "A";
                    break;
                case 1:
                    sColCordinateT = "B";
                    break;
                case 2:
                    sColCordinateT = "C";
                    break;
                case 3:
                    sColCordinateT = "D";
                    break;
                case 4:
                    sColCordinateT = "E";
                    break;
                case 5:
                    sColCordinateT = "F";
                    break;
                case 6:
                    sColCordinateT = "G";
                    break;
                case 7:
                    sColCordinateT = "H";
                    break;
                case 8:
                    sColCordinateT = "I";
                    break;
            }
            sColCordinateT = sColCordinateT + iRowT.ToString();

            // For example, (2, 7, 2, 4) gives "H2-E2".
            sResult = sColCordinateS + "-" + sColCordinateT;

            return sResult;
        }
        /// <summary>
        /// Treats the first move as red's.
        /// </summary>
        public string GenerateXQBase(string sFen, string sMoveList, ref string sCode, ref string sShortCode)
        {
            return GenerateXQBase(true, sFen, sMoveList, ref sCode, ref sShortCode);
        }
        /// <summary>
        /// Returns the markup wrapped in a centered div that points at a local swf path. sCode
        /// receives the same markup with the web path, and sShortCode receives a URL carrying the
        /// moves. bRedFirst decides which moves count as black's.
        /// </summary>
        public string GenerateXQBase(bool bRedFirst, string sFen, string sMoveList, ref string sCode, ref string sShortCode)
        {
            string sRet = "";

            // Strips move numbers of three, two, then one digit followed by ". ". The longest
            // pattern goes first; otherwise the one-digit pattern would match the "2. " of "12. "
            // and leave a stray "1".
            sMoveList = Regex.Replace(sMoveList, @"\d{3}\. ", "");
            sMoveList = Regex.Replace(sMoveList, @"\d{2}\. ", "");
            sMoveList = Regex.Replace(sMoveList, @"\d\. ", "");
            // Removes all whitespace, so the moves run together; for example, "1. C2.5 H8+7"
            // becomes "C2.5H8+7".
            sMoveList = Regex.Replace(sMoveList, @"\s", "");
            // Renames the markers to letters: + becomes x (row increases in GetNextFen's frame), -
            // becomes y (row decreases) and . becomes z (sideways). The example becomes
            // "C2z5H8x7". Every move is now exactly four characters, which the fixed step of 4
            // below relies on.
            sMoveList = sMoveList.Replace("+", "x").Replace("-", "y").Replace(".", "z");

            // For the example, a length of 8 gives two moves and three positions.
            arrFen = new string[(sMoveList.Length / 4) + 1];
            arrMoves = new string[(sMoveList.Length / 4)];

            if (sFen.Length == 0)
            {
                // Default start position: black pieces in lower case on the first rows and red in
                // upper case on the last, with h for horse and e for elephant.
                arrFen[0] = "rheakaehr/000000000/0c00000c0/p0p0p0p0p/000000000/000000000/P0P0P0P0P/0C00000C0/000000000/RHEAKAEHR";
            }
            else
            {
                // Accepts N and B for horse and elephant by renaming them to H and E, the letters
                // GetNextFen tests.
                sFen = sFen.Replace("N", "H").Replace("n", "h").Replace("B", "E").Replace("b", "e");
                // Expands each digit count of empty points into that many "0"s so every row has
                // nine characters. 9 is replaced first, and no replacement produces a digit other
                // than 0, so no count is split.
                arrFen[0] = sFen.Replace("9", "000000000").Replace("8", "00000000").Replace("7", "0000000")
                                .Replace("6", "000000").Replace("5", "00000").Replace("4", "0000")
                                .Replace("3", "000").Replace("2", "00").Replace("1", "0");
            }

            int i = 0;
            string sMove = "";
            int iCurFen;
            while (i < sMoveList.Length)
            {
                sMove = sMoveList.Substring(i, 4);
                // Lower case marks black. With red first, odd-indexed moves (the 2nd, 4th and so
                // on) are black's; otherwise the even-indexed ones are. ToLower leaves digits and
                // x/y/z as they are, so only the piece letter changes.
                if (bRedFirst)
                {
                    if ((i / 4) % 2 == 1)
                    {
                        sMove = sMove.ToLower();
                    }
                }
                else
                {
                    if ((i / 4) % 2 == 0)
                    {
                        sMove = sMove.ToLower();
                    }
                }

                // iCurFen is the move index, and the result fills the next slot, so position k+1
                // is always built from position k.
                iCurFen = (i / 4);
                arrFen[iCurFen + 1] = GetNextFen(sMove, iCurFen);

                i += 4;
            }

            // Joins the coordinate moves with a "+" after each, for example "H2-E2+H9-G7+".
            string sMoveListFT = "";
            for (i = 0; i < arrMoves.Length; i++)
            {
                sMoveListFT = sMoveListFT + arrMoves[i] + "+";
            }

            // Only a supplied start position adds a Position parameter. sFen here has the N/B
            // renaming but keeps its digit counts.
            if (sFen.Length > 0)
            {
                sCode = @"<object classid=""clsid:D27CDB6E-AE6D-11cf-96B8-444553540000"" id=""ChineseChess"" codebase=""http://fpdownload.macromedia.com/get/flashplayer/current/swflash.cab"" height=""488"" width=""456"">"
                    + @"<param name=""movie"" value=""http://www.xqbase.com/pub/flashxq.swf""><param name=""quality"" value=""high""><param name=""bgcolor"" value=""#ffffff""><param name=""allowScriptAccess"" value=""sameDomain"">"
                    + @"<param name=""flashVars"" value=""MoveList=" + sMoveListFT + @"&Position=" + sFen + @""">"
                    + @"<embed src=""http://www.xqbase.com/pub/flashxq.swf"" bgcolor=""#ffffff"" name=""ChineseChess"" play=""true"" loop=""false"" quality=""high"" allowscriptaccess=""sameDomain"" type=""application/x-shockwave-flash"" flashvars=""MoveList=" + sMoveListFT + @"&Position=" + sFen + @""""
                    + @" pluginspage=""http://www.adobe.com/go/getflashplayer"" align=""middle"" height=""488"" width=""456""></embed></object>";
            }
            else
            {
                sCode = @"<object classid=""clsid:D27CDB6E-AE6D-11cf-96B8-444553540000"" id=""ChineseChess"" codebase=""http://fpdownload.macromedia.com/get/flashplayer/current/swflash.cab"" height=""488"" width=""456"">"
                    + @"<param name=""movie"" value=""http://www.xqbase.com/pub/flashxq.swf""><param name=""quality"" value=""high""><param name=""bgcolor"" value=""#ffffff""><param name=""allowScriptAccess"" value=""sameDomain"">"
                    + @"<param name=""flashVars"" value=""MoveList=" + sMoveListFT + @""">"
                    + @"<embed src=""http://www.xqbase.com/pub/flashxq.swf"" bgcolor=""#ffffff"" name=""ChineseChess"" play=""true"" loop=""false"" quality=""high"" allowscriptaccess=""sameDomain"" type=""application/x-shockwave-flash"" flashvars=""MoveList=" + sMoveListFT + @""""
                    + @" pluginspage=""http://www.adobe.com/go/getflashplayer"" align=""middle"" height=""488"" width=""456""></embed></object>";
            }

            // Position is appended even when it is empty.
            sShortCode = "http://www.xqbase.com/pub/flashxq.swf?MoveList=" + sMoveListFT + "&Position=" + sFen;

            // Points the displayed markup at a swf file under the application's base directory,
            // while sCode keeps the web address.
            sRet = @"<div id=""Xiangqi"" align=""center"">" + sCode.Replace(@"http://www.xqbase.com/pub/flashxq.swf", AppDomain.CurrentDomain.BaseDirectory + @"\Flashes\flashxq.swf") + @"</div>";

            return sRet;
        }
        /// <summary>
        /// Applies one four-character move to arrFen[iCurFen], returns the new position and writes
        /// the coordinate move to arrMoves[iCurFen]. The board is flattened to 90 characters, with
        /// index = row * 9 + column. It needs arrFen and arrMoves already sized by GenerateXQBase.
        /// </summary>
        public string GetNextFen(string sMove, int iCurFen)
        {
            string sRet = arrFen[iCurFen];
            // The parts are the piece letter (its case gives the side), a file digit or an x/y
            // front/rear marker, the direction x/y/z, and a digit that is either a step count or a
            // destination file.
            string sChess = sMove.Substring(0, 1);
            string sDirection = sMove.Substring(1, 1);
            string sMidStep = sMove.Substring(2, 1);
            int iFinStep = int.Parse(sMove.Substring(3, 1));
            int iCurStartCol = -1;
            int iCurFinCol = -1;
            int iCurStartRow = -1;
            int iCurFinRow = -1;

            sRet = sRet.Replace("/", "");
            char[] carr;
            // For red, reversing maps index p to 89 - p, so row r becomes 9 - r and column c
            // becomes 8 - c. Afterwards both sides share one frame: file n is column n - 1, and x
            // means a higher row. For example, red cannons at 64 and 70 move to 25 and 19, both on
            // row 2.
            if (sChess == sChess.ToUpper())
            {
                carr = sRet.ToCharArray();
                Array.Reverse(carr);
                sRet = new string(carr);
            }

            int iCurPos = -1;
            // A backward advisor or elephant move is searched from index 9. This skips row 0, the
            // mover's own back rank in this frame, since a piece there cannot move backward.
            if(sMidStep=="y"&&(sChess.ToUpper()=="A"||sChess.ToUpper()=="E"))
            {
                iCurPos = sRet.IndexOf(sChess, 9);
            }
            else
            {
                iCurPos = sRet.IndexOf(sChess);
            }
            // Walks the occurrences of the piece letter in index order until one matches the
            // move's file or a front/rear choice is made. The chosen square is then set to "0".
            while (iCurPos > -1)
            {
                // File digit case: the column is compared after making the digit zero-based. For
                // red C2, 19 % 9 = 1 equals 2 - 1, so the cannon at 19 is taken. For black h8, the
                // horse at 1 is in column 1, not 7, so the search goes on to 7.
                if (int.TryParse(sDirection, out iCurStartCol))
                {
                    iCurStartCol--;
                    iCurFinRow = iCurPos / 9;
                    iCurStartRow = iCurFinRow;
                    if (iCurPos % 9 == iCurStartCol)
                    {
                        sRet = sRet.Substring(0, iCurPos) + "0" + sRet.Substring(iCurPos + 1);
                        break;
                    }
                }
                else
                {
                    // Non-pawn front/rear: of the first two occurrences, x takes the second
                    // (higher index, further forward) and y keeps the first.
                    if (sChess.ToUpper() != "P")
                    {
                        if (sDirection == "x")
                        {
                            iCurPos = sRet.IndexOf(sChess, iCurPos + 1);
                        }
                        iCurStartCol = iCurPos % 9;
                        iCurFinRow = iCurPos / 9;
                        iCurStartRow = iCurFinRow;
                        sRet = sRet.Substring(0, iCurPos) + "0" + sRet.Substring(iCurPos + 1);
                        break;
                    }
                    // Pawns can share a letter many times, so up to five positions are collected,
                    // with -1 where none is found.
                    int[] iPos = new int[5];
                    iPos[0] = iCurPos;
                    iPos[1] = -1;
                    iPos[2] = -1;
                    iPos[3] = -1;
                    iPos[4] = -1;
                    iPos[1] = sRet.IndexOf(sChess, iPos[0] + 1);
                    if (iPos[1] > -1)
                    {
                        iPos[2] = sRet.IndexOf(sChess, iPos[1] + 1);
                        if (iPos[2] > -1)
                        {
                            iPos[3] = sRet.IndexOf(sChess, iPos[2] + 1);
                            if (iPos[3] > -1)
                            {
                                iPos[4] = sRet.IndexOf(sChess, iPos[3] + 1);
                            }
                        }
                    }
                    // Builds a "~n~" list of positions that share a column with another one (their
                    // difference is a multiple of 9). "~-1~" starts the list as a first entry. The
                    // ~ delimiters stop "~1~" from matching inside "~19~".
                    string sIndexs = @"~-1~";
                    for (int i = 0; i < 5; i++)
                    {
                        for (int j = i + 1; j < 5; j++)
                        {
                            if (iPos[i] > -1 && iPos[j] > -1 && Math.Abs(iPos[i] - iPos[j]) % 9 == 0)
                            {
                                if (sIndexs.IndexOf(@"~" + iPos[i].ToString() + @"~") == -1)
                                {
                                    sIndexs = sIndexs + @",~" + iPos[i].ToString() + @"~";
                                }
                                if (sIndexs.IndexOf(@"~" + iPos[j].ToString() + @"~") == -1)
                                {
                                    sIndexs = sIndexs + @",~" + iPos[j].ToString() + @"~";
                                }
                            }
                        }
                    }
                    // Drops the starting entry; for example, pawns at 10, 19 and 22 leave
                    // "~10~,~19~", since only 10 and 19 differ by a multiple of 9.
                    sIndexs = sIndexs.Replace(@"~-1~,", "");
                    string[] sarrIndexs = sIndexs.Split(',');
                    // When only one file holds several pawns, its positions are listed in
                    // increasing order. So x takes the last one (highest row, furthest forward)
                    // and y the first; in the example, x gives 19.
                    if (sDirection == "x")
                    {
                        iCurPos = int.Parse(sarrIndexs[sarrIndexs.Length - 1].ToString().Replace("~", ""));
                    }
                    else if (sDirection == "y")
                    {
                        iCurPos = int.Parse(sarrIndexs[0].ToString().Replace("~", ""));
                    }
                    iCurStartCol = iCurPos % 9;
                    iCurFinRow = iCurPos / 9;
                    iCurStartRow = iCurFinRow;
                    sRet = sRet.Substring(0, iCurPos) + "0" + sRet.Substring(iCurPos + 1);
                    break;
                }
                iCurPos = sRet.IndexOf(sChess, iCurPos + 1);
            }
            // Sideways move: the last digit is the destination file, and the row is kept.
            if (sMidStep == "z")
            {
                iFinStep--;
                iCurFinCol = iFinStep;
                sRet = sRet.Substring(0, iCurFinRow * 9 + iCurFinCol) + sChess + sRet.Substring(iCurFinRow * 9 + iCurFinCol + 1);
                // Coordinates are reported in the board's own orientation. For red, the column
                // flip is undone, and the row is already counted from red's side. For black, the
                // row is flipped instead. For example, red C2.5 goes from row 2, column 1 to
                // column 4, giving (2, 7, 2, 4) = "H2-E2".
                if (sChess == sChess.ToUpper())
                {
                    arrMoves[iCurFen] = GetCordinate(iCurStartRow, 8 - iCurStartCol, iCurFinRow, 8 - iCurFinCol);
                }
                else
                {
                    arrMoves[iCurFen] = GetCordinate(9 - iCurStartRow, iCurStartCol, 9 - iCurFinRow, iCurFinCol);
                }
            }
            else
            {
                // Straight movers: the last digit is a number of rows, added for x and subtracted
                // for y, and the column stays the same.
                if (sChess.ToUpper() == "K" || sChess.ToUpper() == "R" || sChess.ToUpper() == "C" || sChess.ToUpper() == "P")
                {
                    if (sMidStep == "x")
                    {
                        iCurFinRow = iCurFinRow + iFinStep;
                    }
                    else
                    {
                        iCurFinRow = iCurFinRow - (iFinStep);
                    }
                    iCurFinCol = iCurStartCol;
                    sRet = sRet.Substring(0, iCurFinRow * 9 + iCurStartCol) + sChess + sRet.Substring(iCurFinRow * 9 + iCurStartCol + 1);
                    if (sChess == sChess.ToUpper())
                    {
                        arrMoves[iCurFen] = GetCordinate(iCurStartRow, 8 - iCurStartCol, iCurFinRow, 8 - iCurFinCol);
                    }
                    else
                    {
                        arrMoves[iCurFen] = GetCordinate(9 - iCurStartRow, iCurStartCol, 9 - iCurFinRow, iCurFinCol);
                    }
                }
                else if (sChess.ToUpper() == "H")
                {
                    // Horse: the last digit is the destination file. A one-column shift means a
                    // two-row jump; otherwise the horse moves one row. For example, black h8x7
                    // goes from column 7 to 6 and from row 0 to 2, which is index 24, recorded as
                    // "H9-G7".
                    iFinStep--;
                    iCurFinCol = iFinStep;
                    if (Math.Abs(iFinStep - iCurStartCol) == 1)
                    {
                        if (sMidStep == "x")
                        {
                            iCurFinRow = iCurFinRow + 2;
                        }
                        else
                        {
                            iCurFinRow = iCurFinRow - (2);
                        }
                    }
                    else
                    {
                        if (sMidStep == "x")
                        {
                            iCurFinRow++;
                        }
                        else
                        {
                            iCurFinRow--;
                        }
                    }

                    sRet = sRet.Substring(0, iCurFinRow * 9 + iFinStep) + sChess + sRet.Substring(iCurFinRow * 9 + iFinStep + 1);
                    if (sChess == sChess.ToUpper())
                    {
                        arrMoves[iCurFen] = GetCordinate(iCurStartRow, 8 - iCurStartCol, iCurFinRow, 8 - iCurFinCol);
                    }
                    else
                    {
                        arrMoves[iCurFen] = GetCordinate(9 - iCurStartRow, iCurStartCol, 9 - iCurFinRow, iCurFinCol);
                    }
                }
                else if (sChess.ToUpper() == "E")
                {
                    // Elephant: always moves two rows, to the destination file.
                    iFinStep--;
                    iCurFinCol = iFinStep;
                    if (sMidStep == "x")
                    {
                        iCurFinRow = iCurFinRow + 2;
                    }
                    else
                    {
                        iCurFinRow = iCurFinRow - (2);
                    }
                    sRet = sRet.Substring(0, iCurFinRow * 9 + iFinStep) + sChess + sRet.Substring(iCurFinRow * 9 + iFinStep + 1);
                    if (sChess == sChess.ToUpper())
                    {
                        arrMoves[iCurFen] = GetCordinate(iCurStartRow, 8 - iCurStartCol, iCurFinRow, 8 - iCurFinCol);
                    }
                    else
                    {
                        arrMoves[iCurFen] = GetCordinate(9 - iCurStartRow, iCurStartCol, 9 - iCurFinRow, iCurFinCol);
                    }
                }
                else if (sChess.ToUpper() == "A")
                {
                    // Advisor: moves one row, to the destination file.
                    iFinStep--;
                    iCurFinCol = iFinStep;
                    if (sMidStep == "x")
                    {
                        iCurFinRow++;
                    }
                    else
                    {
                        iCurFinRow--;
                    }
                    sRet = sRet.Substring(0, iCurFinRow * 9 + iFinStep) + sChess + sRet.Substring(iCurFinRow * 9 + iFinStep + 1);
                    if (sChess == sChess.ToUpper())
                    {
                        arrMoves[iCurFen] = GetCordinate(iCurStartRow, 8 - iCurStartCol, iCurFinRow, 8 - iCurFinCol);
                    }
                    else
                    {
                        arrMoves[iCurFen] = GetCordinate(9 - iCurStartRow, iCurStartCol, 9 - iCurFinRow, iCurFinCol);
                    }
                }
            }

            // Red positions are reversed back, so arrFen always holds the board in its original
            // orientation.
            if (sChess.ToUpper() == sChess)
            {
                carr = sRet.ToCharArray();
                Array.Reverse(carr);
                sRet = new string(carr);
            }

            // Reinserts a "/" after every nine characters to rebuild the ten rows.
            sRet = sRet.Substring(0, 9) + "/" + sRet.Substring(9, 9) + "/" + sRet.Substring(18, 9) + "/" + sRet.Substring(27, 9) + "/" + sRet.Substring(36, 9) + "/" + sRet.Substring(45, 9) + "/" + sRet.Substring(54, 9) + "/" + sRet.Substring(63, 9) + "/" + sRet.Substring(72, 9) + "/" + sRet.Substring(81, 9);
            return sRet;
        }

        /// <summary>
        /// Loads a stored puzzle by ID, builds its viewer markup and returns the description
        /// through sDescription. A RedFirst value of "T" means red moves first; any other value
        /// means black does. If no row comes back, an empty position and move list are used and
        /// sDescription is left unchanged.
        /// </summary>
        public string GenerateQuizXQBase(int iID, ref string sDescription, ref string sCode, ref string sShortCode)
        {
            string sRet = "";
            string sFen = "";
            string sMoveList = "";
            string sRedFirst = "";
            string sql = "";

            // The ID is an int, so the text appended to the query can only be digits and a sign.
            sql = @"SELECT Fen, MoveList, RedFirst, Description FROM tblXiangqiQuiz WHERE ID = " + iID.ToString();
            DataSet ds = AccessUtilities.GetDataSet(ConnectionString, sql);
            bool bRedFirst = true;
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                sFen = ds.Tables[0].Rows[0]["Fen"].ToString();
                sMoveList = ds.Tables[0].Rows[0]["MoveList"].ToString();
                sRedFirst = ds.Tables[0].Rows[0]["RedFirst"].ToString();
                sDescription = ds.Tables[0].Rows[0]["Description"].ToString();
                if (sRedFirst == "T")
                {
                    bRedFirst = true;
                }
                else
                {
                    bRedFirst = false;
                }
            }
            sRet = GenerateXQBase(bRedFirst, sFen, sMoveList, ref sCode, ref sShortCode);
            return sRet;
        }
        /// <summary>
        /// Works like GenerateQuizXQBase but for full games. These carry no position column, so
        /// sFen stays empty and the default start position is used without a Position parameter.
        /// </summary>
        public string GenerateGameXQBase(int iID, ref string sDescription, ref string sCode, ref string sShortCode)
        {
            string sRet = "";
            string sFen = "";
            string sMoveList = "";
            string sRedFirst = "";
            string sql = "";

            sql = @"SELECT MoveList, RedFirst, Description FROM tblXiangqi WHERE ID = " + iID.ToString();
            DataSet ds = AccessUtilities.GetDataSet(ConnectionString, sql);
            bool bRedFirst = true;
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                sMoveList = ds.Tables[0].Rows[0]["MoveList"].ToString();
                sRedFirst = ds.Tables[0].Rows[0]["RedFirst"].ToString();
                sDescription = ds.Tables[0].Rows[0]["Description"].ToString();
                if (sRedFirst == "T")
                {
                    bRedFirst = true;
                }
                else
                {
                    bRedFirst = false;
                }
            }
            sRet = GenerateXQBase(bRedFirst, sFen, sMoveList, ref sCode, ref sShortCode);
            return sRet;
        }
    }
}
