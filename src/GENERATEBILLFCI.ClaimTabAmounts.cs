/*
 * Handles the claim tab of the bill form: one entry row is typed into text boxes, the claim grid
 * dgvFCIMDMCLAIM holds the rows, and helper methods derive totals, a rounded bill amount and a
 * distinct challan count from that grid. The amount for a row is weight times a per-kilometre
 * fare, and the fare is looked up from PCSNP_ROUTE whenever the distance text changes. The bill-to
 * and district boxes each drive a drop-down grid that a stored procedure fills on every key
 * release and that the keyboard then navigates. The handlers share form fields such as con, cmd,
 * da, dt and the gamountONE-style totals, and each query overwrites those fields. GETTOTALONE must
 * run before CALCULATEROUNDOFFONE, because the rounding reads gamountONE from that sum.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLFCI : Form
    {
        /// <summary>
        /// Every edit of the distance box runs a query matching the distance text, the trip type
        /// shown in cmbONETRIPTYPE and the fixed TYPE value KMRATE. When a row matches, its FAIR
        /// goes into the fare box, and that fare box's TextChanged recalculates the row amount.
        /// When nothing matches, the fare box keeps its previous value.
        /// </summary>
        private void txtONEDISTKM_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string selectKMfair = "select FAIR from PCSNP_ROUTE where DISTANCE=@DISTANCE and TRIPTYPE=@TRIPTYPE and TYPE=@TYPE";

                // Reuses the shared adapter field and the shared connection, so any other query on
                // this form that holds da is replaced here.
                da = new SqlDataAdapter(selectKMfair, con);
                da.SelectCommand.Parameters.AddWithValue("@DISTANCE", txtONEDISTKM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TRIPTYPE", cmbONETRIPTYPE.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TYPE",     "KMRATE");
                dsKMFAIR = new DataSet();
                da.Fill(dsKMFAIR, "PCSNP_ROUTE");
                if (dsKMFAIR.Tables["PCSNP_ROUTE"].Rows.Count > 0)
                {
                    txtONEPMTFAIR.Text = dsKMFAIR.Tables["PCSNP_ROUTE"].Rows[0]["FAIR"].ToString();
                }

            }
            catch (SqlException ex)
            {

            }
        }


        // ONLY DECIMAL VALUE WITH ONE DOT
        private void txtONEPMTFAIR_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Clears any "wrong input" tooltip that the Leave check showed, as soon as the user
            // types again.
            toolTip.Hide(txtONEPMTFAIR);

            // Allow digits, dot, and control chars
            if (e.KeyChar == '.')
            {
                // Only one decimal point may be typed. The test looks at the whole current text,
                // so a second dot is refused wherever the caret is.
                if (txtONEPMTFAIR.Text.Trim().Contains("."))
                {
                    e.Handled = true; // ✅ Block second dot
                    return;
                }
            }
            else if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && e.KeyChar != '.')
            {
                // Control characters such as Backspace pass through here, so editing keys keep
                // working while letters and symbols are swallowed.
                e.Handled = true; // ✅ Block all other invalid keys
            }
        }

        /// <summary>
        /// The KeyPress filter still lets two incomplete forms through, a lone dot and a number
        /// ending in a dot. This check catches both on leaving and sends focus back with the text
        /// selected.
        /// </summary>
        private void txtONEPMTFAIR_Leave(object sender, EventArgs e)
        {
            if (txtONEPMTFAIR.Text.Trim().Equals("."))
            {
                toolTip.ToolTipTitle = "WRONG INPUT";
                toolTip.Show("ONLY DOT IS NOT ALLOWED", txtONEPMTFAIR);
                txtONEPMTFAIR.Focus();
                txtONEPMTFAIR.SelectAll();
                return;
            }

            // Matches digits followed by a trailing dot, so "12." is rejected, while "12.5" and
            // "12" pass.
            if (Regex.IsMatch(txtONEPMTFAIR.Text.Trim(), @"^\d+\.$"))
            {
                toolTip.ToolTipTitle = "WRONG INPUT";
                toolTip.Show("PLEASE ENTER A VALUE AFTER THE DECIMAL POINT", txtONEPMTFAIR);
                txtONEPMTFAIR.Focus();
                txtONEPMTFAIR.SelectAll();
            }
        }

        private void txtONEPMTFAIR_TextChanged(object sender, EventArgs e)
        {
            try
            {
                txtONEPMTAMOUNT.Text = string.IsNullOrEmpty(txtONEWEIGHT.Text.Trim()) ? "0"
                                     : (string.IsNullOrEmpty(txtONEPMTFAIR.Text.Trim()) ? "0"
                                     : (Convert.ToDouble(txtONEWEIGHT.Text.Trim()) * Convert.ToDouble(txtONEPMTFAIR.Text.Trim())).ToString("0.00"));
                // The gross amount box mirrors the computed row amount.
                txtONEGAMOUNT.Text = string.IsNullOrEmpty(txtONEPMTAMOUNT.Text.Trim()) ? "0" : txtONEPMTAMOUNT.Text.Trim();
            }
            catch
            {

            }
        }



        /// <summary>
        /// Recomputes the tab totals from every grid row. Bags come from column 11, weight from
        /// column 12, rent from column 15, loading from column 17 and amount from column 20. The
        /// running totals are form fields and are reset to zero first, so repeated calls never
        /// double-count.
        /// </summary>
        private void GETTOTALONE()
        {
            try
            {
                gbagONE = 0;
                gweightONE = 0;
                grentONE = 0;
                gloadingONE = 0;
                gamountONE = 0;
                
                // A blank or non-numeric cell in any row throws inside this loop. The catch then
                // reports it, and the total text boxes stay as they were before the call.
                for (int i = 0; i < dgvFCIMDMCLAIM.Rows.Count; i++)
                {
                   
                    // Bags are summed as whole numbers, so a decimal value in column 11 throws and
                    // ends the whole total.
                    gbagONE = gbagONE + Convert.ToInt32(dgvFCIMDMCLAIM.Rows[i].Cells[11].FormattedValue.ToString());
                    gweightONE = gweightONE + Convert.ToDouble(dgvFCIMDMCLAIM.Rows[i].Cells[12].FormattedValue.ToString());
                    grentONE   = grentONE   + Convert.ToDouble(dgvFCIMDMCLAIM.Rows[i].Cells[15].FormattedValue.ToString());
                    gloadingONE = gloadingONE + Convert.ToDouble(dgvFCIMDMCLAIM.Rows[i].Cells[17].FormattedValue.ToString());
                    gamountONE = gamountONE + Convert.ToDouble(dgvFCIMDMCLAIM.Rows[i].Cells[20].FormattedValue.ToString());
                        
                }
                
                txtONETOTBAG.Text    = gbagONE.ToString();
                txtONETOTWEIGHT.Text = gweightONE.ToString();
                txtONETOTRENT.Text   = grentONE.ToString();
                txtONETOTAMOUNT.Text = gamountONE.ToString();
                // This unrounded two-decimal amount is only provisional. CALCULATEROUNDOFFONE
                // overwrites it with the rounded subtotal when it succeeds, and leaves it in place
                // if the rounding throws.
                txtONETAMOUNT.Text   = gamountONE.ToString("0.00");
                CALCULATEROUNDOFFONE();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "TOTAL", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Rounds gamountONE to a whole rupee according to the form fields valuetype and
        /// roundvalue, and writes the adjustment and the rounded amount to the text boxes. The
        /// paise part is taken as a whole number from 0 to 99 and compared with roundvalue. With
        /// "Both" and roundvalue 50, 1234.37 becomes 1234 with round-off -0.37, and 1234.62 becomes
        /// 1235 with +0.38. "Low" only rounds down below the threshold and "High" only rounds up at
        /// or above it. Any other valuetype leaves the amount unchanged with zero round-off.
        /// </summary>
        private void CALCULATEROUNDOFFONE()
        {
            try
            {
                // Formatting to "0.00" first fixes the fraction at two digits, so the part after
                // the dot reads directly as paise. For example, 1234.5 gives "1234.50", so the
                // paise value is 50.
                string[] value = gamountONE.ToString("0.00").Split('.');
                valuesONE = Convert.ToDouble(value[1]);

                if (valuesONE == 0)
                {
                    // A zero fraction means the amount is already whole, so the integer part is
                    // used as it is and no adjustment is shown.
                    subtotalONE = Convert.ToDouble(value[0]);
                    getroundvalueONE = 0;
                }
                else if (valuetype == "Low")
                {
                    if (valuesONE < roundvalue)
                    {
                        subtotalONE = Math.Floor(gamountONE);
                        // A negative round-off records the paise dropped by flooring, for example
                        // -0.37 when 37 paise are cut.
                        getroundvalueONE = -(valuesONE / 100);
                    }
                    else
                    {
                        subtotalONE = gamountONE;
                        getroundvalueONE = 0;
                    }
                }
                else if (valuetype == "Both")
                {
                    if (valuesONE < roundvalue)
                    {
                        subtotalONE = Math.Floor(gamountONE);
                        getroundvalueONE = -(valuesONE / 100);
                    }
                    else
                    {
                        subtotalONE = Math.Ceiling(gamountONE);
                        // The positive adjustment is the paise needed to reach the next rupee, for
                        // example (100 - 62) / 100 = 0.38.
                        getroundvalueONE = (100 - valuesONE) / 100;
                    }
                }
                else if (valuetype == "High")
                {
                    if (valuesONE >= roundvalue)
                    {
                        subtotalONE = Math.Ceiling(gamountONE);
                        getroundvalueONE = (100 - valuesONE) / 100;
                    }
                    else
                    {
                        subtotalONE = gamountONE;
                        getroundvalueONE = 0;
                    }
                }
                else
                {
                    subtotalONE = gamountONE;
                    getroundvalueONE = 0;
                }
                // FINALLY SET THEM TO TEXT BOXES
                txtONETROUNDOFF.Text = getroundvalueONE.ToString("0.00");
                txtONETAMOUNT.Text   = subtotalONE.ToString("0.00");
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Counts the distinct texts in column 3, which the double-click handler loads into the
        /// challan number box. Several grid rows with the same challan therefore count once, and an
        /// empty grid shows "0".
        /// </summary>
        private void GETGTCOUNTONE()
        {
            if (dgvFCIMDMCLAIM.Rows.Count > 0)
            {
                HashSet<string> lcdate = new HashSet<string>();

                foreach (DataGridViewRow rw in dgvFCIMDMCLAIM.Rows)
                {
                    // Cells whose formatted value is null are skipped. Empty strings are still
                    // added and count as one distinct value.
                    if (rw.Cells[3].FormattedValue != null)
                    {
                        lcdate.Add(rw.Cells[3].FormattedValue.ToString());
                    }
                }

                txtONETOTCHALLAN.Text = lcdate.Count.ToString(); // Get the number of unique values
            }
            else
            {
                txtONETOTCHALLAN.Text = "0";
            }
        }

        /// <summary>
        /// Selects the last grid row and makes it the current cell. With more than one row, it also
        /// scrolls the view down by one row.
        /// </summary>
        private void GETGSELECTONE()
        {
            if (dgvFCIMDMCLAIM.Rows.Count > 0)
            {
                int rowindexCLAIM = dgvFCIMDMCLAIM.Rows.Count - 1;
                dgvFCIMDMCLAIM.Rows[rowindexCLAIM].Selected = true;
                dgvFCIMDMCLAIM.CurrentCell = dgvFCIMDMCLAIM.Rows[rowindexCLAIM].Cells[0];

                if (dgvFCIMDMCLAIM.Rows.Count > 1)
                {
                    // Setting CurrentCell may already scroll. This adds one more row of scroll so
                    // the newly selected last row comes into view.
                    dgvFCIMDMCLAIM.FirstDisplayedScrollingRowIndex = dgvFCIMDMCLAIM.FirstDisplayedScrollingRowIndex + 1;
                }
            }
        }
        /// <summary>
        /// Clears the entry boxes for the next row and returns focus to the challan number. The
        /// date, centre and trip type controls are not cleared here. rowindexONE is set to -1.
        /// </summary>
        private void GETDRESETONE()
        {
            txtONECHALLANNO.Text = "";
            txtONEVEHICLENO.Text = "";
            txtONEVEHICLETYPE.Text = "";
            txtONEFROMLOCATION.Text = "";
            txtONETOLOCATION.Text = "";
            txtONEMATERIAL.Text = "";
            txtONEBAGKG.Text = "";
            txtONEBAGS.Text = "";
            txtONEWEIGHT.Text = "";
            txtONEDISTKM.Text = "";
            txtONEPMTFAIR.Text = "";
            txtONEPMTAMOUNT.Text = "";
            txtONEGAMOUNT.Text = "";
            rowindexONE = -1;
            txtONECHALLANNO.Focus();
            txtONECHALLANNO.SelectAll();
        }

        /// <summary>
        /// Column 0 is the remove column. Clicking it deletes that row, then recomputes the totals
        /// and the distinct challan count so the tab stays in step with the grid. Header clicks
        /// arrive with RowIndex -1 and are ignored.
        /// </summary>
        private void dgvFCIMDMCLAIM_CellContentClick(object sender, DataGridViewCellEventArgs ex)
        {
            if (ex.ColumnIndex == 0 && ex.RowIndex >= 0)
            {
                dgvFCIMDMCLAIM.Rows.RemoveAt(ex.RowIndex);
                GETTOTALONE();
                GETGTCOUNTONE();

            }
        }

        /// <summary>
        /// Double-clicking a data cell in columns 2 to 9 copies the row back into the entry boxes
        /// for editing. The assignment order matters. Setting the distance fires the fare lookup,
        /// setting the fare afterwards restores the row's own fare, and that recomputes the amounts
        /// from weight and fare. The last two lines then overwrite those computed amounts with the
        /// values stored in columns 15 and 20.
        /// </summary>
        private void dgvFCIMDMCLAIM_CellDoubleClick(object sender, DataGridViewCellEventArgs ex)
        {
            if (ex.RowIndex < 0) return;
            if (ex.ColumnIndex == 2 || ex.ColumnIndex == 3 || ex.ColumnIndex == 4 ||
                ex.ColumnIndex == 5 || ex.ColumnIndex == 6 || ex.ColumnIndex == 7 || 
                ex.ColumnIndex == 8 || ex.ColumnIndex == 9)
            {
                dateOneBilty.Text = dgvFCIMDMCLAIM.Rows[ex.RowIndex].Cells[2].FormattedValue.ToString();
                txtONECHALLANNO.Text = dgvFCIMDMCLAIM.Rows[ex.RowIndex].Cells[3].FormattedValue.ToString();
                txtONEVEHICLENO.Text = dgvFCIMDMCLAIM.Rows[ex.RowIndex].Cells[4].FormattedValue.ToString();
                txtONEVEHICLETYPE.Text = dgvFCIMDMCLAIM.Rows[ex.RowIndex].Cells[5].FormattedValue.ToString();
                txtONECENTER.Text = dgvFCIMDMCLAIM.Rows[ex.RowIndex].Cells[6].FormattedValue.ToString();
                txtONEFROMLOCATION.Text = dgvFCIMDMCLAIM.Rows[ex.RowIndex].Cells[7].FormattedValue.ToString();
                txtONETOLOCATION.Text = dgvFCIMDMCLAIM.Rows[ex.RowIndex].Cells[8].FormattedValue.ToString();
                txtONEMATERIAL.Text = dgvFCIMDMCLAIM.Rows[ex.RowIndex].Cells[9].FormattedValue.ToString();
                txtONEBAGKG.Text = dgvFCIMDMCLAIM.Rows[ex.RowIndex].Cells[10].FormattedValue.ToString();
                txtONEBAGS.Text = dgvFCIMDMCLAIM.Rows[ex.RowIndex].Cells[11].FormattedValue.ToString();
                txtONEWEIGHT.Text = dgvFCIMDMCLAIM.Rows[ex.RowIndex].Cells[12].FormattedValue.ToString();
                // Triggers txtONEDISTKM_TextChanged, which queries PCSNP_ROUTE using the trip type
                // currently in cmbONETRIPTYPE and may replace the fare box.
                txtONEDISTKM.Text = dgvFCIMDMCLAIM.Rows[ex.RowIndex].Cells[13].FormattedValue.ToString();
                txtONEPMTFAIR.Text = dgvFCIMDMCLAIM.Rows[ex.RowIndex].Cells[14].FormattedValue.ToString();
                txtONEPMTAMOUNT.Text = dgvFCIMDMCLAIM.Rows[ex.RowIndex].Cells[15].FormattedValue.ToString();
                txtONEGAMOUNT.Text = dgvFCIMDMCLAIM.Rows[ex.RowIndex].Cells[20].FormattedValue.ToString();
                
                txtONEPMTFAIR.Focus();
            }
        }

        /// <summary>
        /// Binding selects the first row by default. Clearing it keeps a freshly loaded grid with
        /// no row highlighted.
        /// </summary>
        private void dgvFCIMDMCLAIM_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvFCIMDMCLAIM.ClearSelection();
        }


        //BILL TO 
        //enter text box
        private void txtONEBILLTOID_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtONEBILLTOID);
        }

        /// <summary>
        /// Down moves focus into the suggestion grid and steps its selection one row forward,
        /// stopping at the last row. Enter while the list is visible always takes row 0, the first
        /// match, rather than the highlighted row. Focus then moves to the entry type for a new
        /// bill, or to the from month otherwise.
        /// </summary>
        private void txtONEBILLTOID_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                this.ActiveControl = dgvOneBillToList;
                if (dgvOneBillToList.RowCount > 0)
                {
                    if (dgvOneBillToList.SelectedRows.Count > 0)
                    {
                        int intRowCount = dgvOneBillToList.Rows.Count;
                        // The selected row is read from the first selected cell's owning row. This
                        // branch only runs when at least one row is selected.
                        int intSelectedIndex = dgvOneBillToList.SelectedCells[0].OwningRow.Index;
                        if (intSelectedIndex == intRowCount - 1)
                            return;
                        else
                        {
                            dgvOneBillToList.ClearSelection();
                            dgvOneBillToList.Rows[intSelectedIndex + 1].Selected = true;
                            dgvOneBillToList.CurrentCell = dgvOneBillToList.Rows[intSelectedIndex + 1].Cells[0];
                        }
                    }
                }
            }

            if (e.KeyCode == Keys.Enter)
            {
                if (dgvOneBillToList.Visible == true)
                {
                    if (dgvOneBillToList.Rows.Count > 0)
                    {
                        txtONEBILLTOID.Text = dgvOneBillToList.Rows[0].Cells[0].FormattedValue.ToString();
                        txtONEBILLTONAME.Text = dgvOneBillToList.Rows[0].Cells[1].FormattedValue.ToString();
                        dgvOneBillToList.Focus();
                        dgvOneBillToList.Visible = false;
                        if (rbtnONENEW.Checked == true)
                        {
                            cmbONEENTRYTYPE.Focus();
                        }
                        else
                        {
                            cmbONEFROMMONTH.Focus();
                        }

                    }
                }
            }
        }

        private void txtONEBILLTOID_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // LButton | Back has the same value as Keys.Tab, so this combination is Shift+Tab.
            // Tabbing backwards out of the box hides the suggestion list.
            if (e.KeyData == (Keys.LButton | Keys.Back | Keys.Shift))
            {
                dgvOneBillToList.Visible = false;
            }
        }

        /// <summary>
        /// Re-runs the ledger search on every key release while the box has text. The list is shown
        /// only when the search returns rows, and the first row is preselected so Enter or Down has
        /// a starting point. An empty box unbinds and hides the list.
        /// </summary>
        private void txtONEBILLTOID_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtONEBILLTOID.Text.Trim()))
            {
                dgvOneBillToList.Visible = true;
                dgvOneBillToList.DataSource = PopulateBillToDataGridViewOne();
                // A null DataSource, returned on empty text or an SQL error, gives zero rows and
                // so hides the list.
                dgvOneBillToList.Visible = dgvOneBillToList.Rows.Count > 0;
                if (dgvOneBillToList.Rows.Count > 0)
                {
                    dgvOneBillToList.Rows[0].Selected = true;
                    dgvOneBillToList.CurrentCell = dgvOneBillToList.Rows[0].Cells[0];
                }
            }
            else
            {
                dgvOneBillToList.DataSource = null;
                dgvOneBillToList.Visible = false;
            }
        }
        /// <summary>
        /// Runs SP_LEDGERKEYUP with Action LEDGER and the trimmed box text as the search term, and
        /// returns the result table. It returns null when the box is empty or an SqlException
        /// occurs. The finally block closes the shared connection on every path.
        /// </summary>
        private DataTable PopulateBillToDataGridViewOne()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtONEBILLTOID.Text.Trim()))  // Only run query if text is entered
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;

                    // Create the SqlDataAdapter
                    da = new SqlDataAdapter(cmd);

                    da.SelectCommand.Parameters.AddWithValue("@Action", "LEDGER");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtONEBILLTOID.Text.Trim());

                    dt = new DataTable();
                    da.Fill(dt);

                    return dt;  // Return DataTable
                }
                else
                {
                    return null; // Return null if no search text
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
        /// Clearing the ID also clears the displayed name, so a name never stays without an ID.
        /// </summary>
        private void txtONEBILLTOID_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtONEBILLTOID.Text.Trim()))
            {
                txtONEBILLTONAME.Text = "";
            }
        }
        //VIEW
        private void dgvOneBillToList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvOneBillToList.ClearSelection();
        }

        /// <summary>
        /// Arrow keys move the highlight through the helper methods. Enter copies the ID and name
        /// from the row of the current cell, hides the list and moves focus on, as the text box
        /// does. Escape returns to the ID box with its text selected so the user can type over it.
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
            if (e.KeyCode == Keys.Enter)
            {
                if (dgvOneBillToList.Rows.Count > 0)
                {
                    txtONEBILLTOID.Text = dgvOneBillToList.Rows[dgvOneBillToList.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                    txtONEBILLTONAME.Text = dgvOneBillToList.Rows[dgvOneBillToList.CurrentCell.RowIndex].Cells[1].FormattedValue.ToString();
                    dgvOneBillToList.Visible = false;

                    if (rbtnONENEW.Checked == true)
                    {
                        cmbONEENTRYTYPE.Focus();
                    }
                    else
                    {
                        cmbONEFROMMONTH.Focus();
                    }
                }
            }

            if (e.KeyCode == Keys.Escape)
            {
                txtONEBILLTOID.Select(0, txtONEBILLTOID.Text.Trim().Length);
                txtONEBILLTOID.Focus();
            }
        }
        /// <summary>
        /// Moves the selection up by one row and stops at the first row. It changes only Selected,
        /// not CurrentCell. Any exception is caught and its text discarded, so navigation errors
        /// never reach the user.
        /// </summary>
        private void moveOneBillToLedgerUp()
        {
            try
            {
                if (dgvOneBillToList.RowCount > 0)
                {
                    if (dgvOneBillToList.SelectedRows.Count > 0)
                    {
                        int intRowCount = dgvOneBillToList.Rows.Count;
                        int intSelectedIndex = dgvOneBillToList.SelectedCells[0].OwningRow.Index;
                        if (intSelectedIndex == 0)//First Row
                            return;
                        else
                        {
                            dgvOneBillToList.ClearSelection();
                            dgvOneBillToList.Rows[intSelectedIndex - 1].Selected = true;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string exception = ex.ToString();
            }
        }
        /// <summary>
        /// Moves the selection down by one row and stops at the last row, the mirror of the Up
        /// helper.
        /// </summary>
        private void moveOneBillToLedgerDown()
        {
            try
            {
                if (dgvOneBillToList.RowCount > 0)
                {
                    if (dgvOneBillToList.SelectedRows.Count > 0)
                    {
                        int intRowCount = dgvOneBillToList.Rows.Count;
                        int intSelectedIndex = dgvOneBillToList.SelectedCells[0].OwningRow.Index;
                        if (intSelectedIndex == intRowCount - 1) //Last Row
                            return;
                        else
                        {
                            dgvOneBillToList.ClearSelection();
                            dgvOneBillToList.Rows[intSelectedIndex + 1].Selected = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string exception = ex.ToString();
            }
        }


        //FROM TO 
        //enter text box
        private void txtONEDISTRICT_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtONEDISTRICT);
        }
        /// <summary>
        /// Same keyboard pattern as the bill-to box. Down steps into the district list, and Enter
        /// takes row 0 and then moves to the challan number box.
        /// </summary>
        private void txtONEDISTRICT_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                this.ActiveControl = dgvOneDistrict;
                if (dgvOneDistrict.RowCount > 0)
                {
                    if (dgvOneDistrict.SelectedRows.Count > 0)
                    {
                        int intRowCount = dgvOneDistrict.Rows.Count;
                        int intSelectedIndex = dgvOneDistrict.SelectedCells[0].OwningRow.Index;
                        if (intSelectedIndex == intRowCount - 1)
                            return;
                        else
                        {
                            dgvOneDistrict.ClearSelection();
                            dgvOneDistrict.Rows[intSelectedIndex + 1].Selected = true;
                            dgvOneDistrict.CurrentCell = dgvOneDistrict.Rows[intSelectedIndex + 1].Cells[0];
                        }
                    }
                }
            }

            if (e.KeyCode == Keys.Enter)
            {
                if (dgvOneDistrict.Visible == true)
                {
                    if (dgvOneDistrict.Rows.Count > 0)
                    {
                        txtONEDISTRICT.Text = dgvOneDistrict.Rows[0].Cells[0].FormattedValue.ToString();
                        dgvOneDistrict.Focus();
                        dgvOneDistrict.Visible = false;
                        txtONECHALLANNO.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Shift+Tab hides the district list, as it does for the bill-to list.
        /// </summary>
        private void txtONEDISTRICT_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == (Keys.LButton | Keys.Back | Keys.Shift))
            {
                dgvOneDistrict.Visible = false;
            }
        }

        /// <summary>
        /// Searches districts on each key release while text is present, preselects the first
        /// match, and hides the list when the search returns nothing.
        /// </summary>
        private void txtONEDISTRICT_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtONEDISTRICT.Text.Trim()))
            {
                dgvOneDistrict.Visible = true;
                dgvOneDistrict.DataSource = PopulateOneDistrictDataGridView();
                dgvOneDistrict.Visible = dgvOneDistrict.Rows.Count > 0;
                if (dgvOneDistrict.Rows.Count > 0)
                {
                    dgvOneDistrict.Rows[0].Selected = true;
                    dgvOneDistrict.CurrentCell = dgvOneDistrict.Rows[0].Cells[0];
                }
            }
            else
            {
                dgvOneDistrict.DataSource = null;
                dgvOneDistrict.Visible = false;
            }
        }
        /// <summary>
        /// Unlike the ledger search, this one uses Action FROMLOCATION and also passes the session
        /// and organization form fields. The results are therefore narrowed to the current session
        /// and firm as the procedure applies them. It returns null on empty text or an
        /// SqlException, and always closes the connection.
        /// </summary>
        private DataTable PopulateOneDistrictDataGridView()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtONEDISTRICT.Text.Trim()))  // Only run query if text is entered
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;

                    // Create the SqlDataAdapter
                    da = new SqlDataAdapter(cmd);

                    da.SelectCommand.Parameters.AddWithValue("@Action", "FROMLOCATION");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtONEDISTRICT.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                    dt = new DataTable();
                    da.Fill(dt);

                    return dt;  // Return DataTable
                }
                else
                {
                    return null; // Return null if no search text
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
        private void txtONEDISTRICT_Leave(object sender, EventArgs e)
        {
            

        }
        //VIEW
        private void dgvOneDistrict_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvOneDistrict.ClearSelection();
        }

        /// <summary>
        /// Enter takes the row of the current cell, fills the district box, hides the list and
        /// moves to the challan number. Escape returns to the district box with its text selected.
        /// </summary>
        private void dgvOneDistrict_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                moveOneDistrictLedgerUp();
            }
            if (e.KeyCode == Keys.Down)
            {
                moveOneDistrictLedgerDown();
            }
            if (e.KeyCode == Keys.Enter)
            {
                if (dgvOneDistrict.Rows.Count > 0)
                {
                    txtONEDISTRICT.Text = dgvOneDistrict.Rows[dgvOneDistrict.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                    dgvOneDistrict.Visible = false;
                
                    txtONECHALLANNO.Focus();
                   
                }
            }

            if (e.KeyCode == Keys.Escape)
            {
                txtONEDISTRICT.Select(0, txtONEDISTRICT.Text.Trim().Length);
                txtONEDISTRICT.Focus();
            }
        }
        /// <summary>
        /// Steps the district selection up by one row and stops at the first row. Errors are
        /// swallowed.
        /// </summary>
        private void moveOneDistrictLedgerUp()
        {
            try
            {
                if (dgvOneDistrict.RowCount > 0)
                {
                    if (dgvOneDistrict.SelectedRows.Count > 0)
                    {

                        int intRowCount = dgvOneDistrict.Rows.Count;
                        int intSelectedIndex = dgvOneDistrict.SelectedCells[0].OwningRow.Index;
                        if (intSelectedIndex == 0)//First Row
                            return;
                        else
                        {
                            dgvOneDistrict.ClearSelection();
                            dgvOneDistrict.Rows[intSelectedIndex - 1].Selected = true;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string exception = ex.ToString();
            }
        }
        /// <summary>
        /// Steps the district selection down by one row and stops at the last row. Errors are
        /// swallowed.
        /// </summary>
        private void moveOneDistrictLedgerDown()
        {
            try
            {
                if (dgvOneDistrict.RowCount > 0)
                {
                    if (dgvOneDistrict.SelectedRows.Count > 0)
                    {
                        int intRowCount = dgvOneDistrict.Rows.Count;
                        int intSelectedIndex = dgvOneDistrict.SelectedCells[0].OwningRow.Index;
                        if (intSelectedIndex == intRowCount - 1) //Last Row
                            return;
                        else
                        {
                            dgvOneDistrict.ClearSelection();
                            dgvOneDistrict.Rows[intSelectedIndex + 1].Selected = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string exception = ex.ToString();
            }
        }



        //MATERIALS
        //enter text box
        private void txtONEMATERIAL_KeyPress(object sender, KeyPressEventArgs e)
        {
           
        }
        private void txtONEMATERIAL_KeyDown(object sender, KeyEventArgs e)
        {
           
        }

        private void txtONEMATERIAL_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
           
        }

        private void txtONEMATERIAL_KeyUp(object sender, KeyEventArgs e)
        {
         
        }
        private void txtONEMATERIAL_Leave(object sender, EventArgs e)
        {

        }

        //VIEW
        private void dgvOneMaterialList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
          
        }

        private void dgvOneMaterialList_KeyDown(object sender, KeyEventArgs e)
        {
           
        }



        // RECORD FETCH WITH CHANGE OF CENTRE AND LOADING STATIONS AS ONE TIME
        private bool IsValidEntry(string center, string loading)
        {
            // Every existing claim row must share one centre (column 6) and one loading station
            // (column 7). The comparison ignores case, so "Rampur" and "RAMPUR" match. Rows with a
            // blank value in a column impose nothing for that column. The first mismatch shows a
            // warning naming the allowed value and returns false. An empty grid always passes.
            foreach (DataGridViewRow row in dgvFCIMDMCLAIM.Rows)
            {
                if (!row.IsNewRow) // avoid last empty row
                {
                    // Reads the raw cell Value rather than FormattedValue. A null Value becomes
                    // null here and is treated as blank by the IsNullOrEmpty checks below.
                    string existingCenter = row.Cells[6]?.Value?.ToString().Trim();
                    string existingLoading = row.Cells[7]?.Value?.ToString().Trim();

                    // Check if a new centre
                    if (!string.IsNullOrEmpty(existingCenter) &&
                       !string.Equals(existingCenter, center, StringComparison.OrdinalIgnoreCase))
                    {
                        MessageBox.Show($"Only '{existingCenter}' is allowed for Center.", "Center Mismatch",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }

                    // Check if a new loading station
                    if (!string.IsNullOrEmpty(existingLoading) &&
                        !string.Equals(existingLoading, loading, StringComparison.OrdinalIgnoreCase))
                    {
                        MessageBox.Show($"Only '{existingLoading}' is allowed for Loading.", "Loading Mismatch",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
            }

            return true; // ✅ No mismatch
        } 
    }
}
