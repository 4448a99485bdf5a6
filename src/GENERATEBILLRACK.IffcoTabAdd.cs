/*
 * Click handler for the THREE set of input controls: it checks that six required text boxes are
 * filled, then writes the panel's trimmed values into one row of dgvIFFCORACK. A row whose challan
 * number (cell 3) and material (cell 8) both match the inputs is overwritten in place. Otherwise a
 * new row is appended, either straight into the grid's rows or as a DataRow on the bound DataTable
 * when the grid has a data source and rbtnTHREENEW is unchecked. Every successful write clears the
 * selection and then calls GETGSELECTTHREE, GETGTCOUNTTHREE, GETTOTALTHREE and GETDRESETTHREE in
 * that order. The form fields rowindexTHREE and rowTHREE carry the matched and appended row
 * indexes. Errors are shown in a message box, and con is closed on every exit.
 */
#region

using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

#endregion

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLRACK : Form
    {
        /// <summary>
        /// The handler validates the inputs, looks for an existing row with the same challan number
        /// and material, and then updates that row or adds a new one. Optional numeric fields left
        /// blank are stored as "0", so a written row always holds text in cells 9 to 19.
        /// </summary>
        private void btnTHREEADD_Click(object sender, EventArgs e)
        {
            // Exceptions thrown in this block are shown to the user instead of being propagated.
            // This includes a FormatException from Convert.ToDateTime when the picker text cannot
            // be parsed.
            try
            {
                // The checks run in a fixed order and stop at the first empty field, so only one
                // tooltip appears per click. Because of the trim, a field holding only spaces
                // counts as empty. Only these six fields are required; vehicle type, bag kg,
                // weight, distance, the two PMT fields and gross amount may be blank.
                if (string.IsNullOrEmpty(txtTHREECHALLANNO.Text.Trim()))
                {
                    // One shared toolTip serves every field, so its title is set before each Show
                    // to replace whatever an earlier message left there.
                    toolTip.ToolTipTitle = "EMPTY";
                    // Show anchors the message to the empty text box, and focus then moves there
                    // so the user can type immediately.
                    toolTip.Show("CHALLAN NO. SHOULDN'T EMPTY", txtTHREECHALLANNO);
                    txtTHREECHALLANNO.Focus();
                }
                else if (string.IsNullOrEmpty(txtTHREEVEHICLENO.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("VEHICLE NO. SHOULDN'T EMPTY", txtTHREEVEHICLENO);
                    txtTHREEVEHICLENO.Focus();
                }
                else if (string.IsNullOrEmpty(txtTHREEFROMLOCATION.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("LOADING POINT SHOULDN'T EMPTY", txtTHREEFROMLOCATION);
                    txtTHREEFROMLOCATION.Focus();
                }
                else if (string.IsNullOrEmpty(txtTHREETOLOCATION.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("UNLOADING POINT SHOULDN'T EMPTY", txtTHREETOLOCATION);
                    txtTHREETOLOCATION.Focus();
                }
                else if (string.IsNullOrEmpty(txtTHREEMATERIAL.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("MATERIAL SHOULDN'T EMPTY", txtTHREEMATERIAL);
                    txtTHREEMATERIAL.Focus();
                }
                else if (string.IsNullOrEmpty(txtTHREEBAGS.Text.Trim()))
                {
                    // Bags is the last required check. Once it passes, all six required values are
                    // known to be non-blank for the rest of the method.
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("BAG SHOULDN'T EMPTY", txtTHREEBAGS);
                    txtTHREEBAGS.Focus();
                }
                else
                {
                    // This is reset to -1 on every click so that a match from an earlier click is
                    // not reused; -1 means no row matches.
                    rowindexTHREE = -1;
                    // The loop scans every row and does not break, so the last match wins. With
                    // matches at rows 1 and 4, rowindexTHREE ends as 4 and only row 4 is updated.
                    foreach (DataGridViewRow dataGridViewRow in dgvIFFCORACK.Rows)
                    {
                        // A row matches when its displayed challan number (cell 3) and material
                        // (cell 8) equal the trimmed inputs exactly. string.Equals here is ordinal
                        // and case-sensitive, so "x" does not match "X", and a cell text with
                        // trailing spaces does not match either. FormattedValue is compared, so
                        // the text shown in the grid is what counts.
                        if (dataGridViewRow.Cells[3].FormattedValue.ToString().Equals(txtTHREECHALLANNO.Text.Trim()) &&
                            dataGridViewRow.Cells[8].FormattedValue.ToString().Equals(txtTHREEMATERIAL.Text.Trim()))
                        {
                            rowindexTHREE = dataGridViewRow.Index;
                        }
                    }

                    // The radio button only changes how an unmatched entry is appended. When it is
                    // checked, the row goes straight into the grid's Rows collection; when it is
                    // unchecked, a bound grid gets a new DataRow instead. A matched row is
                    // overwritten either way.
                    if (rbtnTHREENEW.Checked)
                    {
                        if (rowindexTHREE == -1)
                        {
                            dgvIFFCORACK.Rows.Add();
                            // The return value of Rows.Add is not used; the last index is taken as
                            // the new row, and every cell below is written through it.
                            rowTHREE = dgvIFFCORACK.Rows.Count - 1;
                            // The picker text is parsed with the current culture and rewritten as
                            // day/month/year with a two-digit day and month. In a custom pattern
                            // the slash becomes the current culture's date separator, so the
                            // stored text follows the machine's culture.
                            dgvIFFCORACK[2, rowTHREE].Value = Convert.ToDateTime(dateThreeBilty.Text)
                                .ToString("dd/MM/yyyy");
                            // Cells 3 and 8 get the same trimmed challan number and material that
                            // the match uses. A later click with the same pair therefore finds
                            // this row and updates it instead of adding another.
                            dgvIFFCORACK[3, rowTHREE].Value = txtTHREECHALLANNO.Text.Trim();
                            dgvIFFCORACK[4, rowTHREE].Value = txtTHREEVEHICLENO.Text.Trim();
                            dgvIFFCORACK[5, rowTHREE].Value = txtTHREEVEHICLETYPE.Text.Trim();
                            dgvIFFCORACK[6, rowTHREE].Value = txtTHREEFROMLOCATION.Text.Trim();
                            dgvIFFCORACK[7, rowTHREE].Value = txtTHREETOLOCATION.Text.Trim();
                            dgvIFFCORACK[8, rowTHREE].Value = txtTHREEMATERIAL.Text.Trim();
                            // A blank optional number becomes the string "0". Values are stored as
                            // text without parsing, so a typed "12.5" goes into the cell
                            // unchanged.
                            dgvIFFCORACK[9, rowTHREE].Value = string.IsNullOrEmpty(txtTHREEBAGKG.Text.Trim())
                                ? "0"
                                : txtTHREEBAGKG.Text.Trim();
                            dgvIFFCORACK[10, rowTHREE].Value = string.IsNullOrEmpty(txtTHREEBAGS.Text.Trim())
                                ? "0"
                                : txtTHREEBAGS.Text.Trim();
                            dgvIFFCORACK[11, rowTHREE].Value = string.IsNullOrEmpty(txtTHREEWEIGHT.Text.Trim())
                                ? "0"
                                : txtTHREEWEIGHT.Text.Trim();
                            dgvIFFCORACK[12, rowTHREE].Value = string.IsNullOrEmpty(txtTHREEDISTKM.Text.Trim())
                                ? "0"
                                : txtTHREEDISTKM.Text.Trim();
                            dgvIFFCORACK[13, rowTHREE].Value = string.IsNullOrEmpty(txtTHREEPMTFAIR.Text.Trim())
                                ? "0"
                                : txtTHREEPMTFAIR.Text.Trim();
                            dgvIFFCORACK[14, rowTHREE].Value = string.IsNullOrEmpty(txtTHREEPMTAMOUNT.Text.Trim())
                                ? "0"
                                : txtTHREEPMTAMOUNT.Text.Trim();
                            // Cells 15 to 18 are always set to "0" on this panel. The bound path
                            // writes the same zeros to the loading and unloading rate and amount
                            // columns.
                            dgvIFFCORACK[15, rowTHREE].Value = "0";
                            dgvIFFCORACK[16, rowTHREE].Value = "0";
                            dgvIFFCORACK[17, rowTHREE].Value = "0";
                            dgvIFFCORACK[18, rowTHREE].Value = "0";
                            // The gross amount is stored as typed; this method computes nothing
                            // from bags, weight, distance or rate.
                            dgvIFFCORACK[19, rowTHREE].Value = string.IsNullOrEmpty(txtTHREEGAMOUNT.Text.Trim())
                                ? "0"
                                : txtTHREEGAMOUNT.Text.Trim();
                            // Every write path in this method ends with ClearSelection followed by
                            // the same four calls in the same order. Any new path should keep that
                            // sequence.
                            dgvIFFCORACK.ClearSelection();
                            GETGSELECTTHREE();
                            GETGTCOUNTTHREE();
                            GETTOTALTHREE();
                            GETDRESETTHREE();
                        }
                        else
                        {
                            // A matching row was found, so the same fields are written over row
                            // rowindexTHREE and the row count stays the same. Cells 3 and 8 are
                            // rewritten with the text that matched.
                            dgvIFFCORACK[2, rowindexTHREE].Value = Convert.ToDateTime(dateThreeBilty.Text)
                                .ToString("dd/MM/yyyy");
                            dgvIFFCORACK[3, rowindexTHREE].Value = txtTHREECHALLANNO.Text.Trim();
                            dgvIFFCORACK[4, rowindexTHREE].Value = txtTHREEVEHICLENO.Text.Trim();
                            dgvIFFCORACK[5, rowindexTHREE].Value = txtTHREEVEHICLETYPE.Text.Trim();
                            dgvIFFCORACK[6, rowindexTHREE].Value = txtTHREEFROMLOCATION.Text.Trim();
                            dgvIFFCORACK[7, rowindexTHREE].Value = txtTHREETOLOCATION.Text.Trim();
                            dgvIFFCORACK[8, rowindexTHREE].Value = txtTHREEMATERIAL.Text.Trim();
                            dgvIFFCORACK[9, rowindexTHREE].Value = string.IsNullOrEmpty(txtTHREEBAGKG.Text.Trim())
                                ? "0"
                                : txtTHREEBAGKG.Text.Trim();
                            dgvIFFCORACK[10, rowindexTHREE].Value = string.IsNullOrEmpty(txtTHREEBAGS.Text.Trim())
                                ? "0"
                                : txtTHREEBAGS.Text.Trim();
                            dgvIFFCORACK[11, rowindexTHREE].Value = string.IsNullOrEmpty(txtTHREEWEIGHT.Text.Trim())
                                ? "0"
                                : txtTHREEWEIGHT.Text.Trim();
                            dgvIFFCORACK[12, rowindexTHREE].Value = string.IsNullOrEmpty(txtTHREEDISTKM.Text.Trim())
                                ? "0"
                                : txtTHREEDISTKM.Text.Trim();
                            dgvIFFCORACK[13, rowindexTHREE].Value = string.IsNullOrEmpty(txtTHREEPMTFAIR.Text.Trim())
                                ? "0"
                                : txtTHREEPMTFAIR.Text.Trim();
                            dgvIFFCORACK[14, rowindexTHREE].Value = string.IsNullOrEmpty(txtTHREEPMTAMOUNT.Text.Trim())
                                ? "0"
                                : txtTHREEPMTAMOUNT.Text.Trim();
                            // As in the append path, cells 15 to 18 are reset to "0" on update,
                            // overwriting whatever the matched row held there before.
                            dgvIFFCORACK[15, rowindexTHREE].Value = "0";
                            dgvIFFCORACK[16, rowindexTHREE].Value = "0";
                            dgvIFFCORACK[17, rowindexTHREE].Value = "0";
                            dgvIFFCORACK[18, rowindexTHREE].Value = "0";
                            dgvIFFCORACK[19, rowindexTHREE].Value = string.IsNullOrEmpty(txtTHREEGAMOUNT.Text.Trim())
                                ? "0"
                                : txtTHREEGAMOUNT.Text.Trim();
                            dgvIFFCORACK.ClearSelection();
                            GETGSELECTTHREE();
                            GETGTCOUNTTHREE();
                            GETTOTALTHREE();
                            GETDRESETTHREE();
                        }
                    }
                    else if (rowindexTHREE == -1)
                    {
                        // With no data source the grid is unbound and accepts rows directly;
                        // otherwise the entry has to go into the underlying table.
                        if (dgvIFFCORACK.DataSource == null)
                        {
                            if (rowindexTHREE == -1)
                            {
                                // Unbound and unmatched, so this uses the same cell layout as the
                                // append path above.
                                dgvIFFCORACK.Rows.Add();
                                rowTHREE = dgvIFFCORACK.Rows.Count - 1;
                                dgvIFFCORACK[2, rowTHREE].Value = Convert.ToDateTime(dateThreeBilty.Text)
                                    .ToString("dd/MM/yyyy");
                                dgvIFFCORACK[3, rowTHREE].Value = txtTHREECHALLANNO.Text.Trim();
                                dgvIFFCORACK[4, rowTHREE].Value = txtTHREEVEHICLENO.Text.Trim();
                                dgvIFFCORACK[5, rowTHREE].Value = txtTHREEVEHICLETYPE.Text.Trim();
                                dgvIFFCORACK[6, rowTHREE].Value = txtTHREEFROMLOCATION.Text.Trim();
                                dgvIFFCORACK[7, rowTHREE].Value = txtTHREETOLOCATION.Text.Trim();
                                dgvIFFCORACK[8, rowTHREE].Value = txtTHREEMATERIAL.Text.Trim();
                                dgvIFFCORACK[9, rowTHREE].Value = string.IsNullOrEmpty(txtTHREEBAGKG.Text.Trim())
                                    ? "0"
                                    : txtTHREEBAGKG.Text.Trim();
                                dgvIFFCORACK[10, rowTHREE].Value = string.IsNullOrEmpty(txtTHREEBAGS.Text.Trim())
                                    ? "0"
                                    : txtTHREEBAGS.Text.Trim();
                                dgvIFFCORACK[11, rowTHREE].Value = string.IsNullOrEmpty(txtTHREEWEIGHT.Text.Trim())
                                    ? "0"
                                    : txtTHREEWEIGHT.Text.Trim();
                                dgvIFFCORACK[12, rowTHREE].Value = string.IsNullOrEmpty(txtTHREEDISTKM.Text.Trim())
                                    ? "0"
                                    : txtTHREEDISTKM.Text.Trim();
                                dgvIFFCORACK[13, rowTHREE].Value = string.IsNullOrEmpty(txtTHREEPMTFAIR.Text.Trim())
                                    ? "0"
                                    : txtTHREEPMTFAIR.Text.Trim();
                                dgvIFFCORACK[14, rowTHREE].Value = string.IsNullOrEmpty(txtTHREEPMTAMOUNT.Text.Trim())
                                    ? "0"
                                    : txtTHREEPMTAMOUNT.Text.Trim();
                                dgvIFFCORACK[15, rowTHREE].Value = "0";
                                dgvIFFCORACK[16, rowTHREE].Value = "0";
                                dgvIFFCORACK[17, rowTHREE].Value = "0";
                                dgvIFFCORACK[18, rowTHREE].Value = "0";
                                dgvIFFCORACK[19, rowTHREE].Value = string.IsNullOrEmpty(txtTHREEGAMOUNT.Text.Trim())
                                    ? "0"
                                    : txtTHREEGAMOUNT.Text.Trim();
                                dgvIFFCORACK.ClearSelection();
                                GETGSELECTTHREE();
                                GETGTCOUNTTHREE();
                                GETTOTALTHREE();
                                GETDRESETTHREE();
                            }
                            else
                            {
                                dgvIFFCORACK[2, rowindexTHREE].Value = Convert.ToDateTime(dateThreeBilty.Text)
                                    .ToString("dd/MM/yyyy");
                                dgvIFFCORACK[3, rowindexTHREE].Value = txtTHREECHALLANNO.Text.Trim();
                                dgvIFFCORACK[4, rowindexTHREE].Value = txtTHREEVEHICLENO.Text.Trim();
                                dgvIFFCORACK[5, rowindexTHREE].Value = txtTHREEVEHICLETYPE.Text.Trim();
                                dgvIFFCORACK[6, rowindexTHREE].Value = txtTHREEFROMLOCATION.Text.Trim();
                                dgvIFFCORACK[7, rowindexTHREE].Value = txtTHREETOLOCATION.Text.Trim();
                                dgvIFFCORACK[8, rowindexTHREE].Value = txtTHREEMATERIAL.Text.Trim();
                                dgvIFFCORACK[9, rowindexTHREE].Value = string.IsNullOrEmpty(txtTHREEBAGKG.Text.Trim())
                                    ? "0"
                                    : txtTHREEBAGKG.Text.Trim();
                                dgvIFFCORACK[10, rowindexTHREE].Value = string.IsNullOrEmpty(txtTHREEBAGS.Text.Trim())
                                    ? "0"
                                    : txtTHREEBAGS.Text.Trim();
                                dgvIFFCORACK[11, rowindexTHREE].Value = string.IsNullOrEmpty(txtTHREEWEIGHT.Text.Trim())
                                    ? "0"
                                    : txtTHREEWEIGHT.Text.Trim();
                                dgvIFFCORACK[12, rowindexTHREE].Value = string.IsNullOrEmpty(txtTHREEDISTKM.Text.Trim())
                                    ? "0"
                                    : txtTHREEDISTKM.Text.Trim();
                                dgvIFFCORACK[13, rowindexTHREE].Value = string.IsNullOrEmpty(txtTHREEPMTFAIR.Text.Trim())
                                    ? "0"
                                    : txtTHREEPMTFAIR.Text.Trim();
                                dgvIFFCORACK[14, rowindexTHREE].Value =
                                    string.IsNullOrEmpty(txtTHREEPMTAMOUNT.Text.Trim())
                                        ? "0"
                                        : txtTHREEPMTAMOUNT.Text.Trim();
                                dgvIFFCORACK[15, rowindexTHREE].Value = "0";
                                dgvIFFCORACK[16, rowindexTHREE].Value = "0";
                                dgvIFFCORACK[17, rowindexTHREE].Value = "0";
                                dgvIFFCORACK[18, rowindexTHREE].Value = "0";
                                dgvIFFCORACK[19, rowindexTHREE].Value = string.IsNullOrEmpty(txtTHREEGAMOUNT.Text.Trim())
                                    ? "0"
                                    : txtTHREEGAMOUNT.Text.Trim();
                                dgvIFFCORACK.ClearSelection();
                                GETGSELECTTHREE();
                                GETGTCOUNTTHREE();
                                GETTOTALTHREE();
                                GETDRESETTHREE();
                            }
                        }
                        else
                        {
                            // A data-bound DataGridView does not accept Rows.Add, so the entry is
                            // added to the DataTable behind it and reaches the grid through the
                            // binding. If DataSource is some other type, the as-cast gives null,
                            // the NewRow call throws, and the general handler reports it.
                            var dataTable = dgvIFFCORACK.DataSource as DataTable;
                            var newRow = dataTable.NewRow();
                            // NewRow returns a detached row with the table's schema. Columns are
                            // addressed by name and receive the same values the unbound path
                            // writes to cells 2 to 19. An unknown column name throws
                            // ArgumentException. So does text that a typed column cannot convert,
                            // and both end up in the message box.
                            newRow["TH_BiltyDate"] =
                                Convert.ToDateTime(dateThreeBilty.Text).ToString("dd/MM/yyyy");
                            newRow["TH_BiltyNo"] = txtTHREECHALLANNO.Text.Trim();
                            newRow["TH_VehicleNo"] = txtTHREEVEHICLENO.Text.Trim();
                            newRow["TH_VehicleType"] = txtTHREEVEHICLETYPE.Text.Trim();
                            newRow["TH_FLocation"] = txtTHREEFROMLOCATION.Text.Trim();
                            newRow["TH_TLocation"] = txtTHREETOLOCATION.Text.Trim();
                            newRow["TH_TMaterial"] = txtTHREEMATERIAL.Text.Trim();
                            newRow["TH_BAGKG"] = string.IsNullOrEmpty(txtTHREEBAGKG.Text.Trim())
                                ? "0"
                                : txtTHREEBAGKG.Text.Trim();
                            newRow["TH_BAG"] = string.IsNullOrEmpty(txtTHREEBAGS.Text.Trim()) ? "0" : txtTHREEBAGS.Text.Trim();
                            newRow["TH_Weight"] = string.IsNullOrEmpty(txtTHREEWEIGHT.Text.Trim())
                                ? "0"
                                : txtTHREEWEIGHT.Text.Trim();
                            newRow["TH_KMDIST"] = string.IsNullOrEmpty(txtTHREEDISTKM.Text.Trim())
                                ? "0"
                                : txtTHREEDISTKM.Text.Trim();
                            newRow["TH_KattRate"] = string.IsNullOrEmpty(txtTHREEPMTFAIR.Text.Trim())
                                ? "0"
                                : txtTHREEPMTFAIR.Text.Trim();
                            newRow["TH_KattAmt"] = string.IsNullOrEmpty(txtTHREEPMTAMOUNT.Text.Trim())
                                ? "0"
                                : txtTHREEPMTAMOUNT.Text.Trim();
                            newRow["TH_LoadingRate"] = "0";
                            newRow["TH_LoadingAmount"] = "0";
                            newRow["TH_UnLoadingRate"] = "0";
                            newRow["TH_UnLoadingAmount"] = "0";
                            newRow["TH_GROSSAMOUNT"] = string.IsNullOrEmpty(txtTHREEGAMOUNT.Text.Trim())
                                ? "0"
                                : txtTHREEGAMOUNT.Text.Trim();
                            // The row joins the table, and so the grid, only at this point, which
                            // is why every field is set before this call.
                            dataTable.Rows.Add(newRow);
                            // Same closing sequence as the other write paths.
                            dgvIFFCORACK.ClearSelection();
                            GETGSELECTTHREE();
                            GETGTCOUNTTHREE();
                            GETTOTALTHREE();
                            GETDRESETTHREE();
                        }
                    }
                    else
                    {
                        // A matching row was found while rbtnTHREENEW is unchecked, so the row is
                        // overwritten in place through the grid cells. For a bound grid, these
                        // cell writes go to the bound row.
                        dgvIFFCORACK[2, rowindexTHREE].Value = Convert.ToDateTime(dateThreeBilty.Text)
                            .ToString("dd/MM/yyyy");
                        dgvIFFCORACK[3, rowindexTHREE].Value = txtTHREECHALLANNO.Text.Trim();
                        dgvIFFCORACK[4, rowindexTHREE].Value = txtTHREEVEHICLENO.Text.Trim();
                        dgvIFFCORACK[5, rowindexTHREE].Value = txtTHREEVEHICLETYPE.Text.Trim();
                        dgvIFFCORACK[6, rowindexTHREE].Value = txtTHREEFROMLOCATION.Text.Trim();
                        dgvIFFCORACK[7, rowindexTHREE].Value = txtTHREETOLOCATION.Text.Trim();
                        dgvIFFCORACK[8, rowindexTHREE].Value = txtTHREEMATERIAL.Text.Trim();
                        dgvIFFCORACK[9, rowindexTHREE].Value = string.IsNullOrEmpty(txtTHREEBAGKG.Text.Trim())
                            ? "0"
                            : txtTHREEBAGKG.Text.Trim();
                        dgvIFFCORACK[10, rowindexTHREE].Value = string.IsNullOrEmpty(txtTHREEBAGS.Text.Trim())
                            ? "0"
                            : txtTHREEBAGS.Text.Trim();
                        dgvIFFCORACK[11, rowindexTHREE].Value = string.IsNullOrEmpty(txtTHREEWEIGHT.Text.Trim())
                            ? "0"
                            : txtTHREEWEIGHT.Text.Trim();
                        dgvIFFCORACK[12, rowindexTHREE].Value = string.IsNullOrEmpty(txtTHREEDISTKM.Text.Trim())
                            ? "0"
                            : txtTHREEDISTKM.Text.Trim();
                        dgvIFFCORACK[13, rowindexTHREE].Value = string.IsNullOrEmpty(txtTHREEPMTFAIR.Text.Trim())
                            ? "0"
                            : txtTHREEPMTFAIR.Text.Trim();
                        dgvIFFCORACK[14, rowindexTHREE].Value = string.IsNullOrEmpty(txtTHREEPMTAMOUNT.Text.Trim())
                            ? "0"
                            : txtTHREEPMTAMOUNT.Text.Trim();
                        // The matched row's four zero cells are reset here as well.
                        dgvIFFCORACK[15, rowindexTHREE].Value = "0";
                        dgvIFFCORACK[16, rowindexTHREE].Value = "0";
                        dgvIFFCORACK[17, rowindexTHREE].Value = "0";
                        dgvIFFCORACK[18, rowindexTHREE].Value = "0";
                        dgvIFFCORACK[19, rowindexTHREE].Value = string.IsNullOrEmpty(txtTHREEGAMOUNT.Text.Trim())
                            ? "0"
                            : txtTHREEGAMOUNT.Text.Trim();
                        // Same closing sequence as the other write paths.
                        dgvIFFCORACK.ClearSelection();
                        GETGSELECTTHREE();
                        GETGTCOUNTTHREE();
                        GETTOTALTHREE();
                        GETDRESETTHREE();
                    }
                }
            }
            catch (SqlException ex)
            {
                // SqlException must be caught before Exception because it derives from it. Both
                // handlers only show the message text.
                MessageBox.Show(ex.Message.ToString());
            }
            catch (Exception ex2)
            {
                MessageBox.Show(ex2.Message.ToString());
            }
            finally
            {
                // This runs on every exit, including validation failures and handled errors.
                // Closing a SqlConnection that is already closed does not throw.
                con.Close();
            }
        }

        /// <summary>
        /// Form-level connection that the finally block above closes, whether or not this handler
        /// opened it.
        /// </summary>
        private SqlConnection con;

        /// <summary>
        /// Grid holding the entries. Columns 2 to 19 are addressed by index here, so reordering
        /// grid columns changes both what is written and what the match in cells 3 and 8 compares.
        /// </summary>
        private DataGridView dgvIFFCORACK;

        private RadioButton rbtnTHREENEW;

        /// <summary>
        /// Index of the last row whose challan number and material match the current inputs, or -1.
        /// It is recomputed after validation passes on each click.
        /// </summary>
        private int rowindexTHREE;

        /// <summary>
        /// Index taken as the row just appended to the unbound grid. It is meaningful only right
        /// after Rows.Add in this handler.
        /// </summary>
        private int rowTHREE;

        private TextBox txtTHREEGAMOUNT;

        private TextBox txtTHREEPMTAMOUNT;

        private TextBox txtTHREEPMTFAIR;

        private TextBox txtTHREEFROMLOCATION;

        private TextBox txtTHREETOLOCATION;

        /// <summary>
        /// One tooltip reused for every validation message; its title is overwritten before each
        /// message.
        /// </summary>
        private ToolTip toolTip;

        /// <summary>
        /// These input controls are public while the others are private, so code outside the form
        /// can read or set them directly.
        /// </summary>
        public TextBox txtTHREEBAGKG;

        public TextBox txtTHREEBAGS;

        public TextBox txtTHREECHALLANNO;

        public TextBox txtTHREEDISTKM;

        public TextBox txtTHREEMATERIAL;

        public TextBox txtTHREEVEHICLENO;

        public TextBox txtTHREEVEHICLETYPE;

        public TextBox txtTHREEWEIGHT;

        /// <summary>
        /// Its Text, not its Value, is passed to Convert.ToDateTime. If the display format cannot
        /// be parsed in the current culture, the add fails and the error appears in the message
        /// box.
        /// </summary>
        public DateTimePicker dateThreeBilty;
    }
}
