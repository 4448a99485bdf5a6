/*
 * Runs the rent-amount side of a cash bill form: key filters and leave checks on numeric boxes,
 * totals and a distinct challan count taken from dgvCASHRENT, and a bill-to ledger lookup that
 * fills a pop-up list as the user types. Amounts flow in one fixed chain: GETTOTALONE sums the
 * grid into gamountONE, and CALCULATEBELOWABOVEONE adds or subtracts an extra percentage into
 * gtotalONE. The first round-off then writes txtONEGTOTAL, CALCULATETDSONE reads that box and
 * deducts TDS into tamountONE, and the second round-off writes the net amount. The chain passes
 * values through form fields and text boxes, so its four calls must run in that order. Editing the
 * extra percentage, its sign or the TDS rate reruns the part of the chain that depends on it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Management;
using System.Speech.Synthesis;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLCASH : Form
    {
        /// <summary>
        /// Distance accepts any key, since this handler and its TextChanged have empty bodies.
        /// </summary>
        private void txtONEDISTKM_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void txtONEDISTKM_TextChanged(object sender, System.EventArgs e)
        {

        }

        private void txtONEPMTFAIR_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Hides any tooltip left by the Leave check as soon as the user types again.
            toolTip.Hide(txtONEPMTFAIR);
            // Allows digits, control keys such as Backspace, and a single decimal point; a second
            // '.' is swallowed, so "12.5" can be typed but "12.5." cannot.
            if (e.KeyChar == '.')
            {
                if (txtONEPMTFAIR.Text.Trim().Contains("."))
                {
                    e.Handled = true;
                    return;
                }
            }
            else
            { if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && e.KeyChar != '.') e.Handled = true; }
        }
        /// <summary>
        /// Catches the two forms the key filter lets through that are not a finished number: "."
        /// alone and a trailing point such as "45.". Focus is pulled back with the text selected so
        /// the next keystroke replaces it. A leading point such as ".5" passes.
        /// </summary>
        private void txtONEPMTFAIR_Leave(object sender, System.EventArgs e)
        {
            // Only when Dot only Validation
            if (txtONEPMTFAIR.Text.Trim().Equals("."))
            {
                toolTip.ToolTipTitle = "WRONG INPUT";
                toolTip.Show("ONLY DOT IS NOT ALLOWED", txtONEPMTFAIR);
                txtONEPMTFAIR.Focus();
                txtONEPMTFAIR.SelectAll();
            }
            // Only when Dot string ends
            else if (Regex.IsMatch(txtONEPMTFAIR.Text.Trim(), @"^\d+\.$"))
            {
                toolTip.ToolTipTitle = "WRONG INPUT";
                toolTip.Show("PLEASE ENTER A VALUE AFTER THE DECIMAL POINT", txtONEPMTFAIR);
                txtONEPMTFAIR.Focus();
                txtONEPMTFAIR.SelectAll();
            }
        }
        private void txtONEPMTFAIR_TextChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Same filter as the fare box: digits, control keys and one decimal point.
        /// </summary>
        private void txtONEPMTAMOUNT_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtONEPMTAMOUNT);
            if (e.KeyChar == '.')
            {
                if (txtONEPMTAMOUNT.Text.Trim().Contains("."))
                {
                    e.Handled = true;
                    return;
                }
            }
            else
            { if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && e.KeyChar != '.') e.Handled = true; }
        }
        /// <summary>
        /// Same Leave checks as the fare box, so "." or "45." keeps focus here until corrected.
        /// </summary>
        private void txtONEPMTAMOUNT_Leave(object sender, System.EventArgs e)
        {
            // Only when Dot only Validation
            if (txtONEPMTAMOUNT.Text.Trim().Equals("."))
            {
                toolTip.ToolTipTitle = "WRONG INPUT";
                toolTip.Show("ONLY DOT IS NOT ALLOWED", txtONEPMTAMOUNT);
                txtONEPMTAMOUNT.Focus();
                txtONEPMTAMOUNT.SelectAll();
            }
            // Only when Dot string ends
            else if (Regex.IsMatch(txtONEPMTAMOUNT.Text.Trim(), @"^\d+\.$"))
            {
                toolTip.ToolTipTitle = "WRONG INPUT";
                toolTip.Show("PLEASE ENTER A VALUE AFTER THE DECIMAL POINT", txtONEPMTAMOUNT);
                txtONEPMTAMOUNT.Focus();
                txtONEPMTAMOUNT.SelectAll();
            }
        }
        private void txtONEPMTAMOUNT_TextChanged(object sender, System.EventArgs e)
        {
            // Mirrors the amount into txtONEGAMOUNT, writing "0" when the box is blank.
            try
            { txtONEGAMOUNT.Text = string.IsNullOrEmpty(txtONEPMTAMOUNT.Text.Trim()) ? "0" : txtONEPMTAMOUNT.Text.Trim(); }
            catch { }
        }

        /// <summary>
        /// Delete is blocked here and every typed character is swallowed in KeyPress, so the sign
        /// can change only by choosing an item from the list.
        /// </summary>
        private void cmbONEOTHCHGAL_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete) e.Handled = true;
        }

        private void cmbONEOTHCHGAL_KeyPress(object sender, KeyPressEventArgs e)
        { e.Handled = true; }

        /// <summary>
        /// The sign switches between adding and subtracting the extra percentage, so the whole
        /// chain from the gross total down to the TDS net is rebuilt, in the order each step needs.
        /// </summary>
        private void cmbONEOTHCHGAL_TextChanged(object sender, System.EventArgs e)
        {
            CALCULATEBELOWABOVEONE();
            CALCULATEBELOWABOVEROUNDOFFONE();
            CALCULATETDSONE();
            CALCULATETDSROUNDOFFONE();
        }

        /// <summary>
        /// Digits, control keys and one decimal point, like the other numeric boxes, but with no
        /// Leave check; an entry of "." alone fails to convert in CALCULATEBELOWABOVEONE and the
        /// catch there leaves the previous figures.
        /// </summary>
        private void txtONEEXTRALABEL1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                if (txtONEEXTRALABEL1.Text.Trim().Contains("."))
                {
                    e.Handled = true;
                    return;
                }
            }
            else
            { if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.') e.Handled = true; }
        }
        /// <summary>
        /// Each edit of the percentage reruns the full chain, since the gross total and everything
        /// after it depend on it.
        /// </summary>
        private void txtONEEXTRALABEL1_TextChanged(object sender, System.EventArgs e)
        {
            CALCULATEBELOWABOVEONE();
            CALCULATEBELOWABOVEROUNDOFFONE();
            CALCULATETDSONE();
            CALCULATETDSROUNDOFFONE();
        }

        /// <summary>
        /// Same key filter for the TDS rate.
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
            else
            { if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.') e.Handled = true; }
        }
        /// <summary>
        /// Only the TDS pair reruns: the rate does not affect gtotalONE or txtONEGTOTAL, which the
        /// TDS step reads.
        /// </summary>
        private void txtONETDSPER_TextChanged(object sender, System.EventArgs e)
        {
            CALCULATETDSONE();
            CALCULATETDSROUNDOFFONE();
        }

        /// <summary>
        /// Rebuilds the column totals from every grid row, then reruns the amount chain so the
        /// gross, round-off and net boxes match the grid.
        /// </summary>
        private void GETTOTALONE()
        {
            try
            {
                // The sums are reset first because the loop adds onto these fields; without this
                // each call would add on top of the previous totals.
                gbagONE = 0; gweightONE = 0; grentONE = 0; gloadingONE = 0; gamountONE = 0;
                for (int i = 0; i < dgvCASHRENT.Rows.Count; i++)
                {
                    // Bags may carry a fraction (a challan's 12.50 bags). A blank or non-numeric
                    // cell counts as 0, so the loop always covers every row.
                    gbagONE = gbagONE + CellToDouble(dgvCASHRENT.Rows[i].Cells[10].FormattedValue);
                    // Column 11 weight, 14 rent, 16 loading and 19 amount are summed the same way;
                    // column 19's sum, gamountONE, is the base the amount chain works from.
                    gweightONE = gweightONE + CellToDouble(dgvCASHRENT.Rows[i].Cells[11].FormattedValue);
                    grentONE = grentONE + CellToDouble(dgvCASHRENT.Rows[i].Cells[14].FormattedValue);
                    gloadingONE = gloadingONE + CellToDouble(dgvCASHRENT.Rows[i].Cells[16].FormattedValue);
                    gamountONE = gamountONE + CellToDouble(dgvCASHRENT.Rows[i].Cells[19].FormattedValue);
                }
                txtONETOTBAG.Text = gbagONE.ToString();
                txtONETOTWEIGHT.Text = gweightONE.ToString();
                txtONETOTRENT.Text = grentONE.ToString();
                txtONETOTAMOUNT.Text = gamountONE.ToString();
                // Provisional: the round-off call below overwrites txtONEGTOTAL with the rounded
                // gross, so this value stays only if that call throws.
                txtONEGTOTAL.Text = gamountONE.ToString("0.00");
                CALCULATEBELOWABOVEONE();
                CALCULATEBELOWABOVEROUNDOFFONE();
                CALCULATETDSONE();
                CALCULATETDSROUNDOFFONE();
            }
            catch (Exception ex)
            { ex.ToString(); }
        }
        /// <summary>
        /// Converts a cell's display value to a number, treating null, blank or unparsable text as
        /// 0 so one bad cell cannot stop the totals: "12.50" gives 12.5, "" gives 0.
        /// </summary>
        private static double CellToDouble(object value)
        {
            double result;
            return double.TryParse(Convert.ToString(value), out result) ? result : 0;
        }
        /// <summary>
        /// Counts distinct challan numbers in column 3: rows with challans A, A and B give 2,
        /// because the HashSet keeps one copy of each value. A blank cell's "" counts as one value
        /// too.
        /// </summary>
        private void GETGTCOUNTONE()
        {
            if (dgvCASHRENT.Rows.Count > 0)
            {
                HashSet<string> uniqueGCOUNTONE = new HashSet<string>();
                foreach (DataGridViewRow row in dgvCASHRENT.Rows)
                {
                    if (row.Cells[3].FormattedValue != null)
                    {
                        uniqueGCOUNTONE.Add(row.Cells[3].FormattedValue.ToString());
                    }
                }
                txtONETOTCHALLAN.Text = uniqueGCOUNTONE.Count.ToString();
            }
            else
            { txtONETOTCHALLAN.Text = "0"; }
        }
        /// <summary>
        /// Selects the last row and makes it current, which scrolls it into view; with more than
        /// one row the first shown row then moves down by one.
        /// </summary>
        private void GETGSELECTONE()
        {
            if (dgvCASHRENT.Rows.Count > 0)
            {
                int lastlyRowgIndexONE = dgvCASHRENT.Rows.Count - 1;
                dgvCASHRENT.Rows[lastlyRowgIndexONE].Selected = true;
                dgvCASHRENT.CurrentCell = dgvCASHRENT.Rows[lastlyRowgIndexONE].Cells[0];
                if (dgvCASHRENT.Rows.Count > 1)
                    dgvCASHRENT.FirstDisplayedScrollingRowIndex = dgvCASHRENT.FirstDisplayedScrollingRowIndex + 1;
            }
        }
        /// <summary>
        /// Clears the row-entry boxes and returns the cursor to the challan number, ready for the
        /// next row. Clearing txtONEPMTAMOUNT fires its TextChanged, which puts "0" into
        /// txtONEGAMOUNT before the next line clears it.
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
        /// Works out the extra charge as a percentage of gamountONE and applies it in the direction
        /// shown by cmbONEOTHCHGAL: "+" adds, any other text subtracts. Amount 10000 at 5 gives
        /// txtONEOTHCHG 500.00 and gtotalONE 10500 with "+", or 9500 otherwise. A blank percentage
        /// gives a 0 charge and gtotalONE equal to gamountONE; text that will not convert throws
        /// and the catch keeps earlier values.
        /// </summary>
        private void CALCULATEBELOWABOVEONE()
        {
            try
            {
                txtONEOTHCHG.Text = string.IsNullOrEmpty(txtONEEXTRALABEL1.Text.Trim()) ? "0" : string.IsNullOrEmpty(gamountONE.ToString()) ? "0" : ((gamountONE * Convert.ToDouble(txtONEEXTRALABEL1.Text.Trim()) / 100)).ToString("0.00");
                gtotalONE = string.IsNullOrEmpty(txtONEEXTRALABEL1.Text.Trim()) ? string.IsNullOrEmpty(gamountONE.ToString()) ? 0 : gamountONE : (string.IsNullOrEmpty(gamountONE.ToString())) ? 0 : cmbONEOTHCHGAL.Text.Trim() == "+" ? gamountONE + gamountONE * Convert.ToDouble(txtONEEXTRALABEL1.Text.Trim()) / 100 : gamountONE - gamountONE * Convert.ToDouble(txtONEEXTRALABEL1.Text.Trim()) / 100;
            }
            catch { }
        }
        /// <summary>
        /// Rounds gtotalONE to a whole number according to valuetype and roundvalue, writing the
        /// difference to txtONEGROUNDOFF and the result to txtONEGTOTAL.
        /// </summary>
        private void CALCULATEBELOWABOVEROUNDOFFONE()
        {
            try
            {
                // The fraction is taken from the text form: 1234.37 becomes "1234.37", split into
                // "1234" and "37", so valuesONE is 37, a value from 0 to 99 that is compared
                // against roundvalue.
                string[] TEXTVALUE = gtotalONE.ToString("0.00").Split('.');
                valuesONE = Convert.ToDouble(TEXTVALUE[1]);
                // A total with no fraction, such as 1234.00, is kept as is with zero round-off
                // whatever the mode.
                if (valuesONE == 0)
                {
                    subtotalONE = Convert.ToDouble(TEXTVALUE[0]);
                    getroundvalueONE = 0;
                }
                else
                if (valuetype == "Low")
                {
                    // "Low" only rounds down: with roundvalue 50, 1234.37 becomes 1234 with
                    // round-off -0.37, while 1234.62 is left unchanged.
                    if (valuesONE < roundvalue)
                    { subtotalONE = Math.Floor(gtotalONE); getroundvalueONE = -(valuesONE / 100); }// Below
                    else
                    { subtotalONE = gtotalONE; getroundvalueONE = 0; }
                }
                else
                if (valuetype == "Both")
                {
                    // "Both" rounds at the roundvalue split: with 50, 1234.37 gives 1234 and
                    // -0.37, and 1234.62 gives 1235 and +0.38 from (100 - 62) / 100.
                    if (valuesONE < roundvalue)
                    { subtotalONE = Math.Floor(gtotalONE); getroundvalueONE = -(valuesONE / 100); }// Below
                    else
                    { subtotalONE = Math.Ceiling(gtotalONE); getroundvalueONE = (100 - valuesONE) / 100; }// Above
                }
                else
                if (valuetype == "High")
                {
                    // "High" only rounds up, once the digits reach roundvalue; below that the
                    // total stays unrounded. Any other valuetype leaves the total unrounded with
                    // zero round-off.
                    if (valuesONE >= roundvalue)
                    { subtotalONE = Math.Ceiling(gtotalONE); getroundvalueONE = (100 - valuesONE) / 100; }// Above
                    else
                    { subtotalONE = gtotalONE; getroundvalueONE = 0; }
                }
                else
                { subtotalONE = gtotalONE; getroundvalueONE = 0; }
                // The rounded gross replaces the provisional total in txtONEGTOTAL;
                // CALCULATETDSONE reads this box, so this method must run before it.
                txtONEGROUNDOFF.Text = getroundvalueONE.ToString("0.00");
                txtONEGTOTAL.Text = subtotalONE.ToString("0.00");
            }
            catch (Exception ex)
            { ex.ToString(); }
        }
        /// <summary>
        /// Deducts TDS from the rounded gross in txtONEGTOTAL: gross 10500 at 2 gives txtONETDSAMT
        /// 210.00 and tamountONE 10290. A blank rate gives no deduction and tamountONE equal to the
        /// gross; a blank gross gives 0.
        /// </summary>
        private void CALCULATETDSONE()
        {
            try
            {
                txtONETDSAMT.Text = string.IsNullOrEmpty(txtONETDSPER.Text.Trim()) ? "0" : string.IsNullOrEmpty(txtONEGTOTAL.Text.Trim()) ? "0" : ((Convert.ToDouble(txtONEGTOTAL.Text.Trim()) * Convert.ToDouble(txtONETDSPER.Text.Trim()) / 100)).ToString("0.00");
                tamountONE = string.IsNullOrEmpty(txtONETDSPER.Text.Trim()) ? string.IsNullOrEmpty(txtONEGTOTAL.Text.Trim()) ? 0 : Convert.ToDouble(txtONEGTOTAL.Text.Trim()) : (string.IsNullOrEmpty(txtONEGTOTAL.Text.Trim())) ? 0 : Convert.ToDouble(txtONEGTOTAL.Text.Trim()) - Convert.ToDouble(txtONEGTOTAL.Text.Trim()) * Convert.ToDouble(txtONETDSPER.Text.Trim()) / 100;
            }
            catch { }
        }
        /// <summary>
        /// Same rounding rules as the gross round-off, applied to tamountONE and written to
        /// txtONETROUNDOFF and txtONETAMOUNT. It reuses valuesONE, subtotalONE and
        /// getroundvalueONE, so after the chain these fields hold the net figures, not the gross
        /// ones.
        /// </summary>
        private void CALCULATETDSROUNDOFFONE()
        {
            try
            {
                // For example, 10289.85 splits into "10289" and "85", so valuesONE is 85.
                string[] TEXTVALUE = tamountONE.ToString("0.00").Split('.');
                valuesONE = Convert.ToDouble(TEXTVALUE[1]);
                if (valuesONE == 0)
                {
                    subtotalONE = Convert.ToDouble(TEXTVALUE[0]);
                    getroundvalueONE = 0;
                }
                else
                if (valuetype == "Low")
                {
                    if (valuesONE < roundvalue)
                    { subtotalONE = Math.Floor(tamountONE); getroundvalueONE = -(valuesONE / 100); }// Below
                    else
                    { subtotalONE = tamountONE; getroundvalueONE = 0; }
                }
                else
                if (valuetype == "Both")
                {
                    if (valuesONE < roundvalue)
                    { subtotalONE = Math.Floor(tamountONE); getroundvalueONE = -(valuesONE / 100); }// Below
                    else
                    { subtotalONE = Math.Ceiling(tamountONE); getroundvalueONE = (100 - valuesONE) / 100; }// Above
                }
                else
                if (valuetype == "High")
                {
                    if (valuesONE >= roundvalue)
                    { subtotalONE = Math.Ceiling(tamountONE); getroundvalueONE = (100 - valuesONE) / 100; }// Above
                    else
                    { subtotalONE = tamountONE; getroundvalueONE = 0; }
                }
                else
                { subtotalONE = tamountONE; getroundvalueONE = 0; }
                txtONETROUNDOFF.Text = getroundvalueONE.ToString("0.00");
                txtONETAMOUNT.Text = subtotalONE.ToString("0.00");
                // A cash bill is settled when it is made, so its credit is the net amount.
                settamountONE = subtotalONE;
            }
            catch (Exception ex)
            { ex.ToString(); }
        }

        /// <summary>
        /// A click on column 0 content removes that row, and the totals and challan count are
        /// rebuilt at once so the bill's sums drop the deleted row. The header row (index -1) is
        /// ignored.
        /// </summary>
        private void dgvCASHRENT_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.RowIndex >= 0)
            {
                dgvCASHRENT.Rows.RemoveAt(e.RowIndex);
                GETTOTALONE();
                GETGTCOUNTONE();
            }
        }
        /// <summary>
        /// Double-clicking columns 2 to 9 copies the row's values back into the entry boxes for
        /// editing; other columns and the header row do nothing.
        /// </summary>
        private void dgvCASHRENT_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            if (e.ColumnIndex == 2 || e.ColumnIndex == 3 || e.ColumnIndex == 4 || e.ColumnIndex == 5 || e.ColumnIndex == 6 || e.ColumnIndex == 7 || e.ColumnIndex == 8 || e.ColumnIndex == 9)
            {
                dateOneBilty.Text = dgvCASHRENT.Rows[e.RowIndex].Cells[2].FormattedValue.ToString();
                txtONECHALLANNO.Text = dgvCASHRENT.Rows[e.RowIndex].Cells[3].FormattedValue.ToString();
                txtONEVEHICLENO.Text = dgvCASHRENT.Rows[e.RowIndex].Cells[4].FormattedValue.ToString();
                txtONEVEHICLETYPE.Text = dgvCASHRENT.Rows[e.RowIndex].Cells[5].FormattedValue.ToString();
                txtONEFROMLOCATION.Text = dgvCASHRENT.Rows[e.RowIndex].Cells[6].FormattedValue.ToString();
                txtONETOLOCATION.Text = dgvCASHRENT.Rows[e.RowIndex].Cells[7].FormattedValue.ToString();
                txtONEMATERIAL.Text = dgvCASHRENT.Rows[e.RowIndex].Cells[8].FormattedValue.ToString();
                txtONEBAGKG.Text = dgvCASHRENT.Rows[e.RowIndex].Cells[9].FormattedValue.ToString();
                txtONEBAGS.Text = dgvCASHRENT.Rows[e.RowIndex].Cells[10].FormattedValue.ToString();
                txtONEWEIGHT.Text = dgvCASHRENT.Rows[e.RowIndex].Cells[11].FormattedValue.ToString();
                txtONEDISTKM.Text = dgvCASHRENT.Rows[e.RowIndex].Cells[12].FormattedValue.ToString();
                txtONEPMTFAIR.Text = dgvCASHRENT.Rows[e.RowIndex].Cells[13].FormattedValue.ToString();
                // Setting the amount box fires its TextChanged, which copies the amount into
                // txtONEGAMOUNT; the next line then overwrites that with column 19.
                txtONEPMTAMOUNT.Text = dgvCASHRENT.Rows[e.RowIndex].Cells[14].FormattedValue.ToString();
                txtONEGAMOUNT.Text = dgvCASHRENT.Rows[e.RowIndex].Cells[19].FormattedValue.ToString();
                txtONEPMTFAIR.Focus();
            }
        }
        /// <summary>
        /// Clears the selection the grid applies after binding, so no row shows as picked until the
        /// user or GETGSELECTONE selects one.
        /// </summary>
        private void dgvCASHRENT_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvCASHRENT.ClearSelection();
        }

        /// <summary>
        /// Hides a tooltip shown on this box, if any, when a key is typed.
        /// </summary>
        private void txtONEBILLTOID_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtONEBILLTOID);
        }
        /// <summary>
        /// Down moves focus to the ledger list and advances its selection one row, stopping at the
        /// last. Return accepts the first row, not the highlighted one, then hides the list;
        /// choosing another row goes through dgvOneBillToList_KeyDown instead.
        /// </summary>
        private void txtONEBILLTOID_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                this.ActiveControl = dgvOneBillToList;
                if (dgvOneBillToList.RowCount > 0 && dgvOneBillToList.SelectedRows.Count > 0)
                {
                    int rowCount = dgvOneBillToList.Rows.Count;
                    int selIndex = dgvOneBillToList.SelectedCells[0].OwningRow.Index;
                    if (selIndex == rowCount - 1) return;
                    dgvOneBillToList.ClearSelection();
                    dgvOneBillToList.Rows[(selIndex + 1)].Selected = true;
                    dgvOneBillToList.CurrentCell = dgvOneBillToList.Rows[(selIndex + 1)].Cells[0];
                }
            }
            if (e.KeyCode == Keys.Return)
            {
                if (dgvOneBillToList.Visible == true)
                {
                    if (dgvOneBillToList.Rows.Count > 0)
                    {
                        txtONEBILLTOID.Text = dgvOneBillToList.Rows[0].Cells[0].FormattedValue.ToString();
                        txtONEBILLTONAME.Text = dgvOneBillToList.Rows[0].Cells[1].FormattedValue.ToString();
                        dgvOneBillToList.Focus();
                        dgvOneBillToList.Visible = false;
                        // After a pick, focus goes to the entry type for a new bill and to the
                        // month otherwise.
                        if (rbtnONENEW.Checked == true)
                            cmbONEENTRYTYPE.Focus();
                        else
                            cmbONEMONTH.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Back (8) combined with LButton (1) is the Tab key (9), so this matches Shift+Tab and
        /// hides the list when the user tabs backwards.
        /// </summary>
        private void txtONEBILLTOID_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == (Keys.Back | Keys.LButton | Keys.Shift)) { dgvOneBillToList.Visible = false; }
        }
        /// <summary>
        /// Runs a fresh ledger search on every key release while the box has text; the list shows
        /// only when the search returns rows, with the first row selected. Clearing the box unbinds
        /// and hides the list.
        /// </summary>
        private void txtONEBILLTOID_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtONEBILLTOID.Text.Trim()))
            {
                dgvOneBillToList.Visible = true;
                dgvOneBillToList.DataSource = PopulateBillToDataGridViewOne();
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
        private DataTable PopulateBillToDataGridViewOne()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtONEBILLTOID.Text.Trim()))
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    da.SelectCommand.Parameters.AddWithValue("@Action", "LEDGER");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtONEBILLTOID.Text.Trim());
                    // Fill opens con itself when it is closed.
                    dt = new DataTable(); da.Fill(dt); return dt;
                }
                else return null;
            }
            catch (SqlException ex) { ex.ToString(); return null; }
            finally { con.Close(); }
        }
        /// <summary>
        /// A blank id clears the shown name; a non-blank id keeps whatever name was last picked.
        /// </summary>
        private void txtONEBILLTOID_Leave(object sender, System.EventArgs e)
        {
            if (string.IsNullOrEmpty(txtONEBILLTOID.Text.Trim()))
            { txtONEBILLTONAME.Text = ""; return; }
        }
        /// <summary>
        /// Clears the default selection set during binding; txtONEBILLTOID_KeyUp selects row 0
        /// itself after setting DataSource.
        /// </summary>
        private void dgvOneBillToList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvOneBillToList.ClearSelection();
        }
        /// <summary>
        /// Up and Down move the highlight through the helpers, Return takes the row of the current
        /// cell, and Escape returns to the id box with its text selected.
        /// </summary>
        private void dgvOneBillToList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { moveOneBillToLedgerUp(); }
            if (e.KeyCode == Keys.Down) { moveOneBillToLedgerDown(); }
            if (e.KeyCode == Keys.Return)
            {
                if (dgvOneBillToList.Rows.Count > 0)
                {
                    txtONEBILLTOID.Text = dgvOneBillToList.Rows[dgvOneBillToList.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                    txtONEBILLTONAME.Text = dgvOneBillToList.Rows[dgvOneBillToList.CurrentCell.RowIndex].Cells[1].FormattedValue.ToString();
                    dgvOneBillToList.Visible = false;
                    if (rbtnONENEW.Checked == true)
                        cmbONEENTRYTYPE.Focus();
                    else
                        cmbONEMONTH.Focus();
                }
            }
            if (e.KeyCode == Keys.Escape) { txtONEBILLTOID.Select(0, txtONEBILLTOID.Text.Trim().Length); txtONEBILLTOID.Focus(); }
        }
        /// <summary>
        /// Moves the highlight up one row, stopping at the first; an empty list or one with nothing
        /// selected is left alone.
        /// </summary>
        private void moveOneBillToLedgerUp()
        {
            try
            {
                if (dgvOneBillToList.RowCount > 0 && dgvOneBillToList.SelectedRows.Count > 0)
                {
                    _ = dgvOneBillToList.Rows.Count;
                    int selIndex = dgvOneBillToList.SelectedCells[0].OwningRow.Index;
                    if (selIndex == 0) return;
                    dgvOneBillToList.ClearSelection();
                    dgvOneBillToList.Rows[--selIndex].Selected = true;
                }
            }
            catch (Exception ex) { ex.ToString(); }
        }
        /// <summary>
        /// Moves the highlight down one row, stopping at the last; an empty list or one with
        /// nothing selected is left alone.
        /// </summary>
        private void moveOneBillToLedgerDown()
        {
            try
            {
                if (dgvOneBillToList.RowCount > 0 && dgvOneBillToList.SelectedRows.Count > 0)
                {
                    int rowCount = dgvOneBillToList.Rows.Count;
                    int selIndex = dgvOneBillToList.SelectedCells[0].OwningRow.Index;
                    if (selIndex == rowCount - 1) return;
                    dgvOneBillToList.ClearSelection();
                    dgvOneBillToList.Rows[++selIndex].Selected = true;
                }
            }
            catch (Exception ex) { ex.ToString(); }
        }

        /// <summary>
        /// These material handlers have empty bodies, so the material box and dgvOneMaterialList
        /// keep their default key and binding behaviour.
        /// </summary>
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
        private void txtONEMATERIAL_Leave(object sender, System.EventArgs e)
        {
        }
        private void dgvOneMaterialList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
        }
        private void dgvOneMaterialList_KeyDown(object sender, KeyEventArgs e)
        {
        }
    }
}
