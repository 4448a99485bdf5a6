/*
 * Shows a day-book report of completed trip-history entries in a Crystal Reports viewer. The
 * caller sets the filters through DBDATA before the form is shown. The Load handler then builds a
 * parameterised SQL query from those fields, fills a DataTable, and binds it to a report file
 * loaded from disk, together with firm, sub-firm and header values. The closing handler detaches
 * and releases that report document, and Escape asks for confirmation before closing.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using DataColumn = System.Data.DataColumn;


namespace TRANSPORTMANAGEMENTSOFTWARE.REPORT
{
    public partial class DAYBOOKHEADREPORTFORM : Form
    {
        /// <summary>
        /// Data-access helper whose connection string is copied into con, so the queries here run
        /// on a SqlConnection object of their own.
        /// </summary>
        DataLAccess dlac = new DataLAccess();
        public DAYBOOKHEADREPORTFORM()
        {
            dlac.CreateConnection();
            con = new SqlConnection(dlac.SqlCon.ConnectionString);
            InitializeComponent();
        }
        //-----------------CUSTOM VARIABLE-------------------
        private SqlConnection con;
        private SqlDataAdapter da;
        private DataTable dt;
        private ReportDocument rd;
        string fromdate = "", todate = "";
        private string session = "";
        private string subfirm = "";
        private string firm = "";
        string dbtype = "", ledgerid = "", ledgername = "", vehicleno = "", dbhead = "", datatype = "", datetype = "Y";
        string header = "";

        //------------------------------------------------
        

        public void DBDATA(TextBox txtLedgerId, TextBox txtLedgerName, ComboBox cmbdbhead, TextBox txtVEHICLENO,string fdt, string tdt, ComboBox cmbDATATYPE,ComboBox cmbwd,string ssn,ComboBox cmbfirm,string fm)
        {
            // Copies the trimmed control texts into fields. It must run before the form is first
            // shown, because the Load handler reads only these fields and never the controls.
            // Dates, session and firm are stored as passed, without trimming.
            ledgerid = txtLedgerId.Text.Trim();
            ledgername = txtLedgerName.Text.Trim();
            dbhead = cmbdbhead.Text.Trim();
            vehicleno = txtVEHICLENO.Text.Trim();
            fromdate = fdt;
            todate = tdt;
            // Only the exact text "N" from cmbwd drops the date range; any other text, including
            // an empty one, keeps it.
            datetype = cmbwd.Text.Trim();
            datatype = cmbDATATYPE.Text.Trim();
            session = ssn;
            subfirm = cmbfirm.Text.Trim();
            firm = fm;
        }

        /// <summary>
        /// Runs when the form loads and builds the query by appending clauses to a base SELECT.
        /// That SELECT joins each trip-history row to its bill-to party and keeps only status C
        /// rows of the given session.
        /// </summary>
        private void DAYBOOKHEADFORM_Load(object sender, EventArgs e)
        {
            try
            {
                // The SubFirm and Firm conditions are true for every row when the value is null or
                // empty, so those two filters switch off without changing the text.
                string a = "SELECT TH.TH_Date, TH.TH_No, TH.TH_ARReceiptNo, TH.TH_InwardInvoiceNo, TH.TH_VehicleNo, TH.TH_Amount, TH.TH_TripType, TH.TH_EntryType, TH.TH_Type,TH.TH_ERTripRemark,TH.TH_REMARK,TH.TH_EXTRALABEL1,TH.TH_EXTRALABEL2,TH.TH_EXTRALABEL3, PM.PartyName FROM TELRONO_TRIPHISTORY TH INNER JOIN TELRONO_PARTYMASTER PM ON TH.TH_BillToId = PM.PartyId where TH.TH_THStatus=@TH_THStatus and TH.Session=@Session AND (@SubFirm IS NULL OR @SubFirm = '' OR TH.SubFirm = @SubFirm) AND (@Firm IS NULL OR @Firm = '' OR TH.Firm = @Firm)";
                string b = ""; string c = ""; string d = "";

                // Header and date clause are chosen together. For example, an empty cmbwd still
                // adds the BETWEEN clause and the "FROM ... TO ..." header.
                if (datetype.Equals("N"))
                {
                    header = "DAYBOOK HEAD REPORT";
                    b = String.Format(a);
                }
                else
                {
                    header = "DAYBOOK HEAD REPORT FROM " + fromdate + " TO " + todate;
                    c = String.Format(a + " and TH.TH_Date between @FromDate and @ToDate");
                    b = c;
                }

                // With no data type, rows are limited to RECEIPT, PAYMENT, GE and VM through
                // @TH_Type1 to @TH_Type4. A non-empty text that matches none of the branches below
                // adds no type condition at all.
                if (String.IsNullOrEmpty(datatype))
                {
                    d = String.Format(" AND (TH.TH_Type=@TH_Type1 or TH.TH_Type=@TH_Type2 or TH.TH_Type=@TH_Type3 or TH.TH_Type=@TH_Type4)");
                    b = b + d;
                }
                if (datatype.Equals("RECEIPT"))
                {
                    d = String.Format(" AND TH.TH_Type='RECEIPT'");
                    b = b + d;
                }
                if (datatype.Equals("PAYMENT"))
                {
                    d = String.Format(" AND TH.TH_Type='PAYMENT'");
                    b = b + d;
                }
                if (datatype.Equals("GENERAL ENTRY"))
                {
                    d = String.Format(" AND TH.TH_Type='GE'");
                    b = b + d;
                }
                // The Dr and Cr choices narrow general entries by entry type as well as by type.
                if (datatype.Equals("GENERAL ENTRY(DR)"))
                {
                    d = String.Format(" AND TH.TH_EntryType='Dr' AND TH.TH_Type='GE'");
                    b = b + d;
                }
                if (datatype.Equals("GENERAL ENTRY(CR)"))
                {
                    d = String.Format(" AND TH.TH_EntryType='Cr' AND TH.TH_Type='GE'");
                    b = b + d;
                }
                if (datatype.Equals("VM"))
                {
                    d = String.Format(" AND TH.TH_Type='VM'");
                    b = b + d;
                }
                // The day-book head is compared with the trip-type column.
                if (!String.IsNullOrEmpty(dbhead))
                {
                    d = String.Format(" AND TH_TripType=@TH_TripType");
                    b = b + d;
                }
                if (!String.IsNullOrEmpty(ledgerid))
                {
                    d = String.Format(" AND TH_BillToId=@TH_BillToId");
                    b = b + d;
                }
                if (!String.IsNullOrEmpty(vehicleno))
                {
                    d = String.Format(" AND TH_VehicleNo=@TH_VehicleNo");
                    b = b + d;
                }

                // Every parameter is added whether or not its clause was appended; those the text
                // does not reference are sent but not used.
                da = new SqlDataAdapter(b, con);
                // Both dates are converted even when datetype is "N", so fromdate and todate must
                // always hold parsable dates. An empty or invalid date throws FormatException,
                // which the general catch below shows as a message.
                da.SelectCommand.Parameters.AddWithValue("@FromDate", Convert.ToDateTime(fromdate));
                da.SelectCommand.Parameters.AddWithValue("@ToDate", Convert.ToDateTime(todate));
                da.SelectCommand.Parameters.AddWithValue("@TH_TripType", dbhead);
                da.SelectCommand.Parameters.AddWithValue("@TH_BillToId", ledgerid);
                da.SelectCommand.Parameters.AddWithValue("@TH_VehicleNo", vehicleno);
                da.SelectCommand.Parameters.AddWithValue("@TH_Type1", "RECEIPT");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type2", "PAYMENT");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type3", "GE");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type4", "VM");
                da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", subfirm);
                da.SelectCommand.Parameters.AddWithValue("@Firm", firm);
                dt = new DataTable();
                da.Fill(dt);

                // With no rows the viewer stays empty and no message is shown.
                if (dt.Rows.Count > 0)
                {
                    rd = new ReportDocument();
                    rd.Load("C:\\TMSSOFTWAREREPORTS\\DAYBOOKHEADREPORT.rpt");
                    rd.SetDataSource(dt);
                    // FIRM, SUBFIRM and HEADER must exist as parameter names in the report file.
                    rd.SetParameterValue("FIRM", firm);
                    rd.SetParameterValue("SUBFIRM", subfirm);
                    rd.SetParameterValue("HEADER", header);
                    crystalReportViewer1.ReportSource = rd;
                }
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Runs after success and after either catch; closing an already closed connection
                // has no effect.
                con.Close();
            }
        }

        private void DAYBOOKHEADFORM_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // KeyPreview is set on the form, so Escape reaches this handler even when the
                // viewer has focus; choosing Cancel keeps the form open.
                if (MessageBox.Show("DO YOU WANT TO CLOSE ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.OK)
                {
                    this.Close();
                }
                return;
            }
        }

        private void DAYBOOKHEADREPORTFORM_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // rd stays null when the query returned no rows or failed, so in that case there
                // is nothing to release.
                if (rd != null)
                {
                    // The viewer is detached first so it no longer refers to the document that is
                    // about to be closed and disposed.
                    crystalReportViewer1.ReportSource = null;
                    rd.Close();
                    rd.Dispose();
                    // Clearing rd makes any later FormClosing skip this block instead of disposing
                    // the document twice.
                    rd = null;
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error releasing report resources: " + ex.Message);
            }
        }
    }
}
