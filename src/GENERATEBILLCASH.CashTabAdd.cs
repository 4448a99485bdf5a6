/*
 * Holds the shared state of the cash billing form and the steps that put trip lines into its
 * grids. The constructor derives one SqlConnection from DataLAccess, and every query here reuses
 * it along with the da and ds fields, each query replacing the adapter of the one before. Adding a
 * line on the cash bill tab checks the required boxes and asks CHALLANBILLED whether the challan
 * already stands on another bill in TELRONO_TRIPHISTORY. It then writes cells 2 to 19 of dgvCASH
 * and calls the TWO total routines. PassOneBillNo rebuilds a saved cash rent bill from
 * PCSNP_TRIPHISTORY into dgvCASHRENT and the ONE header fields.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLCASH : Form
    {
        DataLAccess dlac = new DataLAccess();
        /// <summary>
        /// Shared by every query in this class; SqlDataAdapter.Fill opens it when it is closed and
        /// closes it again, and PassOneBillNo also closes it in its finally block.
        /// </summary>
        SqlConnection con;
        SqlCommand cmd;
        /// <summary>
        /// Each query assigns a new adapter here, so da only ever belongs to the last query that
        /// ran.
        /// </summary>
        SqlDataAdapter da;
        SqlDataReader reader;
        DataSet ds, dsCMPINFO, dsBILLINFO;
        DataTable dt, dtTTYPE, dtBILLDETAIL;

        string passuid = "", pwd = "", gettype = "";
        /// <summary>
        /// session and organization narrow CHALLANBILLED, PassOneBillNo and the location searches
        /// to one session and firm; valuetype picks the Low, Both or High round-off rule, and any
        /// other value leaves totals unrounded.
        /// </summary>
        string session = "", organization = "", date = "", userlevel = "", buid = "", mname = "", billformat = "", taxtype = "", valuetype = "";
        /// <summary>
        /// obuid holds the TH_Uid of a reloaded cash rent bill; PassOneBillNo clears it first, so a
        /// bill without a header row keeps no uid from an earlier one.
        /// </summary>
        string seriesprefixone = "", seriesprefixtwo = "", obuid = "", helptext = "";
        string sno = "", bheader = "", bfooter = "", otherinfo = "", imagepath = "", phno = "", mobno = "", emailid = "", gstinno = "", cstno = "", msmeno = "", panno = "";
        string gbillno = "", gsubfirm = "";
        bool printimage;
        /// <summary>
        /// roundvalue is the threshold that the round-off methods compare with the hundredths of a
        /// total, a whole number from 0 to 99.
        /// </summary>
        double roundtax, roundvalue;
        /// <summary>
        /// A value of -1 means no grid row matched; btnTWOADD_Click resets rowindexTWO to -1 before
        /// each search, so an earlier match is never reused.
        /// </summary>
        int rowindexONE = -1, rowONE, rowindexTWO = -1;
        double gbagONE, gweightONE, grentONE, gloadingONE, gamountONE, gtotalONE, valuesONE, subtotalONE, getroundvalueONE, tamountONE, settamountONE;
        /// <summary>
        /// In the TWO set, gtotalTWO is the total that the round-off starts from and tamountTWO is
        /// the net after tax withheld; valuesTWO, subtotalTWO and getroundvalueTWO are scratch
        /// values that both round-off methods overwrite in turn.
        /// </summary>
        double gbagTWO, gweightTWO, grentTWO, gloadingTWO, gunloadingTWO, gamountTWO, gtotalTWO, valuesTWO, subtotalTWO, getroundvalueTWO, tamountTWO, settamountTWO;

        public GENERATEBILLCASH()
        {
            // CreateConnection runs before SqlCon is read, and con is a new connection built from
            // that connection string alone, so it is separate from dlac's own.
            dlac.CreateConnection();
            con = new SqlConnection(dlac.SqlCon.ConnectionString);
            // The connection is built before the designer code runs, so any event raised during
            // InitializeComponent already finds con set.
            InitializeComponent();
        }

        /// <summary>
        /// The user LOGIN signed in with, handed over before the screen is shown.
        /// </summary>
        public void DATA(string passuid, string pwd, string gettype)
        {
            this.passuid = passuid;
            this.pwd = pwd;
            this.gettype = gettype;
        }

        /// <summary>
        /// Moves the to-location highlight down one row and stops at the last row.
        /// </summary>
        private void moveToLocationLedgerDown()
        {
            try
            {
                if (dgvTwoToLocation.RowCount > 0 && dgvTwoToLocation.SelectedRows.Count > 0)
                {
                    int td = dgvTwoToLocation.Rows.Count;
                    int ind = dgvTwoToLocation.SelectedCells[0].OwningRow.Index;
                    // With 3 rows and row 2 highlighted, ind is 2 and td - 1 is 2, so the method
                    // returns without moving.
                    if (ind == td - 1)
                    {
                        return;
                    }
                    dgvTwoToLocation.ClearSelection();
                    // Only Selected moves and CurrentCell stays where it was, so Enter in
                    // dgvTwoToLocation_KeyDown still takes the CurrentCell row.
                    dgvTwoToLocation.Rows[ind + 1].Selected = true;
                }
            }
            catch (Exception sq)
            {
                // The result of ToString is discarded, so any failure leaves the highlight where
                // it was.
                sq.ToString();
            }
        }

        /// <summary>
        /// Adds the typed trip to the cash bill grid, or updates the line with the same challan no.
        /// and material. A loaded bill's grid is bound to its table, so its new lines go there.
        /// </summary>
        private void btnTWOADD_Click(object sender, EventArgs e)
        {
            try
            {
                // The checks run in order and stop at the first empty box, which gets the tooltip
                // and the focus; bag kg, weight, distance, fare and amounts are not required here.
                if (String.IsNullOrEmpty(txtTWOCHALLANNO.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("CHALLAN NO. SHOULDN'T EMPTY", txtTWOCHALLANNO);
                    txtTWOCHALLANNO.Focus();
                }
                else if (String.IsNullOrEmpty(txtTWOVEHICLENO.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("VEHICLE NO. SHOULDN'T EMPTY", txtTWOVEHICLENO);
                    txtTWOVEHICLENO.Focus();
                }
                else if (String.IsNullOrEmpty(txtTWOFROMLOCATION.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("LOADING POINT SHOULDN'T EMPTY", txtTWOFROMLOCATION);
                    txtTWOFROMLOCATION.Focus();
                }
                else if (String.IsNullOrEmpty(txtTWOTOLOCATION.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("UNLOADING POINT SHOULDN'T EMPTY", txtTWOTOLOCATION);
                    txtTWOTOLOCATION.Focus();
                }
                else if (String.IsNullOrEmpty(txtTWOMATERIAL.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("MATERIAL SHOULDN'T EMPTY", txtTWOMATERIAL);
                    txtTWOMATERIAL.Focus();
                }
                else if (String.IsNullOrEmpty(txtTWOBAGS.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("BAG SHOULDN'T EMPTY", txtTWOBAGS);
                    txtTWOBAGS.Focus();
                }
                else if (CHALLANBILLED(txtTWOCHALLANNO, txtTWOINVOICENO, cmbTWOENTRYTYPE, cmbTWOTRIPTYPE, cmbTWOTYPE))
                {
                }
                else
                {
                    rowindexTWO = -1;
                    // Challan no. in cell 3 and material in cell 8 form the key and are compared
                    // as exact text; the loop does not stop early, so if two rows match, the later
                    // one is updated. Challan 45 with a new material adds a line, while challan 45
                    // with the same material overwrites that line.
                    foreach (DataGridViewRow row in dgvCASH.Rows)
                    {
                        if (row.Cells[3].FormattedValue.ToString().Equals(txtTWOCHALLANNO.Text.Trim()) && row.Cells[8].FormattedValue.ToString().Equals(txtTWOMATERIAL.Text.Trim()))
                        {
                            rowindexTWO = row.Index;
                        }
                    }
                    if (rowindexTWO == -1)
                    {
                        // A grid bound to a DataTable does not accept Rows.Add, so the new line
                        // goes into the bound table instead; an unbound grid takes a plain row.
                        if (dgvCASH.DataSource is DataTable dtLINES)
                            dtLINES.Rows.Add(dtLINES.NewRow());
                        else
                            dgvCASH.Rows.Add();
                        // The new line is taken to be the grid's last row.
                        rowindexTWO = dgvCASH.Rows.Count - 1;
                    }
                    // Cells 2 to 19 in the order the save reads them; loading and unloading are 0 here.
                    string[] line = { Convert.ToDateTime(dateTwoBilty.Text).ToString("dd/MM/yyyy"), txtTWOCHALLANNO.Text.Trim(), txtTWOVEHICLENO.Text.Trim(), txtTWOVEHICLETYPE.Text.Trim(),
                        txtTWOFROMLOCATION.Text.Trim(), txtTWOTOLOCATION.Text.Trim(), txtTWOMATERIAL.Text.Trim(), txtTWOBAGKG.Text.Trim(), txtTWOBAGS.Text.Trim(), txtTWOWEIGHT.Text.Trim(),
                        txtTWODISTKM.Text.Trim(), txtTWOPMTFAIR.Text.Trim(), txtTWOPMTAMOUNT.Text.Trim(), "0", "0", "0", "0", txtTWOGAMOUNT.Text.Trim() };
                    for (int c = 2; c <= 19; c++)
                    {
                        // From cell 9 on, an empty box writes "0", so the numeric columns never
                        // hold empty text; an empty distance box gives cell 12 "0", while an empty
                        // vehicle type leaves cell 5 empty.
                        dgvCASH[c, rowindexTWO].Value = String.IsNullOrEmpty(line[c - 2]) && c >= 9 ? "0" : line[c - 2];
                    }
                    // All 18 cells are written before the follow-up calls below run, so they see
                    // the new or changed line.
                    dgvCASH.ClearSelection();
                    GETGSELECTTWO();
                    GETGTCOUNTTWO();
                    GETTOTALTWO();
                    GETDRESETTWO();
                }
            }
            catch (Exception ex)
            {
                // Any failure ends here with only its message shown, for example a bilty date that
                // Convert.ToDateTime cannot parse or a query error inside CHALLANBILLED.
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Whether the challan already stands on another live bill or claim of the same entry, trip
        /// and gen type in this session and firm; the message names that bill. The add commands
        /// refuse such a challan.
        /// </summary>
        private bool CHALLANBILLED(TextBox challan, TextBox invoice, ComboBox entrytype, ComboBox triptype, ComboBox type)
        {
            // TH_No<>@TH_No skips the bill being edited, so its own challans don't count: with
            // challan 45 on invoice 12, reopening invoice 12 returns false, while any other
            // invoice finds the match and names invoice 12. The query has no SubFirm filter, so a
            // match on any sub-firm of the firm counts, and the message names that sub-firm.
            string sqlcmdposi = "select TH_No,SubFirm from TELRONO_TRIPHISTORY where TH_BiltyNo=@TH_BiltyNo and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and (TH_Type=@TH_Type or TH_Type=@TH_Type1) and TH_THStatus=@TH_THStatus and Session=@Session and Firm=@Firm and TH_No<>@TH_No";
            da = new SqlDataAdapter(sqlcmdposi, con);
            da.SelectCommand.Parameters.AddWithValue("@TH_BiltyNo", challan.Text.Trim());
            da.SelectCommand.Parameters.AddWithValue("@TH_ENTRYTYPE", entrytype.Text.Trim());
            da.SelectCommand.Parameters.AddWithValue("@TH_TripType", triptype.Text.Trim());
            da.SelectCommand.Parameters.AddWithValue("@TH_GenType", type.Text.Trim());
            da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
            da.SelectCommand.Parameters.AddWithValue("@TH_Type1", "CLAIM");
            // Only rows with status C are matched, so a challan that stands only on rows with
            // another status is not reported.
            da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
            da.SelectCommand.Parameters.AddWithValue("@Session", session);
            da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
            // When the invoice box is empty, TH_No<>'' excludes only rows whose number is also
            // empty.
            da.SelectCommand.Parameters.AddWithValue("@TH_No", invoice.Text.Trim());
            ds = new DataSet();
            da.Fill(ds, "TELRONO_TRIPHISTORY");
            if (ds.Tables["TELRONO_TRIPHISTORY"].Rows.Count == 0) return false;
            // Only the first matching row is named, even when the challan stands on several bills.
            MessageBox.Show("CHALLAN NO. ALREADY EXIST IN AN INVOICE NO.  -- " + ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_No"] + " ON FIRM " + ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["SubFirm"]);
            challan.Focus();
            challan.SelectAll();
            return true;
        }

        /// <summary>
        /// Reloads a saved cash rent bill by its number into dgvCASHRENT and the header fields,
        /// as PassTwoBillNo does for the cash bill tab. SEARCHFORM hands the picked number here.
        /// </summary>
        public void PassOneBillNo(string p)
        {
            try
            {
                // The grid is unbound before Rows.Clear, because a bound grid's rows cannot be
                // cleared that way; together the two lines empty it whether it was bound or not.
                dgvCASHRENT.DataSource = null;
                dgvCASHRENT.Rows.Clear();
                // These three are cleared so that a bill with no header row does not show an
                // earlier bill's values in them.
                txtONEEXTRALABEL1.Text = "";
                txtONETDSPER.Text = "";
                obuid = "";
                txtONEINVOICENO.Text = p;
                // Lines are found by invoice number, the CASH RENT-BILL type, BILL, status C,
                // session, firm and the sub-firm in cmbONEFIRM, so cmbONEFIRM must already show
                // the bill's sub-firm or nothing loads.
                string selectinvoiceone = "select TH_ID,TH_BiltyDate,TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FLocation,TH_TLocation,TH_TMaterial,TH_BAGKG,TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount,TH_GROSSAMOUNT from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                da = new SqlDataAdapter(selectinvoiceone, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "CASH RENT-BILL");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                // A fresh table is made each time, so the grid never binds rows left from a
                // previous bill.
                dtBILLDETAIL = new DataTable();
                da.Fill(dtBILLDETAIL);
                // When no lines are found, the grid stays empty and unbound, and the header below
                // is still read.
                if (dtBILLDETAIL.Rows.Count > 0)
                {
                    // Columns 1 to 19 take the query fields by name; column 0 stays the remove button.
                    dgvCASHRENT.AutoGenerateColumns = false;
                    // Column c takes query field c - 1, so column 1 gets TH_ID, column 3 gets
                    // TH_BiltyNo and column 19 gets TH_GROSSAMOUNT; the grid needs at least 20
                    // columns, and the query's 19 fields must keep this order.
                    for (int c = 1; c <= 19; c++)
                    {
                        dgvCASHRENT.Columns[c].Name = dtBILLDETAIL.Columns[c - 1].ColumnName;
                        dgvCASHRENT.Columns[c].DataPropertyName = dtBILLDETAIL.Columns[c - 1].ColumnName;
                    }
                    dgvCASHRENT.DataSource = dtBILLDETAIL;
                }
                // distinct gives one row when all lines share these fields; if they differ,
                // several rows come back and only the first is used.
                string selectinvoiceinfoone = "select distinct TH_Prefix,TH_Date,TH_Month,TH_Year,TH_FPartyName,TH_TPartyName,TH_BillToId,TH_BillToName,TH_Uid,TH_EntryType,TH_TripType,TH_GenType,TH_TDSPER,TH_EXTRALABEL3,TH_EXTRAAL from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                da = new SqlDataAdapter(selectinvoiceinfoone, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "CASH RENT-BILL");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                dsBILLINFO = new DataSet();
                da.Fill(dsBILLINFO, "PCSNP_TRIPHISTORY");
                if (dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows.Count > 0)
                {
                    DataRow r = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0];
                    seriesprefixone = r["TH_Prefix"].ToString();
                    dateOneBill.Text = r["TH_Date"].ToString();
                    txtONEBILLTOID.Text = r["TH_BillToId"].ToString();
                    txtONEBILLTONAME.Text = r["TH_BillToName"].ToString();
                    cmbONEENTRYTYPE.Text = r["TH_EntryType"].ToString();
                    cmbONETRIPTYPE.Text = r["TH_TripType"].ToString();
                    cmbONETYPE.Text = r["TH_GenType"].ToString();
                    cmbONEMONTH.Text = r["TH_Month"].ToString();
                    cmbONEYEAR.Text = r["TH_Year"].ToString();
                    txtONEFROM.Text = r["TH_FPartyName"].ToString();
                    txtONETO.Text = r["TH_TPartyName"].ToString();
                    cmbONEOTHCHGAL.Text = r["TH_EXTRAAL"].ToString();
                    txtONEEXTRALABEL1.Text = r["TH_EXTRALABEL3"].ToString();
                    txtONETDSPER.Text = r["TH_TDSPER"].ToString();
                    obuid = r["TH_Uid"].ToString();
                }
                // Both calls run after the grid and header are loaded, and they also run when
                // nothing was found.
                GETTOTALONE();
                GETGTCOUNTONE();
                dateOneBill.Focus();
            }
            catch (SqlException sqle)
            {
                // A SqlException is shown as ERROR 146 and any other failure as ERROR 150, both
                // with the full detail from ToString.
                MessageBox.Show(sqle.ToString(), "ERROR 146", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception expe)
            {
                MessageBox.Show(expe.ToString(), "ERROR 150", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // Closing runs on every path, and Close on a connection that is already closed
                // does nothing.
                con.Close();
            }
        }
    }
}
