/*
 * Shows one saved bill in a Crystal Reports viewer. The caller first passes the bill number, type,
 * report format, session, sub-firm and firm through TRIPCFTDATA, and must do so before the form
 * loads. On Load, three queries run in turn on the form's own connection: the header and footer
 * for the sub-firm, the contact and tax details of the firm row whose name matches the sub-firm,
 * and the bill's trip rows. If any trip rows are found, a .rpt file named from the format and bill
 * type is loaded, bound to them and given the gathered values as parameters. Pressing Escape
 * closes the form, and closing releases the report.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace TRANSPORTMANAGEMENTSOFTWARE.REPORT
{
    /// <summary>
    /// Previews a saved bill on screen with the report and parameters the bill screens print it with.
    /// </summary>
    public partial class BILLPRINTFORM : Form
    {
        /// <summary>
        /// SqlDataAdapter.Fill opens a closed connection and closes it again afterwards, so the
        /// queries in Load never open or close this one themselves.
        /// </summary>
        SqlConnection con;
        SqlDataAdapter da;
        DataSet ds;
        DataTable dt;
        /// <summary>
        /// Set only when the bill query returns rows, which is why the closing handler checks it
        /// for null.
        /// </summary>
        ReportDocument rd;
        DataLAccess dlac = new DataLAccess();

        /// <summary>
        /// TRIPCFTDATA fills these and Load reads them, so the setter has to run before the form is
        /// shown.
        /// </summary>
        string billno, billtype, billformat, session, subfirm, firm;
        /// <summary>
        /// Load fills these from the header/footer and firm queries and passes each one to the
        /// report as a parameter.
        /// </summary>
        string sno, bheader, bfooter, otherinfo, imagepath, phno, mobno, emailid, gstinno, msmeno, panno;
        bool printimage;

        public BILLPRINTFORM()
        {
            // The form keeps its own SqlConnection and takes only the connection string from
            // DataLAccess.
            dlac.CreateConnection();
            con = new SqlConnection(dlac.SqlCon.ConnectionString);
            InitializeComponent();
        }

        /// <summary>
        /// From the controls it reads only the bill number, party name and sub-firm text. For
        /// example, type "CASH-BILL", bill "12" and party "X" give the title "CASH-BILL BILL NO. 12
        /// - X".
        /// </summary>
        public void TRIPCFTDATA(TextBox bno, TextBox partycode, TextBox partyname, ComboBox entrytype, ComboBox triptype, ComboBox type, string billtype, string passbillformat, string ssn, ComboBox subfm, string fm)
        {
            billno = bno.Text.Trim();
            this.billtype = billtype;
            // Used as the prefix of the report file name that Load builds.
            billformat = passbillformat;
            session = ssn;
            subfirm = subfm.Text.Trim();
            firm = fm;
            this.Text = billtype + " BILL NO. " + billno + " - " + partyname.Text.Trim();
        }

        // Reads the header/footer, the firm details and the bill rows as the screens' print routines do.
        private void BILLPRINTFORM_Load(object sender, EventArgs e)
        {
            // An exception from any query or from loading the report shows a single message box,
            // and the viewer stays empty.
            try
            {
                sno = "Developed by TELRONO - +91-9000000001";
                string str = "select BILLHEADER,BILLFOOTER,OTHERINFO,IMAGEPATH,PRINTIMAGE from TELRONO_HEADERFOOTER where SUBFIRM=@SUBFIRM";
                da = new SqlDataAdapter(str, con);
                da.SelectCommand.Parameters.AddWithValue("@SUBFIRM", subfirm);
                ds = new DataSet();
                da.Fill(ds, "TELRONO_HEADERFOOTER");
                // These defaults stand when the sub-firm has no header/footer row: empty texts, a
                // fixed logo path and no image. When there is a row, only its first row is used.
                bheader = bfooter = otherinfo = "";
                imagepath = @"C:\TMSSOFTWAREREPORTS\LOGO.jpg";
                printimage = false;
                if (ds.Tables["TELRONO_HEADERFOOTER"].Rows.Count > 0)
                {
                    DataRow r = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0];
                    bheader = r["BILLHEADER"].ToString();
                    bfooter = r["BILLFOOTER"].ToString();
                    otherinfo = r["OTHERINFO"].ToString();
                    imagepath = r["IMAGEPATH"].ToString();
                    // A NULL PRINTIMAGE is DBNull here, and Convert.ToBoolean throws on it, which
                    // ends in the catch below.
                    printimage = Convert.ToBoolean(r["PRINTIMAGE"]);
                }
                // The firm details are matched on the sub-firm value, not on firm.
                str = "select Phone_No,Mobile_No,Email_Id,TIN_No,CST_No,MSME_No,PAN_No from TELRONO_FIRM where Organization_Name=@Organization_Name";
                da = new SqlDataAdapter(str, con);
                da.SelectCommand.Parameters.AddWithValue("@Organization_Name", subfirm);
                ds = new DataSet();
                da.Fill(ds, "TELRONO_ORGANIZATION");
                phno = mobno = emailid = gstinno = msmeno = panno = "";
                if (ds.Tables["TELRONO_ORGANIZATION"].Rows.Count > 0)
                {
                    DataRow r = ds.Tables["TELRONO_ORGANIZATION"].Rows[0];
                    phno = r["Phone_No"].ToString();
                    mobno = r["Mobile_No"].ToString();
                    emailid = r["Email_Id"].ToString();
                    // The TIN_No column supplies the value for the FGSTINNO parameter.
                    gstinno = r["TIN_No"].ToString();
                    msmeno = r["MSME_No"].ToString();
                    panno = r["PAN_No"].ToString();
                }
                // The columns of every bill screen's print query; each report reads the ones it knows.
                str = "SELECT TELRONO_TRIPHISTORY.TH_ID,TELRONO_TRIPHISTORY.TH_No,TELRONO_TRIPHISTORY.TH_ARReceiptNo,TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_BiltyDate,TELRONO_TRIPHISTORY.TH_BiltyNo," +
                      "TELRONO_TRIPHISTORY.TH_VehicleNo,TELRONO_TRIPHISTORY.TH_VehicleType,TELRONO_TRIPHISTORY.TH_FPartyId as MFPartyId,TELRONO_TRIPHISTORY.TH_FPartyName as MFPartyName," +
                      "TELRONO_TRIPHISTORY.TH_TPartyId as MTPartyId,TELRONO_TRIPHISTORY.TH_TPartyName as MTPartyName,TELRONO_TRIPHISTORY.TH_HSNSAC,TELRONO_TRIPHISTORY.TH_Month,TELRONO_TRIPHISTORY.TH_Year," +
                      "TELRONO_TRIPHISTORY.TH_FromMonth,TELRONO_TRIPHISTORY.TH_FromYear,TELRONO_TRIPHISTORY.TH_ToMonth,TELRONO_TRIPHISTORY.TH_ToYear,TELRONO_TRIPHISTORY.TH_FromWP,TELRONO_TRIPHISTORY.TH_ToWP," +
                      "TELRONO_TRIPHISTORY.TH_DropLocation,TELRONO_TRIPHISTORY.TH_CLocation,TELRONO_TRIPHISTORY.TH_FLocation,TELRONO_TRIPHISTORY.TH_TLocation,TELRONO_TRIPHISTORY.TH_TMaterial," +
                      "CAST(TELRONO_TRIPHISTORY.TH_BAGKG as Int) as TH_BAGKG,TELRONO_TRIPHISTORY.TH_CFT,TELRONO_TRIPHISTORY.TH_QUANTITY,TELRONO_TRIPHISTORY.TH_BAG,TELRONO_TRIPHISTORY.TH_Weight,TELRONO_TRIPHISTORY.TH_KMDIST," +
                      "TELRONO_TRIPHISTORY.TH_KattRate,TELRONO_TRIPHISTORY.TH_KattAmt,TELRONO_TRIPHISTORY.TH_LoadingRate,TELRONO_TRIPHISTORY.TH_LoadingAmount,TELRONO_TRIPHISTORY.TH_UnLoadingRate," +
                      "TELRONO_TRIPHISTORY.TH_UnLoadingAmount,TELRONO_TRIPHISTORY.TH_GROSSAMOUNT,TELRONO_TRIPHISTORY.TH_EXTRAAL,TELRONO_TRIPHISTORY.TH_EXTRALABEL3,TELRONO_TRIPHISTORY.TH_EXTRA," +
                      "TELRONO_TRIPHISTORY.TH_ROUNDOFF,TELRONO_TRIPHISTORY.TH_GROSSAMOUNTDISC,TELRONO_TRIPHISTORY.TH_TDSPER,TELRONO_TRIPHISTORY.TH_TDSAMT,TELRONO_TRIPHISTORY.TH_TDSROUNDOFF," +
                      "TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_EntryType,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_GenType,TELRONO_TRIPHISTORY.TH_BillType,TELRONO_TRIPHISTORY.TH_Type," +
                      "TELRONO_PARTYMASTER.PartyName,TELRONO_PARTYMASTER.Address,TELRONO_PARTYMASTER.Area,TELRONO_PARTYMASTER.City,TELRONO_PARTYMASTER.State,TELRONO_PARTYMASTER.StateCode," +
                      "TELRONO_PARTYMASTER.Pincode,TELRONO_PARTYMASTER.PanNo,TELRONO_PARTYMASTER.GSTIN,TELRONO_PARTYMASTER.CustomerType,TELRONO_HEADERFOOTER.PRINTIMAGE,TELRONO_HEADERFOOTER.LOGOIMAGE " +
                      "FROM TELRONO_TRIPHISTORY INNER JOIN TELRONO_PARTYMASTER ON TELRONO_TRIPHISTORY.TH_BillToId=TELRONO_PARTYMASTER.PartyId " +
                      "LEFT JOIN TELRONO_HEADERFOOTER ON TELRONO_TRIPHISTORY.SubFirm=TELRONO_HEADERFOOTER.SUBFIRM " +
                      "where TELRONO_TRIPHISTORY.TH_No=@TH_No and TELRONO_TRIPHISTORY.TH_BillType=@TH_BillType and TELRONO_TRIPHISTORY.TH_Type=@TH_Type " +
                      "and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.SubFirm=@SubFirm and TELRONO_TRIPHISTORY.Firm=@Firm order by LEFT(TELRONO_TRIPHISTORY.TH_BiltyNo,PATINDEX('%[0-9]%',TELRONO_TRIPHISTORY.TH_BiltyNo + '0')-1), " +
                      "CONVERT(INT,SUBSTRING(TELRONO_TRIPHISTORY.TH_BiltyNo, PATINDEX('%[0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo), PATINDEX('%[0-9][^0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo + 't') - PATINDEX('%[0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo) + 1))";
                // The INNER JOIN drops trip rows whose bill-to party is absent from the party
                // master, while the LEFT JOIN keeps rows that have no header row. Rows are sorted
                // by the letters before the first digit of the bilty number, then by the first run
                // of digits as an integer. For "AB12C", the text "AB" comes first, then SUBSTRING
                // from position 3 with length 4-3+1 gives 12. "AB9" therefore sorts before "AB12",
                // and a number with no digits sorts as 0.
                da = new SqlDataAdapter(str, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", billno);
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", billtype);
                // FCI MDM-CLAIM bills are stored as CLAIM rows; every other type is stored as BILL
                // rows.
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", billtype == "FCI MDM-CLAIM" ? "CLAIM" : "BILL");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", subfirm);
                da.SelectCommand.Parameters.AddWithValue("@Firm", firm);
                dt = new DataTable();
                da.Fill(dt);
                // When no rows are found, the viewer is left empty with no message, and rd stays
                // null.
                if (dt.Rows.Count > 0)
                {
                    rd = new ReportDocument();
                    // For example, format "A" with type "CASH-BILL" loads
                    // C:\TMSSOFTWAREREPORTS\ACASH-BILL.rpt. If the file is missing, the load
                    // throws into the catch.
                    rd.Load(@"C:\TMSSOFTWAREREPORTS\" + billformat + billtype + ".rpt");
                    rd.SetDataSource(dt);
                    // The report reads each value by name, so these names have to match the
                    // parameters defined in every .rpt this form can load.
                    rd.SetParameterValue("FIRM", firm);
                    rd.SetParameterValue("SUBFIRM", subfirm);
                    rd.SetParameterValue("BILLHEADER", bheader);
                    rd.SetParameterValue("BILLFOOTER", bfooter);
                    rd.SetParameterValue("OTHERINFO", otherinfo);
                    rd.SetParameterValue("IMAGEPATH", imagepath);
                    rd.SetParameterValue("PRINTIMAGE", printimage);
                    rd.SetParameterValue("PHONENO", phno);
                    rd.SetParameterValue("MOBILENO", mobno);
                    rd.SetParameterValue("EMAILID", emailid);
                    rd.SetParameterValue("FGSTINNO", gstinno);
                    rd.SetParameterValue("MSMENO", msmeno);
                    rd.SetParameterValue("PANNO", panno);
                    rd.SetParameterValue("SNO", sno);
                    crystalReportViewer1.ReportSource = rd;
                }
            }
            catch (Exception ex)
            {
                // Shown for any failure in Load; the form stays open.
                MessageBox.Show(ex.Message, "ERROR 5011", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// KeyPreview is on, so Escape reaches the form even while the viewer has focus.
        /// </summary>
        private void BILLPRINTFORM_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }

        private void BILLPRINTFORM_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (rd != null)
            {
                // The viewer is detached first so it does not keep pointing at the document that
                // is then closed and disposed.
                crystalReportViewer1.ReportSource = null;
                rd.Close();
                rd.Dispose();
            }
        }
    }
}
