using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class SHOWPCFIFFCOFCIDATA : Form
    {
        private DataLAccess dlac = new DataLAccess();
        private SqlConnection con;
        private SqlCommand cmd;
        private SqlDataAdapter da;
        private DataTable dt, dtPIFCI;
        private string passuid, pwd, gettype, session, organization;
        private bool isGridFocused;
        private string gridoneexcelpath, gridtwoexcelpath, gridthreeexcelpath;

        public SHOWPCFIFFCOFCIDATA()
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
        /// Takes the session and firm from the owning LOGIN, as the bill screens do, and the
        /// workbook paths from the MENUPATH folder of SETTING.ini.
        /// </summary>
        private void SHOWPCFIFFCOFCIDATA_Load(object sender, EventArgs e)
        {
            try
            {
                LOGIN objLogin = (LOGIN)this.Owner;
                organization = objLogin.Text.Substring(objLogin.Text.IndexOf("->") + 2);
                session = objLogin.label13.Text;
                CLASS.IniFile ini = new CLASS.IniFile(@"C:\TMSSOFTWAREREPORTS\SETTING.ini");
                string menupath = ini.IniReadValue("SP", "MENUPATH");
                gridoneexcelpath = menupath + "PCFIFFCOENTRY.xlsx";
                gridtwoexcelpath = menupath + "FCIENTRYONE.xlsx";
                gridthreeexcelpath = menupath + "FCIENTRYTWO.xlsx";
                maskedTBFromDate.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Suggestions for the loading point from SP_LEDGERKEYUP (FROMLOCATION), as SHOWRRDATA
        /// fetches them; null for blank text or an SqlException.
        /// </summary>
        private DataTable PopulateFromLocationDataGridView()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtFROMLOCATION.Text.Trim()))
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    da.SelectCommand.Parameters.AddWithValue("@Action", "FROMLOCATION");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtFROMLOCATION.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                    dt = new DataTable();
                    da.Fill(dt);
                    return dt;
                }
                return null;
            }
            catch (SqlException)
            {
                return null;
            }
            finally
            {
                con.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
