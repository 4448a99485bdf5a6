/*
 * Exercises the SHOWPCFIFFCOFCIDATA screen. Trip writes a trip row with its loading cost and, when
 * there is rent, a bill row keyed by the same challan, both under the logged-in session and firm.
 * Open reaches the screen from the login menu, and Search presses its search button and returns
 * the entry grid. Tests set date, party, challan or vehicle filters and compare grid columns as
 * displayed text. The export test also checks the written workbook against the grid, cell by cell.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using Xunit;
using static TRANSPORTMANAGEMENTSOFTWARE.TESTS.TestSupport;

namespace TRANSPORTMANAGEMENTSOFTWARE.TESTS
{
    public class SHOWPCFIFFCOFCIDATATests
    {
        static SHOWPCFIFFCOFCIDATA Open(LOGIN login)
        {
            Press(login, "pCFIFFCOFCIDETAILToolStripMenuItem");
            return OpenForm<SHOWPCFIFFCOFCIDATA>();
        }

        /// <summary>
        /// Same lookup as Get, by field or property name up the type chain.
        /// </summary>
        static T C<T>(Form f, string name) => Get<T>(f, name);

        // A saved trip with its loading cost and, when rent > 0, the bill line of its challan.
        static void Trip(LOGIN login, string challan, string date, string party, decimal loading, decimal rent)
        {
            string session = login.label13.Text, firm = login.Text.Substring(login.Text.IndexOf("->") + 2);
            // The trip row carries the loading cost, and the firm fills both SubFirm and Firm.
            Query("insert into PCSNP_TRIPHISTORY (TH_Date,TH_BillToId,TH_BillToName,TH_ChallanNo,TH_VehicleNo,TH_EntryType,TH_TripType,TH_LoadingAmount,TH_Type,TH_THStatus,Session,SubFirm,Firm) " +
                "values (@d,@p,@n,@c,'SPD-VEH','GODOWN','PCF',@l,'Trip','C',@s,@f,@f)",
                "@d", DateTime.ParseExact(date, "dd/MM/yyyy", null), "@p", party, "@n", party + " NAME", "@c", challan, "@l", loading, "@s", session, "@f", firm);
            // The bill line is linked through TH_BiltyNo equal to the challan, and its rent goes
            // in TH_GROSSAMOUNT. A rent of 0 writes no bill line, so the trip shows its loading
            // cost alone.
            if (rent > 0)
                Query("insert into PCSNP_TRIPHISTORY (TH_BiltyNo,TH_EntryType,TH_TripType,TH_GROSSAMOUNT,TH_Type,TH_THStatus,Session,SubFirm,Firm) values (@c,'GODOWN','PCF',@r,'BILL','C',@s,@f,@f)",
                    "@c", challan, "@r", rent, "@s", session, "@f", firm);
        }

        static DataGridView Search(SHOWPCFIFFCOFCIDATA spd)
        {
            Press(spd, "btnSEARCH");
            return C<DataGridView>(spd, "dgvPCFIFFCOENTRY");
        }

        static string[] Column(DataGridView g, string name) =>
            g.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[name].FormattedValue.ToString()).ToArray();

        [Fact]
        public void SearchByDatesAndPartyShowsProfitOrLoss()
        {
            LOGIN login = LoggedIn();
            Query("insert into TELRONO_PARTYMASTER (PartyId,PartyName) values ('SPDP1','SPDP1 NAME')");
            Trip(login, "SPDC1", "02/08/2026", "SPDP1", 1000, 5000);
            Trip(login, "SPDC2", "20/08/2026", "SPDP1", 500, 0);
            // SPDC3 falls inside the first date range but belongs to another party. SPDC2 belongs
            // to the party but falls outside that range.
            Trip(login, "SPDC3", "03/08/2026", "SPDP2", 100, 100);
            SHOWPCFIFFCOFCIDATA spd = Open(login);

            C<MaskedTextBox>(spd, "maskedTBFromDate").Text = "01/08/2026";
            C<MaskedTextBox>(spd, "maskedTBToDate").Text = "05/08/2026";
            Assert.Equal(new[] { "SPDC1", "SPDC3" }, Column(Search(spd), "TH_ChallanNo"));

            // Blank dates drop the date filter, which is why SPDC2 appears in the party search
            // below.
            C<MaskedTextBox>(spd, "maskedTBFromDate").Text = "";
            C<MaskedTextBox>(spd, "maskedTBToDate").Text = "";
            var name = C<TextBox>(spd, "txtPARTYNAME");
            // Typed into the box, and its first listed party taken with Enter there.
            name.Focus();
            name.Text = "SPDP1 NAME";
            Raise(name, "KeyUp", new KeyEventArgs(Keys.E));
            Raise(name, "KeyDown", new KeyEventArgs(Keys.Return));
            // Picking the party fills the hidden id box, and the search filters on that id.
            Assert.Equal("SPDP1", C<TextBox>(spd, "txtPARTYID").Text);
            DataGridView grid = Search(spd);
            Assert.Equal(new[] { "SPDC1", "SPDC2" }, Column(grid, "TH_ChallanNo"));
            // NetAmount is rent minus loading: SPDC1 gives 5000 − 1000 = 4000, and SPDC2, with no
            // bill line, gives 0 − 500 = −500.
            Assert.Equal(new[] { 4000m, -500m }, Column(grid, "NetAmount").Select(decimal.Parse));
            // NetType is P for a positive net and L for a negative one.
            Assert.Equal(new[] { "P", "L" }, Column(grid, "NetType"));

            // A name typed over the picked one, not picked from its list, takes the party out of the filter.
            name.Text = "NO SUCH PARTY";
            Raise(name, "KeyUp", new KeyEventArgs(Keys.Y));
            // A name matching no party leaves the pick list hidden.
            Assert.False(Shown(C<DataGridView>(spd, "dgvBillToList")));
            Raise(name, "Leave", EventArgs.Empty);
            Assert.Equal("", C<TextBox>(spd, "txtPARTYID").Text);
        }

        [Fact]
        public void SearchWithNoMatchShowsNone()
        {
            LOGIN login = LoggedIn();
            Trip(login, "SPDC4", "10/06/2026", "SPDP4", 100, 300);
            SHOWPCFIFFCOFCIDATA spd = Open(login);
            C<TextBox>(spd, "txtCHALLANNO").Text = "SPDC4";
            // The challan filter alone finds the trip, and an unknown challan then empties the
            // grid.
            Assert.Equal(1, Search(spd).Rows.Count);
            C<TextBox>(spd, "txtCHALLANNO").Text = "SPD-NO-SUCH";
            Assert.Equal(0, Search(spd).Rows.Count);
        }

        [Fact]
        public void ExportWritesTheGridRows()
        {
            LOGIN login = LoggedIn();
            Trip(login, "SPDC5", "11/07/2026", "SPDP5", 200, 900);
            Trip(login, "SPDC6", "12/07/2026", "SPDP5", 700, 0);
            SHOWPCFIFFCOFCIDATA spd = Open(login);
            C<TextBox>(spd, "txtVEHICLENO").Text = "SPD-VEH";
            C<MaskedTextBox>(spd, "maskedTBFromDate").Text = "11/07/2026";
            C<MaskedTextBox>(spd, "maskedTBToDate").Text = "12/07/2026";
            // Vehicle and dates narrow the grid to SPDC5 (900 − 200 = 700, P) and SPDC6 (0 − 700,
            // L).
            DataGridView grid = Search(spd);
            // The workbook's Windows path as it lies in the run folder.
            string path = Get<string>(spd, "gridoneexcelpath").Replace('\\', '/');
            // The old file is deleted first, so the workbook read below must be a new one.
            File.Delete(path);
            // Opening the workbook needs a desktop handler; under Mono here there is none.
            try { Press(spd, "btnEXCEL"); } catch (Win32Exception) { }

            using (var wb = new XLWorkbook(path))
            {
                IXLWorksheet ws = wb.Worksheet("ENTRY");
                Assert.Equal("TH_ChallanNo", ws.Cell(1, 10).GetString());
                // Row 1 holds the headers, and data starts at row 2. A last used row of count + 1
                // means no extra rows were written.
                Assert.Equal(grid.Rows.Count + 1, ws.LastRowUsed().RowNumber());
                for (int i = 0; i < grid.Rows.Count; i++)
                {
                    // Columns 10, 3, 33 and 34 hold the challan, bill-to name, net amount and net
                    // type.
                    Assert.Equal(Column(grid, "TH_ChallanNo")[i], ws.Cell(i + 2, 10).GetString());
                    Assert.Equal(Column(grid, "TH_BillToName")[i], ws.Cell(i + 2, 3).GetString());
                    Assert.Equal(decimal.Parse(Column(grid, "NetAmount")[i]), decimal.Parse(ws.Cell(i + 2, 33).GetString()));
                    Assert.Equal(Column(grid, "NetType")[i], ws.Cell(i + 2, 34).GetString());
                }
            }
        }
    }
}
