/*
 * Runs the keyboard, focus and painting behaviour of a filter form whose party, vehicle and
 * from-location boxes each drive a lookup list. Each key release in a box re-runs a search and
 * shows the matches with the first row selected. Down moves focus into the list, Return copies a
 * row back into the box or boxes and moves on to the next field, and an empty result hides the
 * list. While any lookup list is visible, the form-level key handler does nothing, so those keys
 * act only on the box or list. Three data grids share one isGridFocused flag, which their paint
 * handlers read to draw the current cell yellow.
 */
using ExcelDataReader;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class SHOWPCFIFFCOFCIDATA : Form
    {
        /// <summary>
        /// Form-wide keys: Return advances focus, Escape asks to close, F1–F4 jump to the filter
        /// boxes, and Alt or Ctrl combinations are handed to the owning LOGIN form.
        /// </summary>
        private void SHOWPCFIFFCOFCIDATA_KeyDown(object sender, KeyEventArgs e)
        {
            // Form shortcuts apply only while no lookup list is open. With a list showing, Return,
            // Escape and the arrows belong to the box and list handlers; for example, Return in
            // the party box then picks row 0 instead of moving to the next control.
            if (!dgvBillToList.Visible && !dgvVehOwnerList.Visible && !dgvFromLocation.Visible && !dgvToLocation.Visible && !dgvCenter.Visible)
            {
                if (e.KeyCode == Keys.Return)
                {
                    // SuppressKeyPress stops the Return from reaching the focused control, so a
                    // text box never receives it as typed input.
                    e.SuppressKeyPress = true;
                    // The arguments mean: move forward, stop only at tab stops, include nested
                    // controls, and wrap from the last control back to the first.
                    SelectNextControl(ActiveControl, true, true, true, true);
                }

                if (e.KeyCode == Keys.Escape)
                {
                    // Asks before closing. Cancel leaves the form open, and OK closes it.
                    DialogResult res = MessageBox.Show("DO YOU WANT TO CLOSE ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                    if (res == DialogResult.OK)
                    {
                        this.Close();
                    }
                    if (res == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                // KeyCode carries no modifier bits, so each of these plain F1–F4 tests also
                // matches Alt+ and Ctrl+ with the same key.
                if (e.KeyCode == Keys.F1)
                {
                    maskedTBFromDate.Focus();
                }
                if (e.KeyCode == Keys.F2)
                {
                    txtPARTYNAME.Focus();
                }
                if (e.KeyCode == Keys.F3)
                {
                    txtVEHICLENO.Focus();
                }
                if (e.KeyCode == Keys.F4)
                {
                    txtCHALLANNO.Focus();
                }
                // Each Alt or Ctrl combination below follows the same pattern. If the form was
                // shown with a LOGIN form as its Owner, the full KeyData, modifiers included, goes
                // to that form's ExecuteMainShortcut. With no owner, or an owner of another type,
                // the combination does nothing here.
                if (e.Alt && e.KeyCode == Keys.M)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.F)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.U)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.N)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.P)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.B)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.D)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.R)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                // Alt+F1 also passed the plain F1 test above, so it both focuses the from-date box
                // and is forwarded. The same holds for Alt+F2 to F4 and for Ctrl+F1 to F4.
                if (e.Alt && e.KeyCode == Keys.F1)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.F2)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.F3)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData); ;
                    }
                }
                if (e.Alt && e.KeyCode == Keys.F4)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.F5)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.F6)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.F7)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.F8)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.F9)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.F1)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.F2)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.F3)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.F4)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.F5)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.F6)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.F7)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.F8)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }

                }
                if (e.Control && e.KeyCode == Keys.F9)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                // D1–D9 are the digit keys on the top row; the numeric keypad sends other key
                // codes and is not matched here.
                if (e.Control && e.KeyCode == Keys.D1)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.D2)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.D3)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.D4)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.D5)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.D6)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.D7)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.D8)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.D9)
                {
                    if (this.Owner is LOGIN parentForm)
                    {
                        parentForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
            }
        }

        /// <summary>
        /// Toolbar close asks the same question as Escape. Unlike Escape, it also works while a
        /// lookup list is open, because it does not go through the key handler's guard.
        /// </summary>
        private void toolStripClose_Click(object sender, EventArgs e)
        {
            DialogResult res = MessageBox.Show("DO YOU WANT TO CLOSE ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
            if (res == DialogResult.OK)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Marks the row of the entered cell as selected, so moving by keyboard keeps a whole row
        /// highlighted. Unlike the mouse handler below, this does not clear other selections first.
        /// </summary>
        private void dgvPCFIFFCOENTRY_CellEnter(object sender, DataGridViewCellEventArgs e)
        {

            if (e.RowIndex >= 0)
            {
                dgvPCFIFFCOENTRY.Rows[e.RowIndex].Selected = true;
            }
        }
        /// <summary>
        /// A click on a data cell leaves exactly one row selected: the selection is cleared before
        /// that row is marked. Header clicks arrive with RowIndex -1 and are ignored.
        /// </summary>
        private void dgvPCFIFFCOENTRY_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                dgvPCFIFFCOENTRY.ClearSelection();
                dgvPCFIFFCOENTRY.Rows[e.RowIndex].Selected = true;
            }
        }
        /// <summary>
        /// Draws the current cell yellow with black text while a grid has focus. Every other cell
        /// keeps the grid's default painting.
        /// </summary>
        private void dgvPCFIFFCOENTRY_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Header cells have a row or column index of -1 and are left to default painting.
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;

            DataGridViewCell currentCell = this.dgvPCFIFFCOENTRY.CurrentCell;
            // isGridFocused is shared by the three grids' handlers. The highlight shows only
            // between a grid's Enter and Leave.
            if (isGridFocused && currentCell != null && e.RowIndex == currentCell.RowIndex && e.ColumnIndex == currentCell.ColumnIndex)
            {
                // Handled tells the grid to skip its own drawing of this cell. The fill, border
                // and text below must then make up the whole cell, and the yellow covers any
                // selection colour.
                e.Handled = true;

                using (SolidBrush brush = new SolidBrush(Color.Yellow))
                {
                    e.Graphics.FillRectangle(brush, e.CellBounds);
                }

                using (Pen pen = new Pen(this.dgvPCFIFFCOENTRY.GridColor))
                {
                    // Width and height are reduced by one because DrawRectangle spans one pixel
                    // more than its size. For a 100×22 cell, the border then runs from X to X+99,
                    // staying inside the cell.
                    e.Graphics.DrawRectangle(pen, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width - 1, e.CellBounds.Height - 1);
                }
                // A null formatted value draws as empty text. With only VerticalCenter set, the
                // text is left-aligned and vertically centred in the cell bounds.
                TextRenderer.DrawText(e.Graphics,
                               e.FormattedValue?.ToString() ?? "",
                               e.CellStyle.Font,
                               e.CellBounds,
                               Color.Black,
                               TextFormatFlags.VerticalCenter);
            }
        }

        private void dgvPCFIFFCOENTRY_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
        }

        /// <summary>
        /// Turns on the shared highlight flag, and Invalidate repaints at once so the yellow cell
        /// appears without waiting for another paint.
        /// </summary>
        private void dgvPCFIFFCOENTRY_Enter(object sender, EventArgs e)
        {
            isGridFocused = true;
            dgvPCFIFFCOENTRY.Invalidate();
        }

        /// <summary>
        /// Clearing the flag and repainting removes the yellow cell when focus leaves. Leave of one
        /// grid runs before Enter of the next, so the flag ends up true for the grid just entered.
        /// </summary>
        private void dgvPCFIFFCOENTRY_Leave(object sender, EventArgs e)
        {
            isGridFocused = false;
            dgvPCFIFFCOENTRY.Invalidate();
        }


        /// <summary>
        /// Handlers named dgvFCIENTRY_ read and change dgvFCIENTRYONE. Their row-selection rules
        /// match the first grid's.
        /// </summary>
        private void dgvFCIENTRY_CellEnter(object sender, DataGridViewCellEventArgs e)
        {

            if (e.RowIndex >= 0)
            {
                dgvFCIENTRYONE.Rows[e.RowIndex].Selected = true;
            }
        }
        private void dgvFCIENTRY_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                dgvFCIENTRYONE.ClearSelection();
                dgvFCIENTRYONE.Rows[e.RowIndex].Selected = true;
            }
        }
        /// <summary>
        /// Same current-cell painting as the first grid, applied to dgvFCIENTRYONE and driven by
        /// the same shared flag.
        /// </summary>
        private void dgvFCIENTRY_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;

            DataGridViewCell currentCell = this.dgvFCIENTRYONE.CurrentCell;
            if (isGridFocused && currentCell != null && e.RowIndex == currentCell.RowIndex && e.ColumnIndex == currentCell.ColumnIndex)
            {
                e.Handled = true;

                using (SolidBrush brush = new SolidBrush(Color.Yellow))
                {
                    e.Graphics.FillRectangle(brush, e.CellBounds);
                }

                using (Pen pen = new Pen(this.dgvFCIENTRYONE.GridColor))
                {
                    e.Graphics.DrawRectangle(pen, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width - 1, e.CellBounds.Height - 1);
                }
                TextRenderer.DrawText(e.Graphics,
                               e.FormattedValue?.ToString() ?? "",
                               e.CellStyle.Font,
                               e.CellBounds,
                               Color.Black,
                               TextFormatFlags.VerticalCenter);
            }
        }

        private void dgvFCIENTRY_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
        }

        /// <summary>
        /// Sets the shared flag and repaints dgvFCIENTRYONE so its current cell turns yellow.
        /// </summary>
        private void dgvFCIENTRY_Enter(object sender, EventArgs e)
        {
            isGridFocused = true;
            dgvFCIENTRYONE.Invalidate();
        }

        /// <summary>
        /// Clears the shared flag and repaints dgvFCIENTRYONE, removing its yellow cell.
        /// </summary>
        private void dgvFCIENTRY_Leave(object sender, EventArgs e)
        {
            isGridFocused = false;
            dgvFCIENTRYONE.Invalidate();
        }


        /// <summary>
        /// Same row selection on cell entry as the other grids, applied to dgvFCIENTRYTWO.
        /// </summary>
        private void dgvFCIENTRYTWO_CellEnter(object sender, DataGridViewCellEventArgs e)
        {

            if (e.RowIndex >= 0)
            {
                dgvFCIENTRYTWO.Rows[e.RowIndex].Selected = true;
            }
        }
        /// <summary>
        /// A click on a data cell leaves exactly one row of dgvFCIENTRYTWO selected.
        /// </summary>
        private void dgvFCIENTRYTWO_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                dgvFCIENTRYTWO.ClearSelection();
                dgvFCIENTRYTWO.Rows[e.RowIndex].Selected = true;
            }
        }
        /// <summary>
        /// Same current-cell painting for dgvFCIENTRYTWO, also reading the shared isGridFocused
        /// flag.
        /// </summary>
        private void dgvFCIENTRYTWO_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;

            DataGridViewCell currentCell = this.dgvFCIENTRYTWO.CurrentCell;
            if (isGridFocused && currentCell != null && e.RowIndex == currentCell.RowIndex && e.ColumnIndex == currentCell.ColumnIndex)
            {
                e.Handled = true;

                using (SolidBrush brush = new SolidBrush(Color.Yellow))
                {
                    e.Graphics.FillRectangle(brush, e.CellBounds);
                }

                using (Pen pen = new Pen(this.dgvFCIENTRYTWO.GridColor))
                {
                    e.Graphics.DrawRectangle(pen, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width - 1, e.CellBounds.Height - 1);
                }
                TextRenderer.DrawText(e.Graphics,
                               e.FormattedValue?.ToString() ?? "",
                               e.CellStyle.Font,
                               e.CellBounds,
                               Color.Black,
                               TextFormatFlags.VerticalCenter);
            }
        }

        private void dgvFCIENTRYTWO_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
        }

        /// <summary>
        /// Sets the shared flag and repaints dgvFCIENTRYTWO.
        /// </summary>
        private void dgvFCIENTRYTWO_Enter(object sender, EventArgs e)
        {
            isGridFocused = true;
            dgvFCIENTRYTWO.Invalidate();
        }

        /// <summary>
        /// Clears the shared flag and repaints dgvFCIENTRYTWO.
        /// </summary>
        private void dgvFCIENTRYTWO_Leave(object sender, EventArgs e)
        {
            isGridFocused = false;
            dgvFCIENTRYTWO.Invalidate();
        }


        /// <summary>
        /// Any typed character hides the tooltip shown on the party box.
        /// </summary>
        private void txtPARTYNAME_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTipTitle.Hide(txtPARTYNAME);
        }
        private void txtPARTYNAME_KeyDown(object sender, KeyEventArgs e)
        {
            // Down moves focus into the party list even when the list is hidden or empty. Because
            // the list is still visible when focus leaves the box, the box's Leave clears the
            // party id; picking a row in the list sets it again.
            if (e.KeyCode == Keys.Down)
            {
                this.ActiveControl = dgvBillToList;
                // KeyUp has already selected row 0, so the first Down moves to row 1. On a one-row
                // list the selection stays on row 0.
                if (dgvBillToList.RowCount > 0 && dgvBillToList.SelectedRows.Count > 0)
                {
                    int rowCount = dgvBillToList.Rows.Count;
                    int currentRow = dgvBillToList.SelectedCells[0].OwningRow.Index;

                    if (currentRow == rowCount - 1)
                        return;

                    dgvBillToList.ClearSelection();
                    dgvBillToList.Rows[currentRow + 1].Selected = true;
                    // CurrentCell moves as well as the selection, because Return in the list reads
                    // the row from CurrentCell.
                    dgvBillToList.CurrentCell = dgvBillToList.Rows[currentRow + 1].Cells[0];
                }
            }
            if (e.KeyCode == Keys.Return)
            {
                // Return while the list is open takes row 0, whichever row is selected: column 0
                // goes to the id and column 1 to the name.
                if (dgvBillToList.Visible == true)
                {
                    if (dgvBillToList.Rows.Count > 0)
                    {
                        txtPARTYID.Text = dgvBillToList.Rows[0].Cells[0].FormattedValue.ToString();
                        txtPARTYNAME.Text = dgvBillToList.Rows[0].Cells[1].FormattedValue.ToString();
                        // The list is hidden before focus moves, so the box's Leave keeps the id
                        // picked here; focus ends on the from-location box.
                        dgvBillToList.Visible = false;
                        dgvBillToList.Focus();
                        txtFROMLOCATION.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Shift+Tab hides the list before focus leaves. The box's Leave then sees no open list and
        /// keeps the current id, unless the name is blank.
        /// </summary>
        private void txtPARTYNAME_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == (Keys.Shift | Keys.Tab))
            {
                dgvBillToList.Visible = false;
            }
        }
        /// <summary>
        /// Runs the lookup on every key release in the box, not only on keys that change the text.
        /// </summary>
        private void txtPARTYNAME_KeyUp(object sender, KeyEventArgs e)
        {
            // Text made only of spaces counts as empty.
            if (!string.IsNullOrEmpty(txtPARTYNAME.Text.Trim()))
            {
                // The list is shown before it is bound. The code below hides it again if the
                // result has no rows.
                dgvBillToList.Visible = true;
                // A null result, from blank text or a SqlException, binds nothing. A list with no
                // rows is then hidden, and the id is cleared as Leave clears it for a name not picked.
                dgvBillToList.DataSource = PopulateBILLTODataGridView();
                if (dgvBillToList.Rows.Count > 0)
                {
                    // Row 0 is both selected and made current, so Down from the box and Return in
                    // the list both start from it.
                    dgvBillToList.Rows[0].Selected = true;
                    dgvBillToList.CurrentCell = dgvBillToList.Rows[0].Cells[0];
                    return;
                }
                txtPARTYID.Text = "";
                dgvBillToList.Visible = false;
            }
            else
            {
                dgvBillToList.DataSource = null; // Clears the DataGridView
                dgvBillToList.Visible = false;  // Hides the DataGridView
            }
        }
        /// <summary>
        /// Returns a new table of ledger rows matching the trimmed party text. It returns null when
        /// that text is blank or SQL Server raises an error; other exception types pass on to the
        /// caller. It reuses the form's cmd, da and dt fields, replacing them on each call.
        /// </summary>
        private DataTable PopulateBILLTODataGridView()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtPARTYNAME.Text.Trim()))
                {
                    // The same stored procedure serves the vehicle lookup. The @Action value
                    // selects which search it runs.
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;

                    da = new SqlDataAdapter(cmd);
                    da.SelectCommand.Parameters.AddWithValue("@Action", "LEDGER");
                    // The search term is trimmed, the same text KeyUp tested for emptiness.
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtPARTYNAME.Text.Trim());

                    // Fill DataTable
                    dt = new DataTable();
                    // Fill opens con itself when it is closed.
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
                // finally closes con on every path, including the blank-text return and the
                // SqlException catch.
                con.Close();
            }
        }
        private void txtPARTYNAME_Leave(object sender, EventArgs e)
        {
            // A cleared name also clears the id, and so does a name typed but not picked: its
            // list is still open, and the party picked before must not stay in the filter.
            if (string.IsNullOrEmpty(txtPARTYNAME.Text.Trim()) || dgvBillToList.Visible)
            {
                txtPARTYID.Text = "";
            }
        }
        /// <summary>
        /// Clears any selection left from binding. The row 0 selection comes from KeyUp, which sets
        /// it after assigning the DataSource.
        /// </summary>
        private void dgvBillToList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvBillToList.ClearSelection();
        }
        /// <summary>
        /// Keys inside the party list: Up and Down step the selection, Return picks a row, and
        /// Escape returns to the box.
        /// </summary>
        private void dgvBillToList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                moveBillToLedgerUp();
            }

            if (e.KeyCode == Keys.Down)
            {
                moveBillToLedgerDown();
            }
            if (e.KeyCode == Keys.Return)
            {
                // Return reads the row from CurrentCell, not from the selected row. Down in the
                // party box and KeyUp keep the two together; the Up and Down helpers below change
                // only Selected.
                if (dgvBillToList.Rows.Count > 0)
                {
                    txtPARTYID.Text = dgvBillToList.Rows[dgvBillToList.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                    txtPARTYNAME.Text = dgvBillToList.Rows[dgvBillToList.CurrentCell.RowIndex].Cells[1].FormattedValue.ToString();
                    // Hides the list and moves on to the from-location box. The id set here is
                    // kept, because the party box's Leave already ran when focus entered the list.
                    dgvBillToList.Visible = false;
                    txtFROMLOCATION.Focus();
                }
            }
            // Escape selects the box's text from the start, so the next character typed replaces
            // it. The list stays visible.
            if (e.KeyCode == Keys.Escape)
            {
                txtPARTYNAME.Select(0, txtPARTYNAME.Text.Trim().Length);
                txtPARTYNAME.Focus();
            }
        }
        /// <summary>
        /// Moves the party list selection up one row; at row 0 it stays where it is. It changes
        /// Selected only, not CurrentCell.
        /// </summary>
        private void moveBillToLedgerUp()
        {
            try
            {
                if (dgvBillToList.RowCount > 0 && dgvBillToList.SelectedRows.Count > 0)
                {
                    int rowCount = dgvBillToList.Rows.Count;
                    // The current row is taken from the first selected cell. For example, selected
                    // row 3 becomes row 2.
                    int currentRow = dgvBillToList.SelectedCells[0].OwningRow.Index;

                    // Move up
                    if (currentRow == 0)
                        return;

                    dgvBillToList.ClearSelection();
                    dgvBillToList.Rows[currentRow - 1].Selected = true;

                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        /// <summary>
        /// Moves the selection down one row, stopping at the last row. On a 5-row list, row 4 stays
        /// put and row 2 becomes row 3. It changes Selected only.
        /// </summary>
        private void moveBillToLedgerDown()
        {
            try
            {
                if (dgvBillToList.RowCount > 0 && dgvBillToList.SelectedRows.Count > 0)
                {
                    int rowCount = dgvBillToList.Rows.Count;
                    int currentRow = dgvBillToList.SelectedCells[0].OwningRow.Index;

                    if (currentRow == rowCount - 1)
                        return;

                    dgvBillToList.ClearSelection();
                    dgvBillToList.Rows[currentRow + 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }


        //GET VEHICLE NUMBER FROM SERVER
        private void txtVEHICLENO_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any typed character hides the tooltip on the vehicle box.
            toolTipTitle.Hide(txtVEHICLENO);
        }
        /// <summary>
        /// Works like the party box, except that only one value, column 0, goes back into the
        /// vehicle box. There is no separate id to keep.
        /// </summary>
        private void txtVEHICLENO_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                // Down moves focus into the vehicle list and steps one row below the row KeyUp
                // selected, unless that row is the last.
                this.ActiveControl = dgvVehOwnerList;
                if (dgvVehOwnerList.RowCount > 0 && dgvVehOwnerList.SelectedRows.Count > 0)
                {
                    int rowCount = dgvVehOwnerList.Rows.Count;
                    int currentRow = dgvVehOwnerList.SelectedCells[0].OwningRow.Index;

                    if (currentRow == rowCount - 1)
                        return;

                    dgvVehOwnerList.ClearSelection();
                    dgvVehOwnerList.Rows[currentRow + 1].Selected = true;
                    dgvVehOwnerList.CurrentCell = dgvVehOwnerList.Rows[currentRow + 1].Cells[0];
                }
            }
            if (e.KeyCode == Keys.Return)
            {
                if (dgvVehOwnerList.Visible == true)
                {
                    // Return with the list open copies row 0, whichever row is selected. Focus
                    // passes through the list before the list is hidden and then lands on the
                    // challan box.
                    if (dgvVehOwnerList.Rows.Count > 0)
                    {
                        txtVEHICLENO.Text = dgvVehOwnerList.Rows[0].Cells[0].FormattedValue.ToString();
                        dgvVehOwnerList.Focus();
                        dgvVehOwnerList.Visible = false;
                        txtCHALLANNO.Focus();
                    }
                }
            }
        }
        private void txtVEHICLENO_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == (Keys.Shift | Keys.Tab))
            {
                dgvVehOwnerList.Visible = false;
            }
        }
        /// <summary>
        /// Re-runs the vehicle search on each key release. Blank text unbinds and hides the list,
        /// and no result rows also hides it.
        /// </summary>
        private void txtVEHICLENO_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtVEHICLENO.Text.Trim()))
            {
                dgvVehOwnerList.Visible = true;
                dgvVehOwnerList.DataSource = PopulateVehicleNoDataGridView();
                if (dgvVehOwnerList.Rows.Count > 0)
                {
                    dgvVehOwnerList.Rows[0].Selected = true;
                    dgvVehOwnerList.CurrentCell = dgvVehOwnerList.Rows[0].Cells[0];
                    return;
                }
                dgvVehOwnerList.Visible = false;
            }
            else
            {
                dgvVehOwnerList.DataSource = null; // Clears the DataGridView
                dgvVehOwnerList.Visible = false;  // Hides the DataGridView
            }
        }
        private DataTable PopulateVehicleNoDataGridView()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtVEHICLENO.Text.Trim()))
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;

                    da = new SqlDataAdapter(cmd);
                    da.SelectCommand.Parameters.AddWithValue("@Action", "VEHICLE");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtVEHICLENO.Text.Trim());

                    // Fill DataTable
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
        /// Leaving the vehicle box changes nothing. Text typed but not picked from the list stays
        /// as typed.
        /// </summary>
        private void txtVEHICLENO_Leave(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Clears the selection left by binding; KeyUp then selects row 0.
        /// </summary>
        private void dgvVehOwnerList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvVehOwnerList.ClearSelection();
        }

        /// <summary>
        /// Keys inside the vehicle list follow the party list: Up and Down step the selection,
        /// Return copies the CurrentCell row's column 0 and moves to the challan box, and Escape
        /// returns to the box with its text selected.
        /// </summary>
        private void dgvVehOwnerList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                moveVNumberLedgerUp();
            }

            if (e.KeyCode == Keys.Down)
            {
                moveVNumberLedgerDown();
            }
            if (e.KeyCode == Keys.Return)
            {
                if (dgvVehOwnerList.Rows.Count > 0)
                {
                    txtVEHICLENO.Text = dgvVehOwnerList.Rows[dgvVehOwnerList.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                    dgvVehOwnerList.Visible = false;
                    txtCHALLANNO.Focus();
                }
            }
            if (e.KeyCode == Keys.Escape)
            {
                txtVEHICLENO.Select(0, txtVEHICLENO.Text.Trim().Length);
                txtVEHICLENO.Focus();
            }
        }
        /// <summary>
        /// Moves the vehicle selection up one row and stops at row 0. Exceptions are caught with no
        /// message shown.
        /// </summary>
        private void moveVNumberLedgerUp()
        {
            try
            {
                if (dgvVehOwnerList.RowCount > 0 && dgvVehOwnerList.SelectedRows.Count > 0)
                {
                    int rowCount = dgvVehOwnerList.Rows.Count;
                    int currentRow = dgvVehOwnerList.SelectedCells[0].OwningRow.Index;

                    // Move up
                    if (currentRow == 0)
                        return;

                    dgvVehOwnerList.ClearSelection();
                    dgvVehOwnerList.Rows[currentRow - 1].Selected = true;

                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        /// <summary>
        /// Moves the vehicle selection down one row and stops at the last row. Only Selected
        /// changes, so Return still reads CurrentCell.
        /// </summary>
        private void moveVNumberLedgerDown()
        {
            try
            {
                if (dgvVehOwnerList.RowCount > 0 && dgvVehOwnerList.SelectedRows.Count > 0)
                {
                    int rowCount = dgvVehOwnerList.Rows.Count;
                    int currentRow = dgvVehOwnerList.SelectedCells[0].OwningRow.Index;

                    if (currentRow == rowCount - 1)
                        return;

                    dgvVehOwnerList.ClearSelection();
                    dgvVehOwnerList.Rows[currentRow + 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }


        /// <summary>
        /// Any typed character hides the tooltip on the from-location box.
        /// </summary>
        private void txtFROMLOCATION_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTipTitle.Hide(txtFROMLOCATION);
        }
        /// <summary>
        /// Same pattern as the vehicle box. Down enters the from-location list and steps one row
        /// below the current selection unless it is on the last row.
        /// </summary>
        private void txtFROMLOCATION_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                this.ActiveControl = dgvFromLocation;
                if (dgvFromLocation.RowCount > 0 && dgvFromLocation.SelectedRows.Count > 0)
                {
                    int rowCount = dgvFromLocation.Rows.Count;
                    int currentRow = dgvFromLocation.SelectedCells[0].OwningRow.Index;

                    if (currentRow == rowCount - 1)
                        return;

                    dgvFromLocation.ClearSelection();
                    dgvFromLocation.Rows[currentRow + 1].Selected = true;
                    dgvFromLocation.CurrentCell = dgvFromLocation.Rows[currentRow + 1].Cells[0];
                }
            }
            if (e.KeyCode == Keys.Return)
            {
                // Return with the list open copies row 0's column 0 into the box. Focus passes
                // through the list, the list is hidden, and focus lands on the to-location box.
                if (dgvFromLocation.Visible == true)
                {
                    if (dgvFromLocation.Rows.Count > 0)
                    {
                        txtFROMLOCATION.Text = dgvFromLocation.Rows[0].Cells[0].FormattedValue.ToString();
                        dgvFromLocation.Focus();
                        dgvFromLocation.Visible = false;
                        txtTOLOCATION.Focus();
                    }
                }
            }
        }
        private void txtFROMLOCATION_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == (Keys.Shift | Keys.Tab))
            {
                dgvFromLocation.Visible = false;
            }
        }
        /// <summary>
        /// Re-runs the from-location search on each key release. Whatever the search returns is
        /// bound, and a result with no rows hides the list again.
        /// </summary>
        private void txtFROMLOCATION_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtFROMLOCATION.Text.Trim()))
            {
                dgvFromLocation.Visible = true;
                dgvFromLocation.DataSource = PopulateFromLocationDataGridView();
                // Row 0 is selected and made current so Down and Return start from the first
                // match.
                if (dgvFromLocation.Rows.Count > 0)
                {
                    dgvFromLocation.Rows[0].Selected = true;
                    dgvFromLocation.CurrentCell = dgvFromLocation.Rows[0].Cells[0];
                    return;
                }
                dgvFromLocation.Visible = false;
            }
            else
            {
                dgvFromLocation.DataSource = null; // Clears the DataGridView
                dgvFromLocation.Visible = false;  // Hides the DataGridView
            }
        }
    }
}
