/*
 * Adds entered trips to the dgvPCFRACK grid from the ONE controls, and resets and drives the
 * SAMITI-RACK controls named with TWO. The add handler checks the required fields, then looks for
 * a grid row with the same challan number and material. It overwrites that row, or appends a new
 * one either through the grid's cells or, for a bound grid in Modify mode, through its DataTable.
 * Every write ends with the same four helper calls in the same order. On the TWO side, the New and
 * Modify radio buttons and the firm combo share one reset pattern: unbind and hide the lookup
 * grids, empty the rack grid and fields, then rerun the count and total helpers. The help, show
 * and print picture boxes act only in Modify mode.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Guna.UI2.WinForms;
using TRANSPORTMANAGEMENTSOFTWARE.REPORT;
namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLRACK : Form
    {
        /// <summary>
        /// Adds or updates one dgvPCFRACK row from the ONE entry controls. Required fields are
        /// checked in a fixed order, and only the first empty one is reported, so one click shows
        /// at most one tooltip. A row that already holds the same challan number (cell 3) and
        /// material (cell 8) is overwritten rather than duplicated; otherwise a row is appended.
        /// Optional numeric fields that are blank after trimming are stored as "0", and cells 15 to
        /// 18 are always reset to "0".
        /// </summary>
        private void btnONEADD_Click(object sender, EventArgs e)
        {
            try
            {
                // Text is trimmed before the test, so whitespace-only input counts as empty.
                // Vehicle type, bag weight, weight, distance, rate, amount and gross amount are
                // not required.
                if (string.IsNullOrEmpty(txtONECHALLANNO.Text.Trim()) == true)
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    // The message is anchored to the empty text box, and focus moves there so the
                    // user can fill it in at once.
                    toolTip.Show("CHALLAN NO. SHOULDN'T EMPTY", txtONECHALLANNO);
                    txtONECHALLANNO.Focus();
                }
                else if (string.IsNullOrEmpty(txtONEVEHICLENO.Text.Trim()) == true)
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("VEHICLE NO. SHOULDN'T EMPTY", txtONEVEHICLENO);
                    txtONEVEHICLENO.Focus();
                }
                else if (string.IsNullOrEmpty(txtONEFROMLOCATION.Text.Trim()) == true)
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("LOADING POINT SHOULDN'T EMPTY", txtONEFROMLOCATION);
                    txtONEFROMLOCATION.Focus();
                }
                else if (string.IsNullOrEmpty(txtONETOLOCATION.Text.Trim()) == true)
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("UNLOADING POINT SHOULDN'T EMPTY", txtONETOLOCATION);
                    txtONETOLOCATION.Focus();
                }
                else if (string.IsNullOrEmpty(txtONEMATERIAL.Text.Trim()) == true)
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("MATERIAL SHOULDN'T EMPTY", txtONEMATERIAL);
                    txtONEMATERIAL.Focus();
                }
                else if (string.IsNullOrEmpty(txtONEBAGS.Text.Trim()) == true)
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("BAG SHOULDN'T EMPTY", txtONEBAGS);
                    txtONEBAGS.Focus();
                }
                else
                {
                    // rowindexONE is a field, so it is reset on every click to keep a match from
                    // an earlier click from carrying over. Below, -1 means no matching row.
                    rowindexONE = -1;
                    // The loop does not stop at a hit, so if several rows share the challan number
                    // and material, the last one wins. The test uses the displayed FormattedValue
                    // text and string.Equals, so it is exact and case-sensitive: "ch12" does not
                    // match "CH12".
                    foreach (DataGridViewRow ROW in dgvPCFRACK.Rows)
                    {
                        // Example: with rows for 101/CEMENT and 101/SAND, entering 101 and SAND
                        // selects the second row, while 101 and COAL matches nothing and leaves
                        // -1.
                        if (ROW.Cells[3].FormattedValue.ToString().Equals(txtONECHALLANNO.Text.Trim())
                            && ROW.Cells[8].FormattedValue.ToString().Equals(txtONEMATERIAL.Text.Trim()))
                        {
                            rowindexONE = ROW.Index;
                        }
                    }
                    // In New mode the grid is written cell by cell, whether the row is appended or
                    // matched.
                    if (rbtnONENEW.Checked == true)
                    {
                        if(rowindexONE == -1)
                        {
                            // Rows.Add appends an empty row. The field rowONE takes Count - 1 and
                            // is the target of every cell write that follows.
                            dgvPCFRACK.Rows.Add();
                            rowONE = dgvPCFRACK.Rows.Count - 1;
                            // The picker text is parsed by Convert.ToDateTime with the current
                            // culture and rewritten as two-digit day, two-digit month and
                            // four-digit year. Text that does not parse throws FormatException,
                            // which the general catch reports after Rows.Add has already appended
                            // the row.
                            dgvPCFRACK[2, rowONE].Value = Convert.ToDateTime(dateOneBilty.Text).ToString("dd/MM/yyyy");
                            dgvPCFRACK[3, rowONE].Value = txtONECHALLANNO.Text.Trim();
                            dgvPCFRACK[4, rowONE].Value = txtONEVEHICLENO.Text.Trim();
                            dgvPCFRACK[5, rowONE].Value = txtONEVEHICLETYPE.Text.Trim();
                            dgvPCFRACK[6, rowONE].Value = txtONEFROMLOCATION.Text.Trim();
                            dgvPCFRACK[7, rowONE].Value = txtONETOLOCATION.Text.Trim();
                            dgvPCFRACK[8, rowONE].Value = txtONEMATERIAL.Text.Trim();
                            // Blank optional values become the string "0", so cells 9 to 14 and 19
                            // are never left empty. All of these cells receive strings, not
                            // numbers.
                            dgvPCFRACK[9, rowONE].Value = String.IsNullOrEmpty(txtONEBAGKG.Text.Trim()) ? "0" : txtONEBAGKG.Text.Trim();
                            dgvPCFRACK[10, rowONE].Value = String.IsNullOrEmpty(txtONEBAGS.Text.Trim()) ? "0" : txtONEBAGS.Text.Trim();
                            dgvPCFRACK[11, rowONE].Value = String.IsNullOrEmpty(txtONEWEIGHT.Text.Trim()) ? "0" : txtONEWEIGHT.Text.Trim();
                            dgvPCFRACK[12, rowONE].Value = String.IsNullOrEmpty(txtONEDISTKM.Text.Trim()) ? "0" : txtONEDISTKM.Text.Trim();
                            dgvPCFRACK[13, rowONE].Value = String.IsNullOrEmpty(txtONEPMTFAIR.Text.Trim()) ? "0" : txtONEPMTFAIR.Text.Trim();
                            dgvPCFRACK[14, rowONE].Value = String.IsNullOrEmpty(txtONEPMTAMOUNT.Text.Trim()) ? "0" : txtONEPMTAMOUNT.Text.Trim();
                            // Cells 15 to 18 are forced to "0" on every add or update, so values
                            // already in a matched row are discarded.
                            dgvPCFRACK[15, rowONE].Value = "0";
                            dgvPCFRACK[16, rowONE].Value = "0";
                            dgvPCFRACK[17, rowONE].Value = "0";
                            dgvPCFRACK[18, rowONE].Value = "0";
                            dgvPCFRACK[19, rowONE].Value = String.IsNullOrEmpty(txtONEGAMOUNT.Text.Trim()) ? "0" : txtONEGAMOUNT.Text.Trim();
                            // Selection is cleared before the helpers run. The same four calls, in
                            // this order, follow every write path in this method.
                            dgvPCFRACK.ClearSelection();
                            GETGSELECTONE();
                            GETGTCOUNTONE();
                            GETTOTALONE();
                            GETDRESETONE();
                        }
                        else
                        {
                            // The matched row is rewritten with the same values as an appended
                            // row, including the challan number and material it matched on.
                            dgvPCFRACK[2, rowindexONE].Value = Convert.ToDateTime(dateOneBilty.Text).ToString("dd/MM/yyyy");
                            dgvPCFRACK[3, rowindexONE].Value = txtONECHALLANNO.Text.Trim();
                            dgvPCFRACK[4, rowindexONE].Value = txtONEVEHICLENO.Text.Trim();
                            dgvPCFRACK[5, rowindexONE].Value = txtONEVEHICLETYPE.Text.Trim();
                            dgvPCFRACK[6, rowindexONE].Value = txtONEFROMLOCATION.Text.Trim();
                            dgvPCFRACK[7, rowindexONE].Value = txtONETOLOCATION.Text.Trim();
                            dgvPCFRACK[8, rowindexONE].Value = txtONEMATERIAL.Text.Trim();
                            dgvPCFRACK[9, rowindexONE].Value = String.IsNullOrEmpty(txtONEBAGKG.Text.Trim()) ? "0" : txtONEBAGKG.Text.Trim();
                            dgvPCFRACK[10, rowindexONE].Value = String.IsNullOrEmpty(txtONEBAGS.Text.Trim()) ? "0" : txtONEBAGS.Text.Trim();
                            dgvPCFRACK[11, rowindexONE].Value = String.IsNullOrEmpty(txtONEWEIGHT.Text.Trim()) ? "0" : txtONEWEIGHT.Text.Trim();
                            dgvPCFRACK[12, rowindexONE].Value = String.IsNullOrEmpty(txtONEDISTKM.Text.Trim()) ? "0" : txtONEDISTKM.Text.Trim();
                            dgvPCFRACK[13, rowindexONE].Value = String.IsNullOrEmpty(txtONEPMTFAIR.Text.Trim()) ? "0" : txtONEPMTFAIR.Text.Trim();
                            dgvPCFRACK[14, rowindexONE].Value = String.IsNullOrEmpty(txtONEPMTAMOUNT.Text.Trim()) ? "0" : txtONEPMTAMOUNT.Text.Trim();
                            dgvPCFRACK[15, rowindexONE].Value = "0";
                            dgvPCFRACK[16, rowindexONE].Value = "0";
                            dgvPCFRACK[17, rowindexONE].Value = "0";
                            dgvPCFRACK[18, rowindexONE].Value = "0";
                            dgvPCFRACK[19, rowindexONE].Value = String.IsNullOrEmpty(txtONEGAMOUNT.Text.Trim()) ? "0" : txtONEGAMOUNT.Text.Trim();
                            dgvPCFRACK.ClearSelection();
                            GETGSELECTONE();
                            GETGTCOUNTONE();
                            GETTOTALONE();
                            GETDRESETONE();
                        }                         
                    }
                    else
                    {
                        // In Modify mode a miss is handled according to whether the grid is bound,
                        // because DataGridView refuses Rows.Add while a DataSource is set.
                        if (rowindexONE == -1)
                        {
                            if (dgvPCFRACK.DataSource == null)
                            {
                                if (rowindexONE == -1)
                                {
                                    dgvPCFRACK.Rows.Add();
                                    rowONE = dgvPCFRACK.Rows.Count - 1;
                                    dgvPCFRACK[2, rowONE].Value = Convert.ToDateTime(dateOneBilty.Text).ToString("dd/MM/yyyy");
                                    dgvPCFRACK[3, rowONE].Value = txtONECHALLANNO.Text.Trim();
                                    dgvPCFRACK[4, rowONE].Value = txtONEVEHICLENO.Text.Trim();
                                    dgvPCFRACK[5, rowONE].Value = txtONEVEHICLETYPE.Text.Trim();
                                    dgvPCFRACK[6, rowONE].Value = txtONEFROMLOCATION.Text.Trim();
                                    dgvPCFRACK[7, rowONE].Value = txtONETOLOCATION.Text.Trim();
                                    dgvPCFRACK[8, rowONE].Value = txtONEMATERIAL.Text.Trim();
                                    dgvPCFRACK[9, rowONE].Value = String.IsNullOrEmpty(txtONEBAGKG.Text.Trim()) ? "0" : txtONEBAGKG.Text.Trim();
                                    dgvPCFRACK[10, rowONE].Value = String.IsNullOrEmpty(txtONEBAGS.Text.Trim()) ? "0" : txtONEBAGS.Text.Trim();
                                    dgvPCFRACK[11, rowONE].Value = String.IsNullOrEmpty(txtONEWEIGHT.Text.Trim()) ? "0" : txtONEWEIGHT.Text.Trim();
                                    dgvPCFRACK[12, rowONE].Value = String.IsNullOrEmpty(txtONEDISTKM.Text.Trim()) ? "0" : txtONEDISTKM.Text.Trim();
                                    dgvPCFRACK[13, rowONE].Value = String.IsNullOrEmpty(txtONEPMTFAIR.Text.Trim()) ? "0" : txtONEPMTFAIR.Text.Trim();
                                    dgvPCFRACK[14, rowONE].Value = String.IsNullOrEmpty(txtONEPMTAMOUNT.Text.Trim()) ? "0" : txtONEPMTAMOUNT.Text.Trim();
                                    dgvPCFRACK[15, rowONE].Value = "0";
                                    dgvPCFRACK[16, rowONE].Value = "0";
                                    dgvPCFRACK[17, rowONE].Value = "0";
                                    dgvPCFRACK[18, rowONE].Value = "0";
                                    dgvPCFRACK[19, rowONE].Value = String.IsNullOrEmpty(txtONEGAMOUNT.Text.Trim()) ? "0" : txtONEGAMOUNT.Text.Trim();
                                    dgvPCFRACK.ClearSelection();
                                    GETGSELECTONE();
                                    GETGTCOUNTONE();
                                    GETTOTALONE();
                                    GETDRESETONE();
                                }
                                else
                                {
                                    dgvPCFRACK[2, rowindexONE].Value = Convert.ToDateTime(dateOneBilty.Text).ToString("dd/MM/yyyy");
                                    dgvPCFRACK[3, rowindexONE].Value = txtONECHALLANNO.Text.Trim();
                                    dgvPCFRACK[4, rowindexONE].Value = txtONEVEHICLENO.Text.Trim();
                                    dgvPCFRACK[5, rowindexONE].Value = txtONEVEHICLETYPE.Text.Trim();
                                    dgvPCFRACK[6, rowindexONE].Value = txtONEFROMLOCATION.Text.Trim();
                                    dgvPCFRACK[7, rowindexONE].Value = txtONETOLOCATION.Text.Trim();
                                    dgvPCFRACK[8, rowindexONE].Value = txtONEMATERIAL.Text.Trim();
                                    dgvPCFRACK[9, rowindexONE].Value = String.IsNullOrEmpty(txtONEBAGKG.Text.Trim()) ? "0" : txtONEBAGKG.Text.Trim();
                                    dgvPCFRACK[10, rowindexONE].Value = String.IsNullOrEmpty(txtONEBAGS.Text.Trim()) ? "0" : txtONEBAGS.Text.Trim();
                                    dgvPCFRACK[11, rowindexONE].Value = String.IsNullOrEmpty(txtONEWEIGHT.Text.Trim()) ? "0" : txtONEWEIGHT.Text.Trim();
                                    dgvPCFRACK[12, rowindexONE].Value = String.IsNullOrEmpty(txtONEDISTKM.Text.Trim()) ? "0" : txtONEDISTKM.Text.Trim();
                                    dgvPCFRACK[13, rowindexONE].Value = String.IsNullOrEmpty(txtONEPMTFAIR.Text.Trim()) ? "0" : txtONEPMTFAIR.Text.Trim();
                                    dgvPCFRACK[14, rowindexONE].Value = String.IsNullOrEmpty(txtONEPMTAMOUNT.Text.Trim()) ? "0" : txtONEPMTAMOUNT.Text.Trim();
                                    dgvPCFRACK[15, rowindexONE].Value = "0";
                                    dgvPCFRACK[16, rowindexONE].Value = "0";
                                    dgvPCFRACK[17, rowindexONE].Value = "0";
                                    dgvPCFRACK[18, rowindexONE].Value = "0";
                                    dgvPCFRACK[19, rowindexONE].Value = String.IsNullOrEmpty(txtONEGAMOUNT.Text.Trim()) ? "0" : txtONEGAMOUNT.Text.Trim();
                                    dgvPCFRACK.ClearSelection();
                                    GETGSELECTONE();
                                    GETGTCOUNTONE();
                                    GETTOTALONE();
                                    GETDRESETONE();
                                }
                            }
                            else
                            {
                                // The method requires the DataSource to be a DataTable; if it is
                                // not, the as cast gives null and NewRow throws, which the general
                                // catch reports. NewRow gives a row with that table's columns, and
                                // the TH_ fields are filled in the same order as cells 2 to 19 in
                                // the unbound branches.
                                DataTable DT = dgvPCFRACK.DataSource as DataTable;
                                DataRow ROW = DT.NewRow();
                                ROW["TH_BiltyDate"] = Convert.ToDateTime(dateOneBilty.Text).ToString("dd/MM/yyyy");
                                ROW["TH_BiltyNo"] = txtONECHALLANNO.Text.Trim();
                                ROW["TH_VehicleNo"] = txtONEVEHICLENO.Text.Trim();
                                ROW["TH_VehicleType"] = txtONEVEHICLETYPE.Text.Trim();
                                ROW["TH_FLocation"] = txtONEFROMLOCATION.Text.Trim();
                                ROW["TH_TLocation"] = txtONETOLOCATION.Text.Trim();
                                ROW["TH_TMaterial"] = txtONEMATERIAL.Text.Trim();
                                ROW["TH_BAGKG"] = String.IsNullOrEmpty(txtONEBAGKG.Text.Trim()) ? "0" : txtONEBAGKG.Text.Trim();
                                ROW["TH_BAG"] = String.IsNullOrEmpty(txtONEBAGS.Text.Trim()) ? "0" : txtONEBAGS.Text.Trim();
                                ROW["TH_Weight"] = String.IsNullOrEmpty(txtONEWEIGHT.Text.Trim()) ? "0" : txtONEWEIGHT.Text.Trim();
                                ROW["TH_KMDIST"] = String.IsNullOrEmpty(txtONEDISTKM.Text.Trim()) ? "0" : txtONEDISTKM.Text.Trim();
                                ROW["TH_KattRate"] = String.IsNullOrEmpty(txtONEPMTFAIR.Text.Trim()) ? "0" : txtONEPMTFAIR.Text.Trim();
                                ROW["TH_KattAmt"] = String.IsNullOrEmpty(txtONEPMTAMOUNT.Text.Trim()) ? "0" : txtONEPMTAMOUNT.Text.Trim();
                                ROW["TH_LoadingRate"] = "0";
                                ROW["TH_LoadingAmount"] = "0";
                                ROW["TH_UnLoadingRate"] = "0";
                                ROW["TH_UnLoadingAmount"] = "0";
                                ROW["TH_GROSSAMOUNT"] = String.IsNullOrEmpty(txtONEGAMOUNT.Text.Trim()) ? "0" : txtONEGAMOUNT.Text.Trim();
                                // The row is added to the table rather than to the grid, and that
                                // is what makes it appear in the bound grid.
                                DT.Rows.Add(ROW);
                                dgvPCFRACK.ClearSelection();
                                GETGSELECTONE();
                                GETGTCOUNTONE();
                                GETTOTALONE();
                                GETDRESETONE();
                            }                            
                        }
                        else
                        {
                            // A match in Modify mode is overwritten cell by cell, exactly as in
                            // New mode, whether the grid is bound or not.
                            dgvPCFRACK[2, rowindexONE].Value = Convert.ToDateTime(dateOneBilty.Text).ToString("dd/MM/yyyy");
                            dgvPCFRACK[3, rowindexONE].Value = txtONECHALLANNO.Text.Trim();
                            dgvPCFRACK[4, rowindexONE].Value = txtONEVEHICLENO.Text.Trim();
                            dgvPCFRACK[5, rowindexONE].Value = txtONEVEHICLETYPE.Text.Trim();
                            dgvPCFRACK[6, rowindexONE].Value = txtONEFROMLOCATION.Text.Trim();
                            dgvPCFRACK[7, rowindexONE].Value = txtONETOLOCATION.Text.Trim();
                            dgvPCFRACK[8, rowindexONE].Value = txtONEMATERIAL.Text.Trim();
                            dgvPCFRACK[9, rowindexONE].Value = String.IsNullOrEmpty(txtONEBAGKG.Text.Trim()) ? "0" : txtONEBAGKG.Text.Trim();
                            dgvPCFRACK[10, rowindexONE].Value = String.IsNullOrEmpty(txtONEBAGS.Text.Trim()) ? "0" : txtONEBAGS.Text.Trim();
                            dgvPCFRACK[11, rowindexONE].Value = String.IsNullOrEmpty(txtONEWEIGHT.Text.Trim()) ? "0" : txtONEWEIGHT.Text.Trim();
                            dgvPCFRACK[12, rowindexONE].Value = String.IsNullOrEmpty(txtONEDISTKM.Text.Trim()) ? "0" : txtONEDISTKM.Text.Trim();
                            dgvPCFRACK[13, rowindexONE].Value = String.IsNullOrEmpty(txtONEPMTFAIR.Text.Trim()) ? "0" : txtONEPMTFAIR.Text.Trim();
                            dgvPCFRACK[14, rowindexONE].Value = String.IsNullOrEmpty(txtONEPMTAMOUNT.Text.Trim()) ? "0" : txtONEPMTAMOUNT.Text.Trim();
                            dgvPCFRACK[15, rowindexONE].Value = "0";
                            dgvPCFRACK[16, rowindexONE].Value = "0";
                            dgvPCFRACK[17, rowindexONE].Value = "0";
                            dgvPCFRACK[18, rowindexONE].Value = "0";
                            dgvPCFRACK[19, rowindexONE].Value = String.IsNullOrEmpty(txtONEGAMOUNT.Text.Trim()) ? "0" : txtONEGAMOUNT.Text.Trim();
                            dgvPCFRACK.ClearSelection();
                            GETGSELECTONE();
                            GETGTCOUNTONE();
                            GETTOTALONE();
                            GETDRESETONE();                          
                        }                        
                    }
                }                
                // return leaves the try block early, but the finally block still runs, so
                // con.Close() is called on every exit, including after a validation tooltip.
                return;
            }
            catch (SqlException EX)
            {
                MessageBox.Show(EX.Message.ToString());
            }
            catch (Exception EX)
            {
                MessageBox.Show(EX.Message.ToString());
            }
            finally
            {
                // This runs after success, validation stops and errors alike.
                con.Close();
            }
        }

        /// <summary>
        /// CheckedChanged fires on both check and uncheck, so the body runs only for the button
        /// that became checked. It clears the lookup grids, the rack grid and the bill-to, period,
        /// charge, TDS and total fields. Unlike Modify, it leaves the invoice number untouched.
        /// </summary>
        private void rbtnTWONEW_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnTWONEW.Checked == true)
            {
                dgvTwoBillToList.DataSource = null;
                dgvTwoBillToList.Visible = false;

                dgvTwoMaterialList.DataSource = null;
                dgvTwoMaterialList.Visible = false;
                // DataSource is cleared before Rows.Clear because DataGridView does not allow
                // Rows.Clear while bound. The same order is used in every reset in this file.
                dgvSAMITIRACK.DataSource = null;
                dgvSAMITIRACK.Rows.Clear();
                txtTWOBILLTOID.Text = "";
                txtTWOBILLTONAME.Text = "";
                txtTWOFROM.Text = "";
                txtTWOTO.Text = "";
                txtTWOEXTRALABEL1.Text = "";
                txtTWOOTHCHG.Text = "";
                txtTWOGROUNDOFF.Text = "";
                txtTWOGTOTAL.Text = "";
                txtTWOTDSPER.Text = "";
                txtTWOTDSAMT.Text = "";
                txtTWOTROUNDOFF.Text = "";
                txtTWOTAMOUNT.Text = "";
                // The total and count helpers run only after the grid and fields are emptied, so
                // they work on the cleared state.
                GETTOTALTWO();
                GETGTCOUNTTWO();
                // Entry type and trip type are editable in New mode; the Modify handler disables
                // them.
                cmbTWOENTRYTYPE.Enabled = true;
                cmbTWOTRIPTYPE.Enabled = true;
                // Only New mode rebinds the bill series here; Modify does not call it.
                GETBILLSERIESBINDTWO();
                cmbTWOFIRM.Focus();
            }
        }

        /// <summary>
        /// Clears the same controls as the New handler plus the invoice number, reruns the helpers,
        /// and locks the entry and trip type combos.
        /// </summary>
        private void rbtnTWOMODIFY_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnTWOMODIFY.Checked == true)
            {
                dgvTwoBillToList.DataSource = null;
                dgvTwoBillToList.Visible = false;

                dgvTwoMaterialList.DataSource = null;
                dgvTwoMaterialList.Visible = false;
                dgvSAMITIRACK.DataSource = null;
                dgvSAMITIRACK.Rows.Clear();
                txtTWOINVOICENO.Text = "";
                txtTWOBILLTOID.Text = "";
                txtTWOBILLTONAME.Text = "";
                txtTWOFROM.Text = "";
                txtTWOTO.Text = ""; txtTWOEXTRALABEL1.Text = "";
                txtTWOOTHCHG.Text = ""; txtTWOGROUNDOFF.Text = ""; txtTWOGTOTAL.Text = ""; txtTWOTDSPER.Text = "";
                txtTWOTDSAMT.Text = "";
                txtTWOTROUNDOFF.Text = ""; txtTWOTAMOUNT.Text = "";
                GETTOTALTWO();
                GETGTCOUNTTWO();
                cmbTWOENTRYTYPE.Enabled = false;
                cmbTWOTRIPTYPE.Enabled = false;
                cmbTWOFIRM.Focus();
            }
        }

        /// <summary>
        /// Delete raises KeyDown but no KeyPress, so it is marked handled here; the KeyPress
        /// handler below cannot see it.
        /// </summary>
        private void cmbTWOFIRM_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Every character key, Backspace included, is marked handled, so keystrokes do not edit
        /// the firm combo's text.
        /// </summary>
        private void cmbTWOFIRM_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// A firm change clears everything tied to the earlier firm: the lookup and rack grids, the
        /// invoice and bill-to fields, obuid, month, year, period and TDS fields. It then reruns
        /// the count and total helpers.
        /// </summary>
        private void cmbTWOFIRM_TextChanged(object sender, EventArgs e)
        {
            dgvTwoBillToList.DataSource = null;
            dgvTwoBillToList.Visible = false;

            dgvTwoMaterialList.DataSource = null;
            dgvTwoMaterialList.Visible = false;

            dgvSAMITIRACK.DataSource = null;
            dgvSAMITIRACK.Rows.Clear();
            txtTWOINVOICENO.Text = "";
            txtTWOBILLTOID.Text = "";
            txtTWOBILLTONAME.Text = "";
            // obuid is a form field shared with other handlers, and it is emptied along with the
            // text fields.
            obuid = "";
            GETGTCOUNTTWO();
            GETTOTALTWO();
            cmbTWOMONTH.Text = "";
            cmbTWOYEAR.Text = "";
            txtTWOFROM.Text = "";
            txtTWOTO.Text = "";
            txtTWOTDSPER.Text = "";
            txtTWOTDSAMT.Text = "";
            // In New mode the bill series is rebound for the selected firm; in Modify mode nothing
            // more runs.
            if (rbtnTWONEW.Checked == true)
            {
                GETBILLSERIESBINDTWO();
            }
        }

        /// <summary>
        /// The click opens the billing history search only in Modify mode; in New mode it does
        /// nothing.
        /// </summary>
        private void pbTWOBILLHELP_Click(object sender, EventArgs e)
        {
            if (rbtnTWOMODIFY.Checked == true)
            {
                // helptext is a form field; it is set here and passed as the first delegate
                // argument.
                helptext = "Billing History Profile SAMITI-RACK";
                SEARCHFORM NEW = new SEARCHFORM(this);
                // The delegate taken from the new SEARCHFORM instance is called before Show. It
                // passes helptext, the "SAMITI-RACK" key, session, the firm combo itself and
                // organization.
                delPassPGBSUBFM del = NEW.TXTPGBTYPESUBFMDATA;
                del(helptext, "SAMITI-RACK", session, cmbTWOFIRM, organization);
                // Setting Owner keeps the search form above this form and minimizes or closes it
                // along with this one. Show is modeless, so this handler returns at once.
                NEW.Owner = this;
                NEW.Show();
            }
        }

        private void pbTWOSHOW_Click(object sender, EventArgs e)
        {
            if (rbtnTWOMODIFY.Checked == true)
            {
                // Only in Modify mode. The text boxes and combos are passed as controls, not as
                // their text, so the print form receives references to this form's live controls.
                // No Owner is set, unlike the search form.
                BILLPRINTFORM NEW = new BILLPRINTFORM();
                delPASSDATA del = NEW.TRIPCFTDATA;
                del(txtTWOINVOICENO, txtTWOBILLTOID, txtTWOBILLTONAME, cmbTWOENTRYTYPE, cmbTWOTRIPTYPE, cmbTWOTYPE, "SAMITI-RACK", billformat, session, cmbTWOFIRM, organization);
                NEW.Show();
            }
        }

        private void pbTWOPRINT_Click(object sender, EventArgs e)
        {
            // Printing runs only in Modify mode; in New mode the click does nothing.
            if (rbtnTWOMODIFY.Checked == true)
            {
                GETTWOPRINT();
            }
        }
    }
}
