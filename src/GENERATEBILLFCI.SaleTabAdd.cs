/*
 * Handles the Add button on the third sale tab by turning six text boxes into one line of the
 * dgvFCISALE grid, keyed by depot name. It first stops at the first empty box, then looks for a
 * grid row whose depot column matches the entered name. A match is overwritten in place; otherwise
 * a new line is appended, either straight into the grid's rows or, when the grid is data-bound and
 * the radio button rbtnTHREENEW is not checked, into the bound DataTable. Every path that writes
 * ends with the same four GET… calls, and the shared connection con is closed in the finally
 * block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLFCI : Form
    {
        /// <summary>
        /// Reads the form fields rowindexTHREE (the matched row) and rowTHREE (the appended row),
        /// and sets both here, so code that runs after this handler sees the last values it set.
        /// </summary>
        private void btnTHREEADD_Click(object sender, EventArgs e)
        {
            try
            {
                // The boxes are checked in a fixed order and only the first empty one is flagged:
                // with both the depot and despatched-bags boxes blank, only the depot box gets the
                // tooltip and focus. Whitespace-only text counts as empty because of Trim.
                if (String.IsNullOrEmpty(txtTHREEDEPOTNAME.Text.Trim()))
                {
                    // The title is set before Show so the balloon shown next carries it.
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("DEPOT NAME SHOULDN'T EMPTY", txtTHREEDEPOTNAME);
                    txtTHREEDEPOTNAME.Focus();
                    // A return inside try still runs the finally block, so con.Close is reached
                    // even when validation fails.
                    return;
                }
                else if (String.IsNullOrEmpty(txtTHREEDESPATCHEDBAGS.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("DESPATCHED BAGS SHOULDN'T EMPTY", txtTHREEDESPATCHEDBAGS);
                    txtTHREEDESPATCHEDBAGS.Focus();
                    return;
                }
                else if (String.IsNullOrEmpty(txtTHREEDESPATCHEDQTY.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("DESPATCHED QTY. SHOULDN'T EMPTY", txtTHREEDESPATCHEDQTY);
                    txtTHREEDESPATCHEDQTY.Focus();
                    return;
                }
                else if (String.IsNullOrEmpty(txtTHREERECEIVEDBAGS.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("RECEIVED BAGS SHOULDN'T EMPTY", txtTHREERECEIVEDBAGS);
                    txtTHREERECEIVEDBAGS.Focus();
                    return;
                }
                else if (String.IsNullOrEmpty(txtTHREERECEIVEDQTY.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("RECEIVED QTY. SHOULDN'T EMPTY", txtTHREERECEIVEDQTY);
                    txtTHREERECEIVEDQTY.Focus();
                    return;
                }
                else if (String.IsNullOrEmpty(txtTHREEGAMOUNT.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("TOTAL AMOUNT SHOULDN'T EMPTY", txtTHREEGAMOUNT);
                    txtTHREEGAMOUNT.Focus();
                    return;
                }
                else
                {
                    rowindexTHREE = -1;
                    // rowindexTHREE is assigned only when a row matches, so with no match it stays
                    // -1 and the line is added.
                    foreach (DataGridViewRow rw in dgvFCISALE.Rows)
                    {
                        // Equals here is an exact, case-sensitive comparison: "Depot A" does not
                        // match "depot a", so the second spelling becomes a separate line. If
                        // several rows match, the loop keeps going and the last one wins.
                        if (rw.Cells[2].FormattedValue.ToString().Equals(txtTHREEDEPOTNAME.Text.Trim()))
                        {
                            rowindexTHREE = rw.Index;
                        }
                    }

                    // In this mode the grid cells are written directly whatever the DataSource is.
                    // The other mode decides by whether the grid is bound.
                    if (rbtnTHREENEW.Checked == true)
                    {

                        if (rowindexTHREE == -1)
                        {
                            dgvFCISALE.Rows.Add();
                            // The new row is taken to be the last one: with three rows before
                            // Rows.Add, Count becomes 4 and rowTHREE is 3.
                            rowTHREE = dgvFCISALE.Rows.Count - 1;
                            dgvFCISALE[2, rowTHREE].Value = txtTHREEDEPOTNAME.Text.Trim();
                            dgvFCISALE[3, rowTHREE].Value = String.IsNullOrEmpty(txtTHREEDESPATCHEDBAGS.Text.Trim()) ? "0" : txtTHREEDESPATCHEDBAGS.Text.Trim();

                            dgvFCISALE[4, rowTHREE].Value = String.IsNullOrEmpty(txtTHREEDESPATCHEDQTY.Text.Trim()) ? "0" : txtTHREEDESPATCHEDQTY.Text.Trim();
                            dgvFCISALE[5, rowTHREE].Value = String.IsNullOrEmpty(txtTHREERECEIVEDBAGS.Text.Trim()) ? "0" : txtTHREERECEIVEDBAGS.Text.Trim();

                            dgvFCISALE[6, rowTHREE].Value = String.IsNullOrEmpty(txtTHREERECEIVEDQTY.Text.Trim()) ? "0" : txtTHREERECEIVEDQTY.Text.Trim();
                            dgvFCISALE[7, rowTHREE].Value = String.IsNullOrEmpty(txtTHREEGAMOUNT.Text.Trim()) ? "0" : txtTHREEGAMOUNT.Text.Trim();
                            dgvFCISALE.ClearSelection();
                            // Every branch that writes data clears the selection and then runs
                            // these four calls in this same order, so the branches differ only in
                            // where the values land.
                            GETGSELECTTHREE();
                            GETGTCOUNTTHREE();
                            GETTOTALTHREE();
                            GETDRESETTHREE();
                        }

                        else
                        {
                            // Overwrites all six cells of the matched row, the name included. The
                            // name is stored trimmed, so the next lookup with the same text
                            // matches again.
                            dgvFCISALE[2, rowindexTHREE].Value = txtTHREEDEPOTNAME.Text.Trim();
                            dgvFCISALE[3, rowindexTHREE].Value = String.IsNullOrEmpty(txtTHREEDESPATCHEDBAGS.Text.Trim()) ? "0" : txtTHREEDESPATCHEDBAGS.Text.Trim();
                            dgvFCISALE[4, rowindexTHREE].Value = String.IsNullOrEmpty(txtTHREEDESPATCHEDQTY.Text.Trim()) ? "0" : txtTHREEDESPATCHEDQTY.Text.Trim();
                            dgvFCISALE[5, rowindexTHREE].Value = String.IsNullOrEmpty(txtTHREERECEIVEDBAGS.Text.Trim()) ? "0" : txtTHREERECEIVEDBAGS.Text.Trim();
                            dgvFCISALE[6, rowindexTHREE].Value = String.IsNullOrEmpty(txtTHREERECEIVEDQTY.Text.Trim()) ? "0" : txtTHREERECEIVEDQTY.Text.Trim();
                            dgvFCISALE[7, rowindexTHREE].Value = String.IsNullOrEmpty(txtTHREEGAMOUNT.Text.Trim()) ? "0" : txtTHREEGAMOUNT.Text.Trim();
                            dgvFCISALE.ClearSelection();
                            GETGSELECTTHREE();
                            GETGTCOUNTTHREE();
                            GETTOTALTHREE();
                            GETDRESETTHREE();
                        }

                    }
                    else
                    {
                        if (rowindexTHREE == -1)
                        {

                            // A null DataSource means the grid holds its own rows, so Rows.Add can
                            // be used as in the other mode.
                            if (dgvFCISALE.DataSource == null)
                            {
                                if (rowindexTHREE == -1)
                                {
                                    dgvFCISALE.Rows.Add();
                                    rowTHREE = dgvFCISALE.Rows.Count - 1;
                                    dgvFCISALE[2, rowTHREE].Value = txtTHREEDEPOTNAME.Text.Trim();
                                    dgvFCISALE[3, rowTHREE].Value = String.IsNullOrEmpty(txtTHREEDESPATCHEDBAGS.Text.Trim()) ? "0" : txtTHREEDESPATCHEDBAGS.Text.Trim();

                                    dgvFCISALE[4, rowTHREE].Value = String.IsNullOrEmpty(txtTHREEDESPATCHEDQTY.Text.Trim()) ? "0" : txtTHREEDESPATCHEDQTY.Text.Trim();
                                    dgvFCISALE[5, rowTHREE].Value = String.IsNullOrEmpty(txtTHREERECEIVEDBAGS.Text.Trim()) ? "0" : txtTHREERECEIVEDBAGS.Text.Trim();

                                    dgvFCISALE[6, rowTHREE].Value = String.IsNullOrEmpty(txtTHREERECEIVEDQTY.Text.Trim()) ? "0" : txtTHREERECEIVEDQTY.Text.Trim();
                                    dgvFCISALE[7, rowTHREE].Value = String.IsNullOrEmpty(txtTHREEGAMOUNT.Text.Trim()) ? "0" : txtTHREEGAMOUNT.Text.Trim();
                                    dgvFCISALE.ClearSelection();
                                    GETGSELECTTHREE();
                                    GETGTCOUNTTHREE();
                                    GETTOTALTHREE();
                                    GETDRESETTHREE();
                                }
                                else
                                {
                                    dgvFCISALE[2, rowindexTHREE].Value = txtTHREEDEPOTNAME.Text.Trim();
                                    dgvFCISALE[3, rowindexTHREE].Value = String.IsNullOrEmpty(txtTHREEDESPATCHEDBAGS.Text.Trim()) ? "0" : txtTHREEDESPATCHEDBAGS.Text.Trim();
                                    dgvFCISALE[4, rowindexTHREE].Value = String.IsNullOrEmpty(txtTHREEDESPATCHEDQTY.Text.Trim()) ? "0" : txtTHREEDESPATCHEDQTY.Text.Trim();
                                    dgvFCISALE[5, rowindexTHREE].Value = String.IsNullOrEmpty(txtTHREERECEIVEDBAGS.Text.Trim()) ? "0" : txtTHREERECEIVEDBAGS.Text.Trim();
                                    dgvFCISALE[6, rowindexTHREE].Value = String.IsNullOrEmpty(txtTHREERECEIVEDQTY.Text.Trim()) ? "0" : txtTHREERECEIVEDQTY.Text.Trim();
                                    dgvFCISALE[7, rowindexTHREE].Value = String.IsNullOrEmpty(txtTHREEGAMOUNT.Text.Trim()) ? "0" : txtTHREEGAMOUNT.Text.Trim();
                                    dgvFCISALE.ClearSelection();
                                    GETGSELECTTHREE();
                                    GETGTCOUNTTHREE();
                                    GETTOTALTHREE();
                                    GETDRESETTHREE();
                                }
                            }
                            else
                            {
                                // A data-bound DataGridView does not accept Rows.Add, so the line
                                // goes into the bound table, and the grid shows it through the
                                // binding. The DataSource must be a DataTable itself; anything
                                // else makes dt null, and the resulting exception is shown by the
                                // general catch below.
                                DataTable dt = dgvFCISALE.DataSource as DataTable;
                                DataRow dr = dt.NewRow();
                                dr["TH_DropLocation"] = txtTHREEDEPOTNAME.Text.Trim();
                                // TH_CFT receives despatched bags, TH_QUANTITY despatched qty,
                                // TH_BAG received bags, TH_Weight received qty and
                                // TH_GROSSAMOUNT the gross amount. This matches grid columns 3 to
                                // 7.
                                dr["TH_CFT"] = String.IsNullOrEmpty(txtTHREEDESPATCHEDBAGS.Text.Trim()) ? "0" : txtTHREEDESPATCHEDBAGS.Text.Trim();
                                // DataRow converts each string to its column's type on assignment.
                                // Text that does not fit a typed column throws, and that message
                                // appears through the general catch with the row not added.
                                dr["TH_QUANTITY"] = String.IsNullOrEmpty(txtTHREEDESPATCHEDQTY.Text.Trim()) ? "0" : txtTHREEDESPATCHEDQTY.Text.Trim();
                                dr["TH_BAG"] = String.IsNullOrEmpty(txtTHREERECEIVEDBAGS.Text.Trim()) ? "0" : txtTHREERECEIVEDBAGS.Text.Trim();
                                dr["TH_Weight"] = String.IsNullOrEmpty(txtTHREERECEIVEDQTY.Text.Trim()) ? "0" : txtTHREERECEIVEDQTY.Text.Trim();
                                dr["TH_GROSSAMOUNT"] = String.IsNullOrEmpty(txtTHREEGAMOUNT.Text.Trim()) ? "0" : txtTHREEGAMOUNT.Text.Trim();
                                dt.Rows.Add(dr);
                                dgvFCISALE.ClearSelection();
                                GETGSELECTTHREE();
                                GETGTCOUNTTHREE();
                                GETTOTALTHREE();
                                GETDRESETTHREE();
                            }

                        }
                        else
                        {
                            // On a bound grid, writing the cells of the matched row changes the
                            // underlying row, so an existing depot is updated rather than
                            // duplicated.
                            dgvFCISALE[2, rowindexTHREE].Value = txtTHREEDEPOTNAME.Text.Trim();
                            dgvFCISALE[3, rowindexTHREE].Value = String.IsNullOrEmpty(txtTHREEDESPATCHEDBAGS.Text.Trim()) ? "0" : txtTHREEDESPATCHEDBAGS.Text.Trim();
                            dgvFCISALE[4, rowindexTHREE].Value = String.IsNullOrEmpty(txtTHREEDESPATCHEDQTY.Text.Trim()) ? "0" : txtTHREEDESPATCHEDQTY.Text.Trim();
                            dgvFCISALE[5, rowindexTHREE].Value = String.IsNullOrEmpty(txtTHREERECEIVEDBAGS.Text.Trim()) ? "0" : txtTHREERECEIVEDBAGS.Text.Trim();
                            dgvFCISALE[6, rowindexTHREE].Value = String.IsNullOrEmpty(txtTHREERECEIVEDQTY.Text.Trim()) ? "0" : txtTHREERECEIVEDQTY.Text.Trim();
                            dgvFCISALE[7, rowindexTHREE].Value = String.IsNullOrEmpty(txtTHREEGAMOUNT.Text.Trim()) ? "0" : txtTHREEGAMOUNT.Text.Trim();
                            dgvFCISALE.ClearSelection();
                            GETGSELECTTHREE();
                            GETGTCOUNTTHREE();
                            GETTOTALTHREE();
                            GETDRESETTHREE();
                        }
                    }
                }
            }
            catch (SqlException Mes)
            {
                // Database errors raised by any of the calls above are shown as a message box, and
                // the handler ends without rethrowing.
                MessageBox.Show(Mes.Message.ToString());
            }
            catch (Exception Mes)
            {
                // Any other failure, such as a bad cast or a type conversion error, is reported
                // the same way. Grid writes made before the failure stay in place.
                MessageBox.Show(Mes.Message.ToString());
            }
            finally
            {
                // The connection field is closed on every exit path, early returns included. Close
                // on a connection that is already closed does not throw.
                con.Close();
            }
        }
    }
}
