-- The captions file, Language.dat beside the exe: a SQLite file under the OleDb replacement.
-- One row a caption: the form, the control's Name, the text to show and the control's type.
CREATE TABLE tblLanguage (
    FormName TEXT,
    ControlName TEXT,
    ControlText TEXT,
    ControlType TEXT
);
