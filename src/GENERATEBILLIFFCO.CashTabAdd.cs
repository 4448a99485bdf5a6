/*
 * Adds or updates one entry in the dgvIFFCOCASH grid from the cash-tab text boxes, keyed on the
 * trimmed source, destination and material. It searches the grid for a row whose columns 2 to 4
 * already hold that key, then either overwrites that row or adds a new one, depending on
 * rbtnTWONEW and on whether the grid is bound to a DataTable. Every successful path ends with the
 * same four calls in the same order: GETGSELECTTWO, GETGTCOUNTTWO, GETTOTALTWO, GETDRESETTWO.
 * Exceptions raised anywhere inside are shown in a message box, and con is closed afterwards.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using DataTable = System.Data.DataTable;
using Guna.UI2.WinForms;




namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLIFFCO : Form
    {

        /// <summary>
        /// Source, destination and material are checked in that order, and only the first empty one
        /// gets a tooltip and focus. In that case no row is touched and no helper runs, but the
        /// finally block still closes con.
        /// </summary>
        private void btnTWOADD_Click(object sender, EventArgs e)
        {
            try
            {
                // Trimming first means a field holding only spaces counts as empty, so "   " in
                // the source box stops the add just as "" does.
                if (string.IsNullOrEmpty(txtTWOSOURCE.Text.Trim()))
                {
                    // The title is set before Show so the popup appears under the "EMPTY" heading,
                    // anchored to the offending box.
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("SOURCE SHOULDN'T EMPTY", txtTWOSOURCE);
                    txtTWOSOURCE.Focus();
                }

                else if (string.IsNullOrEmpty(txtTWODESTINATION.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("DESTINATION SHOULDN'T EMPTY", txtTWODESTINATION);
                    txtTWODESTINATION.Focus();
                }

                else if (string.IsNullOrEmpty(txtTWOMATERIAL.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("MATERIAL SHOULDN'T EMPTY", txtTWOMATERIAL);
                    txtTWOMATERIAL.Focus();
                }
                else
                {
                    // This is reset on every click so a match left over from an earlier click
                    // cannot redirect this one; -1 means no row has this key.
                    rowindexTWO = -1;
                    // The loop has no break, so when several rows share the key the last one wins:
                    // with matches at rows 1 and 4, rowindexTWO ends as 4.
                    foreach (DataGridViewRow rw in dgvIFFCOCASH.Rows)
                    {

                        // The comparison is on the displayed text and is case-sensitive and exact:
                        // a row showing "Agra","Delhi","Urea" matches input " Agra " after
                        // trimming, but not "agra".
                        if (rw.Cells[2].FormattedValue.ToString().Equals(txtTWOSOURCE.Text.Trim()) && rw.Cells[3].FormattedValue.ToString().Equals(txtTWODESTINATION.Text.Trim()) && rw.Cells[4].FormattedValue.ToString().Equals(txtTWOMATERIAL.Text.Trim()))
                        {
                            rowindexTWO = rw.Index;
                        }


                    }
                    // With rbtnTWONEW checked, both branches write straight into grid cells
                    // whether or not the grid has a DataSource.
                    if (rbtnTWONEW.Checked == true)
                    {
                        if (rowindexTWO == -1)
                        {
                            // After the add, the new row is taken to be the last one: if Count
                            // goes from 3 to 4, rowTWO is 3.
                            dgvIFFCOCASH.Rows.Add();
                            rowTWO = (dgvIFFCOCASH.Rows.Count - 1);

                            dgvIFFCOCASH[2, rowTWO].Value = txtTWOSOURCE.Text.Trim();
                            dgvIFFCOCASH[3, rowTWO].Value = txtTWODESTINATION.Text.Trim();
                            dgvIFFCOCASH[4, rowTWO].Value = txtTWOMATERIAL.Text.Trim();
                            // In this branch, columns 5 and 7 copy the box text even when it is
                            // empty, while columns 9 to 11 fall back to "0". Columns 6 and 8 are
                            // always set to "0".
                            dgvIFFCOCASH[5, rowTWO].Value = txtTWOBAGKG.Text.Trim();
                            dgvIFFCOCASH[6, rowTWO].Value = "0";
                            dgvIFFCOCASH[7, rowTWO].Value = txtTWOWEIGHT.Text.Trim();
                            dgvIFFCOCASH[8, rowTWO].Value = "0";
                            dgvIFFCOCASH[9, rowTWO].Value = string.IsNullOrEmpty(txtTWOPMTFAIR.Text.Trim()) ? "0" : txtTWOPMTFAIR.Text.Trim();
                            dgvIFFCOCASH[10, rowTWO].Value = string.IsNullOrEmpty(txtTWOPMTAMOUNT.Text.Trim()) ? "0" : txtTWOPMTAMOUNT.Text.Trim();
                            dgvIFFCOCASH[11, rowTWO].Value = string.IsNullOrEmpty(txtTWOGAMOUNT.Text.Trim()) ? "0" : txtTWOGAMOUNT.Text.Trim();
                            dgvIFFCOCASH.ClearSelection();
                            GETGSELECTTWO();
                            GETGTCOUNTTWO();
                            GETTOTALTWO();
                            GETDRESETTWO();
                        }
                        else
                        {
                            // The matched row is overwritten in place. Columns 2 to 4 get back the
                            // same text that matched, so only columns 5 to 11 really change.
                            dgvIFFCOCASH[2, rowindexTWO].Value = txtTWOSOURCE.Text.Trim();
                            dgvIFFCOCASH[3, rowindexTWO].Value = txtTWODESTINATION.Text.Trim();
                            dgvIFFCOCASH[4, rowindexTWO].Value = txtTWOMATERIAL.Text.Trim();
                            dgvIFFCOCASH[5, rowindexTWO].Value = txtTWOBAGKG.Text.Trim();
                            dgvIFFCOCASH[6, rowindexTWO].Value = "0";
                            dgvIFFCOCASH[7, rowindexTWO].Value = txtTWOWEIGHT.Text.Trim();
                            dgvIFFCOCASH[8, rowindexTWO].Value = "0";
                            dgvIFFCOCASH[9, rowindexTWO].Value = string.IsNullOrEmpty(txtTWOPMTFAIR.Text.Trim()) ? "0" : txtTWOPMTFAIR.Text.Trim();
                            dgvIFFCOCASH[10, rowindexTWO].Value = string.IsNullOrEmpty(txtTWOPMTAMOUNT.Text.Trim()) ? "0" : txtTWOPMTAMOUNT.Text.Trim();
                            dgvIFFCOCASH[11, rowindexTWO].Value = string.IsNullOrEmpty(txtTWOGAMOUNT.Text.Trim()) ? "0" : txtTWOGAMOUNT.Text.Trim();
                            dgvIFFCOCASH.ClearSelection();
                            GETGSELECTTWO();
                            GETGTCOUNTTWO();
                            GETTOTALTWO();
                            GETDRESETTWO();
                        }
                    }
                    else
                    {
                        // With rbtnTWONEW not checked, a new key is stored differently for an
                        // unbound grid and a DataTable-bound grid. An existing key is always
                        // updated through the grid cells.
                        if (rowindexTWO == -1)
                        {
                            // When no DataSource is set, the grid owns its rows, so they can be
                            // added directly as in the checked branch.
                            if (dgvIFFCOCASH.DataSource == null)
                            {
                                // rowindexTWO is already known to be -1 at this point, so this
                                // test always takes the add path.
                                if (rowindexTWO == -1)
                                {
                                    dgvIFFCOCASH.Rows.Add();
                                    rowTWO = (dgvIFFCOCASH.Rows.Count - 1);

                                    dgvIFFCOCASH[2, rowTWO].Value = txtTWOSOURCE.Text.Trim();
                                    dgvIFFCOCASH[3, rowTWO].Value = txtTWODESTINATION.Text.Trim();
                                    dgvIFFCOCASH[4, rowTWO].Value = txtTWOMATERIAL.Text.Trim();
                                    dgvIFFCOCASH[5, rowTWO].Value = txtTWOBAGKG.Text.Trim();
                                    dgvIFFCOCASH[6, rowTWO].Value = "0";
                                    dgvIFFCOCASH[7, rowTWO].Value = txtTWOWEIGHT.Text.Trim();
                                    dgvIFFCOCASH[8, rowTWO].Value = "0";
                                    dgvIFFCOCASH[9, rowTWO].Value = string.IsNullOrEmpty(txtTWOPMTFAIR.Text.Trim()) ? "0" : txtTWOPMTFAIR.Text.Trim();
                                    dgvIFFCOCASH[10, rowTWO].Value = string.IsNullOrEmpty(txtTWOPMTAMOUNT.Text.Trim()) ? "0" : txtTWOPMTAMOUNT.Text.Trim();
                                    dgvIFFCOCASH[11, rowTWO].Value = string.IsNullOrEmpty(txtTWOGAMOUNT.Text.Trim()) ? "0" : txtTWOGAMOUNT.Text.Trim();
                                    dgvIFFCOCASH.ClearSelection();
                                    GETGSELECTTWO();
                                    GETGTCOUNTTWO();
                                    GETTOTALTWO();
                                    GETDRESETTWO();
                                }
                                else
                                {
                                    dgvIFFCOCASH[2, rowindexTWO].Value = txtTWOSOURCE.Text.Trim();
                                    dgvIFFCOCASH[3, rowindexTWO].Value = txtTWODESTINATION.Text.Trim();
                                    dgvIFFCOCASH[4, rowindexTWO].Value = txtTWOMATERIAL.Text.Trim();
                                    dgvIFFCOCASH[5, rowindexTWO].Value = txtTWOBAGKG.Text.Trim();
                                    dgvIFFCOCASH[6, rowindexTWO].Value = "0";
                                    dgvIFFCOCASH[7, rowindexTWO].Value = txtTWOWEIGHT.Text.Trim();
                                    dgvIFFCOCASH[8, rowindexTWO].Value = "0";
                                    dgvIFFCOCASH[9, rowindexTWO].Value = string.IsNullOrEmpty(txtTWOPMTFAIR.Text.Trim()) ? "0" : txtTWOPMTFAIR.Text.Trim();
                                    dgvIFFCOCASH[10, rowindexTWO].Value = string.IsNullOrEmpty(txtTWOPMTAMOUNT.Text.Trim()) ? "0" : txtTWOPMTAMOUNT.Text.Trim();
                                    dgvIFFCOCASH[11, rowindexTWO].Value = string.IsNullOrEmpty(txtTWOGAMOUNT.Text.Trim()) ? "0" : txtTWOGAMOUNT.Text.Trim();
                                    dgvIFFCOCASH.ClearSelection();
                                    GETGSELECTTWO();
                                    GETGTCOUNTTWO();
                                    GETTOTALTWO();
                                    GETDRESETTWO();
                                }
                            }
                            else
                            {
                                // For a bound grid the new entry goes into the underlying table,
                                // and the grid shows it through data binding. The "as" cast yields
                                // null for any other DataSource type, and the resulting exception
                                // on the next line is reported by the general catch.
                                DataTable dt = dgvIFFCOCASH.DataSource as DataTable;
                                // NewRow gives a row with the table's columns. The TH_ names below
                                // must exist in that table, or the indexer throws and the message
                                // box shows the error.
                                DataRow dr = dt.NewRow();
                                dr["TH_FLocation"] = txtTWOSOURCE.Text.Trim();
                                dr["TH_TLocation"] = txtTWODESTINATION.Text.Trim();
                                dr["TH_TMaterial"] = txtTWOMATERIAL.Text.Trim();
                                // Unlike the unbound add, empty bag and weight boxes become "0"
                                // here. DataRow converts the string to the column's type, so a
                                // non-numeric entry in a numeric column raises an exception that
                                // the catch below reports.
                                dr["TH_BAGKG"] = string.IsNullOrEmpty(txtTWOBAGKG.Text.Trim()) ? "0" : txtTWOBAGKG.Text.Trim();
                                dr["TH_BAG"] = "0";
                                dr["TH_Weight"] = string.IsNullOrEmpty(txtTWOWEIGHT.Text.Trim()) ? "0" : txtTWOWEIGHT.Text.Trim();
                                dr["TH_KMDIST"] = "0";
                                dr["TH_KattRate"] = string.IsNullOrEmpty(txtTWOPMTFAIR.Text.Trim()) ? "0" : txtTWOPMTFAIR.Text.Trim();
                                dr["TH_KattAmt"] = string.IsNullOrEmpty(txtTWOPMTAMOUNT.Text.Trim()) ? "0" : txtTWOPMTAMOUNT.Text.Trim();
                                dr["TH_GROSSAMOUNT"] = string.IsNullOrEmpty(txtTWOGAMOUNT.Text.Trim()) ? "0" : txtTWOGAMOUNT.Text.Trim();
                                // Nothing reaches the table until this Add; if any assignment
                                // above throws, the half-filled row is simply discarded.
                                dt.Rows.Add(dr);
                                dgvIFFCOCASH.ClearSelection();
                                GETGSELECTTWO();
                                GETGTCOUNTTWO();
                                GETTOTALTWO();
                                GETDRESETTWO();
                            }
                        }
                        else
                        {
                            // An existing key is updated through the cells in both the bound and
                            // unbound cases. Here empty bag and weight boxes also default to "0",
                            // matching the DataTable add.
                            dgvIFFCOCASH[2, rowindexTWO].Value = txtTWOSOURCE.Text.Trim();
                            dgvIFFCOCASH[3, rowindexTWO].Value = txtTWODESTINATION.Text.Trim();
                            dgvIFFCOCASH[4, rowindexTWO].Value = txtTWOMATERIAL.Text.Trim();
                            dgvIFFCOCASH[5, rowindexTWO].Value = string.IsNullOrEmpty(txtTWOBAGKG.Text.Trim()) ? "0" : txtTWOBAGKG.Text.Trim();
                            dgvIFFCOCASH[6, rowindexTWO].Value = "0";
                            dgvIFFCOCASH[7, rowindexTWO].Value = string.IsNullOrEmpty(txtTWOWEIGHT.Text.Trim()) ? "0" : txtTWOWEIGHT.Text.Trim();
                            dgvIFFCOCASH[8, rowindexTWO].Value = "0";
                            dgvIFFCOCASH[9, rowindexTWO].Value = string.IsNullOrEmpty(txtTWOPMTFAIR.Text.Trim()) ? "0" : txtTWOPMTFAIR.Text.Trim();
                            dgvIFFCOCASH[10, rowindexTWO].Value = string.IsNullOrEmpty(txtTWOPMTAMOUNT.Text.Trim()) ? "0" : txtTWOPMTAMOUNT.Text.Trim();
                            dgvIFFCOCASH[11, rowindexTWO].Value = string.IsNullOrEmpty(txtTWOGAMOUNT.Text.Trim()) ? "0" : txtTWOGAMOUNT.Text.Trim();
                            // Clearing the selection before the helpers run means they start with
                            // no selected row, whichever branch ran.
                            dgvIFFCOCASH.ClearSelection();
                            GETGSELECTTWO();
                            GETGTCOUNTTWO();
                            GETTOTALTWO();
                            GETDRESETTWO();
                        }
                    }




                }











            }

            catch (System.Data.SqlClient.SqlException ex)
            {
                // The SqlException handler has to come before the general Exception handler,
                // because C# rejects a more specific catch placed after a broader one. Both
                // handlers only show the message and do not rethrow.
                MessageBox.Show(ex.Message.ToString());
            }

            catch (System.Exception exc)
            {
                MessageBox.Show(exc.Message.ToString());
            }
            finally
            {
                // This runs after every path, including the early returns for empty fields and
                // both catch blocks, so con is closed on each click.
                con.Close();
            }
        }

    }
}
