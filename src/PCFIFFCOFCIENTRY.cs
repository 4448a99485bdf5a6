/*
 * Keyboard-driven lookups for a driver and a pump/ledger, each built from a textbox and a
 * suggestion grid, plus a button that opens a search form. Releasing a key in a textbox runs
 * SP_LEDGERKEYUP with the trimmed text and binds the result to its grid. Down moves into the grid,
 * Return copies a row's ID and name into the form and jumps to the next entry field, and Escape
 * returns to the textbox. Both lookups reuse the form's shared cmd, da, dt and con fields, and
 * each query closes con when it finishes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Windows.Forms;
using Guna.UI2.WinForms;
using Guna.UI2.WinForms.Enums;
using CrystalDecisions.Shared;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class PCFIFFCOFCIENTRY : Form
    {
        /// <summary>
        /// Moves the material grid's highlight one row up. Only Selected changes; CurrentCell stays
        /// where it was. Nothing happens on an empty grid, when no row is selected, or when row 0
        /// is already selected.
        /// </summary>
        private void moveMaterialLedgerUp()
        {
            try
            {
                if (dgvMaterialList.RowCount > 0 && dgvMaterialList.SelectedRows.Count > 0)
                {
                    int currentRow = dgvMaterialList.SelectedCells[0].OwningRow.Index;
                    if (currentRow <= 0)
                        return;
                    dgvMaterialList.ClearSelection();
                    dgvMaterialList.Rows[currentRow - 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception is caught and dropped, so a failed move leaves the grid as it was
                // with no message.
                ex.ToString();
            }
        }

        /// <summary>
        /// Moves the material grid's highlight one row down and stops at the last row. With 3 rows
        /// and index 2 selected, 2 &gt;= 3 - 1, so it returns unchanged.
        /// </summary>
        private void moveMaterialLedgerDown()
        {
            try
            {
                if (dgvMaterialList.RowCount > 0 && dgvMaterialList.SelectedRows.Count > 0)
                {
                    int rows = dgvMaterialList.Rows.Count;
                    int currentRow = dgvMaterialList.SelectedCells[0].OwningRow.Index;
                    if (currentRow >= rows - 1)
                        return;
                    dgvMaterialList.ClearSelection();
                    dgvMaterialList.Rows[currentRow + 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Any keystroke in the driver box hides the tooltip shown on it.
        /// </summary>
        private void txtDRIVERNAME_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTipTitle.Hide(txtDRIVERNAME);
        }

        /// <summary>
        /// Down hands focus to the driver grid and steps its selection and current cell down one
        /// row. Return takes the grid's first row, not the highlighted one.
        /// </summary>
        private void txtDRIVERNAME_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                // Focus moves to the grid even when it is empty or has no selection, so the later
                // dgvDriverList_KeyDown handler receives the following keys.
                ActiveControl = dgvDriverList;
                if (dgvDriverList.RowCount > 0 && dgvDriverList.SelectedRows.Count > 0)
                {
                    int rowCount = dgvDriverList.Rows.Count;
                    int currentRow = dgvDriverList.SelectedCells[0].OwningRow.Index;
                    if (currentRow >= rowCount - 1)
                        return;
                    dgvDriverList.ClearSelection();
                    dgvDriverList.Rows[currentRow + 1].Selected = true;
                    // CurrentCell is set along with Selected because the grid's Return handler
                    // reads the row from CurrentCell.RowIndex.
                    dgvDriverList.CurrentCell = dgvDriverList.Rows[currentRow + 1].Cells[0];
                }
            }
            // The pick is only made when the grid is visible and has rows. Other keys, including
            // Down once it has been handled, leave here.
            if (e.KeyCode != Keys.Return || !dgvDriverList.Visible || dgvDriverList.Rows.Count <= 0)
                return;
            txtDRIVERID.Text = dgvDriverList.Rows[0].Cells[0].FormattedValue.ToString();
            txtDRIVERNAME.Text = dgvDriverList.Rows[0].Cells[1].FormattedValue.ToString();
            // The grid is focused before it is hidden, then focus lands on the driver amount
            // field.
            dgvDriverList.Focus();
            dgvDriverList.Visible = false;
            txtDRIVERAMOUNT.Focus();
        }

        /// <summary>
        /// LButton | Back has the same value as Tab, so this matches Shift+Tab and hides the
        /// suggestion grid when the user tabs backwards out of the box.
        /// </summary>
        private void txtDRIVERNAME_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if ((int)e.KeyData != (int)(Keys.LButton | Keys.Back | Keys.Shift))
                return;
            dgvDriverList.Visible = false;
        }

        /// <summary>
        /// Re-runs the driver search on every key release, so the suggestions follow the typed
        /// text.
        /// </summary>
        private void txtDRIVERNAME_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtDRIVERNAME.Text.Trim()))
            {
                dgvDriverList.Visible = true;
                // A null DataTable comes back on a SqlException, and it binds as an empty grid.
                // A grid with no rows is hidden, and the next line returns.
                dgvDriverList.DataSource = this.PopulateDriverDataGridView();
                dgvDriverList.Visible = dgvDriverList.Rows.Count > 0;
                if (dgvDriverList.Rows.Count <= 0)
                    return;
                // Binding raises DataBindingComplete, which clears the selection. Row 0 is
                // therefore reselected here, and made current, so Down and Return from the textbox
                // start at the first match.
                dgvDriverList.Rows[0].Selected = true;
                dgvDriverList.CurrentCell = dgvDriverList.Rows[0].Cells[0];
            }
            else
            {
                // Blank or whitespace-only text unbinds and hides the grid without querying.
                dgvDriverList.DataSource = null;
                dgvDriverList.Visible = false;
            }
        }

        private DataTable PopulateDriverDataGridView()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtDRIVERNAME.Text.Trim()))
                {
                    // cmd, da and dt are form fields, so each call replaces whatever the previous
                    // lookup left in them.
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    da.SelectCommand.Parameters.AddWithValue("@Action", "DRIVER");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtDRIVERNAME.Text.Trim());
                    dt = new DataTable();
                    // The connection is not opened here; SqlDataAdapter.Fill opens a closed
                    // connection itself.
                    da.Fill(dt);
                    return dt;
                }
                return (DataTable)null;
            }
            catch (SqlException)
            {
                return (DataTable)null;
            }
            finally
            {
                // Runs on every path, including the blank-text and failure returns, so con is
                // closed afterwards.
                con.Close();
            }
        }

        /// <summary>
        /// Clearing the driver name clears the driver ID, so a blank name never keeps the ID of an
        /// earlier pick. A non-blank name keeps its ID even if the text was edited.
        /// </summary>
        private void txtDRIVERNAME_Leave(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtDRIVERNAME.Text.Trim()))
                return;
            txtDRIVERID.Text = "";
        }

        /// <summary>
        /// Leaves a fresh result set with nothing highlighted until the KeyUp handler picks row 0.
        /// </summary>
        private void dgvDriverList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvDriverList.ClearSelection();
        }

        /// <summary>
        /// Up and Down call the step helpers. Return copies cell 0 (ID) and cell 1 (name) of the
        /// current row, hides the grid and moves to the amount field. Escape returns to the
        /// textbox.
        /// </summary>
        private void dgvDriverList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
                moveDriverLedgerUp();
            if (e.KeyCode == Keys.Down)
                moveDriverLedgerDown();
            // Rows.Count is checked first so an empty grid is never indexed.
            if (e.KeyCode == Keys.Return && dgvDriverList.Rows.Count > 0)
            {
                txtDRIVERID.Text = dgvDriverList.Rows[dgvDriverList.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                txtDRIVERNAME.Text = dgvDriverList.Rows[dgvDriverList.CurrentCell.RowIndex].Cells[1].FormattedValue.ToString();
                dgvDriverList.Visible = false;
                txtDRIVERAMOUNT.Focus();
            }
            if (e.KeyCode != Keys.Escape)
                return;
            // The textbox text is selected from the start so that the next keystroke replaces it.
            // The grid stays visible.
            txtDRIVERNAME.Select(0, txtDRIVERNAME.Text.Trim().Length);
            txtDRIVERNAME.Focus();
        }

        /// <summary>
        /// Same single-row upward step as the material helper, applied to the driver grid.
        /// </summary>
        private void moveDriverLedgerUp()
        {
            try
            {
                if (dgvDriverList.RowCount > 0 && dgvDriverList.SelectedRows.Count > 0)
                {
                    int currentRow = dgvDriverList.SelectedCells[0].OwningRow.Index;
                    if (currentRow <= 0)
                        return;
                    dgvDriverList.ClearSelection();
                    dgvDriverList.Rows[currentRow - 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Same single-row downward step, bounded by the last driver row.
        /// </summary>
        private void moveDriverLedgerDown()
        {
            try
            {
                if (dgvDriverList.RowCount > 0 && dgvDriverList.SelectedRows.Count > 0)
                {
                    int rowCount = dgvDriverList.Rows.Count;
                    int currentRow = dgvDriverList.SelectedCells[0].OwningRow.Index;
                    if (currentRow >= rowCount - 1)
                        return;
                    dgvDriverList.ClearSelection();
                    dgvDriverList.Rows[currentRow + 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        private void txtPUMPNAME_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTipTitle.Hide(txtPUMPNAME);
        }

        private void txtPUMPNAME_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                ActiveControl = dgvPumpList;
                if (dgvPumpList.RowCount > 0 && dgvPumpList.SelectedRows.Count > 0)
                {
                    int rowCount = dgvPumpList.Rows.Count;
                    int currentRow = dgvPumpList.SelectedCells[0].OwningRow.Index;
                    if (currentRow >= rowCount - 1)
                        return;
                    dgvPumpList.ClearSelection();
                    dgvPumpList.Rows[currentRow + 1].Selected = true;
                    dgvPumpList.CurrentCell = dgvPumpList.Rows[currentRow + 1].Cells[0];
                }
            }
            // As with the driver box, Return in the textbox takes row 0 of the visible pump grid.
            if (e.KeyCode != Keys.Return || !dgvPumpList.Visible || dgvPumpList.Rows.Count <= 0)
                return;
            txtPUMPID.Text = dgvPumpList.Rows[0].Cells[0].FormattedValue.ToString();
            txtPUMPNAME.Text = dgvPumpList.Rows[0].Cells[1].FormattedValue.ToString();
            dgvPumpList.Focus();
            dgvPumpList.Visible = false;
            txtFUELRATE.Focus();
        }

        /// <summary>
        /// Shift+Tab out of the pump box hides its suggestion grid.
        /// </summary>
        private void txtPUMPNAME_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if ((int)e.KeyData != (int)(Keys.LButton | Keys.Back | Keys.Shift))
                return;
            dgvPumpList.Visible = false;
        }

        private void txtPUMPNAME_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtPUMPNAME.Text.Trim()))
            {
                dgvPumpList.Visible = true;
                // A null result from a failed query binds as an empty grid, which is then hidden.
                dgvPumpList.DataSource = this.PopulatePumpDataGridView();
                dgvPumpList.Visible = dgvPumpList.Rows.Count > 0;
                if (dgvPumpList.Rows.Count <= 0)
                    return;
                dgvPumpList.Rows[0].Selected = true;
                dgvPumpList.CurrentCell = dgvPumpList.Rows[0].Cells[0];
            }
            else
            {
                dgvPumpList.DataSource = null;
                dgvPumpList.Visible = false;
            }
        }

        private DataTable PopulatePumpDataGridView()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtPUMPNAME.Text.Trim()))
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    da.SelectCommand.Parameters.AddWithValue("@Action", "LEDGER");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtPUMPNAME.Text.Trim());
                    dt = new DataTable();
                    da.Fill(dt);
                    return dt;
                }
                return (DataTable)null;
            }
            catch (SqlException)
            {
                return (DataTable)null;
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Blanking the pump name clears the pump ID.
        /// </summary>
        private void txtPUMPNAME_Leave(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtPUMPNAME.Text.Trim()))
                return;
            txtPUMPID.Text = "";
        }

        private void dgvPumpList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvPumpList.ClearSelection();
        }

        /// <summary>
        /// Return copies the ID and name from the current pump row; Escape returns to the pump
        /// textbox.
        /// </summary>
        private void dgvPumpList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
                movePumpLedgerUp();
            if (e.KeyCode == Keys.Down)
                movePumpLedgerDown();
            if (e.KeyCode == Keys.Return && dgvPumpList.Rows.Count > 0)
            {
                txtPUMPID.Text = dgvPumpList.Rows[dgvPumpList.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                txtPUMPNAME.Text = dgvPumpList.Rows[dgvPumpList.CurrentCell.RowIndex].Cells[1].FormattedValue.ToString();
                dgvPumpList.Visible = false;
                txtFUELRATE.Focus();
            }
            if (e.KeyCode != Keys.Escape)
                return;
            txtPUMPNAME.Select(0, txtPUMPNAME.Text.Trim().Length);
            txtPUMPNAME.Focus();
        }

        /// <summary>
        /// Moves the pump grid selection up one row; Selected changes but CurrentCell does not.
        /// </summary>
        private void movePumpLedgerUp()
        {
            try
            {
                if (dgvPumpList.RowCount > 0 && dgvPumpList.SelectedRows.Count > 0)
                {
                    int currentRow = dgvPumpList.SelectedCells[0].OwningRow.Index;
                    if (currentRow <= 0)
                        return;
                    dgvPumpList.ClearSelection();
                    dgvPumpList.Rows[currentRow - 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Moves the pump grid selection down one row, stopping at the last row.
        /// </summary>
        private void movePumpLedgerDown()
        {
            try
            {
                if (dgvPumpList.RowCount > 0 && dgvPumpList.SelectedRows.Count > 0)
                {
                    int rowCount = dgvPumpList.Rows.Count;
                    int currentRow = dgvPumpList.SelectedCells[0].OwningRow.Index;
                    if (currentRow >= rowCount - 1)
                        return;
                    dgvPumpList.ClearSelection();
                    dgvPumpList.Rows[currentRow + 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Opens the entry search form. This form is passed to its constructor, and its DATA
        /// delegate is called with the user level, business unit, date, the masked date box,
        /// session and organization before it is shown.
        /// </summary>
        private void pbFINDENTRY_Click(object sender, EventArgs e)
        {
            FINDPCFIFFCOFCIENTRY findpcfiffcofcientry = new FINDPCFIFFCOFCIENTRY(this);
            PCFIFFCOFCIENTRY.delPASSIEDATA delPassiedata = findpcfiffcofcientry.DATA;
            string USERLEVEL = userlevel;
            string BUID = buid;
            string today_DATE = date;
            MaskedTextBox maskedTbgrDate = maskedTBGRDate;
            string session = this.session;
            // Both the ucode and ORGANIZATION arguments receive the organization field.
            string ucode = organization;
            string ORGANIZATION = organization;
            delPassiedata(USERLEVEL, BUID, today_DATE, maskedTbgrDate, session, ucode, ORGANIZATION);
            // Owner is set so the search form stays in front of this form and closes with it. Show
            // is modeless, so this form stays usable while the search is open.
            findpcfiffcofcientry.Owner = (Form)this;
            findpcfiffcofcientry.Show();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
