/*
 * Builds and shows a sale report of rows with TH_Type BILL over a date range. The caller passes
 * its filter controls and strings to DATA, which copies their text into fields. When the form is
 * shown, the Load handler builds a title and a filter summary. It then picks one of four query
 * texts, depending on whether the status is ALL and whether a subfirm is given, and appends one
 * AND clause for each filter that has a value. It binds the result to SALEREPORT.rpt in the
 * viewer, and closing the form detaches and disposes that report.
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
    public class SALEREPORTFORM : Form
    {
        private SqlConnection con;
        private SqlDataAdapter da;
        private DataTable dt;
        /// <summary>
        /// Stays null unless Load finds rows; FormClosing checks it before releasing anything.
        /// </summary>
        private ReportDocument rd = null;
        /// <summary>
        /// All of these stay null until DATA runs, except sno and header, which Load sets.
        /// </summary>
        private string billtoId, billtoName, entrytype, triptype, type, billtype, frmdate, todate, status, session, subfirm, firm, sno, header;
        private DataLAccess dlac = new DataLAccess();
        private string rpheader = "";
        public SALEREPORTFORM()
        {
            dlac.CreateConnection();
            // CreateConnection must run before SqlCon is read. Fill opens and closes the
            // connection as needed, so nothing here opens it.
            con = new SqlConnection(dlac.SqlCon.ConnectionString);
            InitializeComponent();
        }

        /// <summary>
        /// Copies the controls' text at call time, so later edits in the caller's controls do not
        /// reach the report; call it before showing the form. Every text is trimmed except the
        /// status, which must be exactly ALL or COMPLETED to take those paths. fdt and tdt must
        /// parse with Convert.ToDateTime.
        /// </summary>
        public void DATA(TextBox txtBILLTOID, TextBox txtBILLTONAME, ComboBox cmbENTRYTYPE, ComboBox cmbTRIPTYPE, ComboBox cmbTYPE, ComboBox cmbBILLTYPE, string fdt, string tdt, ComboBox st, string ssn, ComboBox sbfm, string fm)
        {
            this.billtoId = txtBILLTOID.Text.Trim();
            this.billtoName = txtBILLTONAME.Text.Trim();
            this.entrytype = cmbENTRYTYPE.Text.Trim();
            this.triptype = cmbTRIPTYPE.Text.Trim();
            this.type = cmbTYPE.Text.Trim();
            this.billtype = cmbBILLTYPE.Text.Trim();
            this.frmdate = fdt; this.todate = tdt; this.status = st.Text; this.session = ssn; this.subfirm = sbfm.Text.Trim(); this.firm = fm;
        }

        private void SALEREPORTFORM_Load(object sender, EventArgs e)
        {
            try
            {
                sno = "DEVLEOPED BY TELRONO - 555-0100";
                // Built from the status text before it is coded below, so the title reads
                // SALE(COMPLETED) FROM <from> TO <to>, with the dates as passed in.
                header = "SALE(" + status + ") FROM " + frmdate + " TO " + todate;
                // The filters in force, under the header.
                rpheader = "";
                // Only filters with a value appear. For example, bill-to id P1 named X with trip
                // type T gives "BILL TO : P1 X", a line break, then "TRIP TYPE : T ". Only the
                // bill-to part ends in a line break.
                rpheader += string.IsNullOrEmpty(billtoId) ? "" : "BILL TO : " + billtoId + " " + billtoName + "\n";
                rpheader += string.IsNullOrEmpty(entrytype) ? "" : "ENTRY TYPE : " + entrytype + " ";
                rpheader += string.IsNullOrEmpty(triptype) ? "" : "TRIP TYPE : " + triptype + " ";
                rpheader += string.IsNullOrEmpty(type) ? "" : "TYPE : " + type + " ";
                rpheader += string.IsNullOrEmpty(billtype) ? "" : "BILL TYPE : " + billtype;

                // If DATA was never called, status is null and this throws; the general catch
                // shows the message. The ALL path has no TH_THStatus condition, so rows of every
                // status are listed.
                if (status.Equals("ALL"))
                {
                    string sql;
                    // With no subfirm the SubFirm condition is left out, covering every subfirm of
                    // the firm. @SubFirm is still added below with an empty value, but this text
                    // does not reference it.
                    if (string.IsNullOrEmpty(subfirm))
                    {
                        sql = @"select TELRONO_TRIPHISTORY.TH_No,TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_BillToId,TELRONO_TRIPHISTORY.TH_BillToName,
                        TELRONO_TRIPHISTORY.TH_GROSSAMOUNT,TELRONO_TRIPHISTORY.TH_EXTRAAL,TELRONO_TRIPHISTORY.TH_EXTRALABEL3,TELRONO_TRIPHISTORY.TH_EXTRA,TELRONO_TRIPHISTORY.TH_ROUNDOFF,TELRONO_TRIPHISTORY.TH_GROSSAMOUNTDISC,TELRONO_TRIPHISTORY.TH_TDSPER,TELRONO_TRIPHISTORY.TH_TDSAMT,TELRONO_TRIPHISTORY.TH_TDSROUNDOFF,TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_EntryType,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_GenType,
                        TELRONO_TRIPHISTORY.TH_BillType,TELRONO_TRIPHISTORY.TH_Type,TELRONO_TRIPHISTORY.TH_THStatus from TELRONO_TRIPHISTORY where TELRONO_TRIPHISTORY.TH_Date between @FRMDATE and @TODATE and TELRONO_TRIPHISTORY.TH_Type=@TH_Type and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.Firm=@Firm ";
                    }
                    else
                    {
                        sql = @"select TELRONO_TRIPHISTORY.TH_No,TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_BillToId,TELRONO_TRIPHISTORY.TH_BillToName,
                        TELRONO_TRIPHISTORY.TH_GROSSAMOUNT,TELRONO_TRIPHISTORY.TH_EXTRAAL,TELRONO_TRIPHISTORY.TH_EXTRALABEL3,TELRONO_TRIPHISTORY.TH_EXTRA,TELRONO_TRIPHISTORY.TH_ROUNDOFF,TELRONO_TRIPHISTORY.TH_GROSSAMOUNTDISC,TELRONO_TRIPHISTORY.TH_TDSPER,TELRONO_TRIPHISTORY.TH_TDSAMT,TELRONO_TRIPHISTORY.TH_TDSROUNDOFF,TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_EntryType,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_GenType,
                        TELRONO_TRIPHISTORY.TH_BillType,TELRONO_TRIPHISTORY.TH_Type,TELRONO_TRIPHISTORY.TH_THStatus from TELRONO_TRIPHISTORY where TELRONO_TRIPHISTORY.TH_Date between @FRMDATE and @TODATE and TELRONO_TRIPHISTORY.TH_Type=@TH_Type and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.SubFirm=@SubFirm and TELRONO_TRIPHISTORY.Firm=@Firm ";
                    }

                    // Each clause is added only when its filter has a value, so an empty box means
                    // no restriction on that column rather than a match on empty text.
                    if (!string.IsNullOrEmpty(billtoId))
                    {
                        sql += " AND TH_BillToId=@TH_BillToId";
                    }
                    if (!string.IsNullOrEmpty(entrytype))
                    {
                        sql += " AND TH_EntryType=@TH_EntryType";
                    }
                    if (!string.IsNullOrEmpty(triptype))
                    {
                        sql += " AND TH_TripType=@TH_TripType";
                    }
                    if (!string.IsNullOrEmpty(type))
                    {
                        sql += " AND TH_GenType=@TH_GenType";
                    }
                    if (!string.IsNullOrEmpty(billtype))
                    {
                        sql += " AND TH_BillType=@TH_BillType";
                    }
                    da = new SqlDataAdapter(sql, con);
                    // All five filter parameters are added whatever clauses were appended; SQL
                    // Server accepts parameters that the command text does not reference.
                    da.SelectCommand.Parameters.AddWithValue("@TH_BillToId", billtoId);
                    da.SelectCommand.Parameters.AddWithValue("@TH_EntryType", entrytype);
                    da.SelectCommand.Parameters.AddWithValue("@TH_TripType", triptype);
                    da.SelectCommand.Parameters.AddWithValue("@TH_GenType", type);
                    da.SelectCommand.Parameters.AddWithValue("@TH_BillType", billtype);
                    // BETWEEN includes both ends of the range. An unparseable date string throws
                    // FormatException here, before the query runs.
                    da.SelectCommand.Parameters.AddWithValue("@FRMDATE", Convert.ToDateTime(frmdate));
                    da.SelectCommand.Parameters.AddWithValue("@TODATE", Convert.ToDateTime(todate));
                    // Every path reports only rows typed BILL.
                    da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@SubFirm", subfirm);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", firm);

                    dt = new DataTable();
                    da.Fill(dt);
                    // With no matching rows no report is loaded, and the viewer stays blank with
                    // no message.
                    if (dt.Rows.Count > 0)
                    {
                        rd = new ReportDocument();
                        // Both paths use this one file, so all four query texts must keep
                        // returning the columns SALEREPORT.rpt is designed on.
                        rd.Load(@"C:\TMSSOFTWAREREPORTS\SALEREPORT.rpt");
                        rd.SetDataSource(dt);
                        // These names must match the parameters defined in SALEREPORT.rpt; SUBFIRM
                        // receives an empty string when no subfirm was chosen.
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
                    // COMPLETED maps to C, and any text that is not exactly ALL or COMPLETED maps
                    // to D. The title was built earlier, so it keeps the uncoded text.
                    status = status.Equals("COMPLETED") ? "C" : "D";

                    string sql;
                    // Same subfirm choice as in the ALL path; these two texts add
                    // TH_THStatus=@TH_THStatus.
                    if (string.IsNullOrEmpty(subfirm))
                    {
                        sql = @"select TELRONO_TRIPHISTORY.TH_No,TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_BillToId,TELRONO_TRIPHISTORY.TH_BillToName,
                        TELRONO_TRIPHISTORY.TH_GROSSAMOUNT,TELRONO_TRIPHISTORY.TH_EXTRAAL,TELRONO_TRIPHISTORY.TH_EXTRALABEL3,TELRONO_TRIPHISTORY.TH_EXTRA,TELRONO_TRIPHISTORY.TH_ROUNDOFF,TELRONO_TRIPHISTORY.TH_GROSSAMOUNTDISC,TELRONO_TRIPHISTORY.TH_TDSPER,TELRONO_TRIPHISTORY.TH_TDSAMT,TELRONO_TRIPHISTORY.TH_TDSROUNDOFF,TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_EntryType,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_GenType,
                        TELRONO_TRIPHISTORY.TH_BillType,TELRONO_TRIPHISTORY.TH_Type,TELRONO_TRIPHISTORY.TH_THStatus from TELRONO_TRIPHISTORY where TELRONO_TRIPHISTORY.TH_Date between @FRMDATE and @TODATE and TELRONO_TRIPHISTORY.TH_Type=@TH_Type and TELRONO_TRIPHISTORY.TH_THStatus=@TH_THStatus and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.Firm=@Firm ";
                    }
                    else
                    {
                        sql = @"select TELRONO_TRIPHISTORY.TH_No,TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_BillToId,TELRONO_TRIPHISTORY.TH_BillToName,
                        TELRONO_TRIPHISTORY.TH_GROSSAMOUNT,TELRONO_TRIPHISTORY.TH_EXTRAAL,TELRONO_TRIPHISTORY.TH_EXTRALABEL3,TELRONO_TRIPHISTORY.TH_EXTRA,TELRONO_TRIPHISTORY.TH_ROUNDOFF,TELRONO_TRIPHISTORY.TH_GROSSAMOUNTDISC,TELRONO_TRIPHISTORY.TH_TDSPER,TELRONO_TRIPHISTORY.TH_TDSAMT,TELRONO_TRIPHISTORY.TH_TDSROUNDOFF,TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_EntryType,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_GenType,
                        TELRONO_TRIPHISTORY.TH_BillType,TELRONO_TRIPHISTORY.TH_Type,TELRONO_TRIPHISTORY.TH_THStatus from TELRONO_TRIPHISTORY where TELRONO_TRIPHISTORY.TH_Date between @FRMDATE and @TODATE and TELRONO_TRIPHISTORY.TH_Type=@TH_Type and TELRONO_TRIPHISTORY.TH_THStatus=@TH_THStatus and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.SubFirm=@SubFirm and TELRONO_TRIPHISTORY.Firm=@Firm ";
                    }

                    // These clauses and parameters mirror the ALL path, so a filter change must be
                    // made in both paths.
                    if (!string.IsNullOrEmpty(billtoId))
                    {
                        sql += " AND TH_BillToId=@TH_BillToId";
                    }
                    if (!string.IsNullOrEmpty(entrytype))
                    {
                        sql += " AND TH_EntryType=@TH_EntryType";
                    }
                    if (!string.IsNullOrEmpty(triptype))
                    {
                        sql += " AND TH_TripType=@TH_TripType";
                    }
                    if (!string.IsNullOrEmpty(type))
                    {
                        sql += " AND TH_GenType=@TH_GenType";
                    }
                    if (!string.IsNullOrEmpty(billtype))
                    {
                        sql += " AND TH_BillType=@TH_BillType";
                    }
                    da = new SqlDataAdapter(sql, con);
                    da.SelectCommand.Parameters.AddWithValue("@TH_BillToId", billtoId);
                    da.SelectCommand.Parameters.AddWithValue("@TH_EntryType", entrytype);
                    da.SelectCommand.Parameters.AddWithValue("@TH_TripType", triptype);
                    da.SelectCommand.Parameters.AddWithValue("@TH_GenType", type);
                    da.SelectCommand.Parameters.AddWithValue("@TH_BillType", billtype);
                    da.SelectCommand.Parameters.AddWithValue("@FRMDATE", Convert.ToDateTime(frmdate));
                    da.SelectCommand.Parameters.AddWithValue("@TODATE", Convert.ToDateTime(todate));
                    da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                    // Holds the C or D code set above.
                    da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", status);
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@SubFirm", subfirm);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", firm);

                    dt = new DataTable();
                    da.Fill(dt);
                    // As in the ALL path, an empty result leaves the viewer without a report.
                    if (dt.Rows.Count > 0)
                    {
                        rd = new ReportDocument();
                        rd.Load(@"C:\TMSSOFTWAREREPORTS\SALEREPORT.rpt");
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
            catch (SqlException sqlx)
            {
                // SqlException is caught before Exception; both catches only show the message, and
                // the form stays open.
                MessageBox.Show(sqlx.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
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
        private void SALEREPORTFORM_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (MessageBox.Show("DO YOU WANT TO CLOSE ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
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
        private void SALEREPORTFORM_FormClosing(object sender, FormClosingEventArgs e)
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SALEREPORTFORM));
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
            crystalReportViewer1.Size = new System.Drawing.Size(510, 420);
            crystalReportViewer1.TabIndex = 0;
            crystalReportViewer1.ToolPanelView = CrystalDecisions.Windows.Forms.ToolPanelViewType.None;
            // 
            // SALEREPORTFORM
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(510, 420);
            this.Controls.Add(crystalReportViewer1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))); 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "SALEREPORTFORM";
            this.Text = "SALE REPORT";
            this.WindowState = FormWindowState.Maximized;
            this.FormClosing += new FormClosingEventHandler(SALEREPORTFORM_FormClosing);
            this.Load += new EventHandler(SALEREPORTFORM_Load);
            this.KeyDown += new KeyEventHandler(SALEREPORTFORM_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
