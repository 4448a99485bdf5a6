/*
 * Exercises the IFFCO billing screen's two tabs: a society bill filled by importing challans from
 * an Excel sheet, and a cash bill built from typed lines. Xlsx uses EPPlus to write a one-sheet
 * workbook of a heading row and data rows. The screen is pointed at that file through its path box
 * before the import button is pressed. Each save is checked in TELRONO_TRIPHISTORY, where a bill
 * leaves one BILL row per line plus one ARBILL row. The saved number is then fed back through
 * PassOneBillNo or PassTwoBillNo in modify mode to reload, change or delete the bill.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using OfficeOpenXml;
using Xunit;
using static TRANSPORTMANAGEMENTSOFTWARE.TESTS.TestSupport;

namespace TRANSPORTMANAGEMENTSOFTWARE.TESTS
{
    public class GENERATEBILLIFFCOTests
    {
        /// <summary>
        /// These are the column headings the import looks for, in the same order as the values
        /// Challan builds; the missing-column test drops RATE from this list.
        /// </summary>
        static readonly string[] Heads = { "DATE", "CHALLAN NO.", "VEHICLE NO.", "VEHICLE TYPE", "GODAM", "CENTER", "PRODUCT", "BAG/KG", "BAG", "WEIGHT-MT", "DIST.(KM)", "RATE", "AMOUNT", "TOTAL" };

        // The screen as LOGIN opens it from its menu, with a bill-to ledger of its own.
        static GENERATEBILLIFFCO Open(string party)
        {
            Query("delete from TELRONO_PARTYMASTER where PartyId=@id", "@id", party);
            Query("insert into TELRONO_PARTYMASTER (PartyId,PartyName) values (@id,@id)", "@id", party);
            LOGIN login = LoggedIn();
            Press(login, "gENERATEBILLIFFCOToolStripMenuItem");
            var f = Get<GENERATEBILLIFFCO>(login, "gENERATEBILLIFFCO");
            Assert.True(f.Visible);
            return f;
        }

        static void Text(Form f, string box, string text) => Get<Control>(f, box).Text = text;

        static string Xlsx(string name, string[] heads, params object[][] rows)
        {
            string path = Path.Combine(Path.GetTempPath(), name + ".xlsx");
            // The old file is deleted first, so EPPlus starts a new workbook instead of opening
            // one left by an earlier run; File.Delete does nothing when no file exists.
            File.Delete(path);
            using (var p = new ExcelPackage(new FileInfo(path)))
            {
                var ws = p.Workbook.Worksheets.Add("Sheet1");
                // EPPlus cells are 1-based: headings go in row 1, and data row r goes in sheet row
                // r + 2.
                for (int c = 0; c < heads.Length; c++) ws.Cells[1, c + 1].Value = heads[c];
                for (int r = 0; r < rows.Length; r++)
                    for (int c = 0; c < rows[r].Length; c++) ws.Cells[r + 2, c + 1].Value = rows[r][c];
                p.Save();
            }
            return path;
        }

        /// <summary>
        /// Builds one sheet row in Heads order; amount and total are both weight x rate, e.g. 5 x
        /// 200 = 1000.
        /// </summary>
        static object[] Challan(string no, int bags, double weight, double rate) =>
            new object[] { "05/04/2026", no, "MH12AB1234", "TRUCK", "GODAM-A", "CENTER-B", "UREA", 50, bags, weight, 12, rate, weight * rate, weight * rate };

        /// <summary>
        /// The column name is joined into the SQL text, while the value is passed as a parameter.
        /// </summary>
        static DataTable Rows(string billtype, string type, string column, string value) =>
            Query("select * from TELRONO_TRIPHISTORY where TH_BillType=@bt and TH_Type=@t and " + column + "=@v", "@bt", billtype, "@t", type, "@v", value);

        [Fact]
        public void ExcelChallansImportIntoSocietyGridAndSaveAsBillThatPrints()
        {
            var f = Open("IFTPARTY1");
            Text(f, "txtONEBILLTOID", "IFTPARTY1");
            Text(f, "txtONEBILLTONAME", "IFTPARTY1");
            Text(f, "cmbONEMONTH", "April");
            // Three challans worth 1000, 600 and 500, with 100 + 60 + 40 = 200 bags.
            Text(f, "txtONEPATH", Xlsx("iffco-three", Heads, Challan("IFT1-101", 100, 5, 200), Challan("IFT1-102", 60, 3, 200), Challan("IFT1-103", 40, 2, 250)));
            Press(f, "btnONEIMPORT");
            var grid = Get<DataGridView>(f, "dgvIFFCOPCF");
            Assert.Equal(3, grid.Rows.Count);
            // Column 3 of the society grid holds the challan number.
            Assert.Equal("IFT1-102", grid.Rows[1].Cells[3].FormattedValue);
            Assert.Equal("3", Get<TextBox>(f, "txtONETOTCHALLAN").Text);
            Assert.Equal("200", Get<TextBox>(f, "txtONETOTBAG").Text);
            // 1000 + 600 + 500 = 2100.00.
            Assert.Equal("2100.00", Get<TextBox>(f, "txtONETAMOUNT").Text);

            Answer = DialogResult.Yes;
            string printed = Printed(() => Press(f, "btnSAVE"));
            Assert.Contains("BILL SAVED SUCCESSFULLY", Messages);
            DataTable lines = Rows("IFFCO-SOCIETY", "BILL", "TH_BillToId", "IFTPARTY1");
            Assert.Equal(3, lines.Rows.Count);
            // All three lines share the bill number, so the first row's number finds the rest.
            string no = lines.Rows[0]["TH_No"].ToString();
            Assert.Single(Rows("IFFCO-SOCIETY", "ARBILL", "TH_No", no).Rows);
            Assert.Contains("IFT1-101", printed);
            Assert.Contains("IFT1-103", printed);
            Assert.Contains(no, printed);

            Get<RadioButton>(f, "rbtnONEMODIFY").Checked = true;
            f.PassOneBillNo(no);
            Assert.Equal(3, grid.Rows.Count);
            Assert.Equal("2100.00", Get<TextBox>(f, "txtONETAMOUNT").Text);
            // A content click on the first row's first cell takes out IFT1-101 (1000), leaving two
            // lines and a receivable of 2100 - 1000 = 1100.
            Raise(grid, "CellContentClick", new DataGridViewCellEventArgs(0, 0));
            // No keeps the update from printing.
            Answer = DialogResult.No;
            Press(f, "btnSAVE");
            Assert.Contains("BILL UPDATED SUCCESSFULLY", Messages);
            Assert.Equal(2, Rows("IFFCO-SOCIETY", "BILL", "TH_No", no).Rows.Count);
            Assert.Equal(1100m, Convert.ToDecimal(Rows("IFFCO-SOCIETY", "ARBILL", "TH_No", no).Rows[0]["TH_AMOUNT"]));
        }

        [Fact]
        public void ExcelFileMissingANamedColumnIsRefused()
        {
            var f = Open("IFTPARTY2");
            // Dropping RATE leaves thirteen headings, and the row below has thirteen values to
            // match.
            string[] heads = Array.FindAll(Heads, h => h != "RATE");
            Text(f, "txtONEPATH", Xlsx("iffco-norate", heads, new object[] { "05/04/2026", "IFT2-201", "MH12AB1234", "TRUCK", "GODAM-A", "CENTER-B", "UREA", 50, 10, 1, 12, 100, 100 }));
            Press(f, "btnONEIMPORT");
            Assert.Contains("THE FILE HAS NO COLUMN: RATE", Messages);
            // A refused import adds nothing to the grid.
            Assert.Empty(Get<DataGridView>(f, "dgvIFFCOPCF").Rows);
        }

        // One typed cash line: from, to, material, weight and rate.
        static void CashLine(Form f, string from, string to, string weight, string rate)
        {
            Text(f, "txtTWOSOURCE", from);
            Text(f, "txtTWODESTINATION", to);
            Text(f, "txtTWOMATERIAL", "DAP");
            Text(f, "txtTWOBAGKG", "50");
            Text(f, "txtTWOWEIGHT", weight);
            Text(f, "txtTWOPMTFAIR", rate);
            Press(f, "btnTWOADD");
        }

        /// <summary>
        /// Opens the screen on its cash tab and fills in the cash bill-to party.
        /// </summary>
        static GENERATEBILLIFFCO OpenCash(string party)
        {
            var f = Open(party);
            var tabs = Get<TabControl>(f, "gunaTCIFFCO");
            tabs.SelectedTab = Get<TabPage>(f, "tbpIFFCOCASH");
            Text(f, "txtTWOBILLTOID", party);
            Text(f, "txtTWOBILLTONAME", party);
            return f;
        }

        [Fact]
        public void CashBillSavedLoadedModifiedAndDeleted()
        {
            var f = OpenCash("IFTPARTY3");
            // Lines of 10 x 100 = 1000 and 5 x 200 = 1000 make a 2000.00 bill.
            CashLine(f, "IFT3-FROM", "IFT3-TO-A", "10", "100");
            CashLine(f, "IFT3-FROM", "IFT3-TO-B", "5", "200");
            Answer = DialogResult.No;
            Press(f, "btnSAVE");
            DataTable saved = Rows("IFFCO-CASH", "BILL", "TH_BillToId", "IFTPARTY3");
            Assert.Equal(2, saved.Rows.Count);
            string no = saved.Rows[0]["TH_No"].ToString();

            Get<RadioButton>(f, "rbtnTWOMODIFY").Checked = true;
            f.PassTwoBillNo(no);
            var grid = Get<DataGridView>(f, "dgvIFFCOCASH");
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal("IFTPARTY3", Get<TextBox>(f, "txtTWOBILLTOID").Text);
            Assert.Equal("2000.00", Get<TextBox>(f, "txtTWOTAMOUNT").Text);

            // TDS at 1 % of 2000 is 20, so the saved receivable falls to 1980.
            Text(f, "txtTWOTDSPER", "1");
            Press(f, "btnSAVE");
            Assert.Contains("BILL UPDATED SUCCESSFULLY", Messages);
            Assert.Equal(2, Rows("IFFCO-CASH", "BILL", "TH_No", no).Rows.Count);
            Assert.Equal(1980m, Convert.ToDecimal(Rows("IFFCO-CASH", "ARBILL", "TH_No", no).Rows[0]["TH_AMOUNT"]));
            // A modify that fails partway (a lone "." typed as the TDS percent) leaves the saved lines as they were.
            f.PassTwoBillNo(no);
            Text(f, "txtTWOTDSPER", ".");
            Press(f, "btnSAVE");
            Assert.Equal(2, Rows("IFFCO-CASH", "BILL", "TH_No", no).Rows.Count);

            f.PassTwoBillNo(no);
            Press(f, "btnDELETE");
            Assert.Contains("BILL DELETED SUCCESSFULLY", Messages);
            foreach (DataRow r in Query("select TH_THStatus from TELRONO_TRIPHISTORY where TH_No=@no and TH_BillType='IFFCO-CASH'", "@no", no).Rows)
                Assert.Equal("D", r[0]);
            // Once the bill is deleted it no longer loads, and the grid stays empty.
            f.PassTwoBillNo(no);
            Assert.Empty(grid.Rows);
        }

        [Fact]
        public void TotalsTakeOtherChargeAndTds()
        {
            var f = OpenCash("IFTPARTY4");
            CashLine(f, "IFT4-FROM", "IFT4-TO-A", "10", "100");
            CashLine(f, "IFT4-FROM", "IFT4-TO-B", "5", "200");
            Assert.Equal("2", Get<TextBox>(f, "txtTWOTOTCHALLAN").Text);
            // Two typed lines of 1000 each total 2000, shown without decimals in this box.
            Assert.Equal("2000", Get<TextBox>(f, "txtTWOTOTAMOUNT").Text);
            Text(f, "cmbTWOOTHCHGAL", "+");
            Text(f, "txtTWOEXTRALABEL1", "5");
            // 5 % of 2000 = 100.00, added to give a grand total of 2100.00.
            Assert.Equal("100.00", Get<TextBox>(f, "txtTWOOTHCHG").Text);
            Assert.Equal("2100.00", Get<TextBox>(f, "txtTWOGTOTAL").Text);
            Text(f, "txtTWOTDSPER", "2");
            // TDS is taken on the grand total: 2 % of 2100 = 42.00, leaving 2058.00.
            Assert.Equal("42.00", Get<TextBox>(f, "txtTWOTDSAMT").Text);
            Assert.Equal("2058.00", Get<TextBox>(f, "txtTWOTAMOUNT").Text);
            Text(f, "cmbTWOOTHCHGAL", "-");
            // Switching the sign to minus gives 2000 - 100 = 1900.00.
            Assert.Equal("1900.00", Get<TextBox>(f, "txtTWOGTOTAL").Text);

            // F6 on the cash tab goes back to the society tab.
            Raise(f, "KeyDown", new KeyEventArgs(Keys.F6));
            Assert.Same(Get<TabPage>(f, "tbpIFFCO"), Get<TabControl>(f, "gunaTCIFFCO").SelectedTab);
        }
    }
}
