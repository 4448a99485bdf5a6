/*
 * Checks the stored procedures through the screens that call them: a ledger search on the detail
 * screen, called by method name, and an invoice check on the rack bill screen. A row inserted
 * under the PCSNP_ name is also read back under the TELRONO_ name.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static TRANSPORTMANAGEMENTSOFTWARE.TESTS.TestSupport;

namespace TRANSPORTMANAGEMENTSOFTWARE.TESTS
{
    // The stored procedures and the table's two names, through the screens that use them.
    public class DATABASETests
    {
        [Fact]
        public void LedgerLookUpListsMatchingLedgersOnly()
        {
            // Both parties contain "TRADERS", but only one contains "ZEBRAWOOD", so a single row
            // shows that the search filters by the typed text.
            Query("insert into TELRONO_PARTYMASTER (PartyId,PartyName) values ('DBL1','ZEBRAWOOD TRADERS'),('DBL2','OAK TRADERS')");
            LOGIN login = LoggedIn();
            Press(login, "pCFIFFCOFCIDETAILToolStripMenuItem");
            var screen = Get<SHOWPCFIFFCOFCIDATA>(login, "sHOWPCFIFFCOFCIDATA");
            Get<TextBox>(screen, "txtPARTYNAME").Text = "ZEBRAWOOD";
            var rows = ((DataTable)Call(screen, "PopulateBILLTODataGridView")).AsEnumerable().ToList();
            Assert.Single(rows);
            Assert.Equal("DBL1", rows[0][0].ToString());
        }

        [Fact]
        public void InvoiceExistTellsASavedInvoiceFromANewOne()
        {
            LOGIN login = LoggedIn();
            // The firm is the part of LOGIN's title after "->".
            string firm = login.Text.Substring(login.Text.IndexOf("->") + 2);
            Query("insert into PCSNP_TRIPHISTORY (TH_No,TH_Type,TH_BillType,TH_THStatus,Session,SubFirm,Firm) values ('DBINV1','BILL','PCF-RACK','C',@s,@f,@f)",
                "@s", login.label13.Text, "@f", firm);
            // The row written to PCSNP_TRIPHISTORY is found under TELRONO_TRIPHISTORY.
            Assert.Single(Query("select TH_No from TELRONO_TRIPHISTORY where TH_No='DBINV1'").Rows.Cast<DataRow>());
            Press(login, "gENERATEBILLRACKToolStripMenuItem");
            var rack = Get<GENERATEBILLRACK>(login, "gENERATEBILLRACK");
            Get<ComboBox>(rack, "cmbONEFIRM").Text = firm;
            Get<TextBox>(rack, "txtONEINVOICENO").Text = "DBINV1";
            // INVOICEEXISTONE answers with the strings "Exist" and "Does Not Exist".
            Assert.Equal("Exist", Call(rack, "INVOICEEXISTONE"));
            Get<TextBox>(rack, "txtONEINVOICENO").Text = "DBINV2";
            Assert.Equal("Does Not Exist", Call(rack, "INVOICEEXISTONE"));
        }
    }
}
