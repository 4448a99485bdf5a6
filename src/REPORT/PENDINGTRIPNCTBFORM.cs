/*
 * Shows pending challan trips in a Crystal Reports viewer. Trip-history rows are grouped by date,
 * vehicle, challan, locations, entry type, trip type and type, and only groups with at least one
 * counted row whose CTB is empty are kept. DATA copies the filter controls into fields and must be
 * called before the form is shown. The Load handler builds a filter header text and a
 * parameterised query from those fields, fills a DataTable and binds it to a report file on disk.
 * The closing handler releases that document, and Escape asks for confirmation before closing.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing.Printing;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE.REPORT
{
    public partial class PENDINGTRIPNCTBFORM : Form
    {
        /// <summary>
        /// Data-access helper whose connection string is copied into con for the query below.
        /// </summary>
        DataLAccess dlac = new DataLAccess();
        public PENDINGTRIPNCTBFORM()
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
        private Boolean centerwise = false;
        /// <summary>
        /// These initial values hold only until DATA overwrites them with the combo texts.
        /// </summary>
        string challanstatus = "N", tripstatus = "N", rpheader = "";
        string centerlocation = "", fromlocation = "", tolocation = "", entrytype = "", triptype = "", type = "", billtype = "", frmdate = "", todate = "", status = "";
        private string session = "";
        private string subfirm = "";
        private string firm = "";
        string sno, header;

        //------------------------------------------------
        

        public void DATA(TextBox txtCENTER, TextBox txtFROMLOCATION, TextBox txtTOLOCATION, ComboBox cmbENTRYTYPE, ComboBox cmbTRIPTYPE, ComboBox cmbTYPE, ComboBox cmbBILLTYPE, ComboBox cmbCHALLANSTATUS, ComboBox cmbTRIPSTATUS, string fdt, string tdt, CheckBox chkCENTER,string ssn,string sbfm,string fm)
        {
           // An empty location, entry type, trip type or type means that filter is not applied by
           // the Load handler. Dates, session, sub-firm and firm are stored as passed.
           centerlocation = txtCENTER.Text.Trim();
           fromlocation= txtFROMLOCATION.Text.Trim();
           tolocation= txtTOLOCATION.Text.Trim();
           entrytype= cmbENTRYTYPE.Text.Trim();
           triptype= cmbTRIPTYPE.Text.Trim();
           type= cmbTYPE.Text.Trim();
           billtype= cmbBILLTYPE.Text.Trim();
           challanstatus = cmbCHALLANSTATUS.Text.Trim();
           tripstatus = cmbTRIPSTATUS.Text.Trim();
            frmdate = fdt;
            todate = tdt;
            centerwise = chkCENTER.Checked;
           session= ssn;
            subfirm = sbfm;
            firm = fm;
        }

        /// <summary>
        /// Reads only the fields set by DATA; the date range is always part of both the header and
        /// the query.
        /// </summary>
        private void PENDINGTRIPNCTBFORM_Load(object sender, EventArgs e)
        {
            try
            {
                // sno and header are passed to the report's SNO and HEADER parameters unchanged.
                sno = ("DEVLEOPED BY TELRONO - 5550100199"); header = "PEDNING TRIP(CHALLAN) N-CTB REPORT FROM " + frmdate + " TO " + todate;
                rpheader = "";
                // rpheader lists the active filters, each as a labelled piece.
                rpheader += string.IsNullOrEmpty(centerlocation) ? "" : "CENTER : " + centerlocation + "\n";
                rpheader += string.IsNullOrEmpty(fromlocation) ? "" : "FROM : " + fromlocation + " ";
                // This newline ends the FROM line when there is no TO part, and it is added even
                // when from is empty too. For example, center "A", from "B" and to "C" give
                // "CENTER : A\nFROM : B TO : C\n"; with to empty they give "CENTER : A\nFROM : B
                // \n".
                rpheader += string.IsNullOrEmpty(tolocation) ? "\n" : "";
                rpheader += string.IsNullOrEmpty(tolocation) ? "" : "TO : " + tolocation + "\n";
                rpheader += string.IsNullOrEmpty(entrytype) ? "" : "ENTRY TYPE : " + entrytype + " ";
                rpheader += string.IsNullOrEmpty(triptype) ? "" : "TRIP TYPE : " + triptype + " ";
                // TYPE ends its line; the challan status follows with no trailing newline.
                rpheader += string.IsNullOrEmpty(type) ? "" : "TYPE : " + type + " \n";
                rpheader += string.IsNullOrEmpty(challanstatus) ? "" : "CHALLAN STATUS : " + challanstatus;

                string a = ""; string d = "";
                // "TRIP" and "RR TRIP" each have their own base query; any other type (empty: Trip
                // and RR Trip together) counts each row by the rule of its own type. Every clause
                // below is appended to it.
                string pending = "SUM(CASE WHEN (TH_Type='RR Trip' and (TH_Match='Y' or ISNULL(TH_Match, '') = '')) or (TH_Type<>'RR Trip' and (TH_Trip='Y' or TH_Trip='N')) then CASE WHEN isNULL(TH_CTB,'')='' then 1 else 0 END else 0 END)";
                // Exactly one of three branches sets the base query. Each one selects the grouped
                // columns plus a TH_Trip count of pending rows, limited to the date range, a
                // status other than D, and exact session, sub-firm and firm. Here an empty
                // sub-firm or firm matches only rows that hold an empty value.
                if (!type.Equals("TRIP") && !type.Equals("RR TRIP"))
                {
                    // For example, a group of three Trip rows with TH_Trip 'Y', two of them with
                    // empty TH_CTB and one with a CTB value, gets TH_Trip = 2. An RR Trip row is
                    // counted only when TH_Match is 'Y' or empty.
                    a = "select TH_Date,TH_VehicleNo,TH_ChallanNo,TH_CLocation,TH_FLocation,TH_TLocation,TH_EntryType,TH_TripType,TH_Type," + pending + " as TH_Trip from TELRONO_TRIPHISTORY where TH_Date between @FROMDATE and @TODATE and TH_THStatus<>@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                }
                if (type.Equals("TRIP"))
                {
                    // For TRIP, a row is counted only when TH_Trip is 'Y' or 'N', whatever its
                    // TH_Match.
                    a = "select TH_Date,TH_VehicleNo,TH_ChallanNo,TH_CLocation,TH_FLocation,TH_TLocation,TH_EntryType,TH_TripType,TH_Type,SUM(CASE WHEN TH_Trip='Y' or TH_Trip='N' then CASE WHEN isNULL(TH_CTB,'')='' then 1 else 0 END else 0 END) as TH_Trip from TELRONO_TRIPHISTORY where TH_Date between @FROMDATE and @TODATE and TH_THStatus<>@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                }
                if (type.Equals("RR TRIP"))
                {
                    // For RR TRIP, a row is counted when TH_Match is 'Y', null or empty, whatever
                    // its TH_Trip.
                    a = "select TH_Date,TH_VehicleNo,TH_ChallanNo,TH_CLocation,TH_FLocation,TH_TLocation,TH_EntryType,TH_TripType,TH_Type,SUM(CASE WHEN TH_Match='Y' or ISNULL(TH_Match, '') = '' then CASE WHEN isNULL(TH_CTB,'')='' then 1 else 0 END else 0 END) as TH_Trip from TELRONO_TRIPHISTORY where TH_Date between @FROMDATE and @TODATE and TH_THStatus<>@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                }

                d = String.Format(a);

                if (!String.IsNullOrEmpty(centerlocation))
                {
                    d = String.Format(d + " AND TH_CLocation=@TH_CLocation");
                }

                if (!String.IsNullOrEmpty(fromlocation))
                {
                    d = String.Format(d + " AND TH_FLocation=@TH_FLocation");
                }

                if (!String.IsNullOrEmpty(tolocation))
                {
                    d = String.Format(d + " AND TH_TLocation=@TH_TLocation");
                }
                if (!String.IsNullOrEmpty(entrytype))
                {
                    d = String.Format(d + " AND TH_EntryType=@TH_EntryType");
                }
                if (!String.IsNullOrEmpty(triptype))
                {
                    d = String.Format(d + " AND TH_TripType=@TH_TripType");
                }
                // A selected type is matched exactly through @TH_Type. An empty type restricts
                // rows to Trip and RR Trip through the two fixed parameters added below.
                if (!String.IsNullOrEmpty(type))
                {
                    d = String.Format(d + " AND TH_Type=@TH_Type");
                }
                if (String.IsNullOrEmpty(type))
                {
                    d = String.Format(d + " AND (TH_Type=@TH_Type1 OR TH_Type=@TH_Type2)");
                }
                if (!String.IsNullOrEmpty(challanstatus))
                {
                    // "Y" keeps matched challans. Any other non-empty status, such as "N", keeps
                    // rows whose TH_MATCH is null or empty.
                    if (challanstatus.Equals("Y"))
                    {
                        d = String.Format(d + " and TH_MATCH = 'Y'");
                    }
                    else
                    {
                        d = String.Format(d + " and isNULL(TH_MATCH,'')=''");
                    }
                }
                // Trip status is applied only when the type is exactly TRIP. "Y" or "N" is matched
                // through @TH_TRIP, and any other non-empty text keeps rows whose TH_TRIP is null
                // or empty.
                if (!String.IsNullOrEmpty(tripstatus) && type.Equals("TRIP"))
                {
                    if (tripstatus.Equals("Y") || tripstatus.Equals("N"))
                    {
                        d = String.Format(d + " and TH_TRIP = @TH_TRIP");
                    }

                    else
                    {
                        d = String.Format(d + " and isNULL(TH_TRIP,'')=''");
                    }
                }

                // GROUP BY lists every non-aggregated selected column and must precede the HAVING
                // and ORDER BY appended next; each report row is one such group.
                d = String.Format(d + " group by TH_Date,TH_VehicleNo,TH_ChallanNo,TH_CLocation,TH_FLocation,TH_TLocation,TH_EntryType,TH_TripType,TH_Type");
                // Each HAVING repeats the counting expression of its own base query, so the
                // selected count and the filter agree. Results are ordered by center location.
                if (type.Equals("TRIP"))
                {
                    d = String.Format(d + " HAVING SUM(CASE");
                    d = String.Format(d + "  WHEN TH_Trip = 'Y' or TH_Trip='N' THEN");
                    d = String.Format(d + "  CASE WHEN ISNULL(TH_CTB, '') = '' THEN 1 ELSE 0 END");
                    d = String.Format(d + "  ELSE 0");
                    d = String.Format(d + " END) > 0 order by TH_CLocation");
                }
                if (type.Equals("RR TRIP"))
                {
                    d = String.Format(d + " HAVING SUM(CASE");
                    d = String.Format(d + "  WHEN TH_Match = 'Y' or ISNULL(TH_Match, '') = '' THEN");
                    d = String.Format(d + "  CASE WHEN ISNULL(TH_CTB, '') = '' THEN 1 ELSE 0 END");
                    d = String.Format(d + "  ELSE 0");
                    d = String.Format(d + " END) > 0 order by TH_CLocation");
                }

                // The mixed case reuses the pending expression string, so its select and its
                // HAVING use the same text.
                if (!type.Equals("TRIP") && !type.Equals("RR TRIP"))
                {
                    d = d + " HAVING " + pending + " > 0 order by TH_CLocation";
                }

                // Every parameter is added whether or not its clause was appended; those the text
                // does not reference are sent but not used.
                da = new SqlDataAdapter(d, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_CLocation", centerlocation);
                da.SelectCommand.Parameters.AddWithValue("@TH_FLocation", fromlocation);
                da.SelectCommand.Parameters.AddWithValue("@TH_TLocation", tolocation);
                da.SelectCommand.Parameters.AddWithValue("@TH_EntryType", entrytype);
                da.SelectCommand.Parameters.AddWithValue("@TH_TripType", triptype);
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", type);
                da.SelectCommand.Parameters.AddWithValue("@TH_TRIP", tripstatus);
                da.SelectCommand.Parameters.AddWithValue("@TH_Type1", "Trip");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type2", "RR Trip");
                // Both dates are always converted, so an empty or invalid date throws
                // FormatException, which the general catch below shows as a message.
                da.SelectCommand.Parameters.AddWithValue("@FROMDATE", Convert.ToDateTime(frmdate));
                da.SelectCommand.Parameters.AddWithValue("@TODATE", Convert.ToDateTime(todate));
                // Rows with status D are excluded by the <> comparison in every base query.
                da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "D");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", subfirm);
                da.SelectCommand.Parameters.AddWithValue("@Firm", firm);
                dt = new DataTable();
                da.Fill(dt);

                // With no rows the viewer stays empty and no message is shown.
                if (dt.Rows.Count > 0)
                {
                    rd = new ReportDocument();
                    rd.Load("C:\\TMSSOFTWAREREPORTS\\PENDINGTRIPN-CTBREPORT.rpt");
                    rd.SetDataSource(dt);
                    // HEADER, RPHeader, FIRM, SUBFIRM and SNO must exist as parameter names in the
                    // report file.
                    rd.SetParameterValue("HEADER", header);
                    rd.SetParameterValue("RPHeader", rpheader);
                    rd.SetParameterValue("FIRM", firm);
                    rd.SetParameterValue("SUBFIRM", subfirm);
                    rd.SetParameterValue("SNO", sno);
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

        private void PENDINGTRIPNCTBFORM_KeyDown(object sender, KeyEventArgs e)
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

        private void PENDINGTRIPNCTBFORM_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // rd stays null when the query returned no rows or failed, so in that case there
                // is nothing to release.
                if (rd != null)
                {
                    // The viewer is detached before the document is closed and disposed, so it no
                    // longer refers to it.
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
