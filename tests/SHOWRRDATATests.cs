/*
 * Exercises the RR detail screen. RR seeds one allotment row per centre for an RR number and,
 * optionally, three RR trips and one expense line. Found opens the screen from the login menu and
 * picks that RR in FINDRRENTRY by double-clicking its only row. Export deletes the workbook at the
 * path held in the named field, presses the button and opens the file that was written. The tests
 * check both grids, the layout of the detail and payment workbooks, and the message shown when
 * there is nothing to export.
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
    public class SHOWRRDATATests
    {
        // An RR allotted to PCF and IFFCO on one rake; with trips, three RR trips (one with no bag,
        // weight or unloading figures) and one RR expense line.
        static void RR(LOGIN login, string rr, bool trips)
        {
            string session = login.label13.Text, firm = login.Text.Substring(login.Text.IndexOf("->") + 2);
            // Both allotments share the rake SRR RACK, the FNR number "FNR-" + rr and 600 bags of
            // 50 kg.
            foreach (string centre in new[] { "PCF", "IFFCO" })
                Query("insert into PCSNP_TRIPHISTORY (TH_No,TH_PahunchNo,TH_Date,TH_FLocation,TH_Wagon,TH_TMaterial,TH_BAGKG,TH_BAG,TH_Weight,TH_TripType,TH_IssueWeight,TH_Type,TH_THStatus,Session,SubFirm,Firm) " +
                    "values (@rr,@fnr,'2026-08-01','SRR RACK','42','UREA',50,600,30,@c,15,'RR Allotment','C',@s,@f,@f)",
                    "@rr", rr, "@fnr", "FNR-" + rr, "@c", centre, "@s", session, "@f", firm);
            if (!trips) return;
            // SRRC1 is PVT/GODOWN/PCF with 100 bags, 300 unloading and 1000 katt. SRRC2 is
            // SELF/GODOWN/IFFCO with 200 bags, 600 unloading and 2000 katt. SRRC3 is
            // PVT/DIRECT/PCF with nulls and 500 katt.
            Query("insert into PCSNP_TRIPHISTORY (TH_No,TH_Date,TH_ChallanNo,TH_VehicleNo,TH_VehicleType,TH_EntryType,TH_TripType,TH_BAG,TH_Weight,TH_UnLoadingRate,TH_UnLoadingAmount,TH_KattAmt,TH_Type,TH_THStatus,Session,SubFirm,Firm) values " +
                "(@rr,'2026-08-01','SRRC1','SRR-V1','PVT','GODOWN','PCF',100,5,3,300,1000,'RR TRIP','C',@s,@f,@f)," +
                "(@rr,'2026-08-02','SRRC2','SRR-V2','SELF','GODOWN','IFFCO',200,10,3,600,2000,'RR TRIP','C',@s,@f,@f)," +
                "(@rr,'2026-08-02','SRRC3','SRR-V1','PVT','DIRECT','PCF',NULL,NULL,NULL,NULL,500,'RR TRIP','C',@s,@f,@f)",
                "@rr", rr, "@s", session, "@f", firm);
            // The expense line is 300 bags at rate 2, giving 600 for PCF.
            Query("insert into PCSNP_RREXPENSES (RRNO,ExpensesType,BAG,RATE,TOTALAMOUNT,Type,Status,Session,SubFirm,Firm) values (@rr,'RACK SHUNTING',300,2,600,'PCF','C',@s,@f,@f)",
                "@rr", rr, "@s", session, "@f", firm);
        }

        // The screen as LOGIN opens it, with the RR picked in its find screen.
        static SHOWRRDATA Found(LOGIN login, string rr)
        {
            Press(login, "rRDETAILToolStripMenuItem");
            SHOWRRDATA srr = OpenForm<SHOWRRDATA>();
            Press(srr, "pbFINDENTRY");
            FINDRRENTRY find = OpenForm<FINDRRENTRY>();
            Get<TextBox>(find, "txtSEARCH").Text = rr;
            // Exactly one match is required, so the double-click on row 0 picks this RR.
            Assert.Equal(1, Get<DataGridView>(find, "dgvENTRY").Rows.Count);
            // The event arguments are (column 0, row 0).
            Raise(Get<DataGridView>(find, "dgvENTRY"), "CellDoubleClick", new DataGridViewCellEventArgs(0, 0));
            return srr;
        }

        // The workbook a button writes, read from the run folder; opening it needs a desktop handler, which Mono here lacks.
        static XLWorkbook Export(SHOWRRDATA srr, string button, string pathfield)
        {
            // Backslashes become forward slashes so the Windows-style path names the file in the
            // run folder.
            string path = Get<string>(srr, pathfield).Replace('\\', '/');
            File.Delete(path);
            try { Press(srr, button); } catch (Win32Exception) { }
            // The XLWorkbook constructor throws if the button wrote no file.
            return new XLWorkbook(path);
        }

        static string[] Column(DataGridView g, string name) =>
            g.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[name].FormattedValue.ToString()).ToArray();

        [Fact]
        public void FindingAnRRFillsBothGrids()
        {
            LOGIN login = LoggedIn();
            RR(login, "SRR-1", true);
            SHOWRRDATA srr = Found(login, "SRR-1");
            Assert.Equal("SRR-1", Get<TextBox>(srr, "txtRRNO").Text);
            Assert.Equal(new[] { "SRRC1", "SRRC2", "SRRC3" }, Column(Get<DataGridView>(srr, "dgvRRONE"), "TH_ChallanNo"));
            // The payment grid puts SRR-V1's two challans before SRR-V2's, the same vehicle order
            // the payment workbook shows.
            Assert.Equal(new[] { "SRRC1", "SRRC3", "SRRC2" }, Column(Get<DataGridView>(srr, "dgvRRVEHICLEPAYMENT"), "TH_ChallanNo"));
        }

        [Fact]
        public void DetailWorkbookHasAllotmentTripsTotalsAndExpenses()
        {
            LOGIN login = LoggedIn();
            RR(login, "SRR-2", true);
            SHOWRRDATA srr = Found(login, "SRR-2");
            using (XLWorkbook wb = Export(srr, "btnEXCELRRDETAIL", "rrdetailexcelpath"))
            {
                IXLWorksheet ws = wb.Worksheet("RR");
                // Fixed cells: B2 holds the rake, B5 the material with its bag weight, A7 and A8
                // the centres, and row 9 the RR and FNR numbers. Row 10 holds the headings, and
                // trips start at row 11.
                Assert.Equal("SRR RACK", ws.Cell("B2").GetString());
                Assert.Equal("UREA - 50 Kg", ws.Cell("B5").GetString());
                Assert.Equal(new[] { "PCF", "IFFCO" }, new[] { ws.Cell("A7").GetString(), ws.Cell("A8").GetString() });
                Assert.Equal("RR No. - SRR-2", ws.Cell("A9").GetString());
                Assert.Equal("FNR No. - FNR-SRR-2", ws.Cell("I9").GetString());
                Assert.Equal("CHALLAN NO", ws.Cell("D10").GetString());
                Assert.Equal(new[] { "SRRC1", "SRRC2", "SRRC3" }, new[] { 11, 12, 13 }.Select(r => ws.Cell(r, 4).GetString()));
                // Bag totals by entry type, then by centre.
                var totals = ws.Column(1).CellsUsed().Where(c => c.GetString() == "Total").Select(c => c.CellRight().GetDouble()).ToArray();
                // Each total is 100 + 200 = 300 bags. SRRC3's null bags add nothing.
                Assert.Equal(new[] { 300.0, 300.0 }, totals);
                IXLCell heading = ws.Column(5).CellsUsed().Single(c => c.GetString() == "SRR RACK EXPENSES");
                // Only cells below the heading and the row after it are taken, skipping the
                // expense table's header line.
                var expenses = ws.Column(5).CellsUsed().Where(c => c.Address.RowNumber > heading.Address.RowNumber + 1).Select(c => c.GetString()).ToList();
                Assert.Contains("GODOWN PVT UNLOADING", expenses);
                Assert.Contains("RACK SHUNTING", expenses);
                Assert.Contains("PVT VEH RENT DIRECT", expenses);
                Assert.Contains("SELF VEH RENT GODOWN", expenses);
                Assert.Equal(2, expenses.Count(e => e == "TOTAL"));
                IXLCell total = ws.Column(5).CellsUsed().First(c => c.GetString() == "TOTAL");
                // The first TOTAL's value, three cells to the right, is a formula summing column H
                // rather than a fixed number.
                Assert.StartsWith("SUM(H", total.CellRight(3).FormulaA1);
            }
        }

        [Fact]
        public void PaymentWorkbookHasThePaymentRows()
        {
            LOGIN login = LoggedIn();
            RR(login, "SRR-3", true);
            SHOWRRDATA srr = Found(login, "SRR-3");
            using (XLWorkbook wb = Export(srr, "btnEXCELRRPAYMENT", "rrpaymentexcelpath"))
            {
                IXLWorksheet ws = wb.Worksheet("RR VEHICLE PAYMENT");
                Assert.Equal("SRR RACK", ws.Cell("A1").GetString());
                Assert.Equal("RR NO. - SRR-3", ws.Cell("A2").GetString());
                Assert.Equal("RENT", ws.Cell("J4").GetString());
                // Rows 5 to 7 hold the payments, with the vehicle in column C.
                Assert.Equal(new[] { "SRR-V1", "SRR-V1", "SRR-V2" }, new[] { 5, 6, 7 }.Select(r => ws.Cell(r, 3).GetString()));
                // The rents 1000, 500 and 2000 are the seeded TH_KattAmt values of SRRC1, SRRC3
                // and SRRC2.
                Assert.Equal(new[] { 1000.0, 500.0, 2000.0 }, new[] { 5, 6, 7 }.Select(r => ws.Cell(r, 10).GetDouble()));
                // The last payment row is the last used row, so no total row follows.
                Assert.Equal(7, ws.LastRowUsed().RowNumber());
            }
        }

        [Fact]
        public void RRWithoutTripsExportsNothingAndSaysSo()
        {
            LOGIN login = LoggedIn();
            RR(login, "SRR-4", false);
            SHOWRRDATA srr = Found(login, "SRR-4");
            Assert.Equal(0, Get<DataGridView>(srr, "dgvRRONE").Rows.Count);
            string path = Get<string>(srr, "rrdetailexcelpath").Replace('\\', '/');
            File.Delete(path);
            // No try block is needed here, since no file is written and so none is opened.
            Press(srr, "btnEXCELRRDETAIL");
            // The message box text is captured by TestSupport's timer into Messages.
            Assert.Contains("NO RR TRIP TO EXPORT", Messages);
            Assert.False(File.Exists(path));
        }
    }
}
