/*
 * Loads one saved rack bill back into the form by its number, with one method per bill type:
 * PCF-RACK, SAMITI-RACK and IFFCO-RACK. Each method clears its grid and a few fields, then runs
 * two queries against PCSNP_TRIPHISTORY filtered by bill number, bill type, Type = 'BILL',
 * session, sub-firm and firm. The first query fetches one row per trip and binds those rows to the
 * grid. The second fetches the bill-level columns with DISTINCT and copies its first row into the
 * header controls. Then the tab's total and count routines run. All three methods share the
 * connection, the adapter, dtBILLDETAIL, dsBILLINFO and obuid, so the last bill loaded on any tab
 * sets them.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using CrystalDecisions.CrystalReports.Engine;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLRACK : Form
    {
        /// <summary>
        /// Fills the first tab from bill number p. The firm combo cmbONEFIRM must already hold the
        /// right sub-firm, because its text is part of the filter. If no rows match, the grid stays
        /// empty and only the fields cleared below are blank; date, bill-to, month, year, party and
        /// type controls keep their earlier values.
        /// </summary>
        public void PassOneBillNo(string p)
        {
            try
            {

                // The grid is unbound before Rows.Clear because a DataGridView throws
                // InvalidOperationException when rows are cleared while a DataSource is set.
                dgvPCFRACK.DataSource = null;
                dgvPCFRACK.Rows.Clear();
                txtONEEXTRALABEL1.Text = "";
                txtONETDSPER.Text = "";
                // obuid is shared by all three loaders and is only refilled if the header query
                // finds a row, so it is reset here. Without the reset, a failed lookup would leave
                // the uid of the previous bill in place.
                obuid = "";

                // The number is put in the text box first because both queries read it back from
                // there (trimmed), not from p directly. With p = " 17 ", the filter therefore uses
                // "17".
                this.txtONEINVOICENO.Text = p;

                // The three casts turn the bag weight, bag count and kilometre distance to whole
                // numbers for display. SQL Server truncates on this cast, so 12.7 becomes 12. The
                // remaining columns keep their stored types.
                string bill = "select TH_ID,TH_BiltyDate,TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FLocation,TH_TLocation,TH_TMaterial,cast(TH_BAGKG as Int) as TH_BAGKG,cast(TH_BAG as Int) as TH_BAG,TH_Weight,cast(TH_KMDIST as Int) as TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount,TH_GROSSAMOUNT from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                // SqlDataAdapter.Fill opens a closed connection and returns it to its prior state
                // afterwards. The Close in the finally block covers the case where con was already
                // open when this method began.
                da = new SqlDataAdapter(bill, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                // The literal bill type keeps this tab from picking up a SAMITI-RACK or IFFCO-RACK
                // bill that has the same number, session and firm.
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "PCF-RACK");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                // A fresh table is made on every call and bound to the grid, so rows from the
                // previously shown bill are not merged into this one.
                dtBILLDETAIL = new DataTable();
                da.Fill(dtBILLDETAIL);

                // Binding happens only when trips exist. With zero rows the grid stays cleared and
                // unbound.
                if (dtBILLDETAIL.Rows.Count > 0)
                {
                    // With auto-generation off, the grid shows only its designer columns. Each
                    // column below is tied to a query field by DataPropertyName, so renaming a
                    // SELECT alias without changing the matching line leaves that column blank.
                    // Column 0 is not mapped here and keeps whatever the designer gave it.
                    dgvPCFRACK.AutoGenerateColumns = false;
                    // Name is set along with DataPropertyName so that other code can find a cell
                    // by the field name (for example Cells["TH_GROSSAMOUNT"]) rather than by its
                    // index.
                    this.dgvPCFRACK.Columns[1].Name = "TH_ID";
                    this.dgvPCFRACK.Columns[1].DataPropertyName = "TH_ID";
                    this.dgvPCFRACK.Columns[2].Name = "TH_BiltyDate";
                    this.dgvPCFRACK.Columns[2].DataPropertyName = "TH_BiltyDate";
                    this.dgvPCFRACK.Columns[3].Name = "TH_BiltyNo";
                    this.dgvPCFRACK.Columns[3].DataPropertyName = "TH_BiltyNo";
                    this.dgvPCFRACK.Columns[4].Name = "TH_VehicleNo";
                    this.dgvPCFRACK.Columns[4].DataPropertyName = "TH_VehicleNo";
                    this.dgvPCFRACK.Columns[5].Name = "TH_VehicleType";
                    this.dgvPCFRACK.Columns[5].DataPropertyName = "TH_VehicleType";
                    this.dgvPCFRACK.Columns[6].Name = "TH_FLocation";
                    this.dgvPCFRACK.Columns[6].DataPropertyName = "TH_FLocation";
                    this.dgvPCFRACK.Columns[7].Name = "TH_TLocation";
                    this.dgvPCFRACK.Columns[7].DataPropertyName = "TH_TLocation";
                    this.dgvPCFRACK.Columns[8].Name = "TH_TMaterial";
                    this.dgvPCFRACK.Columns[8].DataPropertyName = "TH_TMaterial";
                    this.dgvPCFRACK.Columns[9].Name = "TH_BAGKG";
                    this.dgvPCFRACK.Columns[9].DataPropertyName = "TH_BAGKG";
                    this.dgvPCFRACK.Columns[10].Name = "TH_BAG";
                    this.dgvPCFRACK.Columns[10].DataPropertyName = "TH_BAG";
                    this.dgvPCFRACK.Columns[11].Name = "TH_Weight";
                    this.dgvPCFRACK.Columns[11].DataPropertyName = "TH_Weight";
                    this.dgvPCFRACK.Columns[12].Name = "TH_KMDIST";
                    this.dgvPCFRACK.Columns[12].DataPropertyName = "TH_KMDIST";
                    this.dgvPCFRACK.Columns[13].Name = "TH_KattRate";
                    this.dgvPCFRACK.Columns[13].DataPropertyName = "TH_KattRate";
                    this.dgvPCFRACK.Columns[14].Name = "TH_KattAmt";
                    this.dgvPCFRACK.Columns[14].DataPropertyName = "TH_KattAmt";
                    this.dgvPCFRACK.Columns[15].Name = "TH_LoadingRate";
                    this.dgvPCFRACK.Columns[15].DataPropertyName = "TH_LoadingRate";
                    this.dgvPCFRACK.Columns[16].Name = "TH_LoadingAmount";
                    this.dgvPCFRACK.Columns[16].DataPropertyName = "TH_LoadingAmount";
                    this.dgvPCFRACK.Columns[17].Name = "TH_UnLoadingRate";
                    this.dgvPCFRACK.Columns[17].DataPropertyName = "TH_UnLoadingRate";
                    this.dgvPCFRACK.Columns[18].Name = "TH_UnLoadingAmount";
                    this.dgvPCFRACK.Columns[18].DataPropertyName = "TH_UnLoadingAmount";
                    this.dgvPCFRACK.Columns[19].Name = "TH_GROSSAMOUNT";
                    this.dgvPCFRACK.Columns[19].DataPropertyName = "TH_GROSSAMOUNT";
                    // The grid shows dtBILLDETAIL itself. Edits made in the grid change that
                    // table, which stays on the form after this method returns.
                    dgvPCFRACK.DataSource = dtBILLDETAIL;
                }

                // DISTINCT collapses the per-trip copies of these bill-level columns into one row
                // when they match across all trips. Only Rows[0] is read below, so any further
                // distinct rows are ignored. Some selected columns, such as the expense, haulting
                // and amount fields, are fetched but not copied to a control here.
                string quotation = "select distinct TH_Prefix,TH_Date,TH_Month,TH_Year,TH_FPartyName,TH_TPartyName,TH_BillToId,TH_BillToName,TH_Uid,TH_EntryType,TH_TripType,TH_GenType,TH_TDSPER,TH_TDSAMT,TH_EXTRALABEL1,TH_EXPENSESAL,TH_EXPENSES,TH_EXTRALABEL2,TH_HAULTINGAL,TH_HAULTING,TH_EXTRALABEL3,TH_EXTRAAL,TH_EXTRA,TH_AMOUNT,TH_TDSROUNDOFF from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                da = new SqlDataAdapter(quotation, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "PCF-RACK");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                dsBILLINFO = new DataSet();
                // The result table is named PCSNP_TRIPHISTORY inside dsBILLINFO, and the lookups
                // below use that name.
                da.Fill(dsBILLINFO, "PCSNP_TRIPHISTORY");

                // The header fields are filled only when the bill exists. A DBNull column turns
                // into an empty string through ToString(), so a missing value blanks its control
                // rather than throwing.
                if (dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows.Count > 0)
                {
                    // The stored prefix is kept in seriesprefixone, separate from the prefixes of
                    // the other two tabs.
                    seriesprefixone = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Prefix"].ToString();
                    // The date control gets the database value's ToString() text. If that text
                    // cannot be applied, the exception skips the remaining assignments and the
                    // totals, and the general error box is shown.
                    this.dateOneBill.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Date"].ToString();
                    txtONEBILLTOID.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_BillToId"].ToString();
                    txtONEBILLTONAME.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_BillToName"].ToString();
                    cmbONEENTRYTYPE.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_EntryType"].ToString();
                    cmbONETRIPTYPE.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_TripType"].ToString();
                    cmbONETYPE.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_GenType"].ToString();
                    cmbONEMONTH.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Month"].ToString();
                    cmbONEYEAR.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Year"].ToString();
                    txtONEFROM.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_FPartyName"].ToString();
                    txtONETO.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_TPartyName"].ToString();
                    // The other-charges combo is filled from TH_EXTRAAL. The visible label box
                    // txtONEEXTRALABEL1 is filled from TH_EXTRALABEL3, not TH_EXTRALABEL1.
                    cmbONEOTHCHGAL.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_EXTRAAL"].ToString();
                    txtONEEXTRALABEL1.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_EXTRALABEL3"].ToString();
                    // The TDS percentage is loaded as plain text with its stored formatting. It
                    // was cleared above, so a bill without a header row leaves it empty.
                    txtONETDSPER.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_TDSPER"].ToString();
                    // The bill's TH_Uid is kept in the shared obuid field after the method
                    // returns.
                    obuid = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Uid"].ToString();
                }

                // GETTOTALONE and GETGTCOUNTONE run only after the grid is bound and the header
                // fields are set. Anything they read from this tab therefore reflects the newly
                // loaded bill. They also run when no rows were found.
                GETTOTALONE();
                GETGTCOUNTONE();

                // Focus moves to the bill date only on success. An exception jumps past this line.
                dateOneBill.Focus();
            }
            catch (SqlException sq)
            {
                // A SqlException is shown with its full ToString() text, including the stack
                // trace. The method then returns without rethrowing, leaving the form partly
                // filled.
                MessageBox.Show(sq.ToString(), "ERROR 146", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // Any other exception raised by the grid mapping, control assignments or the
                // totals calls lands here.
                MessageBox.Show(ex.ToString(), "ERROR 150", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Close runs on success and on failure.
                con.Close();
            }
        }

        /// <summary>
        /// Same steps as the first-tab loader, but for SAMITI-RACK bills, using the dgvSAMITIRACK
        /// grid, the TWO controls, cmbTWOFIRM as the sub-firm filter and seriesprefixtwo for the
        /// prefix.
        /// </summary>
        public void PassTwoBillNo(string p)
        {
            try
            {

                dgvSAMITIRACK.DataSource = null;
                dgvSAMITIRACK.Rows.Clear();
                txtTWOEXTRALABEL1.Text = "";
                txtTWOTDSPER.Text = "";
                // Clearing obuid here also drops any uid that a first-tab load left behind,
                // because the field is shared.
                obuid = "";

                // As on the first tab, both queries read the trimmed text of txtTWOINVOICENO, not
                // p itself.
                this.txtTWOINVOICENO.Text = p;

                string bill = "select TH_ID,TH_BiltyDate,TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FLocation,TH_TLocation,TH_TMaterial,cast(TH_BAGKG as Int) as TH_BAGKG,cast(TH_BAG as Int) as TH_BAG,TH_Weight,cast(TH_KMDIST as Int) as TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount,TH_GROSSAMOUNT from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                da = new SqlDataAdapter(bill, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                // Only this bill-type literal and the controls differ from the first tab's query,
                // so the two tabs can show bills that share a number.
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "SAMITI-RACK");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                // The sub-firm comes from this tab's own combo, so it must be set before this
                // method is called.
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                dtBILLDETAIL = new DataTable();
                da.Fill(dtBILLDETAIL);

                // An empty result leaves dgvSAMITIRACK cleared and unbound.
                if (dtBILLDETAIL.Rows.Count > 0)
                {
                    // The same column-index mapping as the first grid. dgvSAMITIRACK must have at
                    // least 20 columns, or the Columns[19] access throws and the error box is
                    // shown.
                    dgvSAMITIRACK.AutoGenerateColumns = false;
                    this.dgvSAMITIRACK.Columns[1].Name = "TH_ID";
                    this.dgvSAMITIRACK.Columns[1].DataPropertyName = "TH_ID";
                    this.dgvSAMITIRACK.Columns[2].Name = "TH_BiltyDate";
                    this.dgvSAMITIRACK.Columns[2].DataPropertyName = "TH_BiltyDate";
                    this.dgvSAMITIRACK.Columns[3].Name = "TH_BiltyNo";
                    this.dgvSAMITIRACK.Columns[3].DataPropertyName = "TH_BiltyNo";
                    this.dgvSAMITIRACK.Columns[4].Name = "TH_VehicleNo";
                    this.dgvSAMITIRACK.Columns[4].DataPropertyName = "TH_VehicleNo";
                    this.dgvSAMITIRACK.Columns[5].Name = "TH_VehicleType";
                    this.dgvSAMITIRACK.Columns[5].DataPropertyName = "TH_VehicleType";
                    this.dgvSAMITIRACK.Columns[6].Name = "TH_FLocation";
                    this.dgvSAMITIRACK.Columns[6].DataPropertyName = "TH_FLocation";
                    this.dgvSAMITIRACK.Columns[7].Name = "TH_TLocation";
                    this.dgvSAMITIRACK.Columns[7].DataPropertyName = "TH_TLocation";
                    this.dgvSAMITIRACK.Columns[8].Name = "TH_TMaterial";
                    this.dgvSAMITIRACK.Columns[8].DataPropertyName = "TH_TMaterial";
                    this.dgvSAMITIRACK.Columns[9].Name = "TH_BAGKG";
                    this.dgvSAMITIRACK.Columns[9].DataPropertyName = "TH_BAGKG";
                    this.dgvSAMITIRACK.Columns[10].Name = "TH_BAG";
                    this.dgvSAMITIRACK.Columns[10].DataPropertyName = "TH_BAG";
                    this.dgvSAMITIRACK.Columns[11].Name = "TH_Weight";
                    this.dgvSAMITIRACK.Columns[11].DataPropertyName = "TH_Weight";
                    this.dgvSAMITIRACK.Columns[12].Name = "TH_KMDIST";
                    this.dgvSAMITIRACK.Columns[12].DataPropertyName = "TH_KMDIST";
                    this.dgvSAMITIRACK.Columns[13].Name = "TH_KattRate";
                    this.dgvSAMITIRACK.Columns[13].DataPropertyName = "TH_KattRate";
                    this.dgvSAMITIRACK.Columns[14].Name = "TH_KattAmt";
                    this.dgvSAMITIRACK.Columns[14].DataPropertyName = "TH_KattAmt";
                    this.dgvSAMITIRACK.Columns[15].Name = "TH_LoadingRate";
                    this.dgvSAMITIRACK.Columns[15].DataPropertyName = "TH_LoadingRate";
                    this.dgvSAMITIRACK.Columns[16].Name = "TH_LoadingAmount";
                    this.dgvSAMITIRACK.Columns[16].DataPropertyName = "TH_LoadingAmount";
                    this.dgvSAMITIRACK.Columns[17].Name = "TH_UnLoadingRate";
                    this.dgvSAMITIRACK.Columns[17].DataPropertyName = "TH_UnLoadingRate";
                    this.dgvSAMITIRACK.Columns[18].Name = "TH_UnLoadingAmount";
                    this.dgvSAMITIRACK.Columns[18].DataPropertyName = "TH_UnLoadingAmount";
                    this.dgvSAMITIRACK.Columns[19].Name = "TH_GROSSAMOUNT";
                    this.dgvSAMITIRACK.Columns[19].DataPropertyName = "TH_GROSSAMOUNT";
                    // dtBILLDETAIL is replaced on each call, so after this load it no longer holds
                    // the first tab's rows.
                    dgvSAMITIRACK.DataSource = dtBILLDETAIL;
                }

                // Same header columns as the first tab. Only Rows[0] of the distinct result is
                // used.
                string quotation = "select distinct TH_Prefix,TH_Date,TH_Month,TH_Year,TH_FPartyName,TH_TPartyName,TH_BillToId,TH_BillToName,TH_Uid,TH_EntryType,TH_TripType,TH_GenType,TH_TDSPER,TH_TDSAMT,TH_EXTRALABEL1,TH_EXPENSESAL,TH_EXPENSES,TH_EXTRALABEL2,TH_HAULTINGAL,TH_HAULTING,TH_EXTRALABEL3,TH_EXTRAAL,TH_EXTRA,TH_AMOUNT,TH_TDSROUNDOFF from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                da = new SqlDataAdapter(quotation, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "SAMITI-RACK");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                dsBILLINFO = new DataSet();
                da.Fill(dsBILLINFO, "PCSNP_TRIPHISTORY");

                // The bill-level controls are filled only when a header row exists. DBNull values
                // become empty strings.
                if (dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows.Count > 0)
                {
                    // The prefix goes to seriesprefixtwo, so loading this tab does not disturb the
                    // other tabs' prefixes.
                    seriesprefixtwo = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Prefix"].ToString();
                    this.dateTwoBill.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Date"].ToString();
                    txtTWOBILLTOID.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_BillToId"].ToString();
                    txtTWOBILLTONAME.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_BillToName"].ToString();
                    cmbTWOENTRYTYPE.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_EntryType"].ToString();
                    cmbTWOTRIPTYPE.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_TripType"].ToString();
                    cmbTWOTYPE.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_GenType"].ToString();
                    cmbTWOMONTH.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Month"].ToString();
                    cmbTWOYEAR.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Year"].ToString();
                    txtTWOFROM.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_FPartyName"].ToString();
                    txtTWOTO.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_TPartyName"].ToString();
                    cmbTWOOTHCHGAL.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_EXTRAAL"].ToString();
                    // As on the first tab, the label box takes TH_EXTRALABEL3 and the charge combo
                    // takes TH_EXTRAAL.
                    txtTWOEXTRALABEL1.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_EXTRALABEL3"].ToString();
                    txtTWOTDSPER.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_TDSPER"].ToString();
                    // obuid now holds this bill's uid and replaces whatever any earlier load set.
                    obuid = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Uid"].ToString();
                }

                // The totals for this tab run after binding, so they see this bill's rows and
                // fields.
                GETTOTALTWO();
                GETGTCOUNTTWO();

                dateTwoBill.Focus();
            }
            catch (SqlException sq)
            {
                // The error captions match those of the first-tab loader, so the caption alone
                // does not tell which tab failed.
                MessageBox.Show(sq.ToString(), "ERROR 146", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 150", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The connection is closed whatever the outcome.
                con.Close();
            }
        }

        /// <summary>
        /// Same steps as the other two loaders, but for IFFCO-RACK bills, using dgvIFFCORACK, the
        /// THREE controls, cmbTHREEFIRM and seriesprefixthree. The header query also reads
        /// TH_FromWP and TH_ToWP into two extra date controls.
        /// </summary>
        public void PassThreeBillNo(string p)
        {
            try
            {

                dgvIFFCORACK.DataSource = null;
                dgvIFFCORACK.Rows.Clear();
                txtTHREEEXTRALABEL1.Text = "";
                txtTHREETDSPER.Text = "";
                // Resets the shared uid, so a bill that is not found does not keep another tab's
                // value.
                obuid = "";

                this.txtTHREEINVOICENO.Text = p;

                // The trip query is identical to the other tabs. Only the bill-type parameter
                // below changes which rows come back.
                string bill = "select TH_ID,TH_BiltyDate,TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FLocation,TH_TLocation,TH_TMaterial,cast(TH_BAGKG as Int) as TH_BAGKG,cast(TH_BAG as Int) as TH_BAG,TH_Weight,cast(TH_KMDIST as Int) as TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount,TH_GROSSAMOUNT from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                da = new SqlDataAdapter(bill, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", txtTHREEINVOICENO.Text.Trim());
                // This literal limits the load to IFFCO-RACK rows.
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "IFFCO-RACK");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                // The sub-firm filter is read from this tab's combo at call time.
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                dtBILLDETAIL = new DataTable();
                da.Fill(dtBILLDETAIL);

                if (dtBILLDETAIL.Rows.Count > 0)
                {
                    // The same 1 to 19 column mapping. The grid needs at least 20 designer
                    // columns, and column 0 is left as designed.
                    dgvIFFCORACK.AutoGenerateColumns = false;
                    this.dgvIFFCORACK.Columns[1].Name = "TH_ID";
                    this.dgvIFFCORACK.Columns[1].DataPropertyName = "TH_ID";
                    this.dgvIFFCORACK.Columns[2].Name = "TH_BiltyDate";
                    this.dgvIFFCORACK.Columns[2].DataPropertyName = "TH_BiltyDate";
                    this.dgvIFFCORACK.Columns[3].Name = "TH_BiltyNo";
                    this.dgvIFFCORACK.Columns[3].DataPropertyName = "TH_BiltyNo";
                    this.dgvIFFCORACK.Columns[4].Name = "TH_VehicleNo";
                    this.dgvIFFCORACK.Columns[4].DataPropertyName = "TH_VehicleNo";
                    this.dgvIFFCORACK.Columns[5].Name = "TH_VehicleType";
                    this.dgvIFFCORACK.Columns[5].DataPropertyName = "TH_VehicleType";
                    this.dgvIFFCORACK.Columns[6].Name = "TH_FLocation";
                    this.dgvIFFCORACK.Columns[6].DataPropertyName = "TH_FLocation";
                    this.dgvIFFCORACK.Columns[7].Name = "TH_TLocation";
                    this.dgvIFFCORACK.Columns[7].DataPropertyName = "TH_TLocation";
                    this.dgvIFFCORACK.Columns[8].Name = "TH_TMaterial";
                    this.dgvIFFCORACK.Columns[8].DataPropertyName = "TH_TMaterial";
                    this.dgvIFFCORACK.Columns[9].Name = "TH_BAGKG";
                    this.dgvIFFCORACK.Columns[9].DataPropertyName = "TH_BAGKG";
                    this.dgvIFFCORACK.Columns[10].Name = "TH_BAG";
                    this.dgvIFFCORACK.Columns[10].DataPropertyName = "TH_BAG";
                    this.dgvIFFCORACK.Columns[11].Name = "TH_Weight";
                    this.dgvIFFCORACK.Columns[11].DataPropertyName = "TH_Weight";
                    this.dgvIFFCORACK.Columns[12].Name = "TH_KMDIST";
                    this.dgvIFFCORACK.Columns[12].DataPropertyName = "TH_KMDIST";
                    this.dgvIFFCORACK.Columns[13].Name = "TH_KattRate";
                    this.dgvIFFCORACK.Columns[13].DataPropertyName = "TH_KattRate";
                    this.dgvIFFCORACK.Columns[14].Name = "TH_KattAmt";
                    this.dgvIFFCORACK.Columns[14].DataPropertyName = "TH_KattAmt";
                    this.dgvIFFCORACK.Columns[15].Name = "TH_LoadingRate";
                    this.dgvIFFCORACK.Columns[15].DataPropertyName = "TH_LoadingRate";
                    this.dgvIFFCORACK.Columns[16].Name = "TH_LoadingAmount";
                    this.dgvIFFCORACK.Columns[16].DataPropertyName = "TH_LoadingAmount";
                    this.dgvIFFCORACK.Columns[17].Name = "TH_UnLoadingRate";
                    this.dgvIFFCORACK.Columns[17].DataPropertyName = "TH_UnLoadingRate";
                    this.dgvIFFCORACK.Columns[18].Name = "TH_UnLoadingAmount";
                    this.dgvIFFCORACK.Columns[18].DataPropertyName = "TH_UnLoadingAmount";
                    this.dgvIFFCORACK.Columns[19].Name = "TH_GROSSAMOUNT";
                    this.dgvIFFCORACK.Columns[19].DataPropertyName = "TH_GROSSAMOUNT";
                    // Binding is done last, after every column has its DataPropertyName, so each
                    // column picks up its field when the data arrives.
                    dgvIFFCORACK.DataSource = dtBILLDETAIL;
                }

                // This header query selects the two extra columns TH_FromWP and TH_ToWP. The other
                // two loaders do not select them. DISTINCT and Rows[0] work as on the other tabs.
                string quotation = "select distinct TH_Prefix,TH_Date,TH_Month,TH_Year,TH_FromWP,TH_ToWP,TH_FPartyName,TH_TPartyName,TH_BillToId,TH_BillToName,TH_Uid,TH_EntryType,TH_TripType,TH_GenType,TH_TDSPER,TH_TDSAMT,TH_EXTRALABEL1,TH_EXPENSESAL,TH_EXPENSES,TH_EXTRALABEL2,TH_HAULTINGAL,TH_HAULTING,TH_EXTRALABEL3,TH_EXTRAAL,TH_EXTRA,TH_AMOUNT,TH_TDSROUNDOFF from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                da = new SqlDataAdapter(quotation, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", txtTHREEINVOICENO.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "IFFCO-RACK");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                dsBILLINFO = new DataSet();
                da.Fill(dsBILLINFO, "PCSNP_TRIPHISTORY");

                // Header controls are filled only when the bill exists. Otherwise they keep their
                // previous contents.
                if (dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows.Count > 0)
                {
                    // Only this tab's prefix field is updated.
                    seriesprefixthree = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Prefix"].ToString();
                    this.dateThreeBill.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Date"].ToString();
                    txtTHREEBILLTOID.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_BillToId"].ToString();
                    txtTHREEBILLTONAME.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_BillToName"].ToString();
                    cmbTHREEENTRYTYPE.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_EntryType"].ToString();
                    cmbTHREETRIPTYPE.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_TripType"].ToString();
                    cmbTHREETYPE.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_GenType"].ToString();
                    cmbTHREEMONTH.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Month"].ToString();
                    cmbTHREEYEAR.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Year"].ToString();
                    // The two extra date controls receive the ToString() text of TH_FromWP and
                    // TH_ToWP. A value that the control cannot take throws, which skips the
                    // remaining lines and the totals, and shows the general error box.
                    dateTHREEFROMWP.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_FromWP"].ToString();
                    dateTHREETOWP.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_ToWP"].ToString();
                    txtTHREEFROM.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_FPartyName"].ToString();
                    txtTHREETO.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_TPartyName"].ToString();
                    cmbTHREEOTHCHGAL.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_EXTRAAL"].ToString();
                    // The label box again takes TH_EXTRALABEL3, and the charge combo takes
                    // TH_EXTRAAL.
                    txtTHREEEXTRALABEL1.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_EXTRALABEL3"].ToString();
                    txtTHREETDSPER.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_TDSPER"].ToString();
                    // obuid ends up holding this IFFCO bill's uid.
                    obuid = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Uid"].ToString();
                }

                // Totals and counts for this tab run after the grid and header are loaded,
                // including when nothing matched.
                GETTOTALTHREE();
                GETGTCOUNTTHREE();

                dateThreeBill.Focus();
            }
            catch (SqlException sq)
            {
                // This loader uses its own error captions, distinct from those of the first two.
                MessageBox.Show(sq.ToString(), "ERROR 383", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 387", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Close in finally leaves the connection closed after each load, whether or not it
                // was open before the call.
                con.Close();
            }
        }

    }
}
