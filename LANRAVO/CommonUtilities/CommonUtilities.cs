/*
 * Gives Windows Forms screens shared helpers for picking reference records, loading lookup tables,
 * handling form shortcut keys and completing codes as the user types. Picker methods open a modal
 * frmSelect set up with a select code and, for some, an SQL filter, then copy the chosen row's
 * values from its ArrayList into text boxes: an ID into Tag and a display text into Text.
 * Cascading pickers read parent boxes' Tags to build " AND ...ID = n" filters and write the parent
 * values from the chosen row back. Parent pickers clear child boxes to empty text and Tag "0" when
 * the choice changes. The lookup methods run a query, some with an ID appended, through
 * DBUtilities.DBUtilities.GetSQLDataSet and return the result; the class keeps no fields, so all
 * state lives in the controls passed in.
 */
using System;
using System.Windows.Forms;
using LANRAVO.Security;
using Language = CYRINO.Language;
using DBUtilities = CYRINO.DBUtilities;
using System.Security.Cryptography;
using System.Data;
using GlobalUtilities = CYRINO.GlobalUtilities;
using CYRINO.FormUtilities.CommonForms;
using System.Collections;
using System.DirectoryServices;

namespace LANRAVO.CommonUtilities
{
    /// <summary>
    /// Has no fields, so a fresh instance and a shared one behave alike; every method works only
    /// through its arguments, the static helpers it calls and the dialogs it creates.
    /// </summary>
    public class CommonUtilities
	{
        /// <summary>
        /// Select one Company
        /// </summary>
        public void SelectCompany(TextBox txtCompany)
        {
          
            // The one-box pickers below differ only in the select code they pass. SelectOneData
            // puts element 0 of the chosen row in the box's Tag and element 1 in its Text, and
            // leaves the box unchanged when the dialog is cancelled.
            SelectOneData(txtCompany, "SelectCompany");

        }
        /// <summary>
        /// Select one Company and set other data
        /// </summary>
        public void SelectCompany(TextBox txtCompany,TextBox txtDivision)
        {
            // The old Text and Tag are saved before the dialog so the choice can be compared
            // afterwards; Tag must already be set, because ToString on a null Tag throws
            // NullReferenceException.
            string oldCompany = txtCompany.Text.Trim();
            string oldCompanyTag = txtCompany.Tag.ToString();

            SelectOneData(txtCompany, "SelectCompany");

            // Division is cleared only when both the Tag and the text change. Example: old Tag "3"
            // with text "ABC" and new Tag "5" with text "XYZ" clears it, but new Tag "5" with the
            // same text "ABC" keeps it. A cancelled dialog changes neither value, so nothing is
            // cleared.
            if (!txtCompany.Tag.ToString().Equals(oldCompanyTag) && !txtCompany.Text.Equals(oldCompany))
            {
                txtDivision.Text = "";
                // Tag becomes "0" rather than empty text; the cascading pickers treat a Tag that
                // parses to 0 as no parent and add no filter for it.
                txtDivision.Tag = "0";
            }

        }
        /// <summary>
        /// Select one Branch
        /// </summary>
        public void SelectBranch(TextBox txtBranch)
        {

            SelectOneData(txtBranch, "SelectBranch");

        }
        /// <summary>
        /// Select one Branch
        /// </summary>
        public void SelectBranch(TextBox txtBranch,string strFilter)
        {

            // The filter text goes to frmSelect.Filter unchanged. The filters this class builds
            // itself are SQL fragments beginning with AND, such as " AND CountryID = 12".
            SelectOneData(txtBranch, "SelectBranch", strFilter);

        }
        /// <summary>
        /// Select one Division
        /// </summary>
        public void SelectDivision(TextBox txtDivision)
        {

            SelectOneData(txtDivision, "SelectDivision");

        }
        /// <summary>
        /// Select one Division
        /// </summary>
        public void SelectDivision(TextBox txtDivision, string strFilter)
        {

            SelectOneData(txtDivision, "SelectDivision", strFilter);

        }
        /// <summary>
        /// Select one Department
        /// </summary>
        public void SelectDepartment(TextBox txtDepartment)
        {
            SelectOneData(txtDepartment, "SelectDepartment");
        }
       
        /// <summary>
        /// Select one DeptUnit
        /// </summary>
        public void SelectDeptUnit(TextBox txtDeptUnit)
        {
            SelectOneData(txtDeptUnit, "SelectDeptUnit");
        }
        /// <summary>
        /// Select one Team
        /// </summary>
        public void SelectTeam(TextBox txtTeam)
        {
            SelectOneData(txtTeam, "SelectTeam");
        }
        /// <summary>
        /// Select one EmpType
        /// </summary>
        public void SelectEmpType(TextBox txtEmpType)
        {
            SelectOneData(txtEmpType, "SelectEmpType");
        }
        /// <summary>
        /// Select one skilltype
        /// </summary>
        public void SelectSkillType(TextBox txtSkillType)
        {
            SelectOneData(txtSkillType, "SelectSkillType");
        }
         /// <summary>
        /// Select one Skill
        /// </summary>
        public void SelectSkill(TextBox txtSkill)
        {
            SelectOneData(txtSkill, "SelectSkill");
        }
        /// <summary>
        /// Select one SkillLevel
        /// </summary>
        public void SelectSkillLevel(TextBox txtSkillLevel)
        {
            SelectOneData(txtSkillLevel, "SelectSkillLevel");
        }
         /// <summary>
        /// Select one Career
        /// </summary>
        public void SelectCareer(TextBox txtCareer)
        {
            SelectOneData(txtCareer, "SelectCareer");
        }
         /// <summary>
        /// Select one Bank And AgreementNo
        /// </summary>
        public void SelectBank(TextBox txtBank)
        {
            SelectOneData(txtBank, "SelectBank");
        }       
       
        /// <summary>
        /// Select one Country
        /// </summary>
        public void SelectCountry(TextBox txtCountry)
        {
            SelectOneData(txtCountry, "SelectCountry");
        }
        /// <summary>
        /// Select one City
        /// </summary>
        public void SelectCity(TextBox txtCity)
        {
            SelectOneData(txtCity, "SelectCity");
        }
         /// <summary>
        /// Select one City
        /// </summary>
        public void SelectCity(TextBox txtCity,string strFilter)
        {
            SelectOneData(txtCity, "SelectCity",strFilter);
        }
        /// <summary>
        /// Select one District
        /// </summary>
        public void SelectDistrict(TextBox txtDistrict)
        {
            SelectOneData(txtDistrict, "SelectDistrict");
        }
        /// <summary>
        /// Select one District
        /// </summary>
        public void SelectDistrict(TextBox txtDistrict, string strFilter)
        {
            SelectOneData(txtDistrict, "SelectDistrict", strFilter);
        }
        
        /// <summary>
        /// Select one State
        /// </summary>
        public void SelectState(TextBox txtState)
        {
            SelectOneData(txtState, "SelectState");
        }
         /// <summary>
        /// Select one SalaryType
        /// </summary>
        public void SelectSalaryType(TextBox txtSalaryType)
        {
            SelectOneData(txtSalaryType, "SelectSalaryType");
        }
         /// <summary>
        /// Select one SalaryDegree
        /// </summary>
        public void SelectSalaryDegree(TextBox txtSalaryDegree)
        {
            SelectOneData(txtSalaryDegree, "SelectSalaryDegree");
        }
        /// <summary>
        /// Select one JobTitle
        /// </summary>
        public void SelectJobTitle(TextBox txtJobTitle)
        {
            SelectOneData(txtJobTitle, "SelectJobTitle");
        }
        /// <summary>
        /// Select one Employee
        /// </summary>
        public void SelectEmployee(TextBox txtEmployeeCode, TextBox txtEmployeeName)
        {
            // Two-box pickers give the first box its Tag from element 0 and its Text from element
            // 1, and the second box only its Text, from element 2; the second box's Tag is not
            // touched.
            SelectTwoData(txtEmployeeCode, txtEmployeeName, "SelectEmployee");
        }
        /// <summary>
        /// Select Training Coure Type
        /// </summary>
        public void SelectTrainingCoureType(TextBox txtCourseTypeCode, TextBox txtCourseTypeName)
        {
            SelectTwoData(txtCourseTypeCode, txtCourseTypeName, "SelectTrainingCourseType");
        }
        /// <summary>
        /// Select one Employee for working
        /// </summary>
        public void SelectWorkingEmployee(TextBox txtEmployeeCode, TextBox txtEmployeeName)
        {
            SelectTwoData(txtEmployeeCode, txtEmployeeName, "SelectEmployeeForWorking");
        }
        /// <summary>
        /// Select one Employee for working
        /// </summary>
        public void SelectWorkingEmployee1(TextBox txtEmployeeCode, TextBox txtEmployeeName, DateTimePicker dtpFrom, DateTimePicker dtpTo)
        {
            // Elements 3 and 4 of the chosen row also drive the From and To pickers;
            // SelectFourData unchecks a picker whose value is empty.
            SelectFourData(txtEmployeeCode, txtEmployeeName, dtpFrom, dtpTo, "SelectEmployeeForWorkingDate");
        }
        public void SelectWorkingEmployeeName(TextBox txtEmployeeName)
        {
            // Fills one box only, so the name box gets element 0 as its Tag and element 1 as its
            // Text, unlike SelectWorkingEmployee, which uses two boxes.
            SelectOneData(txtEmployeeName, "SelectEmployeeNameForWorking");
        }
        
        /// <summary>
        /// Select one Relationship
        /// </summary>
        public void SelectRelationshipType(TextBox txtRelationship)
        {
            SelectOneData(txtRelationship, "SelectRelationship");
        }
         /// <summary>
        /// Select one School
        /// </summary>
        public void SelectSchool(TextBox txtSchool)
        {
            SelectOneData(txtSchool, "SelectSchool");
        }
        /// <summary>
        /// Select one School and Address
        /// </summary>
        public void SelectSchoolAndAddress(TextBox txtSchool,TextBox txtSchoolAddress)
        {
            SelectTwoData(txtSchool, txtSchoolAddress, "SelectSchoolAndAddress");
        }
        /// <summary>
        /// Select one Major
        /// </summary>
        public void SelectMajor(TextBox txtMajor)
        {
            SelectOneData(txtMajor, "SelectMajor");
        }
         /// <summary>
        /// Select one Degree
        /// </summary>
        public void SelectDegree(TextBox txtDegree)
        {
            SelectOneData(txtDegree, "SelectDegree");
        }
       
        /// <summary>
        /// Select one CommentType
        /// </summary>
        public void SelectCommentType(TextBox txtCommentType)
        {
            SelectOneData(txtCommentType, "SelectCommendType");
        }
        /// <summary>
        /// Select one DisciplineType
        /// </summary>
        public void SelectDisciplineType(TextBox txtDisciplineType)
        {
            SelectOneData(txtDisciplineType, "SelectDisciplineType");
        }
        /// <summary>
        /// Select one Tool
        /// </summary>
        public void SelectTool(TextBox txtTool)
        {
            SelectOneData(txtTool, "SelectTool");
        }
        /// <summary>
        /// Select one HRFile
        /// </summary>
        public void SelectHRFile(TextBox txtHRFile)
        {
            SelectOneData(txtHRFile, "SelectHRFile");
        }

        /// <summary>
        /// Select one SIMaternityType
        /// </summary>
        public void SelectSIMaternityType(TextBox txtSIMaternityTypeName, TextBox txtSIPercent)
        {
            SelectTwoData(txtSIMaternityTypeName, txtSIPercent, "SelectSIMaternityType");
        }
        /// <summary>
        /// Select one SISickType
        /// </summary>
        public void SelectSISickType(TextBox txtSISickTypeName, TextBox txtSIPercent)
        {
            SelectTwoData(txtSISickTypeName, txtSIPercent, "SelectSISickType");
        }

        /// <summary>
        /// Select one Applicant
        /// </summary>
        public void SelectApplicant(TextBox txtApplicantCode, TextBox txtApplicantName)
        {
            SelectTwoData(txtApplicantCode, txtApplicantName, "SelectApplicant");
        }
       
        public void SelectMission()
        {
            SelectOneData("SelectMission");
        }
       
        /// <summary>
        /// Call this function to load data item to any Textbox
        /// </summary>
        /// <param name="txtTextField"></param>
        public void SelectOneData(TextBox txtTextField, string strSelectCode)
        {
            // The form is configured, its grid is loaded, and only then is it shown modally; every
            // frmSelect helper in this class keeps this order and sets SearchColumn to 1.
            frmSelect frm = new frmSelect();
            frm.SelectCode = strSelectCode;
            frm.SearchColumn = 1;
            frm.LoadDataToGrid();

            // Only OK together with a non-null ArrValue changes the box; Cancel or closing the
            // dialog leaves Tag and Text as they were.
            if (frm.ShowDialog() == DialogResult.OK)//DialogResult.OK
            {
                if (frm.ArrValue != null)
                {
                    // Each element is turned into a string with ToString; a DBNull element gives
                    // an empty string, while a null element would throw NullReferenceException.
                    txtTextField.Tag = frm.ArrValue[0].ToString();
                    txtTextField.Text = frm.ArrValue[1].ToString();
                }
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // once its values have been read.
            frm.Dispose();
            frm = null;

        }
        /// <summary>
        /// Call this function to load data item to any Textbox with Filter
        /// </summary>
        /// <param name="txtTextField"></param>
        public void SelectOneData(TextBox txtTextField, string strSelectCode, string strFilter)
        {
            frmSelect frm = new frmSelect();
            frm.SelectCode = strSelectCode;
            // Same as the overload above, except that Filter is set before the grid loads, which
            // narrows the rows offered.
            frm.Filter = strFilter;
            frm.SearchColumn = 1;
            frm.LoadDataToGrid();

            if (frm.ShowDialog() == DialogResult.OK)//DialogResult.OK
            {
                if (frm.ArrValue != null)
                {
                    txtTextField.Tag = frm.ArrValue[0].ToString();
                    txtTextField.Text = frm.ArrValue[1].ToString();
                }
            }
            frm.Dispose();
            frm = null;

        }
        /// <summary>
        /// Select two item at one time
        /// </summary>
        public void SelectTwoData(TextBox txtCodeTextField, TextBox txtNameTextField, string strSelectCode)
        {
            // Same set-up as SelectOneData; only the copying step differs.
            frmSelect frm = new frmSelect();
            frm.SelectCode = strSelectCode;
            frm.SearchColumn = 1;
            frm.LoadDataToGrid();

            if (frm.ShowDialog() == DialogResult.OK)//DialogResult.OK
            {
                if (frm.ArrValue != null)
                {
                    txtCodeTextField.Tag = frm.ArrValue[0].ToString();
                    txtCodeTextField.Text = frm.ArrValue[1].ToString();
                    // Element 2 fills only the name box's Text, so the chosen row must carry at
                    // least three values.
                    txtNameTextField.Text = frm.ArrValue[2].ToString();
                }
            }
            frm.Dispose();
            frm = null;
        }
        /// <summary>
        /// Select four item at one time
        /// </summary>
        public void SelectFourData(TextBox txtCodeTextField, TextBox txtNameTextField, DateTimePicker dtpFrom, DateTimePicker dtpTo, string strSelectCode)
        {
            frmSelect frm = new frmSelect();
            frm.SelectCode = strSelectCode;
            frm.SearchColumn = 1;
            frm.LoadDataToGrid();

            if (frm.ShowDialog() == DialogResult.OK)//DialogResult.OK
            {
                if (frm.ArrValue != null)
                {
                    txtCodeTextField.Tag = frm.ArrValue[0].ToString();
                    txtCodeTextField.Text = frm.ArrValue[1].ToString();
                    txtNameTextField.Text = frm.ArrValue[2].ToString();
                    // An empty string in element 3 unchecks the From picker without parsing. Any
                    // other text goes through Convert.ToDateTime, which reads it with the current
                    // culture and throws FormatException if it is not a date.
                    if (!"".Equals(frm.ArrValue[3].ToString()) && frm.ArrValue[3].ToString() != null)
                    {
                        dtpFrom.Value = Convert.ToDateTime(frm.ArrValue[3]);
                        dtpFrom.Checked = true;
                    }
                    else { dtpFrom.Checked = false; }
                    // Element 4 is handled the same way for the To picker, independently of
                    // element 3, so one date can be set while the other stays unchecked.
                    if (!"".Equals(frm.ArrValue[4].ToString()) && frm.ArrValue[4].ToString() != null)
                    {
                        dtpTo.Value = Convert.ToDateTime(frm.ArrValue[4]);
                        dtpTo.Checked = true;
                    }
                    else { dtpTo.Checked = false; }
                }
            }
            frm.Dispose();
            frm = null;
        }
        /// <summary>
        /// Get Shared Information
        /// </summary>
        public DataSet GetSharedInfo(int iLanguageID)
        {
            DataSet dst = null;  
            string sSQLString = "";
            // Joins each language row of tblSharedInfoLanguage to tblSharedInfo by FormName.
            // Because this is a LEFT JOIN, language rows with no matching form still come back,
            // with SQLString, ColWidth and ColName as NULL. iLanguageID is written into the SQL as
            // integer text; for example, 2 gives "WHERE t1.LanguageID = 2".
            sSQLString = "SELECT t1.SharedValue, t1.FormName, t2.SQLString, t2.ColWidth, t1.Heading ,t2.ColName FROM dbo.tblSharedInfoLanguage t1 " +
                         " LEFT JOIN dbo.tblSharedInfo t2 ON t1.FormName = t2.FormName " +
                         " WHERE t1.LanguageID = " + iLanguageID.ToString() + " ORDER BY t1.SharedValue";
            // Returns the whole DataSet, unlike the GetAll lookups, which return only its first
            // table.
            dst = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString);
            return dst;
        }

        public DataTable GetAllCountry()
        {
            DataTable tbl = null;
            string sSQLString = "";
            // Leaves out rows whose name is NULL, empty or only spaces, because RTRIM(LTRIM(...))
            // turns '   ' into '' before the comparison, and sorts by the name column. The GetAll
            // lookups below follow this pattern unless noted otherwise.
            sSQLString = "SELECT CountryId ,CountryName " +
                        " FROM dbo.tblCountry " +
                        " WHERE NOT CountryName IS NULL AND RTRIM(LTRIM(CountryName)) <>'' " +
                        " ORDER BY CountryName";
            // Tables[0] is the first table of the returned DataSet, holding two columns:
            // CountryId, then CountryName.
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }


        public DataTable GetAllState()
        {
            DataTable tbl = null;
            string sSQLString = "";
            sSQLString = "SELECT StateId ,StateName " +
                        " FROM dbo.tblState " +
                        " WHERE NOT StateName IS NULL AND RTRIM(LTRIM(StateName)) <>'' " +
                        " ORDER BY StateName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }


        public DataTable GetAllCity()
        {
            DataTable tbl = null;
            string sSQLString = "";
            sSQLString = "SELECT CityId ,CityName " +
                        " FROM dbo.tblCity " +
                        " WHERE NOT CityName IS NULL AND RTRIM(LTRIM(CityName)) <>'' " +
                        " ORDER BY CityName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }

        /// <summary>
        /// Get All City by countryid
        /// </summary>
        public DataTable GetAllCity(int countryId)
        {
            DataTable tbl = null;
            string sSQLString = "";
            // countryId is appended as integer text, so passing 0 matches only cities stored with
            // CountryID 0, not every city; GetAllCity() without arguments gives the full list.
            sSQLString = "SELECT CityId ,CityName " +
                        " FROM dbo.tblCity " +
                        " WHERE NOT CityName IS NULL AND RTRIM(LTRIM(CityName)) <>'' AND CountryID = " + countryId +
                        " ORDER BY CityName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }


        public DataTable GetAllDistrict()
        {
            DataTable tbl = null;
            string sSQLString = "";
            sSQLString = "SELECT DistrictId ,DistrictName " +
                        " FROM dbo.tblDistrict " +
                        " WHERE NOT DistrictName IS NULL AND RTRIM(LTRIM(DistrictName)) <>'' " +
                        " ORDER BY DistrictName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }

        /// <summary>
        /// Get All District By cityid
        /// </summary>
        public DataTable GetAllDistrict(int cityID)
        {
            DataTable tbl = null;
            string sSQLString = "";
            // Same rule as GetAllCity(int): cityID narrows the list to one city's districts, and 0
            // matches only districts stored with CityID 0.
            sSQLString = "SELECT DistrictId ,DistrictName " +
                        " FROM dbo.tblDistrict " +
                        " WHERE NOT DistrictName IS NULL AND RTRIM(LTRIM(DistrictName)) <>'' AND CityID = " + cityID +
                        " ORDER BY DistrictName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }

        /// <summary>
        /// Get All SkillType
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllSkillType()
        {
            DataTable tbl = null;
            string sSQLString = "";
            sSQLString = "SELECT SkillTypeID, SkillTypeName " +
                        " FROM dbo.tblSkillType  " +
                        " WHERE NOT SkillTypeName IS NULL AND RTRIM(LTRIM(SkillTypeName)) <>'' " +
                        " ORDER BY SkillTypeName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }
        public DataTable GetSkillNameByType(int skillTypeID)
        {
            DataTable tbl = null;
            string sSQLString = "";
            // Because of the INNER JOIN, a skill whose SkillTypeID has no tblSkillType row is
            // never returned. The type is matched on t2.SkillTypeID, appended as integer text.
            sSQLString = "SELECT SkillID, SkillName " +
                        " FROM dbo.tblSkill t1 INNER JOIN dbo.tblSkillType t2 ON t1.SkillTypeID = t2.SkillTypeID" +
                        " WHERE NOT SkillName IS NULL AND RTRIM(LTRIM(SkillName)) <>'' AND t2.SkillTypeID = "+skillTypeID+
                        " ORDER BY SkillName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }
          /// <summary>
        /// Get All Skill
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllSkill()
        {
            DataTable tbl = null;
            string sSQLString = "";
            sSQLString = "SELECT SkillID, SkillName " +
                        " FROM dbo.tblSkill  " +
                        " WHERE NOT SkillName IS NULL AND RTRIM(LTRIM(SkillName)) <>'' " +
                        " ORDER BY SkillName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }
        /// <summary>
        /// Get All Skill Level
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllSkillLevel()
        {
            DataTable tbl = null;
            string sSQLString = "";
            // Sorted by LevelOrder instead of by name, so the levels come back in LevelOrder
            // sequence rather than alphabetically.
            sSQLString = "SELECT SkillLevelID, SkillLevelName " +
                        " FROM dbo.tblSkillLevel  " +
                        " WHERE NOT SkillLevelName IS NULL AND RTRIM(LTRIM(SkillLevelName)) <>'' " +
                        " ORDER BY LevelOrder";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }
        /// <summary>
        /// Get All Family Relationship Type
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllFamilyRelationshipType()
        {
            DataTable tbl = null;
            string sSQLString = "";
            sSQLString = "SELECT RelationshipID, RelationshipName " +
                        " FROM dbo.tblFamilyRelationshipType  " +
                        " WHERE NOT RelationshipName IS NULL AND RTRIM(LTRIM(RelationshipName)) <>'' " +
                        " ORDER BY RelationshipName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }
        /// <summary>
        /// Get All Career
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllCareer()
        {
            DataTable tbl = null;
            string sSQLString = "";
            sSQLString = "SELECT CareerID, CareerName " +
                        " FROM dbo.tblCareer  " +
                        " WHERE NOT CareerName IS NULL AND RTRIM(LTRIM(CareerName)) <>'' " +
                        " ORDER BY CareerName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }
         /// <summary>
        /// Get All SIAdjustType
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllSIAdjustType()
        {
            DataTable tbl = null;
            string sSQLString = "";
            sSQLString = "SELECT SIAdjustTypeID, SIAdjustTypeName " +
                        " FROM dbo.tblSIAdjustType  " +
                        " WHERE NOT SIAdjustTypeName IS NULL AND RTRIM(LTRIM(SIAdjustTypeName)) <>'' " +
                        " ORDER BY SIAdjustTypeName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }
         /// <summary>
        /// Get All School
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllSchool()
        {
            DataTable tbl = null;
            string sSQLString = "";
            // The filter here is on SuggestStatus, not on the name: a school is listed when its
            // status is NULL, empty or 'A', since ISNULL maps NULL to '' and LEN of '' is 0. A
            // school with a blank name can therefore still appear.
            sSQLString = "SELECT SchoolID, SchoolName " +
                        " FROM dbo.tblSchool  " +
                        " WHERE (LEN(ISNULL(SuggestStatus,'')) = 0 OR SuggestStatus = 'A') " +
                        " ORDER BY SchoolName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }
         /// <summary>
        /// Get All Major
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllMajor()
        {
            DataTable tbl = null;
            string sSQLString = "";
            sSQLString = "SELECT MajorID, MajorName " +
                        " FROM dbo.tblMajor  " +
                        " WHERE NOT MajorName IS NULL AND RTRIM(LTRIM(MajorName)) <>'' " +
                        " ORDER BY MajorName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }
         /// <summary>
        /// Get All Degree
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllDegree()
        {
            DataTable tbl = null;
            string sSQLString = "";
            sSQLString = "SELECT DegreeID, DegreeName " +
                        " FROM dbo.tblDegree  " +
                        " WHERE NOT DegreeName IS NULL AND RTRIM(LTRIM(DegreeName)) <>'' " +
                        " ORDER BY DegreeName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }
        
         /// <summary>
        /// Get All Leave Type
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllLeaveType()
        {
            DataTable tbl = null;
            string sSQLString = "";
            sSQLString = "SELECT LeaveTypeID, LeaveTypeName " +
                        " FROM dbo.tblLeaveType  " +
                        " WHERE NOT LeaveTypeName IS NULL AND RTRIM(LTRIM(LeaveTypeName)) <>'' " +
                        " ORDER BY LeaveTypeName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }
        /// <summary>
        /// Get All TrainingCourse
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllTrainingCourse()
        {
            DataTable tbl = null;
            string sSQLString = "";
            sSQLString = "SELECT CourseID, CourseName " +
                        " FROM dbo.tblTrainingCourse  " +
                        " WHERE NOT CourseName IS NULL AND RTRIM(LTRIM(CourseName)) <>'' " +
                        " ORDER BY CourseName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }
        /// <summary>
        /// Get All Nationality
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllNationality()
        {
            DataTable tbl = null;
            string sSQLString = "";
            // Reads the Nationality column of tblCountry, keyed by CountryId, so the returned IDs
            // are country IDs and countries with no nationality text are skipped.
            sSQLString = "SELECT CountryId ,Nationality " +
                        " FROM dbo.tblCountry " +
                        " WHERE NOT Nationality IS NULL AND RTRIM(LTRIM(Nationality)) <>'' " +
                        " ORDER BY Nationality";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }
        /// <summary>
        /// Get All Ethnic
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllEthnic()
        {
            DataTable tbl = null;
            string sSQLString = "";
            sSQLString = "SELECT EthnicId ,EthnicName " +
                        " FROM dbo.tblEthnic " +
                        " WHERE NOT EthnicName IS NULL AND RTRIM(LTRIM(EthnicName)) <>'' " +
                        " ORDER BY EthnicName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }
        /// <summary>
        /// Get All Religious
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllReligious()
        {
            DataTable tbl = null;
            string sSQLString = "";
            sSQLString = "SELECT ReligiousID, ReligiousName " +
                        " FROM dbo.tblReligious  " +
                        " WHERE NOT ReligiousName IS NULL AND RTRIM(LTRIM(ReligiousName)) <>'' " +
                        " ORDER BY ReligiousName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }
        /// <summary>
        /// Get All Education Level
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllEducationLevel()
        {
            DataTable tbl = null;
            string sSQLString = "";
            sSQLString = "SELECT EducationLevelID, EducationLevelName " +
                        " FROM dbo.tblEducationLevel  " +
                        " WHERE NOT EducationLevelName IS NULL AND RTRIM(LTRIM(EducationLevelName)) <>'' " +
                        " ORDER BY EducationLevelName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }
        /// <summary>
        /// Get All MaritalStatus
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllMaritalStatus()
        {
            DataTable tbl = null;
            string sSQLString = "";
            sSQLString = "SELECT MaritalStatusID, MaritalStatusName " +
                        " FROM dbo.tblMaritalStatus  " +
                        " WHERE NOT MaritalStatusName IS NULL AND RTRIM(LTRIM(MaritalStatusName)) <>'' " +
                        " ORDER BY MaritalStatusName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }
        /// <summary>
        /// Get All Hospital
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllHospital()
        {
            DataTable tbl = null;
            string sSQLString = "";
            sSQLString = "SELECT HospitalID, HospitalName  " +
                        " FROM dbo.tblHospital  " +
                        " WHERE NOT HospitalName IS NULL AND RTRIM(LTRIM(HospitalName)) <>'' " +
                        " ORDER BY HospitalName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }
        /// <summary>
        /// Get All SISickType
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllSISickType()
        {
            DataTable tbl = null;
            string sSQLString = "";
            sSQLString = "SELECT SISickTypeID, SISickTypeName  " +
                        " FROM dbo.tblSISickType  " +
                        " WHERE NOT SISickTypeName IS NULL AND RTRIM(LTRIM(SISickTypeName)) <>'' " +
                        " ORDER BY SISickTypeName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }
        /// <summary>
        /// Get All SIMaternityType
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllSIMaternityType()
        {
            DataTable tbl = null;
            string sSQLString = "";
            sSQLString = "SELECT SIMaternityTypeID, SIMaternityTypeName  " +
                        " FROM dbo.tblSIMaternityType  " +
                        " WHERE NOT SIMaternityTypeName IS NULL AND RTRIM(LTRIM(SIMaternityTypeName)) <>'' " +
                        " ORDER BY SIMaternityTypeName";
            tbl = DBUtilities.DBUtilities.GetSQLDataSet(sSQLString).Tables[0];
            return tbl;
        }

        /// <summary>
        /// This function bind event key down on the form 
        /// Two most important key are Ctrl + R and F1 
        /// Ctrl + R to view secutiry(only admin accept) 
        /// F1 to help information
        /// </summary>
        public void FormKeyDown(object sender, KeyEventArgs e, string strModuleName, Form frm)
        {
            // Passes "NoAdmin", which never equals "admin", so through this overload Ctrl+R and
            // Ctrl+Shift+L do nothing, while Ctrl+Shift+F and F1 still work.
            FormKeyDown(sender, e, strModuleName, frm, "NoAdmin");

        }
        /// <summary>
        /// Bind event form key down(admin user accept )
        /// Intergration function view secutiry(only admin accept) and 
        /// help information from file chm
        /// </summary>
        public void FormKeyDown(object sender, KeyEventArgs e, string strModuleName, Form frm, string strAppUserName)
        {
            // The user name is lower-cased before the comparison, so "Admin" or "ADMIN" also
            // count. The branches are tested in order and only the first match runs; this one does
            // not check Shift, so an admin pressing Ctrl+Shift+R also reaches FormRight.
            if (e.Control && e.KeyCode == Keys.R && strAppUserName.ToLower().Equals("admin"))//ctrl+r (only admin accept)
            {
                // Passes the module name and the form's Name to UserRight.FormRight.
                UserRight.FormRight(strModuleName, frm.Name);
            }
            else if (e.Control && e.Shift && e.KeyCode == Keys.L && strAppUserName.ToLower().Equals("admin"))//ctrl+L (only admin accept)
            {
                // Creates a new Language instance, loads language text for the controls of frm,
                // and drops the instance after the call.
                Language.Language lang = new Language.Language();
                lang.LoadControlLanguage(frm);
                lang = null;
            }
            else if (e.Control && e.Shift && e.KeyCode == Keys.F)//ctrl+shift+f
            {
                // Shows frm.Name, which is also the name F1 uses for the help topic.
                GlobalUtilities.Utilities.ShowMessageInformation("Hi, my name's " + frm.Name + ". Have a nice day!", "Form name");
            }
            else if (e.KeyCode == Keys.F1)//f1
            {
                // F1 matches with any modifier keys held. The topic is the form's Name plus ".htm"
                // inside HRMS.chm; for example, a form named frmEmployee opens frmEmployee.htm.
                Help.ShowHelp(frm, "HRMS.chm", HelpNavigator.Topic, frm.Name + ".htm");
            }


        }
        /// <summary>
        /// Call this function to select one item and return all selected values
        /// </summary>
        public ArrayList SelectOneData(string strSelectCode)
        {
            // Returns the whole chosen row as an ArrayList, or null when the dialog is cancelled
            // or gives no values, so callers must check for null before indexing.
            frmSelect frm = new frmSelect();
            frm.SelectCode = strSelectCode;
            frm.SearchColumn = 1;
            frm.LoadDataToGrid();
            ArrayList arrValue = null;

            if (frm.ShowDialog() == DialogResult.OK)//DialogResult.OK
            {
                if (frm.ArrValue != null)
                {
                    // The caller receives the same ArrayList object that the form exposed as
                    // ArrValue.
                    arrValue = frm.ArrValue;
                }
            }
            frm.Dispose();
            frm = null;
            return arrValue;
        }
        /// <summary>
        /// Call this function to select one item with Filter and return all selected values
        /// </summary>
        public ArrayList SelectOneData(string strSelectCode, string strFilter)
        {
            frmSelect frm = new frmSelect();
            frm.SelectCode = strSelectCode;
            // Same as the overload above apart from Filter, which the cascading pickers use to
            // pass their AND clauses.
            frm.Filter = strFilter;
            frm.SearchColumn = 1;
            frm.LoadDataToGrid();
            ArrayList arrValue = null;

            if (frm.ShowDialog() == DialogResult.OK)//DialogResult.OK
            {
                if (frm.ArrValue != null)
                {
                    arrValue = frm.ArrValue;
                }
            }
            frm.Dispose();
            frm = null;
            return arrValue;
        }
        /// <summary>
        /// Select one Branch filtered by Company and set Company
        /// </summary>
        public void SelectBranch(TextBox txtBranch, TextBox txtCompany)
        {
            string strFilter = "";
            ArrayList arrValue = null;
            // Adds the filter only when Tag is non-null, non-empty and parses to a positive
            // integer; Tag "0", as left by the clearing code, or "" offers all branches. The
            // checks short-circuit, but a non-numeric Tag such as "x" makes int.Parse throw
            // FormatException. Example: Tag "7" gives " AND t1.CompanyID = 7".
            if (txtCompany.Tag != null && txtCompany.Tag.ToString().Length > 0 && int.Parse(txtCompany.Tag.ToString()) > 0)
            {
                strFilter = " AND t1.CompanyID = " + txtCompany.Tag.ToString();
            }
            // The returned row is null on cancel, and in that case no box is changed.
            arrValue = SelectOneData("SelectBranchEx", strFilter);
            if (arrValue != null)
            {
                // The SelectBranchEx row carries the branch ID and name at 0 and 1, the company
                // name at 3 and the company ID at 4, so choosing a branch also sets or corrects
                // the company box; element 2 is not read.
                txtBranch.Tag = arrValue[0].ToString();
                txtBranch.Text = arrValue[1].ToString();
                txtCompany.Text = arrValue[3].ToString();
                txtCompany.Tag = arrValue[4].ToString();
            }
        }
        /// <summary>
        /// Select one Division filtered by Company and set Company
        /// </summary>
        public void SelectDivision(TextBox txtDivision, TextBox txtCompany)
        {
            string strFilter = "";
            ArrayList arrValue = null;
            if (txtCompany.Tag != null && txtCompany.Tag.ToString().Length > 0 && int.Parse(txtCompany.Tag.ToString()) > 0)
            {
                // Same check as in SelectBranch, but the column has no t1 prefix; for example, Tag
                // "7" gives " AND CompanyID = 7".
                strFilter = " AND CompanyID = " + txtCompany.Tag.ToString();
            }
            arrValue = SelectOneData("SelectDivisionEx", strFilter);
            if (arrValue != null)
            {
                txtDivision.Tag = arrValue[0].ToString();
                txtDivision.Text = arrValue[1].ToString();
                // Same layout as the SelectBranchEx row: company name at 3, company ID at 4.
                txtCompany.Text = arrValue[3].ToString();
                txtCompany.Tag = arrValue[4].ToString();
            }
        }
        /// <summary>
        /// Select one Department filtered by Division and Company and set them
        /// </summary>
        public void SelectDepartment(TextBox txtDepartment, TextBox txtDivision, TextBox txtCompany)
        {
            string strFilter = "";
            ArrayList arrValue = null;
            // Each parent adds its own condition independently, so either or both may apply.
            // Example: Division Tag "4" and Company Tag "2" give " AND DivisionID = 4 AND
            // CompanyID = 2"; Division Tag "0" and Company Tag "2" give " AND CompanyID = 2".
            if (txtDivision.Tag != null && txtDivision.Tag.ToString().Length > 0 && int.Parse(txtDivision.Tag.ToString()) > 0)
            {
                strFilter = " AND DivisionID = " + txtDivision.Tag.ToString();
            }
            if (txtCompany.Tag != null && txtCompany.Tag.ToString().Length > 0 && int.Parse(txtCompany.Tag.ToString()) > 0)
            {
                strFilter = strFilter + " AND CompanyID = " + txtCompany.Tag.ToString();
            }
            arrValue = SelectOneData("SelectDepartmentEx", strFilter);
            if (arrValue != null)
            {
                // The SelectDepartmentEx row is read as ID-then-name pairs: department at 0 and 1,
                // division at 2 and 3, company at 4 and 5. This differs from the branch and
                // division pickers, which read the company name before its ID.
                txtDepartment.Tag = arrValue[0].ToString();
                txtDepartment.Text = arrValue[1].ToString();
                txtDivision.Tag = arrValue[2].ToString();
                txtDivision.Text = arrValue[3].ToString();
                txtCompany.Tag = arrValue[4].ToString();
                txtCompany.Text = arrValue[5].ToString();
            }
        }
        /// <summary>
        /// Select one DeptUnit filtered by Department, Division and Company and set them
        /// </summary>
        public void SelectDeptUnit(TextBox txtDeptUnit, TextBox txtDepartment, TextBox txtDivision, TextBox txtCompany)
        {
            string strFilter = "";
            ArrayList arrValue = null;
            // Same pattern one level deeper: department, division and company each add a clause
            // when set, in that order.
            if (txtDepartment.Tag != null && txtDepartment.Tag.ToString().Length > 0 && int.Parse(txtDepartment.Tag.ToString()) > 0)
            {
                strFilter = " AND DepartmentID = " + txtDepartment.Tag.ToString();
            }
            if (txtDivision.Tag != null && txtDivision.Tag.ToString().Length > 0 && int.Parse(txtDivision.Tag.ToString()) > 0)
            {
                strFilter = strFilter + " AND DivisionID = " + txtDivision.Tag.ToString();
            }
            if (txtCompany.Tag != null && txtCompany.Tag.ToString().Length > 0 && int.Parse(txtCompany.Tag.ToString()) > 0)
            {
                strFilter = strFilter + " AND CompanyID = " + txtCompany.Tag.ToString();
            }
            arrValue = SelectOneData("SelectDeptUnitEx", strFilter);
            if (arrValue != null)
            {
                // The pairs run to index 7 (unit 0-1, department 2-3, division 4-5, company 6-7),
                // so every parent box is overwritten with the chosen unit's ancestors.
                txtDeptUnit.Tag = arrValue[0].ToString();
                txtDeptUnit.Text = arrValue[1].ToString();
                txtDepartment.Tag = arrValue[2].ToString();
                txtDepartment.Text = arrValue[3].ToString();
                txtDivision.Tag = arrValue[4].ToString();
                txtDivision.Text = arrValue[5].ToString();
                txtCompany.Tag = arrValue[6].ToString();
                txtCompany.Text = arrValue[7].ToString();
            }
        }
        /// <summary>
        /// Select one Team filtered by DeptUnit, Department, Division and Company and set them
        /// </summary>
        public void SelectTeam(TextBox txtTeam, TextBox txtDeptUnit, TextBox txtDepartment, TextBox txtDivision, TextBox txtCompany)
        {
            string strFilter = "";
            ArrayList arrValue = null;
            // Adds up to four clauses, deepest first. Example: unit Tag "9" and company Tag "2"
            // set, with the others "0", give " AND DeptUnitID = 9 AND CompanyID = 2".
            if (txtDeptUnit.Tag != null && txtDeptUnit.Tag.ToString().Length > 0 && int.Parse(txtDeptUnit.Tag.ToString()) > 0)
            {
                strFilter = " AND DeptUnitID = " + txtDeptUnit.Tag.ToString();
            }
            if (txtDepartment.Tag != null && txtDepartment.Tag.ToString().Length > 0 && int.Parse(txtDepartment.Tag.ToString()) > 0)
            {
                strFilter = strFilter + " AND DepartmentID = " + txtDepartment.Tag.ToString();
            }
            if (txtDivision.Tag != null && txtDivision.Tag.ToString().Length > 0 && int.Parse(txtDivision.Tag.ToString()) > 0)
            {
                strFilter = strFilter + " AND DivisionID = " + txtDivision.Tag.ToString();
            }
            if (txtCompany.Tag != null && txtCompany.Tag.ToString().Length > 0 && int.Parse(txtCompany.Tag.ToString()) > 0)
            {
                strFilter = strFilter + " AND CompanyID = " + txtCompany.Tag.ToString();
            }
            arrValue = SelectOneData("SelectTeamEx", strFilter);
            if (arrValue != null)
            {
                // Ten values as ID-then-name pairs, from the team at 0-1 down to the company at
                // 8-9.
                txtTeam.Tag = arrValue[0].ToString();
                txtTeam.Text = arrValue[1].ToString();
                txtDeptUnit.Tag = arrValue[2].ToString();
                txtDeptUnit.Text = arrValue[3].ToString();
                txtDepartment.Tag = arrValue[4].ToString();
                txtDepartment.Text = arrValue[5].ToString();
                txtDivision.Tag = arrValue[6].ToString();
                txtDivision.Text = arrValue[7].ToString();
                txtCompany.Tag = arrValue[8].ToString();
                txtCompany.Text = arrValue[9].ToString();
            }
        }
        /// <summary>
        /// Select one City filtered by Country and set Country
        /// </summary>
        public void SelectCity(TextBox txtCity, TextBox txtCountry)
        {
            string strFilter = "";
            ArrayList arrValue = null;
            // The country Tag must parse as an integer when present, and a positive one narrows
            // the list; for example, "12" gives " AND CountryID = 12".
            if (txtCountry.Tag != null && txtCountry.Tag.ToString().Length > 0 && int.Parse(txtCountry.Tag.ToString()) > 0)
            {
                strFilter = " AND CountryID = " + txtCountry.Tag.ToString();
            }
            arrValue = SelectOneData("SelectCityEx", strFilter);
            if (arrValue != null)
            {
                // The city is at 0-1 and its country at 2-3, so picking a city with no country
                // filter fills the country box too.
                txtCity.Tag = arrValue[0].ToString();
                txtCity.Text = arrValue[1].ToString();
                txtCountry.Tag = arrValue[2].ToString();
                txtCountry.Text = arrValue[3].ToString();
            }
        }
        /// <summary>
        /// Select one Contract Detail
        /// </summary>
        public string GetContractDetail()
        {
            ArrayList arrValue = null;
            string strValue = "";
            // Returns element 0 of the chosen row as text, or an empty string when nothing is
            // chosen, so a caller cannot tell a cancel from a row whose first value is empty.
            arrValue = SelectOneData("GetContractDetail");
            if (arrValue != null)
            {
                strValue = arrValue[0].ToString();
            }
            return strValue;
        }
        /// <summary>
        /// Select one City filtered by Country, set Country and clear District
        /// </summary>
        public void SelectCity(TextBox txtCity, TextBox txtCountry, TextBox txtDistrict)
        {
            // The old city Text and Tag are saved first; txtCity.Tag must be non-null here, or
            // ToString throws.
            string oldCity = txtCity.Text.Trim();
            string oldCityTag = txtCity.Tag.ToString();
            string strFilter = "";
            ArrayList arrValue = null;
            if (txtCountry.Tag != null && txtCountry.Tag.ToString().Length > 0 && int.Parse(txtCountry.Tag.ToString()) > 0)
            {
                strFilter = " AND CountryID = " + txtCountry.Tag.ToString();
            }
            arrValue = SelectOneData("SelectCityEx", strFilter);
            if (arrValue != null)
            {
                txtCity.Tag = arrValue[0].ToString();
                txtCity.Text = arrValue[1].ToString();
                txtCountry.Tag = arrValue[2].ToString();
                txtCountry.Text = arrValue[3].ToString();
                // The district is cleared, to "" with Tag "0", only when both the city ID and the
                // city text differ from before. The country box has already been updated from the
                // row either way.
                if (!txtCity.Tag.ToString().Equals(oldCityTag) && !txtCity.Text.Equals(oldCity))
                {
                    txtDistrict.Text = "";
                    txtDistrict.Tag = "0";
                }
            }
        }
        /// <summary>
        /// Select one Country and clear City and District
        /// </summary>
        public void SelectCountry(TextBox txtCountry, TextBox txtCity, TextBox txtDistrict)
        {
            // Uses the one-box picker, then compares old and new values as SelectCompany does.
            // When both Tag and text change, City and District are cleared so they no longer hold
            // values chosen under the previous country.
            string oldCountry = txtCountry.Text.Trim();
            string oldCountryTag = txtCountry.Tag.ToString();

            SelectOneData(txtCountry, "SelectCountry");

            if (!txtCountry.Tag.ToString().Equals(oldCountryTag) && !txtCountry.Text.Equals(oldCountry))
            {
                txtCity.Text = "";
                txtCity.Tag = "0";
                txtDistrict.Text = "";
                txtDistrict.Tag = "0";
            }
        }
        /// <summary>
        /// Select one District filtered by City and Country and set them
        /// </summary>
        public void SelectDistrict(TextBox txtDistrict, TextBox txtCity, TextBox txtCountry)
        {
            string strFilter = "";
            ArrayList arrValue = null;
            // City, then country, each add a clause when their Tag parses to a positive number;
            // for example, city "30" and country "12" give " AND CityID = 30 AND CountryID = 12".
            if (txtCity.Tag != null && txtCity.Tag.ToString().Length > 0 && int.Parse(txtCity.Tag.ToString()) > 0)
            {
                strFilter = " AND CityID = " + txtCity.Tag.ToString();
            }
            if (txtCountry.Tag != null && txtCountry.Tag.ToString().Length > 0 && int.Parse(txtCountry.Tag.ToString()) > 0)
            {
                strFilter = strFilter + " AND CountryID = " + txtCountry.Tag.ToString();
            }
            arrValue = SelectOneData("SelectDistrictEx", strFilter);
            if (arrValue != null)
            {
                // The pairs are district at 0-1, city at 2-3 and country at 4-5.
                txtDistrict.Tag = arrValue[0].ToString();
                txtDistrict.Text = arrValue[1].ToString();
                txtCity.Tag = arrValue[2].ToString();
                txtCity.Text = arrValue[3].ToString();
                txtCountry.Tag = arrValue[4].ToString();
                txtCountry.Text = arrValue[5].ToString();
            }
        }
        /// <summary>
        /// Call this function on key up to search fast on code column (only one)
        /// </summary>
        public void SearchOnKeyUp(string strTableName, string strCodeColumnName,string strIDColumnName, TextBox txtCode, KeyEventArgs e)
        {
            // strCode holds the typed text, strCode1 the full matched code, and strCode2 the part
            // of that code beyond what was typed.
            string strCode = "";
            string strCode1 = "";
            string strCode2 = "";
            string strSql = "";

            DataSet dstData = null;
            // Editing and navigation keys are skipped so that Back or Delete can remove a
            // suggested suffix without it being filled in again at once; so is Shift, whose key
            // up may come after the letter's.
            switch (e.KeyCode)
            {
                case Keys.Back:
                    break;
                case Keys.ShiftKey:
                    break;
                case Keys.Left:
                    break;
                case Keys.Right:
                    break;
                case Keys.Tab:
                    break;
                case Keys.Up:
                    break;
                case Keys.Delete:
                    break;
                case Keys.Down:
                    break;
                default:
                    // Any other key, including letters and digits, triggers one database lookup
                    // per key release, using the text currently in the box.
                    strCode = txtCode.Text;
                    // Looks for one row whose code starts with the typed text. '[' is escaped
                    // first because the later replacements add '[' characters that must not be
                    // escaped again; then % and _ are wrapped in brackets so LIKE matches them
                    // literally. Example: "A_1" becomes "A[_]1%". The query has no ORDER BY, so
                    // when several codes match, the row returned is whichever the database yields
                    // first.
                    strSql = "SELECT TOP 1 "+strIDColumnName+" ,"+strCodeColumnName+" FROM " + strTableName + " WHERE " + strCodeColumnName +
                             " LIKE " + GlobalUtilities.Utilities.CDBStr(strCode.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]") + "%");
                    dstData = DBUtilities.DBUtilities.GetSQLDataSet(strSql);
                    // With no match, the box keeps exactly what was typed.
                    if (dstData.Tables[0].Rows.Count > 0)
                    {
                        strCode1 = dstData.Tables[0].Rows[0][strCodeColumnName].ToString();
                        // The match begins with the typed text, so the suffix is what remains.
                        // Example: typed "EM" and match "EMP001" give suffix "P001"; the text
                        // becomes "EMP001" with the selection starting at 2 for a length of 4, so
                        // the next typed character replaces the suggested suffix.
                        strCode2 = strCode1.Substring(strCode.Length);
                        txtCode.Text = strCode1;
                        txtCode.SelectionStart = strCode.Length;
                        txtCode.SelectionLength = strCode2.Length;
                    }
                    break;
            }
            dstData = null;
        }
        /// <summary>
        /// Call this function on key up to search fast on code column and set data to name column (one code - one name)
        /// </summary>
        public void SearchOnKeyUp(string strTableName, string strIDColumnName, string strCodeColumnName, string strNameColumnName, TextBox txtCode,TextBox txtName, KeyEventArgs e)
        {
            // The parameter order differs from the overload above: here the ID column comes before
            // the code column.
            string strCode = "";
            string strCode1 = "";
            string strCode2 = "";
            string strSql = "";

            DataSet dstData = null;
            // Ignores the same keys as the single-box overload, for the same reason.
            switch (e.KeyCode)
            {
                case Keys.Back:
                    break;
                case Keys.ShiftKey:
                    break;
                case Keys.Left:
                    break;
                case Keys.Right:
                    break;
                case Keys.Tab:
                    break;
                case Keys.Up:
                    break;
                case Keys.Delete:
                    break;
                case Keys.Down:
                    break;
                default:
                    strCode = txtCode.Text;
                    strSql = "SELECT TOP 1 " + strIDColumnName + " ," + strCodeColumnName + " ," + strNameColumnName + " FROM " + strTableName + " WHERE " + strCodeColumnName +
                             " LIKE " + GlobalUtilities.Utilities.CDBStr(strCode.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]") + "%");
                    dstData = DBUtilities.DBUtilities.GetSQLDataSet(strSql);
                    if (dstData.Tables[0].Rows.Count > 0)
                    {
                        strCode1 = dstData.Tables[0].Rows[0][strCodeColumnName].ToString();
                        strCode2 = strCode1.Substring(strCode.Length);
                        // On a match, the ID goes into the code box's Tag and the name column into
                        // txtName, so a partial code already identifies a record.
                        txtCode.Tag = dstData.Tables[0].Rows[0][strIDColumnName].ToString();
                        txtCode.Text = strCode1;
                        txtName.Text = dstData.Tables[0].Rows[0][strNameColumnName].ToString();
                        txtCode.SelectionStart = strCode.Length;
                        txtCode.SelectionLength = strCode2.Length;
                    }
                    else
                    {
                        // No row has the typed code, so no ID or name belongs to it.
                        txtCode.Tag = "";
                        txtName.Text = "";
                    }
                    break;
            }
            dstData = null;
        }
        /// <summary>
        /// Select two item at one time with filter
        /// </summary>
        public void SelectTwoData(TextBox txtCodeTextField, TextBox txtNameTextField, string strSelectCode, string strFilter)
        {
            // Filtered form of SelectTwoData; the timesheet and adjust-type pickers below use it
            // to pass their period filters.
            frmSelect frm = new frmSelect();
            frm.SelectCode = strSelectCode;
            frm.Filter = strFilter;
            frm.SearchColumn = 1;
            frm.LoadDataToGrid();

            if (frm.ShowDialog() == DialogResult.OK)//DialogResult.OK
            {
                if (frm.ArrValue != null)
                {
                    txtCodeTextField.Tag = frm.ArrValue[0].ToString();
                    txtCodeTextField.Text = frm.ArrValue[1].ToString();
                    txtNameTextField.Text = frm.ArrValue[2].ToString();
                }
            }
            frm.Dispose();
            frm = null;
        }
        /// <summary>
        /// Select one Timesheet Type UnClosed
        /// </summary>
        public void SelectTimesheetTypeUnClosed(TextBox txtCodeTextField, TextBox txtNameTextField, string strSelectCode, DateTime dtMonth)
        {
            string strSQLString = "";
            // Keeps rows whose t2.IsTimesheetClosed is 0 or NULL, whose t3.PayrollMonth falls in
            // the same calendar month as dtMonth (DATEDIFF in months is 0 for any two days of one
            // month), and whose t1.LeaveTypeID is NULL or not positive. The query behind
            // strSelectCode must use the aliases t1, t2 and t3 for this filter to apply.
            strSQLString = "AND (t2.IsTimesheetClosed = 0 OR t2.IsTimesheetClosed IS NULL) AND (DATEDIFF(m, " + GlobalUtilities.Utilities.CDBDate(dtMonth) + ", t3.PayrollMonth)=0) AND (t1.LeaveTypeID IS NULL OR t1.LeaveTypeID <=0)";
            SelectTwoData(txtCodeTextField, txtNameTextField, strSelectCode, strSQLString);
        }
        /// <summary>
        /// Select one AdjustType Type UnClosed
        /// </summary>
        public void SelectAdjustTypeTypeUnClosed(TextBox txtCodeTextField, TextBox txtNameTextField, string strSelectCode, DateTime dtDate)
        {
            string strSQLString = "";
            // Keeps rows with t2.IsPayrollClosed 0 or NULL whose StartDate to EndDate range covers
            // dtDate, both ends inclusive, by day. Example: a StartDate 14 days before dtDate
            // gives DATEDIFF -14, which passes <= 0; an EndDate 16 days after gives 16, which
            // passes >= 0; an EndDate one day before gives -1, and the row is dropped.
            strSQLString = strSQLString + "AND (t2.IsPayrollClosed = 0 OR t2.IsPayrollClosed IS NULL) AND (DATEDIFF(d, " + GlobalUtilities.Utilities.CDBDate(dtDate) + ", t2.StartDate)<=0) AND (DATEDIFF(d, " + GlobalUtilities.Utilities.CDBDate(dtDate) + ", t2.EndDate)>=0)";
            SelectTwoData(txtCodeTextField, txtNameTextField, strSelectCode, strSQLString);
        }
        /// <summary>
        /// Select one date and return value to datagridview cell (default date by system)
        /// </summary>
        public void SelectOneDate(System.Windows.Forms.DataGridView grdvw, int row_Index, int col_Index, string dateTimeFormat, int x_location, int y_location)
        {
            // Opens the calendar at the current date and time.
            SelectOneDate(grdvw, row_Index, col_Index, DateTime.Now, dateTimeFormat, x_location, y_location);
        }
        /// <summary>
        /// Select one date and return value to datagridview cell (customize date and format)
        /// </summary>
        public void SelectOneDate(System.Windows.Forms.DataGridView grdvw, int row_Index, int col_Index, DateTime selectedDate, string dateTimeFormat, int x_location, int y_location)
        {
            //Create form calendar
            frmCalendar frm = new frmCalendar();
            //Customize date and location
            frm.Value = selectedDate;
            // The caller decides where the calendar appears; the position is not adjusted here.
            frm.Location = new System.Drawing.Point(x_location, y_location);
            //Wait open and close form
            if (frm.ShowDialog() == DialogResult.OK)//DialogResult.OK
            {
                // The DataGridView indexer takes the column first, then the row. The cell receives
                // formatted text rather than a DateTime, so dateTimeFormat decides what is stored.
                grdvw[col_Index, row_Index].Value = frm.Value.ToString(dateTimeFormat);
            }
            // The calendar form is disposed whether or not a date was chosen, since ShowDialog
            // does not dispose it on close.
            frm.Dispose();
            frm = null;
        }
	}
}
