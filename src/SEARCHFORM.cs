// GENERATEBILLRACK hands its data to SEARCHFORM and BILLPRINTFORM through these delegate types by their bare names;
// they are the ones the other bill screens declare, named here for the whole program rather than declared once more.
global using delPASSDATA = global::TRANSPORTMANAGEMENTSOFTWARE.GENERATEBILLIFFCO.delPASSDATA;
global using delPassPGBSUBFM = global::TRANSPORTMANAGEMENTSOFTWARE.GENERATEBILLIFFCO.delPassPGBSUBFM;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    /// <summary>
    /// Lists the saved bills of one bill type for a session, sub-firm and firm. The picked bill's
    /// number goes to the loader of the bill screen that opened it.
    /// </summary>
    public partial class SEARCHFORM : Form
    {
        SqlConnection con;
        SqlDataAdapter da;
        DataTable dt;
        DataLAccess dlac = new DataLAccess();
        Form frm;
        string billtype, session, subfirm, firm;

        public SEARCHFORM(Form owner)
        {
            dlac.CreateConnection();
            con = new SqlConnection(dlac.SqlCon.ConnectionString);
            InitializeComponent();
            frm = owner;
        }

        public void TXTPGBTYPESUBFMDATA(string strhelp, string billtype, string ssn, ComboBox subfm, string fm)
        {
            this.Text = strhelp;
            this.billtype = billtype;
            session = ssn;
            subfirm = subfm.Text.Trim();
            firm = fm;
        }

        private void SEARCHFORM_Load(object sender, EventArgs e)
        {
            try
            {
                // One line per bill; FCI MDM-CLAIM bills are saved as CLAIM rows, the others as BILL rows.
                string str = "select TH_No,MAX(TH_Date) as TH_Date,MAX(TH_BillToName) as TH_BillToName,MAX(TH_AMOUNT) as TH_AMOUNT from PCSNP_TRIPHISTORY " +
                    "where TH_BillType=@TH_BillType and TH_Type=@TH_Type and TH_THStatus<>'D' and Session=@Session and SubFirm=@SubFirm and Firm=@Firm group by TH_No order by MAX(TH_Date),TH_No";
                da = new SqlDataAdapter(str, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", billtype);
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", billtype == "FCI MDM-CLAIM" ? "CLAIM" : "BILL");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", subfirm);
                da.SelectCommand.Parameters.AddWithValue("@Firm", firm);
                dt = new DataTable();
                da.Fill(dt);
                dgvBILLLIST.DataSource = dt;
                dgvBILLLIST.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ERROR 5001", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Hands the picked bill to the loader of the tab that asked for this bill type, then closes.
        private void PASSBILLNO()
        {
            if (dgvBILLLIST.CurrentRow == null)
                return;
            string billno = dgvBILLLIST.CurrentRow.Cells["TH_No"].Value.ToString();
            try
            {
                switch (billtype)
                {
                    case "PCF-RACK": ((GENERATEBILLRACK)frm).PassOneBillNo(billno); break;
                    case "SAMITI-RACK": ((GENERATEBILLRACK)frm).PassTwoBillNo(billno); break;
                    case "IFFCO-RACK": ((GENERATEBILLRACK)frm).PassThreeBillNo(billno); break;
                    case "FCI MDM-CLAIM": ((GENERATEBILLFCI)frm).PassClaimNo(billno); break;
                    case "FCI CLAIM-FORMA": ((GENERATEBILLFCI)frm).PassTwoBillNo(billno); break;
                    case "FCI SALE-ENTRY": ((GENERATEBILLFCI)frm).PassOneBillNo(billno); break;
                    case "CASH RENT-BILL": ((GENERATEBILLCASH)frm).PassOneBillNo(billno); break;
                    case "CASH-BILL": ((GENERATEBILLCASH)frm).PassTwoBillNo(billno); break;
                    case "IFFCO-SOCIETY": ((GENERATEBILLIFFCO)frm).PassOneBillNo(billno); break;
                    case "IFFCO-CASH": ((GENERATEBILLIFFCO)frm).PassTwoBillNo(billno); break;
                }
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ERROR 5002", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void dgvBILLLIST_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
                PASSBILLNO();
        }

        private void dgvBILLLIST_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                PASSBILLNO();
            }
        }

        private void SEARCHFORM_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }
    }
}
