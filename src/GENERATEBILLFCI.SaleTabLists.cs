/*
 * Runs four type-ahead lookup lists on one tab of the bill form: bill-to, center, material and
 * depot. For center, material and depot, each key released in a text box sends the trimmed text to
 * the SP_LEDGERKEYUP stored procedure, along with the form's session and organization. The result
 * is bound to a grid shown under the box, and its first row is highlighted. Down moves focus into
 * the grid, Up and Down then step the highlight, Return copies the value back and moves focus
 * along center, material, depot, despatched bags, and Escape returns to the box. The query helpers
 * reuse the form's shared con, cmd, da and dt fields.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLFCI : Form
    {
        #region BILLTO TAB EVENTS

        /// <summary>
        /// Blanking the ID also blanks the displayed name, so no stale name stays beside an empty
        /// ID; a non-empty ID leaves the name as it is.
        /// </summary>
        private void txtTHREEBILLTOID_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtTHREEBILLTOID.Text.Trim()))
            {
                txtTHREEBILLTONAME.Text = "";
            }
        }
        /// <summary>
        /// Every rebinding clears the grid's default selection, so no row looks chosen until code
        /// or the user picks one.
        /// </summary>
        private void dgvThreeBillToList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvThreeBillToList.ClearSelection();
        }
        private void dgvThreeBillToList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                moveThreeBillToLedgerUp();
            }
            if (e.KeyCode == Keys.Down)
            {
                moveThreeBillToLedgerDown();
            }
            // Return reads the row of CurrentCell, not the highlighted row, copying column 0 as
            // the ID and column 1 as the name, then hides the list and moves on to the month box.
            // The Rows.Count check keeps an empty grid from being indexed.
            if (e.KeyCode == Keys.Return && dgvThreeBillToList.Rows.Count > 0)
            {
                txtTHREEBILLTOID.Text = dgvThreeBillToList.Rows[dgvThreeBillToList.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                txtTHREEBILLTONAME.Text = dgvThreeBillToList.Rows[dgvThreeBillToList.CurrentCell.RowIndex].Cells[1].FormattedValue.ToString();
                dgvThreeBillToList.Visible = false;
                cmbTHREEMONTH.Focus();
            }
            // Escape leaves the list visible but returns focus to the ID box with its text
            // selected from the start for the trimmed length, so typing overwrites it.
            if (e.KeyCode == Keys.Escape)
            {
                txtTHREEBILLTOID.Select(0, txtTHREEBILLTOID.Text.Trim().Length);
                txtTHREEBILLTOID.Focus();
            }
        }
        /// <summary>
        /// Moves the highlight up one row, starting from the row of the first selected cell. It
        /// does nothing when the grid is empty, nothing is selected, or the top row is already
        /// highlighted. Only the selection changes; CurrentCell, which Return reads, stays where it
        /// was. Any exception is caught and discarded, so a failed move is silent.
        /// </summary>
        private void moveThreeBillToLedgerUp()
        {
            try
            {
                if (dgvThreeBillToList.RowCount > 0 && dgvThreeBillToList.SelectedRows.Count > 0)
                {
                    int totalrow = dgvThreeBillToList.Rows.Count;
                    int rowindex = dgvThreeBillToList.SelectedCells[0].OwningRow.Index;

                    // Row 0 has nothing above it, so the highlight stays put.
                    if (rowindex == 0)
                        return;

                    dgvThreeBillToList.ClearSelection();
                    dgvThreeBillToList.Rows[rowindex - 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        /// <summary>
        /// Mirror of the upward move. With 5 rows, a highlight on index 2 moves to 3, while index 4
        /// equals totalrow - 1 and returns unchanged.
        /// </summary>
        private void moveThreeBillToLedgerDown()
        {
            try
            {
                if (dgvThreeBillToList.RowCount > 0 && dgvThreeBillToList.SelectedRows.Count > 0)
                {
                    int totalrow = dgvThreeBillToList.Rows.Count;
                    int rowindex = dgvThreeBillToList.SelectedCells[0].OwningRow.Index;

                    if (rowindex == totalrow - 1)
                        return;

                    dgvThreeBillToList.ClearSelection();
                    dgvThreeBillToList.Rows[rowindex + 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Typing any character hides the tooltip attached to the center box.
        /// </summary>
        private void txtTHREECENTER_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtTHREECENTER);
        }

        /// <summary>
        /// Down hands focus to the list. If a row is highlighted and it is not the last, both the
        /// selection and CurrentCell advance one row. Right after a search that highlighted row 0,
        /// the highlight lands on row 1. Moving CurrentCell here keeps the grid's Return handler in
        /// step with what the user sees.
        /// </summary>
        private void txtTHREECENTER_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                ActiveControl = dgvThreeCenter;
                if (dgvThreeCenter.RowCount > 0 && dgvThreeCenter.SelectedRows.Count > 0)
                {
                    int totalrow = dgvThreeCenter.Rows.Count;
                    int rowindex = dgvThreeCenter.SelectedCells[0].OwningRow.Index;

                    if (rowindex == totalrow - 1)
                        return;

                    dgvThreeCenter.ClearSelection();
                    dgvThreeCenter.Rows[rowindex + 1].Selected = true;
                    dgvThreeCenter.CurrentCell = dgvThreeCenter.Rows[rowindex + 1].Cells[0];
                }
            }
            // Return in the box accepts the top match, row 0, whatever row is highlighted. It acts
            // only while the list is visible and has rows; otherwise Return does nothing here.
            if (e.KeyCode == Keys.Return)
            {
                if (dgvThreeCenter.Visible == true && dgvThreeCenter.Rows.Count > 0)
                {
                    txtTHREECENTER.Text = dgvThreeCenter.Rows[0].Cells[0].FormattedValue.ToString();
                    dgvThreeCenter.Focus();
                    dgvThreeCenter.Visible = false;
                    txtTHREEMATERIAL.Focus();
                }
            }
        }

        private void txtTHREECENTER_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Keys.LButton | Keys.Back has the same value as Keys.Tab, so this matches Shift+Tab.
            // Leaving the box backwards closes the list.
            if (e.KeyData == (Keys.LButton | Keys.Back | Keys.Shift))
            {
                dgvThreeCenter.Visible = false;
            }
        }
        /// <summary>
        /// Fires after every key release, so each keystroke runs a new database query. Non-blank
        /// text rebinds the list; blank text unbinds and hides it.
        /// </summary>
        private void txtTHREECENTER_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtTHREECENTER.Text.Trim()))
            {
                // The grid is shown before binding, and the next assignment hides it again when
                // the query returns no rows or null.
                dgvThreeCenter.Visible = true;
                dgvThreeCenter.DataSource = PopulateThreeCenterDataGridView();
                // A null DataSource leaves zero rows, so both a failed search and an empty one end
                // with the list hidden.
                dgvThreeCenter.Visible = dgvThreeCenter.Rows.Count > 0;
                // Row 0 is highlighted and made current after binding, because DataBindingComplete
                // clears the selection on each bind.
                if (dgvThreeCenter.Rows.Count > 0)
                {
                    dgvThreeCenter.Rows[0].Selected = true;
                    dgvThreeCenter.CurrentCell = dgvThreeCenter.Rows[0].Cells[0];
                }
            }
            else
            {
                dgvThreeCenter.DataSource = null;
                dgvThreeCenter.Visible = false;
            }
        }
        /// <summary>
        /// Returns the rows matching the trimmed center text. It returns null when the text is
        /// blank or SQL Server raises an error; other exception types are not caught here. The
        /// command, adapter and table are stored in shared form fields, so each call replaces the
        /// previous ones.
        /// </summary>
        private DataTable PopulateThreeCenterDataGridView()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtTHREECENTER.Text.Trim()))
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    // Center lookups send the FROMLOCATION action, the same action the depot
                    // lookup sends.
                    da.SelectCommand.Parameters.AddWithValue("@Action", "FROMLOCATION");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtTHREECENTER.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                    dt = new DataTable();
                    // Fill opens the connection itself when it is closed and closes it again
                    // afterwards; a connection that was already open stays open until the finally
                    // block.
                    da.Fill(dt);
                    return dt;
                }
                return null;
            }
            catch (SqlException)
            {
                return null;
            }
            finally
            {
                // Runs on every path, including both null returns, so the shared connection is
                // closed after each lookup.
                con.Close();
            }
        }

        private void txtTHREECENTER_Leave(object sender, EventArgs e)
        {
        }

        private void dgvThreeCenter_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvThreeCenter.ClearSelection();
        }
        /// <summary>
        /// Same key handling as the bill-to grid, but Return copies only column 0 into the center
        /// box and sends focus to the material box.
        /// </summary>
        private void dgvThreeCenter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                moveThreeCenterLedgerUp();
            }
            if (e.KeyCode == Keys.Down)
            {
                moveThreeCenterLedgerDown();
            }
            if (e.KeyCode == Keys.Return && dgvThreeCenter.Rows.Count > 0)
            {
                txtTHREECENTER.Text = dgvThreeCenter.Rows[dgvThreeCenter.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                dgvThreeCenter.Visible = false;
                txtTHREEMATERIAL.Focus();
            }
            if (e.KeyCode == Keys.Escape)
            {
                txtTHREECENTER.Select(0, txtTHREECENTER.Text.Trim().Length);
                txtTHREECENTER.Focus();
            }
        }
        /// <summary>
        /// Selection-only step up for the center list: no move on an empty grid, with no highlight,
        /// or at row 0, and exceptions are swallowed.
        /// </summary>
        private void moveThreeCenterLedgerUp()
        {
            try
            {
                if (dgvThreeCenter.RowCount > 0 && dgvThreeCenter.SelectedRows.Count > 0)
                {
                    int totalrow = dgvThreeCenter.Rows.Count;
                    int rowindex = dgvThreeCenter.SelectedCells[0].OwningRow.Index;

                    if (rowindex == 0)
                        return;

                    dgvThreeCenter.ClearSelection();
                    dgvThreeCenter.Rows[rowindex - 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        /// <summary>
        /// Selection-only step down for the center list; the last row, index totalrow - 1, stays
        /// put.
        /// </summary>
        private void moveThreeCenterLedgerDown()
        {
            try
            {
                if (dgvThreeCenter.RowCount > 0 && dgvThreeCenter.SelectedRows.Count > 0)
                {
                    int totalrow = dgvThreeCenter.Rows.Count;
                    int rowindex = dgvThreeCenter.SelectedCells[0].OwningRow.Index;

                    if (rowindex == totalrow - 1)
                        return;

                    dgvThreeCenter.ClearSelection();
                    dgvThreeCenter.Rows[rowindex + 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Typing hides the tooltip attached to the material box.
        /// </summary>
        private void txtTHREEMATERIAL_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtTHREEMATERIAL);
        }

        /// <summary>
        /// Down moves focus into the material list and advances selection and CurrentCell together,
        /// stopping at the last row.
        /// </summary>
        private void txtTHREEMATERIAL_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                ActiveControl = dgvThreeMaterialList;
                if (dgvThreeMaterialList.RowCount > 0 && dgvThreeMaterialList.SelectedRows.Count > 0)
                {
                    int totalrow = dgvThreeMaterialList.Rows.Count;
                    int rowindex = dgvThreeMaterialList.SelectedCells[0].OwningRow.Index;

                    if (rowindex == totalrow - 1)
                        return;

                    dgvThreeMaterialList.ClearSelection();
                    dgvThreeMaterialList.Rows[rowindex + 1].Selected = true;
                    dgvThreeMaterialList.CurrentCell = dgvThreeMaterialList.Rows[rowindex + 1].Cells[0];
                }
            }
            // Return takes the top material match, row 0, only while the list is visible and
            // non-empty, then moves on to the depot box.
            if (e.KeyCode == Keys.Return)
            {
                if (dgvThreeMaterialList.Visible == true && dgvThreeMaterialList.Rows.Count > 0)
                {
                    txtTHREEMATERIAL.Text = dgvThreeMaterialList.Rows[0].Cells[0].FormattedValue.ToString();
                    dgvThreeMaterialList.Focus();
                    dgvThreeMaterialList.Visible = false;
                    txtTHREEDEPOTNAME.Focus();
                }
            }
        }

        /// <summary>
        /// Shift+Tab, written as the equivalent LButton | Back | Shift combination, closes the
        /// material list.
        /// </summary>
        private void txtTHREEMATERIAL_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == (Keys.LButton | Keys.Back | Keys.Shift))
            {
                dgvThreeMaterialList.Visible = false;
            }
        }
        /// <summary>
        /// Re-queries materials on each key release. Blank text unbinds and hides the list; an
        /// empty or failed result hides it after binding.
        /// </summary>
        private void txtTHREEMATERIAL_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtTHREEMATERIAL.Text.Trim()))
            {
                dgvThreeMaterialList.Visible = true;
                dgvThreeMaterialList.DataSource = PopulateMaterialDataGridViewThree();
                dgvThreeMaterialList.Visible = dgvThreeMaterialList.Rows.Count > 0;
                if (dgvThreeMaterialList.Rows.Count > 0)
                {
                    // Row 0 is selected after the bind so the DataBindingComplete clear does not
                    // leave the list without a highlight.
                    dgvThreeMaterialList.Rows[0].Selected = true;
                    dgvThreeMaterialList.CurrentCell = dgvThreeMaterialList.Rows[0].Cells[0];
                }
            }
            else
            {
                dgvThreeMaterialList.DataSource = null;
                dgvThreeMaterialList.Visible = false;
            }
        }
        /// <summary>
        /// Material lookup in the same form as the center one, returning null on blank text or an
        /// SqlException and closing the shared connection in finally.
        /// </summary>
        private DataTable PopulateMaterialDataGridViewThree()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtTHREEMATERIAL.Text.Trim()))
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    // The MATERIAL action is the only value that differs from the location
                    // lookups; search term, session and firm are passed the same way.
                    da.SelectCommand.Parameters.AddWithValue("@Action", "MATERIAL");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtTHREEMATERIAL.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                    dt = new DataTable();
                    da.Fill(dt);
                    return dt;
                }
                return null;
            }
            catch (SqlException)
            {
                return null;
            }
            finally
            {
                con.Close();
            }
        }

        private void txtTHREEMATERIAL_Leave(object sender, EventArgs e)
        {
        }

        private void dgvThreeMaterialList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvThreeMaterialList.ClearSelection();
        }
        /// <summary>
        /// Return copies column 0 of the CurrentCell row into the material box and moves on to the
        /// depot box. Escape puts focus back in the material box with its text selected.
        /// </summary>
        private void dgvThreeMaterialList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                moveThreeMaterialLedgerUp();
            }
            if (e.KeyCode == Keys.Down)
            {
                moveThreeMaterialLedgerDown();
            }
            if (e.KeyCode == Keys.Return && dgvThreeMaterialList.Rows.Count > 0)
            {
                txtTHREEMATERIAL.Text = dgvThreeMaterialList.Rows[dgvThreeMaterialList.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                dgvThreeMaterialList.Visible = false;
                txtTHREEDEPOTNAME.Focus();
            }
            if (e.KeyCode == Keys.Escape)
            {
                txtTHREEMATERIAL.Select(0, txtTHREEMATERIAL.Text.Trim().Length);
                txtTHREEMATERIAL.Focus();
            }
        }
        /// <summary>
        /// Selection-only step up for the material list; row 0, an empty grid or no highlight leave
        /// it unchanged.
        /// </summary>
        private void moveThreeMaterialLedgerUp()
        {
            try
            {
                if (dgvThreeMaterialList.RowCount > 0 && dgvThreeMaterialList.SelectedRows.Count > 0)
                {
                    int totalrow = dgvThreeMaterialList.Rows.Count;
                    int rowindex = dgvThreeMaterialList.SelectedCells[0].OwningRow.Index;

                    if (rowindex == 0)
                        return;

                    dgvThreeMaterialList.ClearSelection();
                    dgvThreeMaterialList.Rows[rowindex - 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        /// <summary>
        /// Selection-only step down for the material list; CurrentCell is not moved, so Return in
        /// the grid still reads the earlier current row.
        /// </summary>
        private void moveThreeMaterialLedgerDown()
        {
            try
            {
                if (dgvThreeMaterialList.RowCount > 0 && dgvThreeMaterialList.SelectedRows.Count > 0)
                {
                    int totalrow = dgvThreeMaterialList.Rows.Count;
                    int rowindex = dgvThreeMaterialList.SelectedCells[0].OwningRow.Index;

                    if (rowindex == totalrow - 1)
                        return;

                    dgvThreeMaterialList.ClearSelection();
                    dgvThreeMaterialList.Rows[rowindex + 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Typing hides the tooltip attached to the depot box.
        /// </summary>
        private void txtTHREEDEPOTNAME_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtTHREEDEPOTNAME);
        }

        /// <summary>
        /// Down moves focus into the depot list. When a highlighted row exists below the top, the
        /// selection and current cell advance together, with the last row as the limit.
        /// </summary>
        private void txtTHREEDEPOTNAME_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                ActiveControl = dgvThreeDepot;
                if (dgvThreeDepot.RowCount > 0 && dgvThreeDepot.SelectedRows.Count > 0)
                {
                    int totalrow = dgvThreeDepot.Rows.Count;
                    int rowindex = dgvThreeDepot.SelectedCells[0].OwningRow.Index;

                    if (rowindex == totalrow - 1)
                        return;

                    dgvThreeDepot.ClearSelection();
                    dgvThreeDepot.Rows[rowindex + 1].Selected = true;
                    dgvThreeDepot.CurrentCell = dgvThreeDepot.Rows[rowindex + 1].Cells[0];
                }
            }
            // Return takes the top depot match, row 0, and moves focus on to the despatched bags
            // box. A hidden or empty list makes Return do nothing.
            if (e.KeyCode == Keys.Return)
            {
                if (dgvThreeDepot.Visible == true && dgvThreeDepot.Rows.Count > 0)
                {
                    txtTHREEDEPOTNAME.Text = dgvThreeDepot.Rows[0].Cells[0].FormattedValue.ToString();
                    dgvThreeDepot.Focus();
                    dgvThreeDepot.Visible = false;
                    txtTHREEDESPATCHEDBAGS.Focus();
                }
            }
        }

        /// <summary>
        /// Shift+Tab out of the depot box hides its list.
        /// </summary>
        private void txtTHREEDEPOTNAME_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == (Keys.LButton | Keys.Back | Keys.Shift))
            {
                dgvThreeDepot.Visible = false;
            }
        }
        /// <summary>
        /// Each key release re-runs the depot search; the list is visible only while the text is
        /// non-blank and the query returned rows.
        /// </summary>
        private void txtTHREEDEPOTNAME_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtTHREEDEPOTNAME.Text.Trim()))
            {
                dgvThreeDepot.Visible = true;
                dgvThreeDepot.DataSource = PopulateThreeDepotDataGridView();
                dgvThreeDepot.Visible = dgvThreeDepot.Rows.Count > 0;
                if (dgvThreeDepot.Rows.Count > 0)
                {
                    dgvThreeDepot.Rows[0].Selected = true;
                    dgvThreeDepot.CurrentCell = dgvThreeDepot.Rows[0].Cells[0];
                }
            }
            else
            {
                dgvThreeDepot.DataSource = null;
                dgvThreeDepot.Visible = false;
            }
        }
        /// <summary>
        /// Depot lookup, again using the FROMLOCATION action, so depot and center search the same
        /// set of records by the typed text.
        /// </summary>
        private DataTable PopulateThreeDepotDataGridView()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtTHREEDEPOTNAME.Text.Trim()))
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    da.SelectCommand.Parameters.AddWithValue("@Action", "FROMLOCATION");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtTHREEDEPOTNAME.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                    dt = new DataTable();
                    da.Fill(dt);
                    return dt;
                }
                return null;
            }
            catch (SqlException)
            {
                return null;
            }
            finally
            {
                // The finally block closes the shared connection after a success, a blank-text
                // return or an SqlException.
                con.Close();
            }
        }

        private void txtTHREEDEPOTNAME_Leave(object sender, EventArgs e)
        {
        }

        private void dgvThreeDepot_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvThreeDepot.ClearSelection();
        }
        /// <summary>
        /// Return copies column 0 of the current depot row into the box, hides the list and focuses
        /// the despatched bags box. Escape returns focus to the depot box.
        /// </summary>
        private void dgvThreeDepot_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                moveThreeDepotLedgerUp();
            }
            if (e.KeyCode == Keys.Down)
            {
                moveThreeDepotLedgerDown();
            }
            if (e.KeyCode == Keys.Return && dgvThreeDepot.Rows.Count > 0)
            {
                txtTHREEDEPOTNAME.Text = dgvThreeDepot.Rows[dgvThreeDepot.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                dgvThreeDepot.Visible = false;
                txtTHREEDESPATCHEDBAGS.Focus();
            }
            if (e.KeyCode == Keys.Escape)
            {
                txtTHREEDEPOTNAME.Select(0, txtTHREEDEPOTNAME.Text.Trim().Length);
                txtTHREEDEPOTNAME.Focus();
            }
        }
        /// <summary>
        /// Selection-only step up for the depot list, stopping at row 0; errors are caught and
        /// ignored.
        /// </summary>
        private void moveThreeDepotLedgerUp()
        {
            try
            {
                if (dgvThreeDepot.RowCount > 0 && dgvThreeDepot.SelectedRows.Count > 0)
                {
                    int totalrow = dgvThreeDepot.Rows.Count;
                    int rowindex = dgvThreeDepot.SelectedCells[0].OwningRow.Index;

                    if (rowindex == 0)
                        return;

                    dgvThreeDepot.ClearSelection();
                    dgvThreeDepot.Rows[rowindex - 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        /// <summary>
        /// Selection-only step down for the depot list. For 3 rows, index 1 moves to 2, and index 2
        /// equals totalrow - 1 and returns.
        /// </summary>
        private void moveThreeDepotLedgerDown()
        {
            try
            {
                if (dgvThreeDepot.RowCount > 0 && dgvThreeDepot.SelectedRows.Count > 0)
                {
                    int totalrow = dgvThreeDepot.Rows.Count;
                    int rowindex = dgvThreeDepot.SelectedCells[0].OwningRow.Index;

                    if (rowindex == totalrow - 1)
                        return;

                    dgvThreeDepot.ClearSelection();
                    dgvThreeDepot.Rows[rowindex + 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        #endregion
    }
}
