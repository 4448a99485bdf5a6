/*
 * Handles the PCF rack tab of the bill form: it checks the freight rate typed in, totals the grid
 * rows and turns the grand amount into a rounded net payable. Totals feed a chain of four steps.
 * CALCULATEBELOWABOVEONE adds or subtracts a percentage to give gtotalONE, and its round-off
 * writes txtONEGTOTAL. CALCULATETDSONE reads that text to give tamountONE, and its round-off
 * writes txtONETAMOUNT. Both round-off steps reuse subtotalONE, getroundvalueONE and valuesONE, so
 * the steps must run in that order. The bill-to and material boxes re-query a stored procedure on
 * each key release, and Down or Return moves into or picks from the list of matches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLRACK : Form
    {
        /// <summary>
        /// Runs when focus leaves the rate box. A lone "." is rejected, the tooltip is shown and
        /// focus is pulled back with the text selected, so the user must correct it before moving
        /// on.
        /// </summary>
        private void txtONEPMTFAIR_Leave(object sender, EventArgs e)
        {
            if (txtONEPMTFAIR.Text.Trim().Equals(".")) // only dot will be blocked
            {
                toolTip.ToolTipTitle = "WRONG INPUT";
                toolTip.Show("ONLY DOT IS NOT ALLOWED", txtONEPMTFAIR);
                txtONEPMTFAIR.Focus();
                txtONEPMTFAIR.SelectAll();
                return;
            }
            // Catches a number that ends in a point, such as "40." ("40.5" and "40" pass). No
            // return is needed because nothing follows this check.
            if (System.Text.RegularExpressions.Regex.IsMatch(txtONEPMTFAIR.Text.Trim(), @"^\d+\.$"))
            {
                toolTip.ToolTipTitle = "WRONG INPUT";
                toolTip.Show("PLEASE ENTER A VALUE AFTER THE DECIMAL POINT", txtONEPMTFAIR);
                txtONEPMTFAIR.Focus();
                txtONEPMTFAIR.SelectAll();
            }
        }

        /// <summary>
        /// Recomputes the line amount as weight × rate, to two decimals. For example, weight 12.5
        /// and rate 40 give "500.00". An empty weight or rate gives "0". If either box does not
        /// parse (a lone "." while typing, say), the catch leaves both amount boxes holding their
        /// previous values.
        /// </summary>
        private void txtONEPMTFAIR_TextChanged(object sender, EventArgs e)
        {
            try
            {
                txtONEPMTAMOUNT.Text = string.IsNullOrEmpty(txtONEWEIGHT.Text.Trim()) ? "0" :
                                       string.IsNullOrEmpty(txtONEPMTFAIR.Text.Trim()) ? "0" :
                                       (Convert.ToDouble(txtONEWEIGHT.Text.Trim()) * Convert.ToDouble(txtONEPMTFAIR.Text.Trim())).ToString("0.00");
                // The gross amount box mirrors the line amount, so a row always starts with the
                // two equal.
                txtONEGAMOUNT.Text = string.IsNullOrEmpty(txtONEPMTAMOUNT.Text.Trim()) ? "0" : txtONEPMTAMOUNT.Text.Trim();
            }
            catch { }
        }

        /// <summary>
        /// Swallows Delete so the add/subtract sign cannot be erased.
        /// </summary>
        private void cmbONEOTHCHGAL_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Every typed character is swallowed, so the combo's text can only change by choosing one
        /// of its items.
        /// </summary>
        private void cmbONEOTHCHGAL_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// A sign change alters gtotalONE, and every later total depends on it, so the whole chain
        /// reruns in dependency order.
        /// </summary>
        private void cmbONEOTHCHGAL_TextChanged(object sender, EventArgs e)
        {
            CALCULATEBELOWABOVEONE();
            CALCULATEBELOWABOVEROUNDOFFONE();
            CALCULATETDSONE();
            CALCULATETDSROUNDOFFONE();
        }

        /// <summary>
        /// Lets through only digits, control keys such as Backspace, and one decimal point.
        /// </summary>
        private void txtONEEXTRALABEL1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                // The check runs on the current text, so after "2.5" a second "." is refused. A
                // leading "." is still accepted, and until more digits follow, the percentage
                // steps fail to parse and keep their old results.
                if (txtONEEXTRALABEL1.Text.Trim().Contains("."))
                {
                    e.Handled = true;
                    return;
                }
            }
            else if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The percentage changes the adjusted total, so all four steps rerun, not only the TDS
        /// pair.
        /// </summary>
        private void txtONEEXTRALABEL1_TextChanged(object sender, EventArgs e)
        {
            CALCULATEBELOWABOVEONE();
            CALCULATEBELOWABOVEROUNDOFFONE();
            CALCULATETDSONE();
            CALCULATETDSROUNDOFFONE();
        }
        /// <summary>
        /// Same rule as the percentage box: digits, control keys and at most one decimal point.
        /// </summary>
        private void txtONETDSPER_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                if (txtONETDSPER.Text.Trim().Contains("."))
                {
                    e.Handled = true;
                    return;
                }
            }
            else if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The TDS rate only affects the steps after txtONEGTOTAL, so the adjusted total and its
        /// round-off are not recomputed here.
        /// </summary>
        private void txtONETDSPER_TextChanged(object sender, EventArgs e)
        {
            CALCULATETDSONE();
            CALCULATETDSROUNDOFFONE();
        }
        /// <summary>
        /// Sums the bag, weight, rent, loading and amount columns over every grid row, then reruns
        /// the whole adjustment, TDS and rounding chain. A cell that does not parse throws, and the
        /// catch reports it and leaves the totals partly updated.
        /// </summary>
        private void GETTOTALONE()
        {
            try
            {
                // Totals are reset first because they are fields that persist between calls.
                // Without this, each recalculation would add onto the last one.
                gbagONE = 0; gweightONE = 0.00; grentONE = 0.00; gloadingONE = 0.00; gamountONE = 0.00;
                for (int i = 0; i < dgvPCFRACK.Rows.Count; i++)
                {
                    // Columns used are 10 bags (whole numbers), 11 weight, 14 rent, 16 loading and
                    // 19 amount. These are the same positions the double-click handler reads when
                    // it loads a row for editing.
                    gbagONE += Convert.ToInt32(dgvPCFRACK.Rows[i].Cells[10].FormattedValue.ToString());
                    gweightONE += Convert.ToDouble(dgvPCFRACK.Rows[i].Cells[11].FormattedValue.ToString());
                    grentONE += Convert.ToDouble(dgvPCFRACK.Rows[i].Cells[14].FormattedValue.ToString());
                    gloadingONE += Convert.ToDouble(dgvPCFRACK.Rows[i].Cells[16].FormattedValue.ToString());
                    gamountONE += Convert.ToDouble(dgvPCFRACK.Rows[i].Cells[19].FormattedValue.ToString());
                }
                txtONETOTBAG.Text = gbagONE.ToString();
                txtONETOTWEIGHT.Text = gweightONE.ToString();
                txtONETOTRENT.Text = grentONE.ToString();
                txtONETOTAMOUNT.Text = gamountONE.ToString();
                // Writes a first value for the grand total. The round-off step below overwrites
                // it, so this raw figure stays only if that step fails.
                txtONEGTOTAL.Text = gamountONE.ToString("0.00");
                // These four calls must run in this order. Each reads what the one before it left
                // in a field or text box.
                CALCULATEBELOWABOVEONE();
                CALCULATEBELOWABOVEROUNDOFFONE();
                CALCULATETDSONE();
                CALCULATETDSROUNDOFFONE();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "TOTAL", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Counts distinct challan numbers in column 3, so several rows from one challan count
        /// once. For example, challans A, A and B give 2. An empty grid shows "0".
        /// </summary>
        private void GETGTCOUNTONE()
        {
            if (dgvPCFRACK.Rows.Count > 0)
            {
                HashSet<string> uniqueChallanList = new HashSet<string>();
                // Count unique values
                foreach (DataGridViewRow row in dgvPCFRACK.Rows)
                {
                    // Cells whose formatted value is null are skipped rather than counted as a
                    // key.
                    if (row.Cells[3].FormattedValue != null)
                    {
                        uniqueChallanList.Add(row.Cells[3].FormattedValue.ToString());
                    }
                }

                txtONETOTCHALLAN.Text = uniqueChallanList.Count.ToString();
            }
            else
            {
                txtONETOTCHALLAN.Text = "0";
            }
        }
        /// <summary>
        /// Moves the selection and current cell to the last grid row, for example just after a row
        /// is appended.
        /// </summary>
        private void GETGSELECTONE()
        {
            if (dgvPCFRACK.Rows.Count > 0)
            {
                int lastRowIndex = dgvPCFRACK.Rows.Count - 1;
                dgvPCFRACK.Rows[lastRowIndex].Selected = true;
                dgvPCFRACK.CurrentCell = dgvPCFRACK.Rows[lastRowIndex].Cells[0];

                if (dgvPCFRACK.Rows.Count > 1)
                {
                    // When there is more than one row, the view is nudged down by one row from its
                    // current first visible row.
                    dgvPCFRACK.FirstDisplayedScrollingRowIndex = dgvPCFRACK.FirstDisplayedScrollingRowIndex + 1;
                }
            }
        }
        /// <summary>
        /// Clears the entry boxes for a new row and puts the cursor back on the challan number. The
        /// bill date is not cleared.
        /// </summary>
        private void GETDRESETONE()
        {
            txtONECHALLANNO.Text = ""; txtONEVEHICLENO.Text = ""; txtONEVEHICLETYPE.Text = ""; txtONEFROMLOCATION.Text = ""; txtONETOLOCATION.Text = ""; txtONEMATERIAL.Text = ""; txtONEBAGKG.Text = ""; txtONEBAGS.Text = "";
            // If the rate box's change handler is attached, clearing the rate writes "0" into both
            // amount boxes. The two clears that follow it are what leave those boxes blank.
            txtONEWEIGHT.Text = ""; txtONEDISTKM.Text = ""; txtONEPMTFAIR.Text = ""; txtONEPMTAMOUNT.Text = ""; txtONEGAMOUNT.Text = "";
            // rowindexONE is set to -1, a value no grid row index can have.
            rowindexONE = -1; txtONECHALLANNO.Focus(); txtONECHALLANNO.SelectAll();
        }
        /// <summary>
        /// Works out the extra charge as a percentage of gamountONE and applies it. For example,
        /// amount 10000 with 2.5 gives an extra charge of "250.00".
        /// </summary>
        private void CALCULATEBELOWABOVEONE()
        {
            try
            {
                txtONEOTHCHG.Text = string.IsNullOrEmpty(txtONEEXTRALABEL1.Text.Trim()) ? "0" :
                          string.IsNullOrEmpty(gamountONE.ToString()) ? "0" :
                          ((gamountONE * Convert.ToDouble(txtONEEXTRALABEL1.Text.Trim())) / 100).ToString("0.00");
                // With no percentage, gtotalONE is simply gamountONE. With "+" it becomes 10000 +
                // 250 = 10250. Any other sign text subtracts, giving 9750. If the percentage fails
                // to parse, the line above throws first, so both outputs keep their earlier
                // values.
                gtotalONE = string.IsNullOrEmpty(txtONEEXTRALABEL1.Text.Trim()) ? (string.IsNullOrEmpty(gamountONE.ToString()) ? 0 : gamountONE) :
                            string.IsNullOrEmpty(gamountONE.ToString()) ? 0 : cmbONEOTHCHGAL.Text.Trim() == "+" ?
                            gamountONE + (gamountONE * Convert.ToDouble(txtONEEXTRALABEL1.Text.Trim()) / 100)
                             : gamountONE - (gamountONE * Convert.ToDouble(txtONEEXTRALABEL1.Text.Trim()) / 100);
            }
            catch { }
        }
        /// <summary>
        /// Rounds gtotalONE according to valuetype and roundvalue, which are not set in these
        /// methods. It reports both the rounded total and the signed round-off difference.
        /// </summary>
        private void CALCULATEBELOWABOVEROUNDOFFONE()
        {
            try
            {
                //CALCULATE ROUNDOFF
                string[] roundvalues = gtotalONE.ToString("0.00").Split('.');
                // The "0.00" format always yields two decimals, so the part after the point is
                // read as a whole number of hundredths, from 0 to 99. For example, 10250.37 gives
                // 37.
                valuesONE = Convert.ToDouble(roundvalues[1]);

                // The formatting rounds to two places, so 10250.999 becomes "10251.00". That reads
                // as 0 hundredths, and the total becomes 10251 with no round-off.
                if (valuesONE == 0)  //if after decimal 00 is there
                {
                    subtotalONE = Convert.ToDouble(roundvalues[0]);
                    getroundvalueONE = 0;
                }
                else
                {
                    // "Low" only rounds down. Hundredths below roundvalue are dropped: with
                    // roundvalue 50, 10250.37 becomes 10250 and the round-off is -0.37. At or
                    // above roundvalue, the total is left unchanged.
                    if (valuetype == "Low")
                    {
                        if (valuesONE < roundvalue)
                        {
                            subtotalONE = Math.Floor(gtotalONE);
                            getroundvalueONE = -valuesONE / 100;
                        }
                        else
                        {
                            subtotalONE = gtotalONE;
                            getroundvalueONE = 0;
                        }
                    }
                    else if (valuetype == "Both")
                    {
                        // "Both" rounds to a whole number either way. With roundvalue 50, 10250.37
                        // goes down with -0.37, and 10250.62 goes up to 10251 with (100 - 62) /
                        // 100 = 0.38.
                        if (valuesONE < roundvalue)
                        {
                            subtotalONE = Math.Floor(gtotalONE);
                            getroundvalueONE = -valuesONE / 100;
                        }
                        else
                        {
                            subtotalONE = Math.Ceiling(gtotalONE);
                            getroundvalueONE = (100 - valuesONE) / 100;
                        }
                    }
                    else if (valuetype == "High")
                    {
                        // "High" uses >=, so hundredths equal to roundvalue round up. Below
                        // roundvalue the total is kept. Any other valuetype leaves the total
                        // unrounded.
                        if (valuesONE >= roundvalue)
                        {
                            subtotalONE = Math.Ceiling(gtotalONE);
                            getroundvalueONE = (100 - valuesONE) / 100;
                        }
                        else
                        {
                            subtotalONE = gtotalONE;
                            getroundvalueONE = 0;
                        }
                    }
                    else
                    {
                        //NO VALUES
                        subtotalONE = gtotalONE;
                        getroundvalueONE = 0;
                    }
                }
                //STORE SUBTOTAL AND ROUNDOFF VALUES TO TEXTBOX
                txtONEGROUNDOFF.Text = getroundvalueONE.ToString("0.00");
                // The TDS round-off reuses the same fields and overwrites them, so only these two
                // text boxes keep this step's result.
                txtONEGTOTAL.Text = subtotalONE.ToString("0.00");
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Works out TDS on the rounded grand total text, not on gtotalONE. This is why the
        /// round-off must run before it.
        /// </summary>
        private void CALCULATETDSONE()
        {
            try
            {
                txtONETDSAMT.Text = string.IsNullOrEmpty(txtONETDSPER.Text.Trim()) ? "0" :
                                    string.IsNullOrEmpty(txtONEGTOTAL.Text.Trim()) ? "0" :
                                    ((Convert.ToDouble(txtONEGTOTAL.Text.Trim()) * Convert.ToDouble(txtONETDSPER.Text.Trim())) / 100).ToString("0.00");
                // The net amount is the grand total less TDS. For example, 10250.00 at 1.5% gives
                // TDS "153.75" and a net of 10096.25. With no TDS rate the net equals the grand
                // total, and with no grand total it is 0. A rate of "." throws and leaves the old
                // values.
                tamountONE = string.IsNullOrEmpty(txtONETDSPER.Text.Trim()) ? (string.IsNullOrEmpty(txtONEGTOTAL.Text.Trim()) ? 0 : Convert.ToDouble(txtONEGTOTAL.Text.Trim()))
                                             : string.IsNullOrEmpty(txtONEGTOTAL.Text.Trim()) ? 0 :
                    Convert.ToDouble(txtONEGTOTAL.Text.Trim()) - ((Convert.ToDouble(txtONEGTOTAL.Text.Trim()) * Convert.ToDouble(txtONETDSPER.Text.Trim())) / 100);
            }
            catch { }
        }
        /// <summary>
        /// Uses the same rounding rules as the grand total, applied to the net amount. With "Both"
        /// and roundvalue 50, 10096.25 becomes 10096 with a round-off of -0.25.
        /// </summary>
        private void CALCULATETDSROUNDOFFONE()
        {
            try
            {
                //CALCULATE ROUNDOFF
                string[] roundvalues = tamountONE.ToString("0.00").Split('.');
                // This overwrites valuesONE left by the grand-total round-off. The grand-total
                // step has already used it, so the order is safe.
                valuesONE = Convert.ToDouble(roundvalues[1]);

                if (valuesONE == 0)  //if after decimal 00 is there
                {
                    subtotalONE = Convert.ToDouble(roundvalues[0]);
                    getroundvalueONE = 0;
                }
                else
                {
                    if (valuetype == "Low")
                    {
                        if (valuesONE < roundvalue)
                        {
                            subtotalONE = Math.Floor(tamountONE);
                            getroundvalueONE = -valuesONE / 100;
                        }
                        else
                        {
                            subtotalONE = tamountONE;
                            getroundvalueONE = 0;
                        }
                    }
                    else if (valuetype == "Both")
                    {
                        if (valuesONE < roundvalue)
                        {
                            subtotalONE = Math.Floor(tamountONE);
                            getroundvalueONE = -valuesONE / 100;
                        }
                        else
                        {
                            subtotalONE = Math.Ceiling(tamountONE);
                            getroundvalueONE = (100 - valuesONE) / 100;
                        }
                    }
                    else if (valuetype == "High")
                    {
                        if (valuesONE >= roundvalue)
                        {
                            subtotalONE = Math.Ceiling(tamountONE);
                            getroundvalueONE = (100 - valuesONE) / 100;
                        }
                        else
                        {
                            subtotalONE = tamountONE;
                            getroundvalueONE = 0;
                        }
                    }
                    else
                    {
                        //NO VALUES
                        subtotalONE = tamountONE;
                        getroundvalueONE = 0;
                    }
                }
                //STORE SUBTOTAL AND ROUNDOFF VALUES TO TEXTBOX
                txtONETROUNDOFF.Text = getroundvalueONE.ToString("0.00");
                // After this, subtotalONE and getroundvalueONE hold the net-amount figures, not
                // the grand-total ones.
                txtONETAMOUNT.Text = subtotalONE.ToString("0.00");
            }
            catch (Exception) { }
        }
        /// <summary>
        /// A click on column 0 of a data row deletes that row. The header row has index -1 and is
        /// excluded. Totals and the distinct challan count are then rebuilt from the remaining
        /// rows.
        /// </summary>
        private void dgvPCFRACK_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.RowIndex >= 0)
            {
                dgvPCFRACK.Rows.RemoveAt(e.RowIndex);
                GETTOTALONE();
                GETGTCOUNTONE();
            }
        }

        /// <summary>
        /// Double-clicking any of the columns from date (2) to bag size (9) copies the row into the
        /// entry boxes so it can be edited. Other columns are ignored.
        /// </summary>
        private void dgvPCFRACK_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) { return; }
            if (e.ColumnIndex == 2 || e.ColumnIndex == 3 || e.ColumnIndex == 4 || e.ColumnIndex == 5 || e.ColumnIndex == 6 || e.ColumnIndex == 7 || e.ColumnIndex == 8 || e.ColumnIndex == 9)
            {
                dateOneBilty.Text = dgvPCFRACK.Rows[e.RowIndex].Cells[2].FormattedValue.ToString();
                txtONECHALLANNO.Text = dgvPCFRACK.Rows[e.RowIndex].Cells[3].FormattedValue.ToString();
                txtONEVEHICLENO.Text = dgvPCFRACK.Rows[e.RowIndex].Cells[4].FormattedValue.ToString();
                txtONEVEHICLETYPE.Text = dgvPCFRACK.Rows[e.RowIndex].Cells[5].FormattedValue.ToString();
                txtONEFROMLOCATION.Text = dgvPCFRACK.Rows[e.RowIndex].Cells[6].FormattedValue.ToString();
                txtONETOLOCATION.Text = dgvPCFRACK.Rows[e.RowIndex].Cells[7].FormattedValue.ToString();
                txtONEMATERIAL.Text = dgvPCFRACK.Rows[e.RowIndex].Cells[8].FormattedValue.ToString();
                txtONEBAGKG.Text = dgvPCFRACK.Rows[e.RowIndex].Cells[9].FormattedValue.ToString();
                txtONEBAGS.Text = dgvPCFRACK.Rows[e.RowIndex].Cells[10].FormattedValue.ToString();
                // Weight is loaded before the rate, so a recalculation triggered by the rate uses
                // this row's weight.
                txtONEWEIGHT.Text = dgvPCFRACK.Rows[e.RowIndex].Cells[11].FormattedValue.ToString();
                txtONEDISTKM.Text = dgvPCFRACK.Rows[e.RowIndex].Cells[12].FormattedValue.ToString();
                txtONEPMTFAIR.Text = dgvPCFRACK.Rows[e.RowIndex].Cells[13].FormattedValue.ToString();
                // Setting the rate may recompute the amount boxes through its change handler.
                // These two lines then restore the grid's stored amount and gross amount.
                txtONEPMTAMOUNT.Text = dgvPCFRACK.Rows[e.RowIndex].Cells[14].FormattedValue.ToString();
                txtONEGAMOUNT.Text = dgvPCFRACK.Rows[e.RowIndex].Cells[19].FormattedValue.ToString();
                txtONEPMTFAIR.Focus();
            }
        }

        /// <summary>
        /// Binding a grid selects its first row, and clearing the selection leaves no row
        /// highlighted.
        /// </summary>
        private void dgvPCFRACK_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvPCFRACK.ClearSelection();
        }

        /// <summary>
        /// Typing hides any warning tooltip still shown on the box.
        /// </summary>
        private void txtONEBILLTOID_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtONEBILLTOID);
        }
        /// <summary>
        /// Down moves focus into the match list and advances the highlight by one row, stopping at
        /// the last row. After a lookup has selected row 0, one press selects row 1.
        /// </summary>
        private void txtONEBILLTOID_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                this.ActiveControl = dgvOneBillToList;
                if (dgvOneBillToList.RowCount > 0 && dgvOneBillToList.SelectedRows.Count > 0)
                {
                    int rowCount = dgvOneBillToList.Rows.Count;
                    // The row is taken from the first selected cell. The check above ensures a row
                    // is selected, so this index is valid.
                    int currentRowIndex = dgvOneBillToList.SelectedCells[0].OwningRow.Index;
                    if (currentRowIndex == rowCount - 1) { return; }
                    //Clear previous selection and select the next row below
                    dgvOneBillToList.ClearSelection();
                    dgvOneBillToList.Rows[currentRowIndex + 1].Selected = true;
                    dgvOneBillToList.CurrentCell = dgvOneBillToList.Rows[currentRowIndex + 1].Cells[0];
                }
            }
            // Return while the list is shown takes the first match (row 0), not the highlighted
            // row. Picking a highlighted row is done by the list's own Return handler.
            if (e.KeyCode == Keys.Return && dgvOneBillToList.Visible == true && dgvOneBillToList.Rows.Count > 0)
            {
                //FILL GRID VALUES
                txtONEBILLTOID.Text = dgvOneBillToList.Rows[0].Cells[0].FormattedValue.ToString();
                txtONEBILLTONAME.Text = dgvOneBillToList.Rows[0].Cells[1].FormattedValue.ToString();
                dgvOneBillToList.Focus();
                dgvOneBillToList.Visible = false;
                // Focus moves on to entry type when entering a new bill, and to the month
                // otherwise. Both the Return path here and the one in the list's handler do this.
                if (rbtnONENEW.Checked)
                {
                    cmbONEENTRYTYPE.Focus();
                }
                else
                {
                    cmbONEMONTH.Focus();
                }
            }
        }
        private void txtONEBILLTOID_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Keys.LButton | Keys.Back has the same value as Keys.Tab, so this matches Shift+Tab.
            // The list is hidden when the user tabs backwards out of the box.
            if (e.KeyData == (Keys.LButton | Keys.Back | Keys.Shift))
            {
                dgvOneBillToList.Visible = false;
            }
        }

        /// <summary>
        /// Each key release re-queries while the box has text, so the list follows every edit.
        /// </summary>
        private void txtONEBILLTOID_KeyUp(object sender, KeyEventArgs e)
        {
            //SHOW GRID WHILE IT HAS ROWS
            if (txtONEBILLTOID.Text.Trim() != "")
            {

                dgvOneBillToList.Visible = true;
                dgvOneBillToList.DataSource = PopulateBillToDataGridViewOne();
                // The list stays visible only if the query returned rows. A null result from the
                // lookup binds nothing and hides it.
                dgvOneBillToList.Visible = dgvOneBillToList.Rows.Count > 0;
                if (dgvOneBillToList.Rows.Count > 0)
                {
                    // The binding-complete handler clears the selection, so row 0 is reselected
                    // here. The Down and Return handlers then have a selected row to start from.
                    dgvOneBillToList.Rows[0].Selected = true;
                    dgvOneBillToList.CurrentCell = dgvOneBillToList.Rows[0].Cells[0];
                }
            }
            //HIDE
            else
            {
                // Unbinding on empty text drops the old matches so they cannot be picked later.
                dgvOneBillToList.DataSource = null;
                dgvOneBillToList.Visible = false;
            }

        }
        /// <summary>
        /// Runs the SP_LEDGERKEYUP procedure with action "LEDGER" and the trimmed box text as the
        /// search term. It returns the matches as a new table, or null when the box is empty or the
        /// query raises a SqlException.
        /// </summary>
        private DataTable PopulateBillToDataGridViewOne()
        {

            try
            {
                if (txtONEBILLTOID.Text.Trim() != "")
                {
                    //FETCH MATCHING LEDGER
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    da.SelectCommand.Parameters.AddWithValue("@Action", "LEDGER");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtONEBILLTOID.Text.Trim());
                    dt = new DataTable();
                    // Fill opens the connection itself if it is closed. The command, adapter and
                    // table are shared fields, and each call replaces them.
                    da.Fill(dt);
                    return dt;
                }
                return null;
            }
            catch (SqlException)
            {
                // A database error gives null, which hides the list instead of showing an error.
                // Other exception types are not caught here.
                return null;
            }
            finally
            {
                // Closes the connection on every path, including the early return and the error.
                con.Close();
            }
        }
        /// <summary>
        /// Clearing the ID also clears the name, so no name is left paired with a blank ID.
        /// </summary>
        private void txtONEBILLTOID_Leave(object sender, EventArgs e)
        {
            if (txtONEBILLTOID.Text.Trim() == "")
            {
                txtONEBILLTONAME.Text = "";
            }
        }

        /// <summary>
        /// Stops the grid from highlighting its first row after binding. The text box's key-up
        /// handler decides what is selected.
        /// </summary>
        private void dgvOneBillToList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvOneBillToList.ClearSelection();
        }

        /// <summary>
        /// Up and Down move the highlight. Return picks the row of the current cell, and Escape
        /// goes back to the text box.
        /// </summary>
        private void dgvOneBillToList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                moveOneBillToLedgerUp();
            }
            if (e.KeyCode == Keys.Down)
            {
                moveOneBillToLedgerDown();
            }
            if (e.KeyCode == Keys.Return)
            {
                if (dgvOneBillToList.Rows.Count > 0)
                {
                    // Column 0 is the ID and column 1 the display name.
                    txtONEBILLTOID.Text = (dgvOneBillToList.Rows[dgvOneBillToList.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString());
                    txtONEBILLTONAME.Text = (dgvOneBillToList.Rows[dgvOneBillToList.CurrentCell.RowIndex].Cells[1].FormattedValue.ToString());
                    dgvOneBillToList.Visible = false;
                    if (rbtnONENEW.Checked)
                    {
                        cmbONEENTRYTYPE.Focus();
                    }
                    else
                    {
                        cmbONEMONTH.Focus();
                    }
                }
            }
            if (e.KeyCode == Keys.Escape)
            {
                // Selects the box text when returning to it, so the next key typed replaces the
                // search term.
                txtONEBILLTOID.Select(0, txtONEBILLTOID.Text.Trim().Length);
                txtONEBILLTOID.Focus();
            }
        }
        /// <summary>
        /// Moves the highlight up one row, stopping at row 0. It does nothing when no row is
        /// selected, and any exception is swallowed.
        /// </summary>
        private void moveOneBillToLedgerUp()
        {
            try
            {
                if (dgvOneBillToList.RowCount > 0 && dgvOneBillToList.SelectedRows.Count > 0)
                {
                    //Gets the current selected cells row Index
                    int currentRowIndex = dgvOneBillToList.SelectedCells[0].OwningRow.Index;

                    //This is the limit on the grid, so it will not go above the first row
                    if (currentRowIndex == 0) { return; }

                    //Clear all the current selections of cells in the grid
                    dgvOneBillToList.ClearSelection();
                    //Select the row above the current selection
                    dgvOneBillToList.Rows[currentRowIndex - 1].Selected = true;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Moves the highlight down one row, stopping at the last row. Like the upward move, it
        /// needs an existing selection.
        /// </summary>
        private void moveOneBillToLedgerDown()
        {
            try
            {
                if (dgvOneBillToList.RowCount > 0 && dgvOneBillToList.SelectedRows.Count > 0)
                {
                    int rowCount = dgvOneBillToList.Rows.Count;

                    //Gets the current selected cells row Index
                    int currentRowIndex = dgvOneBillToList.SelectedCells[0].OwningRow.Index;

                    //This is the limit on the grid, so it will not go below the last row
                    if (currentRowIndex == rowCount - 1) { return; }

                    //Clear all the current selections of cells in the grid
                    dgvOneBillToList.ClearSelection();
                    //Select the row below the current selection
                    dgvOneBillToList.Rows[currentRowIndex + 1].Selected = true;
                }
            }
            catch (Exception)
            {
            }
        }

        //MATERIAL
        private void txtONEMATERIAL_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typing hides any tooltip left on the material box.
            toolTip.Hide(txtONEMATERIAL);
        }

        /// <summary>
        /// Down works as in the bill-to box: focus enters the material list and the highlight moves
        /// down one row, stopping at the end.
        /// </summary>
        private void txtONEMATERIAL_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                this.ActiveControl = dgvOneMaterialList;
                if (dgvOneMaterialList.RowCount > 0 && dgvOneMaterialList.SelectedRows.Count > 0)
                {
                    int rowCount = dgvOneMaterialList.Rows.Count;
                    int currentRowIndex = dgvOneMaterialList.SelectedCells[0].OwningRow.Index;
                    if (currentRowIndex == rowCount - 1) { return; }
                    //Clear previous selection and select the next row below
                    dgvOneMaterialList.ClearSelection();
                    dgvOneMaterialList.Rows[currentRowIndex + 1].Selected = true;
                    dgvOneMaterialList.CurrentCell = dgvOneMaterialList.Rows[currentRowIndex + 1].Cells[0];
                }
            }
            // Return takes the first material match. It fills the bag size from column 1 and moves
            // on to the bag size box.
            if (e.KeyCode == Keys.Return && dgvOneMaterialList.Visible == true && dgvOneMaterialList.Rows.Count > 0)
            {
                //FILL GRID VALUES
                txtONEMATERIAL.Text = dgvOneMaterialList.Rows[0].Cells[0].FormattedValue.ToString();
                txtONEBAGKG.Text = dgvOneMaterialList.Rows[0].Cells[1].FormattedValue.ToString();
                dgvOneMaterialList.Focus();
                dgvOneMaterialList.Visible = false;
                txtONEBAGKG.Focus();
            }
        }
        /// <summary>
        /// Hides the material list on Shift+Tab, as in the bill-to box.
        /// </summary>
        private void txtONEMATERIAL_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == (Keys.LButton | Keys.Back | Keys.Shift))
            {
                dgvOneMaterialList.Visible = false;
            }
        }
        /// <summary>
        /// Re-queries the material list on every key release while the box is not empty. An empty
        /// box unbinds and hides the list.
        /// </summary>
        private void txtONEMATERIAL_KeyUp(object sender, KeyEventArgs e)
        {
            //SHOW GRID WHILE IT HAS ROWS
            if (txtONEMATERIAL.Text.Trim() != "")
            {

                dgvOneMaterialList.Visible = true;
                dgvOneMaterialList.DataSource = PopulateMaterialDataGridViewOne();
                dgvOneMaterialList.Visible = dgvOneMaterialList.Rows.Count > 0;
                if (dgvOneMaterialList.Rows.Count > 0)
                {
                    dgvOneMaterialList.Rows[0].Selected = true;
                    // Selecting row 0 again after binding gives the Down and Return keys a
                    // starting row.
                    dgvOneMaterialList.CurrentCell = dgvOneMaterialList.Rows[0].Cells[0];
                }
            }
            //HIDE
            else
            {
                dgvOneMaterialList.DataSource = null;
                dgvOneMaterialList.Visible = false;
            }

        }
        /// <summary>
        /// Calls the same procedure with action "MATERIAL". The search is narrowed by the session
        /// and organization fields, so matches depend on the current session and firm. It returns
        /// null on an empty box or on a SqlException, and the connection is always closed.
        /// </summary>
        private DataTable PopulateMaterialDataGridViewOne()
        {
            try
            {
                if (txtONEMATERIAL.Text.Trim() != "")
                {
                    //FETCH MATCHING MATERIAL
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    da.SelectCommand.Parameters.AddWithValue("@Action", "MATERIAL");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtONEMATERIAL.Text.Trim());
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
        private void txtONEMATERIAL_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clears the highlight the grid sets when it binds, as for the bill-to list.
        /// </summary>
        private void dgvOneMaterialList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvOneMaterialList.ClearSelection();
        }

        /// <summary>
        /// Handles keys inside the material list in the same way as the bill-to list.
        /// </summary>
        private void dgvOneMaterialList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                moveOneMaterialLedgerUp();
            }
            if (e.KeyCode == Keys.Down)
            {
                moveOneMaterialLedgerDown();
            }
            if (e.KeyCode == Keys.Return)
            {
                if (dgvOneMaterialList.Rows.Count > 0)
                {
                    // Picking a row copies its name and bag size, hides the list and moves on to
                    // the bag size box.
                    txtONEMATERIAL.Text = (dgvOneMaterialList.Rows[dgvOneMaterialList.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString());
                    txtONEBAGKG.Text = (dgvOneMaterialList.Rows[dgvOneMaterialList.CurrentCell.RowIndex].Cells[1].FormattedValue.ToString());
                    dgvOneMaterialList.Visible = false;
                    txtONEBAGKG.Focus();
                }
            }
            if (e.KeyCode == Keys.Escape)
            {
                txtONEMATERIAL.Select(0, txtONEMATERIAL.Text.Trim().Length);
                txtONEMATERIAL.Focus();
            }
        }
        /// <summary>
        /// Moves the material highlight up one row, stopping at row 0. It needs a selected row, and
        /// exceptions are swallowed.
        /// </summary>
        private void moveOneMaterialLedgerUp()
        {
            try
            {
                if (dgvOneMaterialList.RowCount > 0 && dgvOneMaterialList.SelectedRows.Count > 0)
                {
                    //Gets the current selected cells row Index
                    int currentRowIndex = dgvOneMaterialList.SelectedCells[0].OwningRow.Index;

                    //This is the limit on the grid, so it will not go above the first row
                    if (currentRowIndex == 0) { return; }

                    //Clear all the current selections of cells in the grid
                    dgvOneMaterialList.ClearSelection();
                    //Select the row above the current selection
                    dgvOneMaterialList.Rows[currentRowIndex - 1].Selected = true;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Moves the material highlight down one row, stopping at the last row. It needs a selected
        /// row, and exceptions are swallowed.
        /// </summary>
        private void moveOneMaterialLedgerDown()
        {
            try
            {
                if (dgvOneMaterialList.RowCount > 0 && dgvOneMaterialList.SelectedRows.Count > 0)
                {
                    int rowCount = dgvOneMaterialList.Rows.Count;

                    //Gets the current selected cells row Index
                    int currentRowIndex = dgvOneMaterialList.SelectedCells[0].OwningRow.Index;

                    //This is the limit on the grid, so it will not go below the last row
                    if (currentRowIndex == rowCount - 1) { return; }

                    //Clear all the current selections of cells in the grid
                    dgvOneMaterialList.ClearSelection();
                    //Select the row below the current selection
                    dgvOneMaterialList.Rows[currentRowIndex + 1].Selected = true;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
