/*
 * Drives the rack billing screen's three bill types, PCF, Samiti and IFFCO, each on its own tab
 * whose controls share the prefix ONE, TWO or THREE. It checks the rows each save leaves in
 * PCSNP_TRIPHISTORY. Challan seeds a completed, unbilled TRIP row using the screen's own firm,
 * session and combo choices. AddLine brings that row onto a tab by leaving the challan box, and
 * Save fills in the party and month and presses save with the given print answer. Bill lines are
 * found by bilty number, receivables by TH_ARReceiptNo, and the TRIP row's TH_CTB mark shows
 * whether a bill holds the challan.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static TRANSPORTMANAGEMENTSOFTWARE.TESTS.TestSupport;

namespace TRANSPORTMANAGEMENTSOFTWARE.TESTS
{
    public class GENERATEBILLRACKTests
    {
        /// <summary>
        /// The bill-to ledger id used by every test; Open recreates its row each time.
        /// </summary>
        const string PARTY = "RACKPARTY";

        // The screen as LOGIN opens it from its menu, on the tab of the given bill type.
        static GENERATEBILLRACK Open(string tab = "tbpPCFRACK")
        {
            LOGIN login = LoggedIn();
            Press(login, "gENERATEBILLRACKToolStripMenuItem");
            // The screen is taken from OpenForm after the menu press, rather than from a field of
            // LOGIN.
            var f = OpenForm<GENERATEBILLRACK>();
            // The bill-to ledger, and the sub-firm's bill header the print joins.
            Query("delete from TELRONO_PARTYMASTER where PartyId=@p", "@p", PARTY);
            Query("insert into TELRONO_PARTYMASTER (PartyId,PartyName,City) values (@p,'RACK PARTY','KOTA')", "@p", PARTY);
            string subfirm = Get<ComboBox>(f, "cmbONEFIRM").Text;
            // The header row is keyed by the sub-firm that the firm combo shows, and it is
            // inserted only when missing, so an existing header is left as it is.
            if (Query("select SUBFIRM from TELRONO_HEADERFOOTER where SUBFIRM=@s", "@s", subfirm).Rows.Count == 0)
                Query("insert into TELRONO_HEADERFOOTER (SUBFIRM,BILLHEADER,BILLFOOTER,OTHERINFO) values (@s,'H','F','')", "@s", subfirm);
            // The tab is selected last, after the data is in place; by default the PCF tab opens.
            Get<TabControl>(f, "gunaTCRACK").SelectedTab = Get<TabPage>(f, tab);
            return f;
        }

        static void Set(GENERATEBILLRACK f, string control, string text) => Get<Control>(f, control).Text = text;

        // A completed challan as trip entry leaves it (sub-firm = the organisation), not yet billed.
        static void Challan(GENERATEBILLRACK f, string tab, string no, int bags, int kg)
        {
            // The organisation field fills both SubFirm and Firm on the seeded row.
            string org = Get<string>(f, "organization");
            Query("insert into PCSNP_TRIPHISTORY (TH_ChallanNo,TH_Date,TH_VehicleNo,TH_VehicleType,TH_FLocation,TH_TLocation,TH_TMaterial,TH_BAGKG,TH_BAG,TH_WEIGHT,TH_ACTKM,TH_EntryType,TH_TripType,TH_Type,TH_THStatus,Session,SubFirm,Firm) " +
                "values (@no,@d,'RJ14GA1234','TRUCK','KOTA','BUNDI','UREA',@kg,@bags,@w,25,@et,@tt,'TRIP','C',@s,@o,@o)",
                "@no", no, "@d", DateTime.Today, "@kg", kg, "@bags", bags, "@w", bags * kg / 1000.0,
                "@et", Get<ComboBox>(f, "cmb" + tab + "ENTRYTYPE").Text, "@tt", Get<ComboBox>(f, "cmb" + tab + "TRIPTYPE").Text,
                "@s", Get<string>(f, "session"), "@o", org);
        }

        // Enters the challan on the tab, gives its rate and adds the line.
        static void AddLine(GENERATEBILLRACK f, string tab, string challan, string rate)
        {
            // The type combo is set to TRIP before the challan box is left, matching the type of
            // the seeded row.
            Set(f, "cmb" + tab + "TYPE", "TRIP");
            Set(f, "txt" + tab + "CHALLANNO", challan);
            Raise(Get<Control>(f, "txt" + tab + "CHALLANNO"), "Leave", EventArgs.Empty);
            Set(f, "txt" + tab + "PMTFAIR", rate);
            Press(f, "btn" + tab + "ADD");
        }

        static void Save(GENERATEBILLRACK f, string tab, DialogResult print)
        {
            Set(f, "txt" + tab + "BILLTOID", PARTY);
            Set(f, "txt" + tab + "BILLTONAME", "RACK PARTY");
            Set(f, "cmb" + tab + "MONTH", "April");
            // The answer decides whether the save goes on to print; the tests wrapped in Printed
            // pass Yes.
            Answer = print;
            Press(f, "btnSAVE");
        }

        static DataTable Rows(string challan, string type) =>
            Query("select * from PCSNP_TRIPHISTORY where TH_BiltyNo=@c and TH_Type=@t", "@c", challan, "@t", type);

        /// <summary>
        /// Only PCF-RACK receivables are counted, so a receivable of another bill type under the
        /// same number is left out.
        /// </summary>
        static DataTable Receivables(string no) =>
            Query("select TH_DR from PCSNP_TRIPHISTORY where TH_ARReceiptNo=@n and TH_Type='ARBILL' and TH_BillType='PCF-RACK'", "@n", no);

        static string BillNo(string challan) => Rows(challan, "BILL").Rows[0]["TH_No"].ToString();

        /// <summary>
        /// Reads the TRIP row's TH_CTB mark, which is Y once a saved bill holds the challan.
        /// </summary>
        static string Ctb(string challan) =>
            Query("select TH_CTB from PCSNP_TRIPHISTORY where TH_ChallanNo=@c and TH_Type='TRIP'", "@c", challan).Rows[0][0].ToString();

        [Fact]
        public void PcfBillFromTwoChallansIsSavedAndTheNumberMovesOn()
        {
            var f = Open();
            Challan(f, "ONE", "PCA101", 400, 50);
            Challan(f, "ONE", "PCA102", 200, 50);
            AddLine(f, "ONE", "PCA101", "100");
            AddLine(f, "ONE", "PCA102", "100");
            Assert.Equal(2, Get<DataGridView>(f, "dgvPCFRACK").Rows.Count);
            Save(f, "ONE", DialogResult.No);

            Assert.Contains("BILL SAVED SUCCESSFULLY", Messages);
            string no = BillNo("PCA101");
            Assert.Equal(no, BillNo("PCA102"));
            DataRow line = Rows("PCA101", "BILL").Rows[0];
            Assert.Equal("PCF-RACK", line["TH_BillType"].ToString());
            // PCA101 weighs 400 x 50 / 1000 = 20 and at rate 100 is worth 2000; PCA102 adds 10 x
            // 100 = 1000, so the single receivable debits 3000.
            Assert.Equal(2000m, Convert.ToDecimal(line["TH_KattAmt"]));
            DataTable ar = Query("select * from PCSNP_TRIPHISTORY where TH_ARReceiptNo=@n and TH_Type='ARBILL'", "@n", no);
            Assert.Single(ar.Rows);
            Assert.Equal(3000m, Convert.ToDecimal(ar.Rows[0]["TH_DR"]));
            Assert.Equal("Y", Ctb("PCA101"));
            Assert.Equal("Y", Ctb("PCA102"));
            // After the save the invoice box holds a new number that no PCF-RACK row uses yet.
            string next = Get<TextBox>(f, "txtONEINVOICENO").Text;
            Assert.NotEqual("", next);
            Assert.Equal(0, Query("select TH_No from PCSNP_TRIPHISTORY where TH_No=@n and TH_BillType='PCF-RACK'", "@n", next).Rows.Count);
        }

        [Fact]
        public void ChallanAlreadyBilledIsRefused()
        {
            var f = Open();
            Challan(f, "ONE", "PCB201", 100, 50);
            AddLine(f, "ONE", "PCB201", "80");
            Save(f, "ONE", DialogResult.No);
            string no = BillNo("PCB201");

            // Messages is cleared so the check sees only the refusal of the second attempt.
            Messages.Clear();
            AddLine(f, "ONE", "PCB201", "80");
            Assert.Contains(Messages, m => m.StartsWith("CHALLAN NO. ALREADY EXIST IN AN INVOICE NO.  -- " + no));
            // The refused challan must not reach the grid, where column 3 holds the challan
            // number.
            Assert.Empty(Get<DataGridView>(f, "dgvPCFRACK").Rows.Cast<DataGridViewRow>()
                .Where(r => r.Cells[3].FormattedValue.ToString() == "PCB201"));
        }

        [Fact]
        public void BillLoadedThroughSearchAndModifiedKeepsItsNumber()
        {
            var f = Open();
            Challan(f, "ONE", "PCC301", 100, 50);
            Challan(f, "ONE", "PCC302", 300, 50);
            AddLine(f, "ONE", "PCC301", "100");
            Save(f, "ONE", DialogResult.No);
            string no = BillNo("PCC301");
            // A Form-A bill's receivable under the same number stays as it is.
            Query("insert into PCSNP_TRIPHISTORY (TH_No,TH_ARReceiptNo,TH_DR,TH_BillType,TH_Type,TH_THStatus,Session,SubFirm,Firm) values (@n,@n,999,'FCI CLAIM-FORMA','ARBILL','C',@s,@sf,@o)",
                "@n", no, "@s", Get<string>(f, "session"), "@sf", Get<ComboBox>(f, "cmbONEFIRM").Text, "@o", Get<string>(f, "organization"));

            Get<RadioButton>(f, "rbtnONEMODIFY").Checked = true;
            // The help picture opens SEARCHFORM; picking the bill's row there and pressing Enter
            // loads the bill back into the PCF tab with its one line.
            Press(f, "pbONEBILLHELP");
            var search = OpenForm<SEARCHFORM>();
            var list = Get<DataGridView>(search, "dgvBILLLIST");
            list.CurrentCell = list.Rows.Cast<DataGridViewRow>().First(r => r.Cells["TH_No"].Value.ToString() == no).Cells["TH_No"];
            Raise(list, "KeyDown", new KeyEventArgs(Keys.Enter));
            Assert.Equal(no, Get<TextBox>(f, "txtONEINVOICENO").Text);
            Assert.Single(Get<DataGridView>(f, "dgvPCFRACK").Rows.Cast<DataGridViewRow>());

            // PCC302 adds 15 x 100 = 1500 to PCC301's 500, so the rebuilt PCF receivable debits
            // 2000, while the bill keeps its number and PCC301 keeps a single BILL row.
            AddLine(f, "ONE", "PCC302", "100");
            Save(f, "ONE", DialogResult.No);
            Assert.Contains("BILL UPDATED SUCCESSFULLY", Messages);
            Assert.Equal(no, BillNo("PCC301"));
            Assert.Equal(no, BillNo("PCC302"));
            Assert.Single(Rows("PCC301", "BILL").Rows);
            DataTable ar = Receivables(no);
            Assert.Single(ar.Rows);
            Assert.Equal(2000m, Convert.ToDecimal(ar.Rows[0][0]));
            // The Form-A receivable seeded under the same number survives with its debit of 999.
            Assert.Single(Query("select TH_DR from PCSNP_TRIPHISTORY where TH_ARReceiptNo=@n and TH_BillType='FCI CLAIM-FORMA' and TH_DR=999", "@n", no).Rows);
            Assert.Equal("Y", Ctb("PCC302"));
        }

        [Fact]
        public void DirectPrintOfSavedBillPrintsItsRows()
        {
            var f = Open();
            Challan(f, "ONE", "PCD401", 100, 50);
            AddLine(f, "ONE", "PCD401", "100");
            Save(f, "ONE", DialogResult.No);
            string no = BillNo("PCD401");

            Get<RadioButton>(f, "rbtnONEMODIFY").Checked = true;
            f.PassOneBillNo(no);
            // The other-info text is changed only after the bill is loaded, so the printed
            // parameter can only come from reading the header row at print time.
            Query("update TELRONO_HEADERFOOTER set OTHERINFO='PCD OTHER INFO' where SUBFIRM=@s", "@s", Get<ComboBox>(f, "cmbONEFIRM").Text);
            // pbONEPRINT prints the loaded bill directly, without saving it.
            string printed = Printed(() => Press(f, "pbONEPRINT"));
            Assert.Contains("PCF-RACK.rpt", printed);
            // Report parameters appear in the captured output as "PARAM name = value" lines.
            Assert.Contains("PARAM OTHERINFO = PCD OTHER INFO", printed);
            Assert.Contains("PCD401", printed);
            Assert.Contains("PARAM SUBFIRM = " + Get<ComboBox>(f, "cmbONEFIRM").Text, printed);

            // A sub-firm with no bill header row still prints its bill, without the other info printed before.
            Query("delete from TELRONO_HEADERFOOTER where SUBFIRM=@s", "@s", Get<ComboBox>(f, "cmbONEFIRM").Text);
            printed = Printed(() => Press(f, "pbONEPRINT"));
            Assert.Contains("PCD401", printed);
            Assert.DoesNotContain("PCD OTHER INFO", printed);
        }

        [Fact]
        public void SamitiBillIsSavedAndPrinted()
        {
            var f = Open("tbpSAMITIRACK");
            Challan(f, "TWO", "SMA501", 100, 50);
            Set(f, "cmbTWOTYPE", "TRIP");
            Set(f, "txtTWOCHALLANNO", "SMA501");
            Raise(Get<Control>(f, "txtTWOCHALLANNO"), "Leave", EventArgs.Empty);
            Set(f, "txtTWOPMTFAIR", "10");
            Set(f, "txtTWOLOADINGFAIR", "2");
            Set(f, "txtTWOUNLOADINGFAIR", "1");
            Press(f, "btnTWOADD");
            // Yes as the print answer makes the save print the Samiti report, which Printed
            // captures.
            string printed = Printed(() => Save(f, "TWO", DialogResult.Yes));

            DataRow line = Rows("SMA501", "BILL").Rows[0];
            Assert.Equal("SAMITI-RACK", line["TH_BillType"].ToString());
            // The line is asserted at 500 for the rate part and at 800 gross once the loading and
            // unloading fares are included.
            Assert.Equal(500m, Convert.ToDecimal(line["TH_KattAmt"]));
            Assert.Equal(800m, Convert.ToDecimal(line["TH_GROSSAMOUNT"]));
            Assert.Equal("Y", Ctb("SMA501"));
            Assert.Contains("SAMITI-RACK.rpt", printed);
            Assert.Contains("SMA501", printed);

            // A modify that fails partway (a lone "." typed as the percent) leaves the saved bill as it was.
            Get<RadioButton>(f, "rbtnTWOMODIFY").Checked = true;
            // The bill number is taken from the saved line itself.
            f.PassTwoBillNo(line["TH_No"].ToString());
            Set(f, "txtTWOEXTRALABEL1", ".");
            Save(f, "TWO", DialogResult.No);
            Assert.Single(Rows("SMA501", "BILL").Rows);
            Assert.Equal("Y", Ctb("SMA501"));
        }

        [Fact]
        public void IffcoBillIsSavedAndPrinted()
        {
            var f = Open("tbpIFFCORACK");
            Challan(f, "THREE", "IFA601", 100, 50);
            // The IFFCO tab is filled through the same AddLine and Save helpers as PCF, with
            // prefix THREE.
            AddLine(f, "THREE", "IFA601", "100");
            string printed = Printed(() => Save(f, "THREE", DialogResult.Yes));

            DataRow line = Rows("IFA601", "BILL").Rows[0];
            Assert.Equal("IFFCO-RACK", line["TH_BillType"].ToString());
            Assert.Equal("Y", Ctb("IFA601"));
            Assert.Contains("IFFCO-RACK.rpt", printed);
            Assert.Contains("IFA601", printed);
        }

        [Fact]
        public void TotalsTakeChargeRoundOffAndTds()
        {
            var f = Open("tbpIFFCORACK");
            // TestSupport.Set is named in full because this class's own Set hides the statically
            // imported one; here it sets the screen's valuetype and roundvalue fields for this
            // test.
            TestSupport.Set(f, "valuetype", "Both");
            TestSupport.Set(f, "roundvalue", 50d);
            Challan(f, "THREE", "IFB701", 101, 50);
            AddLine(f, "THREE", "IFB701", "100.2");
            // 5.05 t x 100.2 = 506.01; + 10 % = 556.61 -> 557.00 (round-off 0.39); TDS 2 % = 11.14 -> 545.86 -> 546.00
            Set(f, "cmbTHREEOTHCHGAL", "+");
            Set(f, "txtTHREEEXTRALABEL1", "10");
            Set(f, "txtTHREETDSPER", "2");
            Assert.Equal("506.01", Get<TextBox>(f, "txtTHREETOTAMOUNT").Text);
            Assert.Equal("50.60", Get<TextBox>(f, "txtTHREEOTHCHG").Text);
            Assert.Equal("0.39", Get<TextBox>(f, "txtTHREEGROUNDOFF").Text);
            Assert.Equal("557.00", Get<TextBox>(f, "txtTHREEGTOTAL").Text);
            Assert.Equal("11.14", Get<TextBox>(f, "txtTHREETDSAMT").Text);
            // 0.14 is the TDS round-off that takes 545.86 up to 546.00.
            Assert.Equal("0.14", Get<TextBox>(f, "txtTHREETROUNDOFF").Text);
            Assert.Equal("546.00", Get<TextBox>(f, "txtTHREETAMOUNT").Text);
        }
    }
}
