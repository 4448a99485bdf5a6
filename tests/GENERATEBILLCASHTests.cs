/*
 * Tests the cash bill screen on both of its tabs. The rent tab ("ONE" controls) builds lines from
 * challans already in PCSNP_TRIPHISTORY, and the cash tab ("TWO" controls) builds them from typed
 * lines. Open inserts a sub-firm, its bill-to party and its header and footer, then logs in and
 * picks that sub-firm. It also keeps the session and firm in static fields that later inserts
 * reuse. Rows reads a saved bill back: its "BILL" rows are the lines, and one "ARBILL" row holds
 * the receivable.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static TRANSPORTMANAGEMENTSOFTWARE.TESTS.TestSupport;

namespace TRANSPORTMANAGEMENTSOFTWARE.TESTS
{
    // The cash bill screen as LOGIN opens it, each test on a sub-firm and bill-to party of its own.
    public class GENERATEBILLCASHTests
    {
        /// <summary>
        /// Set by Open and read by Challan and the direct inserts, so every test calls Open first.
        /// </summary>
        static string session, firm;

        static GENERATEBILLCASH Open(string subfirm, bool rent)
        {
            Query("insert into PCSNP_FIRM(Organization_Name) values(@n)", "@n", subfirm);
            Query("insert into TELRONO_PARTYMASTER(PartyId,PartyName,City) values(@id,@id,'NAGPUR')", "@id", subfirm + "P");
            Query("insert into TELRONO_HEADERFOOTER(SUBFIRM,BILLHEADER,BILLFOOTER,OTHERINFO,IMAGEPATH,PRINTIMAGE) values(@s,'HEAD','FOOT','','',0)", "@s", subfirm);
            LOGIN login = LoggedIn();
            session = login.label13.Text;
            firm = login.Text.Substring(login.Text.IndexOf("->") + 2);
            Press(login, "gENERATEBILLCASHToolStripMenuItem");
            var f = OpenForm<GENERATEBILLCASH>();
            // Only the cash tab is selected explicitly; the rent case uses the tab the screen
            // shows on opening.
            string tab = rent ? "ONE" : "TWO";
            if (!rent) Get<TabControl>(f, "gunaTCCASH").SelectedTab = Get<TabPage>(f, "tbpCASHBILL");
            ComboBox cmb = Get<ComboBox>(f, "cmb" + tab + "FIRM");
            // FindStringExact gives -1 for a missing name, which leaves no firm selected.
            cmb.SelectedIndex = cmb.FindStringExact(subfirm);
            Fill(f, "txt" + tab + "BILLTOID", subfirm + "P");
            Fill(f, "txt" + tab + "BILLTONAME", subfirm + "P");
            return f;
        }

        static void Fill(Form f, string box, string text) => Get<Control>(f, box).Text = text;

        /// <summary>
        /// Entry and trip type are copied from the rent tab's combos, so the challan carries the
        /// values the screen has selected. Each challan has 12.5 bags.
        /// </summary>
        static void Challan(string no, string subfirm, GENERATEBILLCASH f) =>
            Query("insert into PCSNP_TRIPHISTORY(TH_ChallanNo,TH_Date,TH_VehicleNo,TH_VehicleType,TH_FLocation,TH_TLocation,TH_TMaterial,TH_BAGKG,TH_BAG,TH_Weight,TH_ACTKM,TH_EntryType,TH_TripType,TH_Type,TH_THStatus,Session,SubFirm,Firm) " +
                "values(@no,@d,'MH31AB1234','TRUCK','GODAM-A','CENTER-B','UREA',50,12.5,0.63,40,@et,@tt,'TRIP','C',@s,@f,@f)",
                "@no", no, "@d", new DateTime(2026, 5, 4), "@et", Get<ComboBox>(f, "cmbONEENTRYTYPE").Text, "@tt", Get<ComboBox>(f, "cmbONETRIPTYPE").Text, "@s", session, "@f", firm);

        // One typed line on the cash bill tab.
        static void Line(GENERATEBILLCASH f, string challan, string bags, string amount)
        {
            Fill(f, "txtTWOCHALLANNO", challan);
            Fill(f, "txtTWOVEHICLENO", "MH31AB1234");
            Fill(f, "txtTWOFROMLOCATION", "NAGPUR");
            Fill(f, "txtTWOTOLOCATION", "WARDHA");
            Fill(f, "txtTWOMATERIAL", "UREA");
            Fill(f, "txtTWOBAGKG", "50");
            Fill(f, "txtTWOBAGS", bags);
            Fill(f, "txtTWOPMTAMOUNT", amount);
            Press(f, "btnTWOADD");
        }

        /// <summary>
        /// Ordering by TH_BiltyNo keeps lines in challan order, e.g. CRA1 before CRA2.
        /// </summary>
        static DataTable Rows(string subfirm, string billtype, string type) =>
            Query("select * from PCSNP_TRIPHISTORY where SubFirm=@s and TH_BillType=@bt and TH_Type=@t and TH_THStatus='C' order by TH_BiltyNo", "@s", subfirm, "@bt", billtype, "@t", type);

        // A saved cash bill of two lines, and its number.
        static string SavedCashBill(GENERATEBILLCASH f, string subfirm)
        {
            Line(f, subfirm + "-1", "12", "1000");
            Line(f, subfirm + "-2", "8.5", "500");
            // The question raised during the save is answered No.
            Answer = DialogResult.No;
            Press(f, "btnSAVE");
            return Rows(subfirm, "CASH-BILL", "ARBILL").Rows[0]["TH_No"].ToString();
        }

        static void Reload(GENERATEBILLCASH f, string no)
        {
            // The modify option is checked before the number is passed, so the bill loads for
            // changing.
            Get<RadioButton>(f, "rbtnTWOMODIFY").Checked = true;
            f.PassTwoBillNo(no);
        }

        [Fact]
        public void RentBillFromChallansSavesLinesAndReceivableAndMarksTheChallans()
        {
            var f = Open("CASH RENT A", true);
            foreach (string no in new[] { "CRA1", "CRA2" })
            {
                Challan(no, "CASH RENT A", f);
                Fill(f, "txtONECHALLANNO", no);
                // Leaving the challan box fetches the challan; the material UREA shows it was
                // found.
                Raise(Get<Control>(f, "txtONECHALLANNO"), "Leave", EventArgs.Empty);
                Assert.Equal("UREA", Get<TextBox>(f, "txtONEMATERIAL").Text);
                Fill(f, "txtONEPMTAMOUNT", "1500");
                Press(f, "btnONEADD");
            }
            // Two challans of 12.5 bags each give 25.
            Assert.Equal("25", Get<TextBox>(f, "txtONETOTBAG").Text);
            Answer = DialogResult.No;
            Press(f, "btnSAVE");
            DataTable lines = Rows("CASH RENT A", "CASH RENT-BILL", "BILL"), ar = Rows("CASH RENT A", "CASH RENT-BILL", "ARBILL");
            Assert.Equal(new[] { "CRA1", "CRA2" }, lines.Rows.Cast<DataRow>().Select(r => r["TH_BiltyNo"].ToString()));
            Assert.Single(ar.Rows);
            // Two lines of 1500 give 3000 on both the debit and the credit side.
            Assert.Equal(3000m, Convert.ToDecimal(ar.Rows[0]["TH_DR"]));
            Assert.Equal(3000m, Convert.ToDecimal(ar.Rows[0]["TH_CR"]));
            DataTable challans = Query("select TH_CTB,TH_CTBNO from PCSNP_TRIPHISTORY where TH_ChallanNo in ('CRA1','CRA2')");
            Assert.All(challans.Rows.Cast<DataRow>(), r => Assert.Equal(("Y", ar.Rows[0]["TH_No"].ToString()), (r["TH_CTB"].ToString(), r["TH_CTBNO"].ToString())));
            Get<RadioButton>(f, "rbtnONEMODIFY").Checked = true;
            f.PassOneBillNo(ar.Rows[0]["TH_No"].ToString());
            Assert.Equal(2, Get<DataGridView>(f, "dgvCASHRENT").Rows.Count);
            Assert.Equal("3000.00", Get<TextBox>(f, "txtONETAMOUNT").Text);
            f.Close();
        }

        [Fact]
        public void ChallanOnAnotherBillIsRefused()
        {
            var f = Open("CASH RENT B", true);
            Challan("CRB1", "CASH RENT B", f);
            // CRB1 is already a line of bill OTHER-9 under sub-firm ELSEWHERE.
            Query("insert into PCSNP_TRIPHISTORY(TH_No,TH_BiltyNo,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,Session,SubFirm,Firm) values('OTHER-9','CRB1',@et,@tt,'TRIP','CASH RENT-BILL','BILL','C',@s,'ELSEWHERE',@f)",
                "@et", Get<ComboBox>(f, "cmbONEENTRYTYPE").Text, "@tt", Get<ComboBox>(f, "cmbONETRIPTYPE").Text, "@s", session, "@f", firm);
            Fill(f, "txtONECHALLANNO", "CRB1");
            Raise(Get<Control>(f, "txtONECHALLANNO"), "Leave", EventArgs.Empty);
            // The other required boxes get "1", so the refusal comes from the existing invoice and
            // not from an empty field.
            foreach (string box in new[] { "txtONEVEHICLENO", "txtONEFROMLOCATION", "txtONETOLOCATION", "txtONEMATERIAL", "txtONEBAGS" }) Fill(f, box, "1");
            Press(f, "btnONEADD");
            Assert.Empty(Get<DataGridView>(f, "dgvCASHRENT").Rows);
            Assert.Contains("CHALLAN NO. ALREADY EXIST IN AN INVOICE NO.  -- OTHER-9 ON FIRM ELSEWHERE", Messages);
            f.Close();
        }

        [Fact]
        public void CashBillOfTwoTypedLinesSavesLoadsBackAndIsModified()
        {
            var f = Open("CASH BILL C", false);
            string no = SavedCashBill(f, "CASH BILL C");
            Assert.Equal(2, Rows("CASH BILL C", "CASH-BILL", "BILL").Rows.Count);
            Reload(f, no);
            Assert.Equal(2, Get<DataGridView>(f, "dgvCASH").Rows.Count);
            // 1000 + 500 gives 1500.00, and 12 + 8.5 bags give 20.5.
            Assert.Equal("1500.00", Get<TextBox>(f, "txtTWOGTOTAL").Text);
            Assert.Equal("20.5", Get<TextBox>(f, "txtTWOTOTBAG").Text);
            Line(f, "CASH BILL C-3", "2.5", "100");
            // A third line of 100 makes 1600, and TDS of 2% takes 32 off, leaving the 1568 checked
            // below.
            Fill(f, "txtTWOTDSPER", "2");
            Press(f, "btnSAVE");
            DataTable lines = Rows("CASH BILL C", "CASH-BILL", "BILL"), ar = Rows("CASH BILL C", "CASH-BILL", "ARBILL");
            Assert.Equal(new[] { "12", "8.5", "2.5" }, lines.Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r["TH_BAG"]).ToString("0.##")));
            Assert.Single(ar.Rows);
            Assert.Equal(1568m, Convert.ToDecimal(ar.Rows[0]["TH_DR"]));
            // A modify that fails partway (a lone "." typed as the percent) leaves the saved lines as they were.
            Reload(f, no);
            Fill(f, "txtTWOEXTRALABEL1", ".");
            Press(f, "btnSAVE");
            Assert.Equal(3, Rows("CASH BILL C", "CASH-BILL", "BILL").Rows.Count);
            f.Close();
        }

        [Fact]
        public void DeletedBillNoLongerLoads()
        {
            var f = Open("CASH BILL D", false);
            string no = SavedCashBill(f, "CASH BILL D");
            Reload(f, no);
            Press(f, "btnDELETE");
            // After the delete the same number loads nothing: the grid stays empty and the bill-to
            // id blank.
            f.PassTwoBillNo(no);
            Assert.Empty(Get<DataGridView>(f, "dgvCASH").Rows);
            Assert.Equal("", Get<TextBox>(f, "txtTWOBILLTOID").Text);
            f.Close();
        }

        [Fact]
        public void PrintOfASavedBillPrintsItsRows()
        {
            var f = Open("CASH BILL E", false);
            string no = SavedCashBill(f, "CASH BILL E");
            Reload(f, no);
            // Printed returns the text produced while the print button is pressed; it must include
            // both line challan numbers.
            string printed = Printed(() => Press(f, "pbTWOPRINT"));
            Assert.Contains("CASH BILL E-1", printed);
            Assert.Contains("CASH BILL E-2", printed);
            Assert.Contains("CASH BILL E", printed);
            f.Close();
        }
    }
}
