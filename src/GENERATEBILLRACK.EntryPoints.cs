/*
 * Holds the connection, per-set state and lookup checks for a bill-generation form that handles
 * three parallel bill sets, ONE, TWO and THREE. The constructor builds the form's own connection
 * from the data-access helper, and DATA records the values passed in by the opening code. Both
 * existence checks call a stored procedure on that shared connection and return its string output
 * parameter. The one-line wrappers bind each check to the text box and firm combo of one set.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLRACK : Form
    {
        /// <summary>
        /// Used only to obtain a connection string; queries run on con, not on this helper's
        /// connection.
        /// </summary>
        private DataLAccess dlac = new DataLAccess();
        private SqlDataAdapter da;
        private SqlCommand cmd;
        private SqlDataReader reader;
        private DataSet ds, dsBILLINFO, dsCMPINFO, dsKMFAIR;
        private DataTable dt, dtBILLDETAIL, dtTTYPE;

        private string passuid, pwd, gettype;
        private string date, userlevel, organization, session, buid, mname, billformat, taxtype, valuetype, obuid;
        private string seriesprefixone, seriesprefixtwo, seriesprefixthree, helptext, gbillno, gsubfirm;
        private string sno, bheader, bfooter, otherinfo, imagepath, phno, mobno, emailid, gstinno, cstno, msmeno, panno;
        private bool printimage;
        private double roundtax, roundvalue;

        /// <summary>
        /// Running counters and totals are kept separately for each set, so work on one bill set
        /// does not disturb the others.
        /// </summary>
        private int gbagONE, gbagTWO, gbagTHREE, rowindexONE, rowONE, rowindexTWO, rowTWO;
        private double gweightONE, grentONE, gloadingONE, gamountONE, gtotalONE, valuesONE, subtotalONE, getroundvalueONE, tamountONE, settamountONE;
        /// <summary>
        /// Only set TWO carries an unloading charge field.
        /// </summary>
        private double gweightTWO, grentTWO, gloadingTWO, gunloadingTWO, gamountTWO, gtotalTWO, valuesTWO, subtotalTWO, getroundvalueTWO, tamountTWO, settamountTWO;
        private double gweightTHREE, grentTHREE, gloadingTHREE, gamountTHREE, gtotalTHREE, valuesTHREE, subtotalTHREE, getroundvalueTHREE, tamountTHREE, settamountTHREE;

        public GENERATEBILLRACK()
        {
            // CreateConnection must run first so that SqlCon has a connection string to copy into
            // con.
            dlac.CreateConnection();
            con = new SqlConnection(dlac.SqlCon.ConnectionString);
            InitializeComponent();
        }

        /// <summary>
        /// The parameters share the fields' names, so this. is needed to store them.
        /// </summary>
        public void DATA(string passuid, string pwd, string gettype)
        {
            this.passuid = passuid;
            this.pwd = pwd;
            this.gettype = gettype;
        }

        // "Exist" when the invoice number is taken in this session, sub-firm and firm.
        private string INVOICEEXIST(TextBox invoice, ComboBox subfirm)
        {
            try
            {
                // cmd is a shared field and is replaced on every check.
                cmd = new SqlCommand("SP_INVOICEEXIST", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Action", "1");
                cmd.Parameters.AddWithValue("@TH_No", invoice.Text.Trim());
                // session and organization come from fields, so the lookup is limited to the
                // current session and firm.
                cmd.Parameters.AddWithValue("@Session", session);
                cmd.Parameters.AddWithValue("@SubFirm", subfirm.Text.Trim());
                cmd.Parameters.AddWithValue("@Firm", organization);
                // The procedure writes its verdict into this 50-character output parameter, read
                // after execution.
                cmd.Parameters.Add("@result", SqlDbType.VarChar, 50);
                cmd.Parameters["@result"].Direction = ParameterDirection.Output;
                // The connection is open only for this one call; finally closes it again if
                // ExecuteNonQuery throws.
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
                // Output values stay readable on the command after the connection is closed.
                return cmd.Parameters["@result"].Value.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On any error the number is reported as taken, which stops it from being reused.
                return "Exist";
            }
            finally
            {
                con.Close();
            }
        }

        // "Does Not Exist" when no ledger has this id.
        private string BILLTOEXIST(TextBox billto)
        {
            try
            {
                cmd = new SqlCommand("SP_LEDGER_EXIST", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Action", "1");
                cmd.Parameters.AddWithValue("@LedgerId", billto.Text.Trim());
                cmd.Parameters.Add("@result", SqlDbType.VarChar, 50);
                cmd.Parameters["@result"].Direction = ParameterDirection.Output;
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
                return cmd.Parameters["@result"].Value.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On any error the ledger is treated as unknown.
                return "Does Not Exist";
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Each wrapper passes one set's controls; for example, set TWO checks txtTWOINVOICENO
        /// within cmbTWOFIRM.
        /// </summary>
        private string INVOICEEXISTONE() { return INVOICEEXIST(txtONEINVOICENO, cmbONEFIRM); }
        private string INVOICEEXISTTWO() { return INVOICEEXIST(txtTWOINVOICENO, cmbTWOFIRM); }
        private string INVOICEEXISTTHREE() { return INVOICEEXIST(txtTHREEINVOICENO, cmbTHREEFIRM); }
        private string BILLTOEXISTONE() { return BILLTOEXIST(txtONEBILLTOID); }
        private string BILLTOEXISTTWO() { return BILLTOEXIST(txtTWOBILLTOID); }
        private string BILLTOEXISTTHREE() { return BILLTOEXIST(txtTHREEBILLTOID); }
    }
}
