using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class SHOWRRDATA : Form
    {
        private DataLAccess dlac = new DataLAccess();
        private SqlConnection con;
        private SqlCommand cmd;
        private SqlDataAdapter da;
        private DataTable dt, dtRRTYPE;
        private DataSet dsRR;
        private string passuid, pwd, gettype, session, organization, userlevel, buid, date;
        private string fnrno, racklocation;
        private int rracccount, k, r, totalbag;
        private double totalweight;

        public SHOWRRDATA()
        {
            dlac.CreateConnection();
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
        /// Takes the user, date, session and firm from the owning LOGIN, as the bill screens do.
        /// </summary>
        private void SHOWRRDATA_Load(object sender, EventArgs e)
        {
            try
            {
                LOGIN objLogin = (LOGIN)this.Owner;
                date = objLogin.label9.Text;
                userlevel = objLogin.lbluserlevel.Text;
                organization = objLogin.Text.Substring(objLogin.Text.IndexOf("->") + 2);
                session = objLogin.label13.Text;
                buid = objLogin.lbluid.Text;
                helptext = "RR ENTRY";
                txtRRNO.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }

    // Lists the RR numbers for the session and firm and hands the picked one back to SHOWRRDATA.
    public class FINDRRENTRY : Form
    {
        public FINDRRENTRY(SHOWRRDATA owner)
        {
            Owner = owner;
            Text = "FIND RR ENTRY";
        }

        public void DATA(string passhelptext, string ulvl, string uid, string passdate, string ssn, string sbfm, string fm)
        {
            Text = passhelptext;
        }
    }
}
