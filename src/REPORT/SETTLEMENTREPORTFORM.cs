/*
 * Shows settlement bills in a Crystal Reports viewer, filtered by values a caller hands over
 * before the form loads. The caller passes the date range, settlement type, status, session,
 * sub-firm and firm through DATA, which keeps them as plain strings in fields. The Load handler
 * then chooses one of eight query texts from three tests: status ALL or not, sub-firm blank or
 * not, and type ALL or not. It fills a DataTable and binds it to a report file loaded from disk.
 * The report document is kept in a field so the closing handler can detach and release it.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using CrystalDecisions.CrystalReports.Engine;

namespace TRANSPORTMANAGEMENTSOFTWARE.REPORT
{
    public partial class SETTLEMENTREPORTFORM : Form
    {
        /// <summary>
        /// The form owns its own connection, built from the connection string of the data access
        /// object. The adapter is rebuilt each time a query is run.
        /// </summary>
        SqlConnection con; DataLAccess dlac = new DataLAccess(); SqlDataAdapter da;
        DataTable dt;
        /// <summary>
        /// rd is a field rather than a local so FormClosing can reach and dispose it. The strings
        /// hold the values copied by DATA plus the derived header and footer text.
        /// </summary>
        ReportDocument rd; string frmdate, todate, setttype, status, session, subfirm, firm, sno, header;
        /// <summary>
        /// Copies only the connection string, so closing con in the Load handler's finally block
        /// does not touch the connection held by dlac. InitializeComponent runs last.
        /// </summary>
        public SETTLEMENTREPORTFORM()
        {
            dlac.CreateConnection();
            con = new SqlConnection(dlac.SqlCon.ConnectionString);
            InitializeComponent();
        }
        /// <summary>
        /// Must be called before the form is shown, because Load reads these fields. The combo
        /// boxes' Text is read once here, so later edits in the calling form do not change the
        /// report. If DATA is never called, status is null, status.Equals throws in Load, and the
        /// general catch shows the error. An empty or whitespace sub-firm becomes "" after Trim,
        /// which later selects the query without a sub-firm filter.
        /// </summary>
        public void DATA(string fdt, string tdt, ComboBox cmbSettType, ComboBox st, string ssn, ComboBox sbfm, string fm)
        {
            frmdate = fdt; todate = tdt;setttype = cmbSettType.Text; status = st.Text;session = ssn; subfirm = sbfm.Text.Trim(); firm = fm;
        }
        /// <summary>
        /// Builds the header and footer, runs the matching query, and binds the rows to the report
        /// only when at least one row comes back. With zero rows the viewer is left blank and no
        /// message is shown.
        /// </summary>
        private void BILLSETTLEMENTREPORTFORM_Load(object sender, EventArgs e)
        {
            try
            {
                // Fixed footer text, passed to the report as its SNO parameter.
                sno = "Developed by TELRONO - +00-0000000000";
                // The raw strings are used as given, giving text of the form SETTLEMENT(<status>)
                // FROM <frmdate> TO <todate>.
                header = "SETTLEMENT(" + status + ") FROM " + frmdate + " TO " + todate;
                // The comparison is case-sensitive, so only the exact text ALL skips the status
                // filter. A value such as All would be treated as a real status and filter on it.
                if (status.Equals("ALL"))
                {
                    string QUERY1 = "";
                    // A blank sub-firm drops the SUBFIRM condition, so bills of every sub-firm in
                    // the firm are listed.
                    if (string.IsNullOrEmpty(subfirm))
                    {
                        // Every variant orders by prefix and then by the numeric part of the bill
                        // number. REPLACE blanks the prefix with the same number of spaces, which
                        // keeps character positions intact while stopping digits inside the prefix
                        // from being found. For a prefix ST, the numbers ST2 and ST10 give
                        // PATINDEX 3, a LEFT part of ST and integers 2 and 10. ST2 therefore sorts
                        // before ST10, where a plain string sort would put it after.
                        if (setttype.Equals("ALL")) { QUERY1 = "select TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLDATE,TELRONO_SETTBILLMASTER.SETTDBTYPE,TELRONO_SETTBILLMASTER.SETTBILLMODE,TELRONO_SETTBILLMASTER.SETTBILLAMOUNT from TELRONO_SETTBILLMASTER where TELRONO_SETTBILLMASTER.SETTBILLDATE between @FRMDATE and @TODATE and (TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM1 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM2 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM3 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM4 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM5) and TELRONO_SETTBILLMASTER.SESSION=@SESSION and TELRONO_SETTBILLMASTER.FIRM=@FIRM order by LEFT(TELRONO_SETTBILLMASTER.SETTBILLNO,PATINDEX('%[0-9]%',REPLACE(TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLPREFIX,SPACE(Len(TELRONO_SETTBILLMASTER.SETTBILLPREFIX))))-1), CONVERT(INT,SUBSTRING(TELRONO_SETTBILLMASTER.SETTBILLNO,PATINDEX('%[0-9]%',REPLACE(TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLPREFIX,SPACE(Len(TELRONO_SETTBILLMASTER.SETTBILLPREFIX)))),LEN(TELRONO_SETTBILLMASTER.SETTBILLNO)))"; }
                        else { QUERY1 = "select TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLDATE,TELRONO_SETTBILLMASTER.SETTDBTYPE,TELRONO_SETTBILLMASTER.SETTBILLMODE,TELRONO_SETTBILLMASTER.SETTBILLAMOUNT from TELRONO_SETTBILLMASTER where TELRONO_SETTBILLMASTER.SETTBILLDATE between @FRMDATE and @TODATE and (TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM1 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM2 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM3 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM4 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM5) and TELRONO_SETTBILLMASTER.SETTDBTYPE=@SETTDBTYPE and TELRONO_SETTBILLMASTER.SESSION=@SESSION and TELRONO_SETTBILLMASTER.FIRM=@FIRM order by LEFT(TELRONO_SETTBILLMASTER.SETTBILLNO,PATINDEX('%[0-9]%',REPLACE(TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLPREFIX,SPACE(Len(TELRONO_SETTBILLMASTER.SETTBILLPREFIX))))-1), CONVERT(INT,SUBSTRING(TELRONO_SETTBILLMASTER.SETTBILLNO,PATINDEX('%[0-9]%',REPLACE(TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLPREFIX,SPACE(Len(TELRONO_SETTBILLMASTER.SETTBILLPREFIX)))),LEN(TELRONO_SETTBILLMASTER.SETTBILLNO)))"; }
                    }
                    else
                    {
                        if (setttype.Equals("ALL")) { QUERY1 = "select TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLDATE,TELRONO_SETTBILLMASTER.SETTDBTYPE,TELRONO_SETTBILLMASTER.SETTBILLMODE,TELRONO_SETTBILLMASTER.SETTBILLAMOUNT from TELRONO_SETTBILLMASTER where TELRONO_SETTBILLMASTER.SETTBILLDATE between @FRMDATE and @TODATE and (TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM1 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM2 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM3 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM4 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM5) and TELRONO_SETTBILLMASTER.SESSION=@SESSION and TELRONO_SETTBILLMASTER.SUBFIRM=@SUBFIRM and TELRONO_SETTBILLMASTER.FIRM=@FIRM order by LEFT(TELRONO_SETTBILLMASTER.SETTBILLNO,PATINDEX('%[0-9]%',REPLACE(TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLPREFIX,SPACE(Len(TELRONO_SETTBILLMASTER.SETTBILLPREFIX))))-1), CONVERT(INT,SUBSTRING(TELRONO_SETTBILLMASTER.SETTBILLNO,PATINDEX('%[0-9]%',REPLACE(TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLPREFIX,SPACE(Len(TELRONO_SETTBILLMASTER.SETTBILLPREFIX)))),LEN(TELRONO_SETTBILLMASTER.SETTBILLNO)))"; }
                        else { QUERY1 = "select TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLDATE,TELRONO_SETTBILLMASTER.SETTDBTYPE,TELRONO_SETTBILLMASTER.SETTBILLMODE,TELRONO_SETTBILLMASTER.SETTBILLAMOUNT from TELRONO_SETTBILLMASTER where TELRONO_SETTBILLMASTER.SETTBILLDATE between @FRMDATE and @TODATE and (TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM1 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM2 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM3 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM4 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM5) and TELRONO_SETTBILLMASTER.SETTDBTYPE=@SETTDBTYPE and TELRONO_SETTBILLMASTER.SESSION=@SESSION and TELRONO_SETTBILLMASTER.SUBFIRM=@SUBFIRM and TELRONO_SETTBILLMASTER.FIRM=@FIRM order by LEFT(TELRONO_SETTBILLMASTER.SETTBILLNO,PATINDEX('%[0-9]%',REPLACE(TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLPREFIX,SPACE(Len(TELRONO_SETTBILLMASTER.SETTBILLPREFIX))))-1), CONVERT(INT,SUBSTRING(TELRONO_SETTBILLMASTER.SETTBILLNO,PATINDEX('%[0-9]%',REPLACE(TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLPREFIX,SPACE(Len(TELRONO_SETTBILLMASTER.SETTBILLPREFIX)))),LEN(TELRONO_SETTBILLMASTER.SETTBILLNO)))"; }
                    }
                    // Fill opens the connection if it is closed. The finally block's Close covers
                    // the path where an exception leaves it open.
                    da = new SqlDataAdapter(QUERY1, con);
                    // Convert.ToDateTime parses with the current culture, and a bad string throws
                    // a FormatException that the general catch shows. BETWEEN includes both end
                    // dates.
                    da.SelectCommand.Parameters.AddWithValue("@FRMDATE", Convert.ToDateTime(frmdate)); da.SelectCommand.Parameters.AddWithValue("@TODATE", Convert.ToDateTime(todate));
                    // Only bills created from these five settlement forms are listed. The same
                    // five values are bound in both status branches.
                    da.SelectCommand.Parameters.AddWithValue("@SETTFORM1", "AR SETTLEMENT");
                    da.SelectCommand.Parameters.AddWithValue("@SETTFORM2", "AS SETTLEMENT");
                    da.SelectCommand.Parameters.AddWithValue("@SETTFORM3", "DB SETTLEMENT");
                    da.SelectCommand.Parameters.AddWithValue("@SETTFORM4", "PURCHASE");
                    da.SelectCommand.Parameters.AddWithValue("@SETTFORM5", "VEHICLE PAYMENT(RACK)");
                    // The full parameter set is always added, including parameters the chosen
                    // query text does not use. This lets one parameter block serve all four query
                    // variants.
                    da.SelectCommand.Parameters.AddWithValue("@SETTDBTYPE", setttype);
                    da.SelectCommand.Parameters.AddWithValue("@SESSION", session); da.SelectCommand.Parameters.AddWithValue("@SUBFIRM", subfirm); da.SelectCommand.Parameters.AddWithValue("@FIRM", firm);
                    dt = new DataTable();
                    // Fill replaces dt with a new table on each run, so no rows are kept from an
                    // earlier query.
                    da.Fill(dt);
                    if (dt.Rows.Count > 0)
                    {
                        rd = new ReportDocument();
                        // The report file depends on the type. ALL loads the general layout, while
                        // any other type X loads XSETTLEMENTREPORT.rpt from the same folder. A
                        // missing file throws and is shown by the general catch.
                        if (setttype.Equals("ALL")) { rd.Load(@"C:\TMSSOFTWAREREPORTS\SETTLEMENTREPORT.rpt"); }
                        else { rd.Load(@"C:\TMSSOFTWAREREPORTS\" + setttype + "SETTLEMENTREPORT.rpt"); }
                        // Each report file must define the HEADER, SUBFIRM, FIRM and SNO
                        // parameters, because all four are set on every load.
                        rd.SetDataSource(dt); rd.SetParameterValue("HEADER", header);rd.SetParameterValue("SUBFIRM", subfirm);rd.SetParameterValue("FIRM", firm);rd.SetParameterValue("SNO", sno);
                        crystalReportViewer1.ReportSource = rd;
                    }
                }
                else
                {
                    // Mirrors the ALL branch, with one extra condition on SETTBILLSTATUS equal to
                    // the chosen status.
                    string QUERY2 = "";
                    if (string.IsNullOrEmpty(subfirm))
                    {
                        if (setttype.Equals("ALL")) { QUERY2 = "select TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLDATE,TELRONO_SETTBILLMASTER.SETTDBTYPE,TELRONO_SETTBILLMASTER.SETTBILLMODE,TELRONO_SETTBILLMASTER.SETTBILLAMOUNT from TELRONO_SETTBILLMASTER where TELRONO_SETTBILLMASTER.SETTBILLDATE between @FRMDATE and @TODATE and (TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM1 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM2 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM3 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM4 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM5) and TELRONO_SETTBILLMASTER.SETTBILLSTATUS=@STATUS and TELRONO_SETTBILLMASTER.SESSION=@SESSION and TELRONO_SETTBILLMASTER.FIRM=@FIRM order by LEFT(TELRONO_SETTBILLMASTER.SETTBILLNO,PATINDEX('%[0-9]%',REPLACE(TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLPREFIX,SPACE(Len(TELRONO_SETTBILLMASTER.SETTBILLPREFIX))))-1), CONVERT(INT,SUBSTRING(TELRONO_SETTBILLMASTER.SETTBILLNO,PATINDEX('%[0-9]%',REPLACE(TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLPREFIX,SPACE(Len(TELRONO_SETTBILLMASTER.SETTBILLPREFIX)))),LEN(TELRONO_SETTBILLMASTER.SETTBILLNO)))"; }
                        else { QUERY2 = "select TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLDATE,TELRONO_SETTBILLMASTER.SETTDBTYPE,TELRONO_SETTBILLMASTER.SETTBILLMODE,TELRONO_SETTBILLMASTER.SETTBILLAMOUNT from TELRONO_SETTBILLMASTER where TELRONO_SETTBILLMASTER.SETTBILLDATE between @FRMDATE and @TODATE and (TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM1 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM2 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM3 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM4 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM5) and TELRONO_SETTBILLMASTER.SETTBILLSTATUS=@STATUS and TELRONO_SETTBILLMASTER.SETTDBTYPE=@SETTDBTYPE and TELRONO_SETTBILLMASTER.SESSION=@SESSION and TELRONO_SETTBILLMASTER.FIRM=@FIRM order by LEFT(TELRONO_SETTBILLMASTER.SETTBILLNO,PATINDEX('%[0-9]%',REPLACE(TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLPREFIX,SPACE(Len(TELRONO_SETTBILLMASTER.SETTBILLPREFIX))))-1), CONVERT(INT,SUBSTRING(TELRONO_SETTBILLMASTER.SETTBILLNO,PATINDEX('%[0-9]%',REPLACE(TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLPREFIX,SPACE(Len(TELRONO_SETTBILLMASTER.SETTBILLPREFIX)))),LEN(TELRONO_SETTBILLMASTER.SETTBILLNO)))"; }
                    }
                    else
                    {
                        if (setttype.Equals("ALL")) { QUERY2 = "select TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLDATE,TELRONO_SETTBILLMASTER.SETTDBTYPE,TELRONO_SETTBILLMASTER.SETTBILLMODE,TELRONO_SETTBILLMASTER.SETTBILLAMOUNT from TELRONO_SETTBILLMASTER where TELRONO_SETTBILLMASTER.SETTBILLDATE between @FRMDATE and @TODATE and (TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM1 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM2 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM3 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM4 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM5) and TELRONO_SETTBILLMASTER.SETTBILLSTATUS=@STATUS and TELRONO_SETTBILLMASTER.SESSION=@SESSION and TELRONO_SETTBILLMASTER.SUBFIRM=@SUBFIRM and TELRONO_SETTBILLMASTER.FIRM=@FIRM order by LEFT(TELRONO_SETTBILLMASTER.SETTBILLNO,PATINDEX('%[0-9]%',REPLACE(TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLPREFIX,SPACE(Len(TELRONO_SETTBILLMASTER.SETTBILLPREFIX))))-1), CONVERT(INT,SUBSTRING(TELRONO_SETTBILLMASTER.SETTBILLNO,PATINDEX('%[0-9]%',REPLACE(TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLPREFIX,SPACE(Len(TELRONO_SETTBILLMASTER.SETTBILLPREFIX)))),LEN(TELRONO_SETTBILLMASTER.SETTBILLNO)))"; }
                        else { QUERY2 = "select TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLDATE,TELRONO_SETTBILLMASTER.SETTDBTYPE,TELRONO_SETTBILLMASTER.SETTBILLMODE,TELRONO_SETTBILLMASTER.SETTBILLAMOUNT from TELRONO_SETTBILLMASTER where TELRONO_SETTBILLMASTER.SETTBILLDATE between @FRMDATE and @TODATE and (TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM1 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM2 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM3 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM4 OR TELRONO_SETTBILLMASTER.SETTFORM=@SETTFORM5) and TELRONO_SETTBILLMASTER.SETTBILLSTATUS=@STATUS and TELRONO_SETTBILLMASTER.SETTDBTYPE=@SETTDBTYPE and TELRONO_SETTBILLMASTER.SESSION=@SESSION and TELRONO_SETTBILLMASTER.SUBFIRM=@SUBFIRM and TELRONO_SETTBILLMASTER.FIRM=@FIRM order by LEFT(TELRONO_SETTBILLMASTER.SETTBILLNO,PATINDEX('%[0-9]%',REPLACE(TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLPREFIX,SPACE(Len(TELRONO_SETTBILLMASTER.SETTBILLPREFIX))))-1), CONVERT(INT,SUBSTRING(TELRONO_SETTBILLMASTER.SETTBILLNO,PATINDEX('%[0-9]%',REPLACE(TELRONO_SETTBILLMASTER.SETTBILLNO,TELRONO_SETTBILLMASTER.SETTBILLPREFIX,SPACE(Len(TELRONO_SETTBILLMASTER.SETTBILLPREFIX)))),LEN(TELRONO_SETTBILLMASTER.SETTBILLNO)))"; }
                    }
                    da = new SqlDataAdapter(QUERY2, con);
                    // Binds the same date and form parameters as the ALL branch, so both branches
                    // list the same five settlement forms.
                    da.SelectCommand.Parameters.AddWithValue("@FRMDATE", Convert.ToDateTime(frmdate)); da.SelectCommand.Parameters.AddWithValue("@TODATE", Convert.ToDateTime(todate));
                    da.SelectCommand.Parameters.AddWithValue("@SETTFORM1", "AR SETTLEMENT");
                    da.SelectCommand.Parameters.AddWithValue("@SETTFORM2", "AS SETTLEMENT");
                    da.SelectCommand.Parameters.AddWithValue("@SETTFORM3", "DB SETTLEMENT");
                    da.SelectCommand.Parameters.AddWithValue("@SETTFORM4", "PURCHASE");
                    da.SelectCommand.Parameters.AddWithValue("@SETTFORM5", "VEHICLE PAYMENT(RACK)");
                    // STATUS is added here only, because only the queries in this branch filter on
                    // bill status.
                    da.SelectCommand.Parameters.AddWithValue("@SETTDBTYPE", setttype); da.SelectCommand.Parameters.AddWithValue("@STATUS", status);
                    da.SelectCommand.Parameters.AddWithValue("@SESSION", session); da.SelectCommand.Parameters.AddWithValue("@SUBFIRM", subfirm); da.SelectCommand.Parameters.AddWithValue("@FIRM", firm);
                    dt = new DataTable();
                    da.Fill(dt);
                    // As in the other branch, an empty result leaves the viewer without a report
                    // source.
                    if (dt.Rows.Count > 0)
                    {
                        rd = new ReportDocument(); 
                        if (setttype.Equals("ALL")) { rd.Load(@"C:\TMSSOFTWAREREPORTS\SETTLEMENTREPORT.rpt"); }
                        else { rd.Load(@"C:\TMSSOFTWAREREPORTS\" + setttype + "SETTLEMENTREPORT.rpt"); }
                        rd.SetDataSource(dt); rd.SetParameterValue("HEADER", header); rd.SetParameterValue("SUBFIRM", subfirm); rd.SetParameterValue("FIRM", firm); rd.SetParameterValue("SNO", sno);
                        crystalReportViewer1.ReportSource = rd;
                    }
                }
            }
            catch (SqlException ex) { MessageBox.Show(ex.Message); }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
            finally { con.Close(); }
        }
        /// <summary>
        /// KeyPreview is set in the designer, so Escape reaches the form even while the viewer has
        /// focus. Choosing OK calls Close, which runs the FormClosing handler.
        /// </summary>
        private void SETTLEMENTREPORTFORM_KeyDown(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Escape) { if (MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK) { this.Close(); } } }
        /// <summary>
        /// Releases the report document when the form closes. Errors are only shown, and the close
        /// still goes ahead because e.Cancel is never set.
        /// </summary>
        private void SETTLEMENTREPORTFORM_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The viewer is detached before rd is closed, so it no longer holds a closed
                // document. Setting rd to null makes a second pass skip this block. The forced
                // collection and finalizer wait make release happen now rather than at some later
                // collection.
                if (rd != null) { crystalReportViewer1.ReportSource = null; rd.Close(); rd.Dispose(); rd = null; GC.Collect(); GC.WaitForPendingFinalizers(); }
            }
            catch (Exception ex) { MessageBox.Show("Error releasing report resources: " + ex.Message); }
        }
    }
}
