/*
 * Works out the rounded amounts of a cash bill on the second tab and runs its keyboard lookup
 * lists. CALCULATEBELOWABOVEROUNDOFFTWO rounds gtotalTWO into txtTWOGTOTAL. CALCULATETDSTWO reads
 * that box to get the TDS amount and the net amount tamountTWO, and CALCULATETDSROUNDOFFTWO rounds
 * tamountTWO, so each step needs the one before it to have run. Both rounding steps share the
 * valuesTWO, subtotalTWO and getroundvalueTWO fields and follow the valuetype and roundvalue
 * settings. The bill-to, vehicle, from-location and to-location boxes each run SP_LEDGERKEYUP on
 * every key release and show the matches in a grid, where Down, Up, Return and Escape move between
 * box and grid before focus passes to the next field.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Management;
using ClosedXML.Excel;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ExcelDataReader;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Windows.Forms;
using System.Linq;
using System.Net.NetworkInformation;
using System.Web.UI;
using Microsoft.CSharp;
using Point = System.Drawing.Point;
using DataTable = System.Data.DataTable;
using SelectionMode = System.Windows.Forms.SelectionMode;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLCASH : Form
    {
        /// <summary>
        /// Rounds gtotalTWO to a whole amount, showing the adjustment in txtTWOGROUNDOFF and the
        /// result in txtTWOGTOTAL. The hundredths of the total set the direction. Under "Low" only
        /// values below roundvalue are rounded down, under "High" only values at or above it are
        /// rounded up, and under "Both" the total goes either way. Any other valuetype leaves the
        /// total unrounded. An exception is caught and leaves both boxes with their previous text.
        /// </summary>
        private void CALCULATEBELOWABOVEROUNDOFFTWO()
        {
            try
            {
                // Formats to two decimals and splits on '.', so 1234.37 gives ["1234","37"] and
                // valuesTWO becomes 37, the hundredths as a whole number. This needs the current
                // culture to write '.' as its decimal separator: otherwise vl has one element,
                // vl[1] throws, and control goes to the catch.
                string[] vl = gtotalTWO.ToString("0.00").Split('.');
                valuesTWO = Convert.ToDouble(vl[1]);
                // A total with no hundredths, such as 1234.00, takes its integer part 1234 with a
                // zero adjustment, whatever valuetype is.
                if (valuesTWO == 0)
                {
                    subtotalTWO = Convert.ToDouble(vl[0]);
                    getroundvalueTWO = 0;
                }
                else
                {
                    if (valuetype == "Low")
                    {
                        // With roundvalue 50, 1234.37 gives 37 < 50, so the total becomes
                        // Math.Floor = 1234 and the adjustment -37 / 100 = -0.37. A total of
                        // 1234.75 goes to the else branch and stays 1234.75 with no adjustment.
                        if (valuesTWO < roundvalue)
                        {
                            subtotalTWO = Math.Floor(gtotalTWO);
                            getroundvalueTWO = -(valuesTWO / 100);
                        }
                        else
                        {
                            subtotalTWO = gtotalTWO;
                            getroundvalueTWO = 0;
                        }
                    }
                    else if (valuetype == "Both")
                    {
                        // roundvalue is the cut-off between down and up. With roundvalue 50,
                        // 1234.37 becomes 1234 with -0.37, and 1234.75 becomes 1235 with (100 -
                        // 75) / 100 = 0.25.
                        if (valuesTWO < roundvalue)
                        {
                            subtotalTWO = Math.Floor(gtotalTWO);
                            getroundvalueTWO = -(valuesTWO / 100);
                        }
                        else
                        {
                            subtotalTWO = Math.Ceiling(gtotalTWO);
                            getroundvalueTWO = (100 - valuesTWO) / 100;
                        }
                    }
                    else if (valuetype == "High")
                    {
                        // This is the mirror of "Low". With roundvalue 50, 1234.75 becomes 1235
                        // with +0.25, and 1234.37 is kept as it is with no adjustment. A value
                        // exactly equal to roundvalue rounds up here and under "Both".
                        if (valuesTWO >= roundvalue)
                        {
                            subtotalTWO = Math.Ceiling(gtotalTWO);
                            getroundvalueTWO = (100 - valuesTWO) / 100;
                        }
                        else
                        {
                            subtotalTWO = gtotalTWO;
                            getroundvalueTWO = 0;
                        }
                    }
                    else
                    {
                        subtotalTWO = gtotalTWO;
                        getroundvalueTWO = 0;
                    }
                }
                // The rounded total is written out as text because CALCULATETDSTWO reads it back
                // from txtTWOGTOTAL, not from subtotalTWO.
                txtTWOGROUNDOFF.Text = getroundvalueTWO.ToString("0.00");
                txtTWOGTOTAL.Text = subtotalTWO.ToString("0.00");
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Works out TDS at the percentage in txtTWOTDSPER on the rounded total in txtTWOGTOTAL,
        /// writes it to txtTWOTDSAMT, and keeps the remaining net amount in tamountTWO for
        /// CALCULATETDSROUNDOFFTWO. Text that is not a number throws a conversion exception. The
        /// empty catch then leaves txtTWOTDSAMT and tamountTWO as they were before the failing
        /// line.
        /// </summary>
        private void CALCULATETDSTWO()
        {
            try
            {
                // An empty percentage or an empty total gives "0". Otherwise a total of 1235.00 at
                // 2 percent gives 1235.00 * 2 / 100 = 24.70.
                txtTWOTDSAMT.Text = String.IsNullOrEmpty(txtTWOTDSPER.Text.Trim()) ? "0" : (String.IsNullOrEmpty(txtTWOGTOTAL.Text.Trim()) ? "0" : ((Convert.ToDouble(txtTWOGTOTAL.Text.Trim()) * Convert.ToDouble(txtTWOTDSPER.Text.Trim())) / 100).ToString("0.00"));
                // With no percentage the net amount is the whole total, and with no total it is 0.
                // For the example above it is 1235.00 - 24.70 = 1210.30. It is computed again from
                // the two input boxes, so the two-decimal text in txtTWOTDSAMT plays no part in
                // it.
                tamountTWO = String.IsNullOrEmpty(txtTWOTDSPER.Text.Trim()) ? (String.IsNullOrEmpty(txtTWOGTOTAL.Text.Trim()) ? 0 : Convert.ToDouble(txtTWOGTOTAL.Text.Trim())) : (String.IsNullOrEmpty(txtTWOGTOTAL.Text.Trim()) ? 0 : ((Convert.ToDouble(txtTWOGTOTAL.Text.Trim()) - ((Convert.ToDouble(txtTWOGTOTAL.Text.Trim()) * Convert.ToDouble(txtTWOTDSPER.Text.Trim())) / 100))));
            }
            catch
            {

            }
        }

        /// <summary>
        /// Applies the same valuetype and roundvalue rules as CALCULATEBELOWABOVEROUNDOFFTWO to the
        /// net amount tamountTWO, writing the adjustment to txtTWOTROUNDOFF and the result to
        /// txtTWOTAMOUNT. It overwrites valuesTWO, subtotalTWO and getroundvalueTWO, so after it
        /// runs those fields describe the net amount, not the grand total.
        /// </summary>
        private void CALCULATETDSROUNDOFFTWO()
        {
            try
            {
                // With tamountTWO at 1210.30, vl is ["1210","30"] and valuesTWO is 30. Under
                // "Both" with roundvalue 50 that gives 1210 and an adjustment of -0.30.
                string[] vl = tamountTWO.ToString("0.00").Split('.');
                valuesTWO = Convert.ToDouble(vl[1]);
                if (valuesTWO == 0)
                {
                    // A net amount with no hundredths, such as 1210.00, becomes its integer part
                    // 1210 with no adjustment.
                    subtotalTWO = Convert.ToDouble(vl[0]);
                    getroundvalueTWO = 0;
                }
                else
                {
                    if (valuetype == "Low")
                    {
                        if (valuesTWO < roundvalue)
                        {
                            subtotalTWO = Math.Floor(tamountTWO);
                            getroundvalueTWO = -(valuesTWO / 100);
                        }
                        else
                        {
                            subtotalTWO = tamountTWO;
                            getroundvalueTWO = 0;
                        }
                    }
                    else if (valuetype == "Both")
                    {
                        if (valuesTWO < roundvalue)
                        {
                            subtotalTWO = Math.Floor(tamountTWO);
                            getroundvalueTWO = -(valuesTWO / 100);
                        }
                        else
                        {
                            subtotalTWO = Math.Ceiling(tamountTWO);
                            getroundvalueTWO = (100 - valuesTWO) / 100;
                        }
                    }
                    else if (valuetype == "High")
                    {
                        // Under "High" with roundvalue 50, a net amount of 1210.60 has 60 >= 50,
                        // so it becomes 1211 with an adjustment of (100 - 60) / 100 = 0.40.
                        if (valuesTWO >= roundvalue)
                        {
                            subtotalTWO = Math.Ceiling(tamountTWO);
                            getroundvalueTWO = (100 - valuesTWO) / 100;
                        }
                        else
                        {
                            subtotalTWO = tamountTWO;
                            getroundvalueTWO = 0;
                        }
                    }
                    else
                    {
                        subtotalTWO = tamountTWO;
                        getroundvalueTWO = 0;
                    }
                }
                txtTWOTROUNDOFF.Text = getroundvalueTWO.ToString("0.00");
                txtTWOTAMOUNT.Text = subtotalTWO.ToString("0.00");
                // A cash bill is settled when it is made, so its credit is the net amount.
                settamountTWO = subtotalTWO;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// A click in column 0 of a data row removes that row, and the RowIndex &gt;= 0 test keeps
        /// header clicks out.
        /// </summary>
        private void dgvCASH_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.RowIndex >= 0)
            {
                dgvCASH.Rows.RemoveAt(e.RowIndex);
                // GETTOTALTWO and GETGTCOUNTTWO are called after the removal, so they work on the
                // rows that remain.
                GETTOTALTWO();
                GETGTCOUNTTWO();
            }
        }

        /// <summary>
        /// Double-clicking any of columns 2 to 9 of a data row loads that row back into the entry
        /// fields. Header double-clicks carry RowIndex -1 and are ignored.
        /// </summary>
        private void dgvCASH_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            if (e.ColumnIndex == 2 || e.ColumnIndex == 3 || e.ColumnIndex == 4 || e.ColumnIndex == 5 || e.ColumnIndex == 6 || e.ColumnIndex == 7 || e.ColumnIndex == 8 || e.ColumnIndex == 9)
            {
                // Cells 2 to 14 go in order to the date, challan, vehicle number, vehicle type,
                // from, to, material, bag weight, bags, weight, distance, fare and amount boxes.
                // Cell 19 then goes to txtTWOGAMOUNT. Cells 15 to 18 are not copied.
                dateTwoBilty.Text = dgvCASH.Rows[e.RowIndex].Cells[2].FormattedValue.ToString();
                txtTWOCHALLANNO.Text = dgvCASH.Rows[e.RowIndex].Cells[3].FormattedValue.ToString();
                txtTWOVEHICLENO.Text = dgvCASH.Rows[e.RowIndex].Cells[4].FormattedValue.ToString();
                txtTWOVEHICLETYPE.Text = dgvCASH.Rows[e.RowIndex].Cells[5].FormattedValue.ToString();
                txtTWOFROMLOCATION.Text = dgvCASH.Rows[e.RowIndex].Cells[6].FormattedValue.ToString();
                txtTWOTOLOCATION.Text = dgvCASH.Rows[e.RowIndex].Cells[7].FormattedValue.ToString();
                txtTWOMATERIAL.Text = dgvCASH.Rows[e.RowIndex].Cells[8].FormattedValue.ToString();
                txtTWOBAGKG.Text = dgvCASH.Rows[e.RowIndex].Cells[9].FormattedValue.ToString();
                txtTWOBAGS.Text = dgvCASH.Rows[e.RowIndex].Cells[10].FormattedValue.ToString();
                txtTWOWEIGHT.Text = dgvCASH.Rows[e.RowIndex].Cells[11].FormattedValue.ToString();
                txtTWODISTKM.Text = dgvCASH.Rows[e.RowIndex].Cells[12].FormattedValue.ToString();
                txtTWOPMTFAIR.Text = dgvCASH.Rows[e.RowIndex].Cells[13].FormattedValue.ToString();
                txtTWOPMTAMOUNT.Text = dgvCASH.Rows[e.RowIndex].Cells[14].FormattedValue.ToString();
                txtTWOGAMOUNT.Text = dgvCASH.Rows[e.RowIndex].Cells[19].FormattedValue.ToString();
                txtTWOPMTFAIR.Focus();
            }
        }

        /// <summary>
        /// Clears the selection the grid holds after its data is bound, so no row looks picked
        /// after a reload.
        /// </summary>
        private void dgvCASH_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvCASH.ClearSelection();
        }

        /// <summary>
        /// Any typed character hides the tooltip shown on txtTWOBILLTOID, if one is showing.
        /// </summary>
        private void txtTWOBILLTOID_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(this.txtTWOBILLTOID);
        }

        /// <summary>
        /// Down moves focus into the bill-to list and steps its selection one row down, stopping at
        /// the last row. Return, while the list is visible, accepts row 0, not the selected row,
        /// and copies its cells 0 and 1 into the ID and name boxes.
        /// </summary>
        private void txtTWOBILLTOID_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                ActiveControl = dgvTwoBillToList;
                if (dgvTwoBillToList.RowCount > 0 && dgvTwoBillToList.SelectedRows.Count > 0)
                {
                    int td = dgvTwoBillToList.Rows.Count;
                    // The selected row is found through its first selected cell. The SelectedRows
                    // check above makes sure a selection exists.
                    int ind = dgvTwoBillToList.SelectedCells[0].OwningRow.Index;
                    if (ind == td - 1)
                    {
                        return;
                    }
                    dgvTwoBillToList.ClearSelection();

                    dgvTwoBillToList.Rows[ind + 1].Selected = true;
                    // CurrentCell moves with the selection because Return inside the grid reads
                    // CurrentCell.RowIndex to choose the row.
                    dgvTwoBillToList.CurrentCell = dgvTwoBillToList.Rows[ind + 1].Cells[0];
                }
            }

            if (e.KeyCode == Keys.Return)
            {
                if (dgvTwoBillToList.Visible == true)
                {
                    if (dgvTwoBillToList.Rows.Count > 0)
                    {
                        txtTWOBILLTOID.Text = dgvTwoBillToList.Rows[0].Cells[0].FormattedValue.ToString();
                        txtTWOBILLTONAME.Text = dgvTwoBillToList.Rows[0].Cells[1].FormattedValue.ToString();

                        // Once a row is taken the list is hidden. Focus goes to the entry type
                        // combo when rbtnTWONEW is checked, and to the month combo otherwise.
                        dgvTwoBillToList.Focus();
                        dgvTwoBillToList.Visible = false;
                        if (rbtnTWONEW.Checked == true)
                        {
                            cmbTWOENTRYTYPE.Focus();
                        }
                        else
                        {
                            cmbTWOMONTH.Focus();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Leaving the box backwards with Shift+Tab hides the suggestion list.
        /// </summary>
        private void txtTWOBILLTOID_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == (Keys.Tab | Keys.Shift))
            {
                dgvTwoBillToList.Visible = false;
            }
        }

        /// <summary>
        /// Refreshes the suggestions after every key release. A non-empty box queries the database,
        /// and an empty box unbinds and hides the list.
        /// </summary>
        private void txtTWOBILLTOID_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtTWOBILLTOID.Text.Trim()))
            {
                dgvTwoBillToList.Visible = true;
                dgvTwoBillToList.DataSource = PopulateBillToDataGridViewTwo();
                // The list stays visible only when the search returned rows. Row 0 is then
                // selected and made current, so Return in either the box or the grid picks it.
                dgvTwoBillToList.Visible = dgvTwoBillToList.Rows.Count > 0;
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
                if (!String.IsNullOrEmpty(txtTWOBILLTOID.Text.Trim()))
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    da.SelectCommand.Parameters.AddWithValue("@Action", "LEDGER");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtTWOBILLTOID.Text.Trim());
                    dt = new DataTable();
                    // Fill opens con if it is closed and closes it again when done. The finally
                    // block also closes con on every path, including the error path.
                    da.Fill(dt);
                    return dt;
                }
                else
                {
                    return null;
                }
            }
            catch (SqlException ex)
            {
                return null;
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// An empty or blank ID also clears the name box. A non-empty ID leaves the name as it is.
        /// </summary>
        private void txtTWOBILLTOID_Leave(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(txtTWOBILLTOID.Text.Trim()))
            {
                txtTWOBILLTONAME.Text = "";
            }
        }

        private void dgvTwoBillToList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvTwoBillToList.ClearSelection();
        }

        /// <summary>
        /// Inside the bill-to list, Up and Down move the selection one row. Return copies cells 0
        /// and 1 of the current row into the ID and name boxes, hides the list and moves focus on.
        /// Escape returns to the ID box with its text selected, so typing replaces it.
        /// </summary>
        private void dgvTwoBillToList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                moveTwoBillToLedgerUp();
            }

            if (e.KeyCode == Keys.Down)
            {
                moveTwoBillToLedgerDown();
            }

            if (e.KeyCode == Keys.Return)
            {
                if (dgvTwoBillToList.Rows.Count > 0)
                {
                    txtTWOBILLTOID.Text = dgvTwoBillToList.Rows[dgvTwoBillToList.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                    txtTWOBILLTONAME.Text = dgvTwoBillToList.Rows[dgvTwoBillToList.CurrentCell.RowIndex].Cells[1].FormattedValue.ToString();
                    dgvTwoBillToList.Visible = false;

                    // The next field depends on rbtnTWONEW, the same as when Return is pressed in
                    // the text box.
                    if (rbtnTWONEW.Checked == true)
                    {
                        cmbTWOENTRYTYPE.Focus();
                    }
                    else
                    {
                        cmbTWOMONTH.Focus();
                    }
                }
            }

            if (e.KeyCode == Keys.Escape)
            {
                txtTWOBILLTOID.Select(0, txtTWOBILLTOID.Text.Trim().Length);
                txtTWOBILLTOID.Focus();
            }
        }

        /// <summary>
        /// Selects the row above the selected one. On row 0, or with no row selected, nothing
        /// changes. Only the selection moves, not CurrentCell, and any exception is caught and
        /// dropped.
        /// </summary>
        private void moveTwoBillToLedgerUp()
        {
            try
            {
                if (dgvTwoBillToList.RowCount > 0 && dgvTwoBillToList.SelectedRows.Count > 0)
                {
                    int td = dgvTwoBillToList.Rows.Count;
                    int ind = dgvTwoBillToList.SelectedCells[0].OwningRow.Index;

                    if (ind == 0)
                    {
                        return;
                    }

                    dgvTwoBillToList.ClearSelection();
                    dgvTwoBillToList.Rows[ind - 1].Selected = true;
                    
                }
            }
            catch (Exception sq)
            {
                sq.ToString();
            }
        }

        /// <summary>
        /// Selects the row below the selected one. On the last row, index Rows.Count - 1, or with
        /// nothing selected, nothing changes. In a 3-row list, row 2 stays where it is.
        /// </summary>
        private void moveTwoBillToLedgerDown()
        {
            try
            {
                if (dgvTwoBillToList.RowCount > 0 && dgvTwoBillToList.SelectedRows.Count > 0)
                {
                    int td = dgvTwoBillToList.Rows.Count;
                    int ind = dgvTwoBillToList.SelectedCells[0].OwningRow.Index;

                    if (ind == td - 1)
                    {
                        return;
                    }

                    dgvTwoBillToList.ClearSelection();

                    dgvTwoBillToList.Rows[ind + 1].Selected = true;
                    
                }
            }
            catch (Exception sq)
            {
                sq.ToString();
            }
        }

        /// <summary>
        /// Typing hides the tooltip shown on the vehicle number box, if one is showing.
        /// </summary>
        private void txtTWOVEHICLENO_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(this.txtTWOVEHICLENO);
        }

        /// <summary>
        /// Works like the bill-to box but on dgvTwoVehOwnerList. Down steps into the list, and
        /// Return takes row 0, copying cell 0 as the vehicle number and cell 1 as the vehicle type,
        /// then hides the list and moves to the from-location box.
        /// </summary>
        private void txtTWOVEHICLENO_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                ActiveControl = dgvTwoVehOwnerList;
                if (dgvTwoVehOwnerList.RowCount > 0 && dgvTwoVehOwnerList.SelectedRows.Count > 0)
                {
                    int td = dgvTwoVehOwnerList.Rows.Count;
                    int ind = dgvTwoVehOwnerList.SelectedCells[0].OwningRow.Index;
                    if (ind == td - 1)
                    {
                        return;
                    }
                    dgvTwoVehOwnerList.ClearSelection();

                    dgvTwoVehOwnerList.Rows[ind + 1].Selected = true;
                    dgvTwoVehOwnerList.CurrentCell = dgvTwoVehOwnerList.Rows[ind + 1].Cells[0];
                }
            }

            if (e.KeyCode == Keys.Return)
            {
                if (dgvTwoVehOwnerList.Visible == true)
                {
                    if (dgvTwoVehOwnerList.Rows.Count > 0)
                    {
                        txtTWOVEHICLENO.Text = dgvTwoVehOwnerList.Rows[0].Cells[0].FormattedValue.ToString();
                        txtTWOVEHICLETYPE.Text = dgvTwoVehOwnerList.Rows[0].Cells[1].FormattedValue.ToString();

                        dgvTwoVehOwnerList.Focus();
                        dgvTwoVehOwnerList.Visible = false;
                        txtTWOFROMLOCATION.Focus();
                    }
                }
            }
        }

        private void txtTWOVEHICLENO_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == (Keys.Tab | Keys.Shift))
            {
                dgvTwoVehOwnerList.Visible = false;
            }
        }

        /// <summary>
        /// Queries vehicles after each key release. The list is shown only when matches come back,
        /// with row 0 selected and current, and an empty box unbinds and hides it.
        /// </summary>
        private void txtTWOVEHICLENO_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtTWOVEHICLENO.Text.Trim()))
            {
                dgvTwoVehOwnerList.Visible = true;
                dgvTwoVehOwnerList.DataSource = PopulateVehicleNoDataGridView();
                dgvTwoVehOwnerList.Visible = dgvTwoVehOwnerList.Rows.Count > 0;
                if (dgvTwoVehOwnerList.Rows.Count > 0)
                {
                    dgvTwoVehOwnerList.Rows[0].Selected = true;
                    dgvTwoVehOwnerList.CurrentCell = dgvTwoVehOwnerList.Rows[0].Cells[0];
                }
            }
            else
            {
                dgvTwoVehOwnerList.DataSource = null;
                dgvTwoVehOwnerList.Visible = false;
            }
        }

        private DataTable PopulateVehicleNoDataGridView()
        {
            try
            {
                if (!String.IsNullOrEmpty(txtTWOVEHICLENO.Text.Trim()))
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    da.SelectCommand.Parameters.AddWithValue("@Action", "VEHICLE");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtTWOVEHICLENO.Text.Trim());
                    dt = new DataTable();
                    da.Fill(dt);
                    return dt;
                }
                else
                {
                    return null;
                }
            }
            catch (SqlException ex)
            {
                return null;
            }
            finally
            {
                con.Close();
            }
        }

        private void txtTWOVEHICLENO_Leave(object sender, EventArgs e)
        {
        }

        private void dgvTwoVehOwnerList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvTwoVehOwnerList.ClearSelection();
        }

        /// <summary>
        /// Up and Down step through the vehicle list. Return copies the current row's number and
        /// type and moves to the from-location box. Escape goes back to the vehicle box with its
        /// text selected.
        /// </summary>
        private void dgvTwoVehOwnerList_KeyDown(object sender, KeyEventArgs e)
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
                if (dgvTwoVehOwnerList.Rows.Count > 0)
                {
                    txtTWOVEHICLENO.Text = dgvTwoVehOwnerList.Rows[dgvTwoVehOwnerList.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                    txtTWOVEHICLETYPE.Text = dgvTwoVehOwnerList.Rows[dgvTwoVehOwnerList.CurrentCell.RowIndex].Cells[1].FormattedValue.ToString();
                    dgvTwoVehOwnerList.Visible = false;
                    txtTWOFROMLOCATION.Focus();
                }
            }

            if (e.KeyCode == Keys.Escape)
            {
                txtTWOVEHICLENO.Select(0, txtTWOVEHICLENO.Text.Trim().Length);
                txtTWOVEHICLENO.Focus();
            }
        }

        /// <summary>
        /// Uses the same bounds as moveTwoBillToLedgerUp on the vehicle list: row 0 stays,
        /// otherwise the previous row is selected.
        /// </summary>
        private void moveVNumberLedgerUp()
        {
            try
            {
                if (dgvTwoVehOwnerList.RowCount > 0 && dgvTwoVehOwnerList.SelectedRows.Count > 0)
                {
                    int td = dgvTwoVehOwnerList.Rows.Count;
                    int ind = dgvTwoVehOwnerList.SelectedCells[0].OwningRow.Index;

                    if (ind == 0)
                    {
                        return;
                    }

                    dgvTwoVehOwnerList.ClearSelection();
                    dgvTwoVehOwnerList.Rows[ind - 1].Selected = true;
                }
            }
            catch (Exception sq)
            {
                sq.ToString();
            }
        }

        /// <summary>
        /// On the last vehicle row nothing changes, otherwise the next row is selected. Nothing
        /// happens when no row is selected.
        /// </summary>
        private void moveVNumberLedgerDown()
        {
            try
            {
                if (dgvTwoVehOwnerList.RowCount > 0 && dgvTwoVehOwnerList.SelectedRows.Count > 0)
                {
                    int td = dgvTwoVehOwnerList.Rows.Count;
                    int ind = dgvTwoVehOwnerList.SelectedCells[0].OwningRow.Index;

                    if (ind == td - 1)
                    {
                        return;
                    }

                    dgvTwoVehOwnerList.ClearSelection();

                    dgvTwoVehOwnerList.Rows[ind + 1].Selected = true;
                }
            }
            catch (Exception sq)
            {
                sq.ToString();
            }
        }

        private void txtTWOFROMLOCATION_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(this.txtTWOFROMLOCATION);
        }

        /// <summary>
        /// Down steps into the from-location list. Return copies only cell 0 of row 0 into the box,
        /// hides the list and moves to the to-location box.
        /// </summary>
        private void txtTWOFROMLOCATION_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                ActiveControl = dgvTwoFromLocation;
                if (dgvTwoFromLocation.RowCount > 0 && dgvTwoFromLocation.SelectedRows.Count > 0)
                {
                    int td = dgvTwoFromLocation.Rows.Count;
                    int ind = dgvTwoFromLocation.SelectedCells[0].OwningRow.Index;
                    if (ind == td - 1)
                    {
                        return;
                    }
                    dgvTwoFromLocation.ClearSelection();

                    dgvTwoFromLocation.Rows[ind + 1].Selected = true;
                    dgvTwoFromLocation.CurrentCell = dgvTwoFromLocation.Rows[ind + 1].Cells[0];
                }
            }

            if (e.KeyCode == Keys.Return)
            {
                if (dgvTwoFromLocation.Visible == true)
                {
                    if (dgvTwoFromLocation.Rows.Count > 0)
                    {
                        txtTWOFROMLOCATION.Text = dgvTwoFromLocation.Rows[0].Cells[0].FormattedValue.ToString();

                        dgvTwoFromLocation.Focus();
                        dgvTwoFromLocation.Visible = false;
                        txtTWOTOLOCATION.Focus();
                    }
                }
            }
        }

        private void txtTWOFROMLOCATION_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == (Keys.Tab | Keys.Shift))
            {
                dgvTwoFromLocation.Visible = false;
            }
        }

        /// <summary>
        /// Queries from-locations after each key release. The list stays visible only when rows
        /// come back, and an empty box unbinds and hides it.
        /// </summary>
        private void txtTWOFROMLOCATION_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtTWOFROMLOCATION.Text.Trim()))
            {
                dgvTwoFromLocation.Visible = true;
                dgvTwoFromLocation.DataSource = PopulateFromLocationDataGridView();
                dgvTwoFromLocation.Visible = dgvTwoFromLocation.Rows.Count > 0;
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
                if (!String.IsNullOrEmpty(txtTWOFROMLOCATION.Text.Trim()))
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    da.SelectCommand.Parameters.AddWithValue("@Action", "FROMLOCATION");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtTWOFROMLOCATION.Text.Trim());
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
            catch (SqlException ex)
            {
                return null;
            }
            finally
            {
                con.Close();
            }
        }

        private void txtTWOFROMLOCATION_Leave(object sender, EventArgs e)
        {
        }

        private void dgvTwoFromLocation_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvTwoFromLocation.ClearSelection();
        }

        /// <summary>
        /// Up and Down move through the from-location list. Return copies cell 0 of the current row
        /// and moves to the to-location box. Escape goes back to the box with its text selected.
        /// </summary>
        private void dgvTwoFromLocation_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                moveFromLocationLedgerUp();
            }

            if (e.KeyCode == Keys.Down)
            {
                moveFromLocationLedgerDown();
            }

            if (e.KeyCode == Keys.Return)
            {
                if (dgvTwoFromLocation.Rows.Count > 0)
                {
                    txtTWOFROMLOCATION.Text = dgvTwoFromLocation.Rows[dgvTwoFromLocation.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                    dgvTwoFromLocation.Visible = false;
                    txtTWOTOLOCATION.Focus();
                }
            }

            if (e.KeyCode == Keys.Escape)
            {
                txtTWOFROMLOCATION.Select(0, txtTWOFROMLOCATION.Text.Trim().Length);
                txtTWOFROMLOCATION.Focus();
            }
        }

        /// <summary>
        /// Selects the previous from-location row. It stops at row 0 and does nothing when no row
        /// is selected.
        /// </summary>
        private void moveFromLocationLedgerUp()
        {
            try
            {
                if (dgvTwoFromLocation.RowCount > 0 && dgvTwoFromLocation.SelectedRows.Count > 0)
                {
                    int td = dgvTwoFromLocation.Rows.Count;
                    int ind = dgvTwoFromLocation.SelectedCells[0].OwningRow.Index;

                    if (ind == 0)
                    {
                        return;
                    }
                    dgvTwoFromLocation.ClearSelection();

                    dgvTwoFromLocation.Rows[ind - 1].Selected = true;
                }
            }
            catch (Exception sq)
            {
                sq.ToString();
            }
        }

        /// <summary>
        /// Selects the next from-location row. It stops at the last row and does nothing when no
        /// row is selected.
        /// </summary>
        private void moveFromLocationLedgerDown()
        {
            try
            {
                if (dgvTwoFromLocation.RowCount > 0 && dgvTwoFromLocation.SelectedRows.Count > 0)
                {
                    int td = dgvTwoFromLocation.Rows.Count;
                    int ind = dgvTwoFromLocation.SelectedCells[0].OwningRow.Index;

                    if (ind == td - 1)
                    {
                        return;
                    }
                    dgvTwoFromLocation.ClearSelection();

                    dgvTwoFromLocation.Rows[ind + 1].Selected = true;
                }
            }
            catch (Exception sq)
            {
                sq.ToString();
            }
        }

        private void txtTWOTOLOCATION_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(this.txtTWOTOLOCATION);
        }

        /// <summary>
        /// Down steps into the to-location list. Return copies cell 0 of row 0, hides the list and
        /// moves focus to the material box.
        /// </summary>
        private void txtTWOTOLOCATION_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                ActiveControl = dgvTwoToLocation;
                if (dgvTwoToLocation.RowCount > 0 && dgvTwoToLocation.SelectedRows.Count > 0)
                {
                    int td = dgvTwoToLocation.Rows.Count;
                    int ind = dgvTwoToLocation.SelectedCells[0].OwningRow.Index;
                    if (ind == td - 1)
                    {
                        return;
                    }
                    dgvTwoToLocation.ClearSelection();

                    dgvTwoToLocation.Rows[ind + 1].Selected = true;
                    dgvTwoToLocation.CurrentCell = dgvTwoToLocation.Rows[ind + 1].Cells[0];
                }
            }

            if (e.KeyCode == Keys.Return)
            {
                if (dgvTwoToLocation.Visible == true)
                {
                    if (dgvTwoToLocation.Rows.Count > 0)
                    {
                        txtTWOTOLOCATION.Text = dgvTwoToLocation.Rows[0].Cells[0].FormattedValue.ToString();

                        dgvTwoToLocation.Focus();
                        dgvTwoToLocation.Visible = false;
                        txtTWOMATERIAL.Focus();
                    }
                }
            }
        }

        private void txtTWOTOLOCATION_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == (Keys.Tab | Keys.Shift))
            {
                dgvTwoToLocation.Visible = false;
            }
        }

        /// <summary>
        /// Queries to-locations after each key release. The list is shown only when matches come
        /// back, with row 0 selected and current.
        /// </summary>
        private void txtTWOTOLOCATION_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtTWOTOLOCATION.Text.Trim()))
            {
                dgvTwoToLocation.Visible = true;
                dgvTwoToLocation.DataSource = PopulateToLocationDataGridView();
                dgvTwoToLocation.Visible = dgvTwoToLocation.Rows.Count > 0;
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
                if (!String.IsNullOrEmpty(txtTWOTOLOCATION.Text.Trim()))
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    da.SelectCommand.Parameters.AddWithValue("@Action", "TOLOCATION");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtTWOTOLOCATION.Text.Trim());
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
            catch (SqlException ex)
            {
                return null;
            }
            finally
            {
                con.Close();
            }
        }

        private void txtTWOTOLOCATION_Leave(object sender, EventArgs e)
        {
        }

        private void dgvTwoToLocation_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvTwoToLocation.ClearSelection();
        }

        /// <summary>
        /// Return copies cell 0 of the current to-location row and moves to the material box.
        /// Escape goes back to the box with its text selected.
        /// </summary>
        private void dgvTwoToLocation_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                moveToLocationLedgerUp();
            }

            if (e.KeyCode == Keys.Down)
            {
                moveToLocationLedgerDown();
            }

            if (e.KeyCode == Keys.Return)
            {
                if (dgvTwoToLocation.Rows.Count > 0)
                {
                    txtTWOTOLOCATION.Text = dgvTwoToLocation.Rows[dgvTwoToLocation.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                    dgvTwoToLocation.Visible = false;
                    txtTWOMATERIAL.Focus();
                }
            }

            if (e.KeyCode == Keys.Escape)
            {
                txtTWOTOLOCATION.Select(0, txtTWOTOLOCATION.Text.Trim().Length);
                txtTWOTOLOCATION.Focus();
            }
        }

        /// <summary>
        /// Selects the previous to-location row. On row 0, or with nothing selected, the selection
        /// stays as it is.
        /// </summary>
        private void moveToLocationLedgerUp()
        {
            try
            {
                if (dgvTwoToLocation.RowCount > 0 && dgvTwoToLocation.SelectedRows.Count > 0)
                {
                    int td = dgvTwoToLocation.Rows.Count;
                    int ind = dgvTwoToLocation.SelectedCells[0].OwningRow.Index;
                    if (ind == 0)
                    {
                        return;
                    }

                    dgvTwoToLocation.ClearSelection();
                    dgvTwoToLocation.Rows[ind - 1].Selected = true;
                }
            }
            catch (Exception sq)
            {
                sq.ToString();
            }
        }
    }
}
