/*
 * Shows a Crystal Reports reprint of one receipt or payment voucher. The caller first passes the
 * voucher's date, number, session, subfirm, firm, report format and type through PVBILLDATA. When
 * the form is shown, the Load handler reads the subfirm's header and footer, fetches the voucher
 * rows joined to the party, and fetches matching SETTBILLMASTER rows for a subreport. It then
 * binds both to an .rpt file named from the format and type. Closing the form detaches and
 * disposes that report.
 */
using CrystalDecisions.CrystalReports.Engine;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE.REPORT
{
    public class REPRINTRECEIPTPAYMENTFORM : Form
    {
        private SqlDataAdapter da;
        private SqlDataAdapter daSETTBILL;
        private SqlDataAdapter daHF;
        private DataSet ds;
        private DataSet dsSETTBILL;
        private DataSet dsHF;
        private DataTable dt;
        /// <summary>
        /// Stays null unless Load finds voucher rows; FormClosing checks it before releasing
        /// anything.
        /// </summary>
        private ReportDocument rd = null;
        private SqlConnection con = new SqlConnection();
        DataLAccess dlac = new DataLAccess();

        private string def = "N";
        /// <summary>
        /// These defaults hold only when PVBILLDATA is not called. With these values and dbtype
        /// RECEIPT, Load opens C:\TMSSOFTWAREREPORTS\GA5-AR1-RECEIPT.rpt.
        /// </summary>
        private string arreceiptformat = "GA5-AR1";
        private string doctorname = "";
        private string bheader, bfooter, imagepath;
        private string date, arreceiptno, session, subfirm, firm, sno, dbtype = "RECEIPT";
        private bool printimage;

        public REPRINTRECEIPTPAYMENTFORM()
        {
            dlac.CreateConnection();
            // CreateConnection must run before SqlCon is read. The connection is never opened
            // here, because SqlDataAdapter.Fill opens a closed connection and closes it again
            // afterwards.
            con = new SqlConnection(dlac.SqlCon.ConnectionString);
            // InitializeComponent wires the Load handler, which only runs when the form is shown,
            // so PVBILLDATA can still be called between construction and Show.
            InitializeComponent();
        }

        /// <summary>
        /// Load reads only these fields, so this must be called before the form is shown. sdt must
        /// be text Convert.ToDateTime can parse. billtype and daybooktype are joined with a hyphen
        /// to name the .rpt file.
        /// </summary>
        public void PVBILLDATA(string sdt, string bno, string ssn, string sbfm, string fm, string df, string billtype, string daybooktype)
        {
            this.date = sdt; this.arreceiptno = bno; this.session = ssn; this.subfirm = sbfm; this.firm = fm; this.def = df; this.arreceiptformat = billtype; this.dbtype = daybooktype;
        }

        private void REPRINTRECEIPTPAYMENTFORM_Load(object sender, EventArgs e)
        {
            try
            {
                sno = "Developed by TELRONO - 555-0100";

                string HF = "select BILLHEADER,BILLFOOTER,IMAGEPATH,PRINTIMAGE from TELRONO_HEADERFOOTER where SUBFIRM=@SUBFIRM";
                da = new SqlDataAdapter(HF, con);
                da.SelectCommand.Parameters.AddWithValue("@SUBFIRM", subfirm);
                ds = new DataSet();
                da.Fill(ds, "TELRONO_HEADERFOOTER");
                // If the subfirm has several header/footer rows, only the first is used.
                if (ds.Tables["TELRONO_HEADERFOOTER"].Rows.Count > 0)
                {
                    bheader = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["BILLHEADER"].ToString();
                    bfooter = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["BILLFOOTER"].ToString();
                    imagepath = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["IMAGEPATH"].ToString();
                    // A NULL PRINTIMAGE prints no image.
                    printimage = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["PRINTIMAGE"] != DBNull.Value && Convert.ToBoolean(ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["PRINTIMAGE"]);
                    doctorname = "";
                }
                else
                {
                    // With no header/footer row, the report gets empty texts, a fixed logo path
                    // and no image.
                    bheader = ""; bfooter = ""; imagepath = @"C:\TMSSOFTWAREREPORTS\LOGO.jpg"; printimage = false; doctorname = "";
                }

                // Uses TH_Type in WHERE clause; will work for both RECEIPT and PAYMENT
                string RBILLH = @"select TELRONO_TRIPHISTORY.TH_No,TELRONO_TRIPHISTORY.TH_ARReceiptNo,TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_BillToId,TELRONO_TRIPHISTORY.TH_PType,TELRONO_TRIPHISTORY.TH_AMOUNT,
 TELRONO_TRIPHISTORY.TH_ROUNDOFF,TELRONO_TRIPHISTORY.TH_PREVBALAMOUNT,TELRONO_TRIPHISTORY.TH_BALAMOUNT,TELRONO_TRIPHISTORY.TH_DR,TELRONO_TRIPHISTORY.TH_CR,TELRONO_TRIPHISTORY.TH_REMARK,
 TELRONO_TRIPHISTORY.TH_THStatus,TELRONO_TRIPHISTORY.Session,TELRONO_TRIPHISTORY.Firm,TELRONO_PARTYMASTER.Address,TELRONO_PARTYMASTER.PartyName,TELRONO_PARTYMASTER.MobileNo,TELRONO_PARTYMASTER.Pincode,
 TELRONO_PARTYMASTER.State,TELRONO_HEADERFOOTER.PRINTIMAGE,TELRONO_HEADERFOOTER.LOGOIMAGE from TELRONO_TRIPHISTORY INNER JOIN TELRONO_PARTYMASTER ON TELRONO_TRIPHISTORY.TH_BillToId=TELRONO_PARTYMASTER.PartyId 
LEFT JOIN TELRONO_HEADERFOOTER ON TELRONO_TRIPHISTORY.SubFirm=TELRONO_HEADERFOOTER.SUBFIRM
WHERE TELRONO_TRIPHISTORY.TH_ARReceiptNo=@TH_ARReceiptNo AND TELRONO_TRIPHISTORY.TH_THStatus<>@TH_THStatus  
AND TELRONO_TRIPHISTORY.TH_Date=@TH_Date and TELRONO_TRIPHISTORY.TH_Type=@TH_Type AND TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.SubFirm=@SubFirm and TELRONO_TRIPHISTORY.Firm=@Firm";

                da = new SqlDataAdapter(RBILLH, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_ARReceiptNo", arreceiptno);
                // Rows with status D are left out. The inner join also drops a voucher whose party
                // row is missing, and the viewer then stays empty with no message.
                da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "D");
                // A date string that Convert.ToDateTime cannot parse throws FormatException here,
                // and the general catch shows it in a message box.
                da.SelectCommand.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(date));
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", subfirm);
                da.SelectCommand.Parameters.AddWithValue("@Firm", firm);
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", dbtype);
                dt = new DataTable();
                da.Fill(dt);
                // Nothing below runs for an empty result, so the report field stays null and
                // FormClosing has nothing to release.
                if (dt.Rows.Count > 0)
                {
                    // Matches SETTBILLMASTER rows whose SETTBILLNO equals the voucher number, with
                    // the same date, session, subfirm and firm, SETTFORM "DB SETTLEMENT" and a
                    // status other than CANCELLED.
                    string SETTBILL = "SELECT SETTBILLMODE,SETTBILLAMOUNT FROM TELRONO_SETTBILLMASTER WHERE SETTBILLNO=@SETTBILLNO AND SETTBILLSTATUS<>@SETTBILLSTATUS AND SETTBILLDATE=@SETTBILLDATE AND SETTFORM=@SETTFORM AND SESSION=@SETTBILLSESSION AND SUBFIRM=@SUBFIRM AND FIRM=@SETTBILLFIRM";
                    daSETTBILL = new SqlDataAdapter(SETTBILL, con);
                    daSETTBILL.SelectCommand.Parameters.AddWithValue("@SETTBILLNO", arreceiptno);
                    daSETTBILL.SelectCommand.Parameters.AddWithValue("@SETTBILLSTATUS", "CANCELLED");
                    daSETTBILL.SelectCommand.Parameters.AddWithValue("@SETTBILLDATE", Convert.ToDateTime(date));
                    daSETTBILL.SelectCommand.Parameters.AddWithValue("@SETTFORM", "DB SETTLEMENT");
                    daSETTBILL.SelectCommand.Parameters.AddWithValue("@SETTBILLSESSION", session);
                    daSETTBILL.SelectCommand.Parameters.AddWithValue("@SUBFIRM", subfirm);
                    daSETTBILL.SelectCommand.Parameters.AddWithValue("@SETTBILLFIRM", firm);
                    dsSETTBILL = new DataSet();
                    daSETTBILL.Fill(dsSETTBILL, "TELRONO_SETTBILLMASTER");
                    rd = new ReportDocument();
                    // With format GA5-AR1 and type PAYMENT this loads
                    // C:\TMSSOFTWAREREPORTS\GA5-AR1-PAYMENT.rpt; a missing file throws and the
                    // general catch shows the message.
                    rd.Load(@"C:\TMSSOFTWAREREPORTS\" + this.arreceiptformat + "-"+ this.dbtype+".rpt");
                    // The subreport at index 0 gets the SETTBILLMASTER rows and the main report
                    // gets the voucher rows, so every .rpt used here needs at least one subreport.
                    rd.Subreports[0].SetDataSource(dsSETTBILL.Tables["TELRONO_SETTBILLMASTER"]);
                    rd.SetDataSource(dt);
                    // These names must match the parameter fields defined in the loaded .rpt;
                    // Header receives the firm value.
                    rd.SetParameterValue("Header", firm);
                    rd.SetParameterValue("SUBFIRM", subfirm);
                    rd.SetParameterValue("BILLHEADER", bheader);
                    rd.SetParameterValue("BILLFOOTER", bfooter);
                    rd.SetParameterValue("IMAGEPATH", imagepath);
                    rd.SetParameterValue("PRINTIMAGE", printimage);
                    rd.SetParameterValue("DOCTORNAME", doctorname);
                    rd.SetParameterValue("SNO", sno);
                    crystalReportViewer1.ReportSource = rd;
                }
            }
            catch (SqlException sqlx)
            {
                // SqlException is caught before Exception, which would otherwise take it; both
                // paths only show the message, and the form stays open with no report.
                MessageBox.Show(sqlx.Message.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            finally
            {
                // Closing a connection that Fill has already closed has no effect, so this runs on
                // every path.
                con.Close();
            }
        }

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so Escape reaches the form even when the
        /// viewer has focus; the form closes only after OK.
        /// </summary>
        private void REPRINTRECEIPTPAYMENTFORM_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (MessageBox.Show("DO YOU WANT TO CLOSE ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Detaches the report from the viewer before closing and disposing it, then runs a full
        /// collection and waits for finalizers; an error here is shown but does not cancel the
        /// close.
        /// </summary>
        private void REPRINTRECEIPTPAYMENTFORM_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (rd != null)
                {
                    crystalReportViewer1.ReportSource = null;
                    rd.Close();
                    rd.Dispose();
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer1;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Builds a single viewer docked to fill the form, with its logo, close button and tool
        /// panel hidden, and wires the FormClosing, Load and KeyDown handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(REPRINTRECEIPTPAYMENTFORM));
            crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
            this.SuspendLayout();
            // 
            // crystalReportViewer1
            // 
            crystalReportViewer1.ActiveViewIndex = -1;
            crystalReportViewer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            crystalReportViewer1.Cursor = System.Windows.Forms.Cursors.Default;
            crystalReportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            crystalReportViewer1.Location = new System.Drawing.Point(0, 0);
            crystalReportViewer1.Name = "crystalReportViewer1";
            crystalReportViewer1.ShowCloseButton = false;
            crystalReportViewer1.ShowLogo = false;
            crystalReportViewer1.Size = new System.Drawing.Size(533, 380);
            crystalReportViewer1.TabIndex = 0;
            crystalReportViewer1.ToolPanelView = CrystalDecisions.Windows.Forms.ToolPanelViewType.None;
            // 
            // REPRINTRECEIPTPAYMENTFORM
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(533, 380);
            this.Controls.Add(crystalReportViewer1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))); 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "REPRINTRECEIPTPAYMENTFORM";
            this.Text = "REPRINT RECEIPT/PAYMENT REPORT";
            this.WindowState = FormWindowState.Maximized;
            this.FormClosing += new FormClosingEventHandler(REPRINTRECEIPTPAYMENTFORM_FormClosing);
            this.Load += new EventHandler(REPRINTRECEIPTPAYMENTFORM_Load);
            this.KeyDown += new KeyEventHandler(REPRINTRECEIPTPAYMENTFORM_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
