/*
 * Handles the add button on the cash rent tab, plus the mode, firm and button events on the second
 * tab of the cash bill form. On the rent tab, a click checks the required fields and stops when
 * CHALLANBILLED returns true. Otherwise it writes the entry into dgvCASHRENT. It either overwrites
 * the row that already has the same challan number and material, or adds a new grid row. In modify
 * mode with a bound grid, it adds a DataRow to the bound DataTable instead. Either way it then
 * runs the four ONE refresh calls. On the second tab, switching between new and modify or changing
 * the firm clears the lookup grids, the bill grid and the fields. The help, show and print images
 * act only in modify mode. State passes between these handlers through form fields such as
 * rowindexONE, rowONE, obuid and helptext, and the shared connection con is closed at the end of
 * every rent click.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using TRANSPORTMANAGEMENTSOFTWARE.REPORT;
namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLCASH : Form
    { 
        /// <summary>
        /// Adds or updates one rent entry from the ONE input boxes. Every exception ends in a
        /// message box, including a date the code cannot parse. The finally block runs on every
        /// path, including a stop at validation.
        /// </summary>
        private void btnONEADD_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks run in this order and stop at the first empty field, so each click shows
                // one tooltip and moves focus there. Vehicle type, bag kg, weight, distance, rates
                // and amounts are optional. Last, a challan on another bill is refused.
                if (String.IsNullOrEmpty(txtONECHALLANNO.Text.Trim()))
                {
                    // ToolTipTitle belongs to the single toolTip, so it is set before each Show
                    // and every message appears under the same title.
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("CHALLAN NO. SHOULDN'T EMPTY", txtONECHALLANNO);
                    // Focus moves to the field named in the tip, so the user can type there at
                    // once.
                    txtONECHALLANNO.Focus();
                }
                else if (String.IsNullOrEmpty(txtONEVEHICLENO.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("VEHICLE NO. SHOULDN'T EMPTY", txtONEVEHICLENO);
                    txtONEVEHICLENO.Focus();
                }
                else if (String.IsNullOrEmpty(txtONEFROMLOCATION.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("LOADING POINT SHOULDN'T EMPTY", txtONEFROMLOCATION);
                    txtONEFROMLOCATION.Focus();
                }
                else if (String.IsNullOrEmpty(txtONETOLOCATION.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("UNLOADING POINT SHOULDN'T EMPTY", txtONETOLOCATION);
                    txtONETOLOCATION.Focus();
                }
                else if (String.IsNullOrEmpty(txtONEMATERIAL.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("MATERIAL SHOULDN'T EMPTY", txtONEMATERIAL);
                    txtONEMATERIAL.Focus();
                }
                else if (String.IsNullOrEmpty(txtONEBAGS.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("BAG SHOULDN'T EMPTY", txtONEBAGS);
                    txtONEBAGS.Focus();
                }
                else if (CHALLANBILLED(txtONECHALLANNO, txtONEINVOICENO, cmbONEENTRYTYPE, cmbONETRIPTYPE, cmbONETYPE))
                {
                }
                else
                {
                    // Reset before the scan, so an index left from an earlier click cannot send
                    // this entry to the wrong row.
                    rowindexONE = -1;
                    foreach (DataGridViewRow row in dgvCASHRENT.Rows)
                    {
                        // A row matches only when column 3 (challan number) and column 8
                        // (material) both equal the trimmed inputs. The comparison is an exact,
                        // case-sensitive string match on the displayed values. The loop does not
                        // break, so with two matching rows the later one wins. The same challan
                        // with a different material counts as a new row.
                        if (row.Cells[3].FormattedValue.ToString().Equals(txtONECHALLANNO.Text.Trim()) && row.Cells[8].FormattedValue.ToString().Equals(txtONEMATERIAL.Text.Trim()))
                        {
                            rowindexONE = row.Index;
                        }
                    }
                    // In new mode the grid is always written through its cells, whether the entry
                    // updates a match or adds a row.
                    if (rbtnONENEW.Checked)
                    {
                        if (rowindexONE == -1)
                        {
                            // rowONE is taken as the last row index, Count - 1; with 4 rows after
                            // the add, it is 3.
                            dgvCASHRENT.Rows.Add();
                            rowONE = dgvCASHRENT.Rows.Count - 1;
                            // The picker text is parsed with Convert.ToDateTime under the current
                            // culture and stored as a day/month/four-digit-year string, not a
                            // DateTime. Text that does not parse throws FormatException, which the
                            // general catch shows.
                            dgvCASHRENT[2, rowONE].Value = Convert.ToDateTime(dateOneBilty.Text).ToString("dd/MM/yyyy");
                            dgvCASHRENT[3, rowONE].Value = txtONECHALLANNO.Text.Trim();
                            dgvCASHRENT[4, rowONE].Value = txtONEVEHICLENO.Text.Trim();
                            dgvCASHRENT[5, rowONE].Value = txtONEVEHICLETYPE.Text.Trim();
                            dgvCASHRENT[6, rowONE].Value = txtONEFROMLOCATION.Text.Trim();
                            dgvCASHRENT[7, rowONE].Value = txtONETOLOCATION.Text.Trim();
                            dgvCASHRENT[8, rowONE].Value = txtONEMATERIAL.Text.Trim();
                            // Optional numeric inputs left blank are stored as the string "0".
                            // Every cell receives a string, not a number.
                            dgvCASHRENT[9, rowONE].Value = String.IsNullOrEmpty(txtONEBAGKG.Text.Trim()) ? "0" : txtONEBAGKG.Text.Trim();
                            dgvCASHRENT[10, rowONE].Value = String.IsNullOrEmpty(txtONEBAGS.Text.Trim()) ? "0" : txtONEBAGS.Text.Trim();
                            dgvCASHRENT[11, rowONE].Value = String.IsNullOrEmpty(txtONEWEIGHT.Text.Trim()) ? "0" : txtONEWEIGHT.Text.Trim();
                            dgvCASHRENT[12, rowONE].Value = String.IsNullOrEmpty(txtONEDISTKM.Text.Trim()) ? "0" : txtONEDISTKM.Text.Trim();
                            dgvCASHRENT[13, rowONE].Value = String.IsNullOrEmpty(txtONEPMTFAIR.Text.Trim()) ? "0" : txtONEPMTFAIR.Text.Trim();
                            dgvCASHRENT[14, rowONE].Value = String.IsNullOrEmpty(txtONEPMTAMOUNT.Text.Trim()) ? "0" : txtONEPMTAMOUNT.Text.Trim();
                            // Columns 15 to 18 are always set to "0" from this tab. In the
                            // DataTable branch the same positions hold the loading and unloading
                            // rate and amount fields.
                            dgvCASHRENT[15, rowONE].Value = "0";
                            dgvCASHRENT[16, rowONE].Value = "0";
                            dgvCASHRENT[17, rowONE].Value = "0";
                            dgvCASHRENT[18, rowONE].Value = "0";
                            dgvCASHRENT[19, rowONE].Value = String.IsNullOrEmpty(txtONEGAMOUNT.Text.Trim()) ? "0" : txtONEGAMOUNT.Text.Trim();

                            // Selection is cleared first. The four refresh calls then run in this
                            // same order after every successful write, in each branch of this
                            // method.
                            dgvCASHRENT.ClearSelection();
                            GETGSELECTONE();
                            GETGTCOUNTONE();
                            GETTOTALONE();
                            GETDRESETONE();
                        }
                        else
                        {
                            // Update path: the matched row is overwritten in place, including the
                            // challan and material used to find it. No row is added, so the row
                            // count stays the same.
                            dgvCASHRENT[2, rowindexONE].Value = Convert.ToDateTime(dateOneBilty.Text).ToString("dd/MM/yyyy");
                            dgvCASHRENT[3, rowindexONE].Value = txtONECHALLANNO.Text.Trim();
                            dgvCASHRENT[4, rowindexONE].Value = txtONEVEHICLENO.Text.Trim();
                            dgvCASHRENT[5, rowindexONE].Value = txtONEVEHICLETYPE.Text.Trim();
                            dgvCASHRENT[6, rowindexONE].Value = txtONEFROMLOCATION.Text.Trim();
                            dgvCASHRENT[7, rowindexONE].Value = txtONETOLOCATION.Text.Trim();
                            dgvCASHRENT[8, rowindexONE].Value = txtONEMATERIAL.Text.Trim();
                            dgvCASHRENT[9, rowindexONE].Value = String.IsNullOrEmpty(txtONEBAGKG.Text.Trim()) ? "0" : txtONEBAGKG.Text.Trim();
                            dgvCASHRENT[10, rowindexONE].Value = String.IsNullOrEmpty(txtONEBAGS.Text.Trim()) ? "0" : txtONEBAGS.Text.Trim();
                            dgvCASHRENT[11, rowindexONE].Value = String.IsNullOrEmpty(txtONEWEIGHT.Text.Trim()) ? "0" : txtONEWEIGHT.Text.Trim();
                            dgvCASHRENT[12, rowindexONE].Value = String.IsNullOrEmpty(txtONEDISTKM.Text.Trim()) ? "0" : txtONEDISTKM.Text.Trim();
                            dgvCASHRENT[13, rowindexONE].Value = String.IsNullOrEmpty(txtONEPMTFAIR.Text.Trim()) ? "0" : txtONEPMTFAIR.Text.Trim();
                            dgvCASHRENT[14, rowindexONE].Value = String.IsNullOrEmpty(txtONEPMTAMOUNT.Text.Trim()) ? "0" : txtONEPMTAMOUNT.Text.Trim();
                            dgvCASHRENT[15, rowindexONE].Value = "0";
                            dgvCASHRENT[16, rowindexONE].Value = "0";
                            dgvCASHRENT[17, rowindexONE].Value = "0";
                            dgvCASHRENT[18, rowindexONE].Value = "0";
                            dgvCASHRENT[19, rowindexONE].Value = String.IsNullOrEmpty(txtONEGAMOUNT.Text.Trim()) ? "0" : txtONEGAMOUNT.Text.Trim();

                            dgvCASHRENT.ClearSelection();
                            GETGSELECTONE();
                            GETGTCOUNTONE();
                            GETTOTALONE();
                            GETDRESETONE();
                        }
                    }
                    else
                    {
                        // Modify mode: an unmatched entry goes in as a grid row when the grid has
                        // no data source, or as a new DataRow on the bound table otherwise.
                        if (rowindexONE == -1)
                        {
                            if (dgvCASHRENT.DataSource == null)
                            {
                                if (rowindexONE == -1)
                                {
                                    dgvCASHRENT.Rows.Add();
                                    rowONE = dgvCASHRENT.Rows.Count - 1;
                                    dgvCASHRENT[2, rowONE].Value = Convert.ToDateTime(dateOneBilty.Text).ToString("dd/MM/yyyy");
                                    dgvCASHRENT[3, rowONE].Value = txtONECHALLANNO.Text.Trim();
                                    dgvCASHRENT[4, rowONE].Value = txtONEVEHICLENO.Text.Trim();
                                    dgvCASHRENT[5, rowONE].Value = txtONEVEHICLETYPE.Text.Trim();
                                    dgvCASHRENT[6, rowONE].Value = txtONEFROMLOCATION.Text.Trim();
                                    dgvCASHRENT[7, rowONE].Value = txtONETOLOCATION.Text.Trim();
                                    dgvCASHRENT[8, rowONE].Value = txtONEMATERIAL.Text.Trim();
                                    dgvCASHRENT[9, rowONE].Value = String.IsNullOrEmpty(txtONEBAGKG.Text.Trim()) ? "0" : txtONEBAGKG.Text.Trim();
                                    dgvCASHRENT[10, rowONE].Value = String.IsNullOrEmpty(txtONEBAGS.Text.Trim()) ? "0" : txtONEBAGS.Text.Trim();
                                    dgvCASHRENT[11, rowONE].Value = String.IsNullOrEmpty(txtONEWEIGHT.Text.Trim()) ? "0" : txtONEWEIGHT.Text.Trim();
                                    dgvCASHRENT[12, rowONE].Value = String.IsNullOrEmpty(txtONEDISTKM.Text.Trim()) ? "0" : txtONEDISTKM.Text.Trim();
                                    dgvCASHRENT[13, rowONE].Value = String.IsNullOrEmpty(txtONEPMTFAIR.Text.Trim()) ? "0" : txtONEPMTFAIR.Text.Trim();
                                    dgvCASHRENT[14, rowONE].Value = String.IsNullOrEmpty(txtONEPMTAMOUNT.Text.Trim()) ? "0" : txtONEPMTAMOUNT.Text.Trim();
                                    dgvCASHRENT[15, rowONE].Value = "0";
                                    dgvCASHRENT[16, rowONE].Value = "0";
                                    dgvCASHRENT[17, rowONE].Value = "0";
                                    dgvCASHRENT[18, rowONE].Value = "0";
                                    dgvCASHRENT[19, rowONE].Value = String.IsNullOrEmpty(txtONEGAMOUNT.Text.Trim()) ? "0" : txtONEGAMOUNT.Text.Trim();

                                    dgvCASHRENT.ClearSelection();
                                    GETGSELECTONE();
                                    GETGTCOUNTONE();
                                    GETTOTALONE();
                                    GETDRESETONE();
                                }
                                else
                                {
                                    dgvCASHRENT[2, rowindexONE].Value = Convert.ToDateTime(dateOneBilty.Text).ToString("dd/MM/yyyy");
                                    dgvCASHRENT[3, rowindexONE].Value = txtONECHALLANNO.Text.Trim();
                                    dgvCASHRENT[4, rowindexONE].Value = txtONEVEHICLENO.Text.Trim();
                                    dgvCASHRENT[5, rowindexONE].Value = txtONEVEHICLETYPE.Text.Trim();
                                    dgvCASHRENT[6, rowindexONE].Value = txtONEFROMLOCATION.Text.Trim();
                                    dgvCASHRENT[7, rowindexONE].Value = txtONETOLOCATION.Text.Trim();
                                    dgvCASHRENT[8, rowindexONE].Value = txtONEMATERIAL.Text.Trim();
                                    dgvCASHRENT[9, rowindexONE].Value = String.IsNullOrEmpty(txtONEBAGKG.Text.Trim()) ? "0" : txtONEBAGKG.Text.Trim();
                                    dgvCASHRENT[10, rowindexONE].Value = String.IsNullOrEmpty(txtONEBAGS.Text.Trim()) ? "0" : txtONEBAGS.Text.Trim();
                                    dgvCASHRENT[11, rowindexONE].Value = String.IsNullOrEmpty(txtONEWEIGHT.Text.Trim()) ? "0" : txtONEWEIGHT.Text.Trim();
                                    dgvCASHRENT[12, rowindexONE].Value = String.IsNullOrEmpty(txtONEDISTKM.Text.Trim()) ? "0" : txtONEDISTKM.Text.Trim();
                                    dgvCASHRENT[13, rowindexONE].Value = String.IsNullOrEmpty(txtONEPMTFAIR.Text.Trim()) ? "0" : txtONEPMTFAIR.Text.Trim();
                                    dgvCASHRENT[14, rowindexONE].Value = String.IsNullOrEmpty(txtONEPMTAMOUNT.Text.Trim()) ? "0" : txtONEPMTAMOUNT.Text.Trim();
                                    dgvCASHRENT[15, rowindexONE].Value = "0";
                                    dgvCASHRENT[16, rowindexONE].Value = "0";
                                    dgvCASHRENT[17, rowindexONE].Value = "0";
                                    dgvCASHRENT[18, rowindexONE].Value = "0";
                                    dgvCASHRENT[19, rowindexONE].Value = String.IsNullOrEmpty(txtONEGAMOUNT.Text.Trim()) ? "0" : txtONEGAMOUNT.Text.Trim();


                                    dgvCASHRENT.ClearSelection();
                                    GETGSELECTONE();
                                    GETGTCOUNTONE();
                                    GETTOTALONE();
                                    GETDRESETONE();
                                }
                            }
                            else
                            {
                                // A bound DataGridView refuses Rows.Add with
                                // InvalidOperationException, so the row is added to the underlying
                                // DataTable and reaches the grid through the binding. If the
                                // source is not a DataTable, the as cast gives null, the next line
                                // throws, and the general catch shows the message.
                                DataTable dt1 = dgvCASHRENT.DataSource as DataTable;
                                DataRow r1 = dt1.NewRow();

                                // Columns are filled in the same order as grid columns 2 to 19 in
                                // the cell-writing branches, with the same blank-to-"0" rule.
                                r1["TH_BiltyDate"] = Convert.ToDateTime(dateOneBilty.Text).ToString("dd/MM/yyyy");
                                r1["TH_BiltyNo"] = txtONECHALLANNO.Text.Trim();
                                r1["TH_VehicleNo"] = txtONEVEHICLENO.Text.Trim();
                                r1["TH_VehicleType"] = txtONEVEHICLETYPE.Text.Trim();
                                r1["TH_FLocation"] = txtONEFROMLOCATION.Text.Trim();
                                r1["TH_TLocation"] = txtONETOLOCATION.Text.Trim();
                                r1["TH_TMaterial"] = txtONEMATERIAL.Text.Trim();
                                r1["TH_BAGKG"] = String.IsNullOrEmpty(txtONEBAGKG.Text.Trim()) ? "0" : txtONEBAGKG.Text.Trim();
                                r1["TH_BAG"] = String.IsNullOrEmpty(txtONEBAGS.Text.Trim()) ? "0" : txtONEBAGS.Text.Trim();
                                r1["TH_Weight"] = String.IsNullOrEmpty(txtONEWEIGHT.Text.Trim()) ? "0" : txtONEWEIGHT.Text.Trim();
                                r1["TH_KMDIST"] = String.IsNullOrEmpty(txtONEDISTKM.Text.Trim()) ? "0" : txtONEDISTKM.Text.Trim();
                                r1["TH_KattRate"] = String.IsNullOrEmpty(txtONEPMTFAIR.Text.Trim()) ? "0" : txtONEPMTFAIR.Text.Trim();
                                r1["TH_KattAmt"] = String.IsNullOrEmpty(txtONEPMTAMOUNT.Text.Trim()) ? "0" : txtONEPMTAMOUNT.Text.Trim();
                                r1["TH_LoadingRate"] = "0";
                                r1["TH_LoadingAmount"] = "0";
                                r1["TH_UnLoadingRate"] = "0";
                                r1["TH_UnLoadingAmount"] = "0";
                                r1["TH_GROSSAMOUNT"] = String.IsNullOrEmpty(txtONEGAMOUNT.Text.Trim()) ? "0" : txtONEGAMOUNT.Text.Trim();
                                // The row joins the table only after every field is set; until
                                // then it is detached and not shown in the grid.
                                dt1.Rows.Add(r1);
                                dgvCASHRENT.ClearSelection();
                                GETGSELECTONE();
                                GETGTCOUNTONE();
                                GETTOTALONE();
                                GETDRESETONE();
                            }
                        }
                        else
                        {
                            // A match in modify mode is overwritten through the grid cells,
                            // whether the grid is bound or not.
                            dgvCASHRENT[2, rowindexONE].Value = Convert.ToDateTime(dateOneBilty.Text).ToString("dd/MM/yyyy");
                            dgvCASHRENT[3, rowindexONE].Value = txtONECHALLANNO.Text.Trim();
                            dgvCASHRENT[4, rowindexONE].Value = txtONEVEHICLENO.Text.Trim();
                            dgvCASHRENT[5, rowindexONE].Value = txtONEVEHICLETYPE.Text.Trim();
                            dgvCASHRENT[6, rowindexONE].Value = txtONEFROMLOCATION.Text.Trim();
                            dgvCASHRENT[7, rowindexONE].Value = txtONETOLOCATION.Text.Trim();
                            dgvCASHRENT[8, rowindexONE].Value = txtONEMATERIAL.Text.Trim();
                            dgvCASHRENT[9, rowindexONE].Value = String.IsNullOrEmpty(txtONEBAGKG.Text.Trim()) ? "0" : txtONEBAGKG.Text.Trim();
                            dgvCASHRENT[10, rowindexONE].Value = String.IsNullOrEmpty(txtONEBAGS.Text.Trim()) ? "0" : txtONEBAGS.Text.Trim();
                            dgvCASHRENT[11, rowindexONE].Value = String.IsNullOrEmpty(txtONEWEIGHT.Text.Trim()) ? "0" : txtONEWEIGHT.Text.Trim();
                            dgvCASHRENT[12, rowindexONE].Value = String.IsNullOrEmpty(txtONEDISTKM.Text.Trim()) ? "0" : txtONEDISTKM.Text.Trim();
                            dgvCASHRENT[13, rowindexONE].Value = String.IsNullOrEmpty(txtONEPMTFAIR.Text.Trim()) ? "0" : txtONEPMTFAIR.Text.Trim();
                            dgvCASHRENT[14, rowindexONE].Value = String.IsNullOrEmpty(txtONEPMTAMOUNT.Text.Trim()) ? "0" : txtONEPMTAMOUNT.Text.Trim();
                            dgvCASHRENT[15, rowindexONE].Value = "0";
                            dgvCASHRENT[16, rowindexONE].Value = "0";
                            dgvCASHRENT[17, rowindexONE].Value = "0";
                            dgvCASHRENT[18, rowindexONE].Value = "0";
                            dgvCASHRENT[19, rowindexONE].Value = String.IsNullOrEmpty(txtONEGAMOUNT.Text.Trim()) ? "0" : txtONEGAMOUNT.Text.Trim();


                            dgvCASHRENT.ClearSelection();
                            GETGSELECTONE();
                            GETGTCOUNTONE();
                            GETTOTALONE();
                            GETDRESETONE();
                        }
                    }
                }

                return;
            }
            catch (SqlException ex)
            {
                // SQL errors and all other exceptions are shown only as their message text.
                // Nothing is retried, and any cells already written before the throw stay as they
                // are.
                MessageBox.Show(ex.Message.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            finally
            {
                // con is a form-level connection field. Closing it here leaves it closed after
                // each click, whichever path the try took.
                con.Close();
            }
        }

        /// <summary>
        /// CheckedChanged also fires when a button is unchecked, so the body runs only for the
        /// button that became checked. Switching to new mode resets the second tab for a fresh
        /// bill.
        /// </summary>
        private void rbtnTWONEW_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnTWONEW.Checked)
            {
                // Each of the five lookup grids is unbound and hidden, so no suggestions remain
                // from the previous mode.
                dgvTwoBillToList.DataSource = null;
                dgvTwoBillToList.Visible = false;
                dgvTwoMaterialList.DataSource = null;
                dgvTwoMaterialList.Visible = false;
                dgvTwoVehOwnerList.DataSource = null;
                dgvTwoVehOwnerList.Visible = false;
                dgvTwoFromLocation.DataSource = null;
                dgvTwoFromLocation.Visible = false;
                dgvTwoToLocation.DataSource = null;
                dgvTwoToLocation.Visible = false;


                // DataSource is set to null before Rows.Clear because clearing the rows of a bound
                // grid throws InvalidOperationException. Together the two lines empty the grid
                // whether it was bound or filled by hand.
                dgvCASH.DataSource = null;
                dgvCASH.Rows.Clear();
                // The invoice number box is left as it is here, unlike in the modify handler,
                // which clears it.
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

                // Totals and count are recalculated after the grid and fields are emptied, so they
                // are computed over an empty bill.
                GETTOTALTWO();
                GETGTCOUNTTWO();
                // Entry type and trip type can be changed only in new mode; the modify handler
                // disables both.
                cmbTWOENTRYTYPE.Enabled = true;
                cmbTWOTRIPTYPE.Enabled = true;
                // The bill series is bound after the reset and before focus moves to the firm
                // combo.
                GETBILLSERIESBINDTWO();
                cmbTWOFIRM.Focus();
            }

        }

        /// <summary>
        /// Runs the same reset as new mode and also clears the invoice number. It then disables the
        /// entry type and trip type combos.
        /// </summary>
        private void rbtnTWOMODIFY_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnTWOMODIFY.Checked)
            {
                dgvTwoBillToList.DataSource = null;
                dgvTwoBillToList.Visible = false;
                dgvTwoMaterialList.DataSource = null;
                dgvTwoMaterialList.Visible = false;
                dgvTwoVehOwnerList.DataSource = null;
                dgvTwoVehOwnerList.Visible = false;
                dgvTwoFromLocation.DataSource = null;
                dgvTwoFromLocation.Visible = false;
                dgvTwoToLocation.DataSource = null;
                dgvTwoToLocation.Visible = false;

                dgvCASH.DataSource = null;
                dgvCASH.Rows.Clear();

                txtTWOINVOICENO.Text = "";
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
                GETTOTALTWO();
                GETGTCOUNTTWO();
                cmbTWOENTRYTYPE.Enabled = false;
                cmbTWOTRIPTYPE.Enabled = false;
                cmbTWOFIRM.Focus();
            }
        }



        /// <summary>
        /// Delete raises KeyDown but no KeyPress, so it is blocked here. Together with the KeyPress
        /// handler, this keeps the firm text from being edited by typing.
        /// </summary>
        private void cmbTWOFIRM_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Every typed character, Backspace included, is swallowed, so the firm can change only by
        /// choosing an item from the list.
        /// </summary>
        private void cmbTWOFIRM_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// A firm change clears everything loaded for the previous firm, then recalculates the
        /// count and total over the emptied grid. That covers the lookups, bill grid, invoice,
        /// bill-to, obuid, month, year, range and TDS fields.
        /// </summary>
        private void cmbTWOFIRM_TextChanged(object sender, EventArgs e)
        {
            dgvTwoBillToList.DataSource = null;
            dgvTwoBillToList.Visible = false;
            dgvTwoMaterialList.DataSource = null;
            dgvTwoMaterialList.Visible = false;
            dgvTwoVehOwnerList.DataSource = null;
            dgvTwoVehOwnerList.Visible = false;
            dgvTwoFromLocation.DataSource = null;
            dgvTwoFromLocation.Visible = false;
            dgvTwoToLocation.DataSource = null;
            dgvTwoToLocation.Visible = false;
            dgvCASH.DataSource = null;
            dgvCASH.Rows.Clear();
            txtTWOINVOICENO.Text = "";
            txtTWOBILLTOID.Text = "";
            txtTWOBILLTONAME.Text = "";
            // obuid is shared form state, emptied here along with the visible fields.
            obuid = "";
            GETGTCOUNTTWO();
            GETTOTALTWO();
            cmbTWOMONTH.Text = "";
            cmbTWOYEAR.Text = "";
            txtTWOFROM.Text = "";
            txtTWOTO.Text = "";
            txtTWOTDSPER.Text = "";
            txtTWOTDSAMT.Text = "";
            // The bill series is rebound for the new firm only in new mode; in modify mode nothing
            // further happens.
            if (rbtnTWONEW.Checked)
            {
                GETBILLSERIESBINDTWO();
            }


        }

        /// <summary>
        /// The bill search opens only in modify mode; in new mode the click does nothing.
        /// </summary>
        private void pbTWOBILLHELP_Click(object sender, EventArgs e)
        {
            if (rbtnTWOMODIFY.Checked)
            {
                // helptext is a form field, set just before it is passed as the first argument to
                // the search form.
                helptext = "Billing History Profile CASH-BILL";
                // The form passes itself to the constructor and is set as Owner, so the search
                // form stays above this one. Show is non-modal, so this handler returns at once
                // while the search form stays open.
                SEARCHFORM searchForm = new SEARCHFORM(this);
                // The firm combo is passed as a control, not as its text.
                searchForm.TXTPGBTYPESUBFMDATA(helptext, "CASH-BILL", session, cmbTWOFIRM, organization);
                searchForm.Owner = this;
                searchForm.Show();
            }

        }

        /// <summary>
        /// Shows the current bill only in modify mode. The print form receives the invoice, bill-to
        /// and type controls themselves, the fixed kind "CASH-BILL", and billformat, session, the
        /// firm combo and organization.
        /// </summary>
        private void pbTWOSHOW_Click(object sender, EventArgs e)
        {
            if (rbtnTWOMODIFY.Checked)
            {
                BILLPRINTFORM printForm = new BILLPRINTFORM();
                printForm.TRIPCFTDATA(txtTWOINVOICENO, txtTWOBILLTOID, txtTWOBILLTONAME, cmbTWOENTRYTYPE, cmbTWOTRIPTYPE, cmbTWOTYPE, "CASH-BILL", billformat, session, cmbTWOFIRM, organization);
                // Shown non-modally, so several print forms can be open at once and this handler
                // returns immediately.
                printForm.Show();
            }
        }

        /// <summary>
        /// Printing is likewise limited to modify mode and handed entirely to GETTWOPRINT.
        /// </summary>
        private void pbTWOPRINT_Click(object sender, EventArgs e)
        {
            if (rbtnTWOMODIFY.Checked)
            {
                GETTWOPRINT();
            }
        }
    }
}
