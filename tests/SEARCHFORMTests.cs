/*
 * Exercises the RACK bill screen against rows written straight into the database. RackWithBill
 * seeds a sub-firm, a party, a header/footer and two bill lines that share one bill number. It
 * then opens the screen from the login menu, with both tabs in Modify mode on that sub-firm. The
 * tests press the screen's help and show pictures, then inspect the search list, the loaded grid
 * and the preview's report viewer. Each test passes its own sub-firm and bill number, and its
 * assertions expect to find only those.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.Windows.Forms;
using TRANSPORTMANAGEMENTSOFTWARE.REPORT;
using Xunit;
using static TRANSPORTMANAGEMENTSOFTWARE.TESTS.TestSupport;

namespace TRANSPORTMANAGEMENTSOFTWARE.TESTS
{
    // Bill search and bill preview as the RACK bill screen opens them.
    public class SEARCHFORMTests
    {
        // The rows a test needs, written through the test support's query (a statement with no result set fills nothing).
        static void Exec(string sql, params object[] nv) => Query(sql, nv);

        // A saved PCF-RACK bill of two lines under a sub-firm of its own, and the RACK screen in Modify mode on that sub-firm.
        static GENERATEBILLRACK RackWithBill(string subfirm, string billno)
        {
            LOGIN login = LoggedIn();
            // The firm is whatever follows "->" in the login window's title, trimmed; a title
            // ending "-> MAIN FIRM" gives "MAIN FIRM".
            string session = login.label13.Text, firm = login.Text.Substring(login.Text.IndexOf("->") + 2).Trim();
            Exec("insert into PCSNP_FIRM(Organization_Name) values(@n)", "@n", subfirm);
            Exec("insert into TELRONO_PARTYMASTER(PartyId,PartyName,City) values(@id,'SEARCH PARTY','NAGPUR')", "@id", billno + "P");
            Exec("insert into TELRONO_HEADERFOOTER(SUBFIRM,BILLHEADER,BILLFOOTER,OTHERINFO,IMAGEPATH,PRINTIMAGE) values(@s,'HEAD','FOOT','','',0)", "@s", subfirm);
            // CH2 is inserted before CH1, so the CH1, CH2 order that the preview test expects is
            // not just insertion order.
            foreach (string challan in new[] { "CH2", "CH1" })
                Exec("insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_Date,TH_BillToId,TH_BillToName,TH_BiltyDate,TH_BiltyNo,TH_VehicleNo,TH_TMaterial,TH_BAGKG,TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_GROSSAMOUNT,TH_AMOUNT," +
                     "TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,Session,SubFirm,Firm) values('',@no,@d,@id,'SEARCH PARTY',@d,@ch,'MH31AB1234','UREA',50,100,5,10,200,1000,1000,2000," +
                     "'','','','PCF-RACK','BILL','C',@ss,@sf,@f)", "@no", billno, "@d", new DateTime(2026, 5, 4), "@id", billno + "P", "@ch", challan, "@ss", session, "@sf", subfirm, "@f", firm);
            Press(login, "gENERATEBILLRACKToolStripMenuItem");
            GENERATEBILLRACK rack = OpenForm<GENERATEBILLRACK>();
            Get<RadioButton>(rack, "rbtnONEMODIFY").Checked = true;
            Get<RadioButton>(rack, "rbtnTWOMODIFY").Checked = true;
            foreach (string name in new[] { "cmbONEFIRM", "cmbTWOFIRM" })
            {
                ComboBox cmb = Get<ComboBox>(rack, name);
                // FindStringExact returns -1 when the sub-firm is not listed, and that index
                // leaves the box with no selection.
                cmb.SelectedIndex = cmb.FindStringExact(subfirm);
            }
            return rack;
        }

        [Fact]
        public void PickingABillLoadsItIntoTheTabThatAskedForIt()
        {
            GENERATEBILLRACK rack = RackWithBill("SEARCH SUBFIRM A", "SRCH-A1");
            // The help picture opens SEARCHFORM, and OpenForm takes the last open form of that
            // type.
            Press(rack, "pbONEBILLHELP");
            SEARCHFORM search = OpenForm<SEARCHFORM>();
            DataGridView list = Get<DataGridView>(search, "dgvBILLLIST");
            Assert.Equal(new[] { "SRCH-A1" }, list.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["TH_No"].Value.ToString()));
            list.CurrentCell = list.Rows[0].Cells[0];
            // Enter on the current row picks the bill. The asserts below show it closes the
            // search, puts the number in tab one and loads the bill's lines.
            Raise(list, "KeyDown", new KeyEventArgs(Keys.Enter));
            Assert.True(search.IsDisposed);
            Assert.Equal("SRCH-A1", Get<TextBox>(rack, "txtONEINVOICENO").Text);
            // There are two rows, one for each challan that RackWithBill inserted.
            Assert.Equal(2, Get<DataGridView>(rack, "dgvPCFRACK").Rows.Count);
        }

        [Fact]
        public void BillPrintFormShowsTheBillsRowsAndItsFirm()
        {
            GENERATEBILLRACK rack = RackWithBill("SEARCH SUBFIRM B", "SRCH-B1");
            // The bill number is typed straight into the box rather than picked through the
            // search.
            Get<TextBox>(rack, "txtONEINVOICENO").Text = "SRCH-B1";
            Press(rack, "pbONESHOW");
            BILLPRINTFORM preview = OpenForm<BILLPRINTFORM>();
            CrystalReportViewer viewer = Get<CrystalReportViewer>(preview, "crystalReportViewer1");
            // The report's data rows and parameter values are read from two grids found among the
            // viewer's child controls.
            DataGridView rows = (DataGridView)viewer.Controls["rowsGrid"], param = (DataGridView)viewer.Controls["paramGrid"];
            Assert.Equal(new[] { "CH1", "CH2" }, rows.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["TH_BiltyNo"].Value.ToString()));
            // Column 0 holds the parameter name and column 1 its value. ToDictionary throws if a
            // name appears twice.
            var values = param.Rows.Cast<DataGridViewRow>().ToDictionary(r => r.Cells[0].Value.ToString(), r => r.Cells[1].Value.ToString());
            Assert.Equal("SEARCH SUBFIRM B", values["SUBFIRM"]);
            // The expected firm is derived the same way RackWithBill derives it, from the title of
            // the screen's owner.
            Assert.Equal(rack.Owner.Text.Substring(rack.Owner.Text.IndexOf("->") + 2).Trim(), values["FIRM"]);
            Assert.EndsWith("PCF-RACK.rpt", ((CrystalDecisions.CrystalReports.Engine.ReportDocument)viewer.ReportSource).FilePath);
            preview.Close();
        }

        [Fact]
        public void ABillTypeWithNoSavedBillsListsNothing()
        {
            GENERATEBILLRACK rack = RackWithBill("SEARCH SUBFIRM C", "SRCH-C1");
            // Tab two's help lists another bill type, and this sub-firm has only a PCF-RACK bill
            // saved.
            Press(rack, "pbTWOBILLHELP");
            SEARCHFORM search = OpenForm<SEARCHFORM>();
            Assert.Equal(0, Get<DataGridView>(search, "dgvBILLLIST").Rows.Count);
            search.Close();
        }
    }
}
