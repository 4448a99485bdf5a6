/*
 * Runs the TWO entry section of the form: a cash grid whose rows can be deleted or loaded back
 * into the entry boxes, and four type-ahead lookups for bill-to ledger, source, destination and
 * material. Each lookup works the same way. KeyUp on the text box runs SP_LEDGERKEYUP through a
 * Populate method and binds the result to a pop-up list, Down or Return in the box moves into or
 * accepts from that list, and the list's own KeyDown handles Up, Down, Return and Escape.
 * Accepting a row copies its cells into the box (and into a paired box for bill-to name or bag
 * kg), hides the list and moves focus along a fixed chain: bill-to, then source, destination,
 * material and bag kg. All lookups share the form's con, cmd, da and dt members, and each query
 * closes con when it finishes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLIFFCO : Form
    {
        /// <summary>
        /// Only a click on column 0 of a data row deletes that row; the RowIndex check ignores the
        /// header row, which reports index -1.
        /// </summary>
        private void dgvIFFCOCASH_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.RowIndex >= 0)
            {
                dgvIFFCOCASH.Rows.RemoveAt(e.RowIndex);

                // GETTOTALTWO and GETGTCOUNTTWO run after RemoveAt, so they work on the rows that
                // remain rather than on the grid before the deletion.
                GETTOTALTWO();
                GETGTCOUNTTWO();
            }
        }

        /// <summary>
        /// A double-click on any of columns 2 through 9 of a data row loads that row back into the
        /// TWO entry boxes for editing; clicks on other columns or on the header do nothing.
        /// </summary>
        private void dgvIFFCOCASH_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if ((e.ColumnIndex == 2 || e.ColumnIndex == 3 || e.ColumnIndex == 4 ||
                e.ColumnIndex == 5 || e.ColumnIndex == 6 || e.ColumnIndex == 7 ||
                e.ColumnIndex == 8 || e.ColumnIndex == 9) && e.RowIndex >= 0)
            {
                // Cell-to-box mapping: 2 to source, 3 to destination, 4 to material, 5 to bag kg,
                // 7 to weight, 9 to txtTWOPMTFAIR, 10 to txtTWOPMTAMOUNT and 11 to txtTWOGAMOUNT;
                // FormattedValue gives the text as the grid displays it.
                txtTWOSOURCE.Text = dgvIFFCOCASH.Rows[e.RowIndex].Cells[2].FormattedValue.ToString();
                txtTWODESTINATION.Text = dgvIFFCOCASH.Rows[e.RowIndex].Cells[3].FormattedValue.ToString();
                txtTWOMATERIAL.Text = dgvIFFCOCASH.Rows[e.RowIndex].Cells[4].FormattedValue.ToString();
                txtTWOBAGKG.Text = dgvIFFCOCASH.Rows[e.RowIndex].Cells[5].FormattedValue.ToString();
                txtTWOWEIGHT.Text = dgvIFFCOCASH.Rows[e.RowIndex].Cells[7].FormattedValue.ToString();
                txtTWOPMTFAIR.Text = dgvIFFCOCASH.Rows[e.RowIndex].Cells[9].FormattedValue.ToString();
                txtTWOPMTAMOUNT.Text = dgvIFFCOCASH.Rows[e.RowIndex].Cells[10].FormattedValue.ToString();
                txtTWOGAMOUNT.Text = dgvIFFCOCASH.Rows[e.RowIndex].Cells[11].FormattedValue.ToString();

                // Focus goes to the source box, the first loaded field, so editing resumes at the
                // start of the entry chain.
                txtTWOSOURCE.Focus();
            }
        }

        /// <summary>
        /// Binding leaves a cell selected by default; clearing it means no cash row looks
        /// highlighted after the grid is filled.
        /// </summary>
        private void dgvIFFCOCASH_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvIFFCOCASH.ClearSelection();
        }

        private void txtTWOBILLTOID_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtTWOBILLTOID);
        }

        /// <summary>
        /// Down moves keyboard focus into the suggestion list and advances its highlight one row;
        /// Return accepts a match without the user entering the list.
        /// </summary>
        private void txtTWOBILLTOID_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                ActiveControl = dgvTwoBillToList;

                // The guard makes sure a row is selected before SelectedCells[0] is read. KeyUp
                // has already selected row 0, so the first Down lands on row 1. With 3 rows and
                // row 2 selected, rowindex equals totalrow - 1 and the method returns with the
                // last row still selected.
                if (dgvTwoBillToList.RowCount > 0 && dgvTwoBillToList.SelectedRows.Count > 0)
                {
                    int totalrow = dgvTwoBillToList.Rows.Count;

                    int rowindex = dgvTwoBillToList.SelectedCells[0].OwningRow.Index;

                    if (rowindex == (totalrow - 1))
                        return;

                    dgvTwoBillToList.ClearSelection();
                    dgvTwoBillToList.Rows[rowindex + 1].Selected = true;
                    // CurrentCell moves together with the selection, because a later Return inside
                    // the list reads CurrentCell.RowIndex to decide which row to accept.
                    dgvTwoBillToList.CurrentCell = dgvTwoBillToList.Rows[rowindex + 1].Cells[0];
                }
            }
            else if (e.KeyCode == Keys.Return && dgvTwoBillToList.Visible && dgvTwoBillToList.Rows.Count > 0)
            {
                // Return in the text box takes row 0, the top match, whatever row is highlighted.
                // The Visible check stops a hidden list from filling the boxes.
                txtTWOBILLTOID.Text = dgvTwoBillToList.Rows[0].Cells[0].FormattedValue.ToString();
                txtTWOBILLTONAME.Text = dgvTwoBillToList.Rows[0].Cells[1].FormattedValue.ToString();

                dgvTwoBillToList.Focus();
                dgvTwoBillToList.Visible = false;

                // The next field depends on rbtnTWONEW: when it is checked focus goes to
                // cmbTWOENTRYTYPE, otherwise to cmbTWOMONTH.
                if (rbtnTWONEW.Checked)
                    cmbTWOENTRYTYPE.Focus();
                else
                    cmbTWOMONTH.Focus();
            }
        }

        private void txtTWOBILLTOID_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Shift+Tab moves focus backwards out of the box, so the list is hidden here and not
            // left open over the fields behind it.
            if (e.KeyData == (Keys.Shift | Keys.Tab))
            {
                dgvTwoBillToList.Visible = false;

            }
        }

        private void txtTWOBILLTOID_KeyUp(object sender, KeyEventArgs e)
        {
            // Every key release queries again with the trimmed text, so the list follows each
            // keystroke. A blank or whitespace-only box unbinds and hides the list without calling
            // the database.
            if (!string.IsNullOrEmpty(txtTWOBILLTOID.Text.Trim()))
            {
                // The list is shown, then bound, then hidden again when the search gave no rows. A
                // null result from a blank box or a SqlException binds no rows, so it hides the
                // list too.
                dgvTwoBillToList.Visible = true;
                dgvTwoBillToList.DataSource = PopulateBillToDataGridViewTwo();
                dgvTwoBillToList.Visible = dgvTwoBillToList.Rows.Count > 0;

                // Row 0 is selected after binding because dgvTwoBillToList_DataBindingComplete
                // clears the selection. Setting CurrentCell as well makes Down and Return start
                // from the top match.
                if (dgvTwoBillToList.Rows.Count > 0)
                {
                    dgvTwoBillToList.Rows[0].Selected = true;
                    dgvTwoBillToList.CurrentCell = dgvTwoBillToList.Rows[0].Cells[0];
                }
            }
            else
            {
                dgvTwoBillToList.DataSource = null;
                dgvTwoBillToList.Visible = false;
            }
        }

        private DataTable PopulateBillToDataGridViewTwo()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtTWOBILLTOID.Text.Trim()))
                {
                    // cmd, da and dt are form members shared by all four lookups, so each call
                    // replaces them. The grid keeps a reference to the table it was bound to even
                    // after dt is reassigned.
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con) { CommandType = CommandType.StoredProcedure };
                    da = new SqlDataAdapter(cmd);

                    da.SelectCommand.Parameters.AddWithValue("@Action", "LEDGER");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtTWOBILLTOID.Text.Trim());

                    dt = new DataTable();
                    // Fill opens con if it is closed. The finally block closes con on every path,
                    // whether the method returns a table or null or throws, so the next lookup
                    // starts from a closed connection.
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

        private void txtTWOBILLTOID_Leave(object sender, EventArgs e)
        {
            // Leaving the box with a blank ID also clears txtTWOBILLTONAME, so a name from an
            // earlier pick is not left beside an empty ID.
            if (string.IsNullOrEmpty(txtTWOBILLTOID.Text.Trim()))
                txtTWOBILLTONAME.Text = "";
        }

        private void dgvTwoBillToList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Binding selects a cell by default; it is cleared here, and txtTWOBILLTOID_KeyUp then
            // selects row 0 itself.
            dgvTwoBillToList.ClearSelection();
        }

        /// <summary>
        /// Keys inside the list: Up and Down move the highlight through the helper methods, Return
        /// accepts the row holding CurrentCell, and Escape sends focus back to the text box.
        /// </summary>
        private void dgvTwoBillToList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
                moveTwoBillToLedgerUp();

            if (e.KeyCode == Keys.Down)
                moveTwoBillToLedgerDown();

            if (e.KeyCode == Keys.Return && dgvTwoBillToList.Rows.Count > 0)
            {
                // Cell 0 of the accepted row fills the bill-to ID and cell 1 fills the name; the
                // focus chain that follows matches the Return branch in txtTWOBILLTOID_KeyDown.
                txtTWOBILLTOID.Text = dgvTwoBillToList.Rows[dgvTwoBillToList.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                txtTWOBILLTONAME.Text = dgvTwoBillToList.Rows[dgvTwoBillToList.CurrentCell.RowIndex].Cells[1].FormattedValue.ToString();

                dgvTwoBillToList.Visible = false;

                if (rbtnTWONEW.Checked)
                    cmbTWOENTRYTYPE.Focus();
                else
                    cmbTWOMONTH.Focus();
            }

            if (e.KeyCode == Keys.Escape)
            {
                // The search text is selected before focus returns, so the next keystroke replaces
                // the term rather than adding to it.
                txtTWOBILLTOID.Select(0, txtTWOBILLTOID.Text.Trim().Length);
                txtTWOBILLTOID.Focus();
            }
        }

        /// <summary>
        /// Moves the highlight one row up and does not go past row 0. Any exception is caught and
        /// its text is built and discarded, so a failed move leaves the list as it was.
        /// </summary>
        private void moveTwoBillToLedgerUp()
        {
            try
            {
                if (dgvTwoBillToList.RowCount > 0 && dgvTwoBillToList.SelectedRows.Count > 0)
                {
                    //Get total row
                    int totalrow = dgvTwoBillToList.Rows.Count;

                    //Get index row
                    int rowindex = dgvTwoBillToList.SelectedCells[0].OwningRow.Index;

                    // Row 0 has nothing above it, so the method returns with row 0 still selected.
                    // With rows 0 to 4 and row 3 selected, row 2 becomes the only selected row.
                    if (rowindex == 0)
                        return;

                    dgvTwoBillToList.ClearSelection();
                    dgvTwoBillToList.Rows[rowindex - 1].Selected = true;
                }
            }
            catch (Exception fe)
            {
                fe.ToString();
            }
        }

        /// <summary>
        /// Mirrors moveTwoBillToLedgerUp at the bottom edge: with 5 rows and row 4 selected,
        /// rowindex equals totalrow - 1 and nothing changes, while from row 1 it selects row 2.
        /// </summary>
        private void moveTwoBillToLedgerDown()
        {
            try
            {
                if (dgvTwoBillToList.RowCount > 0 && dgvTwoBillToList.SelectedRows.Count > 0)
                {
                    //Get total row
                    int totalrow = dgvTwoBillToList.Rows.Count;

                    //Get index row
                    int rowindex = dgvTwoBillToList.SelectedCells[0].OwningRow.Index;

                    if (rowindex == (totalrow - 1))
                        return;

                    dgvTwoBillToList.ClearSelection();
                    dgvTwoBillToList.Rows[rowindex + 1].Selected = true;
                }
            }
            catch (Exception fe)
            {
                fe.ToString();
            }
        }

        private void txtTWOSOURCE_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typing in the source box hides the tooltip attached to it.
            toolTip.Hide(txtTWOSOURCE);
        }

        /// <summary>
        /// Follows the bill-to pattern for dgvTwoFromLocation. Down enters the list and advances
        /// the highlight; Return copies only cell 0 of the top row into txtTWOSOURCE and moves to
        /// the destination box.
        /// </summary>
        private void txtTWOSOURCE_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                ActiveControl = dgvTwoFromLocation;

                if (dgvTwoFromLocation.RowCount > 0 && dgvTwoFromLocation.SelectedRows.Count > 0)
                {
                    int totalrow = dgvTwoFromLocation.Rows.Count;

                    int rowindex = dgvTwoFromLocation.SelectedCells[0].OwningRow.Index;

                    if (rowindex == (totalrow - 1))
                        return;

                    dgvTwoFromLocation.ClearSelection();
                    dgvTwoFromLocation.Rows[rowindex + 1].Selected = true;
                    // CurrentCell follows the selection so that Return inside the list accepts
                    // this row.
                    dgvTwoFromLocation.CurrentCell = dgvTwoFromLocation.Rows[rowindex + 1].Cells[0];
                }
            }
            else if (e.KeyCode == Keys.Return && dgvTwoFromLocation.Visible && dgvTwoFromLocation.Rows.Count > 0)
            {
                txtTWOSOURCE.Text = dgvTwoFromLocation.Rows[0].Cells[0].FormattedValue.ToString();

                dgvTwoFromLocation.Focus();
                dgvTwoFromLocation.Visible = false;

                txtTWODESTINATION.Focus();
            }
        }

        private void txtTWOSOURCE_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == (Keys.Shift | Keys.Tab))
            {
                // Hides the source list when focus moves backwards with Shift+Tab.
                dgvTwoFromLocation.Visible = false;
            }
        }

        private void txtTWOSOURCE_KeyUp(object sender, KeyEventArgs e)
        {
            // Requeries on every key release; a blank source box unbinds and hides the list.
            if (!string.IsNullOrEmpty(txtTWOSOURCE.Text.Trim()))
            {
                dgvTwoFromLocation.Visible = true;
                dgvTwoFromLocation.DataSource = PopulateFromLocationDataGridView();
                dgvTwoFromLocation.Visible = dgvTwoFromLocation.Rows.Count > 0;

                // Row 0 is selected after binding because dgvTwoFromLocation_DataBindingComplete
                // clears the selection.
                if (dgvTwoFromLocation.Rows.Count > 0)
                {
                    dgvTwoFromLocation.Rows[0].Selected = true;
                    dgvTwoFromLocation.CurrentCell = dgvTwoFromLocation.Rows[0].Cells[0];
                }
            }
            else
            {
                dgvTwoFromLocation.DataSource = null;
                dgvTwoFromLocation.Visible = false;
            }
        }

        private DataTable PopulateFromLocationDataGridView()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtTWOSOURCE.Text.Trim()))
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con) { CommandType = CommandType.StoredProcedure };
                    da = new SqlDataAdapter(cmd);

                    da.SelectCommand.Parameters.AddWithValue("@Action", "FROMLOCATION");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtTWOSOURCE.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", organization);

                    dt = new DataTable();
                    // con is closed in finally after Fill, on success and on failure alike.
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

        /// <summary>
        /// Leaving the source box does nothing; there is no paired field to clear as there is for
        /// bill-to.
        /// </summary>
        private void txtTWOSOURCE_Leave(object sender, EventArgs e)
        {
        }

        private void dgvTwoFromLocation_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Clears the selection that binding sets by default; txtTWOSOURCE_KeyUp selects row 0
            // afterwards.
            dgvTwoFromLocation.ClearSelection();
        }

        /// <summary>
        /// Up and Down move the highlight, Return accepts the row holding CurrentCell, and Escape
        /// returns to the source box with its text selected.
        /// </summary>
        private void dgvTwoFromLocation_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
                moveFromLocationLedgerUp();

            if (e.KeyCode == Keys.Down)
                moveFromLocationLedgerDown();

            if (e.KeyCode == Keys.Return && dgvTwoFromLocation.Rows.Count > 0)
            {
                // Only cell 0 is used, because the source lookup fills a single box.
                txtTWOSOURCE.Text = dgvTwoFromLocation.Rows[dgvTwoFromLocation.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();

                dgvTwoFromLocation.Visible = false;

                txtTWODESTINATION.Focus();
            }

            if (e.KeyCode == Keys.Escape)
            {
                txtTWOSOURCE.Select(0, txtTWOSOURCE.Text.Trim().Length);
                txtTWOSOURCE.Focus();
            }
        }

        /// <summary>
        /// Moves the source highlight up one row and does not go past row 0; exceptions are
        /// swallowed, so the list keeps its state.
        /// </summary>
        private void moveFromLocationLedgerUp()
        {
            try
            {
                if (dgvTwoFromLocation.RowCount > 0 && dgvTwoFromLocation.SelectedRows.Count > 0)
                {
                    //Get total row
                    int totalrow = dgvTwoFromLocation.Rows.Count;

                    //Get index row
                    int rowindex = dgvTwoFromLocation.SelectedCells[0].OwningRow.Index;

                    if (rowindex == 0)
                        return;

                    dgvTwoFromLocation.ClearSelection();
                    dgvTwoFromLocation.Rows[rowindex - 1].Selected = true;
                }
            }
            catch (Exception fe)
            {
                fe.ToString();
            }
        }

        /// <summary>
        /// Moves the source highlight down one row and does not go past the last row; with 3 rows
        /// and row 2 selected it returns unchanged.
        /// </summary>
        private void moveFromLocationLedgerDown()
        {
            try
            {
                if (dgvTwoFromLocation.RowCount > 0 && dgvTwoFromLocation.SelectedRows.Count > 0)
                {
                    //Get total row
                    int totalrow = dgvTwoFromLocation.Rows.Count;

                    //Get index row
                    int rowindex = dgvTwoFromLocation.SelectedCells[0].OwningRow.Index;

                    if (rowindex == (totalrow - 1))
                        return;

                    dgvTwoFromLocation.ClearSelection();
                    dgvTwoFromLocation.Rows[rowindex + 1].Selected = true;
                }
            }
            catch (Exception fe)
            {
                fe.ToString();
            }
        }

        private void txtTWODESTINATION_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typing in the destination box hides the tooltip attached to it.
            toolTip.Hide(txtTWODESTINATION);
        }

        /// <summary>
        /// Same pattern for dgvTwoToLocation. Return copies cell 0 of the top row into
        /// txtTWODESTINATION and moves focus on to the material box.
        /// </summary>
        private void txtTWODESTINATION_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                ActiveControl = dgvTwoToLocation;

                if (dgvTwoToLocation.RowCount > 0 && dgvTwoToLocation.SelectedRows.Count > 0)
                {
                    int totalrow = dgvTwoToLocation.Rows.Count;

                    int rowindex = dgvTwoToLocation.SelectedCells[0].OwningRow.Index;

                    if (rowindex == (totalrow - 1))
                        return;

                    dgvTwoToLocation.ClearSelection();
                    dgvTwoToLocation.Rows[rowindex + 1].Selected = true;
                    // CurrentCell follows the selection so that Return inside the list accepts
                    // this row.
                    dgvTwoToLocation.CurrentCell = dgvTwoToLocation.Rows[rowindex + 1].Cells[0];
                }
            }
            else if (e.KeyCode == Keys.Return && dgvTwoToLocation.Visible && dgvTwoToLocation.Rows.Count > 0)
            {
                txtTWODESTINATION.Text = dgvTwoToLocation.Rows[0].Cells[0].FormattedValue.ToString();

                dgvTwoToLocation.Focus();
                dgvTwoToLocation.Visible = false;

                txtTWOMATERIAL.Focus();
            }
        }

        private void txtTWODESTINATION_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == (Keys.Shift | Keys.Tab))
            {
                // Hides the destination list when focus moves backwards with Shift+Tab.
                dgvTwoToLocation.Visible = false;
            }
        }

        private void txtTWODESTINATION_KeyUp(object sender, KeyEventArgs e)
        {
            // Requeries on every key release; a blank destination box unbinds and hides the list.
            if (!string.IsNullOrEmpty(txtTWODESTINATION.Text.Trim()))
            {
                dgvTwoToLocation.Visible = true;
                dgvTwoToLocation.DataSource = PopulateToLocationDataGridView();
                dgvTwoToLocation.Visible = dgvTwoToLocation.Rows.Count > 0;

                // Row 0 is selected after binding because dgvTwoToLocation_DataBindingComplete
                // clears the selection.
                if (dgvTwoToLocation.Rows.Count > 0)
                {
                    dgvTwoToLocation.Rows[0].Selected = true;
                    dgvTwoToLocation.CurrentCell = dgvTwoToLocation.Rows[0].Cells[0];
                }
            }
            else
            {
                dgvTwoToLocation.DataSource = null;
                dgvTwoToLocation.Visible = false;
            }
        }

        private DataTable PopulateToLocationDataGridView()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtTWODESTINATION.Text.Trim()))
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con) { CommandType = CommandType.StoredProcedure };
                    da = new SqlDataAdapter(cmd);

                    da.SelectCommand.Parameters.AddWithValue("@Action", "TOLOCATION");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtTWODESTINATION.Text.Trim());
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

        /// <summary>
        /// Leaving the destination box does nothing.
        /// </summary>
        private void txtTWODESTINATION_Leave(object sender, EventArgs e)
        {
        }

        private void dgvTwoToLocation_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Clears the selection that binding sets by default; txtTWODESTINATION_KeyUp selects
            // row 0 afterwards.
            dgvTwoToLocation.ClearSelection();
        }

        /// <summary>
        /// Up and Down move the highlight, Return accepts the row holding CurrentCell, and Escape
        /// returns to the destination box with its text selected.
        /// </summary>
        private void dgvTwoToLocation_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
                moveToLocationLedgerUp();

            if (e.KeyCode == Keys.Down)
                moveToLocationLedgerDown();

            if (e.KeyCode == Keys.Return && dgvTwoToLocation.Rows.Count > 0)
            {
                // Only cell 0 is used; the destination lookup fills a single box.
                txtTWODESTINATION.Text = dgvTwoToLocation.Rows[dgvTwoToLocation.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();

                dgvTwoToLocation.Visible = false;

                txtTWOMATERIAL.Focus();
            }

            if (e.KeyCode == Keys.Escape)
            {
                txtTWODESTINATION.Select(0, txtTWODESTINATION.Text.Trim().Length);
                txtTWODESTINATION.Focus();
            }
        }

        /// <summary>
        /// Moves the destination highlight up one row and does not go past row 0; exceptions are
        /// swallowed.
        /// </summary>
        private void moveToLocationLedgerUp()
        {
            try
            {
                if (dgvTwoToLocation.RowCount > 0 && dgvTwoToLocation.SelectedRows.Count > 0)
                {
                    //Get total row
                    int totalrow = dgvTwoToLocation.Rows.Count;

                    //Get index row
                    int rowindex = dgvTwoToLocation.SelectedCells[0].OwningRow.Index;

                    if (rowindex == 0)
                        return;

                    dgvTwoToLocation.ClearSelection();
                    dgvTwoToLocation.Rows[rowindex - 1].Selected = true;
                }
            }
            catch (Exception fe)
            {
                fe.ToString();
            }
        }

        /// <summary>
        /// Moves the destination highlight down one row and does not go past the last row;
        /// exceptions are swallowed.
        /// </summary>
        private void moveToLocationLedgerDown()
        {
            try
            {
                if (dgvTwoToLocation.RowCount > 0 && dgvTwoToLocation.SelectedRows.Count > 0)
                {
                    //Get total row
                    int totalrow = dgvTwoToLocation.Rows.Count;

                    //Get index row
                    int rowindex = dgvTwoToLocation.SelectedCells[0].OwningRow.Index;

                    if (rowindex == (totalrow - 1))
                        return;

                    dgvTwoToLocation.ClearSelection();
                    dgvTwoToLocation.Rows[rowindex + 1].Selected = true;
                }
            }
            catch (Exception fe)
            {
                fe.ToString();
            }
        }


        private void txtTWOMATERIAL_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typing in the material box hides the tooltip attached to it.
            toolTip.Hide(txtTWOMATERIAL);
        }

        /// <summary>
        /// Same pattern for dgvTwoMaterialList. Return copies cell 0 of the top row into
        /// txtTWOMATERIAL and cell 1 into txtTWOBAGKG, then focuses the bag kg box so the filled
        /// value can be checked or changed.
        /// </summary>
        private void txtTWOMATERIAL_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                ActiveControl = dgvTwoMaterialList;

                if (dgvTwoMaterialList.RowCount > 0 && dgvTwoMaterialList.SelectedRows.Count > 0)
                {
                    int totalrow = dgvTwoMaterialList.Rows.Count;

                    int rowindex = dgvTwoMaterialList.SelectedCells[0].OwningRow.Index;

                    if (rowindex == (totalrow - 1))
                        return;

                    dgvTwoMaterialList.ClearSelection();
                    dgvTwoMaterialList.Rows[rowindex + 1].Selected = true;
                    // CurrentCell follows the selection so that Return inside the list accepts
                    // this row.
                    dgvTwoMaterialList.CurrentCell = dgvTwoMaterialList.Rows[rowindex + 1].Cells[0];
                }
            }
            else if (e.KeyCode == Keys.Return && dgvTwoMaterialList.Visible && dgvTwoMaterialList.Rows.Count > 0)
            {
                txtTWOMATERIAL.Text = dgvTwoMaterialList.Rows[0].Cells[0].FormattedValue.ToString();
                txtTWOBAGKG.Text = dgvTwoMaterialList.Rows[0].Cells[1].FormattedValue.ToString();

                dgvTwoMaterialList.Focus();
                dgvTwoMaterialList.Visible = false;

                txtTWOBAGKG.Focus();
            }
        }

        private void txtTWOMATERIAL_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == (Keys.Shift | Keys.Tab))
            {
                // Hides the material list when focus moves backwards with Shift+Tab.
                dgvTwoMaterialList.Visible = false;
            }
        }

        private void txtTWOMATERIAL_KeyUp(object sender, KeyEventArgs e)
        {
            // Requeries on every key release; a blank material box unbinds and hides the list.
            if (!string.IsNullOrEmpty(txtTWOMATERIAL.Text.Trim()))
            {
                dgvTwoMaterialList.Visible = true;
                dgvTwoMaterialList.DataSource = PopulateMaterialDataGridViewTwo();
                dgvTwoMaterialList.Visible = dgvTwoMaterialList.Rows.Count > 0;

                // Row 0 is selected after binding because dgvTwoMaterialList_DataBindingComplete
                // clears the selection.
                if (dgvTwoMaterialList.Rows.Count > 0)
                {
                    dgvTwoMaterialList.Rows[0].Selected = true;
                    dgvTwoMaterialList.CurrentCell = dgvTwoMaterialList.Rows[0].Cells[0];
                }
            }
            else
            {
                dgvTwoMaterialList.DataSource = null;
                dgvTwoMaterialList.Visible = false;
            }
        }

        private DataTable PopulateMaterialDataGridViewTwo()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtTWOMATERIAL.Text.Trim()))
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con) { CommandType = CommandType.StoredProcedure };
                    da = new SqlDataAdapter(cmd);

                    da.SelectCommand.Parameters.AddWithValue("@Action", "MATERIAL");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtTWOMATERIAL.Text.Trim());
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

        /// <summary>
        /// Leaving the material box does nothing, so a bag kg value filled by an earlier pick
        /// stays.
        /// </summary>
        private void txtTWOMATERIAL_Leave(object sender, EventArgs e)
        {
        }

        private void dgvTwoMaterialList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Clears the selection that binding sets by default; txtTWOMATERIAL_KeyUp selects row
            // 0 afterwards.
            dgvTwoMaterialList.ClearSelection();
        }

        /// <summary>
        /// Up and Down move the highlight, Return accepts the row holding CurrentCell, and Escape
        /// returns to the material box with its text selected.
        /// </summary>
        private void dgvTwoMaterialList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
                moveTwoMaterialLedgerUp();

            if (e.KeyCode == Keys.Down)
                moveTwoMaterialLedgerDown();

            if (e.KeyCode == Keys.Return && dgvTwoMaterialList.Rows.Count > 0)
            {
                // Two cells are read: cell 0 gives the material and cell 1 the bag kg value, the
                // same pair the text box's Return branch takes from row 0.
                txtTWOMATERIAL.Text = dgvTwoMaterialList.Rows[dgvTwoMaterialList.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                txtTWOBAGKG.Text = dgvTwoMaterialList.Rows[dgvTwoMaterialList.CurrentCell.RowIndex].Cells[1].FormattedValue.ToString();

                dgvTwoMaterialList.Visible = false;

                txtTWOBAGKG.Focus();
            }

            if (e.KeyCode == Keys.Escape)
            {
                txtTWOMATERIAL.Select(0, txtTWOMATERIAL.Text.Trim().Length);
                txtTWOMATERIAL.Focus();
            }
        }

        /// <summary>
        /// Moves the material highlight up one row and does not go past row 0; exceptions are
        /// swallowed.
        /// </summary>
        private void moveTwoMaterialLedgerUp()
        {
            try
            {
                if (dgvTwoMaterialList.RowCount > 0 && dgvTwoMaterialList.SelectedRows.Count > 0)
                {
                    //Get total row
                    int totalrow = dgvTwoMaterialList.Rows.Count;

                    //Get index row
                    int rowindex = dgvTwoMaterialList.SelectedCells[0].OwningRow.Index;

                    if (rowindex == 0)
                        return;

                    dgvTwoMaterialList.ClearSelection();
                    dgvTwoMaterialList.Rows[rowindex - 1].Selected = true;
                }
            }
            catch (Exception fe)
            {
                fe.ToString();
            }
        }

        /// <summary>
        /// Moves the material highlight down one row and does not go past the last row; with 4 rows
        /// and row 3 selected it returns unchanged.
        /// </summary>
        private void moveTwoMaterialLedgerDown()
        {
            try
            {
                if (dgvTwoMaterialList.RowCount > 0 && dgvTwoMaterialList.SelectedRows.Count > 0)
                {
                    //Get total row
                    int totalrow = dgvTwoMaterialList.Rows.Count;

                    //Get index row
                    int rowindex = dgvTwoMaterialList.SelectedCells[0].OwningRow.Index;

                    if (rowindex == (totalrow - 1))
                        return;

                    dgvTwoMaterialList.ClearSelection();
                    dgvTwoMaterialList.Rows[rowindex + 1].Selected = true;
                }
            }
            catch (Exception fe)
            {
                fe.ToString();
            }
        }

    }
}
