/*
 * Tests of the report screens each seed TELRONO_TRIPHISTORY or TELRONO_SETTBILLMASTER rows dated
 * in February 2027, for session 2026-2027 and the test firm, then open the screen from LOGIN, set
 * its filters and press Show. The ReportDocument taken from the viewer's CrystalReportViewer is
 * then checked for its file path, data rows and parameters. Row builds a parameterised insert from
 * name/value pairs, Screen opens the screen and sets its dates, and Show keeps the new viewer in a
 * static field that Escape later closes. Most tests end with a filter that matches nothing, where
 * Show gives a null report. The voucher reports instead give an empty table with DATAFOUND set to
 * "N".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using TRANSPORTMANAGEMENTSOFTWARE.REPORT;
using Xunit;
using static TRANSPORTMANAGEMENTSOFTWARE.TESTS.TestSupport;

namespace TRANSPORTMANAGEMENTSOFTWARE.TESTS
{
    // Each report screen as LOGIN opens it, its filters set, Show pressed, and the rows and
    // parameters its viewer hands the report stand-in.
    public class REPORTSTests
    {
        /// <summary>
        /// Firm is the default firm and sub-firm of every row, and Unit2 is a second sub-firm that
        /// the sub-firm filters must tell apart from it.
        /// </summary>
        const string Firm = "DEMO TRANSPORT CO", Unit2 = "DEMO TRANSPORT CO UNIT-2";

        // A current TELRONO_TRIPHISTORY row of this session and firm on the date, with the given TH_ columns.
        static void Row(int date, params object[] cv)
        {
            // These defaults go on every row, and later pairs can override them, for example
            // "THStatus","D" replaces the 'C' status.
            var v = new Dictionary<string, object> { ["TH_Date"] = D(date), ["Session"] = "2026-2027", ["Firm"] = Firm, ["SubFirm"] = Firm, ["TH_THStatus"] = "C" };
            // The arguments alternate name and value. Each name gets a TH_ prefix except SubFirm,
            // so ("No","RS-1") sets TH_No and ("SubFirm",Unit2) replaces the default sub-firm.
            for (int i = 0; i < cv.Length; i += 2) v[(string)cv[i] == "SubFirm" ? "SubFirm" : "TH_" + cv[i]] = cv[i + 1];
            // The column list and the parameter names come from the same keys in the same order,
            // and each value is passed after its "@" name.
            Query("insert into TELRONO_TRIPHISTORY (" + string.Join(",", v.Keys) + ") values (" + string.Join(",", v.Keys.Select(k => "@" + k)) + ")",
                v.SelectMany(p => new object[] { "@" + p.Key, p.Value }).ToArray());
        }

        /// <summary>
        /// Every settlement gets prefix RST, mode CASH, amount 300 and status DONE, and only the
        /// number, date, form and type vary. The reprint test reads that CASH back from a
        /// subreport.
        /// </summary>
        static void Sett(string no, int date, string form, string type) =>
            Query("insert into TELRONO_SETTBILLMASTER (SETTBILLPREFIX,SETTBILLNO,SETTBILLDATE,SETTDBTYPE,SETTBILLMODE,SETTBILLAMOUNT,SETTFORM,SETTBILLSTATUS,SESSION,SUBFIRM,FIRM) values ('RST',@no,@d,@t,'CASH',300,@f,'DONE','2026-2027',@sf,@sf)",
                "@no", no, "@d", D(date), "@t", type, "@f", form, "@sf", Firm);

        // The test rows' days, in February 2027.
        static DateTime D(int day) => new DateTime(2027, 2, day);

        // The screen as LOGIN opens it, on the days given.
        static Form Screen(string item, int from = 0, int to = 0)
        {
            LOGIN login = LoggedIn();
            Press(login, item);
            // The screen just opened is taken to be the last open form owned by LOGIN.
            Form f = Application.OpenForms.Cast<Form>().Last(x => x.Owner == login);
            if (from > 0) Dates(f, from, to);
            return f;
        }

        static void Dates(Form f, int from, int to)
        {
            Get<DateTimePicker>(f, "dtpFROM").Value = D(from);
            Get<DateTimePicker>(f, "dtpTO").Value = D(to);
        }

        static void Put(Form f, string control, string text) => Get<Control>(f, control).Text = text;

        /// <summary>
        /// Set by each Show and closed by Escape, so Escape always acts on the latest viewer.
        /// </summary>
        static Form viewer;

        // Show pressed, then the report the new viewer holds (null when it shows none).
        static ReportDocument Show<V>(Form f, string button = "btnSHOW") where V : Form
        {
            // A viewer must open with no message even when nothing matches, and clearing first
            // limits the Empty check to this press.
            Messages.Clear();
            Press(f, button);
            viewer = OpenForm<V>();
            Assert.True(viewer.Visible);
            Assert.Empty(Messages);
            // The "as" cast gives null when the viewer holds no ReportDocument, which is what the
            // no-match asserts expect.
            return Get<CrystalReportViewer>(viewer, "crystalReportViewer1").ReportSource as ReportDocument;
        }

        static string[] Col(ReportDocument rd, string col) => rd.DataSourceTable.Rows.Cast<DataRow>().Select(r => r[col].ToString()).ToArray();

        /// <summary>
        /// Used where the report's row order is not under test.
        /// </summary>
        static string[] Sorted(ReportDocument rd, string col) => Col(rd, col).OrderBy(x => x).ToArray();

        /// <summary>
        /// First throws if the report lacks the parameter, which fails the test.
        /// </summary>
        static string Param(ReportDocument rd, string name) => Convert.ToString(rd.ParameterValues.First(p => p.Key == name).Value);

        // Escape asks, and OK closes the viewer.
        static void Escape()
        {
            // OK is set before the key press, so the close question is answered and the viewer is
            // disposed.
            Answer = DialogResult.OK;
            Raise(viewer, "KeyDown", new KeyEventArgs(Keys.Escape));
            Assert.Contains("DO YOU WANT TO CLOSE ?", Messages);
            Assert.True(viewer.IsDisposed);
        }

        [Fact]
        public void SaleListsCompletedBillsOfPartyInRange()
        {
            // RS-2 is excluded by its 'D' status under COMPLETED, and RS-3 by its date on the 9th,
            // outside the 1st to the 5th, which leaves only RS-1.
            Row(2, "No", "RS-1", "Type", "BILL", "BillToId", "RPTSALE1");
            Row(3, "No", "RS-2", "Type", "BILL", "BillToId", "RPTSALE1", "THStatus", "D");
            Row(9, "No", "RS-3", "Type", "BILL", "BillToId", "RPTSALE1");
            Form f = Screen("sALEREPORTToolStripMenuItem", 1, 5);
            Put(f, "txtBILLTOID", "RPTSALE1");
            Put(f, "cmbSTATUS", "COMPLETED");
            ReportDocument rd = Show<SALEREPORTFORM>(f);
            Assert.EndsWith("SALEREPORT.rpt", rd.FilePath);
            Assert.Equal(new[] { "RS-1" }, Col(rd, "TH_No"));
            Assert.Contains("BILL TO : RPTSALE1", Param(rd, "RPHeader"));
            Escape();
            Put(f, "txtBILLTOID", "RPTNOSUCH");
            Assert.Null(Show<SALEREPORTFORM>(f));
        }

        [Fact]
        public void BillHistoryByBillTypeAndClaims()
        {
            // With status ALL, the 'D' row RB-2 is listed alongside RB-1, and the report file is
            // named after the bill type.
            Row(10, "No", "RB-1", "Type", "BILL", "BillType", "PCF-RACK", "BillToId", "RPTBH1");
            Row(10, "No", "RB-2", "Type", "BILL", "BillType", "PCF-RACK", "BillToId", "RPTBH1", "THStatus", "D");
            Row(10, "No", "RB-4", "Type", "CLAIM", "BillType", "FCI MDM-CLAIM", "BillToId", "RPTBH1");
            Form f = Screen("bILLHISTORYREPORTToolStripMenuItem", 10, 10);
            Put(f, "txtBILLTOID", "RPTBH1");
            Put(f, "cmbBILLTYPE", "PCF-RACK");
            Put(f, "cmbSTATUS", "ALL");
            ReportDocument rd = Show<BILLHISTORYFORM>(f);
            Assert.EndsWith("PCF-RACKDETAILEDREPORT.rpt", rd.FilePath);
            Assert.Equal(new[] { "RB-1", "RB-2" }, Sorted(rd, "TH_No"));
            Assert.Contains("BILL TYPE : PCF-RACK", Param(rd, "RPHeader"));
            // The claim bill type finds the CLAIM row RB-4, and SAMITI-RACK matches no row.
            Put(f, "cmbBILLTYPE", "FCI MDM-CLAIM");
            Assert.Equal(new[] { "RB-4" }, Col(Show<BILLHISTORYFORM>(f), "TH_No"));
            Put(f, "cmbBILLTYPE", "SAMITI-RACK");
            Assert.Null(Show<BILLHISTORYFORM>(f));
        }

        [Fact]
        public void DaybookHeadReceiptsWithOrWithoutDates()
        {
            // The party name the report shows comes from this TELRONO_PARTYMASTER row.
            Query("insert into TELRONO_PARTYMASTER (PartyId,PartyName) values ('RPTDB1','RPT DAYBOOK PARTY')");
            Row(12, "No", "RD-1", "Type", "RECEIPT", "TripType", "RPTHEAD", "BillToId", "RPTDB1");
            Row(12, "No", "RD-2", "Type", "PAYMENT", "TripType", "RPTHEAD", "BillToId", "RPTDB1");
            Row(20, "No", "RD-3", "Type", "RECEIPT", "TripType", "RPTHEAD", "BillToId", "RPTDB1");
            // From the 11th to the 13th, the RECEIPT rows give only RD-1, since RD-2 is a payment
            // and RD-3 falls on the 20th.
            Form f = Screen("dAYBOOKHEADREPORTToolStripMenuItem", 11, 13);
            Put(f, "txtLEDGERID", "RPTDB1");
            Put(f, "cmbDBHEAD", "RPTHEAD");
            Put(f, "cmbDATATYPE", "RECEIPT");
            ReportDocument rd = Show<DAYBOOKHEADREPORTFORM>(f);
            Assert.Equal(new[] { "RD-1" }, Col(rd, "TH_No"));
            Assert.Equal(new[] { "RPT DAYBOOK PARTY" }, Col(rd, "PartyName"));
            // cmbWD "N" drops the date range, so RD-3 joins RD-1.
            Put(f, "cmbWD", "N");
            Assert.Equal(new[] { "RD-1", "RD-3" }, Sorted(Show<DAYBOOKHEADREPORTFORM>(f), "TH_No"));
            Put(f, "txtVEHICLENO", "RPTNOVEHICLE");
            Assert.Null(Show<DAYBOOKHEADREPORTFORM>(f));
        }

        [Fact]
        public void SettlementsOfRangeInNumberOrder()
        {
            // RST8's form OTHER keeps it out. RST9 must come before RST10, an order that a plain
            // string sort would reverse.
            Sett("RST10", 14, "DB SETTLEMENT", "RPTRECEIPT");
            Sett("RST9", 14, "AR SETTLEMENT", "RPTRECEIPT");
            Sett("RST8", 14, "OTHER", "RPTRECEIPT");
            Form f = Screen("sETTLEMENTREPORTToolStripMenuItem", 14, 15);
            ReportDocument rd = Show<SETTLEMENTREPORTFORM>(f);
            Assert.EndsWith("\\SETTLEMENTREPORT.rpt", rd.FilePath);
            Assert.Equal(new[] { "RST9", "RST10" }, Col(rd, "SETTBILLNO"));
            // With a type and status chosen, the report file name is prefixed by the type.
            // CANCELLED then matches none of the DONE rows.
            Put(f, "cmbSETTTYPE", "RPTRECEIPT");
            Put(f, "cmbSTATUS", "DONE");
            Assert.EndsWith("RPTRECEIPTSETTLEMENTREPORT.rpt", Show<SETTLEMENTREPORTFORM>(f).FilePath);
            Put(f, "cmbSTATUS", "CANCELLED");
            Assert.Null(Show<SETTLEMENTREPORTFORM>(f));
        }

        [Fact]
        public void PendingTripsOfBothTypesOrTripOnly()
        {
            // PC-2 already has CTB 'Y' and is left out. The RR Trip row PC-3 with Match 'Y' counts
            // under the default type but not under TRIP.
            Row(16, "ChallanNo", "PC-1", "Type", "Trip", "Trip", "Y", "CTB", "", "CLocation", "RPTPC");
            Row(16, "ChallanNo", "PC-2", "Type", "Trip", "Trip", "Y", "CTB", "Y", "CLocation", "RPTPC");
            Row(16, "ChallanNo", "PC-3", "Type", "RR Trip", "Match", "Y", "CLocation", "RPTPC");
            Form f = Screen("tRIPNCTBPENDINGToolStripMenuItem", 16, 16);
            Put(f, "txtCENTER", "RPTPC");
            ReportDocument rd = Show<PENDINGTRIPNCTBFORM>(f);
            Assert.Equal(new[] { "PC-1", "PC-3" }, Sorted(rd, "TH_ChallanNo"));
            Put(f, "cmbTYPE", "TRIP");
            Assert.Equal(new[] { "PC-1" }, Col(Show<PENDINGTRIPNCTBFORM>(f), "TH_ChallanNo"));
            Put(f, "txtCENTER", "RPTNONE");
            Assert.Null(Show<PENDINGTRIPNCTBFORM>(f));
        }

        [Fact]
        public void TripExpensesOfChosenSubFirmOnly()
        {
            // Only RE-1 belongs to Unit2. Its Fooding of 100 is reported as total expenses
            // "100.00".
            Row(18, "No", "RE-1", "Type", "Trip", "VehicleNo", "RPTVEH1", "CLocation", "RPTEC", "Fooding", 100m, "SubFirm", Unit2);
            Row(18, "No", "RE-2", "Type", "Trip", "VehicleNo", "RPTVEH2", "CLocation", "RPTEC", "Fooding", 50m);
            Form f = Screen("tRIPEXPENSESBILLINGToolStripMenuItem", 18, 18);
            Put(f, "cmbSUBFIRM", Unit2);
            Put(f, "txtCENTER", "RPTEC");
            ReportDocument rd = Show<TRIPEXPENSESFORM>(f);
            Assert.Equal(new[] { "RPTVEH1" }, Col(rd, "TH_VehicleNo"));
            Assert.Equal(new[] { "100.00" }, Col(rd, "TH_TotalExpenses"));
            Put(f, "txtCENTER", "RPTNONE");
            Assert.Null(Show<TRIPEXPENSESFORM>(f));
        }

        // The centre-wise view sums a centre's bags and amount per rate, the route view per route and
        // rate: two rates at the centre on route F1, one on route F2, one row out of range.
        static void LabourReport<V>(string handler, string center, string kind, string col) where V : Form
        {
            // Each tuple is the day, route, bags and rate, and the amount is bags × rate. For rate
            // 5 at the centre, F1's 10 bags and F2's 4 bags give 14 bags and 70. The row on the
            // 25th is out of range.
            foreach (var r in new[] { (20, "RPTF1", 10m, 5m), (20, "RPTF2", 4m, 5m), (20, "RPTF1", 6m, 6m), (25, "RPTF1", 99m, 5m) })
                Row(r.Item1, "Type", "Trip", "CLocation", center, "FLocation", r.Item2, "BAG", r.Item3, col + "Rate", r.Item4, col + "Amount", r.Item3 * r.Item4);
            Form f = Screen(handler, 20, 20);
            Put(f, "txtCENTER", center);
            // A checked centre box picks the TRIPCENTER report, while unchecking it and giving
            // route F1 picks the route report with only F1's rows.
            Get<CheckBox>(f, "chkCENTER").Checked = true;
            ReportDocument rd = Show<V>(f);
            Assert.EndsWith("\\TRIPCENTER" + kind + "LABOURREPORT.rpt", rd.FilePath);
            Assert.Equal(new[] { "14 5 70", "6 6 36" }, Lines(rd, col));
            Get<CheckBox>(f, "chkCENTER").Checked = false;
            Put(f, "txtFROMLOCATION", "RPTF1");
            rd = Show<V>(f);
            Assert.EndsWith("\\TRIP" + kind + "LABOURREPORT.rpt", rd.FilePath);
            Assert.Equal(new[] { "10 5 50", "6 6 36" }, Lines(rd, col));
            Put(f, "txtCENTER", "RPTNONE");
            Assert.Null(Show<V>(f));
        }

        // "bags rate amount" per report row.
        static string[] Lines(ReportDocument rd, string col) => rd.DataSourceTable.Rows.Cast<DataRow>()
            .Select(r => string.Join(" ", new[] { "TH_BAG", "TH_" + col + "Rate", "TH_" + col + "Amount" }.Select(c => Convert.ToDecimal(r[c]).ToString("0.##")))).OrderBy(x => x).ToArray();

        [Fact]
        public void LoadingLabourByCentreOrRoute() => LabourReport<TRIPLOADINGLABOURFORM>("tRIPLOADINGLABOURToolStripMenuItem", "RPTLC", "LOADING", "Loading");

        [Fact]
        public void UnloadingLabourByCentreOrRoute() => LabourReport<TRIPUNLOADINGLABOURFORM>("tRIPUNLOADINGLABOURToolStripMenuItem", "RPTUC", "UNLOADING", "Unloading");

        [Fact]
        public void ReceiptVouchersOfSubFirmInNumberOrder()
        {
            // RRV8 keeps the default sub-firm and is left out. RRV9 must precede RRV10, and the
            // FIRM parameter carries the chosen sub-firm.
            Row(22, "ARReceiptNo", "RRV10", "Prefix", "RRV", "Type", "AR", "TripType", "RECEIPT", "SubFirm", Unit2);
            Row(22, "ARReceiptNo", "RRV9", "Prefix", "RRV", "Type", "AR", "TripType", "RECEIPT", "SubFirm", Unit2);
            Row(22, "ARReceiptNo", "RRV8", "Prefix", "RRV", "Type", "AR", "TripType", "RECEIPT");
            Form f = Screen("rECEIPTVOUCHERREPORTToolStripMenuItem", 22, 22);
            Put(f, "cmbSUBFIRM", Unit2);
            ReportDocument rd = Show<RECEIPTVOUCHERREPORTFORM>(f);
            Assert.Equal(new[] { "RRV9", "RRV10" }, Col(rd, "TH_ARReceiptNo"));
            Assert.Equal("Y", Param(rd, "DATAFOUND"));
            Assert.Equal(Unit2, Param(rd, "FIRM"));
            // On the 23rd nothing matches, yet a report is still shown, with an empty table and
            // DATAFOUND "N".
            Dates(f, 23, 23);
            rd = Show<RECEIPTVOUCHERREPORTFORM>(f);
            Assert.Equal(0, rd.DataSourceTable.Rows.Count);
            Assert.Equal("N", Param(rd, "DATAFOUND"));
        }

        [Fact]
        public void PaymentVouchersOfRange()
        {
            // Types PAYMENT and AS are both listed, with RPV1 ordered before RPV2.
            Row(24, "ARReceiptNo", "RPV2", "Prefix", "RPV", "Type", "PAYMENT", "SubFirm", Unit2);
            Row(24, "ARReceiptNo", "RPV1", "Prefix", "RPV", "Type", "AS", "SubFirm", Unit2);
            Form f = Screen("pAYMENTVOUCHERREPORTToolStripMenuItem", 24, 25);
            Put(f, "cmbSUBFIRM", Unit2);
            ReportDocument rd = Show<PAYMENTVOUCHERREPORTFORM>(f);
            Assert.Equal(new[] { "RPV1", "RPV2" }, Col(rd, "TH_ARReceiptNo"));
            Assert.Equal("Y", Param(rd, "DATAFOUND"));
            Dates(f, 25, 25);
            Assert.Equal("N", Param(Show<PAYMENTVOUCHERREPORTFORM>(f), "DATAFOUND"));
        }

        [Fact]
        public void ReceiptEntryReprintsSavedVoucher()
        {
            Query("insert into TELRONO_PARTYMASTER (PartyId,PartyName) values ('RPTRP1','RPT REPRINT PARTY')");
            Row(27, "ARReceiptNo", "RRP1", "Type", "RECEIPT", "BillToId", "RPTRP1", "AMOUNT", 300m);
            // A payment with the same number and date is not printed on the receipt.
            Row(27, "ARReceiptNo", "RRP1", "Type", "PAYMENT", "BillToId", "RPTRP2", "AMOUNT", 100m);
            Query("insert into TELRONO_PARTYMASTER (PartyId,PartyName) values ('RPTRP2','RPT PAYMENT PARTY')");
            // This settlement has the voucher's number and date, and its mode CASH appears in the
            // first subreport.
            Sett("RRP1", 27, "DB SETTLEMENT", "RECEIPT");
            // The receipt entry screen is opened without dates, and the voucher is printed with
            // btnREPRINT instead of Show.
            Form f = Screen("btnRECEIPTENTRY");
            Put(f, "txtVOUCHERNO", "RRP1");
            ReportDocument rd = Show<REPRINTRECEIPTPAYMENTFORM>(f, "btnREPRINT");
            Assert.EndsWith("GA5-AR1-RECEIPT.rpt", rd.FilePath);
            // Only the receipt's party is printed, and PRINTIMAGE is "False".
            Assert.Equal(new[] { "RPT REPRINT PARTY" }, Col(rd, "PartyName"));
            Assert.Equal(new[] { "CASH" }, Col(rd.Subreports[0], "SETTBILLMODE"));
            Assert.Equal("False", Param(rd, "PRINTIMAGE"));
            Escape();
            Put(f, "txtVOUCHERNO", "RRPNONE");
            Assert.Null(Show<REPRINTRECEIPTPAYMENTFORM>(f, "btnREPRINT"));
        }
    }
}
