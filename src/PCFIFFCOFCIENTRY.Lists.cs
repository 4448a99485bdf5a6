/*
 * Runs the look-up lists, the route lookup, the number fields and the pick-only combos of the
 * PCFIFFCOFCIENTRY entry form. Each look-up box passes its key events to shared helpers: KeyUp
 * searches SP_LEDGERKEYUP through POPULATELIST and binds the rows to that box's grid, and KeyDown
 * in the box or grid moves the selection. PICK copies the chosen row into the boxes and moves
 * focus along a fixed chain from party to GR no. Setting the group id, centre, loading or
 * unloading point re-runs ROUTEINFO, which fills G.N. and ACT. KM. Bags, kg per bag and the two
 * rates feed CALCULATE. The helpers share the form's con, cmd, da and dt fields, and each query
 * closes con in its finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class PCFIFFCOFCIENTRY : Form
    {
        #region LOOK-UPS
        // Party, vehicle, centre, loading point, unloading point and material work as the driver
        // and pump look-ups do: typing fills the list from SP_LEDGERKEYUP, Return in the box takes
        // row 0, Down moves into the list, Return there takes the current row, Escape goes back.

        private DataTable POPULATELIST(string action, string term, bool withfirm)
        {
            // Returns the search rows for one look-up, or null when SQL Server raises an error. A
            // null source leaves the grid with no rows, so LISTKEYUP hides it rather than showing
            // a message.
            try
            {
                // Replaces the shared cmd and da fields, so any earlier command on them is dropped
                // here.
                cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                cmd.CommandType = CommandType.StoredProcedure;
                da = new SqlDataAdapter(cmd);
                da.SelectCommand.Parameters.AddWithValue("@Action", action);
                da.SelectCommand.Parameters.AddWithValue("@SearchTerm", term);
                // Session and firm go to the procedure only for centre, locations and material.
                // Party and vehicle searches pass just the action and the term.
                if (withfirm)
                {
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                }
                // dt gets a new table on each call, so a grid bound to an earlier result keeps its
                // own rows until it is bound again.
                dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException)
            {
                return null;
            }
            finally
            {
                // Runs on success and on failure, so the shared connection is left closed after
                // each search.
                con.Close();
            }
        }

        /// <summary>
        /// Runs on every key release except Return and Escape, so each character typed searches
        /// again with the trimmed text.
        /// </summary>
        private void LISTKEYUP(TextBox box, DataGridView list, string action, bool withfirm, KeyEventArgs e)
        {
            // Return and Escape pick or leave the list; they do not search again.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape)
                return;
            // Text of only spaces counts as empty: the list is unbound and hidden instead of
            // searching for blanks.
            if (!string.IsNullOrEmpty(box.Text.Trim()))
            {
                list.Visible = true;
                list.DataSource = POPULATELIST(action, box.Text.Trim(), withfirm);
                // A search with no rows, or a failed one that returned null, leaves the list
                // hidden and stops before row 0 is touched.
                list.Visible = list.Rows.Count > 0;
                if (list.Rows.Count <= 0)
                    return;
                // Row 0 is made selected and current, giving BOXKEYDOWN and LISTPICKOREXIT a
                // starting row. The DataBindingComplete handlers below clear any selection the
                // binding made.
                list.Rows[0].Selected = true;
                list.CurrentCell = list.Rows[0].Cells[0];
            }
            else
            {
                list.DataSource = null;
                list.Visible = false;
            }
        }

        /// <summary>
        /// Handles keys pressed while the caret is still in the text box, before focus has gone
        /// into the list.
        /// </summary>
        private void BOXKEYDOWN(DataGridView list, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                // Focus moves into the list even when it has no rows. The selection moves only
                // when a row is already selected.
                ActiveControl = list;
                if (list.RowCount > 0 && list.SelectedRows.Count > 0)
                {
                    // Example: after a search row 0 is selected, so Down makes row 1 selected and
                    // current. With one row, currentRow 0 equals Rows.Count - 1 and nothing moves.
                    int currentRow = list.SelectedCells[0].OwningRow.Index;
                    if (currentRow >= list.Rows.Count - 1)
                        return;
                    list.ClearSelection();
                    list.Rows[currentRow + 1].Selected = true;
                    list.CurrentCell = list.Rows[currentRow + 1].Cells[0];
                }
            }
            // Return in the box takes row 0 whatever row is highlighted. It only applies while the
            // list is shown and has rows.
            if (e.KeyCode != Keys.Return || !list.Visible || list.Rows.Count <= 0)
                return;
            PICK(list, 0);
        }

        /// <summary>
        /// Moves the highlight by step rows (-1 or +1). A move past either end, or one made with no
        /// selected row, is ignored, so the highlight never wraps.
        /// </summary>
        private void MOVELIST(DataGridView list, int step)
        {
            if (list.RowCount <= 0 || list.SelectedRows.Count <= 0)
                return;
            int row = list.SelectedCells[0].OwningRow.Index + step;
            if (row < 0 || row >= list.Rows.Count)
                return;
            list.ClearSelection();
            // Only the selection moves here. CurrentCell is not set, and the Return pick in
            // LISTPICKOREXIT reads CurrentCell.
            list.Rows[row].Selected = true;
        }

        /// <summary>
        /// Up or Down is handled first, then Return or Escape. Any other key only reaches
        /// LISTPICKOREXIT, which does nothing with it.
        /// </summary>
        private void LISTKEYDOWN(TextBox box, DataGridView list, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
                MOVELIST(list, -1);
            if (e.KeyCode == Keys.Down)
                MOVELIST(list, 1);
            LISTPICKOREXIT(box, list, e);
        }

        private void LISTPICKOREXIT(TextBox box, DataGridView list, KeyEventArgs e)
        {
            // Picks the row of the current cell. With no rows Return does nothing.
            if (e.KeyCode == Keys.Return && list.Rows.Count > 0)
                PICK(list, list.CurrentCell.RowIndex);
            if (e.KeyCode != Keys.Escape)
                return;
            // Escape leaves the list showing and returns focus to the box with its trimmed text
            // selected from the start, so the next key typed replaces it. For "AB  " only "AB" is
            // selected.
            box.Select(0, box.Text.Trim().Length);
            box.Focus();
        }

        /// <summary>
        /// Takes a row of a list into its boxes (column 0, and column 1 where the list has the
        /// party name, vehicle type or bag weight) and moves on to the next box.
        /// </summary>
        private void PICK(DataGridView list, int row)
        {
            // FormattedValue is the text the grid shows, so the boxes get the displayed form of
            // each value.
            string c0 = list.Rows[row].Cells[0].FormattedValue.ToString();
            // Lists with a single column give an empty second value.
            string c1 = list.ColumnCount > 1 ? list.Rows[row].Cells[1].FormattedValue.ToString() : "";
            // The list is hidden before focus moves, so it does not stay open over the next box.
            list.Visible = false;
            // Lists are matched by reference. Any grid not named here is handled as the material
            // list in the final branch. Setting the centre or a location text raises its
            // TextChanged, which runs ROUTEINFO.
            if (list == dgvBillToList) { txtPARTYID.Text = c0; txtPARTYNAME.Text = c1; txtVEHICLENO.Focus(); }
            else if (list == dgvVehOwnerList) { txtVEHICLENO.Text = c0; txtVEHICLETYPE.Text = c1; txtCENTER.Focus(); }
            else if (list == dgvCenter) { txtCENTER.Text = c0; txtFROMLOCATION.Focus(); }
            else if (list == dgvFromLocation) { txtFROMLOCATION.Text = c0; txtTOLOCATION.Focus(); }
            else if (list == dgvToLocation) { txtTOLOCATION.Text = c0; txtMATERIAL.Focus(); }
            else { txtMATERIAL.Text = c0; txtBAGKG.Text = c1; txtGRNO.Focus(); }
        }

        private void BACKTAB(DataGridView list, PreviewKeyDownEventArgs e)
        {
            // Shift+Tab (Tab is LButton | Back) hides the list, as in the driver look-up.
            if ((int)e.KeyData == (int)(Keys.LButton | Keys.Back | Keys.Shift))
                list.Visible = false;
        }

        private void txtPARTYNAME_KeyPress(object sender, KeyPressEventArgs e) { toolTipTitle.Hide(txtPARTYNAME); }
        private void txtPARTYNAME_KeyDown(object sender, KeyEventArgs e) { BOXKEYDOWN(dgvBillToList, e); }
        private void txtPARTYNAME_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) { BACKTAB(dgvBillToList, e); }
        /// <summary>
        /// The party and vehicle searches pass false, so they are not limited by session and firm.
        /// </summary>
        private void txtPARTYNAME_KeyUp(object sender, KeyEventArgs e) { LISTKEYUP(txtPARTYNAME, dgvBillToList, "LEDGER", false, e); }
        private void txtPARTYNAME_Leave(object sender, EventArgs e)
        {
            // A name cleared by hand also clears the party id, so no stale id remains behind an
            // empty name.
            if (string.IsNullOrEmpty(txtPARTYNAME.Text.Trim()))
                txtPARTYID.Text = "";
        }
        private void dgvBillToList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e) { dgvBillToList.ClearSelection(); }
        private void dgvBillToList_KeyDown(object sender, KeyEventArgs e) { LISTKEYDOWN(txtPARTYNAME, dgvBillToList, e); }

        private void txtVEHICLENO_KeyPress(object sender, KeyPressEventArgs e) { toolTipTitle.Hide(txtVEHICLENO); }
        private void txtVEHICLENO_KeyDown(object sender, KeyEventArgs e) { BOXKEYDOWN(dgvVehOwnerList, e); }
        private void txtVEHICLENO_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) { BACKTAB(dgvVehOwnerList, e); }
        private void txtVEHICLENO_KeyUp(object sender, KeyEventArgs e) { LISTKEYUP(txtVEHICLENO, dgvVehOwnerList, "VEHICLE", false, e); }
        private void txtVEHICLENO_Leave(object sender, EventArgs e)
        {
            // An empty vehicle number clears the vehicle type in the same way.
            if (string.IsNullOrEmpty(txtVEHICLENO.Text.Trim()))
                txtVEHICLETYPE.Text = "";
        }
        private void dgvVehOwnerList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e) { dgvVehOwnerList.ClearSelection(); }
        private void dgvVehOwnerList_KeyDown(object sender, KeyEventArgs e) { LISTKEYDOWN(txtVEHICLENO, dgvVehOwnerList, e); }

        // The centre is a location, looked up as the FCI bill screen looks up its centre.
        private void txtCENTER_KeyPress(object sender, KeyPressEventArgs e) { toolTipTitle.Hide(txtCENTER); }
        private void txtCENTER_KeyDown(object sender, KeyEventArgs e) { BOXKEYDOWN(dgvCenter, e); }
        private void txtCENTER_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) { BACKTAB(dgvCenter, e); }
        /// <summary>
        /// The centre searches with the "FROMLOCATION" action, so it gets the same rows as the
        /// loading point list.
        /// </summary>
        private void txtCENTER_KeyUp(object sender, KeyEventArgs e) { LISTKEYUP(txtCENTER, dgvCenter, "FROMLOCATION", true, e); }
        private void txtCENTER_Leave(object sender, EventArgs e) { }
        /// <summary>
        /// Each change to the centre, loading or unloading point asks PCSNP_ROUTE again once all
        /// four route keys are filled.
        /// </summary>
        private void txtCENTER_TextChanged(object sender, EventArgs e) { ROUTEINFO(); }
        private void dgvCenter_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e) { dgvCenter.ClearSelection(); }
        private void dgvCenter_KeyDown(object sender, KeyEventArgs e) { LISTKEYDOWN(txtCENTER, dgvCenter, e); }

        private void txtFROMLOCATION_KeyPress(object sender, KeyPressEventArgs e) { toolTipTitle.Hide(txtFROMLOCATION); }
        private void txtFROMLOCATION_KeyDown(object sender, KeyEventArgs e) { BOXKEYDOWN(dgvFromLocation, e); }
        private void txtFROMLOCATION_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) { BACKTAB(dgvFromLocation, e); }
        private void txtFROMLOCATION_KeyUp(object sender, KeyEventArgs e) { LISTKEYUP(txtFROMLOCATION, dgvFromLocation, "FROMLOCATION", true, e); }
        private void txtFROMLOCATION_Leave(object sender, EventArgs e) { }
        private void txtFROMLOCATION_TextChanged(object sender, EventArgs e) { ROUTEINFO(); }
        private void dgvFromLocation_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e) { dgvFromLocation.ClearSelection(); }
        private void dgvFromLocation_KeyDown(object sender, KeyEventArgs e) { LISTKEYDOWN(txtFROMLOCATION, dgvFromLocation, e); }

        private void txtTOLOCATION_KeyPress(object sender, KeyPressEventArgs e) { toolTipTitle.Hide(txtTOLOCATION); }
        private void txtTOLOCATION_KeyDown(object sender, KeyEventArgs e) { BOXKEYDOWN(dgvToLocation, e); }
        private void txtTOLOCATION_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) { BACKTAB(dgvToLocation, e); }
        private void txtTOLOCATION_KeyUp(object sender, KeyEventArgs e) { LISTKEYUP(txtTOLOCATION, dgvToLocation, "TOLOCATION", true, e); }
        private void txtTOLOCATION_Leave(object sender, EventArgs e) { }
        private void txtTOLOCATION_TextChanged(object sender, EventArgs e) { ROUTEINFO(); }
        private void dgvToLocation_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e) { dgvToLocation.ClearSelection(); }
        private void dgvToLocation_KeyDown(object sender, KeyEventArgs e) { LISTKEYDOWN(txtTOLOCATION, dgvToLocation, e); }

        private void txtMATERIAL_KeyPress(object sender, KeyPressEventArgs e) { toolTipTitle.Hide(txtMATERIAL); }
        private void txtMATERIAL_KeyDown(object sender, KeyEventArgs e) { BOXKEYDOWN(dgvMaterialList, e); }
        private void txtMATERIAL_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) { BACKTAB(dgvMaterialList, e); }
        private void txtMATERIAL_KeyUp(object sender, KeyEventArgs e) { LISTKEYUP(txtMATERIAL, dgvMaterialList, "MATERIAL", true, e); }
        private void txtMATERIAL_Leave(object sender, EventArgs e) { }
        private void dgvMaterialList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e) { dgvMaterialList.ClearSelection(); }
        /// <summary>
        /// The material list moves its highlight with moveMaterialLedgerUp and
        /// moveMaterialLedgerDown instead of MOVELIST. Return and Escape work as in the other
        /// lists.
        /// </summary>
        private void dgvMaterialList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
                moveMaterialLedgerUp();
            if (e.KeyCode == Keys.Down)
                moveMaterialLedgerDown();
            LISTPICKOREXIT(txtMATERIAL, dgvMaterialList, e);
        }
        #endregion

        #region ROUTE
        /// <summary>
        /// G.N. and ACT. KM are read-only here: they come from the group route (CREATEROUTE's
        /// KMGROUP rows) of the group id, centre, loading and unloading point.
        /// </summary>
        private void ROUTEINFO()
        {
            // If any of the four keys is blank the query is skipped, and G.N. and ACT. KM keep
            // whatever they last held.
            if (string.IsNullOrEmpty(txtGROUPID.Text.Trim()) || string.IsNullOrEmpty(txtCENTER.Text.Trim()) || string.IsNullOrEmpty(txtFROMLOCATION.Text.Trim()) || string.IsNullOrEmpty(txtTOLOCATION.Text.Trim()))
                return;
            try
            {
                // All values are passed as parameters, and TYPE is fixed to KMGROUP, so only
                // group-route rows match.
                da = new SqlDataAdapter("select GROUPNO,DISTANCE from PCSNP_ROUTE where GROUPID=@GROUPID and CENTRELOCATION=@CENTRELOCATION and FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE", con);
                da.SelectCommand.Parameters.AddWithValue("@GROUPID", txtGROUPID.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@CENTRELOCATION", txtCENTER.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@FROMLOCATION", txtFROMLOCATION.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TOLOCATION", txtTOLOCATION.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TYPE", "KMGROUP");
                DataTable dtROUTE = new DataTable();
                da.Fill(dtROUTE);
                // Only the first matching row is used. With no match both boxes are emptied, so an
                // unknown route shows blank rather than an old distance.
                txtGN.Text = dtROUTE.Rows.Count > 0 ? dtROUTE.Rows[0]["GROUPNO"].ToString() : "";
                txtACTKM.Text = dtROUTE.Rows.Count > 0 ? dtROUTE.Rows[0]["DISTANCE"].ToString() : "";
            }
            catch (SqlException sqle)
            {
                // Database errors are shown to the user and the form keeps running. The boxes keep
                // their old values.
                MessageBox.Show(sqle.Message);
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// The group id is one of the four route keys, so changing it refreshes the route as well.
        /// </summary>
        private void txtGROUPID_TextChanged(object sender, EventArgs e) { ROUTEINFO(); }
        // G.N. is filled from the route only; nothing follows from it.
        private void txtGN_TextChanged(object sender, EventArgs e) { }
        #endregion

        #region AMOUNTS
        /// <summary>
        /// Filters typed characters for a numeric box. When point is false, as for bags and G.N.,
        /// only digits and control keys such as Backspace pass.
        /// </summary>
        private void NUMBERKEY(object sender, KeyPressEventArgs e, bool point)
        {
            TextBox box = (TextBox)sender;
            toolTipTitle.Hide(box);
            // Control characters (Backspace, Ctrl+C and the like) always pass so editing still
            // works.
            if (char.IsControl(e.KeyChar))
                return;
            // Digits, and in amounts, rates and weights one decimal point.
            if (!char.IsDigit(e.KeyChar) && !(point && e.KeyChar == '.' && !box.Text.Contains(".")))
                e.Handled = true;
        }

        /// <summary>
        /// Turns a box into a number for the sums. Blank or unparsable text, such as a lone ".",
        /// counts as 0, so a sum never fails on bad input.
        /// </summary>
        private static double VALUE(TextBox box)
        {
            double v;
            return double.TryParse(box.Text.Trim(), out v) ? v : 0;
        }

        /// <summary>
        /// Weight (MT) = bags x kg per bag / 1000; loading and unloading amounts = bags x rate, as
        /// on the bill screens.
        /// </summary>
        private void CALCULATE(bool weight)
        {
            // Weight is worked out only when both bags and kg per bag are filled. Otherwise, or
            // when weight is false, any weight typed by hand stays. Example: 500 bags x 50 kg /
            // 1000 = "25.00".
            if (weight && !string.IsNullOrEmpty(txtBAGS.Text.Trim()) && !string.IsNullOrEmpty(txtBAGKG.Text.Trim()))
                txtWEIGHT.Text = (VALUE(txtBAGS) * VALUE(txtBAGKG) / 1000).ToString("0.00");
            // A blank rate blanks its amount. With a rate but blank bags the amount is "0.00".
            // Example: 500 bags x rate 3.5 = "1750.00".
            txtLOADAMOUNT.Text = string.IsNullOrEmpty(txtLOADRATE.Text.Trim()) ? "" : (VALUE(txtBAGS) * VALUE(txtLOADRATE)).ToString("0.00");
            txtUNLOADAMOUNT.Text = string.IsNullOrEmpty(txtUNLOADRATE.Text.Trim()) ? "" : (VALUE(txtBAGS) * VALUE(txtUNLOADRATE)).ToString("0.00");
        }

        private void txtBAGS_KeyPress(object sender, KeyPressEventArgs e) { NUMBERKEY(sender, e, false); }
        private void txtBAGS_TextChanged(object sender, EventArgs e) { CALCULATE(true); }
        /// <summary>
        /// Leaving the bags box works out the figures again from the values then in the boxes.
        /// </summary>
        private void txtBAGS_Leave(object sender, EventArgs e) { CALCULATE(true); }
        private void txtBAGKG_KeyPress(object sender, KeyPressEventArgs e) { NUMBERKEY(sender, e, true); }
        private void txtBAGKG_TextChanged(object sender, EventArgs e) { CALCULATE(true); }
        private void txtWEIGHT_KeyPress(object sender, KeyPressEventArgs e) { NUMBERKEY(sender, e, true); }
        private void txtWEIGHT_TextChanged(object sender, EventArgs e) { toolTipTitle.Hide(txtWEIGHT); }
        private void txtWEIGHT_Leave(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtWEIGHT.Text.Trim()))
                txtWEIGHT.Text = VALUE(txtWEIGHT).ToString("0.00");
        }
        private void txtLOADRATE_KeyPress(object sender, KeyPressEventArgs e) { NUMBERKEY(sender, e, true); }
        /// <summary>
        /// A rate change passes false, so it updates only the amounts and leaves a hand-typed
        /// weight as it is.
        /// </summary>
        private void txtLOADRATE_TextChanged(object sender, EventArgs e) { CALCULATE(false); }
        private void txtUNLOADRATE_KeyPress(object sender, KeyPressEventArgs e) { NUMBERKEY(sender, e, true); }
        private void txtUNLOADRATE_TextChanged(object sender, EventArgs e) { CALCULATE(false); }
        private void txtLOADAMOUNT_KeyPress(object sender, KeyPressEventArgs e) { NUMBERKEY(sender, e, true); }
        private void txtUNLOADAMOUNT_KeyPress(object sender, KeyPressEventArgs e) { NUMBERKEY(sender, e, true); }
        private void txtDRIVERAMOUNT_KeyPress(object sender, KeyPressEventArgs e) { NUMBERKEY(sender, e, true); }
        private void txtFOODING_KeyPress(object sender, KeyPressEventArgs e) { NUMBERKEY(sender, e, true); }
        private void txtCHABENI_KeyPress(object sender, KeyPressEventArgs e) { NUMBERKEY(sender, e, true); }
        private void txtDALA_KeyPress(object sender, KeyPressEventArgs e) { NUMBERKEY(sender, e, true); }
        private void txtGN_KeyPress(object sender, KeyPressEventArgs e) { NUMBERKEY(sender, e, false); }
        private void txtCHST_KeyPress(object sender, KeyPressEventArgs e) { NUMBERKEY(sender, e, true); }
        private void txtDISTKM_KeyPress(object sender, KeyPressEventArgs e) { NUMBERKEY(sender, e, true); }
        private void txtOTHEREXPENSES_KeyPress(object sender, KeyPressEventArgs e) { NUMBERKEY(sender, e, true); }
        private void txtFUELRATE_KeyPress(object sender, KeyPressEventArgs e) { NUMBERKEY(sender, e, true); }
        private void txtFUELQTY_KeyPress(object sender, KeyPressEventArgs e) { NUMBERKEY(sender, e, true); }
        private void txtFUELAMT_KeyPress(object sender, KeyPressEventArgs e) { NUMBERKEY(sender, e, true); }
        #endregion

        #region DATE, CHALLAN AND COMBOS
        private void maskedTBGRDate_KeyPress(object sender, KeyPressEventArgs e) { toolTipTitle.Hide(maskedTBGRDate); }

        private void txtGRNO_Leave(object sender, EventArgs e)
        {
            try
            {
                // A blank GR no. is not checked. The warning only shows a balloon and does not
                // stop focus from leaving.
                if (!string.IsNullOrEmpty(txtGRNO.Text.Trim()) && CHALLANEXIST())
                {
                    toolTipTitle.ToolTipTitle = "EXIST";
                    toolTipTitle.Show("CHALLAN NO. ALREADY EXIST", txtGRNO);
                }
            }
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.Message);
            }
            finally
            {
                // Closes the shared connection after the CHALLANEXIST check, even when the check
                // throws.
                con.Close();
            }
        }

        private void cmbENTRYTYPE_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typed letters are upper case, as the stored entry types are.
            e.KeyChar = e.KeyChar.ToString().ToUpper()[0];
        }

        private void cmbENTRYTYPE_TextChanged(object sender, EventArgs e) { toolTipTitle.Hide(cmbENTRYTYPE); }

        // TRIP, MATCH and TYPE are picked from their lists only.
        private void cmbTRIP_KeyDown(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Delete) e.Handled = true; }
        /// <summary>
        /// Swallowing every typed character, and Delete in KeyDown, leaves the drop-down list as
        /// the only way to change these combos.
        /// </summary>
        private void cmbTRIP_KeyPress(object sender, KeyPressEventArgs e) { e.Handled = true; }
        private void cmbTRIP_SelectedIndexChanged(object sender, EventArgs e) { toolTipTitle.Hide(cmbTRIP); }
        /// <summary>
        /// Once a trip is chosen, focus moves straight on to the driver name.
        /// </summary>
        private void cmbTRIP_DropDownClosed(object sender, EventArgs e) { txtDRIVERNAME.Focus(); }
        private void cmbMATCH_KeyDown(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Delete) e.Handled = true; }
        private void cmbMATCH_KeyPress(object sender, KeyPressEventArgs e) { e.Handled = true; }
        private void cmbTYPE_KeyDown(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Delete) e.Handled = true; }
        private void cmbTYPE_KeyPress(object sender, KeyPressEventArgs e) { e.Handled = true; }
        #endregion
    }
}
