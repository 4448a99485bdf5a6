using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class CREATEROUTE : Form
    {
        private DataLAccess dlac = new DataLAccess();
        private SqlConnection con;
        private SqlCommand cmd;
        private SqlDataReader reader;
        private SqlDataAdapter da;
        private DataSet ds;
        private DataTable dt;
        private int i, j;
        private string data, session, organization;

        public CREATEROUTE()
        {
            dlac.CreateConnection();
            con = new SqlConnection(dlac.SqlCon.ConnectionString);
            InitializeComponent();
        }

        /// <summary>
        /// Session and organization come from the owning LOGIN, as the bill screens take them; the
        /// location lists send them to SP_LEDGERKEYUP.
        /// </summary>
        private void CREATEROUTE_Load(object sender, EventArgs e)
        {
            try
            {
                LOGIN objLogin = (LOGIN)this.Owner;
                organization = objLogin.Text.Substring(objLogin.Text.IndexOf("->") + 2);
                session = objLogin.label13.Text;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            BINDKMGROUPDGV();
            BINDKMRATETRIPTYPE();
            BINDKMRATEDGV();
            BINDKMLOCATIONDGV();
            BINDFREIGHTLOCATIONDGV();
        }

        private void BINDKMGROUPDGV()
        {
            BINDROUTEDGV(dgvKMGROUP, "GROUPNO,GROUPID,CENTRELOCATION,FROMLOCATION,TOLOCATION,VEHICLETYPE,TRVP,TRFP,TRTP,DISTANCE,UNLOADING", "KMGROUP");
        }

        private void BINDKMRATEDGV()
        {
            BINDROUTEDGV(dgvKMRATE, "TRIPTYPE,DISTANCE,FAIR", "KMRATE");
        }

        private void BINDKMLOCATIONDGV()
        {
            BINDROUTEDGV(dgvKMLOCATION, "FROMLOCATION,TOLOCATION,DISTANCE", "KMLOCATION");
        }

        private void BINDFREIGHTLOCATIONDGV()
        {
            BINDROUTEDGV(dgvFRLOCATION, "FROMLOCATION,TOLOCATION,FAIR", "FRLOCATION");
        }

        /// <summary>
        /// Fills a list grid with the route rows of one TYPE, in the order of the given columns.
        /// </summary>
        private void BINDROUTEDGV(DataGridView grid, string columns, string type)
        {
            try
            {
                da = new SqlDataAdapter("select " + columns + " from PCSNP_ROUTE where TYPE=@TYPE order by " + columns, con);
                da.SelectCommand.Parameters.AddWithValue("@TYPE", type);
                DataTable rows = new DataTable();
                da.Fill(rows);
                grid.DataSource = rows;
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// The trip types of the per-distance fares are the bill screens' trip types (PCSNP_TYPEID
        /// rows of TYPE "TRIP"), the TRIPTYPE they look the fare up by.
        /// </summary>
        private void BINDKMRATETRIPTYPE()
        {
            try
            {
                da = new SqlDataAdapter("select TYPENAME from PCSNP_TYPEID where TYPE=@TYPE", con);
                da.SelectCommand.Parameters.AddWithValue("@TYPE", "TRIP");
                DataTable types = new DataTable();
                da.Fill(types);
                cmbTYPE.DisplayMember = "TYPENAME";
                cmbTYPE.DataSource = types;
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// One row of the ROUTE sheet: a group route keyed by group no., from and to. An existing
        /// one gets the sheet's distance, a new one is inserted. Errors reach the import's catch.
        /// </summary>
        private void insertdataintoroute(string GROUPNO, string FROMLOCATION, string TOLOCATION, string DISTANCE)
        {
            try
            {
                con.Open();
                cmd = new SqlCommand("select DISTANCE from PCSNP_ROUTE where GROUPNO=@GROUPNO and FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE", con);
                cmd.Parameters.AddWithValue("@GROUPNO", GROUPNO);
                cmd.Parameters.AddWithValue("@FROMLOCATION", FROMLOCATION);
                cmd.Parameters.AddWithValue("@TOLOCATION", TOLOCATION);
                cmd.Parameters.AddWithValue("@TYPE", "KMGROUP");
                reader = cmd.ExecuteReader();
                bool isFound = reader != null && reader.HasRows;
                con.Close();

                string qry = isFound
                    ? "update PCSNP_ROUTE set DISTANCE=@DISTANCE where GROUPNO=@GROUPNO and FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE"
                    : "insert into PCSNP_ROUTE(GROUPNO,FROMLOCATION,TOLOCATION,DISTANCE,TYPE)values(@GROUPNO,@FROMLOCATION,@TOLOCATION,@DISTANCE,@TYPE)";
                cmd = new SqlCommand(qry, con);
                cmd.Parameters.AddWithValue("@GROUPNO", GROUPNO);
                cmd.Parameters.AddWithValue("@FROMLOCATION", FROMLOCATION);
                cmd.Parameters.AddWithValue("@TOLOCATION", TOLOCATION);
                cmd.Parameters.AddWithValue("@DISTANCE", DISTANCE);
                cmd.Parameters.AddWithValue("@TYPE", "KMGROUP");
                con.Open();
                cmd.ExecuteNonQuery();
            }
            finally
            {
                con.Close();
            }
        }
    }
}
