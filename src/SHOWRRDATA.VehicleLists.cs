/*
 * Keyboard-driven pick lists for the destination and vehicle-number boxes. Typing in the vehicle
 * box runs a stored-procedure search and binds the matches to a grid. Arrow keys move the grid's
 * selected row. Enter copies a row's first cell into the text box and moves focus to the next
 * input. Escape sends focus back to the text box with its text selected. The search reuses the
 * form-level cmd, da, dt and con fields.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using System.Data;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class SHOWRRDATA : Form

    {

        /// <summary>
        /// Enter copies the row of the grid's current cell, which can differ from the row the
        /// Up/Down helpers mark as selected. Focus then moves to the vehicle box.
        /// </summary>
        private void dgvToLocation_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                moveToLocationLedgerUp();
            }
            if (e.KeyCode == Keys.Down)
            {
                moveToLocationLedgerDown();
            }
            if (e.KeyCode == Keys.Enter)
            {
                if (dgvToLocation.Rows.Count > 0)
                {
                    txtTOLOCATION.Text = dgvToLocation.Rows[dgvToLocation.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                    dgvToLocation.Visible = false;
                    txtVEHICLENO.Focus();
                }
            }
            if (e.KeyCode == Keys.Escape)
            {
                // Escape leaves the grid shown and selects the trimmed length of the text, so
                // trailing spaces stay unselected.
                txtTOLOCATION.Select(0, txtTOLOCATION.Text.Trim().Length);
                txtTOLOCATION.Focus();
            }
        }

        /// <summary>
        /// Needs at least one selected row, and reads its index from the first selected cell. For
        /// example, selected row 3 becomes row 2. At row 0 nothing changes. Only Selected moves;
        /// CurrentCell stays where it was.
        /// </summary>
        private void moveToLocationLedgerUp()
        {
            try
            {
                if (dgvToLocation.RowCount > 0 && dgvToLocation.SelectedRows.Count > 0)
                {
                    int total = dgvToLocation.Rows.Count;
                    int current = dgvToLocation.SelectedCells[0].OwningRow.Index;

                    if (current == 0)
                    {
                        return;
                    }

                    dgvToLocation.ClearSelection();
                    dgvToLocation.Rows[current - 1].Selected = true;

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Here total is the last index: with 5 rows it is 4, so a selection on row 4 stays put and
        /// row 2 moves to row 3.
        /// </summary>
        private void moveToLocationLedgerDown()
        {
            try
            {
                if (dgvToLocation.RowCount > 0 && dgvToLocation.SelectedRows.Count > 0)
                {
                    int total = dgvToLocation.Rows.Count - 1;
                    int current = dgvToLocation.SelectedCells[0].OwningRow.Index;

                    if (current == total)
                    {
                        return;
                    }

                    dgvToLocation.ClearSelection();
                    dgvToLocation.Rows[current + 1].Selected = true;

                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        private void txtVEHICLENO_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any typed character dismisses the vehicle-number tooltip.
            toolTipTitle.Hide(txtVEHICLENO);
        }

        /// <summary>
        /// Down moves focus into the list and advances both selection and current cell by one.
        /// Because KeyUp reselects row 0 after each key, the first Down lands on row 1.
        /// </summary>
        private void txtVEHICLENO_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                this.ActiveControl = dgvVehOwnerList;
                if (dgvVehOwnerList.RowCount > 0 && dgvVehOwnerList.SelectedRows.Count > 0)
                {
                    int total = dgvVehOwnerList.Rows.Count - 1;
                    int current = dgvVehOwnerList.SelectedCells[0].OwningRow.Index;

                    if (current == total)
                    {
                        return;
                    }

                    dgvVehOwnerList.ClearSelection();
                    dgvVehOwnerList.Rows[current + 1].Selected = true;
                    dgvVehOwnerList.CurrentCell = dgvVehOwnerList.Rows[current + 1].Cells[0];
                }
            }

            if (e.KeyCode == Keys.Enter && dgvVehOwnerList.Visible == true && dgvVehOwnerList.Rows.Count > 0)
            {
                // Enter from the text box always takes row 0, not the highlighted row, then hides
                // the list and moves on to cmbTYPE.
                txtVEHICLENO.Text = dgvVehOwnerList.Rows[0].Cells[0].FormattedValue.ToString();
                dgvVehOwnerList.Focus();
                dgvVehOwnerList.Visible = false;
                cmbTYPE.Focus();
            }
        }

        private void txtVEHICLENO_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // The list is hidden only when KeyData equals exactly this combined value.
            if (e.KeyData == (Keys.Shift | Keys.Back | Keys.LButton))
            {
                dgvVehOwnerList.Visible = false;
                
            }
        }

        /// <summary>
        /// Runs after every key release, so each keystroke triggers a new database search while the
        /// text is not blank.
        /// </summary>
        private void txtVEHICLENO_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtVEHICLENO.Text.Trim()))
            {
                // The grid is made visible before binding and then kept visible only if rows came
                // back. A null result binds no rows, which hides the list.
                dgvVehOwnerList.Visible = true;
                dgvVehOwnerList.DataSource = PopulateVehicleNoDataGridView();
                dgvVehOwnerList.Visible = dgvVehOwnerList.Rows.Count > 0;
                if (dgvVehOwnerList.Rows.Count > 0)
                {
                    // DataBindingComplete clears any selection, so row 0 is selected and made
                    // current here after binding, giving Down and Enter a starting row.
                    dgvVehOwnerList.Rows[0].Selected = true;
                    dgvVehOwnerList.CurrentCell = dgvVehOwnerList.Rows[0].Cells[0];
                }
            }
            else
            {
                dgvVehOwnerList.DataSource = null;
                dgvVehOwnerList.Visible = false;
            }
        }

        /// <summary>
        /// Calls SP_LEDGERKEYUP with Action VEHICLE and the trimmed text as SearchTerm, and returns
        /// a new table that replaces the shared dt. It returns null for blank text or on a
        /// SqlException; other exceptions propagate. Fill opens the connection if it is closed, and
        /// finally closes it whether or not the query worked.
        /// </summary>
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

        private void txtVEHICLENO_Leave(object sender, EventArgs e)
        {
        }

        private void dgvVehOwnerList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Clears the automatic selection that follows each rebind; KeyUp then selects row 0
            // explicitly.
            dgvVehOwnerList.ClearSelection();
        }

        /// <summary>
        /// Mirrors the destination list's handling. Here Enter takes the current cell's row and
        /// sends focus to the challan number box.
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
            if (e.KeyCode == Keys.Enter)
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
        /// Same step-up rule as the destination list: stops at row 0 and changes only Selected, not
        /// CurrentCell.
        /// </summary>
        private void moveVNumberLedgerUp()
        {
            try
            {
                if (dgvVehOwnerList.RowCount > 0 && dgvVehOwnerList.SelectedRows.Count > 0)
                {
                    int total = dgvVehOwnerList.Rows.Count;
                    int current = dgvVehOwnerList.SelectedCells[0].OwningRow.Index;

                    if (current == 0)
                    {
                        return;
                    }

                    dgvVehOwnerList.ClearSelection();
                    dgvVehOwnerList.Rows[current - 1].Selected = true;

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Same step-down rule: total is the last row index, so the last row stays selected.
        /// </summary>
        private void moveVNumberLedgerDown()
        {
            try
            {
                if (dgvVehOwnerList.RowCount > 0 && dgvVehOwnerList.SelectedRows.Count > 0)
                {
                    int total = dgvVehOwnerList.Rows.Count - 1;
                    int current = dgvVehOwnerList.SelectedCells[0].OwningRow.Index;

                    if (current == total)
                    {
                        return;
                    }

                    dgvVehOwnerList.ClearSelection();
                    dgvVehOwnerList.Rows[current + 1].Selected = true;

                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        

        /// <summary>
        /// Passed as the first value to the find window; nothing in this file assigns it.
        /// </summary>
        string helptext;

        /// <summary>
        /// Builds the find window with this form, then hands it the help text and session values
        /// through its DATA method before showing it. The organization value fills two argument
        /// slots. Setting Owner keeps the window above this form and closes it along with this
        /// form.
        /// </summary>
        private void pbFINDENTRY_Click(object sender, EventArgs e)
        {
            FINDRRENTRY openchild = new FINDRRENTRY(this);
            delPASSIEDATA method = openchild.DATA;
            method(helptext, userlevel, buid, date, session, organization, organization);
            openchild.Owner = this;
            openchild.Show();
        }

        /// <summary>
        /// Releases the components container when disposing managed resources, then lets the base
        /// Form finish disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
