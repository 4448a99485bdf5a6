/*
 * Keyboard-driven suggestion lists for four location text boxes on the route form: the route's
 * from and to boxes and the freight-rate from and to boxes. On each key release a box with
 * non-blank text runs the stored procedure SP_LEDGERKEYUP through the shared form fields cmd, da,
 * dt and con, binds the result to its own grid, shows the grid only if rows came back and
 * preselects row 0. Arrow, Return and Escape keys in the box or the grid move the selection, copy
 * column 0 of a row into the box and move focus along. Any text change in either freight-rate box
 * looks up the stored FAIR value for that pair. Clicking a row of dgvFRLOCATION copies its three
 * columns into the boxes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class CREATEROUTE : Form
    {
        #region FROM AUTO LEDGER
        /// <summary>
        /// Shift+Tab is a key that Preview sees before normal key handling. Hiding the list here
        /// means backing out of the box never leaves a stale suggestion grid on screen.
        /// </summary>
        private void txtFROMLOCATION_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == (Keys.Shift | Keys.Tab))
            {
                dgvFromLocation.Visible = false;
            }
        }

        /// <summary>
        /// Runs after every key release, including arrows and Return, so the list is requeried with
        /// the current text each time. Blank or whitespace-only text empties and hides the grid
        /// without touching the database.
        /// </summary>
        private void txtFROMLOCATION_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtFROMLOCATION.Text.Trim()))
            {
                dgvFromLocation.Visible = true;
                // Assigning DataSource raises DataBindingComplete, whose handler clears the
                // selection. The row-0 selection below must therefore come after this line, or it
                // would be wiped.
                dgvFromLocation.DataSource = PopulateFromLocationDataGridView();
                // A null result from a failed query or a zero-row table leaves Rows.Count at 0, so
                // the grid hides itself. Example: typing a letter with no matching ledger gives 0
                // rows and the list disappears.
                dgvFromLocation.Visible = dgvFromLocation.Rows.Count > 0;

                if (dgvFromLocation.Rows.Count > 0)
                {
                    // Both the selected row and CurrentCell are set to row 0. The grid's Return
                    // handler reads CurrentCell, and the textbox Down handlers read the selected
                    // cells.
                    dgvFromLocation.Rows[0].Selected = true;
                    dgvFromLocation.CurrentCell = dgvFromLocation.Rows[0].Cells[0];
                }
            }
            else
            {
                // Clearing the binding drops the previous suggestions so they cannot be picked
                // with an empty box.
                dgvFromLocation.DataSource = null;
                dgvFromLocation.Visible = false;
            }
        }

        /// <summary>
        /// Builds and fills a fresh DataTable for the from-location search, or returns null on
        /// blank text or a SqlException. The adapter, command and table are form fields, so each
        /// call replaces whatever the last query left in them.
        /// </summary>
        private DataTable PopulateFromLocationDataGridView()
        {
            try
            {
                // Repeats the empty-text test so a direct call with blank input returns null
                // instead of querying. A null DataSource empties the grid.
                if (!string.IsNullOrEmpty(txtFROMLOCATION.Text.Trim()))
                {
                    // SP_LEDGERKEYUP is called with a mode string in @Action. Each of the four
                    // Populate methods differs only in that string and in which text box supplies
                    // @SearchTerm.
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    da.SelectCommand.Parameters.AddWithValue("@Action", "FROMLOCATION");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtFROMLOCATION.Text.Trim());
                    // @Session and @Firm come from form-level values, so the search is scoped by
                    // them as well as by the typed text.
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                    dt = new DataTable();
                    // SqlDataAdapter.Fill opens the connection itself if it is closed and returns
                    // it to its prior state. The Close in finally also covers a connection that
                    // another caller left open.
                    da.Fill(dt);
                    return dt;
                }
                else
                {
                    return null;
                }
            }
            catch (SqlException)
            {
                // A database error is not shown to the user. The null result makes the caller hide
                // the grid as if nothing matched.
                return null;
            }
            finally
            {
                con.Close();
            }
        }

        private void txtFROMLOCATION_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs on every rebind, so a fresh result starts with no highlighted row until the KeyUp
        /// handler selects row 0.
        /// </summary>
        private void dgvFromLocation_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvFromLocation.ClearSelection();
        }

        /// <summary>
        /// Keys pressed while the grid has focus. Up and Down step the selection, Return accepts a
        /// row and Escape hands focus back to the box.
        /// </summary>
        private void dgvFromLocation_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
                moveFromLocationLedgerUp();

            if (e.KeyCode == Keys.Down)
                moveFromLocationLedgerDown();

            if (e.KeyCode == Keys.Return && dgvFromLocation.Rows.Count > 0)
            {
                // The row is taken from CurrentCell, not from the selected rows. Column 0's
                // formatted text becomes the box text, and focus then moves on to the to-location
                // box.
                this.txtFROMLOCATION.Text = dgvFromLocation.Rows[dgvFromLocation.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                dgvFromLocation.Visible = false;
                txtTOLOCATION.Focus();
            }
            if (e.KeyCode == Keys.Escape)
            {
                // Selects the trimmed length from the start, so typing next replaces the search
                // text. The grid is left visible.
                txtFROMLOCATION.Select(0, txtFROMLOCATION.Text.Trim().Length);
                txtFROMLOCATION.Focus();
            }
        }

        /// <summary>
        /// Moves the selection one row up, stopping at row 0. Only the Selected flag moves;
        /// CurrentCell stays where it was.
        /// </summary>
        private void moveFromLocationLedgerUp()
        {
            try
            {
                if (dgvFromLocation.RowCount > 0 && dgvFromLocation.SelectedRows.Count > 0)
                {
                    int recordCount = dgvFromLocation.Rows.Count;
                    int selectedIndex = dgvFromLocation.SelectedCells[0].OwningRow.Index;
                    // At the top row nothing changes. Example: with row 0 selected in a 3-row
                    // list, Up keeps row 0.
                    if (selectedIndex == 0)
                    {
                        return;
                    }
                    // Clearing first keeps exactly one row highlighted after the move.
                    dgvFromLocation.ClearSelection();
                    dgvFromLocation.Rows[selectedIndex - 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                // The exception text is built and dropped, so any failure leaves the selection as
                // it was.
                ex.ToString();
            }
        }

        /// <summary>
        /// Mirror of the up move: steps the selection one row down and stops at the last row,
        /// leaving CurrentCell unchanged.
        /// </summary>
        private void moveFromLocationLedgerDown()
        {
            try
            {
                if (dgvFromLocation.RowCount > 0 && dgvFromLocation.SelectedRows.Count > 0)
                {
                    int recordCount = dgvFromLocation.Rows.Count;
                    int selectedIndex = dgvFromLocation.SelectedCells[0].OwningRow.Index;
                    // Example: with 3 rows the last index is 2. At index 2 the method returns, and
                    // at index 1 it selects row 2.
                    if (selectedIndex == recordCount - 1)
                    {
                        return;
                    }
                    dgvFromLocation.ClearSelection();
                    dgvFromLocation.Rows[selectedIndex + 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        #endregion

        #region TO AUTO LEDGER
        /// <summary>
        /// Any typed character hides the tooltip attached to this box.
        /// </summary>
        private void txtTOLOCATION_KeyPress(object sender, KeyPressEventArgs e)
        {
            tooltip.Hide(txtTOLOCATION);
        }
        /// <summary>
        /// Down in the box gives the grid focus and steps its selection down by one. Return accepts
        /// the top row straight from the box.
        /// </summary>
        private void txtTOLOCATION_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                // Focus moves to the grid before the selection changes. From then on the grid's
                // own KeyDown handler takes further arrow keys.
                this.ActiveControl = dgvToLocation;
                // Because KeyUp preselects row 0, the first Down from the box selects row 1.
                // Example: in a 3-row list, row 0 becomes row 1, and at the last row nothing
                // moves.
                if (dgvToLocation.RowCount > 0 && dgvToLocation.SelectedRows.Count > 0)
                {
                    int recordCount = dgvToLocation.Rows.Count;
                    int selectedIndex = dgvToLocation.SelectedCells[0].OwningRow.Index;
                    if (selectedIndex == recordCount - 1)
                    {
                        return;
                    }
                    dgvToLocation.ClearSelection();
                    dgvToLocation.Rows[selectedIndex + 1].Selected = true;
                    // Unlike the grid's own move methods, this also moves CurrentCell, so a later
                    // Return in the grid takes this row.
                    dgvToLocation.CurrentCell = dgvToLocation.Rows[selectedIndex + 1].Cells[0];
                }
            }

            // The Visible test keeps Return from copying out of a grid that is hidden but still
            // holds rows, such as after Shift+Tab.
            if (e.KeyCode == Keys.Return && dgvToLocation.Visible == true && dgvToLocation.Rows.Count > 0)
            {
                // Always copies row 0, whatever row is selected, then hides the list and moves
                // focus to the KM box.
                this.txtTOLOCATION.Text = dgvToLocation.Rows[0].Cells[0].FormattedValue.ToString();
                dgvToLocation.Focus();
                dgvToLocation.Visible = false;
                this.txtKMLOCATION.Focus();
            }
        }

        /// <summary>
        /// Same Shift+Tab hide as for the from-location list, applied to the to-location grid.
        /// </summary>
        private void txtTOLOCATION_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == (Keys.Shift | Keys.Tab))
            {
                dgvToLocation.Visible = false;
            }
        }

        /// <summary>
        /// Same search-as-you-type cycle as the from-location box, feeding dgvToLocation from
        /// PopulateToLocationDataGridView.
        /// </summary>
        private void txtTOLOCATION_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtTOLOCATION.Text.Trim()))
            {
                dgvToLocation.Visible = true;
                dgvToLocation.DataSource = PopulateToLocationDataGridView();
                dgvToLocation.Visible = dgvToLocation.Rows.Count > 0;

                if (dgvToLocation.Rows.Count > 0)
                {
                    dgvToLocation.Rows[0].Selected = true;
                    dgvToLocation.CurrentCell = dgvToLocation.Rows[0].Cells[0];
                }
            }
            else
            {
                dgvToLocation.DataSource = null;
                dgvToLocation.Visible = false;
            }
        }

        private DataTable PopulateToLocationDataGridView()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtTOLOCATION.Text.Trim()))
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    // This TOLOCATION mode string is also used by the freight-rate to-location
                    // search, so both to-location lists show the same rows for the same text.
                    da.SelectCommand.Parameters.AddWithValue("@Action", "TOLOCATION");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtTOLOCATION.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                    dt = new DataTable();
                    da.Fill(dt);
                    return dt;
                }
                else
                {
                    return null;
                }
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

        private void txtTOLOCATION_Leave(object sender, EventArgs e)
        {
        }

        private void dgvToLocation_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvToLocation.ClearSelection();
        }

        /// <summary>
        /// Grid keys for the to-location list. Return here uses the current row instead of row 0,
        /// then moves focus to the KM box.
        /// </summary>
        private void dgvToLocation_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
                moveToLocationLedgerUp();

            if (e.KeyCode == Keys.Down)
                moveToLocationLedgerDown();

            if (e.KeyCode == Keys.Return && dgvToLocation.Rows.Count > 0)
            {
                // CurrentCell.RowIndex is the row set by KeyUp or by the textbox Down handler. The
                // grid's Up and Down methods move only the Selected flag.
                this.txtTOLOCATION.Text = dgvToLocation.Rows[dgvToLocation.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                dgvToLocation.Visible = false;
                this.txtKMLOCATION.Focus();
            }
            // Escape selects the typed text and returns focus to the to-location box, leaving the
            // list shown.
            if (e.KeyCode == Keys.Escape)
            {
                txtTOLOCATION.Select(0, txtTOLOCATION.Text.Trim().Length);
                txtTOLOCATION.Focus();
            }
        }

        /// <summary>
        /// Steps the to-location selection up one row, stopping at row 0, without moving
        /// CurrentCell.
        /// </summary>
        private void moveToLocationLedgerUp()
        {
            try
            {
                if (dgvToLocation.RowCount > 0 && dgvToLocation.SelectedRows.Count > 0)
                {
                    int recordCount = dgvToLocation.Rows.Count;
                    int selectedIndex = dgvToLocation.SelectedCells[0].OwningRow.Index;
                    if (selectedIndex == 0)
                    {
                        return;
                    }
                    dgvToLocation.ClearSelection();
                    dgvToLocation.Rows[selectedIndex - 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Steps the to-location selection down one row, stopping at the last row, without moving
        /// CurrentCell.
        /// </summary>
        private void moveToLocationLedgerDown()
        {
            try
            {
                if (dgvToLocation.RowCount > 0 && dgvToLocation.SelectedRows.Count > 0)
                {
                    int recordCount = dgvToLocation.Rows.Count;
                    int selectedIndex = dgvToLocation.SelectedCells[0].OwningRow.Index;
                    if (selectedIndex == recordCount - 1)
                    {
                        return;
                    }
                    dgvToLocation.ClearSelection();
                    dgvToLocation.Rows[selectedIndex + 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        #endregion

        #region FREIGHTRATE LOCATION AUTO LEDGER          
        /// <summary>
        /// Typing in the freight-rate from box hides its tooltip, as the to-location box does.
        /// </summary>
        private void txtFRFROMLOCATION_KeyPress(object sender, KeyPressEventArgs e)
        {
            tooltip.Hide(txtFRFROMLOCATION);
        }

        /// <summary>
        /// Same Down and Return handling as the to-location box, but Return sends focus to the
        /// freight-rate to-location box.
        /// </summary>
        private void txtFRFROMLOCATION_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                this.ActiveControl = dgvFRFromLocation;
                if (dgvFRFromLocation.RowCount > 0 && dgvFRFromLocation.SelectedRows.Count > 0)
                {
                    int recordCount = dgvFRFromLocation.Rows.Count;
                    int selectedIndex = dgvFRFromLocation.SelectedCells[0].OwningRow.Index;
                    if (selectedIndex == recordCount - 1)
                    {
                        return;
                    }
                    dgvFRFromLocation.ClearSelection();
                    dgvFRFromLocation.Rows[selectedIndex + 1].Selected = true;
                    dgvFRFromLocation.CurrentCell = dgvFRFromLocation.Rows[selectedIndex + 1].Cells[0];
                }
            }

            // Return copies row 0 of the visible list into the box. Setting the text also raises
            // TextChanged, which reruns the freight-rate lookup.
            if (e.KeyCode == Keys.Return && dgvFRFromLocation.Visible == true && dgvFRFromLocation.Rows.Count > 0)
            {
                this.txtFRFROMLOCATION.Text = dgvFRFromLocation.Rows[0].Cells[0].FormattedValue.ToString();
                dgvFRFromLocation.Focus();
                dgvFRFromLocation.Visible = false;
                this.txtFRTOLOCATION.Focus();
            }
        }

        private void txtFRFROMLOCATION_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == (Keys.Shift | Keys.Tab))
            {
                dgvFRFromLocation.Visible = false;
            }
        }

        private void txtFRFROMLOCATION_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtFRFROMLOCATION.Text.Trim()))
            {
                dgvFRFromLocation.Visible = true;
                dgvFRFromLocation.DataSource = PopulateFRFromLocationDataGridView();
                dgvFRFromLocation.Visible = dgvFRFromLocation.Rows.Count > 0;

                if (dgvFRFromLocation.Rows.Count > 0)
                {
                    dgvFRFromLocation.Rows[0].Selected = true;
                    dgvFRFromLocation.CurrentCell = dgvFRFromLocation.Rows[0].Cells[0];
                }
            }
            else
            {
                dgvFRFromLocation.DataSource = null;
                dgvFRFromLocation.Visible = false;
            }
        }

        /// <summary>
        /// Freight-rate from-location search. It reads txtFRFROMLOCATION but uses the same
        /// FROMLOCATION mode as the route's from box.
        /// </summary>
        private DataTable PopulateFRFromLocationDataGridView()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtFRFROMLOCATION.Text.Trim()))
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    // Sharing the FROMLOCATION mode means this list matches exactly what the
                    // route's from-location list would show for the same text.
                    da.SelectCommand.Parameters.AddWithValue("@Action", "FROMLOCATION");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtFRFROMLOCATION.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                    dt = new DataTable();
                    da.Fill(dt);
                    return dt;
                }
                else
                {
                    return null;
                }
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

        private void txtFRFROMLOCATION_Leave(object sender, EventArgs e)
        {
        }

        private void dgvFRFromLocation_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvFRFromLocation.ClearSelection();
        }

        /// <summary>
        /// Grid keys for the freight-rate from list. Return puts the current row's column 0 in the
        /// box and moves focus to the freight-rate to box.
        /// </summary>
        private void dgvFRFromLocation_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
                moveFRFromLocationLedgerUp();

            if (e.KeyCode == Keys.Down)
                moveFRFromLocationLedgerDown();

            if (e.KeyCode == Keys.Return && dgvFRFromLocation.Rows.Count > 0)
            {
                this.txtFRFROMLOCATION.Text = dgvFRFromLocation.Rows[dgvFRFromLocation.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                dgvFRFromLocation.Visible = false;
                this.txtFRTOLOCATION.Focus();
            }
            if (e.KeyCode == Keys.Escape)
            {
                txtFRFROMLOCATION.Select(0, txtFRFROMLOCATION.Text.Trim().Length);
                txtFRFROMLOCATION.Focus();
            }
        }

        private void moveFRFromLocationLedgerUp()
        {
            try
            {
                if (dgvFRFromLocation.RowCount > 0 && dgvFRFromLocation.SelectedRows.Count > 0)
                {
                    int recordCount = dgvFRFromLocation.Rows.Count;
                    int selectedIndex = dgvFRFromLocation.SelectedCells[0].OwningRow.Index;
                    if (selectedIndex == 0)
                    {
                        return;
                    }
                    dgvFRFromLocation.ClearSelection();
                    dgvFRFromLocation.Rows[selectedIndex - 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        private void moveFRFromLocationLedgerDown()
        {
            try
            {
                if (dgvFRFromLocation.RowCount > 0 && dgvFRFromLocation.SelectedRows.Count > 0)
                {
                    int recordCount = dgvFRFromLocation.Rows.Count;
                    int selectedIndex = dgvFRFromLocation.SelectedCells[0].OwningRow.Index;
                    if (selectedIndex == recordCount - 1)
                    {
                        return;
                    }
                    dgvFRFromLocation.ClearSelection();
                    dgvFRFromLocation.Rows[selectedIndex + 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Typing in the freight-rate to box hides its tooltip.
        /// </summary>
        private void txtFRTOLOCATION_KeyPress(object sender, KeyPressEventArgs e)
        {
            tooltip.Hide(txtFRTOLOCATION);
        }

        /// <summary>
        /// Same Down and Return handling as the other location boxes. Return here ends in the
        /// freight-rate amount box.
        /// </summary>
        private void txtFRTOLOCATION_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                this.ActiveControl = dgvFRToLocation;
                if (dgvFRToLocation.RowCount > 0 && dgvFRToLocation.SelectedRows.Count > 0)
                {
                    int recordCount = dgvFRToLocation.Rows.Count;
                    int selectedIndex = dgvFRToLocation.SelectedCells[0].OwningRow.Index;
                    if (selectedIndex == recordCount - 1)
                    {
                        return;
                    }
                    dgvFRToLocation.ClearSelection();
                    dgvFRToLocation.Rows[selectedIndex + 1].Selected = true;
                    dgvFRToLocation.CurrentCell = dgvFRToLocation.Rows[selectedIndex + 1].Cells[0];
                }
            }

            // Accepting row 0 changes the box text, which triggers FREIGHTRATELOCATIONBIND before
            // focus reaches txtFREIGHTRATE.
            if (e.KeyCode == Keys.Return && dgvFRToLocation.Visible == true && dgvFRToLocation.Rows.Count > 0)
            {
                this.txtFRTOLOCATION.Text = dgvFRToLocation.Rows[0].Cells[0].FormattedValue.ToString();
                dgvFRToLocation.Focus();
                dgvFRToLocation.Visible = false;
                this.txtFREIGHTRATE.Focus();
            }
        }

        private void txtFRTOLOCATION_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == (Keys.Shift | Keys.Tab))
            {
                dgvFRToLocation.Visible = false;
            }
        }

        private void txtFRTOLOCATION_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtFRTOLOCATION.Text.Trim()))
            {
                dgvFRToLocation.Visible = true;
                dgvFRToLocation.DataSource = PopulateFRToLocationDataGridView();
                dgvFRToLocation.Visible = dgvFRToLocation.Rows.Count > 0;

                if (dgvFRToLocation.Rows.Count > 0)
                {
                    dgvFRToLocation.Rows[0].Selected = true;
                    dgvFRToLocation.CurrentCell = dgvFRToLocation.Rows[0].Cells[0];
                }
            }
            else
            {
                dgvFRToLocation.DataSource = null;
                dgvFRToLocation.Visible = false;
            }
        }

        /// <summary>
        /// Freight-rate to-location search, using the TOLOCATION mode against txtFRTOLOCATION.
        /// </summary>
        private DataTable PopulateFRToLocationDataGridView()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtFRTOLOCATION.Text.Trim()))
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    // Same TOLOCATION mode as the route's to-location search.
                    da.SelectCommand.Parameters.AddWithValue("@Action", "TOLOCATION");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtFRTOLOCATION.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                    dt = new DataTable();
                    da.Fill(dt);
                    return dt;
                }
                else
                {
                    return null;
                }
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

        private void txtFRTOLOCATION_Leave(object sender, EventArgs e)
        {
        }

        private void dgvFRToLocation_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvFRToLocation.ClearSelection();
        }

        /// <summary>
        /// Grid keys for the freight-rate to list. Return fills the box from the current row and
        /// focuses the rate box.
        /// </summary>
        private void dgvFRToLocation_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
                moveFRToLocationLedgerUp();

            if (e.KeyCode == Keys.Down)
                moveFRToLocationLedgerDown();

            if (e.KeyCode == Keys.Return && dgvFRToLocation.Rows.Count > 0)
            {
                this.txtFRTOLOCATION.Text = dgvFRToLocation.Rows[dgvFRToLocation.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                dgvFRToLocation.Visible = false;
                this.txtFREIGHTRATE.Focus();
            }
            if (e.KeyCode == Keys.Escape)
            {
                txtFRTOLOCATION.Select(0, txtFRTOLOCATION.Text.Trim().Length);
                txtFRTOLOCATION.Focus();
            }
        }

        private void moveFRToLocationLedgerUp()
        {
            try
            {
                if (dgvFRToLocation.RowCount > 0 && dgvFRToLocation.SelectedRows.Count > 0)
                {
                    int recordCount = dgvFRToLocation.Rows.Count;
                    int selectedIndex = dgvFRToLocation.SelectedCells[0].OwningRow.Index;
                    if (selectedIndex == 0)
                    {
                        return;
                    }
                    dgvFRToLocation.ClearSelection();
                    dgvFRToLocation.Rows[selectedIndex - 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        private void moveFRToLocationLedgerDown()
        {
            try
            {
                if (dgvFRToLocation.RowCount > 0 && dgvFRToLocation.SelectedRows.Count > 0)
                {
                    int recordCount = dgvFRToLocation.Rows.Count;
                    int selectedIndex = dgvFRToLocation.SelectedCells[0].OwningRow.Index;
                    if (selectedIndex == recordCount - 1)
                    {
                        return;
                    }
                    dgvFRToLocation.ClearSelection();
                    dgvFRToLocation.Rows[selectedIndex + 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Keeps the rate box to digits, control keys such as Backspace, and at most one decimal
        /// point. Example: with "12.5" typed, a second '.' is rejected, while '7' gives "12.57".
        /// </summary>
        private void txtFreightRate_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The dot check looks anywhere in the trimmed text, so a point already present blocks
            // another one at any caret position.
            if (e.KeyChar == '.')
            {
                if (txtFREIGHTRATE.Text.Trim().Contains("."))
                {
                    e.Handled = true;
                    return;
                }
            }
            else if (!(char.IsControl(e.KeyChar)) && !(char.IsDigit(e.KeyChar)) && (e.KeyChar != '.'))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Every change to either freight-rate box, typed or set in code, reruns the rate lookup.
        /// </summary>
        private void txtFRFROMLOCATION_TextChanged(object sender, EventArgs e)
        {
            FREIGHTRATELOCATIONBIND();
        }

        private void txtFRTOLOCATION_TextChanged(object sender, EventArgs e)
        {
            FREIGHTRATELOCATIONBIND();
        }

        /// <summary>
        /// Looks up the stored fare for the current from/to pair with TYPE fixed to FRLOCATION,
        /// then writes it to the rate box or clears the box. It runs once per text change, so a
        /// half-typed pair usually finds nothing and empties the rate.
        /// </summary>
        private void FREIGHTRATELOCATIONBIND()
        {
            try
            {
                // The values are passed as parameters, so the typed text reaches SQL only as data.
                // Both values are trimmed to match how they are shown in the boxes.
                string Query = "select FAIR from PCSNP_ROUTE where FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE";
                da = new SqlDataAdapter(Query, con);
                da.SelectCommand.Parameters.AddWithValue("@FROMLOCATION", txtFRFROMLOCATION.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TOLOCATION", txtFRTOLOCATION.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TYPE", "FRLOCATION");
                ds = new DataSet();
                // The rows land in a DataSet table named PCSNP_ROUTE, which the lines below read
                // by that name.
                da.Fill(ds, "PCSNP_ROUTE");
                // With no matching row the rate box is cleared. With several matches only the
                // first row's FAIR is used.
                if (ds.Tables["PCSNP_ROUTE"].Rows.Count > 0)
                {
                    txtFREIGHTRATE.Text = ds.Tables["PCSNP_ROUTE"].Rows[0]["FAIR"].ToString();
                }
                else
                {
                    txtFREIGHTRATE.Text = "";
                }
            }
            catch (SqlException ex)
            {
                // Unlike the Populate methods, a database error here is shown to the user in a
                // message box.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// A click on any of the first three columns of a data row loads that row into the
        /// freight-rate editor. A header click gives RowIndex -1 and is ignored.
        /// </summary>
        private void dgvFRLOCATION_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if ((e.ColumnIndex == 0 || e.ColumnIndex == 1 || e.ColumnIndex == 2) && e.RowIndex >= 0)
            {
                // Each of these two assignments raises TextChanged. The rate lookup runs once with
                // the new from and old to, then again with both new values.
                this.txtFRFROMLOCATION.Text = dgvFRLOCATION.Rows[e.RowIndex].Cells[0].FormattedValue.ToString();
                this.txtFRTOLOCATION.Text = dgvFRLOCATION.Rows[e.RowIndex].Cells[1].FormattedValue.ToString();
                // This runs after both lookups, so the rate from the clicked row wins over
                // whatever FREIGHTRATELOCATIONBIND put in the box.
                this.txtFREIGHTRATE.Text = dgvFRLOCATION.Rows[e.RowIndex].Cells[2].FormattedValue.ToString();
                this.txtFRFROMLOCATION.Focus();
            }
        }

        /// <summary>
        /// Each rebind of the saved freight-rate list leaves no row highlighted.
        /// </summary>
        private void dgvFRLOCATION_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvFRLOCATION.ClearSelection();
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null when the designer created no components, so only a non-null
            // container is disposed, and only on an explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
