/*
 * Sets up this form's database connection and loads a saved society bill into the first tab. The
 * constructor prepares dlac and builds the form's own connection from dlac's connection string.
 * DATA only stores three strings. PassOneBillNo reads the bill's line rows, scoped by the sub-firm
 * currently in cmbONEFIRM, so that combo must be set before the call. The header boxes come from
 * the first row, and each row fills one grid line. The total routines then run over the filled
 * grid.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLIFFCO : Form
    {
        /// <summary>
        /// Created with the form. The constructor calls CreateConnection on it before reading
        /// SqlCon, so that call must come first.
        /// </summary>
        private DataLAccess dlac = new DataLAccess();
        private SqlDataAdapter da;
        private DataSet ds, dsBILLINFO, dsCMPINFO;
        private DataTable dt, dtBILLDETAIL, dtTTYPE;

        private string passuid, pwd, gettype;
        /// <summary>
        /// seriesprefixone is set here from a loaded bill's TH_Prefix, and the save code writes it
        /// back on every row.
        /// </summary>
        private string query, date, userlevel, mname, billformat, taxtype, valuetype, helptext, obuid, seriesprefixone, seriesprefixtwo;
        private string sno, bheader, bfooter, otherinfo, imagepath, phno, mobno, emailid, gstinno, cstno, msmeno, panno;
        private bool printimage;
        private double roundtax, roundvalue;
        private int gbagONE, gbagTWO, rowTWO, rowindexTWO;
        private double gweightONE, grentONE, gloadingONE, gamountONE, gtotalONE, tamountONE;
        private double gweightTWO, grentTWO, gamountTWO, gtotalTWO, tamountTWO;

        public GENERATEBILLIFFCO()
        {
            // con is a separate SqlConnection built from the same connection string, so opening or
            // closing con never touches dlac.SqlCon.
            dlac.CreateConnection();
            con = new SqlConnection(dlac.SqlCon.ConnectionString);
            InitializeComponent();
        }

        /// <summary>
        /// Copies the three arguments into the fields of the same names and does nothing else.
        /// </summary>
        public void DATA(string passuid, string pwd, string gettype)
        {
            this.passuid = passuid;
            this.pwd = pwd;
            this.gettype = gettype;
        }

        /// <summary>
        /// Loads a saved society bill, picked in SEARCHFORM, into tab one: the counterpart of
        /// PassTwoBillNo. The first 19 selected fields are grid columns 1 to 19.
        /// </summary>
        public void PassOneBillNo(string p)
        {
            try
            {
                // A bound grid throws on Rows.Clear, so the source is detached first.
                dgvIFFCOPCF.DataSource = null;
                dgvIFFCOPCF.Rows.Clear();
                // The query parameter reads this box back trimmed, so surrounding spaces in p do
                // not affect the match.
                txtONEINVOICENO.Text = p;
                query = "select TH_ID,TH_BiltyDate,TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FLocation,TH_TLocation,TH_TMaterial,CAST(TH_BAGKG as Int) as TH_BAGKG,CAST(TH_BAG as Int) as TH_BAG,TH_Weight,CAST(TH_KMDIST as Int) as TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount,TH_GROSSAMOUNT,"
                    + "TH_Prefix,TH_Date,TH_Month,TH_Year,TH_FromWP,TH_ToWP,TH_FPartyName,TH_TPartyName,TH_BillToId,TH_BillToName,TH_EntryType,TH_TripType,TH_GenType,TH_EXTRAAL,TH_EXTRALABEL3,TH_TDSPER"
                    + " from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm order by TH_ID";
                da = new SqlDataAdapter(query, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "IFFCO-SOCIETY");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                // The sub-firm is whatever cmbONEFIRM shows at call time, not a value passed in.
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                dtBILLDETAIL = new DataTable();
                da.Fill(dtBILLDETAIL);
                // With no matching rows the header boxes keep their old values and the grid stays
                // empty.
                if (dtBILLDETAIL.Rows.Count > 0)
                {
                    DataRow h = dtBILLDETAIL.Rows[0];
                    seriesprefixone = h["TH_Prefix"].ToString();
                    // TH_Date is turned into text with the current culture; btnSAVE_Click later
                    // parses this control's text with Convert.ToDateTime.
                    dateOneBill.Text = h["TH_Date"].ToString();
                    txtONEBILLTOID.Text = h["TH_BillToId"].ToString();
                    txtONEBILLTONAME.Text = h["TH_BillToName"].ToString();
                    cmbONEENTRYTYPE.Text = h["TH_EntryType"].ToString();
                    cmbONETRIPTYPE.Text = h["TH_TripType"].ToString();
                    cmbONETYPE.Text = h["TH_GenType"].ToString();
                    cmbONEMONTH.Text = h["TH_Month"].ToString();
                    cmbONEYEAR.Text = h["TH_Year"].ToString();
                    dateONEFROMWP.Text = h["TH_FromWP"].ToString();
                    dateONETOWP.Text = h["TH_ToWP"].ToString();
                    txtONEFROM.Text = h["TH_FPartyName"].ToString();
                    txtONETO.Text = h["TH_TPartyName"].ToString();
                    cmbONEOTHCHGAL.Text = h["TH_EXTRAAL"].ToString();
                    txtONEEXTRALABEL1.Text = h["TH_EXTRALABEL3"].ToString();
                    txtONETDSPER.Text = h["TH_TDSPER"].ToString();
                }
                foreach (DataRow r in dtBILLDETAIL.Rows)
                {
                    // Column 0 stays null, and result columns 0 to 18 go to grid columns 1 to 19.
                    // For example, r[1] (TH_BiltyDate) lands in column 2, and r[18]
                    // (TH_GROSSAMOUNT) lands in column 19. A grid with fewer than 20 columns
                    // throws here.
                    object[] line = new object[dgvIFFCOPCF.Columns.Count];
                    for (int i = 1; i < 20; i++)
                    {
                        line[i] = r[i - 1];
                    }
                    dgvIFFCOPCF.Rows.Add(line);
                }
                // Called only after every row is added, so both routines see the whole loaded
                // bill.
                GETTOTALONE();
                GETGTCOUNTONE();
                dateOneBill.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Fill opens and closes a closed connection itself; this Close does nothing
                // harm-free when con is already closed.
                con.Close();
            }
        }
    }
}
