/*
 * Drives the second bill tab, which builds a bill from rows in the dgvSAMITIRACK grid. Keystroke
 * filters and leave checks keep the rate boxes numeric. Rate boxes turn bags, weight and a km rate
 * into per-row amounts. GETTOTALTWO sums the grid and then runs a fixed chain:
 * CALCULATEBELOWABOVETWO adds or subtracts an "other charge" percentage into gtotalTWO,
 * CALCULATEBELOWABOVEROUNDOFFTWO rounds it into txtTWOGTOTAL, CALCULATETDSTWO deducts a TDS
 * percentage into tamountTWO, and CALCULATETDSROUNDOFFTWO rounds that into txtTWOTAMOUNT. Each
 * step reads what the previous one wrote, so the four calls must stay in this order. A search box
 * queries ledgers through a stored procedure and lists matches for keyboard picking.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data;
using System.Text.RegularExpressions;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLRACK : Form
    {
        /// <summary>
        /// Looks up the km rate whenever the distance changes: the first matching PCSNP_ROUTE row
        /// with TYPE "KMRATE" for this distance and the selected trip type supplies FAIR. It reuses
        /// the shared da and dsKMFAIR fields, so any earlier contents of those fields are replaced.
        /// A database error is swallowed and the fair box keeps its current value.
        /// </summary>
        private void txtTWODISTKM_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string str1 = "select FAIR from PCSNP_ROUTE where DISTANCE=@DISTANCE and TRIPTYPE=@TRIPTYPE and TYPE=@TYPE";
                da = new SqlDataAdapter(@str1, con);
                da.SelectCommand.Parameters.AddWithValue("@DISTANCE", txtTWODISTKM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TRIPTYPE", cmbTWOTRIPTYPE.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TYPE", "KMRATE");
                dsKMFAIR = new DataSet();
                da.Fill(dsKMFAIR, "PCSNP_ROUTE");
                if (dsKMFAIR.Tables["PCSNP_ROUTE"].Rows.Count > 0)
                {
                    // Setting the fair box fires txtTWOPMTFAIR_TextChanged, which recomputes the
                    // payment and gross amounts. When no row matches, the fair box keeps its
                    // current value rather than being cleared.
                    txtTWOPMTFAIR.Text = dsKMFAIR.Tables["PCSNP_ROUTE"].Rows[0]["FAIR"].ToString();
                }
            }
            catch (SqlException) { }
        }
        /// <summary>
        /// Lets through digits, control keys such as Backspace, and a single '.', so "12.5" can be
        /// typed. Once the text already holds a dot, a second '.' is swallowed. Any other character
        /// is rejected by setting Handled. A keystroke also hides any warning tooltip left by the
        /// Leave check.
        /// </summary>
        private void txtTWOPMTFAIR_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(this.txtTWOPMTFAIR);
            if (e.KeyChar == '.')
            {
                if (txtTWOPMTFAIR.Text.Trim().Contains("."))
                {
                    e.Handled = true;
                    return;
                }
            }
            else if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Rejects a value that is only "." and sends focus back with the text selected, so the
        /// user cannot move on with it. The return skips the second check, so only one tooltip is
        /// shown.
        /// </summary>
        private void txtTWOPMTFAIR_Leave(object sender, EventArgs e)
        {
            if (txtTWOPMTFAIR.Text.Trim().Equals("."))
            {
                toolTip.ToolTipTitle = "WRONG INPUT";
                toolTip.Show("ONLY DOT IS NOT ALLOWED", this.txtTWOPMTFAIR);
                txtTWOPMTFAIR.Focus();
                txtTWOPMTFAIR.SelectAll();
                return;
            }
            // Matches digits followed by a trailing dot, such as "12.", which the keystroke filter
            // allows while the user is mid-typing. Values such as ".5" or "12.50" do not match and
            // pass.
            string pattern = @"^\d+\.$";
            if (Regex.IsMatch(txtTWOPMTFAIR.Text.Trim(), pattern))
            {
                toolTip.ToolTipTitle = "WRONG INPUT";
                toolTip.Show("PLEASE ENTER A VALUE AFTER THE DECIMAL POINT", this.txtTWOPMTFAIR);
                txtTWOPMTFAIR.Focus();
                txtTWOPMTFAIR.SelectAll();
            }
        }
        /// <summary>
        /// Payment amount is weight × fair × 10, formatted to two decimals: weight 2.5 and fair 40
        /// give 2.5 × 40 × 10 = 1000.00. An empty weight or fair writes "0". If either text cannot
        /// be parsed, the exception is swallowed and neither amount box is updated.
        /// </summary>
        private void txtTWOPMTFAIR_TextChanged(object sender, EventArgs e)
        {
            try
            {
                txtTWOPMTAMOUNT.Text = string.IsNullOrEmpty(txtTWOWEIGHT.Text.Trim()) ? "0" : (string.IsNullOrEmpty(txtTWOPMTFAIR.Text.Trim()) ? "0" : (Convert.ToDouble(txtTWOWEIGHT.Text.Trim()) * Convert.ToDouble(txtTWOPMTFAIR.Text.Trim()) * 10).ToString("0.00"));
                // The gross amount is rebuilt from all three amount boxes, with blanks counted as
                // 0. The same sum appears in all three rate handlers, so the gross is current
                // whichever rate was edited last: 1000.00 + 250.00 + 150.00 = 1400.00.
                txtTWOGAMOUNT.Text = ((string.IsNullOrEmpty(txtTWOPMTAMOUNT.Text.Trim()) ? 0 : Convert.ToDouble(txtTWOPMTAMOUNT.Text.Trim()))
                                    + (string.IsNullOrEmpty(txtTWOLOADINGAMOUNT.Text.Trim()) ? 0 : Convert.ToDouble(txtTWOLOADINGAMOUNT.Text.Trim()))
                                    + (string.IsNullOrEmpty(txtTWOUNLOADINGAMOUNT.Text.Trim()) ? 0 : Convert.ToDouble(txtTWOUNLOADINGAMOUNT.Text.Trim()))).ToString("0.00");
            }
            catch
            { }
        }
        /// <summary>
        /// Applies the same digits-plus-one-dot filter as the payment fair box to the loading rate.
        /// </summary>
        private void txtTWOLOADINGFAIR_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(this.txtTWOLOADINGFAIR);
            if (e.KeyChar == '.')
            {
                if (txtTWOLOADINGFAIR.Text.Trim().Contains("."))
                {
                    e.Handled = true;
                    return;
                }
            }
            else if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Applies the same two leave checks as the payment fair box: a bare "." or a value ending
        /// in a dot pulls focus back.
        /// </summary>
        private void txtTWOLOADINGFAIR_Leave(object sender, EventArgs e)
        {
            if (txtTWOLOADINGFAIR.Text.Trim().Equals("."))
            {
                toolTip.ToolTipTitle = "WRONG INPUT";
                toolTip.Show("ONLY DOT IS NOT ALLOWED", this.txtTWOLOADINGFAIR);
                txtTWOLOADINGFAIR.Focus();
                txtTWOLOADINGFAIR.SelectAll();
                return;
            }
            string pattern = @"^\d+\.$";
            if (Regex.IsMatch(txtTWOLOADINGFAIR.Text.Trim(), pattern))
            {
                toolTip.ToolTipTitle = "WRONG INPUT";
                toolTip.Show("PLEASE ENTER A VALUE AFTER THE DECIMAL POINT", this.txtTWOLOADINGFAIR);
                txtTWOLOADINGFAIR.Focus();
                txtTWOLOADINGFAIR.SelectAll();
            }
        }
        /// <summary>
        /// Loading amount is bags × loading rate: 100 bags at 2.5 give 250.00. Weight plays no part
        /// here. An empty bag count or rate writes "0".
        /// </summary>
        private void txtTWOLOADINGFAIR_TextChanged(object sender, EventArgs e)
        {
            try
            {
                txtTWOLOADINGAMOUNT.Text = string.IsNullOrEmpty(txtTWOBAGS.Text.Trim()) ? "0" : (string.IsNullOrEmpty(txtTWOLOADINGFAIR.Text.Trim()) ? "0" : (Convert.ToDouble(txtTWOBAGS.Text.Trim()) * Convert.ToDouble(txtTWOLOADINGFAIR.Text.Trim())).ToString("0.00"));
                txtTWOGAMOUNT.Text = ((string.IsNullOrEmpty(txtTWOPMTAMOUNT.Text.Trim()) ? 0 : Convert.ToDouble(txtTWOPMTAMOUNT.Text.Trim()))
                                    + (string.IsNullOrEmpty(txtTWOLOADINGAMOUNT.Text.Trim()) ? 0 : Convert.ToDouble(txtTWOLOADINGAMOUNT.Text.Trim()))
                                    + (string.IsNullOrEmpty(txtTWOUNLOADINGAMOUNT.Text.Trim()) ? 0 : Convert.ToDouble(txtTWOUNLOADINGAMOUNT.Text.Trim()))).ToString("0.00");
            }
            catch
            { }
        }
        /// <summary>
        /// Applies the same keystroke filter to the unloading rate.
        /// </summary>
        private void txtTWOUNLOADINGFAIR_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(this.txtTWOUNLOADINGFAIR);
            if (e.KeyChar == '.')
            {
                if (txtTWOUNLOADINGFAIR.Text.Trim().Contains("."))
                {
                    e.Handled = true;
                    return;
                }
            }
            else if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Applies the same leave checks to the unloading rate.
        /// </summary>
        private void txtTWOUNLOADINGFAIR_Leave(object sender, EventArgs e)
        {
            if (txtTWOUNLOADINGFAIR.Text.Trim().Equals("."))
            {
                toolTip.ToolTipTitle = "WRONG INPUT";
                toolTip.Show("ONLY DOT IS NOT ALLOWED", this.txtTWOUNLOADINGFAIR);
                txtTWOUNLOADINGFAIR.Focus();
                txtTWOUNLOADINGFAIR.SelectAll();
                return;
            }
            string pattern = @"^\d+\.$";
            if (Regex.IsMatch(txtTWOUNLOADINGFAIR.Text.Trim(), pattern))
            {
                toolTip.ToolTipTitle = "WRONG INPUT";
                toolTip.Show("PLEASE ENTER A VALUE AFTER THE DECIMAL POINT", this.txtTWOUNLOADINGFAIR);
                txtTWOUNLOADINGFAIR.Focus();
                txtTWOUNLOADINGFAIR.SelectAll();
            }
        }
        /// <summary>
        /// Unloading amount is bags × unloading rate: 100 bags at 1.5 give 150.00. The gross amount
        /// is then re-summed from all three amount boxes.
        /// </summary>
        private void txtTWOUNLOADINGFAIR_TextChanged(object sender, EventArgs e)
        {
            try
            {
                txtTWOUNLOADINGAMOUNT.Text = string.IsNullOrEmpty(txtTWOBAGS.Text.Trim()) ? "0" : (string.IsNullOrEmpty(txtTWOUNLOADINGFAIR.Text.Trim()) ? "0" : (Convert.ToDouble(txtTWOBAGS.Text.Trim()) * Convert.ToDouble(txtTWOUNLOADINGFAIR.Text.Trim())).ToString("0.00"));
                txtTWOGAMOUNT.Text = ((string.IsNullOrEmpty(txtTWOPMTAMOUNT.Text.Trim()) ? 0 : Convert.ToDouble(txtTWOPMTAMOUNT.Text.Trim()))
                                    + (string.IsNullOrEmpty(txtTWOLOADINGAMOUNT.Text.Trim()) ? 0 : Convert.ToDouble(txtTWOLOADINGAMOUNT.Text.Trim()))
                                    + (string.IsNullOrEmpty(txtTWOUNLOADINGAMOUNT.Text.Trim()) ? 0 : Convert.ToDouble(txtTWOUNLOADINGAMOUNT.Text.Trim()))).ToString("0.00");
            }
            catch
            { }
        }
        /// <summary>
        /// Blocks Delete here, and the KeyPress handler below blocks every typed character.
        /// Together they mean the sign combo's text changes only by picking a list item or from
        /// code.
        /// </summary>
        private void cmbTWOOTHCHGAL_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }
        private void cmbTWOOTHCHGAL_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }
        /// <summary>
        /// A new sign changes gtotalTWO, so the whole chain is rerun in order: other charge, its
        /// rounding, TDS on the rounded total, then TDS rounding.
        /// </summary>
        private void cmbTWOOTHCHGAL_TextChanged(object sender, EventArgs e)
        {
            CALCULATEBELOWABOVETWO();
            CALCULATEBELOWABOVEROUNDOFFTWO();
            CALCULATETDSTWO();
            CALCULATETDSROUNDOFFTWO();
        }
        /// <summary>
        /// Uses the same digits-plus-one-dot filter for the other-charge percentage, but does not
        /// hide a tooltip.
        /// </summary>
        private void txtTWOEXTRALABEL1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                if (txtTWOEXTRALABEL1.Text.Trim().Contains("."))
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
        /// Reruns the full chain, because the percentage feeds gtotalTWO and every later step
        /// depends on it.
        /// </summary>
        private void txtTWOEXTRALABEL1_TextChanged(object sender, EventArgs e)
        {
            CALCULATEBELOWABOVETWO();
            CALCULATEBELOWABOVEROUNDOFFTWO();
            CALCULATETDSTWO();
            CALCULATETDSROUNDOFFTWO();
        }
        /// <summary>
        /// Uses the same digits-plus-one-dot filter for the TDS percentage.
        /// </summary>
        private void txtTWOTDSPER_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                if (txtTWOTDSPER.Text.Trim().Contains("."))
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
        /// Only the last two steps are rerun, because the rounded grand total does not depend on
        /// the TDS percentage.
        /// </summary>
        private void txtTWOTDSPER_TextChanged(object sender, EventArgs e)
        {
            CALCULATETDSTWO();
            CALCULATETDSROUNDOFFTWO();
        }
        /// <summary>
        /// Totals the grid columns into the g…TWO fields: bags from column 10, weight 11, payment
        /// amount 14, loading 16, unloading 18 and gross 19. It then writes the totals and starts
        /// the bill chain. The accumulators are zeroed first, so each call is a fresh sum over
        /// every row rather than a running total. The bags column must hold a whole number, because
        /// "12.5" fails Convert.ToInt32.
        /// </summary>
        private void GETTOTALTWO()
        {
            try
            {
                gbagTWO = 0;
                gweightTWO = 0;
                grentTWO = 0;
                gloadingTWO = 0;
                gunloadingTWO = 0;
                gamountTWO = 0;
                for (int i = 0; i < dgvSAMITIRACK.Rows.Count; i++)
                {
                    // A blank cell counts as 0. A non-numeric cell throws, and the catch then
                    // resets the totals, reports it and skips the follow-on calculations.
                    gbagTWO = gbagTWO + Convert.ToInt32(CELLTEXTTWO(dgvSAMITIRACK.Rows[i], 10));
                    gweightTWO = gweightTWO + Convert.ToDouble(CELLTEXTTWO(dgvSAMITIRACK.Rows[i], 11));
                    grentTWO = grentTWO + Convert.ToDouble(CELLTEXTTWO(dgvSAMITIRACK.Rows[i], 14));
                    gloadingTWO = gloadingTWO + Convert.ToDouble(CELLTEXTTWO(dgvSAMITIRACK.Rows[i], 16));
                    gunloadingTWO = gunloadingTWO + Convert.ToDouble(CELLTEXTTWO(dgvSAMITIRACK.Rows[i], 18));
                    gamountTWO = gamountTWO + Convert.ToDouble(CELLTEXTTWO(dgvSAMITIRACK.Rows[i], 19));
                }
                txtTWOTOTBAG.Text = gbagTWO.ToString();
                txtTWOTOTWEIGHT.Text = gweightTWO.ToString();
                txtTWOTOTRENT.Text = grentTWO.ToString();
                txtTWOTOTLOADING.Text = gloadingTWO.ToString();
                txtTWOTOTUNLOADING.Text = gunloadingTWO.ToString();
                txtTWOTOTAMOUNT.Text = gamountTWO.ToString();
                // Receives the raw gross for the moment; CALCULATEBELOWABOVEROUNDOFFTWO overwrites
                // it a few lines later with the adjusted, rounded figure.
                txtTWOGTOTAL.Text = gamountTWO.ToString("0.00");
                CALCULATEBELOWABOVETWO();
                CALCULATEBELOWABOVEROUNDOFFTWO();
                CALCULATETDSTWO();
                CALCULATETDSROUNDOFFTWO();
            }
            catch (Exception)
            {
                gbagTWO = 0;
                gweightTWO = 0;
                grentTWO = 0;
                gloadingTWO = 0;
                gunloadingTWO = 0;
                gamountTWO = 0;
                MessageBox.Show("INVALID BAG OR AMOUNT VALUE IN GRID", "WRONG INPUT", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Reads a cell's displayed text. A null value becomes an empty string through
        /// Convert.ToString, and blank text becomes "0", so the Convert calls in GETTOTALTWO can
        /// parse it.
        /// </summary>
        private static string CELLTEXTTWO(DataGridViewRow row, int index)
        {
            string text = Convert.ToString(row.Cells[index].FormattedValue).Trim();
            return string.IsNullOrEmpty(text) ? "0" : text;
        }
        /// <summary>
        /// Counts distinct challan numbers in column 3 with a HashSet, so several rows from the
        /// same challan count once. An empty grid shows "0". Null formatted values are skipped, but
        /// an empty string is added like any other value.
        /// </summary>
        private void GETGTCOUNTTWO()
        {
            if (dgvSAMITIRACK.Rows.Count > 0)
            {
                var chcount = new System.Collections.Generic.HashSet<string>();
                foreach (DataGridViewRow dr in dgvSAMITIRACK.Rows)
                {
                    if (dr.Cells[3].FormattedValue != null)
                    {
                        chcount.Add(dr.Cells[3].FormattedValue.ToString());
                    }
                }
                txtTWOTOTCHALLAN.Text = chcount.Count.ToString();
                return;
            }
            txtTWOTOTCHALLAN.Text = "0";
        }
        /// <summary>
        /// Selects the last grid row and makes its first cell current. When there is more than one
        /// row, it also scrolls the view down by one row.
        /// </summary>
        private void GETGSELECTTWO()
        {
            if (dgvSAMITIRACK.Rows.Count > 0)
            {
                int lastRowIndex = dgvSAMITIRACK.Rows.Count - 1;
                dgvSAMITIRACK.Rows[lastRowIndex].Selected = true;
                dgvSAMITIRACK.CurrentCell = dgvSAMITIRACK.Rows[lastRowIndex].Cells[0];
                if (dgvSAMITIRACK.Rows.Count > 1)
                {
                    dgvSAMITIRACK.FirstDisplayedScrollingRowIndex = dgvSAMITIRACK.FirstDisplayedScrollingRowIndex + 1;
                }
            }
        }
        /// <summary>
        /// Clears the row-entry boxes, sets rowindexTWO to -1 and puts the cursor back in the
        /// challan box.
        /// </summary>
        private void GETDRESETTWO()
        {
            txtTWOCHALLANNO.Text = "";
            txtTWOVEHICLENO.Text = "";
            txtTWOVEHICLETYPE.Text = "";
            txtTWOFROMLOCATION.Text = "";
            txtTWOTOLOCATION.Text = "";
            txtTWOMATERIAL.Text = "";
            txtTWOBAGKG.Text = "";
            txtTWOBAGS.Text = "";
            txtTWOWEIGHT.Text = "";
            txtTWODISTKM.Text = "";
            // Clearing a rate box fires its TextChanged, which writes "0" into the matching amount
            // box. Each amount box is therefore cleared after its rate box, and txtTWOGAMOUNT,
            // which every rate handler rewrites, is cleared last.
            txtTWOPMTFAIR.Text = "";
            txtTWOPMTAMOUNT.Text = "";
            txtTWOLOADINGFAIR.Text = "";
            txtTWOLOADINGAMOUNT.Text = "";
            txtTWOUNLOADINGFAIR.Text = "";
            txtTWOUNLOADINGAMOUNT.Text = "";
            txtTWOGAMOUNT.Text = "";
            rowindexTWO = -1;
            txtTWOCHALLANNO.Focus();
            txtTWOCHALLANNO.SelectAll();
        }
        /// <summary>
        /// Works from the gamountTWO field that GETTOTALTWO set, not from a text box. The other
        /// charge is gamount × percentage / 100: 10000 at 5 gives 500.00. With no percentage the
        /// charge is "0" and gtotalTWO equals gamount. A parse failure is swallowed and leaves both
        /// the charge box and gtotalTWO unchanged.
        /// </summary>
        private void CALCULATEBELOWABOVETWO()
        {
            try
            {
                txtTWOOTHCHG.Text = string.IsNullOrEmpty(txtTWOEXTRALABEL1.Text.Trim()) ? "0" : (string.IsNullOrEmpty(gamountTWO.ToString()) ? "0" : ((gamountTWO) * Convert.ToDouble(txtTWOEXTRALABEL1.Text.Trim()) / 100).ToString("0.00"));
                // Only a "+" sign adds the charge. Any other combo text subtracts it, so 10000 at
                // 5 gives 10500 with "+" and 9500 otherwise.
                gtotalTWO = string.IsNullOrEmpty(txtTWOEXTRALABEL1.Text.Trim()) ? (string.IsNullOrEmpty(gamountTWO.ToString()) ? 0 : (gamountTWO)) : (string.IsNullOrEmpty(gamountTWO.ToString()) ? 0 : (cmbTWOOTHCHGAL.Text.Trim() == "+" ? ((gamountTWO) + ((gamountTWO) * Convert.ToDouble(txtTWOEXTRALABEL1.Text.Trim())) / 100) : ((gamountTWO) - ((gamountTWO) * Convert.ToDouble(txtTWOEXTRALABEL1.Text.Trim()) / 100))));
            }
            catch
            { }
        }
        /// <summary>
        /// Rounds gtotalTWO to whole units according to the valuetype mode and the roundvalue
        /// threshold. It writes the difference to txtTWOGROUNDOFF and the result to txtTWOGTOTAL.
        /// It shares valuesTWO, subtotalTWO and getroundvalueTWO with the TDS rounding, which
        /// overwrites them right after.
        /// </summary>
        private void CALCULATEBELOWABOVEROUNDOFFTWO()
        {
            try
            {
                string[] cutvalue;
                // Formats to two decimals and splits on '.', so cutvalue[1] holds the fraction as
                // a number from 0 to 99: 10500.37 gives 37.
                cutvalue = gtotalTWO.ToString("0.00").Split('.');
                valuesTWO = Convert.ToDouble(cutvalue[1]);
                // A zero fraction is already whole, so the integer part is used and the round-off
                // is 0.
                if (valuesTWO == 0)
                {
                    subtotalTWO = Convert.ToDouble(cutvalue[0]);
                    getroundvalueTWO = 0;
                }
                else if (valuetype == "Low")
                {
                    if (valuesTWO < roundvalue)
                    {
                        subtotalTWO = Math.Floor(gtotalTWO);
                        getroundvalueTWO = -valuesTWO / 100;
                    }
                    else
                    {
                        subtotalTWO = gtotalTWO;
                        getroundvalueTWO = 0;
                    }
                }
                else if (valuetype == "Both")
                {
                    if (valuesTWO < roundvalue)
                    {
                        subtotalTWO = Math.Floor(gtotalTWO);
                        getroundvalueTWO = -valuesTWO / 100;
                    }
                    else
                    {
                        subtotalTWO = Math.Ceiling(gtotalTWO);
                        getroundvalueTWO = (100 - valuesTWO) / 100;
                    }
                }
                else if (valuetype == "High")
                {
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
                // Both boxes are written only after every branch has set the shared fields. If an
                // exception is caught earlier, both boxes keep their previous text.
                txtTWOGROUNDOFF.Text = getroundvalueTWO.ToString("0.00");
                txtTWOGTOTAL.Text = subtotalTWO.ToString("0.00");
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Takes TDS from the rounded grand total in txtTWOGTOTAL, so it must run after
        /// CALCULATEBELOWABOVEROUNDOFFTWO. At 10500 and 2, the TDS amount is 210.00 and tamountTWO
        /// is 10290. With no percentage the TDS is "0" and tamountTWO is the grand total itself.
        /// </summary>
        private void CALCULATETDSTWO()
        {
            try
            {
                txtTWOTDSAMT.Text = string.IsNullOrEmpty(txtTWOTDSPER.Text.Trim()) ? "0" : (string.IsNullOrEmpty(txtTWOGTOTAL.Text.Trim()) ? "0" : ((Convert.ToDouble(txtTWOGTOTAL.Text.Trim())) * Convert.ToDouble(txtTWOTDSPER.Text.Trim()) / 100).ToString("0.00"));
                tamountTWO = string.IsNullOrEmpty(txtTWOTDSPER.Text.Trim()) ? (string.IsNullOrEmpty(txtTWOGTOTAL.Text.Trim()) ? 0 : Convert.ToDouble(txtTWOGTOTAL.Text.Trim())) : (string.IsNullOrEmpty(txtTWOGTOTAL.Text.Trim()) ? 0 : Convert.ToDouble(txtTWOGTOTAL.Text.Trim()) - (Convert.ToDouble(txtTWOGTOTAL.Text.Trim()) * Convert.ToDouble(txtTWOTDSPER.Text.Trim()) / 100));
            }
            catch
            { }
        }
        /// <summary>
        /// Applies the same mode and threshold rules as CALCULATEBELOWABOVEROUNDOFFTWO, but to
        /// tamountTWO. The result goes to txtTWOTROUNDOFF and txtTWOTAMOUNT. For example, 10289.60
        /// under "Both" with roundvalue 50 becomes 10290 with round-off +0.40.
        /// </summary>
        private void CALCULATETDSROUNDOFFTWO()
        {
            try
            {
                string[] cutvalue;
                cutvalue = tamountTWO.ToString("0.00").Split('.');
                valuesTWO = Convert.ToDouble(cutvalue[1]);
                if (valuesTWO == 0)
                {
                    subtotalTWO = Convert.ToDouble(cutvalue[0]);
                    getroundvalueTWO = 0;
                }
                else if (valuetype == "Low")
                {
                    if (valuesTWO < roundvalue)
                    {
                        subtotalTWO = Math.Floor(tamountTWO);
                        getroundvalueTWO = -valuesTWO / 100;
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
                        getroundvalueTWO = -valuesTWO / 100;
                    }
                    else
                    {
                        subtotalTWO = Math.Ceiling(tamountTWO);
                        getroundvalueTWO = (100 - valuesTWO) / 100;
                    }
                }
                else if (valuetype == "High")
                {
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
                txtTWOTROUNDOFF.Text = getroundvalueTWO.ToString("0.00");
                txtTWOTAMOUNT.Text = subtotalTWO.ToString("0.00");
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// A content click in column 0 removes that row. Totals and the challan count are then
        /// rebuilt from the rows that remain. The RowIndex check ignores clicks on the header.
        /// </summary>
        private void dgvSAMITIRACK_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.RowIndex >= 0)
            {
                dgvSAMITIRACK.Rows.RemoveAt(e.RowIndex);
                GETTOTALTWO();
                GETGTCOUNTTWO();
            }
        }
        /// <summary>
        /// Double-clicking a row on columns 2 to 9 copies its cells 2 to 19 back into the entry
        /// controls, so the row can be edited, and puts the cursor in the fair box.
        /// </summary>
        private void dgvSAMITIRACK_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && (e.ColumnIndex == 2 || e.ColumnIndex == 3 || e.ColumnIndex == 4 || e.ColumnIndex == 5 || e.ColumnIndex == 6 || e.ColumnIndex == 7 || e.ColumnIndex == 8 || e.ColumnIndex == 9))
            {
                dateTwoBilty.Text = dgvSAMITIRACK.Rows[e.RowIndex].Cells[2].FormattedValue.ToString();
                txtTWOCHALLANNO.Text = dgvSAMITIRACK.Rows[e.RowIndex].Cells[3].FormattedValue.ToString();
                txtTWOVEHICLENO.Text = dgvSAMITIRACK.Rows[e.RowIndex].Cells[4].FormattedValue.ToString();
                txtTWOVEHICLETYPE.Text = dgvSAMITIRACK.Rows[e.RowIndex].Cells[5].FormattedValue.ToString();
                txtTWOFROMLOCATION.Text = dgvSAMITIRACK.Rows[e.RowIndex].Cells[6].FormattedValue.ToString();
                txtTWOTOLOCATION.Text = dgvSAMITIRACK.Rows[e.RowIndex].Cells[7].FormattedValue.ToString();
                txtTWOMATERIAL.Text = dgvSAMITIRACK.Rows[e.RowIndex].Cells[8].FormattedValue.ToString();
                txtTWOBAGKG.Text = dgvSAMITIRACK.Rows[e.RowIndex].Cells[9].FormattedValue.ToString();
                txtTWOBAGS.Text = dgvSAMITIRACK.Rows[e.RowIndex].Cells[10].FormattedValue.ToString();
                txtTWOWEIGHT.Text = dgvSAMITIRACK.Rows[e.RowIndex].Cells[11].FormattedValue.ToString();
                // Setting the distance fires the km-rate lookup, which can overwrite the fair box.
                // The next line then writes the row's stored fair, so the row's own value wins.
                txtTWODISTKM.Text = dgvSAMITIRACK.Rows[e.RowIndex].Cells[12].FormattedValue.ToString();
                txtTWOPMTFAIR.Text = dgvSAMITIRACK.Rows[e.RowIndex].Cells[13].FormattedValue.ToString();
                // Each rate assignment above recomputed its amount box. These lines then overwrite
                // the amounts with the values stored in the row, and the gross is restored last.
                txtTWOPMTAMOUNT.Text = dgvSAMITIRACK.Rows[e.RowIndex].Cells[14].FormattedValue.ToString();
                txtTWOLOADINGFAIR.Text = dgvSAMITIRACK.Rows[e.RowIndex].Cells[15].FormattedValue.ToString();
                txtTWOLOADINGAMOUNT.Text = dgvSAMITIRACK.Rows[e.RowIndex].Cells[16].FormattedValue.ToString();
                txtTWOUNLOADINGFAIR.Text = dgvSAMITIRACK.Rows[e.RowIndex].Cells[17].FormattedValue.ToString();
                txtTWOUNLOADINGAMOUNT.Text = dgvSAMITIRACK.Rows[e.RowIndex].Cells[18].FormattedValue.ToString();
                txtTWOGAMOUNT.Text = dgvSAMITIRACK.Rows[e.RowIndex].Cells[19].FormattedValue.ToString();
                txtTWOPMTFAIR.Focus();
            }
        }
        /// <summary>
        /// Clears the selection after binding, so no row appears highlighted once the grid is
        /// filled.
        /// </summary>
        private void dgvSAMITIRACK_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvSAMITIRACK.ClearSelection();
        }
        private void txtTWOBILLTOID_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(this.txtTWOBILLTOID);
        }
        /// <summary>
        /// Down moves focus into the suggestion list and selects the next row, making its first
        /// cell current. Nothing happens past the last row.
        /// </summary>
        private void txtTWOBILLTOID_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                this.ActiveControl = dgvTwoBillToList;
                if (dgvTwoBillToList.RowCount > 0 && dgvTwoBillToList.SelectedRows.Count > 0)
                {
                    int rowscount = dgvTwoBillToList.Rows.Count;
                    int currentrow = dgvTwoBillToList.SelectedCells[0].OwningRow.Index;
                    if (currentrow == rowscount - 1)
                    {
                        return;
                    }
                    dgvTwoBillToList.ClearSelection();
                    dgvTwoBillToList.Rows[currentrow + 1].Selected = true;
                    dgvTwoBillToList.CurrentCell = dgvTwoBillToList.Rows[currentrow + 1].Cells[0];
                }
            }
            // Enter picks the first row of a visible, non-empty list rather than the highlighted
            // one. It fills the ID and name, hides the list, and moves on to the entry-type combo
            // in new mode or the month combo otherwise.
            if (e.KeyCode == Keys.Enter)
            {
                if (dgvTwoBillToList.Visible == true && dgvTwoBillToList.Rows.Count > 0)
                {
                    txtTWOBILLTOID.Text = dgvTwoBillToList.Rows[0].Cells[0].FormattedValue.ToString();
                    txtTWOBILLTONAME.Text = dgvTwoBillToList.Rows[0].Cells[1].FormattedValue.ToString();
                    dgvTwoBillToList.Focus();
                    dgvTwoBillToList.Visible = false;
                    if (rbtnTWONEW.Checked)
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
        /// <summary>
        /// Hides the suggestion list when the previewed key data equals exactly this combination of
        /// flags.
        /// </summary>
        private void txtTWOBILLTOID_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == (Keys.LButton | Keys.Back | Keys.Shift))
            {
                dgvTwoBillToList.Visible = false;
            }
        }
        /// <summary>
        /// Every key release with non-empty text reruns the ledger search and rebinds the list. The
        /// first row is then reselected, so the highlight resets to the top after each keystroke.
        /// Empty text unbinds and hides the list.
        /// </summary>
        private void txtTWOBILLTOID_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtTWOBILLTOID.Text.Trim()))
            {
                dgvTwoBillToList.Visible = true;
                dgvTwoBillToList.DataSource = PopulateBillToDataGridViewTwo();
                // A search that finds nothing, or returns null, leaves no rows, so the list stays
                // hidden.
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
        /// <summary>
        /// Runs SP_LEDGERKEYUP with Action "LEDGER" and the trimmed ID text as the search term. It
        /// returns the filled table, or null for empty text or a database error. It reuses the
        /// shared cmd, da and dt fields, and the finally block closes the shared connection whether
        /// or not the query succeeded.
        /// </summary>
        private DataTable PopulateBillToDataGridViewTwo()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtTWOBILLTOID.Text.Trim()))
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    da.SelectCommand.Parameters.AddWithValue("@Action", "LEDGER");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtTWOBILLTOID.Text.Trim());
                    dt = new DataTable();
                    da.Fill(dt);
                    return dt;
                }
                return null;
            }
            catch (SqlException) { return null; }
            finally { con.Close(); }
        }
        /// <summary>
        /// Clears the name when the ID is left empty, so a stale name is not kept. A non-empty ID
        /// is not checked against the ledger list here.
        /// </summary>
        private void txtTWOBILLTOID_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtTWOBILLTOID.Text.Trim()))
            {
                txtTWOBILLTONAME.Text = "";
            }
        }
        private void dgvTwoBillToList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvTwoBillToList.ClearSelection();
        }
        /// <summary>
        /// Handles keyboard use inside the ledger list: Up and Down move the selection one row
        /// through the helpers below, Enter takes the ID and name from the current cell's row, and
        /// Escape goes back to the search box with its text selected.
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
            if (e.KeyCode == Keys.Enter)
            {
                if (dgvTwoBillToList.Rows.Count > 0)
                {
                    // Takes the ledger from the current cell's row rather than the selected row.
                    // After this the list is hidden and focus moves the same way as Enter in the
                    // search box.
                    txtTWOBILLTOID.Text = dgvTwoBillToList.Rows[dgvTwoBillToList.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                    txtTWOBILLTONAME.Text = dgvTwoBillToList.Rows[dgvTwoBillToList.CurrentCell.RowIndex].Cells[1].FormattedValue.ToString();
                    dgvTwoBillToList.Visible = false;
                    if (rbtnTWONEW.Checked)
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
        /// Selects the row above the first selected cell and clears other selections. It stops at
        /// row 0. Any exception is swallowed.
        /// </summary>
        private void moveTwoBillToLedgerUp()
        {
            try
            {
                if (dgvTwoBillToList.RowCount > 0 && dgvTwoBillToList.SelectedRows.Count > 0)
                {
                    int rowscount = dgvTwoBillToList.Rows.Count;
                    int currentrow = dgvTwoBillToList.SelectedCells[0].OwningRow.Index;
                    if (currentrow == 0)
                    {
                        return;
                    }
                    dgvTwoBillToList.ClearSelection();
                    dgvTwoBillToList.Rows[currentrow - 1].Selected = true;
                }
            }
            catch (Exception es)
            {
                es.ToString();
            }
        }
        /// <summary>
        /// Selects the row below the first selected cell and clears other selections. It stops at
        /// the last row. Any exception is swallowed.
        /// </summary>
        private void moveTwoBillToLedgerDown()
        {
            try
            {
                if (dgvTwoBillToList.RowCount > 0 && dgvTwoBillToList.SelectedRows.Count > 0)
                {
                    int rowscount = dgvTwoBillToList.Rows.Count;
                    int currentrow = dgvTwoBillToList.SelectedCells[0].OwningRow.Index;
                    if (currentrow == rowscount - 1)
                    {
                        return;
                    }
                    dgvTwoBillToList.ClearSelection();
                    dgvTwoBillToList.Rows[currentrow + 1].Selected = true;
                }
            }
            catch (Exception es)
            {
                es.ToString();
            }
        }
        /// <summary>
        /// Hides any warning tooltip on the material box as soon as the user types.
        /// </summary>
        private void txtTWOMATERIAL_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(this.txtTWOMATERIAL);
        }
    }
}
