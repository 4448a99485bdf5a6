/*
 * Saves the three billing tabs of this form into one trip-history table. A claim memo becomes one
 * row per challan in its grid. A claim form becomes one bill row plus one receivable row. A sale
 * bill becomes one row per grid entry plus one receivable row. Each tab's branch runs a chain of
 * field and lookup checks, writes rows through the form's shared connection and command fields,
 * offers a print, then clears the tab. Claim memos set or clear a billed mark on the challan rows
 * they list, and claim forms set a billed mark on the claim memo with the same number. Modify on
 * the claim-memo and sale tabs runs inside one transaction, while the other paths open and close
 * the connection around each statement. The form-level session and organization values scope every
 * row written or matched.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLFCI : Form
    {
        /// <summary>
        /// One Save button serves three tabs: claim memos, claim forms and sale-entry bills. Each
        /// tab checks its fields in a fixed order and stops at the first failure, showing a tooltip
        /// or a message box. Every SQL statement opens the shared connection, runs, and closes it
        /// on its own, so each one commits by itself. If a later statement throws, the rows written
        /// before it stay in the table. The catch blocks report the error, and finally closes the
        /// connection.
        /// </summary>
        private void btnSAVE_Click(object sender, EventArgs e)
        {
            // The try wraps all three tab branches. Any exception from a Convert call, a helper
            // lookup, a grid cell or a database statement lands in one of the two catch blocks
            // below, and the finally then runs. A return inside a branch, such as the duplicate
            // stop in new claim mode, also passes through the finally before the handler ends.
            try
            {
                // The three tab checks are separate if statements. Only the selected tab matches,
                // so exactly one branch runs per click.
                if (gunaTCFCI.SelectedTab == tbpFCIMDM)
                {
                    // Trimmed text is tested, so a claim number made only of spaces counts as
                    // empty. The later checks are chained with else if, so none of them runs until
                    // this one passes. The existence lookup is therefore never called with a blank
                    // number.
                    if (string.IsNullOrEmpty(txtONECLAIMNO.Text.Trim()))
                    {
                        // The tooltip is shown against the claim-number box and focus moves there,
                        // so the user can type straight away. Nothing is written to the database
                        // on this path, and the grid and other fields keep their contents.
                        toolTip.ToolTipTitle = "EMPTY"; toolTip.Show("CLAIM NO. SHOULDN'T EMPTY", txtONECLAIMNO);
                        txtONECLAIMNO.Focus();
                    }
                    else if (rbtnONENEW.Checked && INVOICEEXISTONE().Equals("Exist"))
                    {
                        // This branch is reached only in new mode, because the condition tests the
                        // new radio button first and && skips INVOICEEXISTONE when it is not
                        // checked. In modify mode the claim number is expected to exist already.
                        // The helper's result is compared with the exact text "Exist", so any
                        // other return value lets the checks go on.
                        toolTip.ToolTipTitle = "EMPTY"; toolTip.Show("CLAIM NO. ALREADY EXIST", txtONECLAIMNO);
                        txtONECLAIMNO.Focus();
                    }
                    else if (string.IsNullOrEmpty(txtONEBILLTOID.Text.Trim()))
                    {
                        // The bill-to id must be present before the next branch looks it up. A
                        // blank id stops the save here, with the tooltip shown against the id box.
                        toolTip.ToolTipTitle = "EMPTY"; toolTip.Show("BILL TO SHOULDN'T EMPTY", txtONEBILLTOID);
                        txtONEBILLTOID.Focus();
                    }
                    else if (BILLTOEXISTONE().Equals("Does Not Exist"))
                    {

                        // BILLTOEXISTONE is compared with the exact text "Does Not Exist", and any
                        // other result lets the save continue. On this path the bill-to suggestion
                        // grid is emptied and hidden, so its old rows do not sit over the box
                        // while the user corrects the id.
                        toolTip.ToolTipTitle = "WRONG INPUT"; toolTip.Show("BILL TO DOESN'T EXIST", txtONEBILLTOID);
                        dgvOneBillToList.DataSource = null; dgvOneBillToList.Visible = false;
                        // Selects the typed text so the user can overwrite an unknown bill-to id
                        // at once.
                        txtONEBILLTOID.Focus(); txtONEBILLTOID.Select(0, txtONEBILLTOID.Text.Trim().ToString().Length);
                    }
                    else if (dgvFCIMDMCLAIM.Rows.Count <= 0)
                    {
                        // A claim must carry at least one challan. This check runs only after the
                        // claim number and bill-to checks have passed.
                        MessageBox.Show("MUST BE ONE CHALLAN IN AN CLAIM");
                    }
                    else
                    {
                        // New mode takes the series prefix again, re-checks the claim number, and
                        // then writes each grid row with its own open and close. No transaction
                        // spans the loop. If a row fails partway, the rows and challan marks
                        // already written stay in place.
                        if (rbtnONENEW.Checked)
                        {
                            // The prefix is cleared before the call so a prefix left from an
                            // earlier save is not stored unless the call sets it again.
                            seriesprefixone = "";
                            // GETCURRCLAIMSERIESBINDONE runs after the prefix is cleared and
                            // before any insert. Whatever value it leaves in seriesprefixone is
                            // stored as TH_Prefix on every row of this claim.
                            GETCURRCLAIMSERIESBINDONE();
                            // The number about to be saved is checked too, not only the one shown.
                            if (INVOICEEXISTONE().Equals("Exist"))
                            {
                                // This repeats the tooltip of the validation chain. At this point
                                // the user is told the number is taken, even though every earlier
                                // check passed.
                                toolTip.ToolTipTitle = "EMPTY"; toolTip.Show("CLAIM NO. ALREADY EXIST", txtONECLAIMNO);
                                // The return leaves the handler before any row is written. The
                                // finally block still runs, and the grid and fields keep their
                                // contents, so the user can change the number and save again.
                                return;
                            }

                            // Each grid row becomes one claim row sharing the claim number,
                            // followed at once by the billing mark on its challan. If a later row
                            // fails, the earlier challans are already marked.
                            for (int i = 0; i < dgvFCIMDMCLAIM.Rows.Count; i++)
                            {
                                // Each column in the first list pairs with the parameter at the
                                // same position in the values list. A new column must be added to
                                // both lists and given its own AddWithValue call below, or the
                                // insert fails with a column-count or missing-parameter error.
                                string insert = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_Date,TH_BillToId,TH_BillToName,TH_PType,TH_Month,TH_Year,TH_FromMonth,TH_FromYear,TH_ToMonth,TH_ToYear,TH_DropLocation,TH_FromWP,TH_ToWP,TH_BiltyDate,TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FPartyId,TH_FPartyName,TH_TPartyId,TH_TPartyName,TH_CLocation,TH_FLocation,TH_TLocation,TH_TMaterial,TH_BAGKG,TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount,TH_GROSSAMOUNT,TH_EXTRAAL,TH_EXTRALABEL3,TH_EXTRA,TH_ROUNDOFF,TH_GROSSAMOUNTDISC,TH_TDSPER,TH_TDSAMT,TH_TDSROUNDOFF,TH_AMOUNT,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_Uid,Session,SubFirm,Firm)values(@TH_Prefix,@TH_No,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_PType,@TH_Month,@TH_Year,@TH_FromMonth,@TH_FromYear,@TH_ToMonth,@TH_ToYear,@TH_DropLocation,@TH_FromWP,@TH_ToWP,@TH_BiltyDate,@TH_BiltyNo,@TH_VehicleNo,@TH_VehicleType,@TH_FPartyId,@TH_FPartyName,@TH_TPartyId,@TH_TPartyName,@TH_CLocation,@TH_FLocation,@TH_TLocation,@TH_TMaterial,@TH_BAGKG,@TH_BAG,@TH_Weight,@TH_KMDIST,@TH_KattRate,@TH_KattAmt,@TH_LoadingRate,@TH_LoadingAmount,@TH_UnLoadingRate,@TH_UnLoadingAmount,@TH_GROSSAMOUNT,@TH_EXTRAAL,@TH_EXTRALABEL3,@TH_EXTRA,@TH_ROUNDOFF,@TH_GROSSAMOUNTDISC,@TH_TDSPER,@TH_TDSAMT,@TH_TDSROUNDOFF,@TH_AMOUNT,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid,@Session,@SubFirm,@Firm)";
                                // A new SqlCommand is built for each grid row and assigned to the
                                // form's shared cmd field, so parameters from the previous row
                                // never carry over. The command is bound to con without a
                                // transaction, which is why each row commits on its own.
                                cmd = new SqlCommand(insert, con);
                                cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixone);
                                // The claim number is read from the box for every row, so all rows
                                // of one claim share the same TH_No. That shared number is what
                                // the modify delete, the billed check and the claim-form tab's
                                // memo flag all match on.
                                cmd.Parameters.AddWithValue("@TH_No", txtONECLAIMNO.Text.Trim());
                                // The bill date comes from the picker's display text, parsed with
                                // the current culture. The same text is used for TH_CTBDate on the
                                // challans, so the claim and the challan dates always agree.
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateOneBill.Text));
                                // The bill-to id and name are copied from the boxes as they stand,
                                // not looked up again. The stored name is whatever the name box
                                // shows at save time.
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtONEBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtONEBILLTONAME.Text.Trim());
                                // Claim rows leave the party type and the single month and year as
                                // empty strings. The claim period is stored instead as the from
                                // and to month and year taken from the four combos below.
                                cmd.Parameters.AddWithValue("@TH_PType", "");
                                cmd.Parameters.AddWithValue("@TH_Month", "");
                                cmd.Parameters.AddWithValue("@TH_Year", "");
                                cmd.Parameters.AddWithValue("@TH_FromMonth", cmbONEFROMMONTH.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_FromYear", cmbONEFROMYEAR.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ToMonth", cmbONETOMONTH.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ToYear", cmbONETOYEAR.Text.Trim());
                                // The weighment-point fields are stored as database nulls rather
                                // than empty strings. The claim-form and sale inserts in this
                                // handler do the same.
                                cmd.Parameters.AddWithValue("@TH_FromWP", DBNull.Value);
                                cmd.Parameters.AddWithValue("@TH_ToWP", DBNull.Value);
                                cmd.Parameters.AddWithValue("@TH_DropLocation", txtONEDISTRICT.Text.Trim());
                                // The bilty date is parsed from the cell's formatted text. A blank
                                // or unparseable cell throws, which stops the loop with the
                                // earlier grid rows already inserted and marked.
                                cmd.Parameters.AddWithValue("@TH_BiltyDate", Convert.ToDateTime(dgvFCIMDMCLAIM.Rows[i].Cells[2].FormattedValue.ToString()));
                                // Cells are read by position through FormattedValue, so the stored
                                // text is what the grid displays, including any formatting its
                                // column applies. Reordering the grid's columns changes which
                                // value each parameter receives, with no error raised.
                                cmd.Parameters.AddWithValue("@TH_BiltyNo", dgvFCIMDMCLAIM.Rows[i].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_VehicleNo", dgvFCIMDMCLAIM.Rows[i].Cells[4].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_VehicleType", dgvFCIMDMCLAIM.Rows[i].Cells[5].FormattedValue.ToString());
                                // Claim rows carry no from or to party, so these four fields are
                                // empty strings. The places come from the location cells that
                                // follow.
                                cmd.Parameters.AddWithValue("@TH_FPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_FPartyName", "");
                                cmd.Parameters.AddWithValue("@TH_TPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_TPartyName", "");
                                // The centre, from location, to location and material come from
                                // grid columns 6 to 9, in that order.
                                cmd.Parameters.AddWithValue("@TH_CLocation", dgvFCIMDMCLAIM.Rows[i].Cells[6].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_FLocation", dgvFCIMDMCLAIM.Rows[i].Cells[7].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TLocation", dgvFCIMDMCLAIM.Rows[i].Cells[8].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TMaterial", dgvFCIMDMCLAIM.Rows[i].Cells[9].FormattedValue.ToString());
                                // Numeric grid values are passed as strings, so the database
                                // converts them to the column types. A cell that cannot convert
                                // fails that row's insert.
                                cmd.Parameters.AddWithValue("@TH_BAGKG", dgvFCIMDMCLAIM.Rows[i].Cells[10].FormattedValue.ToString());
                                // Bags, weight and distance come from columns 11 to 13, after the
                                // bag size in column 10. Like the other numeric cells, they travel
                                // as text.
                                cmd.Parameters.AddWithValue("@TH_BAG", dgvFCIMDMCLAIM.Rows[i].Cells[11].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_Weight", dgvFCIMDMCLAIM.Rows[i].Cells[12].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KMDIST", dgvFCIMDMCLAIM.Rows[i].Cells[13].FormattedValue.ToString());
                                // The katt, loading and unloading rate and amount pairs come from
                                // columns 14 to 19, and the row's gross amount from column 20.
                                // They are stored as shown and not recomputed here, so an amount
                                // that does not equal rate times quantity is saved as it stands.
                                cmd.Parameters.AddWithValue("@TH_KattRate", dgvFCIMDMCLAIM.Rows[i].Cells[14].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattAmt", dgvFCIMDMCLAIM.Rows[i].Cells[15].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_LoadingRate", dgvFCIMDMCLAIM.Rows[i].Cells[16].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_LoadingAmount", dgvFCIMDMCLAIM.Rows[i].Cells[17].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_UnLoadingRate", dgvFCIMDMCLAIM.Rows[i].Cells[18].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_UnLoadingAmount", dgvFCIMDMCLAIM.Rows[i].Cells[19].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNT", dgvFCIMDMCLAIM.Rows[i].Cells[20].FormattedValue.ToString());
                                // The extra-charge label is an empty string on claim rows. The
                                // claim-form and sale tabs take it from their other-charge combos
                                // instead.
                                cmd.Parameters.AddWithValue("@TH_EXTRAAL", "");
                                // Claim memos carry no extra charge, TDS or gross round-off. These
                                // columns are set to 0 so the table keeps numeric values rather
                                // than nulls.
                                cmd.Parameters.AddWithValue("@TH_EXTRALABEL3", 0);
                                cmd.Parameters.AddWithValue("@TH_EXTRA", 0);
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", 0);
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", 0);
                                cmd.Parameters.AddWithValue("@TH_TDSPER", 0);
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", 0);
                                // The bill-level round-off and total are stored on every challan
                                // row of the claim. Empty text becomes 0. Text that is not a
                                // number throws a FormatException, which the generic catch shows
                                // after any earlier rows are already saved. For example, "12.50"
                                // is stored as 12.50.
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (Convert.ToInt32(txtONETROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETROUNDOFF.Text.Trim()) : 0));
                                // Same rule: a blank total saves as 0, and "4500" saves as 4500 on
                                // each row.
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", (Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0));
                                // The entry, trip and gen type combos are stored on every row. The
                                // modify delete and the release subquery match on all three, so a
                                // claim's rows are found again only while these combos show the
                                // values the claim was saved with.
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                                // The fixed bill type and type values "FCI MDM-CLAIM" and "CLAIM"
                                // are what the modify delete, the billing flag on the claim form
                                // tab and the existence checks match on. A change here must be
                                // made everywhere they appear.
                                cmd.Parameters.AddWithValue("@TH_BillType", "FCI MDM-CLAIM");
                                // TH_Type "CLAIM" separates claim rows from the challan rows in
                                // the same table, which carry the gen-type value as their type.
                                // The billing update below depends on that difference.
                                cmd.Parameters.AddWithValue("@TH_Type", "CLAIM");
                                // Status "C" is written on every row this screen creates.
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                // Today's date is stored with its time part removed.
                                cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Now.Date);
                                // buid, session and organization are form fields that this handler
                                // reads but never changes. Session and organization scope every
                                // read and write here, and buid records which user added the row.
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                cmd.Parameters.AddWithValue("@Session", session);
                                // The sub-firm stored on claim rows is the combo's text, while the
                                // challan match in the billing update below uses organization for
                                // SubFirm.
                                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                                // Each insert opens and closes con around a single
                                // ExecuteNonQuery, and the billing update after it does the same.
                                // The connection therefore holds at most one statement at a time
                                // and is closed between rows.
                                cmd.Parameters.AddWithValue("@Firm", organization); con.Open(); cmd.ExecuteNonQuery(); con.Close();
                                // Marks the challan in this grid row as billed under this claim.
                                // Grid column 3 is stored as TH_BiltyNo on the claim row and is
                                // matched here against TH_ChallanNo. That shared value is what
                                // lets modify mode find and release the challan later.
                                string update = "update PCSNP_TRIPHISTORY set TH_CTB=@TH_CTB,TH_CTBNO=@TH_CTBNO,TH_CTBDate=@TH_CTBDate where TH_ChallanNo=@TH_ChallanNo and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                                cmd = new SqlCommand(update, con);
                                // TH_CTB "Y", the claim number and the bill date together mark the
                                // challan as billed. Modify mode clears these same three columns
                                // before it rewrites the claim, and then marks only the challans
                                // still in the grid.
                                cmd.Parameters.AddWithValue("@TH_CTB", "Y");
                                cmd.Parameters.AddWithValue("@TH_CTBNO", txtONECLAIMNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_CTBDate", Convert.ToDateTime(dateOneBill.Text));
                                cmd.Parameters.AddWithValue("@TH_ChallanNo", dgvFCIMDMCLAIM.Rows[i].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                // The challan's TH_Type is matched on the gen-type combo, the same
                                // text the claim row stores in TH_GenType. The claim row itself
                                // has type "CLAIM", so this update cannot touch claim rows.
                                cmd.Parameters.AddWithValue("@TH_Type", cmbONETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                // The challan's SubFirm is matched against organization, not the
                                // sub-firm combo. A challan is found only if it was saved with
                                // SubFirm equal to the firm value.
                                cmd.Parameters.AddWithValue("@SubFirm", organization);
                                // No row count is checked, so a grid row whose challan number
                                // matches no challan still gets its claim row, and the loop moves
                                // on without a message.
                                cmd.Parameters.AddWithValue("@Firm", organization); con.Open(); cmd.ExecuteNonQuery(); con.Close();
                            }
                            // The success message appears once, after every grid row has been
                            // inserted and marked. If any row throws, this line is skipped and a
                            // catch block shows the exception text instead.
                            MessageBox.Show("CLAIM MEMO SAVED SUCCESSFULLY");
                            // Printing is offered only after the success message, and every row is
                            // already written by then. Declining the prompt changes nothing saved.
                            if (MessageBox.Show("DO YOU WANT TO PRINT ? PRESS YES", "PRINT INFO", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                // Print runs before the fields are cleared below, so it can still
                                // read the on-screen values.
                                GETONEPRINT();
                            }
                            // Clears and hides the lookup grids and all totals after the optional
                            // print, so printing still sees the saved values.
                            dgvOneBillToList.DataSource = null; dgvOneBillToList.Visible = false; dgvOneDistrict.DataSource = null; dgvOneDistrict.Visible = false; dgvOneMaterialList.DataSource = null; dgvOneMaterialList.Visible = false;
                            // New mode clears the grid rows only. This grid is filled row by row
                            // while creating, so it has no data source to drop.
                            dgvFCIMDMCLAIM.Rows.Clear(); txtONEBILLTOID.Text = ""; txtONEBILLTONAME.Text = "";
                            // The period combos, district and summary total boxes are emptied
                            // along with the bill-to fields, so the next claim starts blank. Then
                            // GETCLAIMSERIESBINDONE runs to set up the series for the next entry.
                            cmbONEFROMMONTH.Text = ""; cmbONEFROMYEAR.Text = ""; cmbONETOMONTH.Text = ""; cmbONETOYEAR.Text = ""; txtONEDISTRICT.Text = "";
                            txtONETROUNDOFF.Text = ""; txtONETAMOUNT.Text = "";
                            txtONETOTCHALLAN.Text = ""; txtONETOTBAG.Text = ""; txtONETOTWEIGHT.Text = ""; txtONETOTRENT.Text = ""; txtONETOTAMOUNT.Text = "";
                            // The round-off holder is reset with the fields so the next claim
                            // starts its totals from zero.
                            getroundvalueONE = 0; txtONECLAIMNO.Text = ""; GETCLAIMSERIESBINDONE(); cmbONEFIRM.Focus();
                        }
                        // Modify reuses the claim number in the box, which is why the validation
                        // chain skips the duplicate check in this mode. The bill-to existence and
                        // non-empty grid checks still have to pass before this block runs.
                        if (rbtnONEMODIFY.Checked)
                        {
                            // Every bilty date cell is read before anything is released or
                            // deleted, so a bad cell stops the save while the claim is still whole.
                            // The rest runs in one transaction, so a failing statement leaves it whole too.
                            for (int i = 0; i < dgvFCIMDMCLAIM.Rows.Count; i++)
                            {
                                // The converted value is discarded. The call exists only to throw
                                // a FormatException on a blank or unparseable cell, and it does so
                                // before the connection is opened or the transaction begins.
                                Convert.ToDateTime(dgvFCIMDMCLAIM.Rows[i].Cells[2].FormattedValue.ToString());
                            }
                            // Modify mode on the claim tab first releases the challans the saved
                            // claim points at. The subquery reads the claim rows' TH_BiltyNo
                            // values, so this must run before the delete below removes those rows.
                            // Otherwise the subquery finds nothing and the old challans keep
                            // TH_CTB='Y' with this claim number.
                            string challanupdatebillno = "UPDATE PCSNP_TRIPHISTORY SET TH_CTB=@TH_CTB,TH_CTBNo=@TH_CTBNo,TH_CTBDate=@TH_CTBDate WHERE TH_ChallanNo IN (SELECT TH_BiltyNo FROM PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm) and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_Type=@TH_ChallanType and Session=@Session and SubFirm=@ChallanSubFirm and Firm=@Firm";
                            // The connection opens once for the whole transaction and stays open
                            // until the commit below. Every command in this block must be built
                            // with tran, because SqlClient refuses to run a command without the
                            // pending transaction on a connection that has one.
                            con.Open();
                            SqlTransaction tran = con.BeginTransaction();
                            cmd = new SqlCommand(challanupdatebillno, con, tran);
                            // The release writes empty strings into TH_CTB and the claim number
                            // and a null date. Later, the billing mark in the loop sets "Y" again
                            // only on challans whose numbers are still in the grid.
                            cmd.Parameters.AddWithValue("@TH_CTB", "");
                            cmd.Parameters.AddWithValue("@TH_CTBNO", "");
                            cmd.Parameters.AddWithValue("@TH_CTBDate", DBNull.Value);
                            // The subquery finds the saved claim by its number, the three type
                            // combos, the fixed claim bill type and type, the session, the
                            // sub-firm combo and organization. Changing any of these combos before
                            // a modify makes the subquery find no rows, and no challan is
                            // released.
                            cmd.Parameters.AddWithValue("@TH_No", txtONECLAIMNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "FCI MDM-CLAIM");
                            cmd.Parameters.AddWithValue("@TH_Type", "CLAIM");
                            // The challan rows are matched on TH_Type equal to the chosen claim
                            // type text, not on "CLAIM". The challans a claim can release are
                            // therefore those whose type equals cmbONETYPE.
                            cmd.Parameters.AddWithValue("@TH_ChallanType", cmbONETYPE.Text.Trim());
                            // The session is shared by the inner claim match and the outer challan
                            // match, so only challans from the current session are released.
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                            // Claim rows are matched on the chosen sub-firm, while challan rows
                            // are matched with SubFirm equal to organization. This is the same
                            // rule the billing update in the insert loop uses.
                            cmd.Parameters.AddWithValue("@ChallanSubFirm", organization);
                            // The row count is not checked. A claim whose challans were already
                            // released, or which lists no challans, goes on to the next step
                            // without error.
                            cmd.Parameters.AddWithValue("@Firm", organization); cmd.ExecuteNonQuery();
                            // Keeps the billed mark of a claim already raised on a claim form so
                            // it can be set again on the rewritten rows.
                            string billedcheck = "select TH_CTBDate from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and TH_CTB=@TH_CTB and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            // ExecuteScalar returns the first column of the first matching row, or
                            // null when no claim row carries TH_CTB "Y". A row with "Y" but a null
                            // date returns DBNull.Value, which is not null, so the restore below
                            // still runs and writes a null date back.
                            cmd = new SqlCommand(billedcheck, con, tran);
                            cmd.Parameters.AddWithValue("@TH_No", txtONECLAIMNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "FCI MDM-CLAIM");
                            cmd.Parameters.AddWithValue("@TH_Type", "CLAIM");
                            cmd.Parameters.AddWithValue("@TH_CTB", "Y");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                            // This read has to come before the delete, because the rows that carry
                            // the billed mark are removed by that statement. It runs inside the
                            // transaction, so it sees the claim rows as they stand after the
                            // release.
                            cmd.Parameters.AddWithValue("@Firm", organization); object billeddate = cmd.ExecuteScalar();
                            // The claim is rewritten by deleting all its rows and inserting one
                            // per grid row. A challan dropped from the grid stays released,
                            // because the update above already cleared it and only the rows still
                            // in the grid are marked again below.
                            string delete = "delete from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            // The delete uses the same match values as the release subquery, but
                            // it omits the challan-side parameters. Only claim rows with the fixed
                            // claim bill type and type are removed, and challan rows are never
                            // deleted here.
                            cmd = new SqlCommand(delete, con, tran);
                            cmd.Parameters.AddWithValue("@TH_No", txtONECLAIMNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "FCI MDM-CLAIM");
                            cmd.Parameters.AddWithValue("@TH_Type", "CLAIM");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                            // After this statement the claim has no rows inside the transaction.
                            // The loop below writes one row per grid row in their place.
                            cmd.Parameters.AddWithValue("@Firm", organization); cmd.ExecuteNonQuery();
                            // This mirrors the new-mode loop. Each command carries tran, and the
                            // connection is not opened or closed per row, because it must stay
                            // open until the commit.
                            for (int i = 0; i < dgvFCIMDMCLAIM.Rows.Count; i++)
                            {
                                // The column list places TH_DropLocation after the weighment
                                // fields, unlike the new-mode insert. Each list keeps the same
                                // order as its values, so the stored content of a row is the same
                                // in both modes.
                                string insert = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_Date,TH_BillToId,TH_BillToName,TH_PType,TH_Month,TH_Year,TH_FromMonth,TH_FromYear,TH_ToMonth,TH_ToYear,TH_FromWP,TH_ToWP,TH_DropLocation,TH_BiltyDate,TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FPartyId,TH_FPartyName,TH_TPartyId,TH_TPartyName,TH_CLocation,TH_FLocation,TH_TLocation,TH_TMaterial,TH_BAGKG,TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount,TH_GROSSAMOUNT,TH_EXTRAAL,TH_EXTRALABEL3,TH_EXTRA,TH_ROUNDOFF,TH_GROSSAMOUNTDISC,TH_TDSPER,TH_TDSAMT,TH_TDSROUNDOFF,TH_AMOUNT,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_Uid,Session,SubFirm,Firm)values(@TH_Prefix,@TH_No,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_PType,@TH_Month,@TH_Year,@TH_FromMonth,@TH_FromYear,@TH_ToMonth,@TH_ToYear,@TH_FromWP,@TH_ToWP,@TH_DropLocation,@TH_BiltyDate,@TH_BiltyNo,@TH_VehicleNo,@TH_VehicleType,@TH_FPartyId,@TH_FPartyName,@TH_TPartyId,@TH_TPartyName,@TH_CLocation,@TH_FLocation,@TH_TLocation,@TH_TMaterial,@TH_BAGKG,@TH_BAG,@TH_Weight,@TH_KMDIST,@TH_KattRate,@TH_KattAmt,@TH_LoadingRate,@TH_LoadingAmount,@TH_UnLoadingRate,@TH_UnLoadingAmount,@TH_GROSSAMOUNT,@TH_EXTRAAL,@TH_EXTRALABEL3,@TH_EXTRA,@TH_ROUNDOFF,@TH_GROSSAMOUNTDISC,@TH_TDSPER,@TH_TDSAMT,@TH_TDSROUNDOFF,@TH_AMOUNT,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid,@Session,@SubFirm,@Firm)";
                                cmd = new SqlCommand(insert, con, tran);
                                // Modify mode stores whatever seriesprefixone currently holds on
                                // this form. This tab does not set it in modify mode.
                                cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixone);
                                cmd.Parameters.AddWithValue("@TH_No", txtONECLAIMNO.Text.Trim());
                                // The bill date is parsed from the picker text for every row. A
                                // bad date throws here, after the release and delete, while the
                                // transaction is still uncommitted.
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateOneBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtONEBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtONEBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_PType", "");
                                cmd.Parameters.AddWithValue("@TH_Month", "");
                                cmd.Parameters.AddWithValue("@TH_Year", "");
                                cmd.Parameters.AddWithValue("@TH_FromMonth", cmbONEFROMMONTH.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_FromYear", cmbONEFROMYEAR.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ToMonth", cmbONETOMONTH.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ToYear", cmbONETOYEAR.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_FromWP", DBNull.Value);
                                cmd.Parameters.AddWithValue("@TH_ToWP", DBNull.Value);
                                cmd.Parameters.AddWithValue("@TH_DropLocation", txtONEDISTRICT.Text.Trim());
                                // The pre-loop pass has already converted every bilty date cell,
                                // so this conversion succeeds for each row that reaches it.
                                cmd.Parameters.AddWithValue("@TH_BiltyDate", Convert.ToDateTime(dgvFCIMDMCLAIM.Rows[i].Cells[2].FormattedValue.ToString()));
                                cmd.Parameters.AddWithValue("@TH_BiltyNo", dgvFCIMDMCLAIM.Rows[i].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_VehicleNo", dgvFCIMDMCLAIM.Rows[i].Cells[4].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_VehicleType", dgvFCIMDMCLAIM.Rows[i].Cells[5].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_FPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_FPartyName", "");
                                cmd.Parameters.AddWithValue("@TH_TPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_TPartyName", "");
                                cmd.Parameters.AddWithValue("@TH_CLocation", dgvFCIMDMCLAIM.Rows[i].Cells[6].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_FLocation", dgvFCIMDMCLAIM.Rows[i].Cells[7].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TLocation", dgvFCIMDMCLAIM.Rows[i].Cells[8].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TMaterial", dgvFCIMDMCLAIM.Rows[i].Cells[9].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_BAGKG", dgvFCIMDMCLAIM.Rows[i].Cells[10].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_BAG", dgvFCIMDMCLAIM.Rows[i].Cells[11].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_Weight", dgvFCIMDMCLAIM.Rows[i].Cells[12].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KMDIST", dgvFCIMDMCLAIM.Rows[i].Cells[13].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattRate", dgvFCIMDMCLAIM.Rows[i].Cells[14].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattAmt", dgvFCIMDMCLAIM.Rows[i].Cells[15].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_LoadingRate", dgvFCIMDMCLAIM.Rows[i].Cells[16].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_LoadingAmount", dgvFCIMDMCLAIM.Rows[i].Cells[17].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_UnLoadingRate", dgvFCIMDMCLAIM.Rows[i].Cells[18].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_UnLoadingAmount", dgvFCIMDMCLAIM.Rows[i].Cells[19].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNT", dgvFCIMDMCLAIM.Rows[i].Cells[20].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_EXTRAAL", "");
                                cmd.Parameters.AddWithValue("@TH_EXTRALABEL3", 0);
                                cmd.Parameters.AddWithValue("@TH_EXTRA", 0);
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", 0);
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", 0);
                                cmd.Parameters.AddWithValue("@TH_TDSPER", 0);
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", 0);
                                // The same blank-gives-zero rule as in new mode applies here. For
                                // example, a blank round-off box stores 0 and "0.50" stores 0.50.
                                // Both boxes are parsed inside the transaction.
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (Convert.ToInt32(txtONETROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETROUNDOFF.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", (Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "FCI MDM-CLAIM");
                                cmd.Parameters.AddWithValue("@TH_Type", "CLAIM");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Now.Date);
                                // Because the old rows were deleted and not updated, the rewritten
                                // rows take today's add date and the current buid as their adder.
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization); cmd.ExecuteNonQuery();
                                // Same billing mark as in new mode. It runs after the fresh
                                // insert, so each challan still in the grid ends up with
                                // TH_CTB='Y' and the current claim number and date.
                                string update = "update PCSNP_TRIPHISTORY set TH_CTB=@TH_CTB,TH_CTBNO=@TH_CTBNO,TH_CTBDate=@TH_CTBDate where TH_ChallanNo=@TH_ChallanNo and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                                cmd = new SqlCommand(update, con, tran);
                                // This is the same billing mark as in new mode, but it now runs
                                // inside the transaction. A challan released above and still
                                // listed in the grid ends up marked again with the current bill
                                // date.
                                cmd.Parameters.AddWithValue("@TH_CTB", "Y");
                                cmd.Parameters.AddWithValue("@TH_CTBNO", txtONECLAIMNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_CTBDate", Convert.ToDateTime(dateOneBill.Text));
                                cmd.Parameters.AddWithValue("@TH_ChallanNo", dgvFCIMDMCLAIM.Rows[i].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Type", cmbONETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", organization);
                                cmd.Parameters.AddWithValue("@Firm", organization); cmd.ExecuteNonQuery();
                            }
                            // billeddate is null only when no claim row carried TH_CTB "Y" before
                            // the delete. In that case the rewritten claim stays unmarked, because
                            // the inserts do not set TH_CTB.
                            if (billeddate != null)
                            {
                                // The restore matches claim rows without the entry, trip and gen
                                // type combos. Every claim row with this number, the fixed claim
                                // types, this session and this sub-firm is marked again, including
                                // the rows just inserted.
                                string rebill = "update PCSNP_TRIPHISTORY set TH_CTB=@TH_CTB,TH_CTBDate=@TH_CTBDate where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                                cmd = new SqlCommand(rebill, con, tran);
                                cmd.Parameters.AddWithValue("@TH_CTB", "Y");
                                // The date read before the delete is written back unchanged. The
                                // claim keeps the billing date it had, not today's date.
                                cmd.Parameters.AddWithValue("@TH_CTBDate", billeddate);
                                cmd.Parameters.AddWithValue("@TH_No", txtONECLAIMNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "FCI MDM-CLAIM");
                                cmd.Parameters.AddWithValue("@TH_Type", "CLAIM");
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization); cmd.ExecuteNonQuery();
                            }
                            // The commit makes the release, delete, inserts, challan marks and
                            // restore take effect together. Until it runs, none of those changes
                            // is saved.
                            tran.Commit();
                            con.Close();
                            MessageBox.Show("CLAIM MEMO UPDATED SUCCESSFULLY");
                            // The print prompt follows the commit, so printing reads a claim that
                            // is already fully saved. Declining it changes nothing in the
                            // database.
                            if (MessageBox.Show("DO YOU WANT TO PRINT ? PRESS YES", "PRINT INFO", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                GETONEPRINT();
                            }
                            // The lookup grids are emptied and hidden as in new mode. The claim
                            // grid and fields are cleared on the next line, after the optional
                            // print.
                            dgvOneBillToList.DataSource = null; dgvOneBillToList.Visible = false; dgvOneDistrict.DataSource = null; dgvOneDistrict.Visible = false; dgvOneMaterialList.DataSource = null; dgvOneMaterialList.Visible = false;
                            // DataSource is cleared before Rows.Clear because Windows Forms throws
                            // on Rows.Clear for a data-bound grid. A reopened claim may have been
                            // loaded by binding.
                            dgvFCIMDMCLAIM.DataSource = null; dgvFCIMDMCLAIM.Rows.Clear(); txtONEBILLTOID.Text = ""; txtONEBILLTONAME.Text = "";
                            cmbONEFROMMONTH.Text = ""; cmbONEFROMYEAR.Text = ""; cmbONETOMONTH.Text = ""; cmbONETOYEAR.Text = ""; txtONEDISTRICT.Text = "";
                            txtONETROUNDOFF.Text = ""; txtONETAMOUNT.Text = "";
                            txtONETOTCHALLAN.Text = ""; txtONETOTBAG.Text = ""; txtONETOTWEIGHT.Text = ""; txtONETOTRENT.Text = ""; txtONETOTAMOUNT.Text = "";
                            // Modify leaves the radio choice as it was, so the next save on this
                            // tab is still treated as a modify.
                            getroundvalueONE = 0; txtONECLAIMNO.Text = ""; cmbONEFIRM.Focus();
                        }
                    }
                }

                // The claim-form tab writes one bill row whose number is the claim-memo number
                // itself, marks that memo as billed, and keeps one receivable row per bill. This
                // tab has no grid. Its figures come from text boxes, and its statements run
                // without a transaction.
                if (gunaTCFCI.SelectedTab == tbpFCIFORMA)
                {
                    // As on the claim tab, trimmed text is tested, and the chained checks that
                    // follow do not run until this one passes.
                    if (string.IsNullOrEmpty(txtTWOCLAIMNO.Text.Trim()))
                    {
                        toolTip.ToolTipTitle = "EMPTY"; toolTip.Show("CLAIM NO. SHOULDN'T EMPTY", txtTWOCLAIMNO);
                        txtTWOCLAIMNO.Focus();
                    }
                    else if (rbtnTWONEW.Checked && INVOICEEXISTTWO().Equals("Exist"))
                    {
                        // This duplicate check runs only in new mode, because of the && with the
                        // new radio button. A modify on this tab expects the bill to exist
                        // already.
                        toolTip.ToolTipTitle = "EMPTY"; toolTip.Show("CLAIM NO. ALREADY EXIST", txtTWOCLAIMNO);
                        txtTWOCLAIMNO.Focus();
                    }
                    else if (CLAIMEXISTTWO().Equals("Does Not Exist"))
                    {
                        // CLAIMEXISTTWO runs in both modes, so a claim form can be saved only for
                        // a claim number that this lookup accepts. The save stops only when the
                        // result is exactly "Does Not Exist".
                        toolTip.ToolTipTitle = "EMPTY"; toolTip.Show("CLAIM NO. DOESN'T EXIST", txtTWOCLAIMNO);
                        txtTWOCLAIMNO.Focus();
                    }
                    else if (string.IsNullOrEmpty(txtTWOBILLTOID.Text.Trim()))
                    {
                        // This is the last check on this tab. The bill-to id is tested only for
                        // blank text, and no bill-to lookup or grid check follows.
                        toolTip.ToolTipTitle = "EMPTY"; toolTip.Show("BILL TO SHOULDN'T EMPTY", txtTWOBILLTOID);
                        txtTWOBILLTOID.Focus();
                    }
                    else
                    {
                        // New mode and modify mode are separate ifs, not else-if, so only one runs
                        // because the radio buttons are exclusive.
                        if (rbtnTWONEW.Checked)
                        {
                            // One insert writes the whole claim form. Its figures come from the
                            // tab's boxes, and the fields that belong to challans are given fixed
                            // blanks or zeros.
                            string insert = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_Date,TH_BillToId,TH_BillToName,TH_PType,TH_Month,TH_Year,TH_FromMonth,TH_FromYear,TH_ToMonth,TH_ToYear,TH_FromWP,TH_ToWP,TH_BiltyDate,TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FPartyId,TH_FPartyName,TH_TPartyId,TH_TPartyName,TH_CLocation,TH_FLocation,TH_TLocation,TH_TMaterial,TH_BAGKG,TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount,TH_GROSSAMOUNT,TH_EXTRAAL,TH_EXTRALABEL3,TH_EXTRA,TH_ROUNDOFF,TH_GROSSAMOUNTDISC,TH_TDSPER,TH_TDSAMT,TH_TDSROUNDOFF,TH_AMOUNT,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_Uid,Session,SubFirm,Firm)values(@TH_Prefix,@TH_No,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_PType,@TH_Month,@TH_Year,@TH_FromMonth,@TH_FromYear,@TH_ToMonth,@TH_ToYear,@TH_FromWP,@TH_ToWP,@TH_BiltyDate,@TH_BiltyNo,@TH_VehicleNo,@TH_VehicleType,@TH_FPartyId,@TH_FPartyName,@TH_TPartyId,@TH_TPartyName,@TH_CLocation,@TH_FLocation,@TH_TLocation,@TH_TMaterial,@TH_BAGKG,@TH_BAG,@TH_Weight,@TH_KMDIST,@TH_KattRate,@TH_KattAmt,@TH_LoadingRate,@TH_LoadingAmount,@TH_UnLoadingRate,@TH_UnLoadingAmount,@TH_GROSSAMOUNT,@TH_EXTRAAL,@TH_EXTRALABEL3,@TH_EXTRA,@TH_ROUNDOFF,@TH_GROSSAMOUNTDISC,@TH_TDSPER,@TH_TDSAMT,@TH_TDSROUNDOFF,@TH_AMOUNT,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid,@Session,@SubFirm,@Firm)";
                            cmd = new SqlCommand(insert, con);
                            // seriesprefixtwo is set outside this handler, and this handler never
                            // resets it. The bill row stores whatever value the field holds when
                            // Save is clicked.
                            cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixtwo);
                            cmd.Parameters.AddWithValue("@TH_No", txtTWOCLAIMNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateTwoEntry.Text));
                            cmd.Parameters.AddWithValue("@TH_BillToId", txtTWOBILLTOID.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillToName", txtTWOBILLTONAME.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_PType", "");
                            cmd.Parameters.AddWithValue("@TH_Month", "");
                            cmd.Parameters.AddWithValue("@TH_Year", "");
                            cmd.Parameters.AddWithValue("@TH_FromMonth", cmbTWOFROMMONTH.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_FromYear", cmbTWOFROMYEAR.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_ToMonth", cmbTWOTOMONTH.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_ToYear", cmbTWOTOYEAR.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_FromWP", DBNull.Value);
                            cmd.Parameters.AddWithValue("@TH_ToWP", DBNull.Value);
                            // A claim form has no bilty, so the bilty date is null and the bilty,
                            // vehicle and party fields are empty strings.
                            cmd.Parameters.AddWithValue("@TH_BiltyDate", DBNull.Value);
                            cmd.Parameters.AddWithValue("@TH_BiltyNo", "");
                            cmd.Parameters.AddWithValue("@TH_VehicleNo", "");
                            cmd.Parameters.AddWithValue("@TH_VehicleType", "");
                            cmd.Parameters.AddWithValue("@TH_FPartyId", "");
                            cmd.Parameters.AddWithValue("@TH_FPartyName", "");
                            cmd.Parameters.AddWithValue("@TH_TPartyId", "");
                            cmd.Parameters.AddWithValue("@TH_TPartyName", "");
                            // The centre, from location and material come from the tab's boxes.
                            // The to location is an empty string, because a claim form records no
                            // destination.
                            cmd.Parameters.AddWithValue("@TH_CLocation", txtTWOCENTER.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_FLocation", txtTWOFROMLOCATION.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TLocation", "");
                            cmd.Parameters.AddWithValue("@TH_TMaterial", txtTWOMATERIAL.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BAGKG", 0);
                            // Bags, weight and gross amount pass as trimmed text, not through the
                            // blank-gives-zero rule. A blank box therefore sends an empty string,
                            // not 0.
                            cmd.Parameters.AddWithValue("@TH_BAG", txtTWOBAGS.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_Weight", txtTWOWEIGHT.Text.Trim());
                            // Distance and all the rate and amount pairs are zero on a claim form.
                            // Its money is held in the gross amount, the extra charges and the
                            // total.
                            cmd.Parameters.AddWithValue("@TH_KMDIST", 0);
                            cmd.Parameters.AddWithValue("@TH_KattRate", 0);
                            cmd.Parameters.AddWithValue("@TH_KattAmt", 0);
                            cmd.Parameters.AddWithValue("@TH_LoadingRate", 0);
                            cmd.Parameters.AddWithValue("@TH_LoadingAmount", 0);
                            cmd.Parameters.AddWithValue("@TH_UnLoadingRate", 0);
                            cmd.Parameters.AddWithValue("@TH_UnLoadingAmount", 0);
                            cmd.Parameters.AddWithValue("@TH_GROSSAMOUNT", txtTWOGAMOUNT.Text.Trim());
                            // The other-charge label comes from a combo and is stored as text. The
                            // two amounts that follow are parsed as decimals.
                            cmd.Parameters.AddWithValue("@TH_EXTRAAL", cmbTWOOTHCHGAL.Text.Trim());
                            // The extra label value and the other charge follow the same
                            // blank-gives-0 rule. Non-numeric text throws before anything on this
                            // tab is written.
                            cmd.Parameters.AddWithValue("@TH_EXTRALABEL3", (Convert.ToInt32(txtTWOEXTRALABEL1.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOEXTRALABEL1.Text.Trim()) : 0));
                            cmd.Parameters.AddWithValue("@TH_EXTRA", (Convert.ToInt32(txtTWOOTHCHG.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOOTHCHG.Text.Trim()) : 0));
                            cmd.Parameters.AddWithValue("@TH_ROUNDOFF", 0);
                            cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", 0);
                            cmd.Parameters.AddWithValue("@TH_TDSPER", 0);
                            cmd.Parameters.AddWithValue("@TH_TDSAMT", 0);
                            cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (Convert.ToInt32(txtTWOTROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTROUNDOFF.Text.Trim()) : 0));
                            cmd.Parameters.AddWithValue("@TH_AMOUNT", (Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0));
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                            // The bill type "FCI CLAIM-FORMA" with type "BILL" identifies the form
                            // row. Its receivable row uses the same bill type with type "ARBILL".
                            cmd.Parameters.AddWithValue("@TH_BillType", "FCI CLAIM-FORMA");
                            cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                            cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Now.Date);
                            cmd.Parameters.AddWithValue("@TH_Uid", buid);
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                            // The bill row is saved before the memo flag and the receivable row
                            // are written. If either of those statements fails, the bill row stays
                            // saved without them.
                            cmd.Parameters.AddWithValue("@Firm", organization); con.Open(); cmd.ExecuteNonQuery(); con.Close();
                            // Flags the source claim memo rows as billed once a claim form is
                            // raised against them. It matches on claim number, the fixed claim
                            // bill and type values and the chosen sub-firm, so every row of that
                            // memo is flagged, one per challan. The statement sets TH_CTB and TH_CTBDate.
                            string update = "update PCSNP_TRIPHISTORY set TH_CTB=@TH_CTB,TH_CTBDate=@TH_CTBDate where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            cmd = new SqlCommand(update, con);
                            cmd.Parameters.AddWithValue("@TH_CTB", "Y");
                            // TH_CTBDate is today's date, not the form's entry date. Only TH_CTB
                            // and the date change, and TH_CTBNo keeps whatever the memo rows held.
                            cmd.Parameters.AddWithValue("@TH_CTBDate", DateTime.Now.Date);
                            cmd.Parameters.AddWithValue("@TH_No", txtTWOCLAIMNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "FCI MDM-CLAIM");
                            cmd.Parameters.AddWithValue("@TH_Type", "CLAIM");
                            cmd.Parameters.AddWithValue("@Session", session);
                            // The memo is matched with this tab's sub-firm combo. A memo saved
                            // under a different sub-firm is not flagged, and no message says so.
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization); con.Open(); cmd.ExecuteNonQuery(); con.Close();
                            // Writes the receivable entry for the new claim form. TH_ARReceiptNo
                            // holds the bill number so that later modifies can find this row.
                            // TH_DR carries the bill total and TH_CR carries settamountTWO.
                            string arentry = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_ARRECEIPTNO,TH_Date,TH_BillToId,TH_BillToName,TH_ROUNDOFF,TH_TDSPER,TH_TDSAMT,TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF,TH_AMOUNT,TH_DR,TH_CR,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_UId,Session,SubFirm,Firm)values(@TH_Prefix,@TH_No,@TH_ARRECEIPTNO,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_ROUNDOFF,@TH_TDSPER,@TH_TDSAMT,@TH_GROSSAMOUNTDISC,@TH_TDSROUNDOFF,@TH_AMOUNT,@TH_DR,@TH_CR,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_UId,@Session,@SubFirm,@Firm)";
                            // A new command replaces cmd, so none of the bill-row parameters carry
                            // over. Only the receivable columns named in this statement are set.
                            cmd = new SqlCommand(arentry, con);
                            cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixtwo);
                            cmd.Parameters.AddWithValue("@TH_No", txtTWOCLAIMNO.Text.Trim());
                            // TH_No and TH_ARReceiptNo both take the claim number. The modify path
                            // finds this row through TH_ARReceiptNo.
                            cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtTWOCLAIMNO.Text.Trim()); cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateTwoEntry.Text));
                            cmd.Parameters.AddWithValue("@TH_BillToId", txtTWOBILLTOID.Text.Trim()); cmd.Parameters.AddWithValue("@TH_BillToName", txtTWOBILLTONAME.Text.Trim());
                            // The receivable row carries zero for round-off, TDS percent, TDS
                            // amount and discount. Only the final round-off, the amount and the
                            // two sides hold figures.
                            cmd.Parameters.AddWithValue("@TH_ROUNDOFF", 0); cmd.Parameters.AddWithValue("@TH_TDSPER", 0); cmd.Parameters.AddWithValue("@TH_TDSAMT", 0); cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", 0);
                            cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (Convert.ToInt32(txtTWOTROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTROUNDOFF.Text.Trim()) : 0));
                            cmd.Parameters.AddWithValue("@TH_AMOUNT", (Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0));
                            // The debit equals the total amount box. An empty box gives 0 for both
                            // TH_AMOUNT and TH_DR.
                            cmd.Parameters.AddWithValue("@TH_DR", (Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0));
                            // settamountTWO is a form field that this handler reads but never
                            // changes. For example, a total box of "2500" with settamountTWO at 0
                            // stores TH_DR 2500 and TH_CR 0.
                            cmd.Parameters.AddWithValue("@TH_CR", settamountTWO); cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim()); cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim()); cmd.Parameters.AddWithValue("@TH_BillType", "FCI CLAIM-FORMA"); cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                            cmd.Parameters.AddWithValue("@TH_THStatus", "C"); cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Now.Date);
                            cmd.Parameters.AddWithValue("@TH_Uid", buid); cmd.Parameters.AddWithValue("@Session", session); cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization); con.Open(); cmd.ExecuteNonQuery(); con.Close();
                            // The message appears only after all three statements have run. A
                            // failure in any of them shows the exception text instead, with the
                            // earlier statements already saved.
                            MessageBox.Show("BILL SAVED SUCCESSFULLY");
                            if (MessageBox.Show("DO YOU WANT TO PRINT ? PRESS YES", "PRINT INFO", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                GETTWOPRINT();
                            }
                            // The tab's inputs are emptied after the optional print, so the print
                            // still reads the values that were saved.
                            txtTWOBILLTOID.Text = ""; txtTWOBILLTONAME.Text = ""; cmbTWOFROMMONTH.Text = ""; cmbTWOFROMYEAR.Text = ""; cmbTWOTOMONTH.Text = "";
                            cmbTWOTOYEAR.Text = ""; txtTWOCENTER.Text = ""; txtTWOFROMLOCATION.Text = ""; txtTWOMATERIAL.Text = ""; txtTWOBAGS.Text = ""; txtTWOWEIGHT.Text = ""; txtTWOGAMOUNT.Text = ""; txtTWOEXTRALABEL1.Text = ""; txtTWOOTHCHG.Text = ""; txtTWOTROUNDOFF.Text = ""; txtTWOTAMOUNT.Text = "";
                            // After saving, the tab returns to new mode so the next save cannot
                            // overwrite the bill just saved.
                            getroundvalueTWO = 0; txtTWOCLAIMNO.Text = ""; rbtnTWONEW.Checked = true; cmbTWOFIRM.Focus();
                        }
                        // Modify updates the bill row in place, flags the memo again, and then
                        // updates or inserts the receivable row. Each statement opens and closes
                        // the connection on its own, with no transaction, so a later failure
                        // leaves the earlier changes saved.
                        if (rbtnTWOMODIFY.Checked)
                        {
                            // A claim form is a single row, so modify updates it in place instead
                            // of deleting and reinserting. The entry, trip and gen type columns
                            // are set to the same values they are matched on, so those three
                            // cannot change through this statement.
                            string delete = "update PCSNP_TRIPHISTORY set TH_Prefix=@TH_Prefix,TH_Date=@TH_Date,TH_BillToId=@TH_BillToId,TH_BillToName=@TH_BillToName,TH_FromMonth=@TH_FromMonth,TH_FromYear=@TH_FromYear,TH_ToMonth=@TH_ToMonth,TH_ToYear=@TH_ToYear,TH_CLocation=@TH_CLocation,TH_FLocation=@TH_FLocation,TH_TMaterial=@TH_TMaterial,TH_BAG=@TH_BAG,TH_Weight=@TH_Weight,TH_GROSSAMOUNT=@TH_GROSSAMOUNT,TH_EXTRAAL=@TH_EXTRAAL,TH_EXTRALABEL3=@TH_EXTRALABEL3,TH_EXTRA=@TH_EXTRA,TH_TDSROUNDOFF=@TH_TDSROUNDOFF,TH_AMOUNT=@TH_AMOUNT,TH_EntryType=@TH_EntryType,TH_TripType=@TH_TripType,TH_GenType=@TH_GenType,TH_MUid=@TH_MUid where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            cmd = new SqlCommand(delete, con);
                            // The prefix is rewritten from seriesprefixtwo's current value, which
                            // may differ from the prefix the row was first saved with.
                            cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixtwo);
                            cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateTwoEntry.Text));
                            cmd.Parameters.AddWithValue("@TH_BillToId", txtTWOBILLTOID.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillToName", txtTWOBILLTONAME.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_FromMonth", cmbTWOFROMMONTH.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_FromYear", cmbTWOFROMYEAR.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_ToMonth", cmbTWOTOMONTH.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_ToYear", cmbTWOTOYEAR.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_CLocation", txtTWOCENTER.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_FLocation", txtTWOFROMLOCATION.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TMaterial", txtTWOMATERIAL.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BAG", txtTWOBAGS.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_Weight", txtTWOWEIGHT.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GROSSAMOUNT", txtTWOGAMOUNT.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EXTRAAL", cmbTWOOTHCHGAL.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EXTRALABEL3", (Convert.ToInt32(txtTWOEXTRALABEL1.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOEXTRALABEL1.Text.Trim()) : 0));
                            cmd.Parameters.AddWithValue("@TH_EXTRA", (Convert.ToInt32(txtTWOOTHCHG.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOOTHCHG.Text.Trim()) : 0));
                            cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (Convert.ToInt32(txtTWOTROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTROUNDOFF.Text.Trim()) : 0));
                            cmd.Parameters.AddWithValue("@TH_AMOUNT", (Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0));
                            // TH_MUid records the modifying user. TH_AddDate and TH_Uid are not in
                            // the SET list, so the row keeps its creation details.
                            cmd.Parameters.AddWithValue("@TH_MUid", buid);
                            cmd.Parameters.AddWithValue("@TH_No", txtTWOCLAIMNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "FCI CLAIM-FORMA");
                            cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            // The match includes the sub-firm combo and the three type combos. If
                            // no row matches, the update changes nothing and raises no error, and
                            // the handler goes on to the memo flag and receivable steps.
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
                            // Repeats the claim flag in modify mode, so a claim stays marked even
                            // if the form is saved again under a different sub-firm that also
                            // holds this claim number.
                            string update = "update PCSNP_TRIPHISTORY set TH_CTB=@TH_CTB,TH_CTBDate=@TH_CTBDate where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            cmd = new SqlCommand(update, con);
                            cmd.Parameters.AddWithValue("@TH_CTB", "Y");
                            // The flag date is refreshed to today on every modify, replacing the
                            // date set when the form was first saved.
                            cmd.Parameters.AddWithValue("@TH_CTBDate", DateTime.Now.Date);
                            cmd.Parameters.AddWithValue("@TH_No", txtTWOCLAIMNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "FCI MDM-CLAIM");
                            cmd.Parameters.AddWithValue("@TH_Type", "CLAIM");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
                            // The connection is reopened just for the lookup reader. It is closed
                            // again right after HasRows has been read.
                            con.Open();
                            // The receivable row is looked up by TH_ARReceiptNo, which always
                            // carries the bill number. If one exists it is updated, otherwise it
                            // is inserted. Saving a modified bill repeatedly therefore leaves
                            // exactly one ARBILL row per bill number, sub-firm and session.
                            string arentry = "select TH_ARReceiptNo from PCSNP_TRIPHISTORY where TH_ARReceiptNo=@TH_ARReceiptNo and TH_Type=@TH_Type and TH_BillType=@TH_BillType and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            cmd = new SqlCommand(arentry, con);
                            cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtTWOCLAIMNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "FCI CLAIM-FORMA");
                            cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            // Only HasRows is used, and no row value is read from the reader. The
                            // lookup scopes by the claim number, the receivable type and bill
                            // type, the session, the sub-firm combo and organization.
                            SqlDataReader dr1 = cmd.ExecuteReader();
                            // HasRows is read before con.Close(), because closing the connection
                            // also closes the reader. The flag is kept in a local so that the
                            // update or insert below can reopen the connection.
                            bool arexists = dr1 != null && dr1.HasRows;
                            con.Close();
                            // With an existing row, the receivable figures, date and bill-to are
                            // replaced and TH_ModifyDate is set. Without one, a fresh row is added
                            // with TH_AddDate, exactly as in new mode.
                            if (arexists)
                            {
                                // @TH_Type appears both in SET and in WHERE with the single value
                                // "ARBILL". The row keeps its type while being matched on it.
                                string updatear = "update PCSNP_TRIPHISTORY set TH_No=@TH_No,TH_Date=@TH_Date,TH_BillToId=@TH_BillToId,TH_BillToName=@TH_BillToName,TH_ROUNDOFF=@TH_ROUNDOFF,TH_TDSPER=@TH_TDSPER,TH_TDSAMT=@TH_TDSAMT,TH_GROSSAMOUNTDISC=@TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF=@TH_TDSROUNDOFF,TH_AMOUNT=@TH_AMOUNT,TH_DR=@TH_DR,TH_CR=@TH_CR,TH_EntryType=@TH_EntryType,TH_TripType=@TH_TripType,TH_GenType=@TH_GenType,TH_BillType=@TH_BillType,TH_Type=@TH_Type,TH_THStatus=@TH_THStatus,TH_ModifyDate=@TH_ModifyDate,TH_MUid=@TH_MUid where TH_ARReceiptNo=@TH_ARReceiptNo and TH_Type=@TH_Type and TH_BillType=@TH_BillType and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                                cmd = new SqlCommand(updatear, con);
                                // TH_No is set to the same claim number the row is matched on, so
                                // it stays paired with TH_ARReceiptNo.
                                cmd.Parameters.AddWithValue("@TH_No", txtTWOCLAIMNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateTwoEntry.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtTWOBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtTWOBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", 0);
                                cmd.Parameters.AddWithValue("@TH_TDSPER", 0);
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", 0);
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", 0);
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (Convert.ToInt32(txtTWOTROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTROUNDOFF.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", (Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0));
                                // The debit tracks the amount box. For example, changing the
                                // amount from "2500" to "2600" stores 2600 in both TH_AMOUNT and
                                // TH_DR, while TH_CR takes settamountTWO's current value.
                                cmd.Parameters.AddWithValue("@TH_DR", (Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_CR", settamountTWO);
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "FCI CLAIM-FORMA");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                cmd.Parameters.AddWithValue("@TH_ModifyDate", DateTime.Now.Date);
                                cmd.Parameters.AddWithValue("@TH_MUid", buid);
                                cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtTWOCLAIMNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                con.Open();
                                cmd.ExecuteNonQuery();
                                con.Close();
                            }
                            else
                            {
                                // The insert is the same as the new-mode receivable insert. It
                                // runs only when no receivable row was found for this number,
                                // scope and sub-firm.
                                string arentryinsert = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_ARRECEIPTNO,TH_Date,TH_BillToId,TH_BillToName,TH_ROUNDOFF,TH_TDSPER,TH_TDSAMT,TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF,TH_AMOUNT,TH_DR,TH_CR,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_UId,Session,SubFirm,Firm)values(@TH_Prefix,@TH_No,@TH_ARRECEIPTNO,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_ROUNDOFF,@TH_TDSPER,@TH_TDSAMT,@TH_GROSSAMOUNTDISC,@TH_TDSROUNDOFF,@TH_AMOUNT,@TH_DR,@TH_CR,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_UId,@Session,@SubFirm,@Firm)";
                                cmd = new SqlCommand(arentryinsert, con);
                                cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixtwo);
                                cmd.Parameters.AddWithValue("@TH_No", txtTWOCLAIMNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtTWOCLAIMNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateTwoEntry.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtTWOBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtTWOBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", 0);
                                cmd.Parameters.AddWithValue("@TH_TDSPER", 0);
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", 0);
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", 0);
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (Convert.ToInt32(txtTWOTROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTROUNDOFF.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", (Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_DR", (Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_CR", settamountTWO);
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "FCI CLAIM-FORMA");
                                cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Now.Date);
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization); con.Open(); cmd.ExecuteNonQuery(); con.Close();
                            }
                            // The message appears after the bill update, the memo flag and the
                            // receivable step have all run.
                            MessageBox.Show("BILL UPDATED SUCCESSFULLY");
                            if (MessageBox.Show("DO YOU WANT TO PRINT ? PRESS YES", "PRINT INFO", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                GETTWOPRINT();
                            }
                            txtTWOBILLTOID.Text = ""; txtTWOBILLTONAME.Text = ""; cmbTWOFROMMONTH.Text = ""; cmbTWOFROMYEAR.Text = ""; cmbTWOTOMONTH.Text = "";
                            cmbTWOTOYEAR.Text = ""; txtTWOCENTER.Text = ""; txtTWOFROMLOCATION.Text = ""; txtTWOMATERIAL.Text = ""; txtTWOBAGS.Text = ""; txtTWOWEIGHT.Text = ""; txtTWOGAMOUNT.Text = ""; txtTWOEXTRALABEL1.Text = ""; txtTWOOTHCHG.Text = ""; txtTWOTROUNDOFF.Text = ""; txtTWOTAMOUNT.Text = "";
                            // Same reset after a modify, so the next entry starts as a new bill.
                            getroundvalueTWO = 0; txtTWOCLAIMNO.Text = ""; rbtnTWONEW.Checked = true; cmbTWOFIRM.Focus();
                        }
                    }
                }
                // The sale tab saves one bill row per grid entry and one receivable row, all under
                // the number in the bill box. Sale rows carry drop location, CFT and quantity in
                // place of challan fields, and they store an empty prefix.
                if (gunaTCFCI.SelectedTab == tbpFCISALE)
                {
                    // Trimmed text is tested, so a bill number made only of spaces stops the save
                    // before any lookup runs.
                    if (string.IsNullOrEmpty(txtTHREEBILLNO.Text.Trim()))
                    {
                        toolTip.ToolTipTitle = "EMPTY"; toolTip.Show("BILL NO. SHOULDN'T EMPTY", txtTHREEBILLNO);
                        txtTHREEBILLNO.Focus();
                    }
                    else if (rbtnTHREENEW.Checked && INVOICEEXISTTHREE().Equals("Exist"))
                    {
                        // This check runs only in new mode. In modify mode the number must name
                        // the bill being rewritten.
                        toolTip.ToolTipTitle = "EMPTY"; toolTip.Show("BILL NO. ALREADY EXIST", txtTHREEBILLNO);
                        txtTHREEBILLNO.Focus();
                    }
                    else if (string.IsNullOrEmpty(txtTHREEBILLTOID.Text.Trim()))
                    {
                        toolTip.ToolTipTitle = "EMPTY"; toolTip.Show("BILL TO SHOULDN'T EMPTY", txtTHREEBILLTOID);
                        txtTHREEBILLTOID.Focus();
                    }
                    else if (BILLTOEXISTTHREE().Equals("Does Not Exist"))
                    {

                        // As on the claim tab, the save stops only on the exact text "Does Not
                        // Exist". The bill-to suggestion grid is emptied and hidden, and the id
                        // text is selected for retyping.
                        toolTip.ToolTipTitle = "WRONG INPUT"; toolTip.Show("BILL TO DOESN'T EXIST", txtTHREEBILLTOID);
                        dgvThreeBillToList.DataSource = null; dgvThreeBillToList.Visible = false;
                        txtTHREEBILLTOID.Focus(); txtTHREEBILLTOID.Select(0, txtTHREEBILLTOID.Text.Trim().ToString().Length);
                    }
                    else if (dgvFCISALE.Rows.Count <= 0)
                    {
                        // A sale bill needs at least one grid row. This check runs only after the
                        // number and bill-to checks have passed.
                        MessageBox.Show("MUST BE ONE ENTRY IN AN BILL");
                    }
                    else
                    {
                        if (rbtnTHREENEW.Checked)
                        {
                            // Sale bills are always stored with an empty prefix; the inserts below
                            // pass "" directly.
                            seriesprefixthree = "";

                            // Each grid row is inserted with its own open and close, and no
                            // transaction spans the loop. If a row fails, the rows before it stay
                            // saved, and the receivable row after the loop is never written.
                            for (int i = 0; i < dgvFCISALE.Rows.Count; i++)
                            {
                                // Unlike the claim inserts, this column list includes TH_CFT and
                                // TH_QUANTITY, and it leaves out the from and to month and year.
                                string insert = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_Date,TH_BillToId,TH_BillToName,TH_PType,TH_Month,TH_Year,TH_FromWP,TH_ToWP,TH_CLocation,TH_TMaterial,TH_BiltyDate,TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FPartyId,TH_FPartyName,TH_TPartyId,TH_TPartyName,TH_FLocation,TH_TLocation,TH_DropLocation,TH_CFT,TH_QUANTITY,TH_BAGKG,TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount,TH_GROSSAMOUNT,TH_EXTRAAL,TH_EXTRALABEL3,TH_EXTRA,TH_ROUNDOFF,TH_GROSSAMOUNTDISC,TH_TDSPER,TH_TDSAMT,TH_TDSROUNDOFF,TH_AMOUNT,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_Uid,Session,SubFirm,Firm)values(@TH_Prefix,@TH_No,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_PType,@TH_Month,@TH_Year,@TH_FromWP,@TH_ToWP,@TH_CLocation,@TH_TMaterial,@TH_BiltyDate,@TH_BiltyNo,@TH_VehicleNo,@TH_VehicleType,@TH_FPartyId,@TH_FPartyName,@TH_TPartyId,@TH_TPartyName,@TH_FLocation,@TH_TLocation,@TH_DropLocation,@TH_CFT,@TH_QUANTITY,@TH_BAGKG,@TH_BAG,@TH_Weight,@TH_KMDIST,@TH_KattRate,@TH_KattAmt,@TH_LoadingRate,@TH_LoadingAmount,@TH_UnLoadingRate,@TH_UnLoadingAmount,@TH_GROSSAMOUNT,@TH_EXTRAAL,@TH_EXTRALABEL3,@TH_EXTRA,@TH_ROUNDOFF,@TH_GROSSAMOUNTDISC,@TH_TDSPER,@TH_TDSAMT,@TH_TDSROUNDOFF,@TH_AMOUNT,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid,@Session,@SubFirm,@Firm)";
                                cmd = new SqlCommand(insert, con);
                                cmd.Parameters.AddWithValue("@TH_Prefix", "");
                                cmd.Parameters.AddWithValue("@TH_No", txtTHREEBILLNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateThreeBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtTHREEBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtTHREEBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_PType", "");
                                // Sale bills store a single month and year from the two combos.
                                // Claim rows leave these empty and store a range instead.
                                cmd.Parameters.AddWithValue("@TH_Month", cmbTHREEMONTH.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Year", cmbTHREEYEAR.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_FromWP", DBNull.Value);
                                cmd.Parameters.AddWithValue("@TH_ToWP", DBNull.Value);
                                // The centre and material are bill-level boxes copied onto every
                                // row, while the drop location varies by row.
                                cmd.Parameters.AddWithValue("@TH_CLocation", txtTHREECENTER.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TMaterial", txtTHREEMATERIAL.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BiltyDate", DBNull.Value);
                                cmd.Parameters.AddWithValue("@TH_BiltyNo", "");
                                cmd.Parameters.AddWithValue("@TH_VehicleNo", "");
                                cmd.Parameters.AddWithValue("@TH_VehicleType", "");
                                cmd.Parameters.AddWithValue("@TH_FPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_FPartyName", "");
                                cmd.Parameters.AddWithValue("@TH_TPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_TPartyName", "");
                                cmd.Parameters.AddWithValue("@TH_FLocation", "");
                                cmd.Parameters.AddWithValue("@TH_TLocation", "");
                                // Sale grid columns 2 to 7 map to drop location, CFT, quantity,
                                // bags, weight and gross amount. Bags and weight here follow the
                                // grid order, not the claim grid's order.
                                cmd.Parameters.AddWithValue("@TH_DropLocation", dgvFCISALE.Rows[i].Cells[2].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_CFT", dgvFCISALE.Rows[i].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_QUANTITY", dgvFCISALE.Rows[i].Cells[4].FormattedValue.ToString());
                                // Bag size, distance and every rate and amount pair are zero on
                                // sale rows. The money per row is held in the gross amount from
                                // grid column 7.
                                cmd.Parameters.AddWithValue("@TH_BAGKG", 0);
                                cmd.Parameters.AddWithValue("@TH_BAG", dgvFCISALE.Rows[i].Cells[5].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_Weight", dgvFCISALE.Rows[i].Cells[6].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KMDIST", 0);
                                cmd.Parameters.AddWithValue("@TH_KattRate", 0);
                                cmd.Parameters.AddWithValue("@TH_KattAmt", 0);
                                cmd.Parameters.AddWithValue("@TH_LoadingRate", 0);
                                cmd.Parameters.AddWithValue("@TH_LoadingAmount", 0);
                                cmd.Parameters.AddWithValue("@TH_UnLoadingRate", 0);
                                cmd.Parameters.AddWithValue("@TH_UnLoadingAmount", 0);
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNT", dgvFCISALE.Rows[i].Cells[7].FormattedValue.ToString());
                                // The extra-charge label and the two extra amounts are bill-level
                                // values, repeated on each row of the bill.
                                cmd.Parameters.AddWithValue("@TH_EXTRAAL", cmbTHREEOTHCHGAL.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_EXTRALABEL3", (Convert.ToInt32(txtTHREEEXTRALABEL1.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEEXTRALABEL1.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_EXTRA", (Convert.ToInt32(txtTHREEOTHCHG.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEOTHCHG.Text.Trim()) : 0));
                                // The gross round-off, gross total, TDS percent, TDS amount and
                                // final round-off are bill-level figures copied onto every grid
                                // row.
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (Convert.ToInt32(txtTHREEGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEGROUNDOFF.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (Convert.ToInt32(txtTHREEGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEGTOTAL.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_TDSPER", (Convert.ToInt32(txtTHREETDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETDSPER.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", (Convert.ToInt32(txtTHREETDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETDSAMT.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (Convert.ToInt32(txtTHREETROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETROUNDOFF.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", (Convert.ToInt32(txtTHREETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETAMOUNT.Text.Trim()) : 0));
                                // The entry and gen type combos are stored as typed, and the
                                // modify delete matches on both. Changing either combo before a
                                // modify leaves the old rows unmatched.
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbTHREEENTRYTYPE.Text.Trim());
                                // The trip type is fixed to "FCI BILL" for sale entries, whatever
                                // the trip-type combo shows.
                                cmd.Parameters.AddWithValue("@TH_TripType", "FCI BILL");
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbTHREETYPE.Text.Trim());
                                // The sale bill type with type "BILL" marks these rows. The
                                // receivable row uses the same bill type with type "ARBILL", which
                                // keeps it out of the modify delete.
                                cmd.Parameters.AddWithValue("@TH_BillType", "FCI SALE-ENTRY");
                                cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Now.Date);
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                                // Each row opens and closes the connection. The next iteration
                                // builds a fresh command, so no parameter from this row remains.
                                cmd.Parameters.AddWithValue("@Firm", organization); con.Open(); cmd.ExecuteNonQuery(); con.Close();
                            }

                            // One receivable row per sale bill, written after all the grid rows.
                            // It carries the bill-level totals, with TH_DR equal to the total
                            // amount and TH_CR equal to settamountTHREE.
                            string inserttransaction = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_ARRECEIPTNO,TH_Date,TH_BillToId,TH_BillToName,TH_ROUNDOFF,TH_TDSPER,TH_TDSAMT,TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF,TH_AMOUNT,TH_DR,TH_CR,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_UId,Session,SubFirm,Firm)values(@TH_Prefix,@TH_No,@TH_ARRECEIPTNO,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_ROUNDOFF,@TH_TDSPER,@TH_TDSAMT,@TH_GROSSAMOUNTDISC,@TH_TDSROUNDOFF,@TH_AMOUNT,@TH_DR,@TH_CR,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_UId,@Session,@SubFirm,@Firm)";
                            // The receivable insert runs only after the loop has finished without
                            // an exception, so a bill with a failed row has no receivable row.
                            cmd = new SqlCommand(inserttransaction, con);
                            cmd.Parameters.AddWithValue("@TH_Prefix", "");
                            cmd.Parameters.AddWithValue("@TH_No", txtTHREEBILLNO.Text.Trim());
                            // TH_ARReceiptNo holds the bill number. The modify path finds this row
                            // through that column.
                            cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtTHREEBILLNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateThreeBill.Text));
                            cmd.Parameters.AddWithValue("@TH_BillToId", txtTHREEBILLTOID.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillToName", txtTHREEBILLTONAME.Text.Trim());
                            // The boxes are stored as typed, and no arithmetic is done here. For
                            // example, round-off "0.40", TDS percent "2", TDS amount "90" and
                            // total "4410" store 0.40, 2, 90 and 4410, with TH_DR also 4410.
                            cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (Convert.ToInt32(txtTHREEGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEGROUNDOFF.Text.Trim()) : 0));
                            cmd.Parameters.AddWithValue("@TH_TDSPER", (Convert.ToInt32(txtTHREETDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETDSPER.Text.Trim()) : 0));
                            cmd.Parameters.AddWithValue("@TH_TDSAMT", (Convert.ToInt32(txtTHREETDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETDSAMT.Text.Trim()) : 0));
                            // The gross total box is stored in TH_GROSSAMOUNTDISC on both the bill
                            // rows and the receivable row.
                            cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (Convert.ToInt32(txtTHREEGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEGTOTAL.Text.Trim()) : 0));
                            cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (Convert.ToInt32(txtTHREETROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETROUNDOFF.Text.Trim()) : 0));
                            cmd.Parameters.AddWithValue("@TH_AMOUNT", (Convert.ToInt32(txtTHREETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETAMOUNT.Text.Trim()) : 0));
                            cmd.Parameters.AddWithValue("@TH_DR", (Convert.ToInt32(txtTHREETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETAMOUNT.Text.Trim()) : 0));
                            // The credit side is taken from settamountTHREE as it stands when Save
                            // is clicked.
                            cmd.Parameters.AddWithValue("@TH_CR", settamountTHREE);
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbTHREEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", "FCI BILL");
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbTHREETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "FCI SALE-ENTRY");
                            cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                            cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                            cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Now.Date);
                            cmd.Parameters.AddWithValue("@TH_Uid", buid);
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization); con.Open(); cmd.ExecuteNonQuery(); con.Close();
                            // The success message appears only after every grid row and the
                            // receivable row have been inserted.
                            MessageBox.Show("BILL SAVED SUCCESSFULLY");
                            if (MessageBox.Show("DO YOU WANT TO PRINT ? PRESS YES", "PRINT INFO", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                GETTHREEPRINT();
                            }
                            // Clears the lookup grids so stale suggestions do not reappear for the
                            // next bill.
                            dgvThreeBillToList.DataSource = null; dgvThreeBillToList.Visible = false; dgvThreeCenter.DataSource = null; dgvThreeCenter.Visible = false; dgvThreeMaterialList.DataSource = null; dgvThreeMaterialList.Visible = false; dgvThreeDepot.DataSource = null; dgvThreeDepot.Visible = false;
                            // New mode clears the grid rows directly. The summary boxes on the
                            // next line are emptied as well, so the next bill starts blank.
                            dgvFCISALE.Rows.Clear(); txtTHREEBILLTOID.Text = ""; txtTHREEBILLTONAME.Text = ""; cmbTHREEMONTH.Text = ""; cmbTHREEYEAR.Text = ""; txtTHREEEXTRALABEL1.Text = ""; txtTHREEOTHCHG.Text = ""; txtTHREEGROUNDOFF.Text = ""; txtTHREEGTOTAL.Text = "";
                            txtTHREETDSPER.Text = ""; txtTHREETDSAMT.Text = ""; txtTHREETROUNDOFF.Text = ""; txtTHREETAMOUNT.Text = ""; txtTHREETOTENTRY.Text = ""; txtTHREETOTBAGDES.Text = ""; txtTHREETOTQTYDES.Text = ""; txtTHREETOTBAGREC.Text = ""; txtTHREETOTQTYREC.Text = ""; txtTHREETOTAMOUNT.Text = "";
                            // Resets to new mode and clears the number so a second click cannot
                            // resave the same bill.
                            getroundvalueTHREE = 0; txtTHREEBILLNO.Text = ""; rbtnTHREENEW.Checked = true; cmbTHREEFIRM.Focus();
                        }
                        // Modify checks its inputs first, then deletes the bill rows, reinserts
                        // one per grid row and updates or inserts the receivable row. All of this
                        // runs in one transaction that is committed at the end.
                        if (rbtnTHREEMODIFY.Checked)
                        {
                            // The bill date and every amount box are read before the old rows are
                            // deleted, so bad text stops the save while the bill is still whole.
                            // The rest runs in one transaction, so a failing statement leaves it whole too.
                            Convert.ToDateTime(dateThreeBill.Text);
                            // The eight amount boxes used by the inserts are checked with the same
                            // rule: skip a blank box, otherwise parse it. For example, text such
                            // as "abc" throws here, before anything is deleted.
                            foreach (Control amountbox in new Control[] { txtTHREEEXTRALABEL1, txtTHREEOTHCHG, txtTHREEGROUNDOFF, txtTHREEGTOTAL, txtTHREETDSPER, txtTHREETDSAMT, txtTHREETROUNDOFF, txtTHREETAMOUNT })
                            {
                                // The converted value is discarded. Only the exception matters,
                                // and a blank box is skipped because the inserts store 0 for it.
                                if (amountbox.Text.Trim().Length > 0) Convert.ToDecimal(amountbox.Text.Trim());
                            }
                            // Sale-entry rows are always written with TH_TripType "FCI BILL", so
                            // the delete matches that value.
                            string delete = "delete from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            // The connection opens once and stays open for the transaction. Every
                            // command below is built with tran, so it runs inside that
                            // transaction.
                            con.Open();
                            SqlTransaction tran = con.BeginTransaction();
                            // The delete matches only rows of type "BILL", so the receivable row
                            // survives it and is updated further down.
                            cmd = new SqlCommand(delete, con, tran);
                            cmd.Parameters.AddWithValue("@TH_No", txtTHREEBILLNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbTHREEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", "FCI BILL");
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbTHREETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "FCI SALE-ENTRY");
                            cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                            // After this statement the bill has no bill rows inside the
                            // transaction. The loop that follows writes one row per grid row in
                            // their place.
                            cmd.Parameters.AddWithValue("@Firm", organization); cmd.ExecuteNonQuery();
                            // Reinserts every grid row after the delete. The bill total, round-off
                            // and TDS fields are copied onto each row, so per-bill figures repeat
                            // across all rows of the bill.
                            for (int i = 0; i < dgvFCISALE.Rows.Count; i++)
                            {
                                // The insert is the same as in new mode, but each command carries
                                // tran and the connection stays open across rows.
                                string insert = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_Date,TH_BillToId,TH_BillToName,TH_PType,TH_Month,TH_Year,TH_FromWP,TH_ToWP,TH_CLocation,TH_TMaterial,TH_BiltyDate,TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FPartyId,TH_FPartyName,TH_TPartyId,TH_TPartyName,TH_FLocation,TH_TLocation,TH_DropLocation,TH_CFT,TH_QUANTITY,TH_BAGKG,TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount,TH_GROSSAMOUNT,TH_EXTRAAL,TH_EXTRALABEL3,TH_EXTRA,TH_ROUNDOFF,TH_GROSSAMOUNTDISC,TH_TDSPER,TH_TDSAMT,TH_TDSROUNDOFF,TH_AMOUNT,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_Uid,Session,SubFirm,Firm)values(@TH_Prefix,@TH_No,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_PType,@TH_Month,@TH_Year,@TH_FromWP,@TH_ToWP,@TH_CLocation,@TH_TMaterial,@TH_BiltyDate,@TH_BiltyNo,@TH_VehicleNo,@TH_VehicleType,@TH_FPartyId,@TH_FPartyName,@TH_TPartyId,@TH_TPartyName,@TH_FLocation,@TH_TLocation,@TH_DropLocation,@TH_CFT,@TH_QUANTITY,@TH_BAGKG,@TH_BAG,@TH_Weight,@TH_KMDIST,@TH_KattRate,@TH_KattAmt,@TH_LoadingRate,@TH_LoadingAmount,@TH_UnLoadingRate,@TH_UnLoadingAmount,@TH_GROSSAMOUNT,@TH_EXTRAAL,@TH_EXTRALABEL3,@TH_EXTRA,@TH_ROUNDOFF,@TH_GROSSAMOUNTDISC,@TH_TDSPER,@TH_TDSAMT,@TH_TDSROUNDOFF,@TH_AMOUNT,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid,@Session,@SubFirm,@Firm)";
                                cmd = new SqlCommand(insert, con, tran);
                                cmd.Parameters.AddWithValue("@TH_Prefix", "");
                                cmd.Parameters.AddWithValue("@TH_No", txtTHREEBILLNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateThreeBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtTHREEBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtTHREEBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_PType", "");
                                cmd.Parameters.AddWithValue("@TH_Month", cmbTHREEMONTH.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Year", cmbTHREEYEAR.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_FromWP", DBNull.Value);
                                cmd.Parameters.AddWithValue("@TH_ToWP", DBNull.Value);
                                cmd.Parameters.AddWithValue("@TH_CLocation", txtTHREECENTER.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TMaterial", txtTHREEMATERIAL.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BiltyDate", DBNull.Value);
                                cmd.Parameters.AddWithValue("@TH_BiltyNo", "");
                                cmd.Parameters.AddWithValue("@TH_VehicleNo", "");
                                cmd.Parameters.AddWithValue("@TH_VehicleType", "");
                                cmd.Parameters.AddWithValue("@TH_FPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_FPartyName", "");
                                cmd.Parameters.AddWithValue("@TH_TPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_TPartyName", "");
                                cmd.Parameters.AddWithValue("@TH_FLocation", "");
                                cmd.Parameters.AddWithValue("@TH_TLocation", "");
                                // Grid columns 2 to 7 are read by position through FormattedValue,
                                // as in new mode. The numeric cells are passed as text.
                                cmd.Parameters.AddWithValue("@TH_DropLocation", dgvFCISALE.Rows[i].Cells[2].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_CFT", dgvFCISALE.Rows[i].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_QUANTITY", dgvFCISALE.Rows[i].Cells[4].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_BAGKG", 0);
                                cmd.Parameters.AddWithValue("@TH_BAG", dgvFCISALE.Rows[i].Cells[5].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_Weight", dgvFCISALE.Rows[i].Cells[6].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KMDIST", 0);
                                cmd.Parameters.AddWithValue("@TH_KattRate", 0);
                                cmd.Parameters.AddWithValue("@TH_KattAmt", 0);
                                cmd.Parameters.AddWithValue("@TH_LoadingRate", 0);
                                cmd.Parameters.AddWithValue("@TH_LoadingAmount", 0);
                                cmd.Parameters.AddWithValue("@TH_UnLoadingRate", 0);
                                cmd.Parameters.AddWithValue("@TH_UnLoadingAmount", 0);
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNT", dgvFCISALE.Rows[i].Cells[7].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_EXTRAAL", cmbTHREEOTHCHGAL.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_EXTRALABEL3", (Convert.ToInt32(txtTHREEEXTRALABEL1.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEEXTRALABEL1.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_EXTRA", (Convert.ToInt32(txtTHREEOTHCHG.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEOTHCHG.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (Convert.ToInt32(txtTHREEGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEGROUNDOFF.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (Convert.ToInt32(txtTHREEGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEGTOTAL.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_TDSPER", (Convert.ToInt32(txtTHREETDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETDSPER.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", (Convert.ToInt32(txtTHREETDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETDSAMT.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (Convert.ToInt32(txtTHREETROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETROUNDOFF.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", (Convert.ToInt32(txtTHREETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETAMOUNT.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbTHREEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", "FCI BILL");
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbTHREETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "FCI SALE-ENTRY");
                                cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                // Because the old rows were deleted, the rewritten rows take
                                // today's add date and the current buid as their adder.
                                cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Now.Date);
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization); cmd.ExecuteNonQuery();
                            }
                            // Same existence check as on the claim-form tab. A sale bill has one
                            // ARBILL row regardless of how many grid rows it has.
                            string arentry = "select TH_ARReceiptNo from PCSNP_TRIPHISTORY where TH_ARReceiptNo=@TH_ARReceiptNo and TH_Type=@TH_Type and TH_BillType=@TH_BillType and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            // The lookup also carries tran, because the connection has a pending
                            // transaction. It scopes by the bill number, the receivable type and
                            // bill type, the session, the sub-firm combo and organization.
                            cmd = new SqlCommand(arentry, con, tran);
                            cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtTHREEBILLNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "FCI SALE-ENTRY");
                            cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            SqlDataReader dr1 = cmd.ExecuteReader();
                            bool arexists = dr1 != null && dr1.HasRows;
                            // The reader must be closed before the next command runs on this
                            // connection. A connection allows only one open reader unless its
                            // connection string enables multiple active result sets. Unlike the
                            // claim-form tab, the connection stays open here for the transaction.
                            dr1.Close();
                            // With an existing receivable row, its figures are replaced in place.
                            // Without one, a new row is inserted, so the bill ends up with one
                            // receivable row in either case.
                            if (arexists)
                            {
                                string updatear = "update PCSNP_TRIPHISTORY set TH_No=@TH_No,TH_Date=@TH_Date,TH_BillToId=@TH_BillToId,TH_BillToName=@TH_BillToName,TH_ROUNDOFF=@TH_ROUNDOFF,TH_TDSPER=@TH_TDSPER,TH_TDSAMT=@TH_TDSAMT,TH_GROSSAMOUNTDISC=@TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF=@TH_TDSROUNDOFF,TH_AMOUNT=@TH_AMOUNT,TH_DR=@TH_DR,TH_CR=@TH_CR,TH_EntryType=@TH_EntryType,TH_TripType=@TH_TripType,TH_GenType=@TH_GenType,TH_BillType=@TH_BillType,TH_Type=@TH_Type,TH_THStatus=@TH_THStatus,TH_ModifyDate=@TH_ModifyDate,TH_MUid=@TH_MUid where TH_ARReceiptNo=@TH_ARReceiptNo and TH_Type=@TH_Type and TH_BillType=@TH_BillType and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                                cmd = new SqlCommand(updatear, con, tran);
                                cmd.Parameters.AddWithValue("@TH_No", txtTHREEBILLNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateThreeBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtTHREEBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtTHREEBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (Convert.ToInt32(txtTHREEGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEGROUNDOFF.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_TDSPER", (Convert.ToInt32(txtTHREETDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETDSPER.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", (Convert.ToInt32(txtTHREETDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETDSAMT.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (Convert.ToInt32(txtTHREEGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEGTOTAL.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (Convert.ToInt32(txtTHREETROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETROUNDOFF.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", (Convert.ToInt32(txtTHREETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETAMOUNT.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_DR", (Convert.ToInt32(txtTHREETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETAMOUNT.Text.Trim()) : 0));
                                // TH_CR takes settamountTHREE's current value and replaces
                                // whatever the row held before.
                                cmd.Parameters.AddWithValue("@TH_CR", settamountTHREE);
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbTHREEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", "FCI BILL");
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbTHREETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "FCI SALE-ENTRY");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                // TH_ModifyDate and TH_MUid record the change, while TH_AddDate
                                // and TH_Uid keep the row's original values.
                                cmd.Parameters.AddWithValue("@TH_ModifyDate", DateTime.Now.Date);
                                cmd.Parameters.AddWithValue("@TH_MUid", buid);
                                cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtTHREEBILLNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization); cmd.ExecuteNonQuery();
                            }
                            else
                            {
                                // The insert is the same as the new-mode receivable insert, but it
                                // runs inside the transaction.
                                string arentryinsert = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_ARRECEIPTNO,TH_Date,TH_BillToId,TH_BillToName,TH_ROUNDOFF,TH_TDSPER,TH_TDSAMT,TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF,TH_AMOUNT,TH_DR,TH_CR,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_UId,Session,SubFirm,Firm)values(@TH_Prefix,@TH_No,@TH_ARRECEIPTNO,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_ROUNDOFF,@TH_TDSPER,@TH_TDSAMT,@TH_GROSSAMOUNTDISC,@TH_TDSROUNDOFF,@TH_AMOUNT,@TH_DR,@TH_CR,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_UId,@Session,@SubFirm,@Firm)";
                                cmd = new SqlCommand(arentryinsert, con, tran);
                                cmd.Parameters.AddWithValue("@TH_Prefix", "");
                                cmd.Parameters.AddWithValue("@TH_No", txtTHREEBILLNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtTHREEBILLNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateThreeBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtTHREEBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtTHREEBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (Convert.ToInt32(txtTHREEGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEGROUNDOFF.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_TDSPER", (Convert.ToInt32(txtTHREETDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETDSPER.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", (Convert.ToInt32(txtTHREETDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETDSAMT.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (Convert.ToInt32(txtTHREEGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREEGTOTAL.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (Convert.ToInt32(txtTHREETROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETROUNDOFF.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", (Convert.ToInt32(txtTHREETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETAMOUNT.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_DR", (Convert.ToInt32(txtTHREETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTHREETAMOUNT.Text.Trim()) : 0));
                                cmd.Parameters.AddWithValue("@TH_CR", settamountTHREE);
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbTHREEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", "FCI BILL");
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbTHREETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "FCI SALE-ENTRY");
                                cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Now.Date);
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization); cmd.ExecuteNonQuery();
                            }
                            // The commit makes the delete, the reinserted rows and the receivable
                            // change take effect together. Until then, none of them is saved.
                            tran.Commit();
                            con.Close();
                            // The message follows the commit. Any failure before the commit skips
                            // it and shows the exception text instead.
                            MessageBox.Show("BILL UPDATED SUCCESSFULLY");
                            if (MessageBox.Show("DO YOU WANT TO PRINT ? PRESS YES", "PRINT INFO", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                GETTHREEPRINT();
                            }
                            dgvThreeBillToList.DataSource = null; dgvThreeBillToList.Visible = false; dgvThreeCenter.DataSource = null; dgvThreeCenter.Visible = false; dgvThreeMaterialList.DataSource = null; dgvThreeMaterialList.Visible = false; dgvThreeDepot.DataSource = null; dgvThreeDepot.Visible = false;
                            // The sale grid is unbound first for the same reason before its rows
                            // are cleared.
                            dgvFCISALE.DataSource = null; dgvFCISALE.Rows.Clear(); txtTHREEBILLTOID.Text = ""; txtTHREEBILLTONAME.Text = ""; cmbTHREEMONTH.Text = ""; cmbTHREEYEAR.Text = ""; txtTHREEEXTRALABEL1.Text = ""; txtTHREEOTHCHG.Text = ""; txtTHREEGROUNDOFF.Text = ""; txtTHREEGTOTAL.Text = "";
                            // The tab returns to new mode and the bill number is cleared, so a
                            // second click cannot rewrite the same bill by accident.
                            txtTHREETDSPER.Text = ""; txtTHREETDSAMT.Text = ""; txtTHREETROUNDOFF.Text = ""; txtTHREETAMOUNT.Text = ""; txtTHREETOTENTRY.Text = ""; txtTHREETOTBAGDES.Text = ""; txtTHREETOTQTYDES.Text = ""; txtTHREETOTBAGREC.Text = ""; txtTHREETOTQTYREC.Text = ""; txtTHREETOTAMOUNT.Text = ""; getroundvalueTHREE = 0; txtTHREEBILLNO.Text = ""; rbtnTHREENEW.Checked = true; cmbTHREEFIRM.Focus();
                        }
                    }
                }
            }
            catch (SqlException sqlex)
            {
                // The full exception text is shown, including the SQL error. A modify of a claim
                // memo or sale bill is rolled back when the connection closes; otherwise rows
                // written before the failing statement remain saved.
                MessageBox.Show(sqlex.ToString());
            }
            catch (Exception ex)
            {
                // FormatException from the Convert calls ends up here, along with any other
                // non-SQL error from the grid, the helpers or the print methods. The full
                // exception text is shown to the user.
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                 // Closes the connection if an exception left it open mid-statement. Closing an
                 // already closed SqlConnection does nothing.
                 con.Close();
            }
        }
    }
}
