/*
 * Adds or updates claim rows in a grid from the "ONE" tab's text boxes, and handles the "TWO"
 * tab's firm selection, search, show and print actions. The add button checks the required boxes
 * in a fixed order, then looks for an existing row with the same challan number and material. In
 * "new" mode it appends a row or overwrites the match. Otherwise it overwrites the match, or
 * appends to the grid rows or to the bound DataTable, depending on whether the grid has a data
 * source. Every successful path ends with the same four helper calls. The "TWO" handlers block
 * typing in the firm combo, reset that tab's fields when the firm text changes, and open other
 * forms, passing controls and the shared session, organization and billformat fields.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using TRANSPORTMANAGEMENTSOFTWARE.REPORT;


namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLFCI : Form
    {
        /// <summary>
        /// Validates first, then writes one claim row. Challan no., vehicle no., center, loading
        /// point, unloading point, material and bags are required. Vehicle type, bag kg, weight,
        /// distance, rate, amount and gross amount may be blank; the numeric ones are stored as "0"
        /// when blank. Rows are matched on the pair challan no. plus material, so the same challan
        /// can hold one row per material.
        /// </summary>
        private void btnONEADD_Click(object sender, EventArgs e)
        {

            try
            {

                // The checks run top to bottom, and only the first empty box gets a tooltip and
                // focus before the method stops. Because of Trim, a box holding only spaces counts
                // as empty.
                if (string.IsNullOrEmpty(txtONECHALLANNO.Text.Trim()))
                {

                    // The single shared tooltip's title is set again before each Show, so every
                    // message appears under the "EMPTY" title.
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("CHALLAN NO. SHOULDN'T EMPTY", txtONECHALLANNO);
                    txtONECHALLANNO.Focus();

                }
                else if (string.IsNullOrEmpty(txtONEVEHICLENO.Text.Trim()))
                {

                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("VEHICLE NO. SHOULDN'T EMPTY", txtONEVEHICLENO);
                    txtONEVEHICLENO.Focus();

                }
                else if (string.IsNullOrEmpty(txtONECENTER.Text.Trim()))
                {

                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("CENTER SHOULDN'T EMPTY", txtONECENTER);
                    txtONECENTER.Focus();

                }
                else if (string.IsNullOrEmpty(txtONEFROMLOCATION.Text.Trim()))
                {

                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("LOADING POINT SHOULDN'T EMPTY", txtONEFROMLOCATION);
                    txtONEFROMLOCATION.Focus();

                }
                else if (string.IsNullOrEmpty(txtONETOLOCATION.Text.Trim()))
                {

                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("UNLOADING POINT SHOULDN'T EMPTY", txtONETOLOCATION);
                    txtONETOLOCATION.Focus();

                }
                else if (string.IsNullOrEmpty(txtONEMATERIAL.Text.Trim()))
                {

                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("MATERIAL SHOULDN'T EMPTY", txtONEMATERIAL);
                    txtONEMATERIAL.Focus();

                }

                else if (string.IsNullOrEmpty(txtONEBAGS.Text.Trim()))
                {

                    // Bags is the last required box. Bag kg and weight, which come next in the
                    // grid, are not checked here.
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("BAG SHOULDN'T EMPTY", txtONEBAGS);
                    txtONEBAGS.Focus();

                }
       
                else if (IsValidEntry(txtONECENTER.Text.Trim().ToString(), txtONEFROMLOCATION.Text.Trim().ToString()))
                {

                    // Reached only when IsValidEntry accepts the center and loading point. If it
                    // rejects them, nothing is added and this method shows no message. -1 means
                    // that no row matches.
                    rowindexONE = -1;
                    // The comparison uses each cell's displayed text with an ordinal,
                    // case-sensitive Equals. The loop does not break, so if several rows match,
                    // the last one wins. For example, if rows 2 and 5 both match, rowindexONE ends
                    // as 5.
                    foreach (DataGridViewRow r in dgvFCIMDMCLAIM.Rows)
                    {

                        if (r.Cells[3].FormattedValue.ToString().Equals(txtONECHALLANNO.Text.Trim()) && r.Cells[9].FormattedValue.ToString().Equals(txtONEMATERIAL.Text.Trim()))
                        {

                            rowindexONE = r.Index;
                        }

                    }

                    // In "new" mode, a match is still overwritten rather than duplicated, so one
                    // challan/material pair never gets two rows from this button.
                    if (rbtnONENEW.Checked)
                    {

                        if (rowindexONE == -1)
                        {

                            dgvFCIMDMCLAIM.Rows.Add();
                            // rowONE holds the index that the following cell writes target for the
                            // row just added.
                            rowONE = dgvFCIMDMCLAIM.Rows.Count - 1;
                            // The picker text is parsed with the current culture and stored as a
                            // dd/MM/yyyy string. For example, day 5 of month 3 becomes "05/03/"
                            // followed by the four-digit year. If the text cannot be parsed, the
                            // exception goes to the generic catch and no further cells are
                            // written.
                            dgvFCIMDMCLAIM[2, rowONE].Value = Convert.ToDateTime(dateOneBilty.Text).ToString("dd/MM/yyyy");
                            dgvFCIMDMCLAIM[3, rowONE].Value = txtONECHALLANNO.Text.Trim();
                            dgvFCIMDMCLAIM[4, rowONE].Value = txtONEVEHICLENO.Text.Trim();
                            dgvFCIMDMCLAIM[5, rowONE].Value = txtONEVEHICLETYPE.Text.Trim();
                            dgvFCIMDMCLAIM[6, rowONE].Value = txtONECENTER.Text.Trim();
                            dgvFCIMDMCLAIM[7, rowONE].Value = txtONEFROMLOCATION.Text.Trim();
                            dgvFCIMDMCLAIM[8, rowONE].Value = txtONETOLOCATION.Text.Trim();
                            dgvFCIMDMCLAIM[9, rowONE].Value = txtONEMATERIAL.Text.Trim();
                            // Columns 10 to 15 and 20 hold numbers as text. Each blank box becomes
                            // "0", so the totalling helpers always see a value.
                            dgvFCIMDMCLAIM[10, rowONE].Value = string.IsNullOrEmpty(txtONEBAGKG.Text.Trim()) ? "0" : txtONEBAGKG.Text.Trim();
                            dgvFCIMDMCLAIM[11, rowONE].Value = string.IsNullOrEmpty(txtONEBAGS.Text.Trim()) ? "0" : txtONEBAGS.Text.Trim();
                            dgvFCIMDMCLAIM[12, rowONE].Value = string.IsNullOrEmpty(txtONEWEIGHT.Text.Trim()) ? "0" : txtONEWEIGHT.Text.Trim();
                            dgvFCIMDMCLAIM[13, rowONE].Value = string.IsNullOrEmpty(txtONEDISTKM.Text.Trim()) ? "0" : txtONEDISTKM.Text.Trim();
                            dgvFCIMDMCLAIM[14, rowONE].Value = string.IsNullOrEmpty(txtONEPMTFAIR.Text.Trim()) ? "0" : txtONEPMTFAIR.Text.Trim();
                            dgvFCIMDMCLAIM[15, rowONE].Value = string.IsNullOrEmpty(txtONEPMTAMOUNT.Text.Trim()) ? "0" : txtONEPMTAMOUNT.Text.Trim(); ;
                            // Columns 16 to 19 match the loading and unloading rate and amount
                            // fields, as the DataTable branch below shows. This tab always sets
                            // them to zero.
                            dgvFCIMDMCLAIM[16, rowONE].Value = "0";
                            dgvFCIMDMCLAIM[17, rowONE].Value = "0";
                            dgvFCIMDMCLAIM[18, rowONE].Value = "0";
                            dgvFCIMDMCLAIM[19, rowONE].Value = "0";
                            dgvFCIMDMCLAIM[20, rowONE].Value = string.IsNullOrEmpty(txtONEGAMOUNT.Text.Trim()) ? "0" : txtONEGAMOUNT.Text.Trim();
                         
                            // On every branch, the selection is cleared before the four helpers
                            // run, and they always run in this order: select, count, total, reset.
                            // The reset comes last, so the totals are taken before the entry boxes
                            // are reset.
                            dgvFCIMDMCLAIM.ClearSelection();

                            GETGSELECTONE();
                            GETGTCOUNTONE();
                            GETTOTALONE();
                            GETDRESETONE();
                        }
                        else
                        {
                            // This writes the same column map as the append case, into the matched
                            // row. The challan number and material are written back unchanged,
                            // because they are what matched.
                            dgvFCIMDMCLAIM[2, rowindexONE].Value = Convert.ToDateTime(dateOneBilty.Text).ToString("dd/MM/yyyy");
                            dgvFCIMDMCLAIM[3, rowindexONE].Value = txtONECHALLANNO.Text.Trim();
                            dgvFCIMDMCLAIM[4, rowindexONE].Value = txtONEVEHICLENO.Text.Trim();
                            dgvFCIMDMCLAIM[5, rowindexONE].Value = txtONEVEHICLETYPE.Text.Trim();
                            dgvFCIMDMCLAIM[6, rowindexONE].Value = txtONECENTER.Text.Trim();
                            dgvFCIMDMCLAIM[7, rowindexONE].Value = txtONEFROMLOCATION.Text.Trim();
                            dgvFCIMDMCLAIM[8, rowindexONE].Value = txtONETOLOCATION.Text.Trim();
                            dgvFCIMDMCLAIM[9, rowindexONE].Value = txtONEMATERIAL.Text.Trim();
                            dgvFCIMDMCLAIM[10, rowindexONE].Value = string.IsNullOrEmpty(txtONEBAGKG.Text.Trim()) ? "0" : txtONEBAGKG.Text.Trim();
                            dgvFCIMDMCLAIM[11, rowindexONE].Value = string.IsNullOrEmpty(txtONEBAGS.Text.Trim()) ? "0" : txtONEBAGS.Text.Trim();
                            dgvFCIMDMCLAIM[12, rowindexONE].Value = string.IsNullOrEmpty(txtONEWEIGHT.Text.Trim()) ? "0" : txtONEWEIGHT.Text.Trim();
                            dgvFCIMDMCLAIM[13, rowindexONE].Value = string.IsNullOrEmpty(txtONEDISTKM.Text.Trim()) ? "0" : txtONEDISTKM.Text.Trim();
                            dgvFCIMDMCLAIM[14, rowindexONE].Value = string.IsNullOrEmpty(txtONEPMTFAIR.Text.Trim()) ? "0" : txtONEPMTFAIR.Text.Trim();
                            dgvFCIMDMCLAIM[15, rowindexONE].Value = string.IsNullOrEmpty(txtONEPMTAMOUNT.Text.Trim()) ? "0" : txtONEPMTAMOUNT.Text.Trim(); ;
                            dgvFCIMDMCLAIM[16, rowindexONE].Value = "0";
                            dgvFCIMDMCLAIM[17, rowindexONE].Value = "0";
                            dgvFCIMDMCLAIM[18, rowindexONE].Value = "0";
                            dgvFCIMDMCLAIM[19, rowindexONE].Value = "0";
                            dgvFCIMDMCLAIM[20, rowindexONE].Value = string.IsNullOrEmpty(txtONEGAMOUNT.Text.Trim()) ? "0" : txtONEGAMOUNT.Text.Trim();
                           
                            dgvFCIMDMCLAIM.ClearSelection();

                            GETGSELECTONE();
                            GETGTCOUNTONE();
                            GETTOTALONE();
                            GETDRESETONE();
                        }
                    }
                    else if (rowindexONE == -1)
                    {

                        // Modify mode with no match. How the row is added depends on binding: an
                        // unbound grid takes rows directly, while a bound grid needs a new row in
                        // its source table.
                        if (dgvFCIMDMCLAIM.DataSource == null)
                        {

                            if (rowindexONE == -1)
                            {

                                dgvFCIMDMCLAIM.Rows.Add();
                                rowONE = dgvFCIMDMCLAIM.Rows.Count - 1;
                                dgvFCIMDMCLAIM[2, rowONE].Value = Convert.ToDateTime(dateOneBilty.Text).ToString("dd/MM/yyyy");
                                dgvFCIMDMCLAIM[3, rowONE].Value = txtONECHALLANNO.Text.Trim();
                                dgvFCIMDMCLAIM[4, rowONE].Value = txtONEVEHICLENO.Text.Trim();
                                dgvFCIMDMCLAIM[5, rowONE].Value = txtONEVEHICLETYPE.Text.Trim();
                                dgvFCIMDMCLAIM[6, rowONE].Value = txtONECENTER.Text.Trim();
                                dgvFCIMDMCLAIM[7, rowONE].Value = txtONEFROMLOCATION.Text.Trim();
                                dgvFCIMDMCLAIM[8, rowONE].Value = txtONETOLOCATION.Text.Trim();
                                dgvFCIMDMCLAIM[9, rowONE].Value = txtONEMATERIAL.Text.Trim();
                                dgvFCIMDMCLAIM[10, rowONE].Value = string.IsNullOrEmpty(txtONEBAGKG.Text.Trim()) ? "0" : txtONEBAGKG.Text.Trim();
                                dgvFCIMDMCLAIM[11, rowONE].Value = string.IsNullOrEmpty(txtONEBAGS.Text.Trim()) ? "0" : txtONEBAGS.Text.Trim();
                                dgvFCIMDMCLAIM[12, rowONE].Value = string.IsNullOrEmpty(txtONEWEIGHT.Text.Trim()) ? "0" : txtONEWEIGHT.Text.Trim();
                                dgvFCIMDMCLAIM[13, rowONE].Value = string.IsNullOrEmpty(txtONEDISTKM.Text.Trim()) ? "0" : txtONEDISTKM.Text.Trim();
                                dgvFCIMDMCLAIM[14, rowONE].Value = string.IsNullOrEmpty(txtONEPMTFAIR.Text.Trim()) ? "0" : txtONEPMTFAIR.Text.Trim();
                                dgvFCIMDMCLAIM[15, rowONE].Value = string.IsNullOrEmpty(txtONEPMTAMOUNT.Text.Trim()) ? "0" : txtONEPMTAMOUNT.Text.Trim(); ;
                                dgvFCIMDMCLAIM[16, rowONE].Value = "0";
                                dgvFCIMDMCLAIM[17, rowONE].Value = "0";
                                dgvFCIMDMCLAIM[18, rowONE].Value = "0";
                                dgvFCIMDMCLAIM[19, rowONE].Value = "0";
                                dgvFCIMDMCLAIM[20, rowONE].Value = string.IsNullOrEmpty(txtONEGAMOUNT.Text.Trim()) ? "0" : txtONEGAMOUNT.Text.Trim();
                              
                                dgvFCIMDMCLAIM.ClearSelection();

                                GETGSELECTONE();
                                GETGTCOUNTONE();
                                GETTOTALONE();
                                GETDRESETONE();
                            }
                            else
                            {
                                dgvFCIMDMCLAIM[2, rowindexONE].Value = Convert.ToDateTime(dateOneBilty.Text).ToString("dd/MM/yyyy");
                                dgvFCIMDMCLAIM[3, rowindexONE].Value = txtONECHALLANNO.Text.Trim();
                                dgvFCIMDMCLAIM[4, rowindexONE].Value = txtONEVEHICLENO.Text.Trim();
                                dgvFCIMDMCLAIM[5, rowindexONE].Value = txtONEVEHICLETYPE.Text.Trim();
                                dgvFCIMDMCLAIM[6, rowindexONE].Value = txtONECENTER.Text.Trim();
                                dgvFCIMDMCLAIM[7, rowindexONE].Value = txtONEFROMLOCATION.Text.Trim();
                                dgvFCIMDMCLAIM[8, rowindexONE].Value = txtONETOLOCATION.Text.Trim();
                                dgvFCIMDMCLAIM[9, rowindexONE].Value = txtONEMATERIAL.Text.Trim();
                                dgvFCIMDMCLAIM[10, rowindexONE].Value = string.IsNullOrEmpty(txtONEBAGKG.Text.Trim()) ? "0" : txtONEBAGKG.Text.Trim();
                                dgvFCIMDMCLAIM[11, rowindexONE].Value = string.IsNullOrEmpty(txtONEBAGS.Text.Trim()) ? "0" : txtONEBAGS.Text.Trim();
                                dgvFCIMDMCLAIM[12, rowindexONE].Value = string.IsNullOrEmpty(txtONEWEIGHT.Text.Trim()) ? "0" : txtONEWEIGHT.Text.Trim();
                                dgvFCIMDMCLAIM[13, rowindexONE].Value = string.IsNullOrEmpty(txtONEDISTKM.Text.Trim()) ? "0" : txtONEDISTKM.Text.Trim();
                                dgvFCIMDMCLAIM[14, rowindexONE].Value = string.IsNullOrEmpty(txtONEPMTFAIR.Text.Trim()) ? "0" : txtONEPMTFAIR.Text.Trim();
                                dgvFCIMDMCLAIM[15, rowindexONE].Value = string.IsNullOrEmpty(txtONEPMTAMOUNT.Text.Trim()) ? "0" : txtONEPMTAMOUNT.Text.Trim(); ;
                                dgvFCIMDMCLAIM[16, rowindexONE].Value = "0";
                                dgvFCIMDMCLAIM[17, rowindexONE].Value = "0";
                                dgvFCIMDMCLAIM[18, rowindexONE].Value = "0";
                                dgvFCIMDMCLAIM[19, rowindexONE].Value = "0";
                                dgvFCIMDMCLAIM[20, rowindexONE].Value = string.IsNullOrEmpty(txtONEGAMOUNT.Text.Trim()) ? "0" : txtONEGAMOUNT.Text.Trim();
                               
                                dgvFCIMDMCLAIM.ClearSelection();

                                GETGSELECTONE();
                                GETGTCOUNTONE();
                                GETTOTALONE();
                                GETDRESETONE();
                            }
                        }
                        else
                        {

                            // This branch expects the data source to be a DataTable. Any other
                            // source type gives null from the `as` cast, and the NewRow call then
                            // throws into the generic catch.
                            DataTable dtsb = dgvFCIMDMCLAIM.DataSource as DataTable;
                            DataRow drb = dtsb.NewRow();
                            // The DataTable columns are filled by name in the same order as grid
                            // columns 2 to 20, for example TH_BiltyNo for column 3 and
                            // TH_TMaterial for column 9. The new row reaches the grid through the
                            // binding once it is added to the table.
                            drb["TH_BiltyDate"] = Convert.ToDateTime(dateOneBilty.Text).ToString("dd/MM/yyyy");
                            drb["TH_BiltyNo"] = txtONECHALLANNO.Text.Trim();
                            drb["TH_VehicleNo"] = txtONEVEHICLENO.Text.Trim();
                            drb["TH_VehicleType"] = txtONEVEHICLETYPE.Text.Trim();
                            drb["TH_CLocation"] = txtONECENTER.Text.Trim();
                            drb["TH_FLocation"] = txtONEFROMLOCATION.Text.Trim();
                            drb["TH_TLocation"] = txtONETOLOCATION.Text.Trim();
                            drb["TH_TMaterial"] = txtONEMATERIAL.Text.Trim();
                            drb["TH_BAGKG"] = string.IsNullOrEmpty(txtONEBAGKG.Text.Trim()) ? "0" : txtONEBAGKG.Text.Trim();
                            drb["TH_BAG"] = string.IsNullOrEmpty(txtONEBAGS.Text.Trim()) ? "0" : txtONEBAGS.Text.Trim();
                            drb["TH_Weight"] = string.IsNullOrEmpty(txtONEWEIGHT.Text.Trim()) ? "0" : txtONEWEIGHT.Text.Trim();
                            drb["TH_KMDIST"] = string.IsNullOrEmpty(txtONEDISTKM.Text.Trim()) ? "0" : txtONEDISTKM.Text.Trim();
                            drb["TH_KattRate"] = string.IsNullOrEmpty(txtONEPMTFAIR.Text.Trim()) ? "0" : txtONEPMTFAIR.Text.Trim();
                            drb["TH_KattAmt"] = string.IsNullOrEmpty(txtONEPMTAMOUNT.Text.Trim()) ? "0" : txtONEPMTAMOUNT.Text.Trim();
                            // As in the grid branches, the four loading and unloading fields are
                            // fixed at "0".
                            drb["TH_LoadingRate"] = "0";
                            drb["TH_LoadingAmount"] = "0";
                            drb["TH_UnLoadingRate"] = "0";
                            drb["TH_UnLoadingAmount"] = "0";
                            drb["TH_GROSSAMOUNT"] = string.IsNullOrEmpty(txtONEGAMOUNT.Text.Trim()) ? "0" : txtONEGAMOUNT.Text.Trim();
                      
                            // The row is added to the bound table rather than to the grid's Rows
                            // collection. The grid then shows it through its binding.
                            dtsb.Rows.Add(drb);
                            dgvFCIMDMCLAIM.ClearSelection();

                            GETGSELECTONE();
                            GETGTCOUNTONE();
                            GETTOTALONE();
                            GETDRESETONE();
                        }
                    }
                    else
                    {
                        // Modify mode with a match. The existing row is overwritten cell by cell
                        // through the grid indices, whether or not the grid is bound.
                        dgvFCIMDMCLAIM[2, rowindexONE].Value = Convert.ToDateTime(dateOneBilty.Text).ToString("dd/MM/yyyy");
                        dgvFCIMDMCLAIM[3, rowindexONE].Value = txtONECHALLANNO.Text.Trim();
                        dgvFCIMDMCLAIM[4, rowindexONE].Value = txtONEVEHICLENO.Text.Trim();
                        dgvFCIMDMCLAIM[5, rowindexONE].Value = txtONEVEHICLETYPE.Text.Trim();
                        dgvFCIMDMCLAIM[6, rowindexONE].Value = txtONECENTER.Text.Trim();
                        dgvFCIMDMCLAIM[7, rowindexONE].Value = txtONEFROMLOCATION.Text.Trim();
                        dgvFCIMDMCLAIM[8, rowindexONE].Value = txtONETOLOCATION.Text.Trim();
                        dgvFCIMDMCLAIM[9, rowindexONE].Value = txtONEMATERIAL.Text.Trim();
                        dgvFCIMDMCLAIM[10, rowindexONE].Value = string.IsNullOrEmpty(txtONEBAGKG.Text.Trim()) ? "0" : txtONEBAGKG.Text.Trim();
                        dgvFCIMDMCLAIM[11, rowindexONE].Value = string.IsNullOrEmpty(txtONEBAGS.Text.Trim()) ? "0" : txtONEBAGS.Text.Trim();
                        dgvFCIMDMCLAIM[12, rowindexONE].Value = string.IsNullOrEmpty(txtONEWEIGHT.Text.Trim()) ? "0" : txtONEWEIGHT.Text.Trim();
                        dgvFCIMDMCLAIM[13, rowindexONE].Value = string.IsNullOrEmpty(txtONEDISTKM.Text.Trim()) ? "0" : txtONEDISTKM.Text.Trim();
                        dgvFCIMDMCLAIM[14, rowindexONE].Value = string.IsNullOrEmpty(txtONEPMTFAIR.Text.Trim()) ? "0" : txtONEPMTFAIR.Text.Trim();
                        dgvFCIMDMCLAIM[15, rowindexONE].Value = string.IsNullOrEmpty(txtONEPMTAMOUNT.Text.Trim()) ? "0" : txtONEPMTAMOUNT.Text.Trim(); ;
                        dgvFCIMDMCLAIM[16, rowindexONE].Value = "0";
                        dgvFCIMDMCLAIM[17, rowindexONE].Value = "0";
                        dgvFCIMDMCLAIM[18, rowindexONE].Value = "0";
                        dgvFCIMDMCLAIM[19, rowindexONE].Value = "0";
                        dgvFCIMDMCLAIM[20, rowindexONE].Value = string.IsNullOrEmpty(txtONEGAMOUNT.Text.Trim()) ? "0" : txtONEGAMOUNT.Text.Trim();
                       
                        dgvFCIMDMCLAIM.ClearSelection();
                        GETGSELECTONE();
                        GETGTCOUNTONE();
                        GETTOTALONE();
                        GETDRESETONE();
                    }

                }



            }
            catch (SqlException I)
            {
                // SqlException is caught before the general Exception, but both show only the
                // message text. The grid may already hold a partly written row if a cell write
                // failed midway.
                MessageBox.Show(I.Message.ToString());
            }
            catch (Exception I)
            {
                MessageBox.Show(I.Message.ToString());
            }
            finally
            {
                // The connection is closed on every exit, including validation failures, even
                // though this method never opens it. Closing a SqlConnection that is already
                // closed does not throw.
                con.Close();
            }

        }
        
        private void rbtnTWONEW_CheckedChanged(object sender, EventArgs e)
        {


        }

        private void rbtnTWOMODIFY_CheckedChanged(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// Delete is marked as handled so that it cannot clear the firm. Together with KeyPress,
        /// this means the firm text changes only through list selection or code.
        /// </summary>
        private void cmbTWOFIRM_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }

        private void cmbTWOFIRM_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every typed character is swallowed, so the combo cannot be edited by typing.
            e.Handled = true;

        }

        /// <summary>
        /// Any change to the firm text resets the "TWO" tab for a new entry: it switches to "new"
        /// mode, empties the claim, bill-to, period, location, material and amount fields, and
        /// clears obuid. Focus then moves to the claim number box for the next input.
        /// </summary>
        private void cmbTWOFIRM_TextChanged(object sender, EventArgs e)
        {

            rbtnTWONEW.Checked = true;
            txtTWOCLAIMNO.Text = "";
            txtTWOBILLTOID.Text = "";
            txtTWOBILLTONAME.Text = "";
            obuid = "";
            cmbTWOFROMMONTH.Text = "";
            cmbTWOFROMYEAR.Text = "";
            txtTWOCENTER.Text = "";
            txtTWOFROMLOCATION.Text = "";
            txtTWOMATERIAL.Text = "";
            txtTWOWEIGHT.Text = "";
            txtTWOGAMOUNT.Text = "";
            txtTWOEXTRALABEL1.Text = "";
            txtTWOOTHCHG.Text = "";
            txtTWOTROUNDOFF.Text = "";
            txtTWOTAMOUNT.Text = "";
            txtTWOCLAIMNO.Focus();
        }

        private void pbTWOBILLHELP_Click(object sender, EventArgs e)
        {
            // helptext is a form field, so the value set here remains after the click and is what
            // gets sent to the search form.
            helptext = "Billing History Profile FCI CLAIM-FORMA";
            // The search form receives this form in its constructor and as its Owner. The data is
            // passed through a delegate bound to TXTPGBTYPESUBFMDATA before Show, so the form has
            // it when it first appears. Show is non-modal, so this handler returns at once.
            SEARCHFORM I = new SEARCHFORM(this);
            delPassPGBSUBFM myDelegatepgbtwo = new delPassPGBSUBFM(I.TXTPGBTYPESUBFMDATA);
            myDelegatepgbtwo(helptext, "FCI CLAIM-FORMA", session, cmbTWOFIRM, organization);
            I.Owner = this;
            I.Show();
        }

        private void pbTWOSHOW_Click(object sender, EventArgs e)
        {
            // Showing a bill happens only in modify mode; in "new" mode the click does nothing.
            if (rbtnTWOMODIFY.Checked)
            {
                BILLPRINTFORM I = new BILLPRINTFORM();
                delPASSDATA myDelegateBD = new delPASSDATA(I.TRIPCFTDATA);
                // The text boxes and combos are passed as controls, not as their text, along with
                // the fixed "FCI CLAIM-FORMA" label, billformat, session, the firm combo and
                // organization. This call happens before I.Show, so the form has the data when it
                // opens.
                myDelegateBD(txtTWOCLAIMNO, txtTWOBILLTOID, txtTWOBILLTONAME, cmbTWOENTRYTYPE, cmbTWOTRIPTYPE, cmbTWOTYPE, "FCI CLAIM-FORMA", billformat, session, cmbTWOFIRM, organization);
                I.Show();
            }

        }

        private void pbTWOPRINT_Click(object sender, EventArgs e)
        {
            // As with show, printing runs only in modify mode. GETTWOPRINT does the actual work.
            if (rbtnTWOMODIFY.Checked)
            {
                GETTWOPRINT();
            }
        }
    }
}
