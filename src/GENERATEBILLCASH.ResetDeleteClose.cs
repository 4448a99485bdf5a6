/*
 * Handlers for the delete and close buttons of the cash billing form, plus the form's dispose
 * logic. Deleting works on whichever of the two tabs is selected: the cash-rent tab (ONE controls)
 * or the cash-bill tab (TWO controls). In modify mode with a bill number entered, it runs
 * parameterised UPDATEs on PCSNP_TRIPHISTORY through the shared con and cmd fields. Every UPDATE
 * is filtered by the tab's entry type, trip type, type and firm combos, plus session and
 * organization. After the updates, or when not in modify mode, the tab's grids, text boxes and
 * rounding fields are cleared. Rows are never physically removed; they are flagged with status "D"
 * and the current buid.
 */
using Guna.UI2.WinForms;
using Guna.UI2.WinForms.Suite;
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLCASH : Form
    {
        private void btnRESET_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Deletes the bill shown on the active tab. Both tab checks are plain ifs, but SelectedTab
        /// holds one page, so at most one block runs. All database work shares the form-level con:
        /// each statement opens it, executes and closes it. A failure jumps to the catch blocks,
        /// and the finally block closes the connection.
        /// </summary>
        private void btnDELETE_Click(object sender, EventArgs e)
        {
            try
            {
                // Cash-rent tab. Of the two tabs, only this one runs the extra UPDATE that clears
                // the challan-to-bill link fields.
                if (gunaTCCASH.SelectedTab == tbpCASHRENT) // ONE
                {
                    // Only modify mode touches the database. New mode, or no mode selected, falls
                    // to the else branch, which just resets the tab.
                    if (rbtnONEMODIFY.Checked)
                    {
                        // The text is trimmed before the check, so a bill number of only spaces,
                        // such as "   ", counts as empty. It shows the tooltip, returns focus to
                        // the box and runs no SQL.
                        if (string.IsNullOrEmpty(txtONEINVOICENO.Text.Trim()))
                        {
                            toolTip.ToolTipTitle = "EMPTY";
                            toolTip.Show("BILL NO. SHOULDN'T EMPTY", txtONEINVOICENO);

                            txtONEINVOICENO.Focus();
                        }
                        else
                        {
                            // Clears TH_CTB, TH_CTBNo and TH_CTBDate on challan rows. A challan
                            // row qualifies when its TH_ChallanNo appears as the TH_BiltyNo of
                            // this bill's BILL-type rows. The inner query matches the bill by
                            // number, combos, bill type, session, sub-firm and firm. The outer
                            // rows must share entry type, trip type, session and firm, and must
                            // have TH_Type equal to the type combo.
                            string str = "UPDATE PCSNP_TRIPHISTORY " + "SET TH_CTB=@TH_CTB,TH_CTBNo=@TH_CTBNo,TH_CTBDate=@TH_CTBDate " + "WHERE TH_ChallanNo IN (" + "SELECT TH_BiltyNo FROM PCSNP_TRIPHISTORY " + "where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and " + "TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and " + "SubFirm=@SubFirm and Firm=@Firm" + ") and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and " + "TH_Type=@TH_ChallanType and Session=@Session and SubFirm=@ChallanSubFirm and Firm=@Firm";

                            cmd = new SqlCommand(str, con);
                            // The link fields are blanked, and the date is set to NULL via
                            // DBNull.Value, because a null CLR value would not be sent as a
                            // parameter value.
                            cmd.Parameters.AddWithValue("@TH_CTB", "");
                            cmd.Parameters.AddWithValue("@TH_CTBNO", "");
                            cmd.Parameters.AddWithValue("@TH_CTBDate", DBNull.Value);

                            // Every combo and box value is trimmed, so stray spaces around a
                            // selection do not stop rows from matching.
                            cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "CASH RENT-BILL");
                            cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            // @TH_ChallanType reuses the type combo, which is also the bill's
                            // @TH_GenType. Challan rows are therefore matched on TH_Type against
                            // the same text the bill rows are matched on in TH_GenType.
                            cmd.Parameters.AddWithValue("@TH_ChallanType", cmbONETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                            // Challan rows are matched on SubFirm = organization, not on the
                            // sub-firm chosen in the combo, while the inner bill lookup uses the
                            // combo's sub-firm.
                            cmd.Parameters.AddWithValue("@ChallanSubFirm", organization);
                            cmd.Parameters.AddWithValue("@Firm", organization);

                            // Opened just before execution and closed right after, so the next
                            // command can open the same connection again.
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();

                            // Flags the bill's header rows (TH_Type "BILL") as deleted by setting
                            // TH_THStatus to "D". TH_CUid records buid.
                            string HISTORY = "update PCSNP_TRIPHISTORY " + "set TH_THStatus=@TH_THStatus,TH_CUid=@TH_CUid " + "where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and " + "TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and " + "SubFirm=@SubFirm and Firm=@Firm";
                            cmd = new SqlCommand(HISTORY, con);
                            cmd.Parameters.AddWithValue("@TH_THStatus", "D");
                            cmd.Parameters.AddWithValue("@TH_CUid", buid);

                            cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "CASH RENT-BILL");
                            cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);

                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();

                            // Same statement text as the previous one, but bound with TH_Type
                            // "ARBILL". It flags the second set of rows that belong to the same
                            // bill number in the same way.
                            string PDCROW = "update PCSNP_TRIPHISTORY " + "set TH_THStatus=@TH_THStatus,TH_CUid=@TH_CUid " + "where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and " + "TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and " + "SubFirm=@SubFirm and Firm=@Firm";
                            cmd = new SqlCommand(PDCROW, con);
                            cmd.Parameters.AddWithValue("@TH_THStatus", "D");
                            cmd.Parameters.AddWithValue("@TH_CUid", buid);

                            cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "CASH RENT-BILL");
                            cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);

                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();

                            // Reached only when all the statements above ran without throwing. The
                            // message does not depend on how many rows each UPDATE affected, so it
                            // also shows when no row matched.
                            MessageBox.Show("BILL DELETED SUCCESSFULLY");

                            //BASICS
                            dgvOneBillToList.DataSource = null;
                            // The lookup grids are unbound and hidden, so no suggestion list from
                            // the deleted bill stays on screen.
                            dgvOneBillToList.Visible = false;

                            dgvOneMaterialList.DataSource = null;
                            dgvOneMaterialList.Visible = false;

                            dgvCASHRENT.DataSource = null;
                            // DataSource is set to null first, and then rows are cleared.
                            // Rows.Clear covers a grid that was filled by adding rows directly.
                            dgvCASHRENT.Rows.Clear();

                            txtONEBILLTOID.Text = "";
                            txtONEBILLTONAME.Text = "";
                            txtONEFROM.Text = "";
                            txtONETO.Text = "";
                            txtONEGTOTAL.Text = "";
                            txtONEEXTRALABEL1.Text = "";
                            txtONEOTHCHG.Text = "";
                            txtONEGROUNDOFF.Text = "";
                            txtONEGTOTAL.Text = "";
                            txtONETDSPER.Text = "";
                            txtONETDSAMT.Text = "";
                            txtONETROUNDOFF.Text = "";
                            txtONETAMOUNT.Text = "";

                            // Resets the form-level rounding and total-amount fields for this tab,
                            // so later calculations start from zero and not from the deleted bill.
                            getroundvalueONE = 0;
                            settamountONE = 0;

                            //NON COMMON
                            txtONEINVOICENO.Text = "";
                            // GETTOTALONE and GETGTCOUNTONE run after the grid and amount boxes
                            // are emptied, so they work on the cleared state.
                            GETTOTALONE();
                            GETGTCOUNTONE();

                            dateOneBill.Focus();
                        }
                    }
                    else
                    {
                        // Outside modify mode there is no bill to delete. The tab is reset the
                        // same way as after a successful delete, but no SQL runs.
                        MessageBox.Show("OOPS!!!");

                        //BASICS
                        dgvOneBillToList.DataSource = null;
                        dgvOneBillToList.Visible = false;

                        dgvOneMaterialList.DataSource = null;
                        dgvOneMaterialList.Visible = false;

                        dgvCASHRENT.DataSource = null;
                        dgvCASHRENT.Rows.Clear();

                        txtONEBILLTOID.Text = "";
                        txtONEBILLTONAME.Text = "";
                        txtONEFROM.Text = "";
                        txtONETO.Text = "";
                        txtONEGTOTAL.Text = "";
                        txtONEEXTRALABEL1.Text = "";
                        txtONEOTHCHG.Text = "";
                        txtONEGROUNDOFF.Text = "";
                        txtONEGTOTAL.Text = "";
                        txtONETDSPER.Text = "";
                        txtONETDSAMT.Text = "";
                        txtONETROUNDOFF.Text = "";
                        txtONETAMOUNT.Text = "";

                        getroundvalueONE = 0;
                        settamountONE = 0;

                        //NON COMMON
                        txtONEINVOICENO.Text = "";

                        // Only in new mode is the bill series bound again through
                        // GETBILLSERIESBINDONE, after the invoice box has been cleared.
                        if (rbtnONENEW.Checked)
                        {
                            GETBILLSERIESBINDONE();
                        }

                        dateOneBill.Focus();
                    }
                }

                // Cash-bill tab. It runs only the two status UPDATEs, with bill type "CASH-BILL",
                // and has no challan-link clearing step.
                if (gunaTCCASH.SelectedTab == tbpCASHBILL) // TWO
                {
                    if (rbtnTWOMODIFY.Checked)
                    {
                        if (string.IsNullOrEmpty(txtTWOINVOICENO.Text.Trim()))
                        {
                            toolTip.ToolTipTitle = "EMPTY";
                            toolTip.Show("BILL NO. SHOULDN'T EMPTY", txtTWOINVOICENO);

                            txtTWOINVOICENO.Focus();
                        }
                        else
                        {
                            // Flags this bill's "BILL" rows with status "D" and the current buid.
                            // Matching uses the TWO tab's number, combos and sub-firm, plus
                            // session and organization.
                            string HISTORY = "update PCSNP_TRIPHISTORY " + "set TH_THStatus=@TH_THStatus,TH_CUid=@TH_CUid " + "where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and " + "TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and " + "SubFirm=@SubFirm and Firm=@Firm";
                            cmd = new SqlCommand(HISTORY, con);
                            cmd.Parameters.AddWithValue("@TH_THStatus", "D");
                            cmd.Parameters.AddWithValue("@TH_CUid", buid);

                            cmd.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "CASH-BILL");
                            cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);

                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();

                            // The "ARBILL" rows of the same bill get the same deleted flag. Only
                            // the TH_Type value differs from the previous statement.
                            string PDCROW = "update PCSNP_TRIPHISTORY " + "set TH_THStatus=@TH_THStatus,TH_CUid=@TH_CUid " + "where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and " + "TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and " + "SubFirm=@SubFirm and Firm=@Firm";
                            cmd = new SqlCommand(PDCROW, con);
                            cmd.Parameters.AddWithValue("@TH_THStatus", "D");
                            cmd.Parameters.AddWithValue("@TH_CUid", buid);

                            cmd.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "CASH-BILL");
                            cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);

                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();

                            MessageBox.Show("BILL DELETED SUCCESSFULLY");

                            //BASICS
                            dgvTwoBillToList.DataSource = null;
                            dgvTwoBillToList.Visible = false;

                            dgvTwoMaterialList.DataSource = null;
                            dgvTwoMaterialList.Visible = false;

                            dgvTwoVehOwnerList.DataSource = null;
                            dgvTwoVehOwnerList.Visible = false;

                            dgvTwoFromLocation.DataSource = null;
                            dgvTwoFromLocation.Visible = false;

                            dgvTwoToLocation.DataSource = null;
                            dgvTwoToLocation.Visible = false;

                            // This tab also has vehicle-owner and from/to location lookup grids.
                            // They are unbound and hidden along with the bill-to and material
                            // lists before the main grid is emptied.
                            dgvCASH.DataSource = null;
                            dgvCASH.Rows.Clear();

                            txtTWOBILLTOID.Text = "";
                            txtTWOBILLTONAME.Text = "";
                            txtTWOFROM.Text = "";
                            txtTWOTO.Text = "";
                            txtTWOGTOTAL.Text = "";
                            txtTWOEXTRALABEL1.Text = "";
                            txtTWOOTHCHG.Text = "";
                            txtTWOGROUNDOFF.Text = "";
                            txtTWOGTOTAL.Text = "";
                            txtTWOTDSPER.Text = "";
                            txtTWOTDSAMT.Text = "";
                            txtTWOTROUNDOFF.Text = "";
                            txtTWOTAMOUNT.Text = "";

                            getroundvalueTWO = 0;
                            settamountTWO = 0;

                            // The invoice box is cleared, then the totals and count helpers run on
                            // the emptied tab, and focus moves back to the bill date.
                            txtTWOINVOICENO.Text = "";
                            GETTOTALTWO();
                            GETGTCOUNTTWO();

                            dateTwoBill.Focus();
                        }
                    }
                    else
                    {
                        // Non-modify path for the cash-bill tab. It shows the message and resets
                        // every grid, text box and rounding field, and it runs no SQL.
                        MessageBox.Show("OOPS!!!");

                        //BASICS
                        dgvTwoBillToList.DataSource = null;
                        dgvTwoBillToList.Visible = false;

                        dgvTwoMaterialList.DataSource = null;
                        dgvTwoMaterialList.Visible = false;

                        dgvTwoVehOwnerList.DataSource = null;
                        dgvTwoVehOwnerList.Visible = false;

                        dgvTwoFromLocation.DataSource = null;
                        dgvTwoFromLocation.Visible = false;

                        dgvTwoToLocation.DataSource = null;
                        dgvTwoToLocation.Visible = false;

                        dgvCASH.DataSource = null;
                        dgvCASH.Rows.Clear();

                        txtTWOBILLTOID.Text = "";
                        txtTWOBILLTONAME.Text = "";
                        txtTWOFROM.Text = "";
                        txtTWOTO.Text = "";
                        txtTWOGTOTAL.Text = "";
                        txtTWOEXTRALABEL1.Text = "";
                        txtTWOOTHCHG.Text = "";
                        txtTWOGROUNDOFF.Text = "";
                        txtTWOGTOTAL.Text = "";
                        txtTWOTDSPER.Text = "";
                        txtTWOTDSAMT.Text = "";
                        txtTWOTROUNDOFF.Text = "";
                        txtTWOTAMOUNT.Text = "";

                        getroundvalueTWO = 0;
                        settamountTWO = 0;

                        txtTWOINVOICENO.Text = "";

                        // Only new mode rebinds the bill series here, through
                        // GETBILLSERIESBINDTWO.
                        if (rbtnTWONEW.Checked)
                        {
                            GETBILLSERIESBINDTWO();
                        }

                        dateTwoBill.Focus();
                    }
                }
            }
            catch (SqlException se)
            {
                // SqlException is caught before the general Exception handler. Both show the full
                // exception text, and neither resets the form.
                MessageBox.Show(se.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                // Runs on both success and failure. It closes a connection left open when
                // ExecuteNonQuery throws between an Open and its Close.
                con.Close();
            }
        }

        private void btnCLOSE_Click(object sender, EventArgs e)
        {
            // The form closes only on OK. Cancel or dismissing the dialog leaves it open.
            if (MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                this.Close();
        }

        #region ====================================================DSIPOSE==============================================================

        /// <summary>
        /// Standard WinForms dispose. The designer's components container is disposed only when
        /// disposing is true and it exists, and the base Form always gets the call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #endregion =================================================DISPOSE===========================================================
    }
}
