/*
 * Exercises the lookup library against the HR sample database, which the constructor prepares
 * before every test. The parts covered are the selection dialogs, list loaders, code completion,
 * date picker and admin keys. Each dialog opens modally through Dialogs.Answer, and the callback
 * reads the grdData grid or picks a row through Pick. Pick sets the current cell and presses OK.
 * The test then checks the values written back into the caller's text boxes or grid. Column and
 * Pick both go through Find, which searches nested controls by name and takes the first match.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYRINO.DBUtilities;
using CYRINO.FormUtilities;
using CYRINO.FormUtilities.CommonForms;
using LANRAVO.CommonUtilities;
using Xunit;

namespace ChessBank.Tests
{
    /// <summary>
    /// The lookup library's jobs on the HR database of the stand-in, its dialogs answered as a
    /// user would.
    /// </summary>
    public class LookupTests
    {
        /// <summary>
        /// Its methods take the text boxes or grid they fill as arguments, so one instance serves
        /// every call in a test.
        /// </summary>
        private readonly CommonUtilities cu = new CommonUtilities();

        /// <summary>
        /// xUnit builds a new instance for each test, so the database is prepared again before each
        /// one.
        /// </summary>
        public LookupTests() { HrDb.Use(); }

        private static T Find<T>(Control ctl, string sName) where T : Control { return (T)ctl.Controls.Find(sName, true)[0]; }

        private static string[] Column(Form f, int iColumn)
        {
            // Every cell in the column must hold a value, since each is turned into a string.
            return Find<DataGridView>(f, "grdData").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[iColumn].Value.ToString()).ToArray();
        }

        private static void Pick(Form f, int iRow)
        {
            var grd = Find<DataGridView>(f, "grdData");
            // Column 1 rather than 0: the first column of these grids is hidden, and DataGridView
            // won't make a hidden cell current.
            grd.CurrentCell = grd.Rows[iRow].Cells[1];
            Find<Button>(f, "btnOK").PerformClick();
        }

        [Fact]
        public void SelectDialog_LoadsACodeFiltersPicksARowAndCancels()
        {
            // Filter is appended to the lookup's SQL as it stands, hence the leading AND;
            // SearchColumn 1 makes the search box match the city name.
            var frm = new frmSelect { SelectCode = "SelectCityEx", Filter = " AND CountryID = 1", SearchColumn = 1 };
            frm.LoadDataToGrid();
            var grd = Find<DataGridView>(frm, "grdData");
            Assert.Equal(new[] { "City", "Country" }, grd.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.HeaderText));
            Assert.Equal(new[] { "Hanoi", "Ho Chi Minh City", "Da Nang" }, Column(frm, 1));
            // Set before the dialog shows, so the grid inside it is already cut to cities
            // containing an A in either case.
            Find<TextBox>(frm, "txtSearch").Text = "A";

            Dialogs.Answer(() => frm.ShowDialog(), f => { Assert.Equal(new[] { "Hanoi", "Da Nang" }, Column(f, 1)); Pick(f, 1); });
            // ArrValue holds the picked row's cells in grid order, the city's ID and name then the
            // country's; row 1 of the filtered list is the second match.
            Assert.Equal(new[] { "3", "Da Nang", "1", "Vietnam" }, frm.ArrValue.Cast<object>().Select(o => o.ToString()));

            frm = new frmSelect();
            frm.LoadDataToGrid("SelectCountry");
            DialogResult dr = DialogResult.None;
            Dialogs.Answer(() => dr = frm.ShowDialog(), f => Find<Button>(f, "btnCancel").PerformClick());
            // Cancelling returns DialogResult.Cancel and sets no ArrValue.
            Assert.Equal(DialogResult.Cancel, dr);
            Assert.Null(frm.ArrValue);
        }

        [Fact]
        public void SelectCompany_ClearsTheDivisionOnlyWhenTheCompanyChanges()
        {
            // A company table plus its select statement, column widths and headings registered in
            // tblSharedInfo under SelectCompany, so the call has a lookup to open.
            DBUtilities.ExecSQL("CREATE TABLE dbo.tblCompany (CompanyID INT, CompanyName NVARCHAR(100)); " +
                "INSERT INTO dbo.tblCompany VALUES (1, N'Alpha'), (2, N'Beta'); " +
                "INSERT INTO dbo.tblSharedInfo VALUES (N'SelectCompany', N'SELECT CompanyID, CompanyName FROM dbo.tblCompany WHERE 1 = 1', N'0,200', N'ID,Company')");
            var txtCompany = new TextBox { Text = "Alpha", Tag = "1" };
            var txtDivision = new TextBox { Text = "Sales", Tag = "5" };

            // Picking the company already in the box, ID 1, leaves the division text and tag
            // alone.
            Dialogs.Answer(() => cu.SelectCompany(txtCompany, txtDivision), f => Pick(f, 0));
            Assert.Equal(new object[] { "Sales", "5" }, new[] { txtDivision.Text, txtDivision.Tag });

            // Picking Beta changes the company, so the division is cleared to empty text and tag
            // 0.
            Dialogs.Answer(() => cu.SelectCompany(txtCompany, txtDivision), f => Pick(f, 1));
            Assert.Equal(new object[] { "Beta", "2", "", "0" }, new[] { txtCompany.Text, txtCompany.Tag, txtDivision.Text, txtDivision.Tag });
        }

        [Fact]
        public void SelectCity_FiltersOnTheCountryOnlyForATagAboveZero()
        {
            // Tag 0 on the country box means no country, so all nine cities are listed.
            var txtCity = new TextBox { Tag = "0" };
            var txtCountry = new TextBox { Tag = "0" };
            string[] arrCities = null;

            Dialogs.Answer(() => cu.SelectCity(txtCity, txtCountry), f => { arrCities = Column(f, 1); f.Close(); });
            Assert.Equal(9, arrCities.Length);

            // Country ID 4 limits the list to its two cities; picking the second fills both boxes,
            // each ID in its Tag.
            txtCountry.Tag = "4";
            Dialogs.Answer(() => cu.SelectCity(txtCity, txtCountry), f => { arrCities = Column(f, 1); Pick(f, 1); });
            Assert.Equal(new[] { "Tokyo", "Osaka" }, arrCities);
            Assert.Equal(new object[] { "Osaka", "9", "Japan", "4" }, new[] { txtCity.Text, txtCity.Tag, txtCountry.Text, txtCountry.Tag });
        }

        [Fact]
        public void Lists_FillComboBoxes()
        {
            // The countries come back ordered by name.
            Assert.Equal(new[] { "France", "Japan", "United States", "Vietnam" }, cu.GetAllCountry().Rows.Cast<DataRow>().Select(r => r["CountryName"].ToString()));

            DataTable tbl = cu.GetSharedInfo(1).Tables[0];
            // GetSharedInfo(1) returns all fourteen lookup definitions, with the city one at row
            // 1.
            Assert.Equal(14, tbl.Rows.Count);
            Assert.Equal(new object[] { "SelectCity", "City", "0,200" }, new[] { tbl.Rows[1]["FormName"], tbl.Rows[1]["Heading"], tbl.Rows[1]["ColWidth"] });

            var cmb = new ComboBox();
            new Form().Controls.Add(cmb);
            LoadData.LoadDataToComboBox(cmb, "dbo.tblSkillLevel", "SkillLevelName", "SkillLevelID", true);
            // The items are sorted before comparing, so only the set matters; the last argument
            // adds the entry that shows as empty text.
            Assert.Equal(new[] { "", "Beginner", "Expert", "Intermediate" }, cmb.Items.Cast<object>().Select(o => cmb.GetItemText(o)).OrderBy(s => s));
        }

        [Fact]
        public void SearchOnKeyUp_CompletesTheCodeAndFillsTheName()
        {
            var txtCode = new TextBox { Text = "j" };
            var txtName = new TextBox();
            // Typing j completes to JP, with ID 4 in the Tag and the name filled; the caret stays
            // after the typed letter and the suggested rest is selected.
            cu.SearchOnKeyUp("dbo.tblCountry", "CountryID", "CountryCode", "CountryName", txtCode, txtName, new KeyEventArgs(Keys.J));
            Assert.Equal(new object[] { "JP", "4", "Japan", 1, 1 }, new object[] { txtCode.Text, txtCode.Tag, txtName.Text, txtCode.SelectionStart, txtCode.SelectionLength });
            // Shift let go after the letter: the suggested suffix stays selected.
            cu.SearchOnKeyUp("dbo.tblCountry", "CountryID", "CountryCode", "CountryName", txtCode, txtName, new KeyEventArgs(Keys.ShiftKey));
            Assert.Equal(new object[] { "JP", 1, 1 }, new object[] { txtCode.Text, txtCode.SelectionStart, txtCode.SelectionLength });

            txtCode.Text = "F";
            cu.SearchOnKeyUp("dbo.tblCountry", "CountryID", "CountryCode", "CountryName", txtCode, txtName, new KeyEventArgs(Keys.Back));
            // Backspace completes nothing: the code stays as typed and the name box keeps its
            // earlier value.
            Assert.Equal(new[] { "F", "Japan" }, new[] { txtCode.Text, txtName.Text });

            // A code that no row has: the last row's ID and name go.
            txtCode.Text = "JPX";
            cu.SearchOnKeyUp("dbo.tblCountry", "CountryID", "CountryCode", "CountryName", txtCode, txtName, new KeyEventArgs(Keys.X));
            Assert.Equal(new object[] { "JPX", "", "" }, new object[] { txtCode.Text, txtCode.Tag, txtName.Text });
        }

        [Fact]
        public void SelectOneDate_PutsTheChosenDateIntoTheCellFromACalendarWhereAsked()
        {
            var grd = new DataGridView { AllowUserToAddRows = false };
            grd.Columns.Add("colDate", "Date");
            grd.Rows.Add("");
            Point ptAt = Point.Empty;

            // Adding two days to the start value crosses a leap day into March, written in the
            // given format; 40, 50 is where the calendar must open.
            Dialogs.Answer(() => cu.SelectOneDate(grd, 0, 0, new DateTime(2024, 2, 28), "yyyy-MM-dd", 40, 50),
                f => { ptAt = f.Location; ((frmCalendar)f).Value = ((frmCalendar)f).Value.AddDays(2); Find<Button>(f, "btnOK").PerformClick(); });
            Assert.Equal("2024-03-01", grd[0, 0].Value);
            Assert.Equal(new Point(40, 50), ptAt);

            // This overload takes no start date; cancelling leaves the cell as it was.
            Dialogs.Answer(() => cu.SelectOneDate(grd, 0, 0, "yyyy-MM-dd", 40, 50), f => Find<Button>(f, "btnCancel").PerformClick());
            Assert.Equal("2024-03-01", grd[0, 0].Value);
        }

        [Fact]
        public void FormKeyDown_ShowsTheFormsRightsAndCaptionsToAnAdminOnly()
        {
            var frm = new Form { Name = "frmHrLookup" };
            string[] arrUsers = null;
            // Ctrl+R with an admin user shows the form's rights, and the grid's first column lists
            // the users who hold them.
            var seen = Dialogs.Answer(() => cu.FormKeyDown(frm, new KeyEventArgs(Keys.Control | Keys.R), "HrLookup", frm, "Admin"),
                f => { arrUsers = Column(f, 0); f.Close(); });
            Assert.StartsWith("Rights of HrLookup / frmHrLookup", seen.Single());
            Assert.Equal(new[] { "admin", "clerk" }, arrUsers);

            // Without a user argument the same keys open no dialog.
            Assert.Empty(Dialogs.Answer(() => cu.FormKeyDown(frm, new KeyEventArgs(Keys.Control | Keys.R), "HrLookup", frm)));

            // Ctrl+Shift+L with an admin user opens the caption editor instead.
            seen = Dialogs.Answer(() => cu.FormKeyDown(frm, new KeyEventArgs(Keys.Control | Keys.Shift | Keys.L), "HrLookup", frm, "admin"));
            Assert.StartsWith("Form language", seen.Single());
        }
    }
}
