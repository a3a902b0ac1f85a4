-- The game bank, ChessBank.mdb beside ChessBank.exe: a SQLite file under the OleDb replacement.
-- Flags hold 'T' or 'F'; results 'W', 'L' or 'D'.
CREATE TABLE tblXiangqi (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    FirstPlayer TEXT,
    SecondPlayer TEXT,
    MoveList TEXT,
    BoardType TEXT,
    RedFirst TEXT,
    StartPos INTEGER,
    Result TEXT,
    Event TEXT,
    Round TEXT,
    PlayDate TEXT,
    Source TEXT,
    IsRead TEXT DEFAULT 'F',
    Description TEXT
);

CREATE TABLE tblXiangqiQuiz (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    QuizName TEXT,
    Fen TEXT,
    MoveList TEXT,
    BoardType TEXT,
    RedFirst TEXT,
    StartPos INTEGER,
    Result TEXT,
    IsRead TEXT DEFAULT 'F',
    Description TEXT
);

CREATE TABLE tblCategory (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    CategoryName TEXT
);

CREATE TABLE tblXiangqiCategory (
    XiangqiID INTEGER,
    CategoryID INTEGER
);

CREATE TABLE tblXiangqiQuizCategory (
    QuizID INTEGER,
    CategoryID INTEGER
);

-- Topics form a tree: ParentPath lists the ancestor IDs between slashes ("/", "/5/", "/5/12/").
CREATE TABLE tblXiangqiBook (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Topic TEXT,
    ParentID INTEGER,
    ParentPath TEXT
);

-- One row a game or a quiz filed under a topic.
CREATE TABLE tblXiangqiBookDetail (
    TopicID INTEGER,
    XiangqiID INTEGER,
    QuizID INTEGER
);
