/*
 * Shows an unloading labour report in a Crystal Reports viewer. A caller passes filter values
 * through DATA, which copies them into fields. The form's Load handler then builds a parameterised
 * SQL query from those fields, fills a DataTable and binds it to one of two report files. The
 * centerwise flag picks the layout: totals per center and unloading rate, or per center, from
 * location, to location and rate. DATA must be called before the form is shown, because Load reads
 * only the fields. Escape asks before closing, and FormClosing releases the report document.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using AutoCompleteTextBoxSample.Autocomplete;
using CrystalDecisions.CrystalReports.Engine;
using static System.Net.Mime.MediaTypeNames;

namespace TRANSPORTMANAGEMENTSOFTWARE.REPORT
{
    public partial class TRIPUNLOADINGLABOURFORM : Form
    {
        SqlConnection con;
        SqlDataAdapter da;
        DataTable dt;
        ReportDocument rd;
        bool centerwise;
        string centerlocation;
        string fromlocation;
        string tolocation;
        string entrytype;
        string triptype;
        string type;
        /// <summary>
        /// These "N" defaults only matter if Load runs without DATA, since DATA overwrites both;
        /// with "N" the query keeps only rows whose match or trip flag is null or empty.
        /// </summary>
        string challanstatus = "N";
        string tripstatus = "N";
        string billtype;
        string frmdate;
        string todate;
        string status;
        string session;
        string subfirm;
        string firm;
        string sno;
        string header;
        /// <summary>
        /// Rebuilt from empty in each Load branch, so the filter summary never carries text over
        /// from an earlier build.
        /// </summary>
        string rpheader = "";
        DataLAccess dlac = new DataLAccess();
        public TRIPUNLOADINGLABOURFORM()
        {
            // CreateConnection runs before SqlCon is read; this form then owns its own
            // SqlConnection built from that connection string.
            dlac.CreateConnection();
            con = new SqlConnection(dlac.SqlCon.ConnectionString);
            InitializeComponent();
        }
        /// <summary>
        /// Only copies trimmed control text and plain values into fields; nothing is queried here,
        /// so a later change to the controls does not reach the report.
        /// </summary>
        public void DATA(TextBox txtCENTER, TextBox txtFROMLOCATION, TextBox txtTOLOCATION, ComboBox cmbENTRYTYPE, ComboBox cmbTRIPTYPE, ComboBox cmbTYPE, ComboBox cmbBILLTYPE,ComboBox cmbCHALLANSTATUS, ComboBox cmbTRIPSTATUS, string fdt,string tdt,
            CheckBox chkCENTER,string ssn,string sbfm,string fm)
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
            frmdate = fdt;
            todate = tdt;
            // Chooses the grouped-by-center query and report file in Load instead of the detailed
            // from/to layout.
            centerwise = chkCENTER.Checked;
            session = ssn;
            subfirm = sbfm;
            firm = fm;

        }
        private void TRIPUNLOADINGLABOURREPORT_Load(object sender, EventArgs e)
        {
            try
            {
                sno = "DEVLEOPED BY TELRONO - 0000000000";
                // Both branches share the same header, filters and parameters; they differ only in
                // the from/to filters, the grouping columns and the report file.
                if (centerwise)
                {
                    header = "UNLOADING LABOUR (RATE) FROM " + frmdate + " TO " + todate;
                    rpheader = "";
                    // Each filter that has a value adds a labelled piece; "\n" after the center
                    // and type pieces splits the summary into lines. Example: center "NORTH", type
                    // "Trip", challan status "Y", rest empty, gives "CENTER : NORTH\nTYPE : Trip
                    // \nCHALLAN STATUS : Y ".
                    rpheader += string.IsNullOrEmpty(centerlocation) ? "" : "CENTER : " + centerlocation + "\n";
                    rpheader += string.IsNullOrEmpty(entrytype) ? "" : "ENTRY TYPE : " + entrytype + " ";
                    rpheader += string.IsNullOrEmpty(triptype) ? "" : "TRIP TYPE : " + triptype + " ";
                    rpheader += string.IsNullOrEmpty(type) ? "" : "TYPE : " + type + " \n";
                    rpheader += string.IsNullOrEmpty(challanstatus) ? "" : "CHALLAN STATUS : " + challanstatus + " ";
                    rpheader += string.IsNullOrEmpty(tripstatus) ? "" : "TRIP STATUS : " + tripstatus;
                    // BETWEEN includes both end dates. Rows whose status is "D" are left out;
                    // because <> is false for NULL in SQL, rows with a null status are left out
                    // too.
                    string que = "select TH_CLocation,SUM(CAST(ISNULL(TH_Bag,0) as Int)) as TH_BAG,SUM(ISNULL(TH_Weight,0)) as TH_Weight,TH_UnloadingRate,SUM(ISNULL(TH_UnloadingAmount,0)) as TH_UnloadingAmount from TELRONO_TRIPHISTORY where TH_Date between @FROMDATE and @TODATE and TH_THStatus<>@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                    if (!string.IsNullOrEmpty(centerlocation))
                    {
                       que += " AND TH_CLocation=@TH_CLocation";
                    }
                    
                    if (!string.IsNullOrEmpty(entrytype))
                    {
                       que += " AND TH_EntryType=@TH_EntryType";
                    }
                    if (!string.IsNullOrEmpty(triptype))
                    {
                       que += " AND TH_TripType=@TH_TripType";
                    }
                    if (!string.IsNullOrEmpty(type))
                    {
                        que += " AND TH_Type=@TH_Type";
                    }
                    // With no type chosen, only rows typed "Trip" or "RR Trip" are counted, not
                    // every type.
                    if (string.IsNullOrEmpty(type))
                    {
                        que += " AND (TH_Type=@TH_Type1 OR TH_Type=@TH_Type2)";
                    }
                    // Any non-empty value other than "Y" selects rows whose flag is null or empty;
                    // an empty choice applies no filter.
                    if(!string.IsNullOrEmpty(challanstatus))
                    {
                        if (challanstatus.Equals("Y"))
                        {
                            que += " and TH_MATCH = 'Y'";
                        }
                        else
                        {
                            que += " and isNULL(TH_MATCH,'')=''";
                        }
                    }
                    if (!string.IsNullOrEmpty(tripstatus))
                    {
                        if (tripstatus.Equals("Y"))
                        {
                            que += " and TH_TRIP = 'Y'";
                        }
                        else
                        {
                            que += " and isNULL(TH_TRIP,'')=''";
                        }
                    }

                    // One row per center and rate pair, with bags (cast to int after nulls become
                    // 0), weight and amount summed.
                    que += " group by TH_CLocation,TH_UnloadingRate order by TH_CLocation,TH_UnloadingRate";

                    da = new SqlDataAdapter(que, con);
                    
                    // Every parameter is added whether or not its clause was appended; names the
                    // query text does not use are sent but not referenced.
                    da.SelectCommand.Parameters.AddWithValue("@TH_CLocation", centerlocation);
                    da.SelectCommand.Parameters.AddWithValue("@TH_EntryType", entrytype);
                    da.SelectCommand.Parameters.AddWithValue("@TH_TripType", triptype);
                    da.SelectCommand.Parameters.AddWithValue("@TH_Type", type);
                    da.SelectCommand.Parameters.AddWithValue("@TH_Type1", "Trip");
                    da.SelectCommand.Parameters.AddWithValue("@TH_Type2", "RR Trip");
                    // Parsed with the current culture; a date string that does not parse throws
                    // and is shown by the general catch below.
                    da.SelectCommand.Parameters.AddWithValue("@FROMDATE", Convert.ToDateTime(frmdate));
                    da.SelectCommand.Parameters.AddWithValue("@TODATE", Convert.ToDateTime(todate));
                    da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "D");
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@SubFirm", subfirm);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", firm);
                    dt = new DataTable();
                    da.Fill(dt);
                    // With no matching rows the viewer is left without a report source and no
                    // message is shown.
                    if (dt.Rows.Count > 0)
                    {
                        rd = new ReportDocument();
                        rd.Load(@"C:\TMSSOFTWAREREPORTS\TRIPCENTERUNLOADINGLABOURREPORT.rpt");
                        rd.SetDataSource(dt);
                        // Parameter names must match those defined in the loaded report file, or
                        // SetParameterValue throws and the error is shown by the catch.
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
                    header = "UNLOADING LABOUR (RATE) FROM " + frmdate + " TO " + todate;

                    rpheader = "";
                    rpheader += string.IsNullOrEmpty(centerlocation) ? "" : "CENTER : " + centerlocation + "\n";
                    rpheader += string.IsNullOrEmpty(fromlocation) ? "" : "FROM : " + fromlocation + " ";
                    // Ends the FROM line when no to location follows; when the to location is
                    // present, its own piece ends the line. Example: from "A", to "B" gives "FROM
                    // : A TO : B\n"; from "A", to empty gives "FROM : A \n".
                    rpheader += string.IsNullOrEmpty(tolocation) ? "\n" : ""; 
                    rpheader += string.IsNullOrEmpty(tolocation) ? "" : "TO : " + tolocation + "\n";
                    rpheader += string.IsNullOrEmpty(entrytype) ? "" : "ENTRY TYPE : " + entrytype + " ";
                    rpheader += string.IsNullOrEmpty(triptype) ? "" : "TRIP TYPE : " + triptype + " ";
                    rpheader += string.IsNullOrEmpty(type) ? "" : "TYPE : " + type + " \n";
                    rpheader += string.IsNullOrEmpty(challanstatus) ? "" : "CHALLAN STATUS : " + challanstatus + " ";
                    rpheader += string.IsNullOrEmpty(tripstatus) ? "" : "TRIP STATUS : " + tripstatus;

                    // Same filters as the centerwise query, plus from and to location columns for
                    // the per-route breakdown.
                    string que = "select TH_CLocation,TH_FLocation,TH_TLocation,SUM(CAST(ISNULL(TH_Bag,0) as Int)) as TH_BAG,SUM(ISNULL(TH_Weight,0)) as TH_Weight,TH_UnloadingRate,SUM(ISNULL(TH_UnloadingAmount,0)) as TH_UnloadingAmount from TELRONO_TRIPHISTORY where TH_Date between @FROMDATE and @TODATE and TH_THStatus<>@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";


                    if (!string.IsNullOrEmpty(centerlocation))
                    {
                        que += " AND TH_CLocation=@TH_CLocation";
                    }
                    if (!string.IsNullOrEmpty(fromlocation))
                    {
                        que += " AND TH_FLocation=@TH_FLocation";
                    }
                    if (!string.IsNullOrEmpty(tolocation))
                    {
                        que += " AND TH_TLocation=@TH_TLocation";
                    }
                    if (!string.IsNullOrEmpty(entrytype))
                    {
                        que += " AND TH_EntryType=@TH_EntryType";
                    }
                    if (!string.IsNullOrEmpty(triptype))
                    {
                        que += " AND TH_TripType=@TH_TripType";
                    }
                    if (!string.IsNullOrEmpty(type))
                    {
                        que += " AND TH_Type=@TH_Type";
                    }
                    if (string.IsNullOrEmpty(type))
                    {
                        que += " AND (TH_Type=@TH_Type1 OR TH_Type=@TH_Type2)";
                    }
                    if (!string.IsNullOrEmpty(challanstatus))
                    {
                        if (challanstatus.Equals("Y"))
                        {
                            que += " and TH_MATCH = 'Y'";
                        }
                        else
                        {
                            que += " and isNULL(TH_MATCH,'')=''";
                        }
                    }
                    if (!string.IsNullOrEmpty(tripstatus))
                    {
                        if (tripstatus.Equals("Y"))
                        {
                            que += " and TH_TRIP = 'Y'";
                        }
                        else
                        {
                            que += " and isNULL(TH_TRIP,'')=''";
                        }
                    }

                    // Grouped by route as well as rate, but ordered only by center and rate, so
                    // the order of routes within one center and rate is left to the database.
                    que += " group by TH_CLocation,TH_FLocation,TH_TLocation,TH_UnloadingRate order by TH_CLocation,TH_UnloadingRate";

                    da = new SqlDataAdapter(que, con);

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
                        rd.Load(@"C:\TMSSOFTWAREREPORTS\TRIPUNLOADINGLABOURREPORT.rpt");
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
            catch (SqlException se)
            {
                // Database errors and all other errors, such as report loading or date parsing,
                // are only shown; the form stays open with whatever the viewer already holds.
                MessageBox.Show(se.Message);
            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message);
            }
            finally
            {
                // Fill opens and closes the connection itself when it starts out closed, so this
                // Close is a final guard; closing an already closed connection does nothing.
                con.Close();
            }
        }
        private void TRIPUNLOADINGLABOURREPORT_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so Escape reaches this handler even while the viewer
            // has focus.
            if (e.KeyCode == Keys.Escape)
            {
                if (MessageBox.Show("DO YOU WANT TO CLOSE ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                {
                    this.Close();
                }
            }
        }
        private void TRIPUNLOADINGLABOURFORM_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (rd != null)
                {
                    // The viewer is detached first so it no longer points at the document that is
                    // closed and disposed next.
                    crystalReportViewer1.ReportSource = null;
                    rd.Close();
                    rd.Dispose();
                    rd = null;
                    // Forces a collection and waits for finalizers so the report engine's
                    // resources are released when the form closes, not at some later collection.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            catch (Exception ex)
            {
                // A failure is only reported; e.Cancel is not set, so the form still closes.
                MessageBox.Show("Error releasing report resources: " + ex.Message);
            }
        }
    }
}
