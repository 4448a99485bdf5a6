/*
 * Shows a Crystal Reports summary of loading labour taken from trip history rows. The caller
 * passes its filter controls to DATA, and on Load the form builds a filtered, grouped SQL query,
 * fills a DataTable and binds it to a report file. DATA only copies trimmed text and flags into
 * fields, so it must run before the form loads, and Load reads those fields once. The center-wise
 * flag chooses between two query shapes and two report files: one grouped by center and rate, the
 * other also by from and to location. On closing, the loaded report document is detached from the
 * viewer and released.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

using CrystalDecisions.CrystalReports.Engine;

namespace TRANSPORTMANAGEMENTSOFTWARE.REPORT
{
    public partial class TRIPLOADINGLABOURFORM : Form
    {
        private SqlConnection con;
        private SqlDataAdapter da;
        private DataTable dt;
        private ReportDocument rd;
        private Boolean centerwise;
        /// <summary>
        /// Filter values copied by DATA. An empty string means no filter on that column, except
        /// type, where empty limits rows to the two trip types bound in Load.
        /// </summary>
        private String centerlocation, fromlocation, tolocation, entrytype, triptype, type, billtype, frmdate, todate, status, session, subfirm, firm, sno, header;
        private DataLAccess dlac = new DataLAccess();
        /// <summary>
        /// These start as "N", but DATA overwrites both with the combo text, which may be empty and
        /// so drops the filter.
        /// </summary>
        private string challanstatus = "N", tripstatus = "N";
        string rpheader = "";
        /// <summary>
        /// Builds its own SqlConnection from the connection string that dlac.SqlCon exposes after
        /// CreateConnection; that connection is what both queries in Load use.
        /// </summary>
        public TRIPLOADINGLABOURFORM()
        {
            dlac.CreateConnection();
            con = new SqlConnection(dlac.SqlCon.ConnectionString);
            InitializeComponent();
        }
        /// <summary>
        /// Takes controls rather than values, reading only their trimmed Text or Checked state at
        /// the moment of the call. Later edits to those controls do not reach the report.
        /// </summary>
        public void DATA(TextBox txtCENTER, TextBox txtFROMLOCATION, TextBox txtTOLOCATION, ComboBox cmbENTRYTYPE, ComboBox cmbTRIPTYPE, ComboBox cmbTYPE, ComboBox cmbBILLTYPE, ComboBox cmbCHALLANSTATUS, ComboBox cmbTRIPSTATUS, String fdt, String tdt, CheckBox chkCENTER, String ssn, String sbfm, String fm)
        {
            centerlocation = txtCENTER.Text.Trim();
            fromlocation = txtFROMLOCATION.Text.Trim();
            tolocation = txtTOLOCATION.Text.Trim();
            entrytype = cmbENTRYTYPE.Text.Trim();
            triptype = cmbTRIPTYPE.Text.Trim();
            type = cmbTYPE.Text.Trim();
            billtype = cmbBILLTYPE.Text.Trim();
            challanstatus = cmbCHALLANSTATUS.Text.Trim();
            tripstatus = cmbTRIPSTATUS.Text.Trim();
            frmdate = fdt; todate = tdt; centerwise = chkCENTER.Checked; session = ssn; subfirm = sbfm; firm = fm;
        }
        private void TRIPLOADINGLABOURFORM_Load(object sender, EventArgs e)
        {
            // Any failure, such as a date string Convert.ToDateTime cannot parse or an error
            // loading the report file, is shown in a message box and leaves the viewer empty.
            try
            {
                sno = "DEVLEOPED BY EXAMPLESOFT - 0000000000";                          
                // Center-wise mode drops the from and to location filters and columns, so its rows
                // total all routes of a center at each loading rate.
                if (centerwise)
                {
                    header = "LOADING LABOUR (RATE) FROM " + frmdate + " TO " + todate;
                    // Each present filter adds a labelled piece; type adds the line break. For
                    // example, center "X", trip type "T", challan "N", trip "Y", others empty
                    // gives "CENTER : X\nTRIP TYPE : T CHALLAN STATUS : N TRIP STATUS : Y".
                    rpheader = "";
                rpheader += (String.IsNullOrEmpty(centerlocation) ? ""  : "CENTER : " + centerlocation + "\n") ;
                rpheader += (String.IsNullOrEmpty(entrytype) ? "" : "ENTRY TYPE : " + entrytype + " ");
                rpheader += (String.IsNullOrEmpty(triptype) ? "" : "TRIP TYPE : " + triptype + " ");
                rpheader += (String.IsNullOrEmpty(type) ? "" : "TYPE : " + type + " \n");
                rpheader += (String.IsNullOrEmpty(challanstatus) ? "" : "CHALLAN STATUS : " + challanstatus + " ");
                rpheader += (String.IsNullOrEmpty(tripstatus) ? "" : "TRIP STATUS : " + tripstatus);

                    // Sums bags (cast to int), weight and loading amount with NULLs counted as 0.
                    // BETWEEN includes both end dates, and rows whose status is 'D' or NULL fail
                    // the <> test and are left out.
                    String query = "select TH_CLocation,SUM(CAST(ISNULL(TH_Bag,0) as Int)) as TH_BAG,SUM(ISNULL(TH_Weight,0)) as TH_Weight,TH_LoadingRate,SUM(ISNULL(TH_LoadingAmount,0)) as TH_LoadingAmount from TELRONO_TRIPHISTORY where TH_Date between @FROMDATE and @TODATE and TH_THStatus<>@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                    if (!String.IsNullOrEmpty(centerlocation))
                    {
                        query += " AND TH_CLocation=@TH_CLocation";
                    }

                    if (!String.IsNullOrEmpty(entrytype))
                    {
                        query += " AND TH_EntryType=@TH_EntryType";
                    }
                    if (!String.IsNullOrEmpty(triptype))
                    {
                        query += " AND TH_TripType=@TH_TripType";
                    }
                    if (!String.IsNullOrEmpty(type))
                    {
                        query += " AND TH_Type=@TH_Type";
                    }
                    // With no type chosen, only rows typed "Trip" or "RR Trip" are counted, never
                    // every type.
                    if (String.IsNullOrEmpty(type))
                    {
                        query += " AND (TH_Type=@TH_Type1 OR TH_Type=@TH_Type2)";
                    }
                    if (!String.IsNullOrEmpty(challanstatus))
                    {
                        // Only "Y" matches flagged rows. Any other non-empty value, such as "N",
                        // selects rows whose TH_MATCH is NULL or empty.
                        if (challanstatus.Equals("Y"))
                        {
                            query += " and TH_MATCH = 'Y'";
                        }
                        else { query += " and isNULL(TH_MATCH,'')=''"; }
                    }
                    if (!String.IsNullOrEmpty(tripstatus))
                    {
                        if (tripstatus.Equals("Y"))
                        {
                            query += " and TH_TRIP = 'Y'";
                        }
                        else { query += " and isNULL(TH_TRIP,'')=''"; }
                    }
                    // One output row per center and loading rate pair, which the report file
                    // expects as its data source.
                    query += " group by TH_CLocation,TH_LoadingRate order by TH_CLocation,TH_LoadingRate";

                    da = new SqlDataAdapter(query, con);
                    // Every parameter is added whether or not its clause was appended; only the
                    // ones named in the built query text take effect.
                    da.SelectCommand.Parameters.AddWithValue("@TH_CLocation", centerlocation);
                    da.SelectCommand.Parameters.AddWithValue("@TH_EntryType", entrytype);
                    da.SelectCommand.Parameters.AddWithValue("@TH_TripType", triptype);
                    da.SelectCommand.Parameters.AddWithValue("@TH_Type", type);
                    da.SelectCommand.Parameters.AddWithValue("@TH_Type1", "Trip");
                    da.SelectCommand.Parameters.AddWithValue("@TH_Type2", "RR Trip");
                    da.SelectCommand.Parameters.AddWithValue("@FROMDATE", Convert.ToDateTime(frmdate));
                    da.SelectCommand.Parameters.AddWithValue("@TODATE", Convert.ToDateTime(todate));
                    da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "D");
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@SubFirm", subfirm);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", firm);
                    dt = new DataTable();
                    // Fill opens the closed connection for the query and closes it again when
                    // done.
                    da.Fill(dt);
                    // When no rows match, no report is loaded and the viewer stays blank, with no
                    // message shown.
                    if (dt.Rows.Count > 0)
                    {
                        rd = new ReportDocument();
                        // Loads the center-wise layout from a fixed local path; the parameter
                        // names set below must exist in that report.
                        rd.Load(@"C:\TMSSOFTWAREREPORTS\TRIPCENTERLOADINGLABOURREPORT.rpt");
                        rd.SetDataSource(dt);
                        rd.SetParameterValue("HEADER", header);
                        rd.SetParameterValue("RPHeader", rpheader);
                        rd.SetParameterValue("FIRM", firm);
                        rd.SetParameterValue("SUBFIRM", subfirm);
                        rd.SetParameterValue("SNO", sno);
                        crystalReportViewer1.ReportSource = rd;
                    }
                }
                else
                {
                    header = "LOADING LABOUR (RATE) FROM " + frmdate + " TO " + todate;
                    rpheader = "";
                    rpheader += (String.IsNullOrEmpty(centerlocation) ? "" : "CENTER : " + centerlocation + "\n");
                    rpheader += (String.IsNullOrEmpty(fromlocation) ? "" : "FROM : " + fromlocation + " ");
                    // Ends the FROM line when no destination is given; with both from and to empty
                    // this adds a blank line.
                    rpheader += (String.IsNullOrEmpty(tolocation) ? "\n" : "");
                    rpheader += (String.IsNullOrEmpty(tolocation) ? "" : "TO : " + tolocation + "\n");
                    rpheader += (String.IsNullOrEmpty(entrytype) ? "" : "ENTRY TYPE : " + entrytype + " ");
                    rpheader += (String.IsNullOrEmpty(triptype) ? "" : "TRIP TYPE : " + triptype + " ");
                    rpheader += (String.IsNullOrEmpty(type) ? "" : "TYPE : " + type + " \n");
                    rpheader += (String.IsNullOrEmpty(challanstatus) ? "" : "CHALLAN STATUS : " + challanstatus + " ");
                    rpheader += (String.IsNullOrEmpty(tripstatus) ? "" : "TRIP STATUS : " + tripstatus);

                    // Same totals as the center-wise query but with from and to locations as extra
                    // group columns, so each route at each rate is a separate row.
                    String query = "select TH_CLocation,TH_FLocation,TH_TLocation,SUM(CAST(ISNULL(TH_Bag,0) as Int)) as TH_BAG,SUM(ISNULL(TH_Weight,0)) as TH_Weight,TH_LoadingRate,SUM(ISNULL(TH_LoadingAmount,0)) as TH_LoadingAmount from TELRONO_TRIPHISTORY where TH_Date between @FROMDATE and @TODATE and TH_THStatus<>@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                    if (!String.IsNullOrEmpty(centerlocation))
                    {
                        query += " AND TH_CLocation=@TH_CLocation";
                    }
                    if (!String.IsNullOrEmpty(fromlocation))
                    {
                        query += " AND TH_FLocation=@TH_FLocation";
                    }
                    if (!String.IsNullOrEmpty(tolocation))
                    {
                        query += " AND TH_TLocation=@TH_TLocation";
                    }
                    if (!String.IsNullOrEmpty(entrytype))
                    {
                        query += " AND TH_EntryType=@TH_EntryType";
                    }
                    if (!String.IsNullOrEmpty(triptype))
                    {
                        query += " AND TH_TripType=@TH_TripType";
                    }
                    if (!String.IsNullOrEmpty(type))
                    {
                        query += " AND TH_Type=@TH_Type";
                    }
                    if (String.IsNullOrEmpty(type))
                    {
                        query += " AND (TH_Type=@TH_Type1 OR TH_Type=@TH_Type2)";
                    }
                    if (!String.IsNullOrEmpty(challanstatus))
                    {
                        if (challanstatus.Equals("Y"))
                        {
                            query += " and TH_MATCH = 'Y'";
                        }
                        else { query += " and isNULL(TH_MATCH,'')=''"; }
                    }
                    if (!String.IsNullOrEmpty(tripstatus))
                    {
                        if (tripstatus.Equals("Y"))
                        {
                            query += " and TH_TRIP = 'Y'";
                        }
                        else { query += " and isNULL(TH_TRIP,'')=''"; }
                    }
                    // Grouped by route as well, yet ordered only by center and rate, so route
                    // order within a center and rate follows whatever the server returns.
                    query += " group by TH_CLocation,TH_FLocation,TH_TLocation,TH_LoadingRate order by TH_CLocation,TH_LoadingRate";
                 
                    da = new SqlDataAdapter(query, con);
                    da.SelectCommand.Parameters.AddWithValue("@TH_CLocation", centerlocation);
                    da.SelectCommand.Parameters.AddWithValue("@TH_FLocation", fromlocation);
                    da.SelectCommand.Parameters.AddWithValue("@TH_TLocation", tolocation);
                    da.SelectCommand.Parameters.AddWithValue("@TH_EntryType", entrytype);
                    da.SelectCommand.Parameters.AddWithValue("@TH_TripType", triptype);
                    da.SelectCommand.Parameters.AddWithValue("@TH_Type", type);
                    da.SelectCommand.Parameters.AddWithValue("@TH_Type1", "Trip");
                    da.SelectCommand.Parameters.AddWithValue("@TH_Type2", "RR Trip");
                    da.SelectCommand.Parameters.AddWithValue("@FROMDATE", Convert.ToDateTime(frmdate));
                    da.SelectCommand.Parameters.AddWithValue("@TODATE", Convert.ToDateTime(todate));
                    da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "D");
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@SubFirm", subfirm);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", firm);
                    dt = new DataTable();
                    da.Fill(dt);
                    if (dt.Rows.Count > 0)
                    {
                        rd = new ReportDocument();
                        // The route-level layout, loaded from a different report file than the
                        // center-wise branch.
                        rd.Load(@"C:\TMSSOFTWAREREPORTS\TRIPLOADINGLABOURREPORT.rpt");
                        rd.SetDataSource(dt);
                        rd.SetParameterValue("HEADER", header);
                        rd.SetParameterValue("RPHeader", rpheader);
                        rd.SetParameterValue("FIRM", firm);
                        rd.SetParameterValue("SUBFIRM", subfirm);
                        rd.SetParameterValue("SNO", sno);
                        crystalReportViewer1.ReportSource = rd;
                    }
                }               
            }
            catch (SqlException ce)
            {
                MessageBox.Show(ce.Message);
            }
            catch (Exception exec)
            {
                MessageBox.Show(exec.Message);
            }
            finally
            {
                // Runs on every path, including failures after Fill, so the form's connection is
                // left closed.
                con.Close();
            }
        }
        /// <summary>
        /// KeyPreview is set on the form, so Escape reaches this handler even while the viewer has
        /// focus. Cancel keeps the form open.
        /// </summary>
        private void TRIPLOADINGLABOURFORM_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (MessageBox.Show("DO YOU WANT TO CLOSE ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                {
                    this.Close();
                }
            }
        }
        private void TRIPLOADINGLABOURFORM_FormClosing(object sender, FormClosingEventArgs e)
        {
            // rd is null when the query returned no rows or loading failed, and then there is
            // nothing to release.
            try
            {
                if (rd != null)
                {
                    // Detaches the viewer first so it no longer points at the document that is
                    // then closed and disposed.
                    crystalReportViewer1.ReportSource = null;
                    rd.Close();
                    rd.Dispose();
                    rd = null;

                    // Forces a collection and waits for finalizers so the disposed report's
                    // resources are reclaimed before the form goes away.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            catch (Exception ex)
            {
                // The error is only reported: the form still closes, because the close is not
                // cancelled.
                MessageBox.Show("Error releasing report resources: " + ex.Message);
            }
        }
    }
}
