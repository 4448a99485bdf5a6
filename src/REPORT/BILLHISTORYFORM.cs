/*
 * Shows, in a report viewer, the trip-history rows that match filters handed over by a calling
 * screen. The caller must first call DATA, which copies the filter values into private fields, and
 * then show the form; the Load handler turns those fields into a title, a filter summary and a
 * parameterised SQL query. The rows it reads go into a DataTable that becomes the data source of a
 * report file chosen by bill type. The loaded ReportDocument is kept in a field so that the
 * closing handler can detach it from the viewer and dispose of it. Escape asks for confirmation
 * before closing the form.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;
using ClosedXML.Excel;
using CrystalDecisions.CrystalReports.Engine;
namespace TRANSPORTMANAGEMENTSOFTWARE.REPORT
{
    public partial class BILLHISTORYFORM : Form
    {

        /// <summary>
        /// Built from the connection string of the data-access helper in the constructor. The
        /// adapter opens and closes it on each Fill, and the finally block in the Load handler
        /// closes it again.
        /// </summary>
        SqlConnection con;
        SqlDataAdapter da;
        DataTable dt;
        /// <summary>
        /// Held as a field rather than a local so FormClosing can release it. It stays null when
        /// the query returns no rows, and the closing handler checks for that.
        /// </summary>
        ReportDocument rd;
        DataLAccess dlac = new DataLAccess();

        /// <summary>
        /// Filter values set by DATA and read only by the Load handler. If DATA is not called
        /// before the form loads, status is null, status.Equals throws in Load, and the message box
        /// shows the error instead of a report.
        /// </summary>
        private String billtoId, billtoName, entrytype, triptype, type, billtype, frmdate, todate, status, session, subfirm, firm;

        /// <summary>
        /// Summary of the non-empty filters, passed to the report's RPHeader parameter.
        /// </summary>
        String rpheader = "";

        /// <summary>
        /// Fixed footer text for the SNO parameter and the title for the HEADER parameter, both set
        /// at the start of Load.
        /// </summary>
        string sno, header;


        /// <summary>
        /// The helper must create its connection first, because its connection string is copied
        /// into the form's own SqlConnection.
        /// </summary>
        public BILLHISTORYFORM()
        {
            dlac.CreateConnection();
            con = new SqlConnection(dlac.SqlCon.ConnectionString);

            InitializeComponent();
        }


        /// <summary>
        /// Takes the current text of the caller's controls at call time, so later edits on the
        /// calling screen do not reach this form. The dates arrive as strings and are parsed only
        /// in Load, so a bad date shows up there as an error message.
        /// </summary>
        public void DATA(TextBox txtBILLTOID, TextBox txtBILLTONAME, ComboBox cmbENTRYTYPE, ComboBox cmbTRIPTYPE, ComboBox cmbTYPE, ComboBox cmbBILLTYPE,string fdt, string tdt, ComboBox st,string ssn, ComboBox sbfm,string fm)
        {
            billtoId = txtBILLTOID.Text.Trim();
            billtoName = txtBILLTONAME.Text.Trim();
            entrytype = cmbENTRYTYPE.Text.Trim();
            triptype = cmbTRIPTYPE.Text.Trim();
            type = cmbTYPE.Text.Trim();
            billtype = cmbBILLTYPE.Text.Trim();
            frmdate = fdt;
            todate = tdt;
            // Unlike the other combo values this one is not trimmed, so Load compares it exactly
            // against ALL and COMPLETED.
            status = st.Text;
            session = ssn;
            subfirm = sbfm.Text.Trim();
            firm = fm;
        }

        /// <summary>
        /// Runs once, when the form is first shown. It picks one of two query shapes by status, one
        /// of two shapes by sub-firm, and then appends optional filters. An empty result leaves the
        /// viewer blank with no message. Any exception, including a failed date parse or a missing
        /// report file, is shown in a message box and the form stays open.
        /// </summary>
        private void BILLHISTORYFORM_Load(object sender, EventArgs e)
        {
            try
            {
                sno = "DEVLEOPED BY TELRONO - 5550100100";
                // The title uses the status text as chosen, before the else branch shortens it to
                // a code. For example, COMPLETED with dates 01/04/2023 and 31/03/2024 gives BILL
                // HISTROY(COMPLETED) FROM 01/04/2023 TO 31/03/2024.
                header = "BILL HISTROY(" + status + ") FROM " + frmdate + " TO " + todate;
                // The filters in force, under the header.
                rpheader = "";
                // The bill-to part ends with a newline so the other filters start on a second
                // line. With id B01, name ACME and entry type E the summary becomes "BILL TO : B01
                // ACME\nENTRY TYPE : E ".
                rpheader += string.IsNullOrEmpty(billtoId) ? "" : "BILL TO : " + billtoId + " " + billtoName + "\n";
                rpheader += string.IsNullOrEmpty(entrytype) ? "" : "ENTRY TYPE : " + entrytype + " ";
                rpheader += string.IsNullOrEmpty(triptype) ? "" : "TRIP TYPE : " + triptype + " ";
                rpheader += string.IsNullOrEmpty(type) ? "" : "TYPE : " + type + " ";
                rpheader += string.IsNullOrEmpty(billtype) ? "" : "BILL TYPE : " + billtype;

                // ALL means no condition on TH_THStatus. Any other value is mapped to a status
                // code in the else branch.
                if (status.Equals("ALL"))
                {
                    String query = "";
                    // An empty sub-firm leaves out the SubFirm condition, so rows of every
                    // sub-firm within the firm are returned.
                    if (String.IsNullOrEmpty(subfirm))
                    {
                        query = @"select TELRONO_TRIPHISTORY.TH_No,TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_BillToId,TELRONO_TRIPHISTORY.TH_BillToName,TELRONO_TRIPHISTORY.TH_BiltyDate,TELRONO_TRIPHISTORY.TH_BiltyNo, TELRONO_TRIPHISTORY.TH_VehicleNo, TELRONO_TRIPHISTORY.TH_VehicleType, TELRONO_TRIPHISTORY.TH_FPartyId as MFPartyId, TELRONO_TRIPHISTORY.TH_FPartyName as MFPartyName,TELRONO_TRIPHISTORY.TH_TPartyId as MTPartyId, TELRONO_TRIPHISTORY.TH_TPartyName as MTPartyName, TELRONO_TRIPHISTORY.TH_HSNSAC,TELRONO_TRIPHISTORY.TH_Month,TELRONO_TRIPHISTORY.TH_Year,TELRONO_TRIPHISTORY.TH_FromWP,TELRONO_TRIPHISTORY.TH_ToWP,TELRONO_TRIPHISTORY.TH_FLocation,TELRONO_TRIPHISTORY.TH_TLocation,TELRONO_TRIPHISTORY.TH_DropLocation,TELRONO_TRIPHISTORY.TH_TMaterial,CAST(TELRONO_TRIPHISTORY.TH_BAGKG as Int) as TH_BAGKG,TELRONO_TRIPHISTORY.TH_CFT,TELRONO_TRIPHISTORY.TH_QUANTITY, TELRONO_TRIPHISTORY.TH_BAG,TELRONO_TRIPHISTORY.TH_Weight,TELRONO_TRIPHISTORY.TH_KMDIST,TELRONO_TRIPHISTORY.TH_KattRate,TELRONO_TRIPHISTORY.TH_KattAmt,TELRONO_TRIPHISTORY.TH_LoadingRate,TELRONO_TRIPHISTORY.TH_LoadingAmount,TELRONO_TRIPHISTORY.TH_UnLoadingRate,TELRONO_TRIPHISTORY.TH_UnLoadingAmount,TELRONO_TRIPHISTORY.TH_GROSSAMOUNT,TELRONO_TRIPHISTORY.TH_EXTRAAL,TELRONO_TRIPHISTORY.TH_EXTRALABEL3,TELRONO_TRIPHISTORY.TH_EXTRA,TELRONO_TRIPHISTORY.TH_ROUNDOFF,TELRONO_TRIPHISTORY.TH_GROSSAMOUNTDISC,TELRONO_TRIPHISTORY.TH_TDSPER,TELRONO_TRIPHISTORY.TH_TDSAMT,TELRONO_TRIPHISTORY.TH_TDSROUNDOFF,TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_EntryType,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_GenType,TELRONO_TRIPHISTORY.TH_BillType,TELRONO_TRIPHISTORY.TH_Type,TELRONO_TRIPHISTORY.TH_THStatus from TELRONO_TRIPHISTORY where TELRONO_TRIPHISTORY.TH_Date between @FRMDATE and @TODATE and TELRONO_TRIPHISTORY.TH_Type=@TH_Type and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.Firm=@Firm ";
                    }
                    else
                    {
                        query = @"select TELRONO_TRIPHISTORY.TH_No,TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_BillToId,TELRONO_TRIPHISTORY.TH_BillToName,TELRONO_TRIPHISTORY.TH_BiltyDate,TELRONO_TRIPHISTORY.TH_BiltyNo, TELRONO_TRIPHISTORY.TH_VehicleNo, TELRONO_TRIPHISTORY.TH_VehicleType, TELRONO_TRIPHISTORY.TH_FPartyId as MFPartyId, TELRONO_TRIPHISTORY.TH_FPartyName as MFPartyName,TELRONO_TRIPHISTORY.TH_TPartyId as MTPartyId, TELRONO_TRIPHISTORY.TH_TPartyName as MTPartyName, TELRONO_TRIPHISTORY.TH_HSNSAC,TELRONO_TRIPHISTORY.TH_Month,TELRONO_TRIPHISTORY.TH_Year,TELRONO_TRIPHISTORY.TH_FromWP,TELRONO_TRIPHISTORY.TH_ToWP,TELRONO_TRIPHISTORY.TH_FLocation,TELRONO_TRIPHISTORY.TH_TLocation,TELRONO_TRIPHISTORY.TH_DropLocation,TELRONO_TRIPHISTORY.TH_TMaterial,CAST(TELRONO_TRIPHISTORY.TH_BAGKG as Int) as TH_BAGKG,TELRONO_TRIPHISTORY.TH_CFT,TELRONO_TRIPHISTORY.TH_QUANTITY, TELRONO_TRIPHISTORY.TH_BAG,TELRONO_TRIPHISTORY.TH_Weight,TELRONO_TRIPHISTORY.TH_KMDIST,TELRONO_TRIPHISTORY.TH_KattRate,TELRONO_TRIPHISTORY.TH_KattAmt,TELRONO_TRIPHISTORY.TH_LoadingRate,TELRONO_TRIPHISTORY.TH_LoadingAmount,TELRONO_TRIPHISTORY.TH_UnLoadingRate,TELRONO_TRIPHISTORY.TH_UnLoadingAmount,TELRONO_TRIPHISTORY.TH_GROSSAMOUNT,TELRONO_TRIPHISTORY.TH_EXTRAAL,TELRONO_TRIPHISTORY.TH_EXTRALABEL3,TELRONO_TRIPHISTORY.TH_EXTRA,TELRONO_TRIPHISTORY.TH_ROUNDOFF,TELRONO_TRIPHISTORY.TH_GROSSAMOUNTDISC,TELRONO_TRIPHISTORY.TH_TDSPER,TELRONO_TRIPHISTORY.TH_TDSAMT,TELRONO_TRIPHISTORY.TH_TDSROUNDOFF,TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_EntryType,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_GenType,TELRONO_TRIPHISTORY.TH_BillType,TELRONO_TRIPHISTORY.TH_Type,TELRONO_TRIPHISTORY.TH_THStatus from TELRONO_TRIPHISTORY where TELRONO_TRIPHISTORY.TH_Date between @FRMDATE and @TODATE and TELRONO_TRIPHISTORY.TH_Type=@TH_Type and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.SubFirm=@SubFirm and TELRONO_TRIPHISTORY.Firm=@Firm ";
                    }


                    // Each non-empty filter adds one AND condition. Empty filters add nothing, so
                    // a blank box means "any value" and not "match empty".
                    if (!String.IsNullOrEmpty(billtoId))
                    {
                        query = query + " AND TH_BillToId=@TH_BillToId";
                    }
                    if (!String.IsNullOrEmpty(entrytype))
                    {
                        query = query + " AND TH_EntryType=@TH_EntryType";
                    }
                    if (!String.IsNullOrEmpty(triptype))
                    {
                        query = query + " AND TH_TripType=@TH_TripType";
                    }
                    if (!String.IsNullOrEmpty(type))
                    {
                        query = query + " AND TH_GenType=@TH_GenType";
                    }
                    if (!String.IsNullOrEmpty(billtype))
                    {
                        query = query + " AND TH_BillType=@TH_BillType";
                    }

                    // Every parameter is added whether or not the query text uses it. That keeps a
                    // single parameter list for all combinations of appended conditions.
                    da = new SqlDataAdapter(query, con);
                    da.SelectCommand.Parameters.AddWithValue("@TH_BillToId", billtoId);
                    da.SelectCommand.Parameters.AddWithValue("@TH_EntryType", entrytype);
                    da.SelectCommand.Parameters.AddWithValue("@TH_TripType", triptype);
                    da.SelectCommand.Parameters.AddWithValue("@TH_GenType", type);
                    da.SelectCommand.Parameters.AddWithValue("@TH_BillType", billtype);
                    // The strings are parsed with the current culture's date format. A string that
                    // does not parse throws FormatException, which is caught below and shown.
                    da.SelectCommand.Parameters.AddWithValue("@FRMDATE", Convert.ToDateTime(frmdate));
                    da.SelectCommand.Parameters.AddWithValue("@TODATE", Convert.ToDateTime(todate));
                    // Claim bills are stored under a different TH_Type. A bill type of FCI
                    // MDM-CLAIM queries TH_Type = CLAIM, and every other bill type, including an
                    // empty one, queries BILL.
                    da.SelectCommand.Parameters.AddWithValue("@TH_Type", (billtype.Equals("FCI MDM-CLAIM")) ? "CLAIM" : "BILL");
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@SubFirm", subfirm);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", firm);

                    dt = new DataTable();
                    da.Fill(dt);

                    // The report is loaded only when rows came back, so with no matches rd keeps
                    // its earlier value and the viewer shows nothing.
                    if (dt.Rows.Count > 0)
                    {

                        rd = new ReportDocument();

                        // The report file is picked by bill type: the bill type is prefixed to
                        // DETAILEDREPORT.rpt in a fixed folder. An empty bill type loads the plain
                        // DETAILEDREPORT.rpt, and a missing file throws and is reported by the
                        // catch below.
                        rd.Load(@"C:\TMSSOFTWAREREPORTS\" + billtype + "DETAILEDREPORT.rpt");
                        // The data source is set before the parameters, and each parameter name
                        // must exist in the .rpt file or SetParameterValue throws.
                        rd.SetDataSource(dt);
                        rd.SetParameterValue("HEADER", header);
                        rd.SetParameterValue("RPHeader", rpheader);
                        rd.SetParameterValue("BILLTYPE", billtype);
                        rd.SetParameterValue("FIRM", firm);
                        rd.SetParameterValue("SUBFIRM", subfirm);

                        rd.SetParameterValue("SNO", sno);
                        // Assigning the source makes the viewer render the report.
                        crystalReportViewer1.ReportSource = rd;
                    }


                }
                else
                {
                    // Any status other than COMPLETED becomes D, so an unexpected combo value
                    // filters on D rather than failing.
                    status = (status.Equals("COMPLETED")) ? "C" : "D";
                    String query = "";
                    if (String.IsNullOrEmpty(subfirm))
                    {
                        // Same columns as the ALL branch, plus the TH_THStatus condition. Changes
                        // to the column list must be made in all four query strings, because the
                        // report reads these column names.
                        query = @"select TELRONO_TRIPHISTORY.TH_No,TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_BillToId,TELRONO_TRIPHISTORY.TH_BillToName,TELRONO_TRIPHISTORY.TH_BiltyDate,TELRONO_TRIPHISTORY.TH_BiltyNo, TELRONO_TRIPHISTORY.TH_VehicleNo, TELRONO_TRIPHISTORY.TH_VehicleType, TELRONO_TRIPHISTORY.TH_FPartyId as MFPartyId, TELRONO_TRIPHISTORY.TH_FPartyName as MFPartyName,TELRONO_TRIPHISTORY.TH_TPartyId as MTPartyId, TELRONO_TRIPHISTORY.TH_TPartyName as MTPartyName, TELRONO_TRIPHISTORY.TH_HSNSAC,TELRONO_TRIPHISTORY.TH_Month,TELRONO_TRIPHISTORY.TH_Year,TELRONO_TRIPHISTORY.TH_FromWP,TELRONO_TRIPHISTORY.TH_ToWP,TELRONO_TRIPHISTORY.TH_FLocation,TELRONO_TRIPHISTORY.TH_TLocation,TELRONO_TRIPHISTORY.TH_DropLocation,TELRONO_TRIPHISTORY.TH_TMaterial,CAST(TELRONO_TRIPHISTORY.TH_BAGKG as Int) as TH_BAGKG,TELRONO_TRIPHISTORY.TH_CFT,TELRONO_TRIPHISTORY.TH_QUANTITY, TELRONO_TRIPHISTORY.TH_BAG,TELRONO_TRIPHISTORY.TH_Weight,TELRONO_TRIPHISTORY.TH_KMDIST,TELRONO_TRIPHISTORY.TH_KattRate,TELRONO_TRIPHISTORY.TH_KattAmt,TELRONO_TRIPHISTORY.TH_LoadingRate,TELRONO_TRIPHISTORY.TH_LoadingAmount,TELRONO_TRIPHISTORY.TH_UnLoadingRate,TELRONO_TRIPHISTORY.TH_UnLoadingAmount,TELRONO_TRIPHISTORY.TH_GROSSAMOUNT,TELRONO_TRIPHISTORY.TH_EXTRAAL,TELRONO_TRIPHISTORY.TH_EXTRALABEL3,TELRONO_TRIPHISTORY.TH_EXTRA,TELRONO_TRIPHISTORY.TH_ROUNDOFF,TELRONO_TRIPHISTORY.TH_GROSSAMOUNTDISC,TELRONO_TRIPHISTORY.TH_TDSPER,TELRONO_TRIPHISTORY.TH_TDSAMT,TELRONO_TRIPHISTORY.TH_TDSROUNDOFF,TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_EntryType,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_GenType,TELRONO_TRIPHISTORY.TH_BillType,TELRONO_TRIPHISTORY.TH_Type,TELRONO_TRIPHISTORY.TH_THStatus from TELRONO_TRIPHISTORY where TELRONO_TRIPHISTORY.TH_Date between @FRMDATE and @TODATE and TELRONO_TRIPHISTORY.TH_Type=@TH_Type and TELRONO_TRIPHISTORY.TH_THStatus=@TH_THStatus and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.Firm=@Firm ";
                    }
                    else
                    {
                        query = @"select TELRONO_TRIPHISTORY.TH_No,TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_BillToId,TELRONO_TRIPHISTORY.TH_BillToName,TELRONO_TRIPHISTORY.TH_BiltyDate,TELRONO_TRIPHISTORY.TH_BiltyNo, TELRONO_TRIPHISTORY.TH_VehicleNo, TELRONO_TRIPHISTORY.TH_VehicleType, TELRONO_TRIPHISTORY.TH_FPartyId as MFPartyId, TELRONO_TRIPHISTORY.TH_FPartyName as MFPartyName,TELRONO_TRIPHISTORY.TH_TPartyId as MTPartyId, TELRONO_TRIPHISTORY.TH_TPartyName as MTPartyName, TELRONO_TRIPHISTORY.TH_HSNSAC,TELRONO_TRIPHISTORY.TH_Month,TELRONO_TRIPHISTORY.TH_Year,TELRONO_TRIPHISTORY.TH_FromWP,TELRONO_TRIPHISTORY.TH_ToWP,TELRONO_TRIPHISTORY.TH_FLocation,TELRONO_TRIPHISTORY.TH_TLocation,TELRONO_TRIPHISTORY.TH_DropLocation,TELRONO_TRIPHISTORY.TH_TMaterial,CAST(TELRONO_TRIPHISTORY.TH_BAGKG as Int) as TH_BAGKG,TELRONO_TRIPHISTORY.TH_CFT,TELRONO_TRIPHISTORY.TH_QUANTITY, TELRONO_TRIPHISTORY.TH_BAG,TELRONO_TRIPHISTORY.TH_Weight,TELRONO_TRIPHISTORY.TH_KMDIST,TELRONO_TRIPHISTORY.TH_KattRate,TELRONO_TRIPHISTORY.TH_KattAmt,TELRONO_TRIPHISTORY.TH_LoadingRate,TELRONO_TRIPHISTORY.TH_LoadingAmount,TELRONO_TRIPHISTORY.TH_UnLoadingRate,TELRONO_TRIPHISTORY.TH_UnLoadingAmount,TELRONO_TRIPHISTORY.TH_GROSSAMOUNT,TELRONO_TRIPHISTORY.TH_EXTRAAL,TELRONO_TRIPHISTORY.TH_EXTRALABEL3,TELRONO_TRIPHISTORY.TH_EXTRA,TELRONO_TRIPHISTORY.TH_ROUNDOFF,TELRONO_TRIPHISTORY.TH_GROSSAMOUNTDISC,TELRONO_TRIPHISTORY.TH_TDSPER,TELRONO_TRIPHISTORY.TH_TDSAMT,TELRONO_TRIPHISTORY.TH_TDSROUNDOFF,TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_EntryType,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_GenType,TELRONO_TRIPHISTORY.TH_BillType,TELRONO_TRIPHISTORY.TH_Type,TELRONO_TRIPHISTORY.TH_THStatus from TELRONO_TRIPHISTORY where TELRONO_TRIPHISTORY.TH_Date between @FRMDATE and @TODATE and TELRONO_TRIPHISTORY.TH_Type=@TH_Type and TELRONO_TRIPHISTORY.TH_THStatus=@TH_THStatus and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.SubFirm=@SubFirm and TELRONO_TRIPHISTORY.Firm=@Firm ";
                    }
                    // Same optional filters as in the ALL branch.
                    if (!String.IsNullOrEmpty(billtoId))
                    {
                        query = query + " AND TH_BillToId=@TH_BillToId";
                    }
                    if (!String.IsNullOrEmpty(entrytype))
                    {
                        query = query + " AND TH_EntryType=@TH_EntryType";
                    }
                    if (!String.IsNullOrEmpty(triptype))
                    {
                        query = query + " AND TH_TripType=@TH_TripType";
                    }
                    if (!String.IsNullOrEmpty(type))
                    {
                        query = query + " AND TH_GenType=@TH_GenType";
                    }
                    if (!String.IsNullOrEmpty(billtype))
                    {
                        query = query + " AND TH_BillType=@TH_BillType";
                    }

                    da = new SqlDataAdapter(query, con);
                    da.SelectCommand.Parameters.AddWithValue("@TH_BillToId", billtoId);
                    da.SelectCommand.Parameters.AddWithValue("@TH_EntryType", entrytype);
                    da.SelectCommand.Parameters.AddWithValue("@TH_TripType", triptype);
                    da.SelectCommand.Parameters.AddWithValue("@TH_GenType", type);
                    da.SelectCommand.Parameters.AddWithValue("@TH_BillType", billtype);
                    da.SelectCommand.Parameters.AddWithValue("@FRMDATE", Convert.ToDateTime(frmdate));
                    da.SelectCommand.Parameters.AddWithValue("@TODATE", Convert.ToDateTime(todate));
                    da.SelectCommand.Parameters.AddWithValue("@TH_Type", (billtype.Equals("FCI MDM-CLAIM")) ? "CLAIM" : "BILL");
                    // Carries the one-letter code from the mapping above, not the text shown on
                    // screen.
                    da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", status);
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@SubFirm", subfirm);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", firm);

                    dt = new DataTable();
                    da.Fill(dt);

                    // As in the ALL branch, an empty result leaves the viewer blank.
                    if (dt.Rows.Count > 0)
                    {

                        rd = new ReportDocument();

                        rd.Load(@"C:\TMSSOFTWAREREPORTS\" + billtype + "DETAILEDREPORT.rpt");
                        rd.SetDataSource(dt);
                        rd.SetParameterValue("HEADER", header);
                        rd.SetParameterValue("RPHeader", rpheader);
                        rd.SetParameterValue("BILLTYPE", billtype);
                        rd.SetParameterValue("FIRM", firm);
                        rd.SetParameterValue("SUBFIRM", subfirm);

                        rd.SetParameterValue("SNO", sno);
                        crystalReportViewer1.ReportSource = rd;
                    }
                }

                // Ends the handler on success. The finally block still runs before control leaves.
                return;
            }
            catch (SqlException ex)
            {
                // Both handlers only show the message. No report is assigned, so the viewer stays
                // empty.
                MessageBox.Show(ex.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Runs on success and on failure. Closing a connection that is already closed does
                // nothing, so this is harmless after Fill has closed it.
                con.Close();
            }
        }

        /// <summary>
        /// The form's KeyPreview is set in the designer, so Escape reaches this handler even while
        /// the viewer has focus.
        /// </summary>
        private void BILLHISTORYFORM_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Only OK closes the form. Cancel, or closing the message box, leaves the form as
                // it is.
                if (MessageBox.Show("DO YOU WANT TO CLOSE ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                {
                    this.Close();
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Runs on every close, whether by Escape or by the window's close box. When no report was
        /// loaded, rd is null and nothing is released.
        /// </summary>
        private void BILLHISTORYFORM_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Explicitly close and dispose the Crystal Report
                if (rd != null)
                {
                    // The viewer is detached first, so it no longer refers to the document while
                    // the document is closed and disposed.
                    crystalReportViewer1.ReportSource = null;  // Release the viewer's reference
                    rd.Close();                               // Close the report file
                    rd.Dispose();                            // Dispose report resources
                    rd = null;                              // Nullify the reference
                    System.GC.Collect();                   // Force garbage collection
                    System.GC.WaitForPendingFinalizers(); // Wait for finalizers
                }
            }
            catch (Exception ex)
            {
                // A failure here is only reported. The handler does not set e.Cancel, so the form
                // still closes.
                MessageBox.Show("Error releasing report resources: " + ex.Message);
            }
        }


    }
}
