/*
 * Shows a Crystal receipt-voucher-style payment report built from completed trip-history rows for
 * one session and firm, optionally narrowed to a sub-firm and a date range. The constructor builds
 * the form's own connection from DataLAccess, and the caller must then call DATA to copy the
 * filter values before the form is shown, because the Load handler reads them. Load picks one of
 * four query texts, fills a DataTable, loads the report file and binds it to the viewer.
 * FormClosing detaches and disposes that report document, and Escape closes the form.
 */
namespace TRANSPORTMANAGEMENTSOFTWARE.REPORT
{
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;
    using CrystalDecisions.Windows.Forms;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Windows.Forms;

    public class PAYMENTVOUCHERREPORTFORM : Form
    {
        private SqlDataAdapter da;
        private DataTable dt;
        private CrystalReportViewer crystalReportViewer1;
        private DataSet ds;
        private string firm;
        private string frmdate;
        private string header;
        private IContainer components;
        /// <summary>
        /// Replaced in the constructor by a connection built from the DataLAccess connection
        /// string; Load uses it for its single query and closes it in its finally block.
        /// </summary>
        private SqlConnection con = new SqlConnection();
        private DataLAccess dlac = new DataLAccess();
        /// <summary>
        /// Created in Load and released in FormClosing, not in Dispose.
        /// </summary>
        private CrystalDecisions.CrystalReports.Engine.ReportDocument rd;
        private string session;
        private string settpayment = "0.00";
        private string settreceipt = "0.00";
        /// <summary>
        /// Footer text handed to the report as its SNO parameter.
        /// </summary>
        private string sno;
        /// <summary>
        /// Text of the status combo box; only the exact value "Y" turns on the date filter and the
        /// dated header.
        /// </summary>
        private string status;
        private string subfirm;
        private string todate;

        public PAYMENTVOUCHERREPORTFORM()
        {
            // CreateConnection runs first so SqlCon exists; only its connection string is taken,
            // so this form opens and closes a connection of its own.
            this.dlac.CreateConnection();
            this.con = new SqlConnection(this.dlac.SqlCon.ConnectionString);
            this.InitializeComponent();
        }

        /// <summary>
        /// Must run before the form loads, since Load reads every field set here; a null status
        /// makes status.Equals throw inside Load's try, which then shows the exception instead of a
        /// report. The combo boxes are read once, so later changes to them do not reach the form.
        /// </summary>
        public void DATA(string fdt, string tdt, ComboBox st, string ssn, ComboBox cmbsubfirm, string fm)
        {
            this.frmdate = fdt;
            this.todate = tdt;
            this.status = st.Text;
            this.session = ssn;
            // Trimmed so that a blank or whitespace-only selection counts as empty and picks the
            // firm-wide queries.
            this.subfirm = cmbsubfirm.Text.Trim();
            this.firm = fm;
        }

        private void PAYMENTVOUCHERREPORTFORM_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (this.rd != null)
                {
                    // The viewer is detached first so it no longer points at the document that is
                    // closed and disposed next.
                    this.crystalReportViewer1.ReportSource = null;
                    this.rd.Close();
                    this.rd.Dispose();
                    this.rd = null;
                    // Forces a full collection and waits for pending finalizers before the closing
                    // goes on.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show("Error releasing report resources: " + exception.Message);
            }
        }

        private void PAYMENTVOUCHERREPORTFORM_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape reaches the form even while the viewer has focus because KeyPreview is set in
            // InitializeComponent.
            if (e.KeyCode == Keys.Escape)
            {
                base.Close();
            }
        }

        private void PAYMENTVOUCHERREPORTFORM_Load(object sender, EventArgs e)
        {
            try
            {
                this.sno = "Developed by Northwind Softworks - +00-0000000000";
                // With status Y the header carries the two date strings exactly as DATA received
                // them, without reformatting.
                this.header = this.status.Equals("Y") ? ("PAYMENT VOUCHER REPORT FROM " + this.frmdate + " TO " + this.todate) : "PAYMENT VOUCHER REPORT";
                string cmdText = "";
                // Four query texts, from sub-firm empty or not crossed with status Y or not; all
                // keep rows of type AS or PAYMENT with status matching @TH_THStatus for the
                // session and firm, Y adds the TH_Date range, and a sub-firm adds a SubFirm match.
                if (string.IsNullOrEmpty(this.subfirm))
                {
                    if (this.status.Equals("Y"))
                    {
                        // The ORDER BY blanks TH_Prefix with spaces to find the first digit after
                        // it, sorts by the text before that digit, then by the rest as INT. For
                        // receipt number PV10 with prefix PV the masked value is two spaces then
                        // 10, the first digit sits at position 3, so the keys are PV and 10 and
                        // PV9 sorts before PV10. Everything from that digit on must be numeric or
                        // the CONVERT raises an error during Fill.
                        cmdText = "select TELRONO_TRIPHISTORY.TH_ARReceiptNo,TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_ENTRYDATE,TELRONO_TRIPHISTORY.TH_BillToName,TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_Type,TELRONO_TRIPHISTORY.TH_REMARK from TELRONO_TRIPHISTORY where TELRONO_TRIPHISTORY.TH_Date between @FRMDATE and @TODATE and TELRONO_TRIPHISTORY.TH_Type IN ('AS','PAYMENT') and TELRONO_TRIPHISTORY.TH_THStatus=@TH_THStatus and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.Firm=@Firm order by LEFT(TELRONO_TRIPHISTORY.TH_ARReceiptNo,PATINDEX('%[0-9]%',REPLACE(TELRONO_TRIPHISTORY.TH_ARReceiptNo,TELRONO_TRIPHISTORY.TH_Prefix,SPACE(Len(TELRONO_TRIPHISTORY.TH_Prefix))))-1), CONVERT(INT,SUBSTRING(TELRONO_TRIPHISTORY.TH_ARReceiptNo,PATINDEX('%[0-9]%',REPLACE(TELRONO_TRIPHISTORY.TH_ARReceiptNo,TELRONO_TRIPHISTORY.TH_Prefix,SPACE(Len(TELRONO_TRIPHISTORY.TH_Prefix)))),LEN(TELRONO_TRIPHISTORY.TH_ARReceiptNo)))";
                    }
                    else
                    {
                        cmdText = "select TELRONO_TRIPHISTORY.TH_ARReceiptNo,TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_ENTRYDATE,TELRONO_TRIPHISTORY.TH_BillToName,TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_Type,TELRONO_TRIPHISTORY.TH_REMARK from TELRONO_TRIPHISTORY where TELRONO_TRIPHISTORY.TH_Type IN ('AS','PAYMENT') and TELRONO_TRIPHISTORY.TH_THStatus=@TH_THStatus and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.Firm=@Firm order by LEFT(TELRONO_TRIPHISTORY.TH_ARReceiptNo,PATINDEX('%[0-9]%',REPLACE(TELRONO_TRIPHISTORY.TH_ARReceiptNo,TELRONO_TRIPHISTORY.TH_Prefix,SPACE(Len(TELRONO_TRIPHISTORY.TH_Prefix))))-1), CONVERT(INT,SUBSTRING(TELRONO_TRIPHISTORY.TH_ARReceiptNo,PATINDEX('%[0-9]%',REPLACE(TELRONO_TRIPHISTORY.TH_ARReceiptNo,TELRONO_TRIPHISTORY.TH_Prefix,SPACE(Len(TELRONO_TRIPHISTORY.TH_Prefix)))),LEN(TELRONO_TRIPHISTORY.TH_ARReceiptNo)))";
                    }
                }
                else if (this.status.Equals("Y"))
                {
                    cmdText = "select TELRONO_TRIPHISTORY.TH_ARReceiptNo,TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_ENTRYDATE,TELRONO_TRIPHISTORY.TH_BillToName,TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_Type,TELRONO_TRIPHISTORY.TH_REMARK from TELRONO_TRIPHISTORY where TELRONO_TRIPHISTORY.TH_Date between @FRMDATE and @TODATE and TELRONO_TRIPHISTORY.TH_Type IN ('AS','PAYMENT') and TELRONO_TRIPHISTORY.TH_THStatus=@TH_THStatus and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.SubFirm=@SubFirm and TELRONO_TRIPHISTORY.Firm=@Firm order by LEFT(TELRONO_TRIPHISTORY.TH_ARReceiptNo,PATINDEX('%[0-9]%',REPLACE(TELRONO_TRIPHISTORY.TH_ARReceiptNo,TELRONO_TRIPHISTORY.TH_Prefix,SPACE(Len(TELRONO_TRIPHISTORY.TH_Prefix))))-1), CONVERT(INT,SUBSTRING(TELRONO_TRIPHISTORY.TH_ARReceiptNo,PATINDEX('%[0-9]%',REPLACE(TELRONO_TRIPHISTORY.TH_ARReceiptNo,TELRONO_TRIPHISTORY.TH_Prefix,SPACE(Len(TELRONO_TRIPHISTORY.TH_Prefix)))),LEN(TELRONO_TRIPHISTORY.TH_ARReceiptNo)))";
                }
                else
                {
                    cmdText = "select TELRONO_TRIPHISTORY.TH_ARReceiptNo,TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_ENTRYDATE,TELRONO_TRIPHISTORY.TH_BillToName,TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_Type,TELRONO_TRIPHISTORY.TH_REMARK from TELRONO_TRIPHISTORY where TELRONO_TRIPHISTORY.TH_Type IN ('AS','PAYMENT') and TELRONO_TRIPHISTORY.TH_THStatus=@TH_THStatus and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.SubFirm=@SubFirm and TELRONO_TRIPHISTORY.Firm=@Firm order by LEFT(TELRONO_TRIPHISTORY.TH_ARReceiptNo,PATINDEX('%[0-9]%',REPLACE(TELRONO_TRIPHISTORY.TH_ARReceiptNo,TELRONO_TRIPHISTORY.TH_Prefix,SPACE(Len(TELRONO_TRIPHISTORY.TH_Prefix))))-1), CONVERT(INT,SUBSTRING(TELRONO_TRIPHISTORY.TH_ARReceiptNo,PATINDEX('%[0-9]%',REPLACE(TELRONO_TRIPHISTORY.TH_ARReceiptNo,TELRONO_TRIPHISTORY.TH_Prefix,SPACE(Len(TELRONO_TRIPHISTORY.TH_Prefix)))),LEN(TELRONO_TRIPHISTORY.TH_ARReceiptNo)))";
                }
                this.da = new SqlDataAdapter(cmdText, this.con);
                // Both dates are converted even when the chosen query has no date filter, so DATA
                // must always pass strings Convert.ToDateTime accepts; otherwise a FormatException
                // lands in the general catch and no report is bound.
                this.da.SelectCommand.Parameters.AddWithValue("@FRMDATE", Convert.ToDateTime(this.frmdate));
                this.da.SelectCommand.Parameters.AddWithValue("@TODATE", Convert.ToDateTime(this.todate));
                this.da.SelectCommand.Parameters.AddWithValue("@TH_TripType", "PAYMENT");
                this.da.SelectCommand.Parameters.AddWithValue("@TH_Type", "AS");
                // Only status C rows are read.
                this.da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                this.da.SelectCommand.Parameters.AddWithValue("@Session", this.session);
                this.da.SelectCommand.Parameters.AddWithValue("@SubFirm", this.subfirm);
                this.da.SelectCommand.Parameters.AddWithValue("@Firm", this.firm);
                this.dt = new DataTable();
                // Fill opens the closed connection itself and closes it again afterwards.
                this.da.Fill(this.dt);
                // Both branches load the same report with the same data table; only DATAFOUND
                // differs, Y with rows and N without, so the report layout decides what an empty
                // result looks like.
                if (this.dt.Rows.Count > 0)
                {
                    this.rd = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                    // Fixed path; its fields must match the selected column names, and a missing
                    // file throws into the general catch.
                    this.rd.Load(@"C:\TMSSOFTWAREREPORTS\PAYMENTVOUCHERREPORT.rpt");
                    this.rd.SetDataSource(this.dt);
                    this.rd.SetParameterValue("HEADER", this.header);
                    this.rd.SetParameterValue("DATAFOUND", "Y");
                    // The report names the sub-firm when one was chosen, otherwise the firm.
                    this.rd.SetParameterValue("FIRM", string.IsNullOrEmpty(this.subfirm) ? this.firm : this.subfirm);
                    this.rd.SetParameterValue("SNO", this.sno);
                    this.crystalReportViewer1.ReportSource = this.rd;
                }
                else
                {
                    this.rd = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                    this.rd.Load(@"C:\TMSSOFTWAREREPORTS\PAYMENTVOUCHERREPORT.rpt");
                    this.rd.SetDataSource(this.dt);
                    this.rd.SetParameterValue("HEADER", this.header);
                    this.rd.SetParameterValue("DATAFOUND", "N");
                    this.rd.SetParameterValue("FIRM", string.IsNullOrEmpty(this.subfirm) ? this.firm : this.subfirm);
                    this.rd.SetParameterValue("SNO", this.sno);
                    this.crystalReportViewer1.ReportSource = this.rd;
                }
            }
            catch (SqlException exception)
            {
                // The viewer source is assigned last in each branch, so after any exception here
                // the viewer shows no report.
                MessageBox.Show(exception.ToString());
            }
            catch (Exception exception2)
            {
                MessageBox.Show(exception2.ToString());
            }
            finally
            {
                this.con.Close();
            }
        }

        /// <summary>
        /// Frees only designer components; the report document is released in FormClosing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout: one viewer docked to fill a maximized fixed dialog, with KeyPreview on
        /// and the closing, load and key handlers wired.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PAYMENTVOUCHERREPORTFORM));
            this.crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
            this.SuspendLayout();
            // 
            // crystalReportViewer1
            // 
            this.crystalReportViewer1.ActiveViewIndex = -1;
            this.crystalReportViewer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.crystalReportViewer1.Cursor = System.Windows.Forms.Cursors.Default;
            this.crystalReportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.crystalReportViewer1.Location = new System.Drawing.Point(0, 0);
            this.crystalReportViewer1.Name = "crystalReportViewer1";
            this.crystalReportViewer1.ShowCloseButton = false;
            this.crystalReportViewer1.ShowLogo = false;
            this.crystalReportViewer1.Size = new System.Drawing.Size(933, 485);
            this.crystalReportViewer1.TabIndex = 0;
            this.crystalReportViewer1.ToolPanelView = CrystalDecisions.Windows.Forms.ToolPanelViewType.None;
            // 
            // PAYMENTVOUCHERREPORTFORM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(933, 485);
            this.Controls.Add(this.crystalReportViewer1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "PAYMENTVOUCHERREPORTFORM";
            this.Text = "PAYMENT VOUCHER REPORT";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PAYMENTVOUCHERREPORTFORM_FormClosing);
            this.Load += new System.EventHandler(this.PAYMENTVOUCHERREPORTFORM_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PAYMENTVOUCHERREPORTFORM_KeyDown);
            this.ResumeLayout(false);

        }
    }
}
