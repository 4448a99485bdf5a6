/*
 * Implements the material lookup and the add step for the second samiti rack entry panel. Each key
 * release in the material box runs the SP_LEDGERKEYUP stored procedure and binds the matches to a
 * drop-down grid. The user moves through that grid with the arrow keys and picks a row with Enter,
 * which fills the material and bag-weight boxes. The add button checks the required boxes and then
 * writes them into dgvSAMITIRACK in one of three ways: it updates a row with the same challan and
 * material, adds an unbound row, or appends to the bound DataTable. After that it runs the four
 * GET...TWO helpers in a fixed order.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLRACK : Form
    {
        /// <summary>
        /// Pressing Down in the material box moves focus to the suggestion grid and moves both the
        /// selection and the current cell one row down. Pressing Enter here always takes row 0, not
        /// the selected row.
        /// </summary>
        private void txtTWOMATERIAL_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                this.ActiveControl = dgvTwoMaterialList;
                // Binding clears the selection, and KeyUp then reselects row 0. Example: with
                // three rows and row 0 selected, Down selects row 1. With row 2 selected, the
                // method returns and nothing changes.
                if (dgvTwoMaterialList.RowCount > 0 && dgvTwoMaterialList.SelectedRows.Count > 0)
                {
                    Int32 totalRows = dgvTwoMaterialList.Rows.Count;
                    Int32 selectedRow = dgvTwoMaterialList.SelectedCells[0].OwningRow.Index;

                    if (selectedRow == totalRows - 1)
                    {
                        // last item is selected
                        return;
                    }
                    dgvTwoMaterialList.ClearSelection();
                    dgvTwoMaterialList.Rows[selectedRow + 1].Selected = true;
                    // The current cell moves along with the selection because the grid's Enter
                    // handler reads CurrentCell.RowIndex to decide which row to take.
                    dgvTwoMaterialList.CurrentCell = dgvTwoMaterialList.Rows[selectedRow + 1].Cells[0];
                }
            }
            if (e.KeyCode == Keys.Enter)
            {
                if (dgvTwoMaterialList.Visible)
                {
                    if (dgvTwoMaterialList.Rows.Count > 0)
                    {
                        // Column 0 of the first row goes into the material box and column 1 goes
                        // into the bag-weight box, whichever row is highlighted.
                        txtTWOMATERIAL.Text = dgvTwoMaterialList.Rows[0].Cells[0].FormattedValue.ToString();
                        txtTWOBAGKG.Text = dgvTwoMaterialList.Rows[0].Cells[1].FormattedValue.ToString();
                        dgvTwoMaterialList.Focus();
                        dgvTwoMaterialList.Visible = false;
                        // Focus ends on the bag-weight box with the list hidden, so entry
                        // continues from there.
                        txtTWOBAGKG.Focus();
                    }
                }
            }
        }

        private void txtTWOMATERIAL_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Shift+Tab hides the suggestion list when the user moves backwards out of the
            // material box.
            if (e.KeyData == (Keys.Tab | Keys.Shift))
            {
                dgvTwoMaterialList.Visible = false;
            }
        }

        private void txtTWOMATERIAL_KeyUp(object sender, KeyEventArgs e)
        {
            // This runs after every key release, so the list is queried again on each keystroke.
            // Blank or all-space text unbinds the list and hides it instead.
            if (!(String.IsNullOrEmpty(txtTWOMATERIAL.Text.Trim())))
            {
                dgvTwoMaterialList.Visible = true;
                // Assigning DataSource fires DataBindingComplete, which clears the selection, so
                // row 0 is selected again below. A null result (blank text or a SQL error) leaves
                // zero rows, and the next line then hides the list.
                dgvTwoMaterialList.DataSource = PopulateMaterialDataGridViewTwo();
                dgvTwoMaterialList.Visible = dgvTwoMaterialList.Rows.Count > 0;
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

        //FUNCTION FOR POPULATE MATERIAL ON TEXTBOX KEYUP EVENT
        private DataTable PopulateMaterialDataGridViewTwo()
        {
            // Passes the trimmed search text with Action MATERIAL, plus the form's session and
            // organization fields as @Session and @Firm. Returns null for blank text or on a
            // SqlException, and callers treat that as no matches.
            try
            {
                if (!(string.IsNullOrEmpty(txtTWOMATERIAL.Text.Trim())))
                {
                    // cmd, da and dt are fields on the form, so every lookup replaces the previous
                    // command, adapter and table.
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    da.SelectCommand.Parameters.AddWithValue("@Action", "MATERIAL");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtTWOMATERIAL.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                    dt = new DataTable();
                    // Fill opens the shared connection itself if it is closed. The finally block
                    // closes con whether the query succeeded, failed or was skipped.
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

        private void txtTWOMATERIAL_Leave(object sender, EventArgs e)
        {
        }

        //DATAGRIDVIEW AFTER DATABINDING COMPLETE EVENT
        private void dgvTwoMaterialList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Clears the first-row selection that binding creates. Code that wants a row selected
            // has to set it after DataSource is assigned.
            dgvTwoMaterialList.ClearSelection();
        }

        //DATAGRIDVIEW KEYDOWN EVENT CONDITION ON ENTER / UP  / DOWN KEY
        private void dgvTwoMaterialList_KeyDown(object sender, KeyEventArgs e)
        {
            // Up and Down only change which row is Selected. Enter reads the row of CurrentCell,
            // so the row it takes is the one holding the current cell.
            if (e.KeyCode == Keys.Up)
            {
                moveTwoMaterialLedgerUp();
            }

            if (e.KeyCode == Keys.Down)
            {
                moveTwoMaterialLedgerDown();
            }

            if (e.KeyCode == Keys.Enter)
            {
                if (dgvTwoMaterialList.Rows.Count > 0)
                {
                    txtTWOMATERIAL.Text = dgvTwoMaterialList.Rows[dgvTwoMaterialList.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                    txtTWOBAGKG.Text = dgvTwoMaterialList.Rows[dgvTwoMaterialList.CurrentCell.RowIndex].Cells[1].FormattedValue.ToString();
                    dgvTwoMaterialList.Visible = false;
                    txtTWOBAGKG.Focus();
                }
            }
            if (e.KeyCode == Keys.Escape)
            {
                // Escape leaves the list visible and returns focus to the material box. The
                // trimmed length of its text is selected, so the next keystroke replaces the
                // search term.
                txtTWOMATERIAL.Select(0, txtTWOMATERIAL.Text.Trim().Length);
                txtTWOMATERIAL.Focus();
            }
        }

        //DATAGRIDVIEW LEDGERLIST TO MOVE UP
        private void moveTwoMaterialLedgerUp()
        {
            try
            {
                // At least one row must be selected. With row 0 selected the method returns and
                // nothing changes. Unlike the text box's Down handler, this method does not move
                // CurrentCell.
                if (dgvTwoMaterialList.RowCount > 0 && dgvTwoMaterialList.SelectedRows.Count > 0)
                {
                    Int32 totalRows = dgvTwoMaterialList.Rows.Count;
                    Int32 selectedRow = dgvTwoMaterialList.SelectedCells[0].OwningRow.Index;

                    if (selectedRow == 0)
                    {
                        // top item is selected
                        return;
                    }
                    dgvTwoMaterialList.ClearSelection();
                    dgvTwoMaterialList.Rows[selectedRow - 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        //DATAGRIDVIEW LEDGERLIST TO MOVE DOWN
        private void moveTwoMaterialLedgerDown()
        {
            try
            {
                if (dgvTwoMaterialList.RowCount > 0 && dgvTwoMaterialList.SelectedRows.Count > 0)
                {
                    Int32 totalRows = dgvTwoMaterialList.Rows.Count;
                    Int32 selectedRow = dgvTwoMaterialList.SelectedCells[0].OwningRow.Index;

                    // Example: with four rows and row 3 selected, the method returns. With row 1
                    // selected, row 2 becomes the only selected row.
                    if (selectedRow == totalRows - 1)
                    {
                        // last item is selected
                        return;
                    }
                    dgvTwoMaterialList.ClearSelection();
                    dgvTwoMaterialList.Rows[selectedRow + 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        //ADD ENTRY INTO GRID OR UPDATE THE ROW OF SAME CHALLAN AND MATERIAL
        private void btnTWOADD_Click(object sender, EventArgs e)
        {
            try
            {
                // The checks run in this order and stop at the first blank box: challan, vehicle,
                // loading point, unloading point, material, bags. The tooltip and focus land on
                // that box. Vehicle type and the numeric boxes may be left blank.
                if (string.IsNullOrEmpty(txtTWOCHALLANNO.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("CHALLAN NO. SHOULDN'T EMPTY", txtTWOCHALLANNO);
                    txtTWOCHALLANNO.Focus();
                }
                else if (string.IsNullOrEmpty(txtTWOVEHICLENO.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("VEHICLE NO. SHOULDN'T EMPTY", txtTWOVEHICLENO);
                    txtTWOVEHICLENO.Focus();
                }
                else if (string.IsNullOrEmpty(txtTWOFROMLOCATION.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("LOADING POINT SHOULDN'T EMPTY", txtTWOFROMLOCATION);
                    txtTWOFROMLOCATION.Focus();
                }
                else if (string.IsNullOrEmpty(txtTWOTOLOCATION.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("UNLOADING POINT SHOULDN'T EMPTY", txtTWOTOLOCATION);
                    txtTWOTOLOCATION.Focus();
                }
                else if (string.IsNullOrEmpty(txtTWOMATERIAL.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("MATERIAL SHOULDN'T EMPTY", txtTWOMATERIAL);
                    txtTWOMATERIAL.Focus();
                }
                else if (string.IsNullOrEmpty(txtTWOBAGS.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("BAG SHOULDN'T EMPTY", txtTWOBAGS);
                    txtTWOBAGS.Focus();
                }
                else
                {
                    // The loop has no break, so if several rows match both the challan (column 3)
                    // and the material (column 8), only the last match is overwritten. The
                    // comparison is exact and case-sensitive against the trimmed box text.
                    rowindexTWO = -1;
                    foreach (DataGridViewRow gridRow in dgvSAMITIRACK.Rows)
                    {
                        if (gridRow.Cells[3].FormattedValue.ToString().Equals(txtTWOCHALLANNO.Text.Trim()) && gridRow.Cells[8].FormattedValue.ToString().Equals(txtTWOMATERIAL.Text.Trim()))
                        {
                            rowindexTWO = gridRow.Index;
                        }
                    }

                    // There are three outcomes. A matching row is overwritten in place. If the new
                    // option is checked or the grid has no data source, a row is added straight to
                    // the grid. Otherwise the row is added to the bound DataTable, because a
                    // data-bound grid does not accept Rows.Add.
                    if (rowindexTWO != -1)
                    {
                        FillSamitiGridRowTwo(rowindexTWO);
                    }
                    else if (rbtnTWONEW.Checked || dgvSAMITIRACK.DataSource == null)
                    {
                        dgvSAMITIRACK.Rows.Add();
                        rowTWO = dgvSAMITIRACK.Rows.Count - 1;
                        FillSamitiGridRowTwo(rowTWO);
                    }
                    else
                    {
                        // The bound row gets the same values that FillSamitiGridRowTwo writes to
                        // columns 2 to 19. The date is text with a two-digit day and month, and
                        // the numeric fields are trimmed strings or "0".
                        DataTable boundTable = dgvSAMITIRACK.DataSource as DataTable;
                        DataRow newRow = boundTable.NewRow();
                        newRow["TH_BiltyDate"] = Convert.ToDateTime(dateTwoBilty.Text).ToString("dd/MM/yyyy");
                        newRow["TH_BiltyNo"] = txtTWOCHALLANNO.Text.Trim();
                        newRow["TH_VehicleNo"] = txtTWOVEHICLENO.Text.Trim();
                        newRow["TH_VehicleType"] = txtTWOVEHICLETYPE.Text.Trim();
                        newRow["TH_FLocation"] = txtTWOFROMLOCATION.Text.Trim();
                        newRow["TH_TLocation"] = txtTWOTOLOCATION.Text.Trim();
                        newRow["TH_TMaterial"] = txtTWOMATERIAL.Text.Trim();
                        newRow["TH_BAGKG"] = TextOrZero(txtTWOBAGKG);
                        newRow["TH_BAG"] = TextOrZero(txtTWOBAGS);
                        newRow["TH_Weight"] = TextOrZero(txtTWOWEIGHT);
                        newRow["TH_KMDIST"] = TextOrZero(txtTWODISTKM);
                        newRow["TH_KattRate"] = TextOrZero(txtTWOPMTFAIR);
                        newRow["TH_KattAmt"] = TextOrZero(txtTWOPMTAMOUNT);
                        newRow["TH_LoadingRate"] = TextOrZero(txtTWOLOADINGFAIR);
                        newRow["TH_LoadingAmount"] = TextOrZero(txtTWOLOADINGAMOUNT);
                        newRow["TH_UnLoadingRate"] = TextOrZero(txtTWOUNLOADINGFAIR);
                        newRow["TH_UnLoadingAmount"] = TextOrZero(txtTWOUNLOADINGAMOUNT);
                        newRow["TH_GROSSAMOUNT"] = TextOrZero(txtTWOGAMOUNT);
                        boundTable.Rows.Add(newRow);
                    }

                    // After every successful update or insert, the selection is cleared and the
                    // four GET...TWO helpers run in this fixed order.
                    dgvSAMITIRACK.ClearSelection();
                    GETGSELECTTWO();
                    GETGTCOUNTTWO();
                    GETTOTALTWO();
                    GETDRESETTWO();
                }
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            finally
            {
                // con is closed here as well, so it is left closed whichever branch ran and
                // whether or not an exception was shown.
                con.Close();
            }
        }

        //FILL GRID ROW FROM ENTRY CONTROLS
        private void FillSamitiGridRowTwo(int rowIndex)
        {
            // Columns are fixed by position: 2 date, 3 challan, 4 vehicle, 5 vehicle type, 6 and 7
            // loading and unloading points, 8 material, and 9 to 19 the numeric fields. Columns 0
            // and 1 are not touched, so an updated row keeps its values there. Convert.ToDateTime
            // parses the picker text using the current culture. If parsing fails it throws, and
            // the add button's catch shows that error.
            dgvSAMITIRACK[2, rowIndex].Value = Convert.ToDateTime(dateTwoBilty.Text).ToString("dd/MM/yyyy");
            dgvSAMITIRACK[3, rowIndex].Value = txtTWOCHALLANNO.Text.Trim();
            dgvSAMITIRACK[4, rowIndex].Value = txtTWOVEHICLENO.Text.Trim();
            dgvSAMITIRACK[5, rowIndex].Value = txtTWOVEHICLETYPE.Text.Trim();
            dgvSAMITIRACK[6, rowIndex].Value = txtTWOFROMLOCATION.Text.Trim();
            dgvSAMITIRACK[7, rowIndex].Value = txtTWOTOLOCATION.Text.Trim();
            dgvSAMITIRACK[8, rowIndex].Value = txtTWOMATERIAL.Text.Trim();
            dgvSAMITIRACK[9, rowIndex].Value = TextOrZero(txtTWOBAGKG);
            dgvSAMITIRACK[10, rowIndex].Value = TextOrZero(txtTWOBAGS);
            dgvSAMITIRACK[11, rowIndex].Value = TextOrZero(txtTWOWEIGHT);
            dgvSAMITIRACK[12, rowIndex].Value = TextOrZero(txtTWODISTKM);
            dgvSAMITIRACK[13, rowIndex].Value = TextOrZero(txtTWOPMTFAIR);
            dgvSAMITIRACK[14, rowIndex].Value = TextOrZero(txtTWOPMTAMOUNT);
            dgvSAMITIRACK[15, rowIndex].Value = TextOrZero(txtTWOLOADINGFAIR);
            dgvSAMITIRACK[16, rowIndex].Value = TextOrZero(txtTWOLOADINGAMOUNT);
            dgvSAMITIRACK[17, rowIndex].Value = TextOrZero(txtTWOUNLOADINGFAIR);
            dgvSAMITIRACK[18, rowIndex].Value = TextOrZero(txtTWOUNLOADINGAMOUNT);
            dgvSAMITIRACK[19, rowIndex].Value = TextOrZero(txtTWOGAMOUNT);
        }

        //TRIMMED TEXT OR "0" WHEN EMPTY
        private static string TextOrZero(TextBox box)
        {
            // Example: "  12.5 " becomes "12.5", and an empty or all-space box becomes "0". The
            // text is not checked to be a number, so "abc" is passed through unchanged.
            return string.IsNullOrEmpty(box.Text.Trim()) ? "0" : box.Text.Trim();
        }
    }
}
