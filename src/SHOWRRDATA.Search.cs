/*
 * Shows the trips and vehicle payments of one RR number and exports each grid to a workbook. Load
 * reads the session and firm from the owning LOGIN form and builds the workbook paths from
 * SETTING.ini, so it must run before PASSRRNO. PASSRRNO then queries trip history twice through
 * the shared adapter and connection, and the export buttons pass their grid and path to EXPORT.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class SHOWRRDATA : Form
    {
        /// <summary>
        /// Used here only to build the connection string that con copies.
        /// </summary>
        private DataLAccess dlac = new DataLAccess();
        /// <summary>
        /// One connection serves both fills in FINDRRDATA and is closed in its finally block.
        /// </summary>
        private SqlConnection con;
        private SqlCommand cmd;
        private SqlDataAdapter da;
        private DataTable dt, dtRRTYPE;
        private DataSet dsRR;
        private string passuid, pwd, gettype, session, organization, userlevel, buid, date;
        private string fnrno, racklocation;
        private int rracccount, k, r, totalbag;
        private double totalweight;
        /// <summary>
        /// Set in Load by appending fixed file names to MENUPATH, so they stay null if Load fails.
        /// </summary>
        private string rrdetailexcelpath, rrpaymentexcelpath;

        public SHOWRRDATA()
        {
            dlac.CreateConnection();
            // The form keeps its own SqlConnection, built from the connection string only.
            con = new SqlConnection(dlac.SqlCon.ConnectionString);
            InitializeComponent();
        }

        public void DATA(string passuid, string pwd, string gettype)
        {
            this.passuid = passuid;
            this.pwd = pwd;
            this.gettype = gettype;
        }

        /// <summary>
        /// Takes the user, date, session and firm from the owning LOGIN, as the bill screens do, and
        /// the workbook paths from the MENUPATH folder of SETTING.ini.
        /// </summary>
        private void SHOWRRDATA_Load(object sender, EventArgs e)
        {
            try
            {
                // The cast throws unless the form was shown with a LOGIN as its owner, and the
                // catch below only reports the error, leaving session and organization null.
                LOGIN objLogin = (LOGIN)this.Owner;
                date = objLogin.label9.Text;
                userlevel = objLogin.lbluserlevel.Text;
                // The firm is the caption text after "->", e.g. "TMS->ABC" gives IndexOf 3, plus 2
                // is 5, so the result is "ABC".
                organization = objLogin.Text.Substring(objLogin.Text.IndexOf("->") + 2);
                session = objLogin.label13.Text;
                buid = objLogin.lbluid.Text;
                helptext = "RR ENTRY";
                CLASS.IniFile ini = new CLASS.IniFile(@"C:\TMSSOFTWAREREPORTS\SETTING.ini");
                string menupath = ini.IniReadValue("SP", "MENUPATH");
                // MENUPATH is joined without a separator, so it must end with one for these paths
                // to be valid.
                rrdetailexcelpath = menupath + "RRDETAIL.xlsx";
                rrpaymentexcelpath = menupath + "RRVEHICLEPAYMENT.xlsx";
                txtRRNO.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Called by FINDRRENTRY with the picked RR number: shows its trips and vehicle payments.
        /// </summary>
        public void PASSRRNO(string rrno)
        {
            txtRRNO.Text = rrno;
            FINDRRDATA();
        }

        /// <summary>
        /// Fills dgvRRONE with the RR's 'RR TRIP' rows and dgvRRVEHICLEPAYMENT with the rent of each
        /// of its vehicles' trips, from the rows and filters the two workbooks read.
        /// </summary>
        private void FINDRRDATA()
        {
            try
            {
                string str = "select * from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                // Fill opens the closed connection and closes it again, and these parameters stay
                // on SelectCommand for the second fill.
                da = new SqlDataAdapter(str + " order by TH_ID", con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", txtRRNO.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "RR TRIP");
                da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", organization);
                // SubFirm and Firm are both matched against the same firm name.
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                dt = new DataTable();
                da.Fill(dt);
                // Grid column names must equal the table's column names, and AutoGenerateColumns
                // is off, so only designer columns appear.
                foreach (DataGridViewColumn col in dgvRRONE.Columns)
                    col.DataPropertyName = col.Name;
                dgvRRONE.AutoGenerateColumns = false;
                dgvRRONE.DataSource = dt;

                // Same filter and parameters, reordered so each vehicle's trips sit together for
                // the payment grid.
                da.SelectCommand.CommandText = str + " order by TH_VehicleType, TH_VehicleNo, TH_ID";
                DataTable dtPAYMENT = new DataTable();
                da.Fill(dtPAYMENT);
                foreach (DataGridViewColumn col in dgvRRVEHICLEPAYMENT.Columns)
                    col.DataPropertyName = col.Name;
                dgvRRVEHICLEPAYMENT.AutoGenerateColumns = false;
                dgvRRVEHICLEPAYMENT.DataSource = dtPAYMENT;
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                con.Close();
            }
        }

        private void btnEXCELRRDETAIL_Click(object sender, EventArgs e)
        {
            EXPORT(dgvRRONE, rrdetailexcelpath, GENERATEGRIDONEEXCELUSINGCLOSEDXML);
        }

        private void btnEXCELRRPAYMENT_Click(object sender, EventArgs e)
        {
            EXPORT(dgvRRVEHICLEPAYMENT, rrpaymentexcelpath, GENERATEGRIDTWOEXCELUSINGCLOSEDXML);
        }

        // Writes the grid's workbook and opens it, as the trip detail screen does; an RR without
        // trips has nothing to export.
        private void EXPORT(DataGridView grid, string path, Func<DataGridView, string, bool> generate)
        {
            if (grid.Rows.Count == 0)
            {
                MessageBox.Show("NO RR TRIP TO EXPORT", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (generate(grid, path))
                Process.Start(new ProcessStartInfo { FileName = path, UseShellExecute = true });
        }
    }
}
