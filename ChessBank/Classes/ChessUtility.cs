/*
 * Translates between four-digit board coordinates, short move strings and flat position strings,
 * and draws a position onto a fixed text board template. GetMove and GetNextFen treat a position
 * as 90 one-character cells, nine per row, with "0" marking an empty cell, uppercase letters for
 * one side and lowercase for the other. GetMove reads the string without separators. GetNextFen
 * accepts and returns rows joined by "/". GetXiangqiBoard expands digit runs and overlays the
 * pieces on the template, and HexStringToColor strips input through ExtractHexDigits before
 * parsing an RGB triple.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Data.OleDb;
using LANRAVO.CommonUtilities;
using ChessBank;

namespace ChessBank.Classes
{
    /// <summary>
    /// Holds no mutable state: no method here reassigns its one field, so every call depends only
    /// on its arguments.
    /// </summary>
    public static class ChessUtility
    {
        /// <summary>
        /// Template that GetXiangqiBoard copies. It has ten lines of nine characters, each ending
        /// in a newline, so character i matches character i of an expanded FEN whose rows are
        /// joined by "/", with each separator falling on a newline.
        /// </summary>
        private static string sEmptyBoard = "788=8\\889\n4555,5556\n4%5[5]5%6\n$5%5%5%5^\n422222226\n488888886\n$5%5%5%5^\n4%5;5'5%6\n4555,5556\n122.2/223\n";

        /// <summary>
        /// get move in lan
        /// </summary>
        /// <param name="sCoordidate"></param>
        /// <param name="sCurFen"></param>
        /// <param name="sNextFen"></param>
        /// <returns></returns>
        public static string GetMove(string sCoordidate, string sCurFen, ref string sNextFen)
        {
           // sMove is built as the piece letter, then either a sign that tells two identical
           // pieces apart or the starting column, then an action sign and a number.
           string sMove = "";
           string sChess = "";

           //get (col,row)
           int i1 = int.Parse(sCoordidate.Substring(0, 1));
           // i is a column from 0 to 8 and j is a row from 0 to 9 counted from the bottom; each is
           // one digit, so sCoordidate needs at least four digit characters.
           int j1 = int.Parse(sCoordidate.Substring(1, 1));
           //get move (col,row)
           int i2 = int.Parse(sCoordidate.Substring(2, 1));
           int j2 = int.Parse(sCoordidate.Substring(3, 1));

           // Row j from the bottom becomes flat row 9 - j, so (4,0) gives 4 + 81 = 85, in the last
           // row; sCurFen must therefore be the 90-cell string without "/".
           int idx1 = i1 + (9 - j1) * 9;
           int idx2 = i2 + (9 - j2) * 9;

           sChess = sCurFen.Substring(idx1, 1);
           sMove = sChess;

           string sDirection = "";
           // Looks for another identical piece in the same column, scanning rows upward from 0 and
           // stopping at the first hit; if one is found, its relative position replaces the column
           // number.
           for (int j = 0; j < 10; j++)
           {
               int idx = i1 + (9 - j) * 9;
               if (j == j1) continue;
               // A and E skip every row, so they never get a sign and always fall through to the
               // column number.
               if (sChess.ToUpper() == "A" || sChess.ToUpper() == "E") continue;
               if (sChess == sCurFen.Substring(idx, 1))
               {
                   // For uppercase, a match above (j > j1) gives "-" and one below gives "+";
                   // lowercase reverses this, matching its opposite column numbering.
                   if (sChess == sChess.ToUpper())
                   {
                       sDirection = (j > j1) ? "-" : "+";
                   }
                   else
                   {
                       sDirection = (j > j1) ? "+" : "-";
                   }

                   break;
               }
           }

           if (sDirection.Length > 0)
           {
               sMove += sDirection;
           }
           else
           {
               // Uppercase columns count from the right as 9 - i (column 0 becomes 9); lowercase
               // count from the left as i + 1 (column 0 becomes 1).
               if (sChess == sChess.ToUpper())
               {
                   sMove += (9 - i1).ToString();
               }
               else
               {
                   sMove += (i1 + 1).ToString();
               }
           }

           //calculate target
           if (i1 == i2)
           {
               // Same column: a sign for the direction of travel, flipped for lowercase, then the
               // number of rows moved.
               if (sChess == sChess.ToUpper())
               {
                   sMove += ((j1 < j2) ? "+" : "-") + (Math.Abs(j2 - j1)).ToString();
               }
               else
               {
                   sMove += ((j1 < j2) ? "-" : "+") + (Math.Abs(j2 - j1)).ToString();
               }
           }
           else if (j1 == j2)
           {
               // Same row: "." and then the destination column, numbered per side as above.
               if (sChess == sChess.ToUpper())
               {
                   sMove += "."+ (9-i2).ToString();
               }
               else
               {
                   sMove += "." + (i2+1).ToString();
               }
           }
           else
           {
               // Any other move: a direction sign, then the destination column instead of a
               // distance. Example: uppercase "H" from (1,0) to (2,2), with no other H in column
               // 1, gives "H" + "8" + "+7" = "H8+7".
               if (sChess == sChess.ToUpper())
               {
                   sMove += ((j1 < j2) ? "+" : "-") + (9-i2).ToString();
               }
               else
               {
                   sMove += ((j1 < j2) ? "-" : "+") + (i2+1).ToString();
               }               
           }

           //calculate next FEN
           sNextFen = sCurFen.Substring(0, idx1) + "0" + sCurFen.Substring(idx1 + 1);
           // The source cell is set to "0" first and then the piece is written into the target,
           // overwriting whatever was there; the string stays at 90 cells and reaches the caller
           // through the ref parameter.
           sNextFen = sNextFen.Substring(0, idx2) + sChess + sNextFen.Substring(idx2 + 1);

           // Uppercasing the result removes the case of the piece letter, so the side is not
           // visible in the returned move.
           return sMove.ToUpper();
        }
        /// <summary>
        /// get next FEN
        /// </summary>
        /// <param name="sMove"></param>
        /// <param name="sFen"></param>
        /// <returns></returns>
        public static string GetNextFen(string sMove, string sFen)
        {
             // sMove is read as four characters: piece letter, a selector (a one-based column
             // digit, or "x"/"y" to choose among duplicates), an action ("x", "y" or "z"), and a
             // digit that is either a row distance or a one-based target column, depending on
             // piece and action.
             string sNextFen = sFen;

            string sChess = sMove.Substring(0, 1);     
            string sDirection = sMove.Substring(1, 1);  
            string sDistance = sMove.Substring(2, 1);
            int iCol = int.Parse(sMove.Substring(3, 1));

            int iChessIdx = -1;
            int iColNo = -1;
            int iRowNo = -1;

            // Without "/" the position must be exactly 90 one-character cells, so that index / 9
            // and index % 9 give row and column; run-length digits other than single "0" cells
            // would shift every index.
            sNextFen = sNextFen.Replace("/", "");

            //paired with uppercase(red) and not uppercase (black)
            if (sChess == sChess.ToUpper())
            {
                // For uppercase pieces the string is reversed so all later arithmetic is done from
                // that side. Cell k then stands for original cell 89 - k, and the matching
                // reversal near the end restores the orientation.
                char[] charArray = sNextFen.ToCharArray();
                Array.Reverse(charArray);
                sNextFen = new string(charArray);
            }

            //find chess
            if (sDistance == "y" && (sChess.ToUpper() == "A" || sChess.ToUpper() == "E"))
            {
                // With action "y", an A or E search starts at index 9, skipping the first row in
                // the current orientation.
                iChessIdx = sNextFen.IndexOf(sChess, 9);   //both A  or E should not be in back line
            }
            else
            {
                iChessIdx = sNextFen.IndexOf(sChess);
            }

            // Walks the matches of the piece letter until the moving piece is chosen and cleared
            // to "0"; iRowNo and iColNo keep its position for the placement step.
            while(iChessIdx > -1)
            {
                //paired with ./x
                if (int.TryParse(sDirection, out iColNo))
                {
                    // Digit selector: the one-based column becomes 0-8, and only a match in that
                    // column is taken.
                    iRowNo = iChessIdx / 9;     //0 - 9
                    iColNo -= 1;
                    if (iChessIdx % 9 == iColNo)
                    {
                        sNextFen = sNextFen.Substring(0, iChessIdx) + "0" + sNextFen.Substring(iChessIdx + 1);  
                        break;
                    }
                }
                else
                {
                    // For non-P pieces, "x" takes the next occurrence after the first, and any
                    // other selector keeps the first match in scan order.
                    if (sChess.ToUpper() != "P")
                    {
                        //find multiple chess
                        if (sDirection == "x")
                        {
                            iChessIdx = sNextFen.IndexOf(sChess, iChessIdx + 1);   
                        }
                        iColNo = iChessIdx % 9;     //0 - 8
                        iRowNo = iChessIdx / 9;     //0 - 9
                        sNextFen = sNextFen.Substring(0, iChessIdx) + "0" + sNextFen.Substring(iChessIdx + 1);
                        break;
                    }
                    else
                    {
                        //find multiple P chess
                        int[] arrIndexes = new int[5] {  iChessIdx, -1,-1,-1,-1};
                        // Collects up to five P positions in scan order, with -1 for any not
                        // found.
                        arrIndexes[1] = sNextFen.IndexOf(sChess, arrIndexes[0] + 1); 
                        if (arrIndexes[1] > -1)
                        {
                            arrIndexes[2] = sNextFen.IndexOf(sChess, arrIndexes[1] + 1); 
                            if (arrIndexes[2] > -1)
                            {
                                arrIndexes[3] = sNextFen.IndexOf(sChess, arrIndexes[2] + 1); 
                                if (arrIndexes[3] > -1)
                                {
                                    arrIndexes[4] = sNextFen.IndexOf(sChess, arrIndexes[3] + 1);
                                }
                            }
                        }

                        // Builds a "~index~" list of P positions whose index difference is a
                        // multiple of 9, meaning they share a column with another P; "~-1~" is a
                        // seed removed afterwards. Example: P at 30 and 48 gives "~-1~,~30~,~48~",
                        // which becomes "~30~,~48~".
                        string sPIdx = "~-1~";      //P chess that share a column with another P chess
                        for (int i = 0; i < 5; i++)
                        {
                            for (int j = i + 1; j < 5; j++)             //create list of effective P
                            {
                                if (arrIndexes[i] > -1 && arrIndexes[j] > -1 && Math.Abs(arrIndexes[i] - arrIndexes[j]) % 9 == 0)
                                {
                                    if (sPIdx.IndexOf("~" + arrIndexes[i].ToString() + "~") == -1)
                                    {
                                        sPIdx += ",~" + arrIndexes[i].ToString() + "~";
                                    }
                                    if (sPIdx.IndexOf("~" + arrIndexes[j].ToString() + "~") == -1)
                                    {
                                        sPIdx += ",~" + arrIndexes[j].ToString() + "~";
                                    }
                                }
                            }
                        }

                        sPIdx = sPIdx.Replace("~-1~,","");
                        string[] arrPIdx = sPIdx.Split(',');
                        // "x" picks the last entry of that list and "y" the first; any other
                        // selector keeps the first P found.
                        if (sDirection == "x")
                        {
                            iChessIdx = int.Parse(arrPIdx[arrPIdx.Length -1].ToString().Replace("~",""));
                        }
                        else if(sDirection=="y")
                        {
                            iChessIdx = int.Parse(arrPIdx[0].ToString().Replace("~", ""));
                        }
                        iColNo = iChessIdx % 9;     //0 - 8
                        iRowNo = iChessIdx / 9;     //0 - 9
                        sNextFen = sNextFen.Substring(0, iChessIdx) + "0" + sNextFen.Substring(iChessIdx + 1);
                        break;
                    }
                }
                // Moves past a match whose column did not equal the digit selector.
                iChessIdx = sNextFen.IndexOf(sChess, iChessIdx + 1);    //for multiple chess
            }

            // "z" keeps the piece on its row and places it at one-based column iCol.
            if (sDistance == "z")
            {
                iCol -= 1;
                sNextFen = sNextFen.Substring(0, iRowNo * 9 + iCol) + sChess + sNextFen.Substring(iRowNo * 9 + iCol + 1);
            }
            else if (sChess.ToUpper() == "K" || sChess.ToUpper() == "R" || sChess.ToUpper() == "C" || sChess.ToUpper() == "P")
            {
                // For straight movers iCol is a row count that "x" adds and other actions
                // subtract. Example: R at row 5, column 2 with "x" and 3 lands at 8 * 9 + 2 = 74.
                if (sDistance == "x")
                {
                    iRowNo += iCol;     //!! iCol expressed relative distance
                }
                else
                {
                    iRowNo -= iCol;
                }
                sNextFen = sNextFen.Substring(0, iRowNo * 9 + iColNo) + sChess + sNextFen.Substring(iRowNo * 9 + iColNo + 1) ;
            }
            else if (sChess.ToUpper() == "H")
            {
                // H goes to column iCol - 1; a one-column shift moves two rows and a larger shift
                // one row, in the direction set by "x". Example: H at row 0, column 7 with target
                // column 6 and "x" lands at 2 * 9 + 6 = 24.
                iCol -= 1;
                if (Math.Abs(iCol - iColNo) == 1)
                {
                    if (sDistance == "x")
                    {
                        iRowNo += 2;
                    }
                    else
                    {
                        iRowNo -= 2;
                    }
                }
                else
                {
                    if (sDistance == "x")
                    {
                        iRowNo += 1;
                    }
                    else
                    {
                        iRowNo -= 1;
                    }
                }
                sNextFen = sNextFen.Substring(0, iRowNo * 9 + iCol) + sChess + sNextFen.Substring(iRowNo * 9 + iCol + 1);
            }
            else if (sChess.ToUpper() == "E")
            {
                // E always moves two rows and A one row, each to one-based column iCol.
                iCol -= 1;
                if (sDistance == "x")
                {
                    iRowNo += 2;
                }
                else
                {
                    iRowNo -= 2;
                }
                sNextFen = sNextFen.Substring(0, iRowNo * 9 + iCol) + sChess + sNextFen.Substring(iRowNo * 9 + iCol + 1);
            }
            else if (sChess.ToUpper() == "A")
            {
                iCol -= 1;
                if (sDistance == "x")
                {
                    iRowNo += 1;
                }
                else
                {
                    iRowNo -= 1;
                }
                sNextFen = sNextFen.Substring(0, iRowNo * 9 + iCol) + sChess + sNextFen.Substring(iRowNo * 9 + iCol + 1);
            }

            //paired with uppercase(red) and not uppercase (black)
            if (sChess == sChess.ToUpper())
            {
                // Reverses uppercase moves back so the result has the same orientation as the
                // input.
                char[] charArray = sNextFen.ToCharArray();
                Array.Reverse(charArray);
                sNextFen = new string(charArray);
            }

            // Puts "/" back after every nine cells, giving ten rows.
            sNextFen = sNextFen.Substring(0, 9) + "/" + sNextFen.Substring(9, 9) + "/" + sNextFen.Substring(18, 9) + "/" + sNextFen.Substring(27, 9) + "/"
                     + sNextFen.Substring(36, 9) + "/" + sNextFen.Substring(45, 9) + "/" + sNextFen.Substring(54, 9) + "/" + sNextFen.Substring(63, 9) + "/"
                     + sNextFen.Substring(72, 9) + "/" + sNextFen.Substring(81, 9);
            return sNextFen;
        }

        /// <summary>
        /// convert FEN to board string
        /// </summary>
        /// <param name="sFen"></param>
        /// <returns></returns>
        public static string GetXiangqiBoard(string sFen)
        {
            // Starts from the template and overlays pieces by index.
            string sChess = sEmptyBoard;

            // Each digit becomes that many "0" cells; because every replacement emits only zeros,
            // the order of the Replace calls does not change the result.
            sFen = sFen.Replace("9", "000000000").Replace("8", "00000000").Replace("7", "0000000").Replace("6", "000000").Replace("5", "00000").Replace("4", "0000").Replace("3", "000").Replace("2", "00").Replace("1", "0");
            // Turns n/N into h/H and b/B into e/E, so either letter set ends up using the H and E
            // letters that the other methods use.
            sFen = sFen.Replace("n", "h").Replace("N", "H").Replace("b", "e").Replace("B", "E");

            for (int i = 0; i < sFen.Length; i++)
            {
                string sOneChar = sFen.Substring(i, 1);
                int iOut = -1;
                // "/" and digit cells, including the "0" empties, keep the template character; any
                // other character overwrites the template at the same index. For example, "r" at
                // index 0 replaces the first template character.
                if(sOneChar !="/" && !int.TryParse(sOneChar,out iOut))
                {
                    sChess = sChess.Substring(0, i) + sOneChar + sChess.Substring(i + 1);
                }
            }

            return sChess;
        }

        /// <summary>
        /// convert string like 805FFB to color
        /// </summary>
        /// <param name="hexColor"></param>
        /// <returns></returns>
        public static Color HexStringToColor(string hexColor)
        {
            // Strips non-hex characters first, so "#805FFB" becomes "805FFB"; any result other
            // than six digits, including empty input, returns Color.Empty.
            string hc = ExtractHexDigits(hexColor);
            if (hc.Length != 6)
            {
                return Color.Empty;
            }

            // Each channel takes two hex digits: 80 gives 128 red, 5F gives 95 green and FB gives
            // 251 blue.
            string r = hc.Substring(0, 2);
            string g = hc.Substring(2, 2);
            string b = hc.Substring(4, 2);
            Color color = Color.Empty;
            try
            {
                int ri = Int32.Parse(r, System.Globalization.NumberStyles.HexNumber);
                int gi = Int32.Parse(g, System.Globalization.NumberStyles.HexNumber);
                int bi = Int32.Parse(b, System.Globalization.NumberStyles.HexNumber);
                // The three-argument FromArgb sets alpha to 255.
                color = Color.FromArgb(ri, gi, bi);
            }
            catch
            {
                // A parse failure returns Color.Empty instead of throwing.
                return Color.Empty;
            }
            return color;
        }

        /// <summary>
        /// retrieves only the hex digits from a string
        /// </summary>
        /// <param name="input">The string to search</param>
        /// <returns></returns>
        public static string ExtractHexDigits(string input)
        {
            // remove any characters that are not hex digits (like #)
            Regex isHexDigit
               = new Regex("[abcdefABCDEF\\d]+", RegexOptions.Compiled);
            // Tests each character on its own and appends the ones that match, keeping their
            // order, so "#80-5F" becomes "805F".
            string newnum = "";
            foreach (char c in input)
            {
                // In .NET, \d also matches non-ASCII decimal digits; these pass this filter and
                // then make the hex parse in HexStringToColor fail, so it returns Color.Empty.
                if (isHexDigit.IsMatch(c.ToString()))
                    newnum += c.ToString();
            }
            return newnum;
        }
    }
}
