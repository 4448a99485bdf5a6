/*
 * Saves rack-freight bills from the three rack tabs into one table, PCSNP_TRIPHISTORY, where trip
 * lines, delivery notes and receivable rows are told apart by TH_Type and TH_BillType. The save
 * handler runs only the block for the selected tab. It checks the invoice number, the bill-to
 * party and the grid in turn, then follows the new or the modify radio button. New mode writes one
 * BILL row per grid row, flags that row's delivery note, and adds one ARBILL row, with each
 * statement committing on its own. Modify mode works inside one transaction: it unflags the old
 * notes, deletes the old BILL rows, rewrites them, and updates or inserts the ARBILL row.
 * CHECKONEVALUES parses the PCF tab's inputs before any write.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using System.Drawing.Imaging;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Guna.UI2.WinForms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLRACK : Form
    {
        /// <summary>
        /// Handles the save click for whichever rack tab is showing. All three blocks share some
        /// form fields. con is the one SqlConnection; new mode opens and closes it around each
        /// statement, and modify mode holds it open across the whole transaction. cmd is replaced
        /// by a fresh SqlCommand for every statement, so parameters from one statement never carry
        /// into the next. session, organization and buid are bound unchanged into every row. Any
        /// exception ends the click in the catch blocks, and the form then still holds what the
        /// user typed.
        /// </summary>
        private void btnSAVE_Click(object sender, EventArgs e)
        {
            // A single try covers all three tabs. A failure at any step skips every later step of
            // that block, including the success message, the print prompt and the clearing of the
            // controls. After an error the user sees the form as it was before the click and can
            // correct it and click again.
            try
            {
                // The checks below form one if/else-if ladder, so the first failing check shows
                // its message and ends the click. For example, with an invoice number present but
                // both the bill-to box and the grid empty, only the bill-to tooltip appears. The
                // grid message shows on a later click, once a valid bill-to id is entered. Control
                // reaches the else block that writes data only when every check passes.
                if (gunaTCRACK.SelectedTab == tbpPCFRACK)
                {
                    // A new bill takes the current series number (prefix and number) before the
                    // checks, so the invoice checked is the invoice saved.
                    if (rbtnONENEW.Checked)
                    {
                        // Blanking the field first means the TH_Prefix written below is whatever
                        // the series lookup leaves in it. It is never a prefix carried over from
                        // an earlier save or from a bill that was loaded for modifying.
                        seriesprefixone = string.Empty;
                        GETCURRBILLSERIESBINDONE();
                    }
                    // The test uses the trimmed text, so a box holding only spaces counts as
                    // empty. Every value written later is trimmed too, so leading or trailing
                    // spaces never reach TH_No, TH_CTBNO or TH_ARReceiptNo. This keeps all three
                    // columns equal for the later lookups by invoice number.
                    if (string.IsNullOrEmpty(txtONEINVOICENO.Text.Trim()))
                    {
                        toolTip.ToolTipTitle = "EMPTY";
                        // toolTip.Show anchors the balloon to the control passed as its second
                        // argument, so the message appears next to the field at fault. The title
                        // has to be set before Show for the balloon to carry it. Focus then moves
                        // the cursor into that same box so the user can correct it at once.
                        toolTip.Show("INVOICE NO. SHOULDN'T EMPTY", txtONEINVOICENO);
                        txtONEINVOICENO.Focus();
                    }
                    else if (rbtnONENEW.Checked && INVOICEEXISTONE().Equals("Exist"))
                    {
                        // Because && stops once the new button is off, INVOICEEXISTONE runs only
                        // in new mode. In modify mode the invoice number must match a stored bill,
                        // since it is the key that finds the old rows. The result is compared with
                        // the exact text "Exist", so any other return value lets the save continue
                        // to the bill-to checks.
                        toolTip.ToolTipTitle = "EMPTY";
                        toolTip.Show("INVOICE NO. ALREADY EXIST", txtONEINVOICENO);
                        txtONEINVOICENO.Focus();

                    }
                    else if (string.IsNullOrEmpty(txtONEBILLTOID.Text.Trim()))
                    {
                        // An empty bill-to id is caught here, before BILLTOEXISTONE runs, so the
                        // existence lookup below is reached only when the box holds some text.
                        toolTip.ToolTipTitle = "EMPTY";
                        toolTip.Show("BILL TO SHOULDN'T EMPTY", txtONEBILLTOID);
                        txtONEBILLTOID.Focus();
                    }
                    else if (BILLTOEXISTONE().Equals("Does Not Exist"))
                    {
                        // BILLTOEXISTONE is consulted in both new and modify mode. Only the exact
                        // text "Does Not Exist" stops the save. Any other return value passes this
                        // check and lets the grid check run next.
                        toolTip.ToolTipTitle = "WRONG INPUT";
                        toolTip.Show("BILL TO DOESN'T EXIST", txtONEBILLTOID);
                        // The suggestion grid of bill-to parties is unbound and hidden, so no list
                        // of earlier matches stays on screen over the rejected entry.
                        dgvOneBillToList.DataSource = null;
                        dgvOneBillToList.Visible = false;
                        txtONEBILLTOID.Focus();
                        // The selection starts at position 0 and spans as many characters as the
                        // trimmed text has. For an id typed without leading spaces this highlights
                        // the whole entry, so the user can type the correct id straight over it.
                        txtONEBILLTOID.Select(0, txtONEBILLTOID.Text.Trim().ToString().Length);
                    }
                    else if (dgvPCFRACK.Rows.Count <= 0)
                    {
                        // An empty grid is refused because every write below is driven by the
                        // grid's rows. With no rows, new mode would store only a receivable row
                        // with no trip lines. Modify would unflag and delete the bill's lines and
                        // write nothing back in their place.
                        MessageBox.Show("MUST BE ONE CHALLAN IN AN INVOICE");
                    }
                    else
                    {
                        if (rbtnONENEW.Checked)
                        {
                            // This parsing pass runs inside the same try as the writes. Its
                            // FormatException therefore reaches the general catch, and the loop
                            // below never starts. No such pass is called for the SAMITI and IFFCO
                            // tabs.
                            CHECKONEVALUES();
                            // Each grid row writes one BILL trip line and then marks its delivery
                            // note. Every line repeats the bill-level totals, TDS and round-off
                            // taken from the text boxes.
                            for (int i = 0; i < dgvPCFRACK.Rows.Count; i++)
                            {
                                // Columns and placeholders pair by position. A column added to one
                                // list must go at the same place in the other and also be bound as
                                // a parameter below, because SQL Server rejects a statement with a
                                // placeholder that no parameter supplies. This handler holds six
                                // copies of this trip-line insert, two per tab, so a change here
                                // must be made in all of them.
                                string TRIP2SAVE = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_Date,TH_BillToId,TH_BillToName,TH_PType,TH_Month,TH_Year,TH_FromWP,TH_ToWP,TH_BiltyDate," +
                                "TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FPartyId,TH_FPartyName,TH_TPartyId,TH_TPartyName,TH_FLocation,TH_TLocation," +
                                "TH_TMaterial,TH_BAGKG,TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount," +
                                "TH_GROSSAMOUNT,TH_EXTRAAL,TH_EXTRALABEL3,TH_EXTRA,TH_ROUNDOFF,TH_GROSSAMOUNTDISC,TH_TDSPER,TH_TDSAMT,TH_TDSROUNDOFF,TH_AMOUNT," +
                                "TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_Uid,Session,SubFirm,Firm)" +
                                "values(@TH_Prefix,@TH_No,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_PType,@TH_Month,@TH_Year,@TH_FromWP,@TH_ToWP,@TH_BiltyDate," +
                                "@TH_BiltyNo,@TH_VehicleNo,@TH_VehicleType,@TH_FPartyId,@TH_FPartyName,@TH_TPartyId,@TH_TPartyName,@TH_FLocation,@TH_TLocation," +
                                "@TH_TMaterial,@TH_BAGKG,@TH_BAG,@TH_Weight,@TH_KMDIST,@TH_KattRate,@TH_KattAmt,@TH_LoadingRate,@TH_LoadingAmount,@TH_UnLoadingRate,@TH_UnLoadingAmount," +
                                "@TH_GROSSAMOUNT,@TH_EXTRAAL,@TH_EXTRALABEL3,@TH_EXTRA,@TH_ROUNDOFF,@TH_GROSSAMOUNTDISC,@TH_TDSPER,@TH_TDSAMT,@TH_TDSROUNDOFF,@TH_AMOUNT," +
                                "@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid,@Session,@SubFirm,@Firm)";
                                // The command is built without a transaction, so each insert
                                // commits by itself as soon as ExecuteNonQuery returns. A later
                                // failure cannot undo it.
                                cmd = new SqlCommand(TRIP2SAVE, con);
                                // TH_Prefix and TH_No together store the invoice. The prefix comes
                                // from the series lookup, and the number is the trimmed text of
                                // the invoice box.
                                cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixone);
                                cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                                // The bill date is parsed from the picker's text in the current
                                // culture on every row, so each trip line gets the same TH_Date.
                                // CHECKONEVALUES has already parsed the same text, so this
                                // conversion cannot fail here.
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateOneBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtONEBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtONEBILLTONAME.Text.Trim());
                                // TH_PType, TH_FPartyId and TH_TPartyId are written as empty
                                // strings rather than NULL. Rack bills therefore carry '' in these
                                // columns and store only the party names.
                                cmd.Parameters.AddWithValue("@TH_PType", "");
                                cmd.Parameters.AddWithValue("@TH_Month", cmbONEMONTH.Text.Trim());
                                // Month and year are stored as the displayed text of the combo
                                // boxes, trimmed, not as numbers. The handler does not check that
                                // they agree with the bill date.
                                cmd.Parameters.AddWithValue("@TH_Year", cmbONEYEAR.Text.Trim());
                                // The PCF and SAMITI bills store no week-period range. Only the
                                // IFFCO tab fills TH_FromWP and TH_ToWP from its date pickers.
                                cmd.Parameters.AddWithValue("@TH_FromWP", DBNull.Value);
                                cmd.Parameters.AddWithValue("@TH_ToWP", DBNull.Value);
                                // Cell 2 must hold text that Convert.ToDateTime can parse. An
                                // empty or unparsable cell throws in CHECKONEVALUES, and this
                                // aborts the save before any row is written.
                                cmd.Parameters.AddWithValue("@TH_BiltyDate", Convert.ToDateTime(dgvPCFRACK.Rows[i].Cells[2].FormattedValue.ToString()));
                                // The numeric grid cells (9–19) are passed as their formatted
                                // display strings, not as numbers. The column types in the table
                                // decide how these strings are converted.
                                cmd.Parameters.AddWithValue("@TH_BiltyNo", dgvPCFRACK.Rows[i].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_VehicleNo", dgvPCFRACK.Rows[i].Cells[4].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_VehicleType", dgvPCFRACK.Rows[i].Cells[5].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_FPartyId", "");
                                // The from and to party names come from the header boxes, not the
                                // grid. Every line of one bill repeats the same pair, while the
                                // locations in cells 6 and 7 can differ from row to row.
                                cmd.Parameters.AddWithValue("@TH_FPartyName", txtONEFROM.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_TPartyName", txtONETO.Text.Trim());
                                // This handler never reads grid cells 0 and 1. The stored per-row
                                // data starts at cell 2, the delivery-note date.
                                cmd.Parameters.AddWithValue("@TH_FLocation", dgvPCFRACK.Rows[i].Cells[6].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TLocation", dgvPCFRACK.Rows[i].Cells[7].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TMaterial", dgvPCFRACK.Rows[i].Cells[8].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_BAGKG", dgvPCFRACK.Rows[i].Cells[9].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_BAG", dgvPCFRACK.Rows[i].Cells[10].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_Weight", dgvPCFRACK.Rows[i].Cells[11].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KMDIST", dgvPCFRACK.Rows[i].Cells[12].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattRate", dgvPCFRACK.Rows[i].Cells[13].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattAmt", dgvPCFRACK.Rows[i].Cells[14].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_LoadingRate", dgvPCFRACK.Rows[i].Cells[15].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_LoadingAmount", dgvPCFRACK.Rows[i].Cells[16].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_UnLoadingRate", dgvPCFRACK.Rows[i].Cells[17].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_UnLoadingAmount", dgvPCFRACK.Rows[i].Cells[18].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNT", dgvPCFRACK.Rows[i].Cells[19].FormattedValue.ToString());
                                // TH_EXTRAAL takes the combo's text, trimmed, and is never parsed,
                                // unlike the charge amounts that follow it.
                                cmd.Parameters.AddWithValue("@TH_EXTRAAL", cmbONEOTHCHGAL.Text.Trim());
                                // An empty box is stored as 0. Text that does not parse as a
                                // decimal throws a FormatException, and the catch at the end of
                                // the method reports it. Each command opens, runs and closes on
                                // its own without any shared transaction, so trip lines and flags
                                // written before a later database error remain in the table.
                                cmd.Parameters.AddWithValue("@TH_EXTRALABEL3", Convert.ToInt32(txtONEEXTRALABEL1.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEEXTRALABEL1.Text.Trim()) : 0);
                                // Each ternary mixes decimal and int, so C# widens the 0 to
                                // decimal and the parameter always carries a decimal. For example,
                                // "250" becomes 250m, while an empty or all-space box becomes 0m.
                                // The Convert.ToInt32 around Length changes nothing, since Length
                                // is already an int.
                                cmd.Parameters.AddWithValue("@TH_EXTRA", Convert.ToInt32(txtONEOTHCHG.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEOTHCHG.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", Convert.ToInt32(txtONEGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEGROUNDOFF.Text.Trim()) : 0);
                                // Column names and box names do not match one for one.
                                // TH_GROSSAMOUNTDISC is filled from the GTOTAL box and TH_ROUNDOFF
                                // from GROUNDOFF, so follow these pairs when changing either side.
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", Convert.ToInt32(txtONEGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEGTOTAL.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSPER", Convert.ToInt32(txtONETDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETDSPER.Text.Trim()) : 0);
                                // Convert.ToDecimal reads the text in the current culture. For
                                // example, "1,250.50" becomes 1250.50 where the comma groups
                                // thousands, but it throws where the comma is the decimal
                                // separator. The same bill can therefore save on one machine and
                                // fail on another.
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", Convert.ToInt32(txtONETDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETDSAMT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", Convert.ToInt32(txtONETROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETROUNDOFF.Text.Trim()) : 0);
                                // The final amount from TAMOUNT goes into TH_AMOUNT on every trip
                                // line. The receivable row below stores the same text as both
                                // TH_AMOUNT and TH_DR.
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                                // This bill-type text must match, letter for letter, the value the
                                // modify path uses in its unflag subquery, its delete and its
                                // receivable lookup. Otherwise those statements will not find this
                                // tab's rows.
                                cmd.Parameters.AddWithValue("@TH_BillType", "PCF-RACK");
                                // TH_Type separates the kinds of row in this table: "BILL" for
                                // trip lines, "ARBILL" for the receivable row, and the
                                // generation-type text for delivery notes. That is why the note
                                // updates below match TH_Type against the type combo.
                                cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                                // Every row this handler writes gets the status "C". The handler
                                // itself never reads the status back.
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                // DateTime.Today drops the time of day. For example, 14:35 on
                                // the 5th becomes midnight on the 5th, in any culture.
                                cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Today);
                                // buid is stored as TH_Uid on every insert. Modify deletes and
                                // re-inserts the trip lines, so afterwards their TH_Uid and
                                // TH_AddDate show the modifying user and day, not those of the
                                // first save.
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                cmd.Parameters.AddWithValue("@Session", session);
                                // SubFirm on bill rows is the firm combo's current text, while
                                // Firm is the form-wide organization value. The modify path finds
                                // these rows again by the same pair, so the combo must show the
                                // same firm when the bill is later edited.
                                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                // con is opened just for this statement and closed right after it.
                                // If ExecuteNonQuery throws, the Close after it is skipped and the
                                // finally block closes the connection instead.
                                con.Open();
                                cmd.ExecuteNonQuery();
                                con.Close();
                                // This marks the delivery note as billed by this invoice. The note
                                // rows are matched on TH_ChallanNo equal to grid cell 3, the same
                                // cell stored as TH_BiltyNo above. TH_Type is matched against the
                                // generation-type combo, not against "BILL". SubFirm is matched
                                // against organization, not the sub-firm combo, so the note rows
                                // are looked up under the firm-level sub-firm.
                                string TRIP1UPDATION = "update PCSNP_TRIPHISTORY set TH_CTB=@TH_CTB,TH_CTBNO=@TH_CTBNO,TH_CTBDate=@TH_CTBDate where TH_ChallanNo=@TH_ChallanNo and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                                // If no delivery note matches, the update affects zero rows and
                                // raises no error. The trip line above stays stored, so a grid row
                                // whose number matches no note is billed while no note carries a
                                // flag for it.
                                cmd = new SqlCommand(TRIP1UPDATION, con);
                                // The flag is the text "Y". The modify path resets it to an empty
                                // string, not NULL, before setting it again.
                                cmd.Parameters.AddWithValue("@TH_CTB", "Y");
                                cmd.Parameters.AddWithValue("@TH_CTBNO", txtONEINVOICENO.Text.Trim());
                                // The billed date is the bill's own date from the picker, not
                                // today. Re-saving under modify with a changed picker date
                                // therefore moves the billed date of each note on the bill as
                                // well.
                                cmd.Parameters.AddWithValue("@TH_CTBDate", Convert.ToDateTime(dateOneBill.Text));
                                cmd.Parameters.AddWithValue("@TH_ChallanNo", dgvPCFRACK.Rows[i].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Type", cmbONETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", organization);
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                con.Open();
                                cmd.ExecuteNonQuery();
                                con.Close();
                            }
                            // There is one receivable row per bill, written after all trip lines.
                            // TH_ARReceiptNo repeats the invoice number, and it is the key the
                            // modify path uses to find this row again. TH_DR takes the final
                            // amount and TH_CR takes settamountONE. For example, a total of
                            // 10500.00 with a settled amount of 0 leaves 10500.00 open.
                            string ARRECEIPTONE = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_ARRECEIPTNO,TH_Date,TH_BillToId,TH_BillToName,TH_ROUNDOFF,TH_TDSPER,TH_TDSAMT,TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF," +
                            "TH_AMOUNT,TH_DR,TH_CR,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_UId,Session,SubFirm,Firm)values" +
                            "(@TH_Prefix,@TH_No,@TH_ARRECEIPTNO,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_ROUNDOFF,@TH_TDSPER,@TH_TDSAMT,@TH_GROSSAMOUNTDISC,@TH_TDSROUNDOFF," +
                            "@TH_AMOUNT,@TH_DR,@TH_CR,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_UId,@Session,@SubFirm,@Firm)";
                            // The receivable row fills only header and amount columns. Trip
                            // columns such as TH_BiltyNo, the locations and the week-period dates
                            // are not listed, so they get the column default, or NULL where none
                            // is defined.
                            cmd = new SqlCommand(ARRECEIPTONE, con);
                            cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixone);
                            cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                            // SqlClient matches parameter names without regard to case, so
                            // @TH_ARReceiptNo binds to @TH_ARRECEIPTNO in the SQL text. The same
                            // applies to @TH_Uid and @TH_UId.
                            cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtONEINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateOneBill.Text));
                            cmd.Parameters.AddWithValue("@TH_BillToId", txtONEBILLTOID.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillToName", txtONEBILLTONAME.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_ROUNDOFF", Convert.ToInt32(txtONEGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEGROUNDOFF.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TH_TDSPER", Convert.ToInt32(txtONETDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETDSPER.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TH_TDSAMT", Convert.ToInt32(txtONETDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETDSAMT.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", Convert.ToInt32(txtONEGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEGTOTAL.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", Convert.ToInt32(txtONETROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETROUNDOFF.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TH_AMOUNT", Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0);
                            // TH_DR repeats the text bound to TH_AMOUNT, so on a newly saved bill
                            // the debit equals the final amount. An empty TAMOUNT box gives 0 for
                            // both.
                            cmd.Parameters.AddWithValue("@TH_DR", Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0);
                            // settamountONE is bound as it stands when the save runs. This handler
                            // never assigns it, so its value is whatever the form last set.
                            cmd.Parameters.AddWithValue("@TH_CR", settamountONE);
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "PCF-RACK");
                            // ARBILL marks the single receivable entry. The delete in the modify
                            // path removes only BILL rows, so this row survives an edit and is
                            // later updated in place.
                            cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                            cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                            cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Today);
                            cmd.Parameters.AddWithValue("@TH_Uid", buid);
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();

                            // The success message and print prompt appear only after every command
                            // has run. An exception anywhere above skips them and leaves the form
                            // filled in.
                            MessageBox.Show("BILL SAVED SUCCESSFULLY");
                            // The print question comes only after every write has finished, so
                            // answering No still leaves the bill saved. Only Yes calls the print
                            // routine.
                            DialogResult breswspsone;
                            breswspsone = MessageBox.Show("DO YOU WANT TO PRINT ? PRESS YES", "PRINT INFO", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            // If the print routine throws, the catch blocks report it after the
                            // data is already stored. The clearing below is then skipped, so the
                            // saved bill stays on screen.
                            if (breswspsone == DialogResult.Yes)
                            {
                                // Printing happens before the form is cleared, because the print
                                // routine may read the current invoice fields.
                                GETONEPRINT();
                            }

                            // Both suggestion grids are unbound and hidden, so the next bill
                            // starts with no lookup results open.
                            dgvOneBillToList.DataSource = null;
                            dgvOneBillToList.Visible = false;

                            dgvOneMaterialList.DataSource = null;
                            dgvOneMaterialList.Visible = false;

                            // In new mode only the rows are cleared. The modify path also sets
                            // DataSource to null first, for a grid that was bound when an existing
                            // bill was loaded.
                            dgvPCFRACK.Rows.Clear();

                            // The clearing covers the bill-to, party, charge, TDS, final-amount
                            // and summary-total boxes. The month, year, entry-type, trip-type,
                            // type, other-charge and firm combos and the bill date are not
                            // touched, so the next bill starts with the same period and types.
                            txtONEBILLTOID.Text = "";
                            txtONEBILLTONAME.Text = "";
                            txtONEFROM.Text = "";
                            txtONETO.Text = "";
                            txtONEEXTRALABEL1.Text = "";
                            txtONEOTHCHG.Text = "";
                            txtONEGROUNDOFF.Text = "";
                            txtONEGTOTAL.Text = "";
                            txtONETDSPER.Text = "";
                            txtONETDSAMT.Text = "";
                            txtONETROUNDOFF.Text = "";
                            txtONETAMOUNT.Text = "";
                            txtONETOTCHALLAN.Text = "";
                            txtONETOTBAG.Text = "";
                            txtONETOTWEIGHT.Text = "";
                            txtONETOTRENT.Text = "";
                            txtONETOTAMOUNT.Text = "";
                            // The stored rounding value is reset with the boxes, so the next bill
                            // starts from zero.
                            getroundvalueONE = 0.0d;

                            txtONEINVOICENO.Text = "";
                            // The invoice box is emptied and then rebound to the next series
                            // number, so a new bill gets a fresh number. Modify leaves the box
                            // empty and does not rebind.
                            GETBILLSERIESBINDONE();
                            // Focus moves to the firm combo. Like the other combos, it still shows
                            // the value used for the bill just saved.
                            cmbONEFIRM.Focus();
                        }
                        // This is a separate if rather than an else. Only one radio button is
                        // checked, so only one path runs per click.
                        if (rbtnONEMODIFY.Checked)
                        {
                            // CHECKONEVALUES runs before the connection is opened and the
                            // transaction begins. Bad input therefore throws while nothing is
                            // pending, and the stored bill stays untouched.
                            CHECKONEVALUES();
                            // Modify runs in three steps, and their order matters. This step runs
                            // first because its subquery reads the delivery-note numbers
                            // (TH_BiltyNo) from the bill's existing BILL rows. Those rows are
                            // deleted in the next step, so running this step later would match
                            // nothing. It clears the billed flag, bill number and bill date on
                            // every note that was on the old bill. Notes that stay on the bill are
                            // marked again inside the loop below. All of modify runs in one
                            // transaction, so a failure partway leaves the bill as it was.
                            string PCFRACKCHALLANMODIFYONE = "UPDATE PCSNP_TRIPHISTORY SET TH_CTB=@TH_CTB,TH_CTBNo=@TH_CTBNo,TH_CTBDate=@TH_CTBDate WHERE TH_ChallanNo IN (SELECT TH_BiltyNo FROM PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm) and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_Type=@TH_ChallanType and Session=@Session and SubFirm=@ChallanSubFirm and Firm=@Firm";
                            // Every command below passes tran. SqlClient refuses to run a command
                            // on a connection with a pending local transaction unless the command
                            // is enlisted in it, so any statement added here must also be given
                            // tran.
                            con.Open();
                            SqlTransaction tran = con.BeginTransaction();
                            cmd = new SqlCommand(PCFRACKCHALLANMODIFYONE, con, tran);
                            cmd.Parameters.AddWithValue("@TH_CTB", "");
                            // The parameter is added as @TH_CTBNO while the SQL text says
                            // @TH_CTBNo. SqlClient matches the two without regard to case.
                            cmd.Parameters.AddWithValue("@TH_CTBNO", "");
                            cmd.Parameters.AddWithValue("@TH_CTBDate", System.DBNull.Value);
                            // TH_No from the box is the only link to the old rows, and modify mode
                            // never checks that it exists. If no BILL rows carry this number, the
                            // unflag and the delete change nothing. The remaining steps then write
                            // the lines as for a new bill, and the receivable step inserts or
                            // updates as usual.
                            cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                            // Entry type, trip type and type are read from the combos as they
                            // stand now. The old rows are found only if these match the values the
                            // rows were saved with. If a combo differs, the old rows stay in place
                            // while the new ones are written beside them.
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "PCF-RACK");
                            cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            // Delivery-note rows carry the generation type in TH_Type. That is why
                            // the outer filter uses a separate parameter from the inner "BILL".
                            cmd.Parameters.AddWithValue("@TH_ChallanType", cmbONETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                            // Bill rows are found with the sub-firm combo, while delivery-note
                            // rows are found with organization. This mirrors the two different
                            // SubFirm values used when the bill was first saved.
                            cmd.Parameters.AddWithValue("@ChallanSubFirm", organization);
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            // The subquery is evaluated within this one UPDATE, before any row is
                            // deleted, so it still sees every old BILL line of the invoice.
                            cmd.ExecuteNonQuery();
                            // This deletes the bill's old trip lines, which are matched on invoice
                            // number, entry, trip and generation type, bill type "PCF-RACK",
                            // session, sub-firm and firm. The loop below then writes the lines
                            // again from the grid as it stands now. A note removed from the grid
                            // therefore ends up unbilled, and a note added is billed.
                            string TRIP2DELETION = "delete from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            // The receivable row is not removed here because its TH_Type is
                            // ARBILL, not BILL. It is updated or inserted after the loop.
                            cmd = new SqlCommand(TRIP2DELETION, con, tran);
                            cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "PCF-RACK");
                            cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            cmd.ExecuteNonQuery();
                            // Inside the transaction, each grid row inserts its trip line and then
                            // flags its note again. A note that stays on the bill is cleared above
                            // and set again here with the same invoice number and the current bill
                            // date. Its only net change is the refreshed bill date.
                            for (int i = 0; i < dgvPCFRACK.Rows.Count; i++)
                            {
                                string TRIP4SAVE = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_Date,TH_BillToId,TH_BillToName,TH_PType,TH_Month,TH_Year,TH_FromWP,TH_ToWP,TH_BiltyDate," +
                                "TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FPartyId,TH_FPartyName,TH_TPartyId,TH_TPartyName,TH_FLocation,TH_TLocation," +
                                "TH_TMaterial,TH_BAGKG,TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount," +
                                "TH_GROSSAMOUNT,TH_EXTRAAL,TH_EXTRALABEL3,TH_EXTRA,TH_ROUNDOFF,TH_GROSSAMOUNTDISC,TH_TDSPER,TH_TDSAMT,TH_TDSROUNDOFF,TH_AMOUNT," +
                                "TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_Uid,Session,SubFirm,Firm)" +
                                "values(@TH_Prefix,@TH_No,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_PType,@TH_Month,@TH_Year,@TH_FromWP,@TH_ToWP,@TH_BiltyDate," +
                                "@TH_BiltyNo,@TH_VehicleNo,@TH_VehicleType,@TH_FPartyId,@TH_FPartyName,@TH_TPartyId,@TH_TPartyName,@TH_FLocation,@TH_TLocation," +
                                "@TH_TMaterial,@TH_BAGKG,@TH_BAG,@TH_Weight,@TH_KMDIST,@TH_KattRate,@TH_KattAmt,@TH_LoadingRate,@TH_LoadingAmount,@TH_UnLoadingRate,@TH_UnLoadingAmount," +
                                "@TH_GROSSAMOUNT,@TH_EXTRAAL,@TH_EXTRALABEL3,@TH_EXTRA,@TH_ROUNDOFF,@TH_GROSSAMOUNTDISC,@TH_TDSPER,@TH_TDSAMT,@TH_TDSROUNDOFF,@TH_AMOUNT," +
                                "@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid,@Session,@SubFirm,@Firm)";
                                cmd = new SqlCommand(TRIP4SAVE, con, tran);
                                // Within this handler seriesprefixone is assigned only in new
                                // mode, so on modify the prefix written is whatever the field held
                                // when the click began.
                                cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixone);
                                cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateOneBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtONEBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtONEBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_PType", "");
                                cmd.Parameters.AddWithValue("@TH_Month", cmbONEMONTH.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Year", cmbONEYEAR.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_FromWP", DBNull.Value);
                                cmd.Parameters.AddWithValue("@TH_ToWP", DBNull.Value);
                                // This is the same cell-2 parse as in new mode. CHECKONEVALUES has
                                // already parsed every row, so it cannot throw here.
                                cmd.Parameters.AddWithValue("@TH_BiltyDate", Convert.ToDateTime(dgvPCFRACK.Rows[i].Cells[2].FormattedValue.ToString()));
                                cmd.Parameters.AddWithValue("@TH_BiltyNo", dgvPCFRACK.Rows[i].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_VehicleNo", dgvPCFRACK.Rows[i].Cells[4].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_VehicleType", dgvPCFRACK.Rows[i].Cells[5].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_FPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_FPartyName", txtONEFROM.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_TPartyName", txtONETO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_FLocation", dgvPCFRACK.Rows[i].Cells[6].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TLocation", dgvPCFRACK.Rows[i].Cells[7].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TMaterial", dgvPCFRACK.Rows[i].Cells[8].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_BAGKG", dgvPCFRACK.Rows[i].Cells[9].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_BAG", dgvPCFRACK.Rows[i].Cells[10].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_Weight", dgvPCFRACK.Rows[i].Cells[11].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KMDIST", dgvPCFRACK.Rows[i].Cells[12].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattRate", dgvPCFRACK.Rows[i].Cells[13].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattAmt", dgvPCFRACK.Rows[i].Cells[14].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_LoadingRate", dgvPCFRACK.Rows[i].Cells[15].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_LoadingAmount", dgvPCFRACK.Rows[i].Cells[16].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_UnLoadingRate", dgvPCFRACK.Rows[i].Cells[17].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_UnLoadingAmount", dgvPCFRACK.Rows[i].Cells[18].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNT", dgvPCFRACK.Rows[i].Cells[19].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_EXTRAAL", cmbONEOTHCHGAL.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_EXTRALABEL3", Convert.ToInt32(txtONEEXTRALABEL1.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEEXTRALABEL1.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_EXTRA", Convert.ToInt32(txtONEOTHCHG.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEOTHCHG.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", Convert.ToInt32(txtONEGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEGROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", Convert.ToInt32(txtONEGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEGTOTAL.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSPER", Convert.ToInt32(txtONETDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETDSPER.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", Convert.ToInt32(txtONETDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETDSAMT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", Convert.ToInt32(txtONETROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "PCF-RACK");
                                cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                // The re-inserted lines take today as TH_AddDate because the old
                                // lines were deleted, so the first save day of the lines is lost.
                                // The receivable row is updated rather than replaced and keeps its
                                // own first date.
                                cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Today);
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                // This runs on the open transaction. Nothing becomes permanent
                                // until tran.Commit, after the receivable step.
                                cmd.ExecuteNonQuery();
                                string TRIP2UPDATION = "update PCSNP_TRIPHISTORY set TH_CTB=@TH_CTB,TH_CTBNO=@TH_CTBNO,TH_CTBDate=@TH_CTBDate where TH_ChallanNo=@TH_ChallanNo and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                                // This second update per row matches the note on grid cell 3 with
                                // organization as the sub-firm, in the same way as the new-mode
                                // flag update.
                                cmd = new SqlCommand(TRIP2UPDATION, con, tran);
                                cmd.Parameters.AddWithValue("@TH_CTB", "Y");
                                cmd.Parameters.AddWithValue("@TH_CTBNO", txtONEINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_CTBDate", Convert.ToDateTime(dateOneBill.Text));
                                cmd.Parameters.AddWithValue("@TH_ChallanNo", dgvPCFRACK.Rows[i].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Type", cmbONETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", organization);
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                cmd.ExecuteNonQuery();
                            }
                            // HasRows is captured before the reader is closed, and HasRows cannot
                            // be read after that.
                            string ARRECEIPTMDFY = "select TH_ARReceiptNo from PCSNP_TRIPHISTORY where TH_ARReceiptNo=@TH_ARReceiptNo and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm and TH_BillType=@TH_BillType";
                            // The lookup runs on the same connection and transaction, so it sees
                            // the changes made above even though they are not yet committed.
                            cmd = new SqlCommand(ARRECEIPTMDFY, con, tran);
                            cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtONEINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                            cmd.Parameters.AddWithValue("@TH_BillType", "PCF-RACK");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            // The reader must be closed before the next command. A SqlConnection
                            // can run another command only after its open reader closes, unless
                            // the connection string enables multiple active result sets.
                            SqlDataReader dr = cmd.ExecuteReader();
                            bool rows = dr != null && dr.HasRows;
                            dr.Close();
                            // Exactly one receivable entry is kept per bill. If an ARBILL row with
                            // this invoice number already exists for the session, sub-firm and
                            // firm, it is updated in place. Otherwise it is inserted, which covers
                            // bills saved before such an entry existed.
                            if (rows)
                            {
                                // @TH_Type appears both in SET and in WHERE with the value
                                // "ARBILL", so the type of the row does not change. TH_Prefix and
                                // TH_AddDate are left as first saved, and only the modify date and
                                // modifying user are stamped.
                                string ARRECEIPTONEMDFY = "update PCSNP_TRIPHISTORY set TH_No=@TH_No,TH_Date=@TH_Date,TH_BillToId=@TH_BillToId,TH_BillToName=@TH_BillToName,TH_ROUNDOFF=@TH_ROUNDOFF,TH_TDSPER=@TH_TDSPER,TH_TDSAMT=@TH_TDSAMT,TH_GROSSAMOUNTDISC=@TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF=@TH_TDSROUNDOFF,TH_AMOUNT=@TH_AMOUNT,TH_DR=@TH_DR,TH_CR=@TH_CR,TH_EntryType=@TH_EntryType,TH_TripType=@TH_TripType,TH_GenType=@TH_GenType,TH_BillType=@TH_BillType,TH_Type=@TH_Type,TH_THStatus=@TH_THStatus,TH_ModifyDate=@TH_ModifyDate,TH_MUid=@TH_MUid where TH_ARReceiptNo=@TH_ARReceiptNo and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm and TH_BillType=@TH_BillType";
                                // TH_ARReceiptNo is the key in WHERE and is not in SET, so the row
                                // keeps its receipt number. TH_No is set to the same invoice text,
                                // which keeps both columns equal.
                                cmd = new SqlCommand(ARRECEIPTONEMDFY, con, tran);
                                cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateOneBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtONEBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtONEBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", Convert.ToInt32(txtONEGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEGROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSPER", Convert.ToInt32(txtONETDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETDSPER.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", Convert.ToInt32(txtONETDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETDSAMT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", Convert.ToInt32(txtONEGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEGTOTAL.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", Convert.ToInt32(txtONETROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_DR", Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0);
                                // TH_CR is overwritten with settamountONE on each modify. For
                                // example, a bill of 10500.00 edited down to 9800.00, with
                                // settamountONE at 0, stores 9800.00 as the debit and 0 as the
                                // credit.
                                cmd.Parameters.AddWithValue("@TH_CR", settamountONE);
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "PCF-RACK");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                // TH_ModifyDate gets today with no time part, and TH_MUid gets the
                                // current user. TH_Uid keeps the user of the first save.
                                cmd.Parameters.AddWithValue("@TH_ModifyDate", DateTime.Today);
                                cmd.Parameters.AddWithValue("@TH_MUid", buid);
                                cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtONEINVOICENO.Text.Trim());
                                // @TH_Type is added once and used in both SET and WHERE, so it
                                // must stay "ARBILL" for the update to find the row and keep its
                                // type.
                                cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                cmd.ExecuteNonQuery();
                            }
                            else
                            {
                                string ARRECEIPTONESAVE = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_ARRECEIPTNO,TH_Date,TH_BillToId,TH_BillToName,TH_ROUNDOFF,TH_TDSPER,TH_TDSAMT,TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF," +
                                "TH_AMOUNT,TH_DR,TH_CR,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_UId,Session,SubFirm,Firm)values" +
                                "(@TH_Prefix,@TH_No,@TH_ARRECEIPTNO,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_ROUNDOFF,@TH_TDSPER,@TH_TDSAMT,@TH_GROSSAMOUNTDISC,@TH_TDSROUNDOFF," +
                                "@TH_AMOUNT,@TH_DR,@TH_CR,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_UId,@Session,@SubFirm,@Firm)";
                                // This insert matches the new-mode receivable insert column for
                                // column. It runs inside the transaction, though, so it commits or
                                // rolls back together with the trip lines.
                                cmd = new SqlCommand(ARRECEIPTONESAVE, con, tran);
                                cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixone);
                                cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtONEINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateOneBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtONEBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtONEBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", Convert.ToInt32(txtONEGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEGROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSPER", Convert.ToInt32(txtONETDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETDSPER.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", Convert.ToInt32(txtONETDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETDSAMT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", Convert.ToInt32(txtONEGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEGTOTAL.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", Convert.ToInt32(txtONETROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_DR", Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_CR", settamountONE);
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "PCF-RACK");
                                cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Today);
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                cmd.ExecuteNonQuery();
                            }
                            // The commit makes every change of the modify visible at once. The
                            // messages and printing come after it, so a failure while printing
                            // cannot undo the saved changes; the catch reports it and the form
                            // stays filled in.
                            tran.Commit();
                            con.Close();
                            MessageBox.Show("BILL UPDATED SUCCESSFULLY");
                            DialogResult breswspsone;
                            breswspsone = MessageBox.Show("DO YOU WANT TO PRINT ? PRESS YES", "PRINT INFO", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (breswspsone == DialogResult.Yes)
                            {
                                GETONEPRINT();
                            }

                            dgvOneBillToList.DataSource = null;
                            dgvOneBillToList.Visible = false;

                            dgvOneMaterialList.DataSource = null;
                            dgvOneMaterialList.Visible = false;

                            // The grid may have been bound to a DataSource when the bill was
                            // loaded for editing. Rows.Clear is not permitted on a bound grid, so
                            // the DataSource is detached first.
                            dgvPCFRACK.DataSource = null;
                            dgvPCFRACK.Rows.Clear();

                            txtONEBILLTOID.Text = "";
                            txtONEBILLTONAME.Text = "";
                            txtONEFROM.Text = "";
                            txtONETO.Text = "";
                            txtONEEXTRALABEL1.Text = "";
                            txtONEOTHCHG.Text = "";
                            txtONEGROUNDOFF.Text = "";
                            txtONEGTOTAL.Text = "";
                            txtONETDSPER.Text = "";
                            txtONETDSAMT.Text = "";
                            txtONETROUNDOFF.Text = "";
                            txtONETAMOUNT.Text = "";
                            txtONETOTCHALLAN.Text = "";
                            txtONETOTBAG.Text = "";
                            txtONETOTWEIGHT.Text = "";
                            txtONETOTRENT.Text = "";
                            txtONETOTAMOUNT.Text = "";
                            getroundvalueONE = 0.0d;

                            txtONEINVOICENO.Text = "";
                            cmbONEFIRM.Focus();
                        }
                    }
                }
                // The tabs are tested with independent ifs. Only the selected tab's block runs,
                // and each block repeats the PCF logic with its own controls and the bill type
                // "SAMITI-RACK" or "IFFCO-RACK".
                if (gunaTCRACK.SelectedTab == tbpSAMITIRACK)
                {
                    // A new bill takes the current series number (prefix and number) before the
                    // checks, so the invoice checked is the invoice saved.
                    if (rbtnTWONEW.Checked)
                    {
                        // The SAMITI tab keeps its own prefix field, seriesprefixtwo, so blanking
                        // it here leaves the prefixes of the other tabs untouched.
                        seriesprefixtwo = string.Empty;
                        GETCURRBILLSERIESBINDTWO();
                    }
                    // This is the same ladder as on the PCF tab, read from the TWO controls. Its
                    // first failing check shows a message and ends the click.
                    if (string.IsNullOrEmpty(txtTWOINVOICENO.Text.Trim()))
                    {
                        toolTip.ToolTipTitle = "EMPTY";
                        toolTip.Show("INVOICE NO. SHOULDN'T EMPTY", txtTWOINVOICENO);
                        txtTWOINVOICENO.Focus();
                    }
                    else if (rbtnTWONEW.Checked && INVOICEEXISTTWO().Equals("Exist"))
                    {
                        // INVOICEEXISTTWO runs only when the new button is on. Any result other
                        // than the exact text "Exist" lets the save go on.
                        toolTip.ToolTipTitle = "EMPTY";
                        toolTip.Show("INVOICE NO. ALREADY EXIST", txtTWOINVOICENO);
                        txtTWOINVOICENO.Focus();

                    }
                    else if (string.IsNullOrEmpty(txtTWOBILLTOID.Text.Trim()))
                    {
                        toolTip.ToolTipTitle = "EMPTY";
                        toolTip.Show("BILL TO SHOULDN'T EMPTY", txtTWOBILLTOID);
                        txtTWOBILLTOID.Focus();
                    }
                    else if (BILLTOEXISTTWO().Equals("Does Not Exist"))
                    {
                        // Only the exact text "Does Not Exist" from BILLTOEXISTTWO stops the save.
                        // The suggestion list is then unbound and hidden, and the id text is
                        // selected for retyping.
                        toolTip.ToolTipTitle = "WRONG INPUT";
                        toolTip.Show("BILL TO DOESN'T EXIST", txtTWOBILLTOID);
                        dgvTwoBillToList.DataSource = null;
                        dgvTwoBillToList.Visible = false;
                        txtTWOBILLTOID.Focus();
                        txtTWOBILLTOID.Select(0, txtTWOBILLTOID.Text.Trim().ToString().Length);
                    }
                    else if (dgvSAMITIRACK.Rows.Count <= 0)
                    {
                        // An empty grid stops the click here, as on the PCF tab. No statement has
                        // run at this point.
                        MessageBox.Show("MUST BE ONE CHALLAN IN AN INVOICE");
                    }
                    else
                    {
                        // No parsing pass runs before this loop, so values are converted as each
                        // row's parameters are bound. A bad amount box or bill date fails while
                        // the first row is being prepared, before anything is written. A bad date
                        // in cell 2 of a later row fails after the earlier rows and their note
                        // flags are already stored.
                        if (rbtnTWONEW.Checked)
                        {
                            // This is the same sequence as the PCF new bill: write the trip lines
                            // and note flags, then write one receivable row.
                            for (int j = 0; j < dgvSAMITIRACK.Rows.Count; j++)
                            {
                                string TRIP2SAVE = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_Date,TH_BillToId,TH_BillToName,TH_PType,TH_Month,TH_Year,TH_FromWP,TH_ToWP,TH_BiltyDate," +
                                "TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FPartyId,TH_FPartyName,TH_TPartyId,TH_TPartyName,TH_FLocation,TH_TLocation," +
                                "TH_TMaterial,TH_BAGKG,TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount," +
                                "TH_GROSSAMOUNT,TH_EXTRAAL,TH_EXTRALABEL3,TH_EXTRA,TH_ROUNDOFF,TH_GROSSAMOUNTDISC,TH_TDSPER,TH_TDSAMT,TH_TDSROUNDOFF,TH_AMOUNT," +
                                "TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_Uid,Session,SubFirm,Firm)" +
                                "values(@TH_Prefix,@TH_No,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_PType,@TH_Month,@TH_Year,@TH_FromWP,@TH_ToWP,@TH_BiltyDate," +
                                "@TH_BiltyNo,@TH_VehicleNo,@TH_VehicleType,@TH_FPartyId,@TH_FPartyName,@TH_TPartyId,@TH_TPartyName,@TH_FLocation,@TH_TLocation," +
                                "@TH_TMaterial,@TH_BAGKG,@TH_BAG,@TH_Weight,@TH_KMDIST,@TH_KattRate,@TH_KattAmt,@TH_LoadingRate,@TH_LoadingAmount,@TH_UnLoadingRate,@TH_UnLoadingAmount," +
                                "@TH_GROSSAMOUNT,@TH_EXTRAAL,@TH_EXTRALABEL3,@TH_EXTRA,@TH_ROUNDOFF,@TH_GROSSAMOUNTDISC,@TH_TDSPER,@TH_TDSAMT,@TH_TDSROUNDOFF,@TH_AMOUNT," +
                                "@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid,@Session,@SubFirm,@Firm)";
                                // Like the PCF new path, this command has no transaction, and each
                                // insert commits as soon as it runs.
                                cmd = new SqlCommand(TRIP2SAVE, con);
                                cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixtwo);
                                cmd.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateTwoBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtTWOBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtTWOBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_PType", "");
                                cmd.Parameters.AddWithValue("@TH_Month", cmbTWOMONTH.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Year", cmbTWOYEAR.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_FromWP", DBNull.Value);
                                cmd.Parameters.AddWithValue("@TH_ToWP", DBNull.Value);
                                // Cell 2 is converted right here on this tab. Text that does not
                                // parse throws FormatException before this row's insert runs.
                                cmd.Parameters.AddWithValue("@TH_BiltyDate", Convert.ToDateTime(dgvSAMITIRACK.Rows[j].Cells[2].FormattedValue.ToString()));
                                cmd.Parameters.AddWithValue("@TH_BiltyNo", dgvSAMITIRACK.Rows[j].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_VehicleNo", dgvSAMITIRACK.Rows[j].Cells[4].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_VehicleType", dgvSAMITIRACK.Rows[j].Cells[5].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_FPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_FPartyName", txtTWOFROM.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_TPartyName", txtTWOTO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_FLocation", dgvSAMITIRACK.Rows[j].Cells[6].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TLocation", dgvSAMITIRACK.Rows[j].Cells[7].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TMaterial", dgvSAMITIRACK.Rows[j].Cells[8].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_BAGKG", dgvSAMITIRACK.Rows[j].Cells[9].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_BAG", dgvSAMITIRACK.Rows[j].Cells[10].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_Weight", dgvSAMITIRACK.Rows[j].Cells[11].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KMDIST", dgvSAMITIRACK.Rows[j].Cells[12].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattRate", dgvSAMITIRACK.Rows[j].Cells[13].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattAmt", dgvSAMITIRACK.Rows[j].Cells[14].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_LoadingRate", dgvSAMITIRACK.Rows[j].Cells[15].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_LoadingAmount", dgvSAMITIRACK.Rows[j].Cells[16].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_UnLoadingRate", dgvSAMITIRACK.Rows[j].Cells[17].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_UnLoadingAmount", dgvSAMITIRACK.Rows[j].Cells[18].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNT", dgvSAMITIRACK.Rows[j].Cells[19].FormattedValue.ToString());
                                // The other-charge label and amounts come from the TWO boxes and
                                // are repeated on every trip line, as on the PCF tab.
                                cmd.Parameters.AddWithValue("@TH_EXTRAAL", cmbTWOOTHCHGAL.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_EXTRALABEL3", Convert.ToInt32(txtTWOEXTRALABEL1.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOEXTRALABEL1.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_EXTRA", Convert.ToInt32(txtTWOOTHCHG.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOOTHCHG.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", Convert.ToInt32(txtTWOGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOGROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", Convert.ToInt32(txtTWOGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOGTOTAL.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSPER", Convert.ToInt32(txtTWOTDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTDSPER.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", Convert.ToInt32(txtTWOTDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTDSAMT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", Convert.ToInt32(txtTWOTROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                                // Every statement of this tab filters on the bill type
                                // SAMITI-RACK, so it must match letter for letter in the modify
                                // path.
                                cmd.Parameters.AddWithValue("@TH_BillType", "SAMITI-RACK");
                                cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Today);
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                cmd.Parameters.AddWithValue("@Session", session);
                                // The sub-firm comes from cmbTWOFIRM, and the modify path of this
                                // tab finds these rows again through the same combo.
                                cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                con.Open();
                                cmd.ExecuteNonQuery();
                                con.Close();
                                // Delivery notes are matched on grid cell 3, on TH_Type equal to
                                // the generation type, and on SubFirm equal to organization, as in
                                // the PCF path.
                                string TRIP1UPDATION = "update PCSNP_TRIPHISTORY set TH_CTB=@TH_CTB,TH_CTBNO=@TH_CTBNO,TH_CTBDate=@TH_CTBDate where TH_ChallanNo=@TH_ChallanNo and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                                cmd = new SqlCommand(TRIP1UPDATION, con);
                                cmd.Parameters.AddWithValue("@TH_CTB", "Y");
                                cmd.Parameters.AddWithValue("@TH_CTBNO", txtTWOINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_CTBDate", Convert.ToDateTime(dateTwoBill.Text));
                                // Grid cell 3 is both the stored TH_BiltyNo and the note number
                                // matched here, so the two always agree.
                                cmd.Parameters.AddWithValue("@TH_ChallanNo", dgvSAMITIRACK.Rows[j].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Type", cmbTWOTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", organization);
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                con.Open();
                                cmd.ExecuteNonQuery();
                                con.Close();
                            }
                            // One receivable row for the SAMITI bill is written after the loop.
                            // Its TH_CR comes from settamountTWO.
                            string ARRECEIPTTWO = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_ARRECEIPTNO,TH_Date,TH_BillToId,TH_BillToName,TH_ROUNDOFF,TH_TDSPER,TH_TDSAMT,TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF," +
                            "TH_AMOUNT,TH_DR,TH_CR,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_UId,Session,SubFirm,Firm)values" +
                            "(@TH_Prefix,@TH_No,@TH_ARRECEIPTNO,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_ROUNDOFF,@TH_TDSPER,@TH_TDSAMT,@TH_GROSSAMOUNTDISC,@TH_TDSROUNDOFF," +
                            "@TH_AMOUNT,@TH_DR,@TH_CR,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_UId,@Session,@SubFirm,@Firm)";
                            cmd = new SqlCommand(ARRECEIPTTWO, con);
                            cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixtwo);
                            cmd.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtTWOINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateTwoBill.Text));
                            cmd.Parameters.AddWithValue("@TH_BillToId", txtTWOBILLTOID.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillToName", txtTWOBILLTONAME.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_ROUNDOFF", Convert.ToInt32(txtTWOGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOGROUNDOFF.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TH_TDSPER", Convert.ToInt32(txtTWOTDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTDSPER.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TH_TDSAMT", Convert.ToInt32(txtTWOTDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTDSAMT.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", Convert.ToInt32(txtTWOGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOGTOTAL.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", Convert.ToInt32(txtTWOTROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTROUNDOFF.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TH_AMOUNT", Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TH_DR", Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0);
                            // settamountTWO is the SAMITI tab's own field, and this handler never
                            // assigns it.
                            cmd.Parameters.AddWithValue("@TH_CR", settamountTWO);
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "SAMITI-RACK");
                            cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                            cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                            cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Today);
                            cmd.Parameters.AddWithValue("@TH_Uid", buid);
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();

                            // This is reached only if every statement above succeeded.
                            MessageBox.Show("BILL SAVED SUCCESSFULLY");
                            DialogResult breswspsone;
                            breswspsone = MessageBox.Show("DO YOU WANT TO PRINT ? PRESS YES", "PRINT INFO", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (breswspsone == DialogResult.Yes)
                            {
                                // An exception from GETTWOPRINT skips the clearing below. The bill
                                // is already stored by then.
                                GETTWOPRINT();
                            }
                            dgvTwoBillToList.DataSource = null;
                            dgvTwoBillToList.Visible = false;

                            dgvTwoMaterialList.DataSource = null;
                            dgvTwoMaterialList.Visible = false;

                            dgvSAMITIRACK.Rows.Clear();

                            txtTWOBILLTOID.Text = "";
                            txtTWOBILLTONAME.Text = "";
                            txtTWOFROM.Text = "";
                            txtTWOTO.Text = "";
                            txtTWOEXTRALABEL1.Text = "";
                            txtTWOOTHCHG.Text = "";
                            txtTWOGROUNDOFF.Text = "";
                            txtTWOGTOTAL.Text = "";
                            txtTWOTDSPER.Text = "";
                            txtTWOTDSAMT.Text = "";
                            txtTWOTROUNDOFF.Text = "";
                            txtTWOTAMOUNT.Text = "";
                            txtTWOTOTCHALLAN.Text = "";
                            txtTWOTOTBAG.Text = "";
                            txtTWOTOTWEIGHT.Text = "";
                            txtTWOTOTRENT.Text = "";
                            // This tab also clears its loading and unloading total boxes, which
                            // the other tabs do not clear.
                            txtTWOTOTLOADING.Text = "";
                            txtTWOTOTUNLOADING.Text = "";
                            txtTWOTOTAMOUNT.Text = "";
                            // The SAMITI rounding value is reset to 0 along with its boxes.
                            getroundvalueTWO = 0.0d;

                            txtTWOINVOICENO.Text = "";
                            // The series number is bound again after the invoice box is emptied,
                            // giving the next SAMITI bill a fresh number.
                            GETBILLSERIESBINDTWO();
                            cmbTWOFIRM.Focus();
                        }
                        // Modify on this tab starts the transaction without a parsing pass. A
                        // conversion that fails partway throws inside the transaction, and the
                        // close in the finally block rolls back every step.
                        if (rbtnTWOMODIFY.Checked)
                        {
                            // The billed flags are cleared before the old lines are deleted,
                            // because the subquery reads those lines. The order is the same as in
                            // the PCF modify path.
                            string SAMITIRACKCHALLANMODIFYTWO = "UPDATE PCSNP_TRIPHISTORY SET TH_CTB=@TH_CTB,TH_CTBNo=@TH_CTBNo,TH_CTBDate=@TH_CTBDate WHERE TH_ChallanNo IN (SELECT TH_BiltyNo FROM PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm) and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_Type=@TH_ChallanType and Session=@Session and SubFirm=@ChallanSubFirm and Firm=@Firm";
                            // The connection stays open from here to the commit, and every
                            // statement below is created with tran.
                            con.Open();
                            SqlTransaction tran = con.BeginTransaction();
                            cmd = new SqlCommand(SAMITIRACKCHALLANMODIFYTWO, con, tran);
                            cmd.Parameters.AddWithValue("@TH_CTB", "");
                            cmd.Parameters.AddWithValue("@TH_CTBNO", "");
                            cmd.Parameters.AddWithValue("@TH_CTBDate", System.DBNull.Value);
                            cmd.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "SAMITI-RACK");
                            cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            // @TH_ChallanType and the inner @TH_GenType get the same combo text,
                            // since notes carry the generation type in TH_Type.
                            cmd.Parameters.AddWithValue("@TH_ChallanType", cmbTWOTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@ChallanSubFirm", organization);
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            cmd.ExecuteNonQuery();
                            // The delete uses the same filter as the subquery above, so it removes
                            // exactly the BILL lines whose notes were just unflagged.
                            string TRIP2DELETION = "delete from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            cmd = new SqlCommand(TRIP2DELETION, con, tran);
                            cmd.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "SAMITI-RACK");
                            cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            cmd.ExecuteNonQuery();
                            // The lines are rewritten from the grid as it stands now, inside the
                            // transaction. A row removed from the grid gets neither a line nor a
                            // flag.
                            for (int j = 0; j < dgvSAMITIRACK.Rows.Count; j++)
                            {
                                string TRIP4SAVE = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_Date,TH_BillToId,TH_BillToName,TH_PType,TH_Month,TH_Year,TH_FromWP,TH_ToWP,TH_BiltyDate," +
                                "TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FPartyId,TH_FPartyName,TH_TPartyId,TH_TPartyName,TH_FLocation,TH_TLocation," +
                                "TH_TMaterial,TH_BAGKG,TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount," +
                                "TH_GROSSAMOUNT,TH_EXTRAAL,TH_EXTRALABEL3,TH_EXTRA,TH_ROUNDOFF,TH_GROSSAMOUNTDISC,TH_TDSPER,TH_TDSAMT,TH_TDSROUNDOFF,TH_AMOUNT," +
                                "TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_Uid,Session,SubFirm,Firm)" +
                                "values(@TH_Prefix,@TH_No,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_PType,@TH_Month,@TH_Year,@TH_FromWP,@TH_ToWP,@TH_BiltyDate," +
                                "@TH_BiltyNo,@TH_VehicleNo,@TH_VehicleType,@TH_FPartyId,@TH_FPartyName,@TH_TPartyId,@TH_TPartyName,@TH_FLocation,@TH_TLocation," +
                                "@TH_TMaterial,@TH_BAGKG,@TH_BAG,@TH_Weight,@TH_KMDIST,@TH_KattRate,@TH_KattAmt,@TH_LoadingRate,@TH_LoadingAmount,@TH_UnLoadingRate,@TH_UnLoadingAmount," +
                                "@TH_GROSSAMOUNT,@TH_EXTRAAL,@TH_EXTRALABEL3,@TH_EXTRA,@TH_ROUNDOFF,@TH_GROSSAMOUNTDISC,@TH_TDSPER,@TH_TDSAMT,@TH_TDSROUNDOFF,@TH_AMOUNT," +
                                "@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid,@Session,@SubFirm,@Firm)";
                                cmd = new SqlCommand(TRIP4SAVE, con, tran);
                                // seriesprefixtwo is assigned only in new mode within this
                                // handler, so modify writes the value the field already held.
                                cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixtwo);
                                cmd.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateTwoBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtTWOBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtTWOBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_PType", "");
                                cmd.Parameters.AddWithValue("@TH_Month", cmbTWOMONTH.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Year", cmbTWOYEAR.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_FromWP", DBNull.Value);
                                cmd.Parameters.AddWithValue("@TH_ToWP", DBNull.Value);
                                // Cell 2 is parsed here inside the transaction. If it fails,
                                // nothing of this modify is committed.
                                cmd.Parameters.AddWithValue("@TH_BiltyDate", Convert.ToDateTime(dgvSAMITIRACK.Rows[j].Cells[2].FormattedValue.ToString()));
                                cmd.Parameters.AddWithValue("@TH_BiltyNo", dgvSAMITIRACK.Rows[j].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_VehicleNo", dgvSAMITIRACK.Rows[j].Cells[4].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_VehicleType", dgvSAMITIRACK.Rows[j].Cells[5].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_FPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_FPartyName", txtTWOFROM.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_TPartyName", txtTWOTO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_FLocation", dgvSAMITIRACK.Rows[j].Cells[6].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TLocation", dgvSAMITIRACK.Rows[j].Cells[7].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TMaterial", dgvSAMITIRACK.Rows[j].Cells[8].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_BAGKG", dgvSAMITIRACK.Rows[j].Cells[9].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_BAG", dgvSAMITIRACK.Rows[j].Cells[10].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_Weight", dgvSAMITIRACK.Rows[j].Cells[11].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KMDIST", dgvSAMITIRACK.Rows[j].Cells[12].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattRate", dgvSAMITIRACK.Rows[j].Cells[13].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattAmt", dgvSAMITIRACK.Rows[j].Cells[14].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_LoadingRate", dgvSAMITIRACK.Rows[j].Cells[15].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_LoadingAmount", dgvSAMITIRACK.Rows[j].Cells[16].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_UnLoadingRate", dgvSAMITIRACK.Rows[j].Cells[17].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_UnLoadingAmount", dgvSAMITIRACK.Rows[j].Cells[18].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNT", dgvSAMITIRACK.Rows[j].Cells[19].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_EXTRAAL", cmbTWOOTHCHGAL.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_EXTRALABEL3", Convert.ToInt32(txtTWOEXTRALABEL1.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOEXTRALABEL1.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_EXTRA", Convert.ToInt32(txtTWOOTHCHG.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOOTHCHG.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", Convert.ToInt32(txtTWOGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOGROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", Convert.ToInt32(txtTWOGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOGTOTAL.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSPER", Convert.ToInt32(txtTWOTDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTDSPER.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", Convert.ToInt32(txtTWOTDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTDSAMT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", Convert.ToInt32(txtTWOTROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "SAMITI-RACK");
                                cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Today);
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                cmd.ExecuteNonQuery();
                                // This sets the flag again for each note still on the bill,
                                // matching by cell 3, the type combo and organization.
                                string TRIP3UPDATION = "update PCSNP_TRIPHISTORY set TH_CTB=@TH_CTB,TH_CTBNO=@TH_CTBNO,TH_CTBDate=@TH_CTBDate where TH_ChallanNo=@TH_ChallanNo and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                                cmd = new SqlCommand(TRIP3UPDATION, con, tran);
                                cmd.Parameters.AddWithValue("@TH_CTB", "Y");
                                cmd.Parameters.AddWithValue("@TH_CTBNO", txtTWOINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_CTBDate", Convert.ToDateTime(dateTwoBill.Text));
                                cmd.Parameters.AddWithValue("@TH_ChallanNo", dgvSAMITIRACK.Rows[j].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Type", cmbTWOTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", organization);
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                cmd.ExecuteNonQuery();
                            }
                            // HasRows is captured before the reader is closed.
                            string ARRECEIPTMDFY = "select TH_ARReceiptNo from PCSNP_TRIPHISTORY where TH_ARReceiptNo=@TH_ARReceiptNo and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm and TH_BillType=@TH_BillType";
                            cmd = new SqlCommand(ARRECEIPTMDFY, con, tran);
                            cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtTWOINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                            cmd.Parameters.AddWithValue("@TH_BillType", "SAMITI-RACK");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            // HasRows only tells whether any row matched; the number of rows is
                            // not checked. If two ARBILL rows shared this number, the update below
                            // would change both.
                            SqlDataReader dr = cmd.ExecuteReader();
                            bool rows = dr != null && dr.HasRows;
                            dr.Close();
                            // The receivable row is updated if one exists and inserted if not, so
                            // each bill keeps one ARBILL row.
                            if (rows)
                            {
                                // TH_DR follows TAMOUNT and TH_CR follows settamountTWO. An edited
                                // total therefore changes the debit, and the credit is replaced by
                                // the field's current value.
                                string ARRECEIPTTWOMDFY = "update PCSNP_TRIPHISTORY set TH_No=@TH_No,TH_Date=@TH_Date,TH_BillToId=@TH_BillToId,TH_BillToName=@TH_BillToName,TH_ROUNDOFF=@TH_ROUNDOFF,TH_TDSPER=@TH_TDSPER,TH_TDSAMT=@TH_TDSAMT,TH_GROSSAMOUNTDISC=@TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF=@TH_TDSROUNDOFF,TH_AMOUNT=@TH_AMOUNT,TH_DR=@TH_DR,TH_CR=@TH_CR,TH_EntryType=@TH_EntryType,TH_TripType=@TH_TripType,TH_GenType=@TH_GenType,TH_BillType=@TH_BillType,TH_Type=@TH_Type,TH_THStatus=@TH_THStatus,TH_ModifyDate=@TH_ModifyDate,TH_MUid=@TH_MUid where TH_ARReceiptNo=@TH_ARReceiptNo and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm and TH_BillType=@TH_BillType";
                                cmd = new SqlCommand(ARRECEIPTTWOMDFY, con, tran);
                                cmd.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateTwoBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtTWOBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtTWOBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", Convert.ToInt32(txtTWOGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOGROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSPER", Convert.ToInt32(txtTWOTDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTDSPER.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", Convert.ToInt32(txtTWOTDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTDSAMT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", Convert.ToInt32(txtTWOGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOGTOTAL.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", Convert.ToInt32(txtTWOTROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_DR", Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_CR", settamountTWO);
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "SAMITI-RACK");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                cmd.Parameters.AddWithValue("@TH_ModifyDate", DateTime.Today);
                                cmd.Parameters.AddWithValue("@TH_MUid", buid);
                                cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtTWOINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                cmd.ExecuteNonQuery();
                            }
                            else
                            {
                                // The insert branch reuses the name ARRECEIPTONESAVE from the PCF
                                // block. The local is scoped to this block, and the values bound
                                // are the SAMITI ones.
                                string ARRECEIPTONESAVE = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_ARRECEIPTNO,TH_Date,TH_BillToId,TH_BillToName,TH_ROUNDOFF,TH_TDSPER,TH_TDSAMT,TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF," +
                                "TH_AMOUNT,TH_DR,TH_CR,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_UId,Session,SubFirm,Firm)values" +
                                "(@TH_Prefix,@TH_No,@TH_ARRECEIPTNO,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_ROUNDOFF,@TH_TDSPER,@TH_TDSAMT,@TH_GROSSAMOUNTDISC,@TH_TDSROUNDOFF," +
                                "@TH_AMOUNT,@TH_DR,@TH_CR,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_UId,@Session,@SubFirm,@Firm)";
                                cmd = new SqlCommand(ARRECEIPTONESAVE, con, tran);
                                cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixtwo);
                                cmd.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtTWOINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateTwoBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtTWOBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtTWOBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", Convert.ToInt32(txtTWOGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOGROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSPER", Convert.ToInt32(txtTWOTDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTDSPER.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", Convert.ToInt32(txtTWOTDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTDSAMT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", Convert.ToInt32(txtTWOGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOGTOTAL.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", Convert.ToInt32(txtTWOTROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_DR", Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_CR", settamountTWO);
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "SAMITI-RACK");
                                cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Today);
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                cmd.ExecuteNonQuery();
                            }
                            // The commit covers the unflag, delete, rewrite and receivable steps
                            // of the SAMITI bill together.
                            tran.Commit();
                            con.Close();
                            MessageBox.Show("BILL UPDATED SUCCESSFULLY");
                            DialogResult breswspsone;
                            breswspsone = MessageBox.Show("DO YOU WANT TO PRINT ? PRESS YES", "PRINT INFO", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (breswspsone == DialogResult.Yes)
                            {
                                GETTWOPRINT();
                            }

                            dgvTwoBillToList.DataSource = null;
                            dgvTwoBillToList.Visible = false;

                            dgvTwoMaterialList.DataSource = null;
                            dgvTwoMaterialList.Visible = false;

                            dgvSAMITIRACK.DataSource = null;
                            dgvSAMITIRACK.Rows.Clear();

                            txtTWOBILLTOID.Text = "";
                            txtTWOBILLTONAME.Text = "";
                            txtTWOFROM.Text = "";
                            txtTWOTO.Text = "";
                            txtTWOEXTRALABEL1.Text = "";
                            txtTWOOTHCHG.Text = "";
                            txtTWOGROUNDOFF.Text = "";
                            txtTWOGTOTAL.Text = "";
                            txtTWOTDSPER.Text = "";
                            txtTWOTDSAMT.Text = "";
                            txtTWOTROUNDOFF.Text = "";
                            txtTWOTAMOUNT.Text = "";
                            txtTWOTOTCHALLAN.Text = "";
                            txtTWOTOTBAG.Text = "";
                            txtTWOTOTWEIGHT.Text = "";
                            txtTWOTOTRENT.Text = "";
                            txtTWOTOTLOADING.Text = "";
                            txtTWOTOTUNLOADING.Text = "";
                            txtTWOTOTAMOUNT.Text = "";
                            getroundvalueTWO = 0.0d;
                            txtTWOINVOICENO.Text = "";
                            cmbTWOFIRM.Focus();
                        }
                    }
                }
                if (gunaTCRACK.SelectedTab == tbpIFFCORACK)
                {
                    // A new bill takes the current series number (prefix and number) before the
                    // checks, so the invoice checked is the invoice saved.
                    if (rbtnTHREENEW.Checked)
                    {
                        // The IFFCO tab has its own prefix field, seriesprefixthree, and only that
                        // field is blanked before this tab's series lookup.
                        seriesprefixthree = string.Empty;
                        GETCURRBILLSERIESBINDTHREE();
                    }
                    // The ladder is the same as on the other tabs: invoice number, duplicate
                    // number in new mode, bill-to id, bill-to existence, then at least one grid
                    // row.
                    if (string.IsNullOrEmpty(txtTHREEINVOICENO.Text.Trim()))
                    {
                        toolTip.ToolTipTitle = "EMPTY";
                        toolTip.Show("INVOICE NO. SHOULDN'T EMPTY", txtTHREEINVOICENO);
                        txtTHREEINVOICENO.Focus();
                    }
                    else if (rbtnTHREENEW.Checked && INVOICEEXISTTHREE().Equals("Exist"))
                    {
                        toolTip.ToolTipTitle = "EMPTY";
                        toolTip.Show("INVOICE NO. ALREADY EXIST", txtTHREEINVOICENO);
                        txtTHREEINVOICENO.Focus();
                    }
                    else if (string.IsNullOrEmpty(txtTHREEBILLTOID.Text.Trim()))
                    {
                        toolTip.ToolTipTitle = "EMPTY";
                        toolTip.Show("BILL TO SHOULDN'T EMPTY", txtTHREEBILLTOID);
                        txtTHREEBILLTOID.Focus();
                    }
                    else if (BILLTOEXISTTHREE().Equals("Does Not Exist"))
                    {
                        // As on the other tabs, a wrong bill-to id is highlighted for retyping
                        // after the suggestion list is cleared.
                        toolTip.ToolTipTitle = "WRONG INPUT";
                        toolTip.Show("BILL TO DOESN'T EXIST", txtTHREEBILLTOID);
                        dgvThreeBillToList.DataSource = null;
                        dgvThreeBillToList.Visible = false;
                        txtTHREEBILLTOID.Focus();
                        txtTHREEBILLTOID.Select(0, txtTHREEBILLTOID.Text.Trim().ToString().Length);
                    }
                    else if (dgvIFFCORACK.Rows.Count <= 0)
                    {
                        // An empty IFFCO grid stops the click before any statement runs.
                        MessageBox.Show("MUST BE ONE CHALLAN IN AN INVOICE");
                    }
                    else
                    {
                        // As on the SAMITI tab, nothing is parsed ahead of the loop. Besides cell
                        // 2 and the amount boxes, this tab also converts the two week-period
                        // pickers. If they fail, they do so while the first row is being prepared.
                        if (rbtnTHREENEW.Checked)
                        {
                            // IFFCO new bills also store the week-period dates. An unparsable
                            // picker text throws and stops the save.
                            for (int k = 0; k < dgvIFFCORACK.Rows.Count; k++)
                            {
                                string TRIP2SAVE = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_Date,TH_BillToId,TH_BillToName,TH_PType,TH_Month,TH_Year,TH_FromWP,TH_ToWP,TH_BiltyDate," +
                                "TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FPartyId,TH_FPartyName,TH_TPartyId,TH_TPartyName,TH_FLocation,TH_TLocation," +
                                "TH_TMaterial,TH_BAGKG,TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount," +
                                "TH_GROSSAMOUNT,TH_EXTRAAL,TH_EXTRALABEL3,TH_EXTRA,TH_ROUNDOFF,TH_GROSSAMOUNTDISC,TH_TDSPER,TH_TDSAMT,TH_TDSROUNDOFF,TH_AMOUNT," +
                                "TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_Uid,Session,SubFirm,Firm)" +
                                "values(@TH_Prefix,@TH_No,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_PType,@TH_Month,@TH_Year,@TH_FromWP,@TH_ToWP,@TH_BiltyDate," +
                                "@TH_BiltyNo,@TH_VehicleNo,@TH_VehicleType,@TH_FPartyId,@TH_FPartyName,@TH_TPartyId,@TH_TPartyName,@TH_FLocation,@TH_TLocation," +
                                "@TH_TMaterial,@TH_BAGKG,@TH_BAG,@TH_Weight,@TH_KMDIST,@TH_KattRate,@TH_KattAmt,@TH_LoadingRate,@TH_LoadingAmount,@TH_UnLoadingRate,@TH_UnLoadingAmount," +
                                "@TH_GROSSAMOUNT,@TH_EXTRAAL,@TH_EXTRALABEL3,@TH_EXTRA,@TH_ROUNDOFF,@TH_GROSSAMOUNTDISC,@TH_TDSPER,@TH_TDSAMT,@TH_TDSROUNDOFF,@TH_AMOUNT," +
                                "@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid,@Session,@SubFirm,@Firm)";
                                // Each insert on this tab commits by itself, with the connection
                                // opened and closed around it.
                                cmd = new SqlCommand(TRIP2SAVE, con);
                                cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixthree);
                                cmd.Parameters.AddWithValue("@TH_No", txtTHREEINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateThreeBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtTHREEBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtTHREEBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_PType", "");
                                cmd.Parameters.AddWithValue("@TH_Month", cmbTHREEMONTH.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Year", cmbTHREEYEAR.Text.Trim());
                                // Only this bill type fills the week-period range, taking it from
                                // the two date pickers on every trip line.
                                cmd.Parameters.AddWithValue("@TH_FromWP", Convert.ToDateTime(dateTHREEFROMWP.Text));
                                // The order of the two dates is not checked here, so whatever the
                                // pickers show is stored as the range. Both are parsed in the
                                // current culture.
                                cmd.Parameters.AddWithValue("@TH_ToWP", Convert.ToDateTime(dateTHREETOWP.Text));
                                cmd.Parameters.AddWithValue("@TH_BiltyDate", Convert.ToDateTime(dgvIFFCORACK.Rows[k].Cells[2].FormattedValue.ToString()));
                                cmd.Parameters.AddWithValue("@TH_BiltyNo", dgvIFFCORACK.Rows[k].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_VehicleNo", dgvIFFCORACK.Rows[k].Cells[4].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_VehicleType", dgvIFFCORACK.Rows[k].Cells[5].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_FPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_FPartyName", txtTHREEFROM.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_TPartyName", txtTHREETO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_FLocation", dgvIFFCORACK.Rows[k].Cells[6].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TLocation", dgvIFFCORACK.Rows[k].Cells[7].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TMaterial", dgvIFFCORACK.Rows[k].Cells[8].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_BAGKG", dgvIFFCORACK.Rows[k].Cells[9].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_BAG", dgvIFFCORACK.Rows[k].Cells[10].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_Weight", dgvIFFCORACK.Rows[k].Cells[11].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KMDIST", dgvIFFCORACK.Rows[k].Cells[12].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattRate", dgvIFFCORACK.Rows[k].Cells[13].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattAmt", dgvIFFCORACK.Rows[k].Cells[14].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_LoadingRate", dgvIFFCORACK.Rows[k].Cells[15].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_LoadingAmount", dgvIFFCORACK.Rows[k].Cells[16].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_UnLoadingRate", dgvIFFCORACK.Rows[k].Cells[17].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_UnLoadingAmount", dgvIFFCORACK.Rows[k].Cells[18].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNT", dgvIFFCORACK.Rows[k].Cells[19].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_EXTRAAL", cmbTHREEOTHCHGAL.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_EXTRALABEL3", Convert.ToInt32(txtTHREEEXTRALABEL1.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEEXTRALABEL1.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_EXTRA", Convert.ToInt32(txtTHREEOTHCHG.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEOTHCHG.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", Convert.ToInt32(txtTHREEGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEGROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", Convert.ToInt32(txtTHREEGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEGTOTAL.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSPER", Convert.ToInt32(txtTHREETDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETDSPER.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", Convert.ToInt32(txtTHREETDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETDSAMT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", Convert.ToInt32(txtTHREETROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", Convert.ToInt32(txtTHREETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETAMOUNT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbTHREEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbTHREETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbTHREETYPE.Text.Trim());
                                // The modify statements of this tab filter on the bill type
                                // IFFCO-RACK.
                                cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-RACK");
                                cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Today);
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                con.Open();
                                cmd.ExecuteNonQuery();
                                con.Close();
                                // The billed flag is matched the same way as on the other tabs:
                                // grid cell 3, generation type, and organization as sub-firm.
                                string TRIP3UPDATION = "update PCSNP_TRIPHISTORY set TH_CTB=@TH_CTB,TH_CTBNO=@TH_CTBNO,TH_CTBDate=@TH_CTBDate where TH_ChallanNo=@TH_ChallanNo and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                                cmd = new SqlCommand(TRIP3UPDATION, con);
                                cmd.Parameters.AddWithValue("@TH_CTB", "Y");
                                cmd.Parameters.AddWithValue("@TH_CTBNO", txtTHREEINVOICENO.Text.Trim());
                                // The billed date is the IFFCO bill date from dateThreeBill, not
                                // either of the week-period dates.
                                cmd.Parameters.AddWithValue("@TH_CTBDate", Convert.ToDateTime(dateThreeBill.Text));
                                cmd.Parameters.AddWithValue("@TH_ChallanNo", dgvIFFCORACK.Rows[k].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbTHREEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbTHREETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Type", cmbTHREETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", organization);
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                con.Open();
                                cmd.ExecuteNonQuery();
                                con.Close();
                            }
                            // The receivable row has no week-period columns. Only the trip lines
                            // carry TH_FromWP and TH_ToWP.
                            string ARRECEIPTTHREE = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_ARRECEIPTNO,TH_Date,TH_BillToId,TH_BillToName,TH_ROUNDOFF,TH_TDSPER,TH_TDSAMT,TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF," +
                            "TH_AMOUNT,TH_DR,TH_CR,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_UId,Session,SubFirm,Firm)values" +
                            "(@TH_Prefix,@TH_No,@TH_ARRECEIPTNO,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_ROUNDOFF,@TH_TDSPER,@TH_TDSAMT,@TH_GROSSAMOUNTDISC,@TH_TDSROUNDOFF," +
                            "@TH_AMOUNT,@TH_DR,@TH_CR,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_UId,@Session,@SubFirm,@Firm)";
                            cmd = new SqlCommand(ARRECEIPTTHREE, con);
                            cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixthree);
                            cmd.Parameters.AddWithValue("@TH_No", txtTHREEINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtTHREEINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateThreeBill.Text));
                            cmd.Parameters.AddWithValue("@TH_BillToId", txtTHREEBILLTOID.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillToName", txtTHREEBILLTONAME.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_ROUNDOFF", Convert.ToInt32(txtTHREEGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEGROUNDOFF.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TH_TDSPER", Convert.ToInt32(txtTHREETDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETDSPER.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TH_TDSAMT", Convert.ToInt32(txtTHREETDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETDSAMT.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", Convert.ToInt32(txtTHREEGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEGTOTAL.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", Convert.ToInt32(txtTHREETROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETROUNDOFF.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TH_AMOUNT", Convert.ToInt32(txtTHREETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETAMOUNT.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TH_DR", Convert.ToInt32(txtTHREETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETAMOUNT.Text.Trim()) : 0);
                            // settamountTHREE is bound as it stands, and this handler never
                            // assigns it.
                            cmd.Parameters.AddWithValue("@TH_CR", settamountTHREE);
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbTHREEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbTHREETRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbTHREETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-RACK");
                            cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                            cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                            cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Today);
                            cmd.Parameters.AddWithValue("@TH_Uid", buid);
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();

                            MessageBox.Show("BILL SAVED SUCCESSFULLY");
                            DialogResult breswspsone;
                            breswspsone = MessageBox.Show("DO YOU WANT TO PRINT ? PRESS YES", "PRINT INFO", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (breswspsone == DialogResult.Yes)
                            {
                                // GETTHREEPRINT runs while this bill's fields are still filled in.
                                // If it throws, the data is stored but the form is not cleared.
                                GETTHREEPRINT();
                            }
                            dgvThreeBillToList.DataSource = null;
                            dgvThreeBillToList.Visible = false;

                            dgvThreeMaterialList.DataSource = null;
                            dgvThreeMaterialList.Visible = false;
                            // Only the rows are cleared. The week-period pickers keep their dates
                            // along with the combos, so the next bill starts with the same range.
                            dgvIFFCORACK.Rows.Clear();

                            txtTHREEBILLTOID.Text = "";
                            txtTHREEBILLTONAME.Text = "";
                            txtTHREEFROM.Text = "";
                            txtTHREETO.Text = "";
                            txtTHREEEXTRALABEL1.Text = "";
                            txtTHREEOTHCHG.Text = "";
                            txtTHREEGROUNDOFF.Text = "";
                            txtTHREEGTOTAL.Text = "";
                            txtTHREETDSPER.Text = "";
                            txtTHREETDSAMT.Text = "";
                            txtTHREETROUNDOFF.Text = "";
                            txtTHREETAMOUNT.Text = "";
                            txtTHREETOTCHALLAN.Text = "";
                            txtTHREETOTBAG.Text = "";
                            txtTHREETOTWEIGHT.Text = "";
                            txtTHREETOTRENT.Text = "";
                            txtTHREETOTAMOUNT.Text = "";
                            getroundvalueTHREE = 0.0d;

                            txtTHREEINVOICENO.Text = "";
                            // A fresh series number is bound for the next IFFCO bill.
                            GETBILLSERIESBINDTHREE();
                            cmbTHREEFIRM.Focus();
                        }
                        // Modify on this tab follows the PCF order inside one transaction, but
                        // with no parsing pass. A bad picker or cell value throws mid-transaction,
                        // and the close in finally discards the partial work.
                        if (rbtnTHREEMODIFY.Checked)
                        {
                            // The flags are cleared first while the old BILL lines still exist for
                            // the subquery, and the lines are deleted after that.
                            string IFFCORACKCHALLANMODIFYTHREE = "UPDATE PCSNP_TRIPHISTORY SET TH_CTB=@TH_CTB,TH_CTBNo=@TH_CTBNo,TH_CTBDate=@TH_CTBDate WHERE TH_ChallanNo IN (SELECT TH_BiltyNo FROM PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm) and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_Type=@TH_ChallanType and Session=@Session and SubFirm=@ChallanSubFirm and Firm=@Firm";
                            con.Open();
                            SqlTransaction tran = con.BeginTransaction();
                            cmd = new SqlCommand(IFFCORACKCHALLANMODIFYTHREE, con, tran);
                            cmd.Parameters.AddWithValue("@TH_CTB", "");
                            cmd.Parameters.AddWithValue("@TH_CTBNO", "");
                            cmd.Parameters.AddWithValue("@TH_CTBDate", System.DBNull.Value);
                            cmd.Parameters.AddWithValue("@TH_No", txtTHREEINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbTHREEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbTHREETRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbTHREETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-RACK");
                            cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            // The generation type from cmbTHREETYPE serves both as TH_GenType of
                            // the old lines and as TH_Type of their notes.
                            cmd.Parameters.AddWithValue("@TH_ChallanType", cmbTHREETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@ChallanSubFirm", organization);
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            cmd.ExecuteNonQuery();
                            // The delete uses the same filter as the subquery above, so it removes
                            // exactly the BILL lines that the subquery read.
                            string TRIP2DELETION = "delete from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            cmd = new SqlCommand(TRIP2DELETION, con, tran);
                            cmd.Parameters.AddWithValue("@TH_No", txtTHREEINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbTHREEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbTHREETRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbTHREETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-RACK");
                            cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            cmd.ExecuteNonQuery();
                            for (int k = 0; k < dgvIFFCORACK.Rows.Count; k++)
                            {
                                string TRIP4SAVE = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_Date,TH_BillToId,TH_BillToName,TH_PType,TH_Month,TH_Year,TH_FromWP,TH_ToWP,TH_BiltyDate," +
                                "TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FPartyId,TH_FPartyName,TH_TPartyId,TH_TPartyName,TH_FLocation,TH_TLocation," +
                                "TH_TMaterial,TH_BAGKG,TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount," +
                                "TH_GROSSAMOUNT,TH_EXTRAAL,TH_EXTRALABEL3,TH_EXTRA,TH_ROUNDOFF,TH_GROSSAMOUNTDISC,TH_TDSPER,TH_TDSAMT,TH_TDSROUNDOFF,TH_AMOUNT," +
                                "TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_Uid,Session,SubFirm,Firm)" +
                                "values(@TH_Prefix,@TH_No,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_PType,@TH_Month,@TH_Year,@TH_FromWP,@TH_ToWP,@TH_BiltyDate," +
                                "@TH_BiltyNo,@TH_VehicleNo,@TH_VehicleType,@TH_FPartyId,@TH_FPartyName,@TH_TPartyId,@TH_TPartyName,@TH_FLocation,@TH_TLocation," +
                                "@TH_TMaterial,@TH_BAGKG,@TH_BAG,@TH_Weight,@TH_KMDIST,@TH_KattRate,@TH_KattAmt,@TH_LoadingRate,@TH_LoadingAmount,@TH_UnLoadingRate,@TH_UnLoadingAmount," +
                                "@TH_GROSSAMOUNT,@TH_EXTRAAL,@TH_EXTRALABEL3,@TH_EXTRA,@TH_ROUNDOFF,@TH_GROSSAMOUNTDISC,@TH_TDSPER,@TH_TDSAMT,@TH_TDSROUNDOFF,@TH_AMOUNT," +
                                "@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid,@Session,@SubFirm,@Firm)";
                                cmd = new SqlCommand(TRIP4SAVE, con, tran);
                                cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixthree);
                                cmd.Parameters.AddWithValue("@TH_No", txtTHREEINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateThreeBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtTHREEBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtTHREEBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_PType", "");
                                cmd.Parameters.AddWithValue("@TH_Month", cmbTHREEMONTH.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Year", cmbTHREEYEAR.Text.Trim());
                                // Rewritten lines take the pickers' current dates, so changing the
                                // range during an edit changes it on every line of the bill.
                                cmd.Parameters.AddWithValue("@TH_FromWP", Convert.ToDateTime(dateTHREEFROMWP.Text));
                                cmd.Parameters.AddWithValue("@TH_ToWP", Convert.ToDateTime(dateTHREETOWP.Text));
                                cmd.Parameters.AddWithValue("@TH_BiltyDate", Convert.ToDateTime(dgvIFFCORACK.Rows[k].Cells[2].FormattedValue.ToString()));
                                cmd.Parameters.AddWithValue("@TH_BiltyNo", dgvIFFCORACK.Rows[k].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_VehicleNo", dgvIFFCORACK.Rows[k].Cells[4].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_VehicleType", dgvIFFCORACK.Rows[k].Cells[5].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_FPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_FPartyName", txtTHREEFROM.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_TPartyName", txtTHREETO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_FLocation", dgvIFFCORACK.Rows[k].Cells[6].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TLocation", dgvIFFCORACK.Rows[k].Cells[7].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TMaterial", dgvIFFCORACK.Rows[k].Cells[8].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_BAGKG", dgvIFFCORACK.Rows[k].Cells[9].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_BAG", dgvIFFCORACK.Rows[k].Cells[10].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_Weight", dgvIFFCORACK.Rows[k].Cells[11].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KMDIST", dgvIFFCORACK.Rows[k].Cells[12].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattRate", dgvIFFCORACK.Rows[k].Cells[13].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattAmt", dgvIFFCORACK.Rows[k].Cells[14].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_LoadingRate", dgvIFFCORACK.Rows[k].Cells[15].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_LoadingAmount", dgvIFFCORACK.Rows[k].Cells[16].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_UnLoadingRate", dgvIFFCORACK.Rows[k].Cells[17].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_UnLoadingAmount", dgvIFFCORACK.Rows[k].Cells[18].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNT", dgvIFFCORACK.Rows[k].Cells[19].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_EXTRAAL", cmbTHREEOTHCHGAL.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_EXTRALABEL3", Convert.ToInt32(txtTHREEEXTRALABEL1.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEEXTRALABEL1.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_EXTRA", Convert.ToInt32(txtTHREEOTHCHG.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEOTHCHG.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", Convert.ToInt32(txtTHREEGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEGROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", Convert.ToInt32(txtTHREEGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEGTOTAL.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSPER", Convert.ToInt32(txtTHREETDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETDSPER.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", Convert.ToInt32(txtTHREETDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETDSAMT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", Convert.ToInt32(txtTHREETROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", Convert.ToInt32(txtTHREETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETAMOUNT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbTHREEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbTHREETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbTHREETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-RACK");
                                cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Today);
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                cmd.ExecuteNonQuery();
                                // This flags each note still on the bill again, with the current
                                // invoice number and bill date.
                                string TRIP3UPDATION = "update PCSNP_TRIPHISTORY set TH_CTB=@TH_CTB,TH_CTBNO=@TH_CTBNO,TH_CTBDate=@TH_CTBDate where TH_ChallanNo=@TH_ChallanNo and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                                cmd = new SqlCommand(TRIP3UPDATION, con, tran);
                                cmd.Parameters.AddWithValue("@TH_CTB", "Y");
                                cmd.Parameters.AddWithValue("@TH_CTBNO", txtTHREEINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_CTBDate", Convert.ToDateTime(dateThreeBill.Text));
                                cmd.Parameters.AddWithValue("@TH_ChallanNo", dgvIFFCORACK.Rows[k].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbTHREEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbTHREETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Type", cmbTHREETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", organization);
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                cmd.ExecuteNonQuery();
                            }
                            // HasRows must be read before the reader is closed.
                            string ARRECEIPTMDFY = "select TH_ARReceiptNo from PCSNP_TRIPHISTORY where TH_ARReceiptNo=@TH_ARReceiptNo and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm and TH_BillType=@TH_BillType";
                            // The lookup also filters on the bill type IFFCO-RACK, so a receivable
                            // row from another tab with the same number is not matched.
                            cmd = new SqlCommand(ARRECEIPTMDFY, con, tran);
                            cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtTHREEINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                            cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-RACK");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            SqlDataReader dr = cmd.ExecuteReader();
                            bool rows = dr != null && dr.HasRows;
                            dr.Close();
                            // Either the existing receivable row is updated or a new one is
                            // inserted, which keeps a single ARBILL row per invoice.
                            if (rows)
                            {
                                // When a row exists, it is updated in place with the values from
                                // the IFFCO boxes. It keeps its receipt number because
                                // TH_ARReceiptNo appears only in WHERE.
                                string ARRECEIPTTHREEMDFY = "update PCSNP_TRIPHISTORY set TH_No=@TH_No,TH_Date=@TH_Date,TH_BillToId=@TH_BillToId,TH_BillToName=@TH_BillToName,TH_ROUNDOFF=@TH_ROUNDOFF,TH_TDSPER=@TH_TDSPER,TH_TDSAMT=@TH_TDSAMT,TH_GROSSAMOUNTDISC=@TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF=@TH_TDSROUNDOFF,TH_AMOUNT=@TH_AMOUNT,TH_DR=@TH_DR,TH_CR=@TH_CR,TH_EntryType=@TH_EntryType,TH_TripType=@TH_TripType,TH_GenType=@TH_GenType,TH_BillType=@TH_BillType,TH_Type=@TH_Type,TH_THStatus=@TH_THStatus,TH_ModifyDate=@TH_ModifyDate,TH_MUid=@TH_MUid where TH_ARReceiptNo=@TH_ARReceiptNo and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm and TH_BillType=@TH_BillType";
                                cmd = new SqlCommand(ARRECEIPTTHREEMDFY, con, tran);
                                cmd.Parameters.AddWithValue("@TH_No", txtTHREEINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateThreeBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtTHREEBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtTHREEBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", Convert.ToInt32(txtTHREEGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEGROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSPER", Convert.ToInt32(txtTHREETDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETDSPER.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", Convert.ToInt32(txtTHREETDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETDSAMT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", Convert.ToInt32(txtTHREEGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEGTOTAL.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", Convert.ToInt32(txtTHREETROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", Convert.ToInt32(txtTHREETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETAMOUNT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_DR", Convert.ToInt32(txtTHREETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETAMOUNT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_CR", settamountTHREE);
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbTHREEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbTHREETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbTHREETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-RACK");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                cmd.Parameters.AddWithValue("@TH_ModifyDate", DateTime.Today);
                                cmd.Parameters.AddWithValue("@TH_MUid", buid);
                                cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtTHREEINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                cmd.ExecuteNonQuery();
                            }
                            else
                            {
                                string ARRECEIPTONESAVE = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_ARRECEIPTNO,TH_Date,TH_BillToId,TH_BillToName,TH_ROUNDOFF,TH_TDSPER,TH_TDSAMT,TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF," +
                                "TH_AMOUNT,TH_DR,TH_CR,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_UId,Session,SubFirm,Firm)values" +
                                "(@TH_Prefix,@TH_No,@TH_ARRECEIPTNO,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_ROUNDOFF,@TH_TDSPER,@TH_TDSAMT,@TH_GROSSAMOUNTDISC,@TH_TDSROUNDOFF," +
                                "@TH_AMOUNT,@TH_DR,@TH_CR,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_UId,@Session,@SubFirm,@Firm)";
                                cmd = new SqlCommand(ARRECEIPTONESAVE, con, tran);
                                cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixthree);
                                cmd.Parameters.AddWithValue("@TH_No", txtTHREEINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtTHREEINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateThreeBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtTHREEBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtTHREEBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", Convert.ToInt32(txtTHREEGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEGROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSPER", Convert.ToInt32(txtTHREETDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETDSPER.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", Convert.ToInt32(txtTHREETDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETDSAMT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", Convert.ToInt32(txtTHREEGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEGTOTAL.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", Convert.ToInt32(txtTHREETROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", Convert.ToInt32(txtTHREETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETAMOUNT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_DR", Convert.ToInt32(txtTHREETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETAMOUNT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_CR", settamountTHREE);
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbTHREEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbTHREETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbTHREETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-RACK");
                                cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Today);
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                cmd.ExecuteNonQuery();
                            }
                            // The commit ends the IFFCO transaction. Only after it do the message,
                            // the print prompt and the clearing run.
                            tran.Commit();
                            con.Close();
                            MessageBox.Show("BILL UPDATED SUCCESSFULLY");
                            DialogResult breswspsone;
                            breswspsone = MessageBox.Show("DO YOU WANT TO PRINT ? PRESS YES", "PRINT INFO", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (breswspsone == DialogResult.Yes)
                            {
                                GETTHREEPRINT();
                            }
                            dgvThreeBillToList.DataSource = null;
                            dgvThreeBillToList.Visible = false;

                            dgvThreeMaterialList.DataSource = null;
                            dgvThreeMaterialList.Visible = false;

                            dgvIFFCORACK.DataSource = null;
                            dgvIFFCORACK.Rows.Clear();

                            txtTHREEBILLTOID.Text = "";
                            txtTHREEBILLTONAME.Text = "";
                            txtTHREEFROM.Text = "";
                            txtTHREETO.Text = "";
                            txtTHREEEXTRALABEL1.Text = "";
                            txtTHREEOTHCHG.Text = "";
                            txtTHREEGROUNDOFF.Text = "";
                            txtTHREEGTOTAL.Text = "";
                            txtTHREETDSPER.Text = "";
                            txtTHREETDSAMT.Text = "";
                            txtTHREETROUNDOFF.Text = "";
                            txtTHREETAMOUNT.Text = "";
                            txtTHREETOTCHALLAN.Text = "";
                            txtTHREETOTBAG.Text = "";
                            txtTHREETOTWEIGHT.Text = "";
                            txtTHREETOTRENT.Text = "";
                            txtTHREETOTAMOUNT.Text = "";
                            getroundvalueTHREE = 0.0d;

                            txtTHREEINVOICENO.Text = "";
                            cmbTHREEFIRM.Focus();
                        }
                    }
                }
            }
            catch (SqlException ECQ)
            {
                // Database errors show the full exception text, including the stack trace, in a
                // message box.
                MessageBox.Show(ECQ.ToString());
            }
            catch (Exception EXQ)
            {
                // Any other exception, such as a FormatException from Convert or an
                // InvalidOperationException, is shown the same way. This catch must stay after the
                // SqlException one, because C# rejects a catch for a base type placed before one
                // for a derived type.
                MessageBox.Show(EXQ.ToString());
            }
            finally
            {
                // The connection is closed even if a command threw while it was open, which rolls
                // back an unfinished modify. Closing an already closed SqlConnection does nothing.
                con.Close();
            }
        }

        /// <summary>
        /// Parses values without keeping the results; its only effect is to throw on bad input. It
        /// checks the same eight boxes the PCF save converts, with the same trimming and the same
        /// emptiness test, so a box that passes here also converts in the save. It does not check
        /// the grid's numeric cells, which are sent as text and converted by the database.
        /// </summary>
        private void CHECKONEVALUES()
        {
            // Every date and amount the PCF save reads is parsed first, so a bad value throws
            // before any row is written or changed.
            Convert.ToDateTime(dateOneBill.Text);
            // Each row's cell 2 is parsed exactly as the save loop does. Text that does not parse
            // throws FormatException here, before any statement runs.
            for (int r = 0; r < dgvPCFRACK.Rows.Count; r++)
            {
                Convert.ToDateTime(dgvPCFRACK.Rows[r].Cells[2].FormattedValue.ToString());
            }
            // The boxes are typed as Control because only the Text property is needed.
            foreach (System.Windows.Forms.Control box in new System.Windows.Forms.Control[] { txtONEEXTRALABEL1, txtONEOTHCHG, txtONEGROUNDOFF, txtONEGTOTAL, txtONETDSPER, txtONETDSAMT, txtONETROUNDOFF, txtONETAMOUNT })
            {
                // An empty or all-space box is skipped, matching the save's rule that turns it
                // into 0.
                if (box.Text.Trim().Length > 0)
                {
                    // The parsed value is discarded. Only the exception matters, and it ends the
                    // save in the general catch.
                    Convert.ToDecimal(box.Text.Trim());
                }
            }
        }
    }
}
