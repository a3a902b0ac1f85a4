-- The HR database the lookup library reads over the SQL Server connection of DBString: the
-- tables of its GetAll... lists and select codes, the select codes themselves (dbo.tblSharedInfo,
-- keyed by FormName, which is the select code. ColWidth and ColName are comma separated, and a
-- width of 0 hides the column. The dialog appends its filter, " AND ...", to SQLString), their
-- captions (dbo.tblSharedInfoLanguage) and the rights that UserRight.FormRight shows. The rows
-- are the data of the example, examples/HrLookup. Comments here hold no semicolon or quote.

CREATE TABLE dbo.tblCountry (CountryID INT PRIMARY KEY, CountryCode NVARCHAR(10), CountryName NVARCHAR(100), Nationality NVARCHAR(100));
CREATE TABLE dbo.tblState (StateID INT PRIMARY KEY, StateName NVARCHAR(100));
CREATE TABLE dbo.tblCity (CityID INT PRIMARY KEY, CityName NVARCHAR(100), CountryID INT);
CREATE TABLE dbo.tblDistrict (DistrictID INT PRIMARY KEY, DistrictName NVARCHAR(100), CityID INT);
CREATE TABLE dbo.tblSkillType (SkillTypeID INT PRIMARY KEY, SkillTypeName NVARCHAR(100));
CREATE TABLE dbo.tblSkill (SkillID INT PRIMARY KEY, SkillName NVARCHAR(100), SkillTypeID INT);
CREATE TABLE dbo.tblSkillLevel (SkillLevelID INT PRIMARY KEY, SkillLevelName NVARCHAR(100), LevelOrder INT);
CREATE TABLE dbo.tblFamilyRelationshipType (RelationshipID INT PRIMARY KEY, RelationshipName NVARCHAR(100));
CREATE TABLE dbo.tblCareer (CareerID INT PRIMARY KEY, CareerName NVARCHAR(100));
CREATE TABLE dbo.tblSIAdjustType (SIAdjustTypeID INT PRIMARY KEY, SIAdjustTypeName NVARCHAR(100));
CREATE TABLE dbo.tblSchool (SchoolID INT PRIMARY KEY, SchoolName NVARCHAR(200), SuggestStatus NVARCHAR(1));
CREATE TABLE dbo.tblMajor (MajorID INT PRIMARY KEY, MajorName NVARCHAR(100));
CREATE TABLE dbo.tblDegree (DegreeID INT PRIMARY KEY, DegreeName NVARCHAR(100));
CREATE TABLE dbo.tblLeaveType (LeaveTypeID INT PRIMARY KEY, LeaveTypeName NVARCHAR(100));
CREATE TABLE dbo.tblTrainingCourse (CourseID INT PRIMARY KEY, CourseName NVARCHAR(200));
CREATE TABLE dbo.tblEthnic (EthnicID INT PRIMARY KEY, EthnicName NVARCHAR(100));
CREATE TABLE dbo.tblReligious (ReligiousID INT PRIMARY KEY, ReligiousName NVARCHAR(100));
CREATE TABLE dbo.tblEducationLevel (EducationLevelID INT PRIMARY KEY, EducationLevelName NVARCHAR(100));
CREATE TABLE dbo.tblMaritalStatus (MaritalStatusID INT PRIMARY KEY, MaritalStatusName NVARCHAR(100));
CREATE TABLE dbo.tblHospital (HospitalID INT PRIMARY KEY, HospitalName NVARCHAR(200));
CREATE TABLE dbo.tblSISickType (SISickTypeID INT PRIMARY KEY, SISickTypeName NVARCHAR(100), SIPercent DECIMAL(5, 2));
CREATE TABLE dbo.tblSIMaternityType (SIMaternityTypeID INT PRIMARY KEY, SIMaternityTypeName NVARCHAR(100), SIPercent DECIMAL(5, 2));
CREATE TABLE dbo.tblSharedInfo (FormName NVARCHAR(50) PRIMARY KEY, SQLString NVARCHAR(1000), ColWidth NVARCHAR(100), ColName NVARCHAR(200));
CREATE TABLE dbo.tblSharedInfoLanguage (SharedValue INT, FormName NVARCHAR(50), LanguageID INT, Heading NVARCHAR(100));
CREATE TABLE dbo.tblUserRight (ModuleName NVARCHAR(50), FormName NVARCHAR(50), UserName NVARCHAR(50), IsView BIT, IsAdd BIT, IsEdit BIT, IsDelete BIT);

-- City and district with the names above them, so that a filter on CountryID or CityID names
-- one column.
CREATE VIEW dbo.vwCityEx AS SELECT t1.CityID, t1.CityName, t2.CountryID, t2.CountryName
    FROM dbo.tblCity t1 INNER JOIN dbo.tblCountry t2 ON t1.CountryID = t2.CountryID;
CREATE VIEW dbo.vwDistrictEx AS SELECT t1.DistrictID, t1.DistrictName, t2.CityID, t2.CityName, t2.CountryID, t2.CountryName
    FROM dbo.tblDistrict t1 INNER JOIN dbo.vwCityEx t2 ON t1.CityID = t2.CityID;

INSERT INTO dbo.tblSharedInfo (FormName, SQLString, ColWidth, ColName) VALUES
('SelectCountry', 'SELECT CountryID, CountryName, CountryCode, Nationality FROM dbo.tblCountry WHERE 1 = 1', '0,160,60,120', 'ID,Country,Code,Nationality'),
('SelectCity', 'SELECT CityID, CityName FROM dbo.tblCity WHERE 1 = 1', '0,200', 'ID,City'),
('SelectCityEx', 'SELECT CityID, CityName, CountryID, CountryName FROM dbo.vwCityEx WHERE 1 = 1', '0,180,0,160', 'ID,City,CountryID,Country'),
('SelectDistrict', 'SELECT DistrictID, DistrictName FROM dbo.tblDistrict WHERE 1 = 1', '0,200', 'ID,District'),
('SelectDistrictEx', 'SELECT DistrictID, DistrictName, CityID, CityName, CountryID, CountryName FROM dbo.vwDistrictEx WHERE 1 = 1', '0,140,0,130,0,120', 'ID,District,CityID,City,CountryID,Country'),
('SelectState', 'SELECT StateID, StateName FROM dbo.tblState WHERE 1 = 1', '0,200', 'ID,State'),
('SelectSkillType', 'SELECT SkillTypeID, SkillTypeName FROM dbo.tblSkillType WHERE 1 = 1', '0,200', 'ID,Skill type'),
('SelectSkill', 'SELECT SkillID, SkillName FROM dbo.tblSkill WHERE 1 = 1', '0,200', 'ID,Skill'),
('SelectSkillLevel', 'SELECT SkillLevelID, SkillLevelName FROM dbo.tblSkillLevel WHERE 1 = 1', '0,200', 'ID,Skill level'),
('SelectCareer', 'SELECT CareerID, CareerName FROM dbo.tblCareer WHERE 1 = 1', '0,200', 'ID,Career'),
('SelectRelationship', 'SELECT RelationshipID, RelationshipName FROM dbo.tblFamilyRelationshipType WHERE 1 = 1', '0,200', 'ID,Relationship'),
('SelectSchool', 'SELECT SchoolID, SchoolName FROM dbo.tblSchool WHERE 1 = 1', '0,300', 'ID,School'),
('SelectMajor', 'SELECT MajorID, MajorName FROM dbo.tblMajor WHERE 1 = 1', '0,200', 'ID,Major'),
('SelectDegree', 'SELECT DegreeID, DegreeName FROM dbo.tblDegree WHERE 1 = 1', '0,200', 'ID,Degree'),
('SelectSISickType', 'SELECT SISickTypeID, SISickTypeName, SIPercent FROM dbo.tblSISickType WHERE 1 = 1', '0,200,80', 'ID,Sick leave type,Percent'),
('SelectSIMaternityType', 'SELECT SIMaternityTypeID, SIMaternityTypeName, SIPercent FROM dbo.tblSIMaternityType WHERE 1 = 1', '0,200,80', 'ID,Maternity leave type,Percent'),
('FormRight', 'SELECT UserName, IsView, IsAdd, IsEdit, IsDelete FROM dbo.tblUserRight WHERE 1 = 1', '120,50,50,50,50', 'User,View,Add,Edit,Delete');

INSERT INTO dbo.tblSharedInfoLanguage (SharedValue, FormName, LanguageID, Heading) VALUES
(1, 'SelectCountry', 1, 'Country'), (2, 'SelectCity', 1, 'City'), (3, 'SelectDistrict', 1, 'District'),
(4, 'SelectState', 1, 'State'), (5, 'SelectSkillType', 1, 'Skill type'), (6, 'SelectSkill', 1, 'Skill'),
(7, 'SelectSkillLevel', 1, 'Skill level'), (8, 'SelectCareer', 1, 'Career'), (9, 'SelectRelationship', 1, 'Relationship'),
(10, 'SelectSchool', 1, 'School'), (11, 'SelectMajor', 1, 'Major'), (12, 'SelectDegree', 1, 'Degree'),
(13, 'SelectSISickType', 1, 'Sick leave type'), (14, 'SelectSIMaternityType', 1, 'Maternity leave type');

INSERT INTO dbo.tblUserRight (ModuleName, FormName, UserName, IsView, IsAdd, IsEdit, IsDelete) VALUES
('HrLookup', 'frmHrLookup', 'admin', 1, 1, 1, 1),
('HrLookup', 'frmHrLookup', 'clerk', 1, 0, 0, 0),
('HrLookup', 'frmEmployee', 'clerk', 1, 1, 1, 0);

INSERT INTO dbo.tblCountry (CountryID, CountryCode, CountryName, Nationality) VALUES
(1, 'VN', 'Vietnam', 'Vietnamese'), (2, 'US', 'United States', 'American'), (3, 'FR', 'France', 'French'), (4, 'JP', 'Japan', 'Japanese');
INSERT INTO dbo.tblState (StateID, StateName) VALUES (1, 'California'), (2, 'Massachusetts'), (3, 'New York');
INSERT INTO dbo.tblCity (CityID, CityName, CountryID) VALUES
(1, 'Hanoi', 1), (2, 'Ho Chi Minh City', 1), (3, 'Da Nang', 1), (4, 'New York', 2), (5, 'Boston', 2),
(6, 'Paris', 3), (7, 'Lyon', 3), (8, 'Tokyo', 4), (9, 'Osaka', 4);
INSERT INTO dbo.tblDistrict (DistrictID, DistrictName, CityID) VALUES
(1, 'Hoan Kiem', 1), (2, 'Ba Dinh', 1), (3, 'District 1', 2), (4, 'Hai Chau', 3), (5, 'Manhattan', 4),
(6, 'Brooklyn', 4), (7, 'Back Bay', 5), (8, 'Le Marais', 6), (9, 'Shibuya', 8), (10, 'Namba', 9), (11, 'Vieux Lyon', 7);
INSERT INTO dbo.tblSkillType (SkillTypeID, SkillTypeName) VALUES (1, 'Language'), (2, 'Computing');
INSERT INTO dbo.tblSkill (SkillID, SkillName, SkillTypeID) VALUES (1, 'English', 1), (2, 'French', 1), (3, 'C#', 2), (4, 'SQL', 2);
INSERT INTO dbo.tblSkillLevel (SkillLevelID, SkillLevelName, LevelOrder) VALUES (1, 'Expert', 3), (2, 'Beginner', 1), (3, 'Intermediate', 2);
INSERT INTO dbo.tblFamilyRelationshipType (RelationshipID, RelationshipName) VALUES (1, 'Father'), (2, 'Mother'), (3, 'Spouse'), (4, 'Child');
INSERT INTO dbo.tblCareer (CareerID, CareerName) VALUES (1, 'Accountant'), (2, 'Engineer'), (3, 'Teacher');
INSERT INTO dbo.tblSIAdjustType (SIAdjustTypeID, SIAdjustTypeName) VALUES (1, 'Increase'), (2, 'Decrease');
INSERT INTO dbo.tblSchool (SchoolID, SchoolName, SuggestStatus) VALUES (1, 'Hanoi University', 'A'), (2, 'Paris Polytechnic', NULL), (3, 'Suggested College', 'S');
INSERT INTO dbo.tblMajor (MajorID, MajorName) VALUES (1, 'Economics'), (2, 'Computer Science'), (3, 'Law');
INSERT INTO dbo.tblDegree (DegreeID, DegreeName) VALUES (1, 'Bachelor'), (2, 'Master'), (3, 'Doctor');
INSERT INTO dbo.tblLeaveType (LeaveTypeID, LeaveTypeName) VALUES (1, 'Annual leave'), (2, 'Sick leave');
INSERT INTO dbo.tblTrainingCourse (CourseID, CourseName) VALUES (1, 'Safety at work'), (2, 'Team leading');
INSERT INTO dbo.tblEthnic (EthnicID, EthnicName) VALUES (1, 'Kinh'), (2, 'Tay');
INSERT INTO dbo.tblReligious (ReligiousID, ReligiousName) VALUES (1, 'None'), (2, 'Buddhism'), (3, 'Christianity');
INSERT INTO dbo.tblEducationLevel (EducationLevelID, EducationLevelName) VALUES (1, 'High school'), (2, 'University');
INSERT INTO dbo.tblMaritalStatus (MaritalStatusID, MaritalStatusName) VALUES (1, 'Single'), (2, 'Married');
INSERT INTO dbo.tblHospital (HospitalID, HospitalName) VALUES (1, 'Bach Mai Hospital'), (2, 'Cho Ray Hospital');
INSERT INTO dbo.tblSISickType (SISickTypeID, SISickTypeName, SIPercent) VALUES (1, 'Short illness', 75), (2, 'Long illness', 65);
INSERT INTO dbo.tblSIMaternityType (SIMaternityTypeID, SIMaternityTypeName, SIPercent) VALUES (1, 'Childbirth', 100), (2, 'Prenatal check', 100);
