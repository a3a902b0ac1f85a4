/*
 * Tests the bank's data classes DALXiangqi, DALCategory and DALXiangqiBook, plus LinkFinder,
 * GenerateChess and ChessUtility. The DAL tests each start from a fresh bank, call the class under
 * test and then read the tables back through TestBank.Query, so they check the stored rows rather
 * than any return value. The chess tests trace moves between three forms: Chinese move notation,
 * digit coordinates and the xqbase applet's letter-and-row move list. Each form is checked both
 * from the opening position and from a set position given as a FEN.
 */
using System;
using System.Drawing;
using System.Linq;
using ChessBank.Classes;
using Xunit;

namespace ChessBank.Tests
{
    public class DALXiangqiTests
    {
        [Fact]
        public void InsertStoresOneGame()
        {
            new DALXiangqi(TestBank.Create()).Insert("Red", "Black", "1. C2.5 h8+7", "W", "Cup", "2", "2010.01.02", "file:///x");

            // BoardType, RedFirst and IsRead are not passed to Insert, so the last three values
            // show what a new game row gets for them: "L", "T" and "F".
            Assert.Equal(new object[] { "Red", "Black", "1. C2.5 h8+7", "W", "Cup", "2", "2010.01.02", "file:///x", "L", "T", "F" },
                TestBank.Query("SELECT FirstPlayer, SecondPlayer, MoveList, Result, Event, Round, PlayDate, Source, BoardType, RedFirst, IsRead FROM tblXiangqi").Rows[0].ItemArray);
        }

        [Fact]
        public void MarkAsReadAndUnReadChangeOneRowOrAllOfOneTable()
        {
            var dal = new DALXiangqi(TestBank.Create());
            TestBank.Exec("INSERT INTO tblXiangqi(MoveList) VALUES('a'); INSERT INTO tblXiangqi(MoveList) VALUES('b'); " +
                "INSERT INTO tblXiangqiQuiz(MoveList) VALUES('c'); INSERT INTO tblXiangqiQuiz(MoveList) VALUES('d');");
            // Builds the read flags of tblXiangqi, then "|", then those of tblXiangqiQuiz, each in
            // ID order. For example, "FT|FF" means only game 2 is read.
            Func<string> flags = () => string.Concat(TestBank.Query("SELECT IsRead FROM tblXiangqi ORDER BY ID").Rows.Cast<System.Data.DataRow>().Select(r => r[0]))
                + "|" + string.Concat(TestBank.Query("SELECT IsRead FROM tblXiangqiQuiz ORDER BY ID").Rows.Cast<System.Data.DataRow>().Select(r => r[0]));

            // The first argument picks the table: true for tblXiangqi and false for
            // tblXiangqiQuiz, as the flag string after each call shows.
            dal.MarkAsRead(true, 2);
            Assert.Equal("FT|FF", flags());
            dal.MarkAllAsRead(false);
            Assert.Equal("FT|TT", flags());
            dal.MarkAsUnRead(false, 1);
            Assert.Equal("FT|FT", flags());
            dal.MarkAllAsUnRead(true);
            Assert.Equal("FF|FT", flags());
            // There is no game with ID 99, so nothing changes and no exception is raised.
            dal.MarkAsRead(true, 99);
            Assert.Equal("FF|FT", flags());
        }

        [Fact]
        public void AddCategoryLinksAGame()
        {
            new DALXiangqi(TestBank.Create()).AddCategory(7, 3);

            // Both IDs are read back as long values, hence 7L and 3L.
            Assert.Equal(new object[] { 7L, 3L }, TestBank.Query("SELECT XiangqiID, CategoryID FROM tblXiangqiCategory").Rows[0].ItemArray);
        }
    }

    public class DALCategoryTests
    {
        [Fact]
        public void QuizLinksAreAddedAndEachKindOfLinkAndCategoryIsDeletedAlone()
        {
            var dal = new DALCategory(TestBank.Create());
            TestBank.Exec("INSERT INTO tblCategory(CategoryName) VALUES('Openings'); INSERT INTO tblCategory(CategoryName) VALUES('Endgames'); " +
                "INSERT INTO tblXiangqiCategory VALUES(5, 1); INSERT INTO tblXiangqiCategory VALUES(5, 2);");
            dal.AddQuizCategory(4, 1);
            dal.AddQuizCategory(4, 2);

            // The steps leave quiz link 4-1 and game link 5-2. DeleteCategory(2) does not remove
            // link rows that point to category 2, as the "5-2" check shows, so each delete touches
            // only its own table.
            dal.DeleteQuizCategory(4, 2);
            dal.DeleteGameCategory(5, 1);
            dal.DeleteCategory(2);

            Assert.Equal("4-1", string.Join(",", TestBank.Query("SELECT QuizID || '-' || CategoryID FROM tblXiangqiQuizCategory").Rows.Cast<System.Data.DataRow>().Select(r => r[0])));
            Assert.Equal("5-2", string.Join(",", TestBank.Query("SELECT XiangqiID || '-' || CategoryID FROM tblXiangqiCategory").Rows.Cast<System.Data.DataRow>().Select(r => r[0])));
            Assert.Equal("Openings", string.Join(",", TestBank.Query("SELECT CategoryName FROM tblCategory").Rows.Cast<System.Data.DataRow>().Select(r => r[0])));
        }
    }

    public class DALXiangqiBookTests
    {
        /// <summary>
        /// Each topic is written as ID:Topic:ParentID:ParentPath, in ID order, and the topics are
        /// joined with commas.
        /// </summary>
        private static string Topics()
        {
            return string.Join(",", TestBank.Query("SELECT ID || ':' || Topic || ':' || ParentID || ':' || ParentPath FROM tblXiangqiBook ORDER BY ID").Rows.Cast<System.Data.DataRow>().Select(r => r[0]));
        }

        [Fact]
        public void UpdateTopicAddsRootsAndChildrenByPathAndRenamesOrMoves()
        {
            var dal = new DALXiangqiBook(TestBank.Create());
            // An ID of 0, or of -1 as for the grandchild, adds a new topic and returns its ID. The
            // path is the parent's path plus the parent ID and "/": "/" for a root, "/1/" under
            // topic 1 and "/1/2/" under topic 2.
            int iRoot = dal.UpdateTopic(0, "Openings", 0);
            int iChild = dal.UpdateTopic(0, "Central cannon", iRoot);
            int iGrandChild = dal.UpdateTopic(-1, "Screen horses", iChild);
            Assert.Equal(new[] { 1, 2, 3 }, new[] { iRoot, iChild, iGrandChild });
            Assert.Equal("1:Openings:0:/,2:Central cannon:1:/1/,3:Screen horses:2:/1/2/", Topics());

            // Passing the existing ID 3 updates that row instead of adding one. It is renamed and
            // moved under the root, so its ParentID becomes 1 and its path becomes "/1/".
            Assert.Equal(3, dal.UpdateTopic(3, "Screen horse defence", iRoot));
            Assert.Equal("1:Openings:0:/,2:Central cannon:1:/1/,3:Screen horse defence:1:/1/", Topics());
        }

        [Fact]
        public void UpdateTopicReadsTheNewIDFromItsOwnBank()
        {
            var dal = new DALXiangqiBook(TestBank.Create());
            // Two topics go into a bank made after dal's. An answer of 1 rather than 3 shows that
            // the new ID was read from dal's own bank.
            TestBank.Create();
            TestBank.Exec("INSERT INTO tblXiangqiBook(Topic) VALUES('Other'); INSERT INTO tblXiangqiBook(Topic) VALUES('Other too');");

            Assert.Equal(1, dal.UpdateTopic(0, "Openings", 0));
        }

        [Fact]
        public void GetXiangqiBookListsTheDescendantsOfARootAndItsName()
        {
            var dal = new DALXiangqiBook(TestBank.Create());
            // The IDs come out as "Other book" 1 with "Openings" 2 under it, then "Endgames" 3,
            // "Rook endings" 4 under 3 and "Pawn endings" 5 under 4.
            dal.UpdateTopic(0, "Openings", dal.UpdateTopic(0, "Other book", 0));
            int iRoot = dal.UpdateTopic(0, "Endgames", 0);
            dal.UpdateTopic(0, "Pawn endings", dal.UpdateTopic(0, "Rook endings", iRoot));
            string sName = "";

            // Only the descendants of topic 3 are listed, topics 4 and 5 at any depth. The root's
            // own name comes back through sName, and the other book's topics are left out.
            var ds = dal.GetXiangqiBook(iRoot, ref sName);

            Assert.Equal("Endgames", sName);
            Assert.Equal("Rook endings,Pawn endings", string.Join(",", ds.Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => r["Topic"])));
            Assert.Equal(2, dal.GetXiangqiBook(iRoot).Tables[0].Rows.Count);
        }

        [Fact]
        public void GamesAndQuizzesAreFiledUnderATopic()
        {
            var dal = new DALXiangqiBook(TestBank.Create());
            dal.AddGame(1, 10);
            dal.AddQuiz(1, 20);

            Assert.True(dal.IsGameAdded(1, 10));
            Assert.True(dal.IsQuizAdded(1, 20));
            // Game 20 is filed nowhere, since 20 was added as a quiz. Games and quizzes are
            // checked separately even under the same topic.
            Assert.False(dal.IsGameAdded(1, 20));
            Assert.False(dal.IsQuizAdded(2, 20));
        }

        [Fact]
        public void DeleteTopicRemovesItsDescendantsAtAnyDepthAndTheirDetails()
        {
            var dal = new DALXiangqiBook(TestBank.Create());
            int iRoot = dal.UpdateTopic(0, "Openings", 0);
            int iKeep = dal.UpdateTopic(0, "Flank openings", iRoot);
            int iGone = dal.UpdateTopic(0, "Central cannon", iRoot);
            int iGrandChild = dal.UpdateTopic(0, "Screen horses", iGone);
            int iDeepest = dal.UpdateTopic(0, "Line 1", iGrandChild);
            // Topics 2 to 5 each get game 100 + their ID, giving games 102, 103, 104 and 105.
            foreach (int i in new[] { iKeep, iGone, iGrandChild, iDeepest }) dal.AddGame(i, 100 + i);

            // Topic 3 has topic 4 under it and topic 5 under that. All three go, with games 103 to
            // 105, while sibling topic 2 and its game 102 stay.
            dal.DeleteTopic(iGone);

            Assert.Equal("1:Openings:0:/,2:Flank openings:1:/1/", Topics());
            Assert.Equal(new object[] { 2L, 102L }, TestBank.Query("SELECT TopicID, XiangqiID FROM tblXiangqiBookDetail").Rows.Cast<System.Data.DataRow>().SelectMany(r => new[] { r[0], r[1] }).ToArray());
            // A topic ID with no row deletes nothing.
            dal.DeleteTopic(42);
            Assert.Equal("1:Openings:0:/,2:Flank openings:1:/1/", Topics());
        }
    }

    public class LinkFinderTests
    {
        [Fact]
        public void EachAnchorGivesItsHrefAndItsLinkText()
        {
            // The type is looked up by name through reflection, and Find is called with a single
            // HTML string.
            var find = typeof(Program).Assembly.GetType("ChessBank.Classes.LinkFinder").GetMethod("Find");
            var links = (System.Collections.Generic.List<LinkItem>)find.Invoke(null, new object[] {
                "<p>Games: <a href=\"game.html?id=7\">Game seven</a>, <a class='x' href='quiz.html'>A\r\nquiz</a>.</p>" });

            // The href may use double or single quotes and may follow other attributes. The link
            // text is kept as written, line break included.
            Assert.Equal(new[] { "game.html?id=7|Game seven", "quiz.html|A\r\nquiz" }, links.Select(l => l.Href + "|" + l.Text));
        }
    }

    public class GenerateChessTests
    {
        [Fact]
        public void RedFirstFromTheOpeningGivesCoordinateMoves()
        {
            string sCode = "", sShort = "";
            string sHtml = new GenerateChess().GenerateXQBase("", "1. C2.5 h8+7 2. H2+3 r9.8", ref sCode, ref sShort);

            // Move numbers are dropped. Red's C2.5 becomes H2-E2 because red files count from the
            // right: file 2 is column H and file 5 is column E, on row 2 where the cannon stands.
            Assert.Equal("http://www.xqbase.com/pub/flashxq.swf?MoveList=H2-E2+H9-G7+H0-G2+I9-H9+&Position=", sShort);
            Assert.Contains(@"value=""MoveList=H2-E2+H9-G7+H0-G2+I9-H9+"">", sCode);
            // With no FEN, the embed code has no Position parameter at all, while the short link
            // still ends in an empty "&Position=".
            Assert.DoesNotContain("Position", sCode.Replace("flashxq.swf?", ""));
            Assert.StartsWith(@"<div id=""Xiangqi"" align=""center"">", sHtml);
            Assert.Contains(@"Flashes\flashxq.swf", sHtml);
        }

        [Fact]
        public void BlackFirstFromAFenMovesTheLowerCasePiecesFirst()
        {
            string sCode = "", sShort = "";
            // The false argument puts black first. Black files count from the left, so k4.5 takes
            // the king from column D to column E on row 9. Red's R5+7 then takes the rook from E1
            // up seven rows to E8.
            new GenerateChess().GenerateXQBase(false, "3k5/9/9/9/9/9/9/9/4R4/4K4", "k4.5 R5+7", ref sCode, ref sShort);

            Assert.Equal("http://www.xqbase.com/pub/flashxq.swf?MoveList=D9-E9+E1-E8+&Position=3k5/9/9/9/9/9/9/9/4R4/4K4", sShort);
            Assert.Contains("&Position=3k5/9/9/9/9/9/9/9/4R4/4K4", sCode);
        }

        [Fact]
        public void AMoveListWhoseLengthIsNotAMultipleOfFourThrows()
        {
            string sCode = "", sShort = "";
            // The second move "h8+" has only three characters, so the move text is not a multiple
            // of four and the conversion throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => new GenerateChess().GenerateXQBase("", "C2.5 h8+", ref sCode, ref sShort));
        }

        [Fact]
        public void GameAndQuizAreReadFromTheBankOrFallBackToTheOpening()
        {
            var gen = new GenerateChess(TestBank.Create());
            TestBank.Exec("INSERT INTO tblXiangqi(MoveList, RedFirst, Description) VALUES('1. C2.5 h8+7', 'T', 'A game'); " +
                "INSERT INTO tblXiangqiQuiz(Fen, MoveList, RedFirst, Description) VALUES('3k5/9/9/9/9/9/9/9/4R4/4K4', 'k4.5', 'F', 'A quiz');");
            string sDescription = "", sCode = "", sShort = "";

            gen.GenerateGameXQBase(1, ref sDescription, ref sCode, ref sShort);
            Assert.Equal("A game", sDescription);
            Assert.EndsWith("MoveList=H2-E2+H9-G7+&Position=", sShort);

            gen.GenerateQuizXQBase(1, ref sDescription, ref sCode, ref sShort);
            Assert.Equal("A quiz", sDescription);
            Assert.EndsWith("MoveList=D9-E9+&Position=3k5/9/9/9/9/9/9/9/4R4/4K4", sShort);

            sDescription = "";
            // There is no quiz with ID 2. The description stays empty, and the move list and
            // position are both empty, which leaves the applet at the opening.
            gen.GenerateQuizXQBase(2, ref sDescription, ref sCode, ref sShort);
            Assert.Equal("", sDescription);
            Assert.EndsWith("MoveList=&Position=", sShort);
        }
    }

    public class ChessUtilityTests
    {
        /// <summary>
        /// Ninety characters, one for each point, nine to a row from black's back rank down to
        /// red's, with '0' for an empty point.
        /// </summary>
        private const string Opening = "rheakaehr0000000000c00000c0p0p0p0p0p000000000000000000P0P0P0P0P0C00000C0000000000RHEAKAEHR";

        [Fact]
        public void GetMoveNamesAnOpeningLineAndPlaysIt()
        {
            string sFen = Opening, sNext = "";
            string sMoves = "";
            // Each coordinate is a from column and row, then a to column and row, with columns
            // counted from 0 at the left and rows from 0 at the bottom. For example, 7242 takes
            // red's cannon from column 7, row 2, to column 4, which red calls C2.5. sNext carries
            // the board after each move into the next call.
            foreach (string sCoordinate in new[] { "7242", "7967", "7062", "8979" })
            {
                sMoves += ChessUtility.GetMove(sCoordinate, sFen, ref sNext) + " ";
                sFen = sNext;
            }

            Assert.Equal("C2.5 H8+7 H2+3 R9.8 ", sMoves);
            Assert.Equal("rheakaer00000000000c0000hc0p0p0p0p0p000000000000000000P0P0P0P0P0C00C0H00000000000RHEAKAE0R", sFen);
        }

        [Fact]
        public void GetMoveMarksTwinPiecesOnOneFileFrontAndBack()
        {
            char[] board = new string('0', 90).ToCharArray();
            // Two red cannons stand on column 4, at rows 2 and 4 counted from the bottom.
            board[4 + 7 * 9] = 'C';
            board[4 + 5 * 9] = 'C';
            string sNext = "";

            // The cannon at row 4 is the front one (+): it moves sideways to column 3, which is
            // red file 6. The cannon at row 2 is the rear one (-) and advances one row.
            Assert.Equal("C+.6", ChessUtility.GetMove("4434", new string(board), ref sNext));
            Assert.Equal("C-+1", ChessUtility.GetMove("4243", new string(board), ref sNext));
        }

        [Fact]
        public void GetNextFenPlaysTheSameLineFromNotation()
        {
            string sFen = "rheakaehr/000000000/0c00000c0/p0p0p0p0p/000000000/000000000/P0P0P0P0P/0C00000C0/000000000/RHEAKAEHR";
            // The same four moves as in GetMoveNamesAnOpeningLineAndPlaysIt, written with z where
            // that notation has '.' and x where it has '+'. The lower-case letter marks a black
            // piece.
            foreach (string sMove in new[] { "C2z5", "h8x7", "H2x3", "r9z8" })
            {
                sFen = ChessUtility.GetNextFen(sMove, sFen);
            }

            Assert.Equal("rheakaer0/000000000/0c0000hc0/p0p0p0p0p/000000000/000000000/P0P0P0P0P/0C00C0H00/000000000/RHEAKAE0R", sFen);
        }

        [Fact]
        public void GetXiangqiBoardDrawsThePiecesOnTheEmptyBoard()
        {
            string sBoard = ChessUtility.GetXiangqiBoard("3k5/9/9/9/9/9/9/9/4R4/4K4");

            // Ten lines of nine characters, each followed by a newline, make 100 characters.
            // Pieces keep their FEN letters, and empty points become board characters that depend
            // on their position.
            Assert.Equal(100, sBoard.Length);
            Assert.Equal("788k8\\889\n", sBoard.Substring(0, 10));
            Assert.Equal("4555R5556\n122.K/223\n", sBoard.Substring(80));
        }

        [Fact]
        public void HexStringToColorReadsSixHexDigitsOnly()
        {
            // 80, 5F and FB in hex are 128, 95 and 251. With only five digits, the result is
            // Color.Empty rather than an exception.
            Assert.Equal(Color.FromArgb(128, 95, 251), ChessUtility.HexStringToColor("#805FFB"));
            Assert.Equal(Color.Empty, ChessUtility.HexStringToColor("#805FF"));
        }
    }
}
