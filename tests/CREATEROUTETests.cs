/*
 * Drives the route master screen the way a user would. Each test opens it from LOGIN's menu on one
 * tab, types into named controls with Put, and presses a button with Click, which checks the
 * message shown. It then reads the tables back through Query to see what was stored. Every key a
 * test writes starts with "RT", so its rows can be found and removed by those keys alone. Records
 * of several kinds share PCSNP_ROUTE and are told apart by the TYPE column: KMGROUP, KMRATE,
 * KMLOCATION and FRLOCATION. Route reads the saved rows under the name TELRONO_ROUTE.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static TRANSPORTMANAGEMENTSOFTWARE.TESTS.TestSupport;

namespace TRANSPORTMANAGEMENTSOFTWARE.TESTS
{
    public class CREATEROUTETests
    {
        // The screen as LOGIN opens it from its menu, on the given tab.
        static CREATEROUTE Open(string tab)
        {
            LOGIN login = LoggedIn();
            Press(login, "cREATEROUTEToolStripMenuItem");
            var f = Get<CREATEROUTE>(login, "cREATEROUTE");
            Get<TabControl>(f, "tbCtrlKM").SelectedTab = Get<TabPage>(f, tab);
            return f;
        }

        /// <summary>
        /// Takes pairs of control name and text, e.g. Put(f, "txtFAIR", "13") sets one box; an
        /// odd-length list throws IndexOutOfRangeException when it reaches the last name.
        /// </summary>
        static void Put(Form f, params string[] namesAndTexts)
        {
            for (int i = 0; i < namesAndTexts.Length; i += 2)
                Get<Control>(f, namesAndTexts[i]).Text = namesAndTexts[i + 1];
        }

        static string Text(Form f, string name) => Get<Control>(f, name).Text;
        /// <summary>
        /// Goes through the text so a value of any type (string, decimal, grid cell) compares as a
        /// decimal; "45" and 45.00 both give 45m, since decimal equality ignores scale.
        /// </summary>
        static decimal Num(object v) => Convert.ToDecimal(v.ToString());

        /// <summary>
        /// Messages is cleared first, so only what this press raised is searched; the assertion
        /// passes if any one message equals the text.
        /// </summary>
        static void Click(Form f, string button, string message)
        {
            Messages.Clear();
            Press(f, button);
            Assert.Contains(message, Messages);
        }

        /// <summary>
        /// The caller writes the whole condition and its quoting; an "order by" may follow it, as
        /// the import test does.
        /// </summary>
        static System.Data.DataTable Route(string where) => Query("select * from TELRONO_ROUTE where " + where);

        /// <summary>
        /// Returns the index of the first row whose cell in column col displays value. First throws
        /// when no row matches, so a call whose result is ignored still asserts that the row is
        /// listed.
        /// </summary>
        static int ListRow(Form f, string grid, int col, string value) =>
            Get<DataGridView>(f, grid).Rows.Cast<DataGridViewRow>().First(r => r.Cells[col].FormattedValue.ToString() == value).Index;

        [Fact]
        public void GroupRouteIsSavedFoundUpdatedAndDeleted()
        {
            var f = Open("tbKMGroup");
            Put(f, "txtGROUPID", "RTG1", "txtGN", "7", "txtGROUPCENTRELOCATION", "RTCENTRE", "txtGROUPFROMLOCATION", "RTFROM", "txtGROUPTOLOCATION", "RTTO",
                "cmbVEHICLETYPE", "TRUCK", "txtTRIPRATEVP", "100", "txtTRIPRATEFP", "200", "txtTRIPRATETP", "300", "txtGROUPKM", "45", "txtUNLOADINGRATE", "5");
            // A group with new keys reports SAVED, and TRVP receives the 100 typed in
            // txtTRIPRATEVP.
            Click(f, "btnSAVE", "GROUP ROUTE SAVED SUCCESSFULLY");
            Assert.Equal(100m, Num(Query("select TRVP from PCSNP_ROUTE where GROUPID='RTG1' and TYPE='KMGROUP'").Rows[0][0]));

            // Picked from the list: the five keys come back and the stored values with them.
            int row = ListRow(f, "dgvKMGROUP", 1, "RTG1");
            // Column -1 stands for the row header cell; this click is what loads the picked record
            // into the boxes.
            Raise(Get<DataGridView>(f, "dgvKMGROUP"), "RowHeaderMouseClick", new DataGridViewCellMouseEventArgs(-1, row, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            Assert.Equal("RTCENTRE", Text(f, "txtGROUPCENTRELOCATION"));
            Assert.Equal(45m, Num(Text(f, "txtGROUPKM")));
            Assert.Equal(200m, Num(Text(f, "txtTRIPRATEFP")));
            Assert.Equal("TRUCK", Text(f, "cmbVEHICLETYPE"));

            // Saving again under the same keys updates the row. Assert.Single checks that no
            // second row appeared, and TRTP still 300 shows that fields not retyped keep their
            // loaded values.
            Put(f, "txtGROUPKM", "50", "cmbVEHICLETYPE", "TRAILER");
            Click(f, "btnSAVE", "GROUP ROUTE UPDATED SUCCESSFULLY");
            var saved = Route("GROUPID='RTG1' and TYPE='KMGROUP'");
            Assert.Single(saved.Rows);
            Assert.Equal(50m, Num(saved.Rows[0]["DISTANCE"]));
            Assert.Equal(300m, Num(saved.Rows[0]["TRTP"]));
            Assert.Equal("TRAILER", saved.Rows[0]["VEHICLETYPE"]);

            // All five keys are set again before the delete. The check that follows covers every
            // TYPE for the group.
            Put(f, "txtGN", "7", "txtGROUPCENTRELOCATION", "RTCENTRE", "txtGROUPFROMLOCATION", "RTFROM", "txtGROUPTOLOCATION", "RTTO", "txtGROUPID", "RTG1");
            Click(f, "btnDELETE", "GROUP ROUTE DELETED SUCCESSFULLY");
            Assert.Empty(Route("GROUPID='RTG1'").Rows);
        }

        [Fact]
        public void KmFareIsSavedFoundUpdatedAndDeleted()
        {
            var f = Open("tbKMRate");
            Put(f, "cmbTYPE", "RTTRIP", "txtRATEKM", "777", "txtFAIR", "12.5");
            Click(f, "btnSAVE", "DISTANCE(KM) FAIR SAVED SUCCESSFULLY");
            // Column 0 of the rate list holds the trip type.
            ListRow(f, "dgvKMRATE", 0, "RTTRIP");

            // Only the two keys are set, distance 777 and trip type, and no button is pressed;
            // setting their text alone fills txtFAIR from the stored record.
            Put(f, "cmbTYPE", "RTTRIP", "txtRATEKM", "777");
            Assert.Equal(12.5m, Num(Text(f, "txtFAIR")));
            Put(f, "txtFAIR", "13");
            Click(f, "btnSAVE", "DISTANCE(KM) FAIR UPDATED SUCCESSFULLY");
            // The bill screens read the fare under PCSNP_ROUTE by distance and trip type.
            Assert.Equal(13m, Num(Query("select FAIR from PCSNP_ROUTE where DISTANCE='777' and TRIPTYPE='RTTRIP' and TYPE='KMRATE'").Rows[0][0]));

            // The delete needs only the two keys, with no fare.
            Put(f, "cmbTYPE", "RTTRIP", "txtRATEKM", "777");
            Click(f, "btnDELETE", "DISTANCE(KM) DELETED SUCCESSFULLY");
            Assert.Empty(Route("TRIPTYPE='RTTRIP'").Rows);
        }

        [Fact]
        public void DistanceBetweenPlacesIsSavedFoundUpdatedAndDeleted()
        {
            var f = Open("tbKMLocation");
            Put(f, "txtFROMLOCATION", "RTKMA", "txtTOLOCATION", "RTKMB", "txtKMLOCATION", "33");
            Click(f, "btnSAVE", "DISTANCE(KM) LOCATION SAVED SUCCESSFULLY");
            int row = ListRow(f, "dgvKMLOCATION", 0, "RTKMA");
            // Column 2 of the location list holds the distance.
            Assert.Equal(33m, Num(Get<DataGridView>(f, "dgvKMLOCATION").Rows[row].Cells[2].Value));

            Put(f, "txtFROMLOCATION", "RTKMA", "txtTOLOCATION", "RTKMB", "txtKMLOCATION", "34");
            Click(f, "btnSAVE", "DISTANCE(KM) LOCATION UPDATED SUCCESSFULLY");
            Assert.Equal(34m, Num(Route("FROMLOCATION='RTKMA' and TYPE='KMLOCATION'").Rows[0]["DISTANCE"]));

            // The delete is found by the from and to places alone, without a distance.
            Put(f, "txtFROMLOCATION", "RTKMA", "txtTOLOCATION", "RTKMB");
            Click(f, "btnDELETE", "DISTANCE(KM) LOCATION DELETED SUCCESSFULLY");
            Assert.Empty(Route("FROMLOCATION='RTKMA'").Rows);
        }

        [Fact]
        public void FreightRateIsSavedFoundUpdatedAndDeleted()
        {
            var f = Open("tbFRLocation");
            Put(f, "txtFRFROMLOCATION", "RTFRA", "txtFRTOLOCATION", "RTFRB", "txtFREIGHTRATE", "250");
            Click(f, "btnSAVE", "FREIGHT RATE(LOCATION) SAVED SUCCESSFULLY");

            // A cell click on column 0 of the listed row loads the to-place and rate into the
            // boxes.
            Raise(Get<DataGridView>(f, "dgvFRLOCATION"), "CellClick", new DataGridViewCellEventArgs(0, ListRow(f, "dgvFRLOCATION", 0, "RTFRA")));
            Assert.Equal("RTFRB", Text(f, "txtFRTOLOCATION"));
            Assert.Equal(250m, Num(Text(f, "txtFREIGHTRATE")));
            Put(f, "txtFREIGHTRATE", "260");
            Click(f, "btnSAVE", "FREIGHT RATE(LOCATION) UPDATED SUCCESSFULLY");
            Assert.Equal(260m, Num(Route("FROMLOCATION='RTFRA' and TYPE='FRLOCATION'").Rows[0]["FAIR"]));

            // Retyping from and to alone brings back the updated rate of 260 before the delete.
            Put(f, "txtFRFROMLOCATION", "RTFRA", "txtFRTOLOCATION", "RTFRB");
            Assert.Equal(260m, Num(Text(f, "txtFREIGHTRATE")));
            Click(f, "btnDELETE", "FREIGHT RATE(LOCATION) DELETED SUCCESSFULLY");
            Assert.Empty(Route("FROMLOCATION='RTFRA'").Rows);
        }

        [Fact]
        public void LocationLookUpOffersAndPicksAPlace()
        {
            // The place is inserted directly and marked active, so the lookup has a row to offer.
            Query("insert into TELRONO_LOCATION(Location,DefLoc,Active) values ('RTLOOKPLACE',0,1)");
            var f = Open("tbKMLocation");
            Put(f, "txtFROMLOCATION", "RTLOOK");
            // KeyUp with the last key typed starts the search on the prefix "RTLOOK"; the matching
            // place comes first in the list.
            Raise(Get<Control>(f, "txtFROMLOCATION"), "KeyUp", new KeyEventArgs(Keys.K));
            var list = Get<DataGridView>(f, "dgvFromLocation");
            Assert.True(Shown(list));
            Assert.Equal("RTLOOKPLACE", list.Rows[0].Cells[0].Value);
            // Return in the list copies the highlighted place into the box and hides the list.
            Raise(list, "KeyDown", new KeyEventArgs(Keys.Return));
            Assert.Equal("RTLOOKPLACE", Text(f, "txtFROMLOCATION"));
            Assert.False(Shown(list));
        }

        [Fact]
        public void EmptyRequiredFieldIsRefusedWithItsMessage()
        {
            var f = Open("tbKMRate");
            Put(f, "cmbTYPE", "RTEMPTY", "txtRATEKM", "5", "txtFAIR", "");
            // Press, not Click, because the refusal shows as a tooltip, not a message; the tooltip
            // window is reached by its control name.
            Press(f, "btnSAVE");
            var tip = Get<Control>(Get<ToolTip>(f, "tooltip"), "tooltip_window");
            Assert.Equal("FAIR SHOULDN'T EMPTY", tip.Text);
            Assert.Empty(Route("TRIPTYPE='RTEMPTY'").Rows);
        }

        [Fact]
        public void ExportedRouteSheetImportsItsRowsBack()
        {
            // Two group rows are inserted directly. Column 0 of the group list holds the group
            // number and column 1 the group id.
            Query("insert into PCSNP_ROUTE(GROUPID,GROUPNO,CENTRELOCATION,FROMLOCATION,TOLOCATION,DISTANCE,TYPE) values " +
                  "('RTX','RTX1','RTXC','RTXA','RTXB','12','KMGROUP'),('RTX','RTX2','RTXC','RTXB','RTXD','21','KMGROUP')");
            // A fresh folder for each run, so files from an earlier run can't answer for this one.
            string dir = Path.Combine(Path.GetTempPath(), "routeie" + Guid.NewGuid().ToString("N"));
            var f = Open("tbKMGroup");
            Put(f, "txtPATH", dir);
            Click(f, "btnBFORMAT", "BLANK FORMAT CREATED SUCCESSFULLY");
            Click(f, "btnEXPORT", "ROUTE EXPORTED SUCCESSFULLY");

            // The rows are removed first, so only the import can bring them back.
            Query("delete from PCSNP_ROUTE where GROUPNO in ('RTX1','RTX2')");
            // The import reads Import.xlsx in that folder, which must then hold the exported rows
            // for the checks below to pass.
            Put(f, "txtPATH", dir + @"\Import.xlsx");
            Click(f, "btnIMPORT", "ROUTE IMPPORTED SUCCESSFULLY");
            var back = Route("GROUPNO in ('RTX1','RTX2') and TYPE='KMGROUP' order by GROUPNO");
            Assert.Equal(2, back.Rows.Count);
            Assert.Equal(new[] { "RTXA", "RTXB" }, back.Rows.Cast<System.Data.DataRow>().Select(r => r["FROMLOCATION"].ToString()));
            Assert.Equal(new[] { 12m, 21m }, back.Rows.Cast<System.Data.DataRow>().Select(r => Num(r["DISTANCE"])));
            // The group list is refreshed after the import with RTX2 in column 0.
            ListRow(f, "dgvKMGROUP", 0, "RTX2");
        }
    }
}
