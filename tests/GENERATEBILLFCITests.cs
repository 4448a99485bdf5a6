/*
 * Drives the FCI billing screen through its three tabs and checks what each save writes to
 * PCSNP_TRIPHISTORY: a claim memo built from completed challans, a Form-A bill raised from a saved
 * claim, and a depot sale bill. Each test opens the screen from the logged-in menu with a fresh
 * bill-to party and seeds trip rows straight into the table. It then types into named controls,
 * presses buttons and raises events by name. The helpers build on each other: SaveFormA needs the
 * claim number that SaveClaim returns, and the checks read rows back by bill type, row type and
 * number.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static TRANSPORTMANAGEMENTSOFTWARE.TESTS.TestSupport;

namespace TRANSPORTMANAGEMENTSOFTWARE.TESTS
{
    public class GENERATEBILLFCITests
    {
        // The screen as LOGIN opens it from its menu, with a bill-to ledger of its own.
        static GENERATEBILLFCI Open(string party)
        {
            // The party row is deleted before it is inserted, so a rerun leaves exactly one ledger
            // row with that id; the id also serves as the name.
            Query("delete from TELRONO_PARTYMASTER where PartyId=@id", "@id", party);
            Query("insert into TELRONO_PARTYMASTER (PartyId,PartyName) values (@id,@id)", "@id", party);
            LOGIN login = LoggedIn();
            Press(login, "gENERATEBILLFCIToolStripMenuItem");
            var f = Get<GENERATEBILLFCI>(login, "gENERATEBILLFCI");
            Assert.True(f.Visible);
            // No is the reply given to the screen's yes/no prompts from here on;
            // EachTabPrintsItsSavedBill switches it to Yes before it captures printed output.
            Answer = DialogResult.No;
            return f;
        }

        /// <summary>
        /// Setting a control's Text fires its TextChanged handlers as typing would, which is how
        /// the totals on screen get recomputed; the second overload reads the text back.
        /// </summary>
        static void Text(Form f, string box, string text) => Get<Control>(f, box).Text = text;
        static string Text(Form f, string box) => Get<Control>(f, box).Text;
        /// <summary>
        /// Selects a page of the gunaTCFCI tab control by the page's control name.
        /// </summary>
        static void Tab(Form f, string page) => Get<TabControl>(f, "gunaTCFCI").SelectedTab = Get<TabPage>(f, page);

        /// <summary>
        /// Rows are ordered by TH_ID, so line order can be compared with the order in which
        /// challans were added.
        /// </summary>
        static DataTable Rows(string billtype, string type, string no) =>
            Query("select * from PCSNP_TRIPHISTORY where TH_BillType=@bt and TH_Type=@t and TH_No=@no order by TH_ID", "@bt", billtype, "@t", type, "@no", no);

        /// <summary>
        /// Returns the TH_CTB mark of the first trip row carrying the challan number; the tests
        /// expect Y while a claim holds the challan and an empty string once it is released.
        /// </summary>
        static string Challan(string no) =>
            Query("select TH_CTB,TH_CTBNo from PCSNP_TRIPHISTORY where TH_ChallanNo=@no", "@no", no).Rows[0]["TH_CTB"].ToString();

        // Two challans of the firm (100 bags of 50 kg each) claimed on the first tab at a fare of 123.45; returns the claim number.
        static string SaveClaim(GENERATEBILLFCI f, string party, params string[] challans)
        {
            AddClaimLines(f, challans);
            Text(f, "txtONEBILLTOID", party);
            Text(f, "txtONEBILLTONAME", party);
            Text(f, "cmbONEFROMMONTH", "April");
            Press(f, "btnSAVE");
            // The claim number is found through its first line, a completed CLAIM row whose bilty
            // number is the first challan.
            return Query("select TH_No from PCSNP_TRIPHISTORY where TH_BiltyNo=@ch and TH_Type='CLAIM' and TH_THStatus='C'", "@ch", challans[0]).Rows[0][0].ToString();
        }

        static void AddClaimLines(GENERATEBILLFCI f, params string[] challans)
        {
            // Firm and session are read from the screen's private fields, so the seeded rows fall
            // in the firm and session the screen works in.
            string firm = Get<string>(f, "organization"), session = Get<string>(f, "session");
            foreach (string ch in challans)
            {
                // Each challan is seeded as a completed ('C') trip of 100 bags at 50 kg and weight
                // 5, with its number also in TH_No and TH_BiltyNo. Its entry type, trip type and
                // type are copied from the screen's current combo choices.
                Query("insert into PCSNP_TRIPHISTORY (TH_No,TH_ChallanNo,TH_BiltyNo,TH_Date,TH_VehicleNo,TH_VehicleType,TH_CLocation,TH_FLocation,TH_TLocation,TH_TMaterial,TH_BAGKG,TH_BAG,TH_Weight,TH_ACTKM," +
                    "TH_EntryType,TH_TripType,TH_Type,TH_THStatus,Session,SubFirm,Firm) values (@ch,@ch,@ch,@d,'MH40AB1234','10W','NAGPUR','FCI GODAM','WARDHA','RICE',50,100,5,40,@et,@tt,@ty,'C',@s,@f,@f)",
                    "@ch", ch, "@d", new DateTime(2026, 4, 5), "@et", Text(f, "cmbONEENTRYTYPE"), "@tt", Text(f, "cmbONETRIPTYPE"), "@ty", Text(f, "cmbONETYPE"), "@s", session, "@f", firm);
                Text(f, "txtONECHALLANNO", ch);
                // Leaving the challan box makes the screen look the challan up; the vehicle number
                // appearing proves it found the seeded row before any fare is entered.
                Raise(Get<Control>(f, "txtONECHALLANNO"), "Leave", EventArgs.Empty);
                Assert.Equal("MH40AB1234", Text(f, "txtONEVEHICLENO"));
                // At 123.45 a line of weight 5 is worth 5 x 123.45 = 617.25, the per-line gross
                // the tests check.
                Text(f, "txtONEPMTFAIR", "123.45");
                Press(f, "btnONEADD");
            }
        }

        // A Form-A bill raised from the claim with a charge of +2.5 %.
        static void SaveFormA(GENERATEBILLFCI f, string no)
        {
            Tab(f, "tbpFCIFORMA");
            Text(f, "txtTWOCLAIMNO", no);
            Press(f, "btnCLAIMDETAIL");
            // Two lines of 617.25 give a gross of 1234.50 on the Form-A tab.
            Assert.Equal(1234.50, double.Parse(Text(f, "txtTWOGAMOUNT")));
            Text(f, "cmbTWOOTHCHGAL", "+");
            Text(f, "txtTWOEXTRALABEL1", "2.5");
            // 2.5 % of 1234.50 is 30.8625, shown rounded to two places as 30.86.
            Assert.Equal("30.86", Text(f, "txtTWOOTHCHG"));
            Press(f, "btnSAVE");
        }

        // A sale bill of two depot lines on the third tab.
        static void SaveSale(GENERATEBILLFCI f, string no, string party)
        {
            Tab(f, "tbpFCISALE");
            Text(f, "txtTHREEBILLNO", no);
            Text(f, "txtTHREEBILLTOID", party);
            Text(f, "txtTHREEBILLTONAME", party);
            Text(f, "cmbTHREEMONTH", "April");
            Text(f, "txtTHREECENTER", "NAGPUR");
            Text(f, "txtTHREEMATERIAL", "RICE");
            // Each array fills the six line boxes in the order of boxes below: depot, despatched
            // bags, despatched quantity, received bags, received quantity and amount.
            foreach (var line in new[] { new[] { "DEPOT A", "100", "5", "98", "4.9", "1000" }, new[] { "DEPOT B", "60", "3", "60", "3", "600.50" } })
            {
                string[] boxes = { "txtTHREEDEPOTNAME", "txtTHREEDESPATCHEDBAGS", "txtTHREEDESPATCHEDQTY", "txtTHREERECEIVEDBAGS", "txtTHREERECEIVEDQTY", "txtTHREEGAMOUNT" };
                for (int i = 0; i < boxes.Length; i++) Text(f, boxes[i], line[i]);
                Press(f, "btnTHREEADD");
            }
            // 1000 + 600.50 = 1600.5, shown without a trailing zero.
            Assert.Equal("1600.5", Text(f, "txtTHREETOTAMOUNT"));
            Press(f, "btnSAVE");
        }

        [Fact]
        public void ClaimSavedFromTwoChallansAndTheNextNumber()
        {
            var f = Open("FCIPARTY1");
            // The number shown before saving is kept, to compare with the saved claim number and
            // with the next number shown.
            string shown = Text(f, "txtONECLAIMNO");
            string no = SaveClaim(f, "FCIPARTY1", "FC1-A", "FC1-B");
            Assert.Contains("CLAIM MEMO SAVED SUCCESSFULLY", Messages);
            // The saved number ends with the number that was on screen.
            Assert.EndsWith(shown, no);
            DataTable claim = Rows("FCI MDM-CLAIM", "CLAIM", no);
            Assert.Equal(new[] { "FC1-A", "FC1-B" }, claim.Rows.Cast<DataRow>().Select(r => r["TH_BiltyNo"].ToString()));
            Assert.Equal(617.25m, Convert.ToDecimal(claim.Rows[0]["TH_GROSSAMOUNT"]));
            // The amount less the TDS round-off gives back the two-line gross of 1234.50.
            Assert.Equal(1234.50m, Convert.ToDecimal(claim.Rows[0]["TH_AMOUNT"]) - Convert.ToDecimal(claim.Rows[0]["TH_TDSROUNDOFF"]));
            Assert.Equal("Y", Challan("FC1-A"));
            Assert.Equal("Y", Challan("FC1-B"));
            // After the save the claim number box moves on to a new, non-empty value.
            Assert.NotEqual("", Text(f, "txtONECLAIMNO"));
            Assert.NotEqual(shown, Text(f, "txtONECLAIMNO"));
        }

        [Fact]
        public void ClaimLineDoubleClickedAndAddedAgainKeepsItsGross()
        {
            var f = Open("FCIPARTY7");
            AddClaimLines(f, "FC7-A", "FC7-B");
            var grid = Get<DataGridView>(f, "dgvFCIMDMCLAIM");
            // Double-clicking a cell of the second row (index 1) loads that line, FC7-B, back into
            // the entry boxes.
            Raise(grid, "CellDoubleClick", new DataGridViewCellEventArgs(3, 1));
            Assert.Equal("FC7-B", Text(f, "txtONECHALLANNO"));
            // Adding it again replaces the line rather than appending it: the grid still holds two
            // rows, column 20 of that row keeps 617.25, and the total stays 1234.5.
            Press(f, "btnONEADD");
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal(617.25m, decimal.Parse(grid.Rows[1].Cells[20].FormattedValue.ToString()));
            Assert.Equal("1234.5", Text(f, "txtONETOTAMOUNT"));
        }

        [Fact]
        public void ChallanAlreadyClaimedIsRefused()
        {
            var f = Open("FCIPARTY2");
            string no = SaveClaim(f, "FCIPARTY2", "FC2-A");
            Text(f, "txtONECHALLANNO", "FC2-A");
            Raise(Get<Control>(f, "txtONECHALLANNO"), "Leave", EventArgs.Empty);
            // The refusal names the claim that already holds the challan, and the vehicle box
            // stays empty because the lookup stops there.
            Assert.Contains(Messages, m => m.StartsWith("CHALLAN NO. ALREADY EXIST IN AN INVOICE NO.  -- " + no + " ON FIRM"));
            Assert.Equal("", Text(f, "txtONEVEHICLENO"));
        }

        [Fact]
        public void SavedClaimLoadsAndIsModified()
        {
            var f = Open("FCIPARTY3");
            string no = SaveClaim(f, "FCIPARTY3", "FC3-A", "FC3-B");
            // Modify mode is switched on before PassClaimNo loads the saved claim into the tab.
            Get<RadioButton>(f, "rbtnONEMODIFY").Checked = true;
            f.PassClaimNo(no);
            // Picked a second time, the claim's lines replace those on screen.
            f.PassClaimNo(no);
            var grid = Get<DataGridView>(f, "dgvFCIMDMCLAIM");
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal("FCIPARTY3", Text(f, "txtONEBILLTOID"));
            Assert.Equal("1234.5", Text(f, "txtONETOTAMOUNT"));
            // A content click on the first row's first cell takes FC3-A out of the claim, so
            // saving leaves only FC3-B and clears FC3-A's billed mark.
            Raise(grid, "CellContentClick", new DataGridViewCellEventArgs(0, 0));
            Press(f, "btnSAVE");
            Assert.Contains("CLAIM MEMO UPDATED SUCCESSFULLY", Messages);
            Assert.Equal(new[] { "FC3-B" }, Rows("FCI MDM-CLAIM", "CLAIM", no).Rows.Cast<DataRow>().Select(r => r["TH_BiltyNo"].ToString()));
            Assert.Equal("", Challan("FC3-A"));
            Assert.Equal("Y", Challan("FC3-B"));
        }

        [Fact]
        public void FormABillFromASavedClaimWithChargeAndRoundOff()
        {
            var f = Open("FCIPARTY4");
            string no = SaveClaim(f, "FCIPARTY4", "FC4-A", "FC4-B");
            SaveFormA(f, no);
            Assert.Contains("BILL SAVED SUCCESSFULLY", Messages);
            // The Form-A bill is saved under the claim's own number as a single BILL row.
            DataRow bill = Rows("FCI CLAIM-FORMA", "BILL", no).Rows.Cast<DataRow>().Single();
            Assert.Equal(30.86m, Convert.ToDecimal(bill["TH_EXTRA"]));
            // 1234.50 + 30.86 = 1265.36 once the TDS round-off is taken back out.
            Assert.Equal(1265.36m, Convert.ToDecimal(bill["TH_AMOUNT"]) - Convert.ToDecimal(bill["TH_TDSROUNDOFF"]));
            DataRow ar = Rows("FCI CLAIM-FORMA", "ARBILL", no).Rows.Cast<DataRow>().Single();
            // The matching ARBILL row debits the bill's full amount and credits nothing.
            Assert.Equal(Convert.ToDecimal(bill["TH_AMOUNT"]), Convert.ToDecimal(ar["TH_DR"]));
            Assert.Equal(0m, Convert.ToDecimal(ar["TH_CR"]));
            DataRow claim = Rows("FCI MDM-CLAIM", "CLAIM", no).Rows[0];
            // Raising the Form-A bill marks the claim rows as billed and stamps TH_CTBDate.
            Assert.Equal("Y", claim["TH_CTB"].ToString());
            Assert.NotEqual(DBNull.Value, claim["TH_CTBDate"]);

            // The claim modified after its Form-A bill keeps its billed mark.
            Tab(f, "tbpFCIMDM");
            Get<RadioButton>(f, "rbtnONEMODIFY").Checked = true;
            f.PassClaimNo(no);
            Press(f, "btnSAVE");
            Assert.Contains("CLAIM MEMO UPDATED SUCCESSFULLY", Messages);
            Assert.All(Rows("FCI MDM-CLAIM", "CLAIM", no).Rows.Cast<DataRow>(), r => Assert.Equal("Y", r["TH_CTB"].ToString()));
        }

        [Fact]
        public void SaleBillSavedLoadedAndDeleted()
        {
            var f = Open("FCIPARTY5");
            SaveSale(f, "FS5-1", "FCIPARTY5");
            Assert.Contains("BILL SAVED SUCCESSFULLY", Messages);
            // The sale bill leaves one BILL row per depot line, so two here.
            Assert.Equal(2, Rows("FCI SALE-ENTRY", "BILL", "FS5-1").Rows.Count);
            DataRow ar = Rows("FCI SALE-ENTRY", "ARBILL", "FS5-1").Rows.Cast<DataRow>().Single();
            // The receivable debit, less both round-offs, gives back the 1600.50 line total.
            Assert.Equal(1600.50m, Convert.ToDecimal(ar["TH_DR"]) - Convert.ToDecimal(ar["TH_TDSROUNDOFF"]) - Convert.ToDecimal(ar["TH_ROUNDOFF"]));

            Text(f, "txtTHREEBILLNO", "FS5-1");
            // Leaving the bill number box with a saved number switches the tab to modify and
            // reloads the bill's two lines and its party.
            Raise(Get<Control>(f, "txtTHREEBILLNO"), "Leave", EventArgs.Empty);
            Assert.True(Get<RadioButton>(f, "rbtnTHREEMODIFY").Checked);
            Assert.Equal(2, Get<DataGridView>(f, "dgvFCISALE").Rows.Count);
            Assert.Equal("FCIPARTY5", Text(f, "txtTHREEBILLTOID"));
            Press(f, "btnDELETE");
            Assert.Contains("BILL DELETED SUCCESSFULLY", Messages);
            // Delete sets status D on every row of the sale bill instead of removing the rows.
            Assert.All(Query("select TH_THStatus from PCSNP_TRIPHISTORY where TH_No='FS5-1' and TH_BillType='FCI SALE-ENTRY'").Rows.Cast<DataRow>(), r => Assert.Equal("D", r[0].ToString()));
        }

        [Fact]
        public void EachTabPrintsItsSavedBill()
        {
            var f = Open("FCIPARTY6");
            // Yes makes each save go on to print, and Printed returns the captured print output.
            Answer = DialogResult.Yes;
            // no is filled inside the first lambda so that the Form-A save can use it.
            string no = null;
            string claim = Printed(() => no = SaveClaim(f, "FCIPARTY6", "FC6-A", "FC6-B"));
            string forma = Printed(() => SaveFormA(f, no));
            string sale = Printed(() => SaveSale(f, "FS6-1", "FCIPARTY6"));
            Assert.Contains("FCI MDM-CLAIM.rpt", claim);
            // The captured output has one line starting with "ROW " per report row: one per
            // challan on the claim, and one for the Form-A bill's single row.
            Assert.Equal(2, claim.Split('\n').Count(l => l.StartsWith("ROW ") && l.Contains("FC6-")));
            Assert.Contains("FCI CLAIM-FORMA.rpt", forma);
            Assert.Single(forma.Split('\n'), l => l.StartsWith("ROW ") && l.Contains("FCIPARTY6"));
            Assert.Contains("FCI SALE-ENTRY.rpt", sale);
            Assert.Contains("DEPOT B", sale);
        }
    }
}
