/*
 * Sets up the FCI billing form, takes the signed-in user's details, and loads a saved claim or
 * Form-A bill into the first or second tab. It also holds the checks for whether a number or
 * ledger already exists. Every query here goes through the one connection `con` and the shared
 * `da`, `cmd` and `ds` members, and each method closes `con` in `finally` so the next one can open
 * it. The check helpers answer with the strings "Exist" or "Does Not Exist". When a check fails,
 * INVOICEEXIST answers "Exist" and the others answer "Does Not Exist".
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLFCI : Form
    {
        /// <summary>
        /// Its SqlCon supplies the connection string that the constructor copies into `con`.
        /// </summary>
        DataLAccess dlac = new DataLAccess();
        string passuid = "", pwd = "", gettype = "";

        /// <summary>
        /// `obuid` and `seriesprefixone` are filled from TH_Uid and TH_Prefix when PassClaimNo
        /// reloads a claim.
        /// </summary>
        string obuid = "", seriesprefixone = "", seriesprefixtwo = "", seriesprefixthree = "";
        string date = "", userlevel = "", mname = "", billformat = "", taxtype = "", valuetype = "", helptext = "", query = "";
        string sno = "", bheader = "", bfooter = "", otherinfo = "", imagepath = "", phno = "", mobno = "", emailid = "", gstinno = "", cstno = "", msmeno = "", panno = "";
        string gbillno = "", gsubfirm = "";
        bool printimage;
        double roundtax, roundvalue;
        /// <summary>
        /// The ONE, TWO and THREE suffixes group these totals the same way as the controls with the
        /// same suffix.
        /// </summary>
        double gweightONE, grentONE, gloadingONE, gamountONE, valuesONE, subtotalONE;
        double gamountTWO, gtotalTWO, valuesTWO, subtotalTWO;
        double gdesweightTHREE, grecweightTHREE, gamountTHREE, gtotalTHREE, valuesTHREE, subtotalTHREE, tamountTHREE;
        // Nothing is settled when a bill is raised, so the ARBILL row's credit starts at 0.
        double settamountTWO = 0, settamountTHREE = 0;
        int gbagONE, gdesbagTHREE, grecbagTHREE, rowONE, rowTHREE;
        /// <summary>
        /// These start at -1, which is not a valid grid row index.
        /// </summary>
        int rowindexONE = -1, rowindexTHREE = -1;
        DataSet ds, dsBILLINFO, dsCMPINFO, dsKMFAIR;
        DataTable dt, dtBILLDETAIL, dtTTYPE;
        SqlDataReader reader;

        public GENERATEBILLFCI()
        {
            // CreateConnection has to run before SqlCon's connection string is read on the next
            // line.
            dlac.CreateConnection();
            // `con` is a separate SqlConnection built from the same string, so opening and closing
            // it here leaves dlac's own connection alone.
            con = new SqlConnection(dlac.SqlCon.ConnectionString);
            InitializeComponent();
        }

        /// <summary>
        /// LOGIN hands over the signed-in user, password and user type before showing the form.
        /// </summary>
        public void DATA(string passuid, string pwd, string gettype)
        {
            this.passuid = passuid;
            this.pwd = pwd;
            this.gettype = gettype;
        }

        /// <summary>
        /// Reloads a saved FCI MDM-CLAIM claim into the first tab in Modify mode: the header
        /// fields, and the challan lines into claim grid columns 1-20, which the query selects in
        /// that order. The lines are added as rows rather than bound, so they can be edited and
        /// removed like new ones. The claim is matched on the sub-firm shown in cmbONEFIRM.
        /// </summary>
        public void PassClaimNo(string p)
        {
            try
            {
                // Modify mode is set before the fields are filled, so the loaded claim is handled
                // as an edit of an existing one.
                rbtnONEMODIFY.Checked = true;
                txtONECLAIMNO.Text = p;
                string selectqry = "select TH_ID,TH_BiltyDate,TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_CLocation,TH_FLocation,TH_TLocation,TH_TMaterial,TH_BAGKG,CAST(TH_BAG as Int) as TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount,TH_GROSSAMOUNT," +
                    "TH_Prefix,TH_Date,TH_BillToId,TH_BillToName,TH_FromMonth,TH_FromYear,TH_ToMonth,TH_ToYear,TH_DropLocation,TH_EntryType,TH_TripType,TH_GenType,TH_Uid " +
                    "from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm order by TH_ID";
                da = new SqlDataAdapter(selectqry, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", p.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "FCI MDM-CLAIM");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "CLAIM");
                da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                // The sub-firm comes from cmbONEFIRM, so that combo must already show the claim's
                // sub-firm, or no rows match.
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                dtBILLDETAIL = new DataTable();
                da.Fill(dtBILLDETAIL);
                // If nothing matches, the grid and header are left as they were, but the totals
                // below are still recalculated.
                if (dtBILLDETAIL.Rows.Count > 0)
                {
                    // The header fields come from the first row, which has the lowest TH_ID
                    // because of the `order by`.
                    DataRow r = dtBILLDETAIL.Rows[0];
                    seriesprefixone = r["TH_Prefix"].ToString();
                    dateOneBill.Text = r["TH_Date"].ToString();
                    txtONEBILLTOID.Text = r["TH_BillToId"].ToString(); txtONEBILLTONAME.Text = r["TH_BillToName"].ToString();
                    cmbONEFROMMONTH.Text = r["TH_FromMonth"].ToString(); cmbONEFROMYEAR.Text = r["TH_FromYear"].ToString();
                    cmbONETOMONTH.Text = r["TH_ToMonth"].ToString(); cmbONETOYEAR.Text = r["TH_ToYear"].ToString();
                    txtONEDISTRICT.Text = r["TH_DropLocation"].ToString();
                    cmbONEENTRYTYPE.Text = r["TH_EntryType"].ToString(); cmbONETRIPTYPE.Text = r["TH_TripType"].ToString(); cmbONETYPE.Text = r["TH_GenType"].ToString();
                    obuid = r["TH_Uid"].ToString();
                    // The grid is cleared first, so loading the same claim again does not add its
                    // lines twice.
                    dgvFCIMDMCLAIM.Rows.Clear();
                    foreach (DataRow line in dtBILLDETAIL.Rows)
                    {
                        rowONE = dgvFCIMDMCLAIM.Rows.Add();
                        // Grid column c gets query column c-1. For example, c=1 gets TH_ID and
                        // c=20 gets TH_GROSSAMOUNT. Grid column 0 is left empty, and query columns
                        // from TH_Prefix onward are used only for the header.
                        for (int c = 1; c <= 20; c++) dgvFCIMDMCLAIM[c, rowONE].Value = line[c - 1];
                    }
                }
                // The totals are worked out from the rows now in the grid, not from the query
                // result.
                GETTOTALONE(); GETGTCOUNTONE(); dateOneBill.Focus();
            }
            catch (SqlException ex)
            {
                // SqlException is caught ahead of the general handler, so database errors get
                // their own caption.
                MessageBox.Show(ex.ToString(), "ERROR 256", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 260", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // da.Fill opens and closes `con` itself when it finds it closed, so this Close
                // only covers the case where it was left open.
                con.Close();
            }
        }

        /// <summary>
        /// Loads a claim and its saved Form-A bill into the second tab, as the claim-detail button does.
        /// </summary>
        public void PassTwoBillNo(string p)
        {
            txtTWOCLAIMNO.Text = p;
            // The button is passed as the sender, so the handler runs exactly as if the user had
            // clicked it.
            btnCLAIMDETAIL_Click(btnCLAIMDETAIL, EventArgs.Empty);
        }

        // SP_INVOICEEXIST looks at saved bills; a claim, and the Form-A bill that carries its
        // claim's number, are looked for under their own bill type instead.
        private string INVOICEEXISTONE() { return BILLEXIST(txtONECLAIMNO.Text.Trim(), cmbONEFIRM, "FCI MDM-CLAIM", "CLAIM"); }
        /// <summary>
        /// A Form-A bill is stored under its claim's number with TH_Type "BILL", so a claim and its
        /// bill can share a number.
        /// </summary>
        private string INVOICEEXISTTWO() { return BILLEXIST(txtTWOCLAIMNO.Text.Trim(), cmbTWOFIRM, "FCI CLAIM-FORMA", "BILL"); }
        /// <summary>
        /// This looks for the claim, not the bill, under the number typed in the second tab.
        /// </summary>
        private string CLAIMEXISTTWO() { return BILLEXIST(txtTWOCLAIMNO.Text.Trim(), cmbTWOFIRM, "FCI MDM-CLAIM", "CLAIM"); }
        /// <summary>
        /// Only the third tab's bill number goes through the SP_INVOICEEXIST stored procedure.
        /// </summary>
        private string INVOICEEXISTTHREE() { return INVOICEEXIST(txtTHREEBILLNO.Text.Trim(), cmbTHREEFIRM); }
        private string BILLTOEXISTONE() { return LEDGEREXIST(txtONEBILLTOID.Text.Trim()); }
        private string BILLTOEXISTTHREE() { return LEDGEREXIST(txtTHREEBILLTOID.Text.Trim()); }

        /// <summary>
        /// Asks SP_INVOICEEXIST whether the number is already used in this session, sub-firm and
        /// firm. Any failure is shown and reads as "Exist", so no save follows.
        /// </summary>
        private string INVOICEEXIST(string no, ComboBox subfirm)
        {
            try
            {
                // Any earlier `cmd` is replaced. The answer comes back in the @result output
                // parameter, not as a result set.
                cmd = new SqlCommand("SP_INVOICEEXIST", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Action", "1");
                cmd.Parameters.AddWithValue("@TH_No", no);
                cmd.Parameters.AddWithValue("@Session", session);
                cmd.Parameters.AddWithValue("@SubFirm", subfirm.Text.Trim());
                cmd.Parameters.AddWithValue("@Firm", organization);
                cmd.Parameters.Add("@result", SqlDbType.VarChar, 50);
                cmd.Parameters["@result"].Direction = ParameterDirection.Output;
                // ExecuteNonQuery needs an open connection. If it throws, the `finally` block
                // closes `con` instead.
                con.Open(); cmd.ExecuteNonQuery(); con.Close();
                // The output value can only be read after the command has run.
                return cmd.Parameters["@result"].Value.ToString();
            }
            catch (Exception ex)
            {
                // Because "Exist" is returned after this message, a failed check stops the save
                // instead of letting a possible duplicate through.
                MessageBox.Show(ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "Exist";
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Asks SP_LEDGER_EXIST whether the bill-to ledger id is known. Any failure returns "Does
        /// Not Exist" quietly, without showing a message.
        /// </summary>
        private string LEDGEREXIST(string ledgerid)
        {
            try
            {
                cmd = new SqlCommand("SP_LEDGER_EXIST", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Action", "1");
                cmd.Parameters.AddWithValue("@LedgerId", ledgerid);
                cmd.Parameters.Add("@result", SqlDbType.VarChar, 50);
                cmd.Parameters["@result"].Direction = ParameterDirection.Output;
                con.Open(); cmd.ExecuteNonQuery(); con.Close();
                return cmd.Parameters["@result"].Value.ToString();
            }
            catch (Exception)
            {
                return "Does Not Exist";
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Counts the saved (status "C") PCSNP_TRIPHISTORY rows with this number, bill type and
        /// type in the current session, sub-firm and firm.
        /// </summary>
        private string BILLEXIST(string no, ComboBox subfirm, string billtype, string type)
        {
            try
            {
                string selectqry = "select TH_No from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                da = new SqlDataAdapter(selectqry, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", no);
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", billtype);
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", type);
                da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", subfirm.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_TRIPHISTORY");
                // One matching row or several give the same "Exist" answer.
                return ds.Tables["PCSNP_TRIPHISTORY"].Rows.Count > 0 ? "Exist" : "Does Not Exist";
            }
            catch (Exception)
            {
                // A failed query shows no message and reads as "Does Not Exist".
                return "Does Not Exist";
            }
            finally
            {
                con.Close();
            }
        }
    }
}
