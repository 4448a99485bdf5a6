/*
 * Drives the cash billing tab of the bill form: new or modify mode, line entry with weight times
 * rate, running totals and the printed bill. Totals flow one way. GETTOTALTWO sums grid columns
 * into gamountTWO, and CALCULATEBELOWABOVETWO applies the plus-or-minus percentage to get
 * gtotalTWO. The first round-off step writes that to the grand-total box, CALCULATETDSTWO reads
 * the box back to deduct TDS into tamountTWO, and the last step shows the net amount. Several
 * input handlers rerun part of this chain, so its four steps must keep that order. Printing reads
 * header, firm and bill rows from SQL Server and sends a Crystal Reports document to the default
 * printer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLIFFCO : Form
    {
        /// <summary>
        /// Moves the selection one row up in the bill-to list. The index comes from the first
        /// selected cell's row, and the top row (index 0) stays selected. Nothing happens when the
        /// list is empty or has no selected row.
        /// </summary>
        private void moveOneBillToLedgerUp()
        {
            try
            {
                if (dgvOneBillToList.RowCount > 0 && dgvOneBillToList.SelectedRows.Count > 0)
                {
                    int rowCount = dgvOneBillToList.Rows.Count;
                    int selectRowIndex = dgvOneBillToList.SelectedCells[0].OwningRow.Index;

                    if (selectRowIndex == 0) return;

                    dgvOneBillToList.ClearSelection();
                    dgvOneBillToList.Rows[selectRowIndex - 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Works like the upward move, except that the last row (index RowCount - 1) stays
        /// selected, so a list of 5 rows stops at index 4.
        /// </summary>
        private void moveOneBillToLedgerDown()
        {
            try
            {
                if (dgvOneBillToList.RowCount > 0 && dgvOneBillToList.SelectedRows.Count > 0)
                {
                    int rowCount = dgvOneBillToList.Rows.Count;
                    int selectRowIndex = dgvOneBillToList.SelectedCells[0].OwningRow.Index;

                    if (selectRowIndex == rowCount - 1) return;

                    dgvOneBillToList.ClearSelection();
                    dgvOneBillToList.Rows[selectRowIndex + 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Switching to new mode hides both pick lists, empties the line grid and the summary
        /// boxes, then reruns the totals. Unlike modify mode, the invoice number box is left as it
        /// is here.
        /// </summary>
        private void rbtnTWONEW_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnTWONEW.Checked == true)
            {
                dgvTwoBillToList.DataSource = null;
                dgvTwoBillToList.Visible = false;

                dgvTwoMaterialList.DataSource = null;
                dgvTwoMaterialList.Visible = false;

                dgvIFFCOCASH.DataSource = null;
                dgvIFFCOCASH.Rows.Clear();

                txtTWOBILLTOID.Text = "";
                txtTWOBILLTONAME.Text = "";
                txtTWOSOURCE.Text = "";
                txtTWODESTINATION.Text = "";
                txtTWOEXTRALABEL1.Text = "";
                txtTWOOTHCHG.Text = "";
                txtTWOGROUNDOFF.Text = "";
                txtTWOGTOTAL.Text = "";
                txtTWOTDSPER.Text = "";
                txtTWOTDSAMT.Text = "";
                txtTWOTROUNDOFF.Text = "";
                txtTWOTAMOUNT.Text = "";

                // With no grid rows the sum loop does not run, so every total, the other charge,
                // the TDS and the net amount come back as 0 or 0.00.
                GETTOTALTWO();
                GETGTCOUNTTWO();

                // Entry and trip type are editable only in new mode, and the bill series is
                // rebound for the current firm.
                cmbTWOENTRYTYPE.Enabled = true;
                cmbTWOTRIPTYPE.Enabled = true;
                GETBILLSERIESBINDTWO();

                cmbTWOFIRM.Focus();
            }
        }

        /// <summary>
        /// Modify mode clears the same state as new mode plus the invoice number, locks entry and
        /// trip type, and does not rebind the bill series.
        /// </summary>
        private void rbtnTWOMODIFY_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnTWOMODIFY.Checked == true)
            {
                dgvTwoBillToList.DataSource = null;
                dgvTwoBillToList.Visible = false;

                dgvTwoMaterialList.DataSource = null;
                dgvTwoMaterialList.Visible = false;

                dgvIFFCOCASH.DataSource = null;
                dgvIFFCOCASH.Rows.Clear();

                txtTWOINVOICENO.Text = "";
                txtTWOBILLTOID.Text = "";
                txtTWOBILLTONAME.Text = "";
                txtTWOSOURCE.Text = "";
                txtTWODESTINATION.Text = "";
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
        /// Together with the KeyPress handler, blocks Delete and every typed character, so the firm
        /// text can't be edited from the keyboard.
        /// </summary>
        private void cmbTWOFIRM_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete) e.Handled = true;
        }

        private void cmbTWOFIRM_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// A firm change voids everything tied to the old firm: pick lists, grid, invoice and
        /// bill-to fields, obuid, month, year, route and TDS boxes. Totals are rerun after the grid
        /// is emptied so they read zero, and the bill series is rebound only in new mode.
        /// </summary>
        private void cmbTWOFIRM_TextChanged(object sender, EventArgs e)
        {
            dgvTwoBillToList.DataSource = null;
            dgvTwoBillToList.Visible = false;

            dgvTwoMaterialList.DataSource = null;
            dgvTwoMaterialList.Visible = false;

            dgvIFFCOCASH.DataSource = null;
            dgvIFFCOCASH.Rows.Clear();

            txtTWOINVOICENO.Text = "";
            txtTWOBILLTOID.Text = "";
            txtTWOBILLTONAME.Text = "";
            obuid = "";

            GETGTCOUNTTWO();
            GETTOTALTWO();

            cmbTWOMONTH.Text = "";
            cmbTWOYEAR.Text = "";
            txtTWOSOURCE.Text = "";
            txtTWODESTINATION.Text = "";
            txtTWOTDSPER.Text = "";
            txtTWOTDSAMT.Text = "";

            if (rbtnTWONEW.Checked == true)
            {
                GETBILLSERIESBINDTWO();
            }
        }

        /// <summary>
        /// Only in modify mode, opens the search form non-modally and owned by this form. Before
        /// showing it, passes the title, this tab's cash bill type, session, firm combo and
        /// organization through the form's data method.
        /// </summary>
        private void pbTWOBILLHELP_Click(object sender, EventArgs e)
        {
            if (rbtnTWOMODIFY.Checked == true)
            {
                helptext = "Billing History Profile IFFCO-CASH";

                SEARCHFORM SF = new SEARCHFORM(this);
                delPassPGBSUBFM del = new delPassPGBSUBFM(SF.TXTPGBTYPESUBFMDATA);
                del(helptext, "IFFCO-CASH", session, cmbTWOFIRM, organization);
                SF.Owner = this;
                SF.Show();
            }
        }

        /// <summary>
        /// Only in modify mode, opens the bill print form non-modally. It passes the invoice,
        /// bill-to and type controls themselves rather than their text, plus the bill type, format,
        /// session, firm and organization.
        /// </summary>
        private void pbTWOSHOW_Click(object sender, EventArgs e)
        {
            if (rbtnTWOMODIFY.Checked == true)
            {
                TRANSPORTMANAGEMENTSOFTWARE.REPORT.BILLPRINTFORM BPF = new TRANSPORTMANAGEMENTSOFTWARE.REPORT.BILLPRINTFORM();
                delPASSDATA del = new delPASSDATA(BPF.TRIPCFTDATA);
                del(txtTWOINVOICENO, txtTWOBILLTOID, txtTWOBILLTONAME, cmbTWOENTRYTYPE, cmbTWOTRIPTYPE, cmbTWOTYPE, "IFFCO-CASH", billformat, session, cmbTWOFIRM, organization);
                BPF.Show();
            }
        }

        /// <summary>
        /// Direct printing is offered only in modify mode, where the invoice number box selects the
        /// bill rows to print.
        /// </summary>
        private void pbTWOPRINT_Click(object sender, EventArgs e)
        {
            if (rbtnTWOMODIFY.Checked == true)
            {
                GETTWOPRINT();
            }
        }

        /// <summary>
        /// Builds and prints one cash bill from three queries: header/footer settings for the
        /// sub-firm, contact numbers for the firm row whose name equals the sub-firm text, and the
        /// bill's trip rows joined to the bill-to party. The first two fill shared fields that
        /// become report parameters, and the third becomes the report data. When the third query
        /// returns no rows, nothing is printed and no message is shown.
        /// </summary>
        private void GETTWOPRINT()
        {
            try
            {
                sno = "Developed by TELRONO - +91-0000000000";

                // With no header/footer row for the sub-firm, empty texts and a fixed logo path
                // are used and the image is not printed. When a row exists, PRINTIMAGE must
                // convert to a boolean, or the general error box is shown.
                string select1 = "select BILLHEADER,BILLFOOTER,OTHERINFO,IMAGEPATH,PRINTIMAGE from TELRONO_HEADERFOOTER where SUBFIRM=@SUBFIRM";
                da = new SqlDataAdapter(select1, con);
                da.SelectCommand.Parameters.AddWithValue("@SUBFIRM", cmbTWOFIRM.Text.Trim());
                ds = new DataSet();
                da.Fill(ds, "TELRONO_HEADERFOOTER");

                if (ds.Tables["TELRONO_HEADERFOOTER"].Rows.Count > 0)
                {
                    bheader = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["BILLHEADER"].ToString();
                    bfooter = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["BILLFOOTER"].ToString();
                    otherinfo = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["OTHERINFO"].ToString();
                    imagepath = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["IMAGEPATH"].ToString();
                    printimage = Convert.ToBoolean(ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["PRINTIMAGE"]);
                }
                else
                {
                    bheader = "";
                    bfooter = "";
                    otherinfo = "";
                    imagepath = @"C:\TMSSOFTWAREREPORTS\LOGO.jpg";
                    printimage = false;
                }

                // Looks up the firm table by the sub-firm combo text, not by the organization
                // field; the DataSet table name is only a local label. A missing row leaves every
                // contact value empty.
                string select2 = "select Phone_No,Mobile_No,Email_Id,TIN_No,CST_No,MSME_No,PAN_No from TELRONO_FIRM where Organization_Name=@Organization_Name";
                da = new SqlDataAdapter(select2, con);
                da.SelectCommand.Parameters.AddWithValue("@Organization_Name", cmbTWOFIRM.Text.Trim());
                ds = new DataSet();
                da.Fill(ds, "TELRONO_ORGANIZATION");

                if (ds.Tables["TELRONO_ORGANIZATION"].Rows.Count > 0)
                {
                    phno = ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["Phone_No"].ToString();
                    mobno = ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["Mobile_No"].ToString();
                    emailid = ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["Email_Id"].ToString();
                    gstinno = ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["TIN_No"].ToString();
                    cstno = ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["CST_No"].ToString();
                    msmeno = ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["MSME_No"].ToString();
                    panno = ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["PAN_No"].ToString();
                }
                else
                {
                    phno = mobno = emailid = gstinno = cstno = msmeno = panno = "";
                }

                // Rows are limited to this invoice number, bill type IFFCO-CASH, type BILL, rows
                // not deleted, session, sub-firm and firm. The inner join drops trip rows that have
                // no matching party; the header row is optional.
                string select3 = "SELECT TELRONO_TRIPHISTORY.TH_ID,TELRONO_TRIPHISTORY.TH_No,TELRONO_TRIPHISTORY.TH_ARReceiptNo, TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_BiltyDate,TELRONO_TRIPHISTORY.TH_BiltyNo, TELRONO_TRIPHISTORY.TH_VehicleNo, TELRONO_TRIPHISTORY.TH_VehicleType, TELRONO_TRIPHISTORY.TH_FPartyId as MFPartyId, TELRONO_TRIPHISTORY.TH_FPartyName as MFPartyName,TELRONO_TRIPHISTORY.TH_TPartyId as MTPartyId, TELRONO_TRIPHISTORY.TH_TPartyName as MTPartyName, TELRONO_TRIPHISTORY.TH_HSNSAC,TELRONO_TRIPHISTORY.TH_FromWP,TELRONO_TRIPHISTORY.TH_ToWP,TELRONO_TRIPHISTORY.TH_Month,TELRONO_TRIPHISTORY.TH_Year,TELRONO_TRIPHISTORY.TH_FromWP,TELRONO_TRIPHISTORY.TH_ToWP,TELRONO_TRIPHISTORY.TH_FLocation,TELRONO_TRIPHISTORY.TH_TLocation,TELRONO_TRIPHISTORY.TH_TMaterial,CAST(TELRONO_TRIPHISTORY.TH_BAGKG as Int) as TH_BAGKG, TELRONO_TRIPHISTORY.TH_BAG,TELRONO_TRIPHISTORY.TH_Weight,TELRONO_TRIPHISTORY.TH_KMDIST,TELRONO_TRIPHISTORY.TH_KattRate,TELRONO_TRIPHISTORY.TH_KattAmt,TELRONO_TRIPHISTORY.TH_LoadingRate,TELRONO_TRIPHISTORY.TH_LoadingAmount,TELRONO_TRIPHISTORY.TH_UnLoadingRate,TELRONO_TRIPHISTORY.TH_UnLoadingAmount,TELRONO_TRIPHISTORY.TH_GROSSAMOUNT,TELRONO_TRIPHISTORY.TH_EXTRAAL,TELRONO_TRIPHISTORY.TH_EXTRALABEL3,TELRONO_TRIPHISTORY.TH_EXTRA,TELRONO_TRIPHISTORY.TH_ROUNDOFF,TELRONO_TRIPHISTORY.TH_GROSSAMOUNTDISC,TELRONO_TRIPHISTORY.TH_TDSPER,TELRONO_TRIPHISTORY.TH_TDSAMT,TELRONO_TRIPHISTORY.TH_TDSROUNDOFF,TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_EntryType,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_GenType,TELRONO_TRIPHISTORY.TH_BillType,TELRONO_TRIPHISTORY.TH_Type,TELRONO_PARTYMASTER.PartyName,TELRONO_PARTYMASTER.Address,TELRONO_PARTYMASTER.Area,TELRONO_PARTYMASTER.City,TELRONO_PARTYMASTER.State,TELRONO_PARTYMASTER.StateCode,TELRONO_PARTYMASTER.Pincode,TELRONO_PARTYMASTER.PanNo,TELRONO_PARTYMASTER.GSTIN,TELRONO_PARTYMASTER.CustomerType,TELRONO_HEADERFOOTER.PRINTIMAGE,TELRONO_HEADERFOOTER.LOGOIMAGE FROM TELRONO_TRIPHISTORY INNER JOIN TELRONO_PARTYMASTER ON TELRONO_TRIPHISTORY.TH_BillToId=TELRONO_PARTYMASTER.PartyId LEFT JOIN TELRONO_HEADERFOOTER ON TELRONO_TRIPHISTORY.SubFirm=TELRONO_HEADERFOOTER.SUBFIRM where TELRONO_TRIPHISTORY.TH_No=@TH_No and TELRONO_TRIPHISTORY.TH_BillType=@TH_BillType and TELRONO_TRIPHISTORY.TH_Type=@TH_Type and TELRONO_TRIPHISTORY.TH_THStatus='C' and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.SubFirm=@SubFirm and TELRONO_TRIPHISTORY.Firm=@Firm";
                // All filters are bound as parameters; session and organization come from the
                // form's shared fields.
                da = new SqlDataAdapter(select3, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "IFFCO-CASH");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                dt = new DataTable();
                da.Fill(dt);

                if (dt.Rows.Count > 0)
                {
                    // The report file is chosen by name: for a billformat value A it loads A
                    // followed by this tab's bill type and .rpt from the fixed reports folder, so
                    // each format needs its own file there.
                    CrystalDecisions.CrystalReports.Engine.ReportDocument rpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                    try
                    {
                        rpt.Load(@"C:\TMSSOFTWAREREPORTS\" + billformat + "IFFCO-CASH.rpt");
                        rpt.SetDataSource(dt);
                        rpt.SetParameterValue("FIRM", organization);
                        rpt.SetParameterValue("SUBFIRM", cmbTWOFIRM.Text.Trim());
                        rpt.SetParameterValue("BILLHEADER", bheader);
                        rpt.SetParameterValue("BILLFOOTER", bfooter);
                        rpt.SetParameterValue("OTHERINFO", otherinfo);
                        rpt.SetParameterValue("IMAGEPATH", imagepath);
                        rpt.SetParameterValue("PRINTIMAGE", printimage);
                        rpt.SetParameterValue("PHONENO", phno);
                        rpt.SetParameterValue("MOBILENO", mobno);
                        rpt.SetParameterValue("EMAILID", emailid);
                        rpt.SetParameterValue("FGSTINNO", gstinno);
                        rpt.SetParameterValue("MSMENO", msmeno);
                        rpt.SetParameterValue("PANNO", panno);
                        rpt.SetParameterValue("SNO", sno);
                        // A new PrintDocument reports the system default printer, so the bill goes
                        // there. PrintToPrinter(1, true, 0, 0) prints one collated copy, and page
                        // bounds of 0 mean all pages.
                        System.Drawing.Printing.PrintDocument pdoc = new System.Drawing.Printing.PrintDocument();
                        rpt.PrintOptions.PrinterName = pdoc.PrinterSettings.PrinterName;
                        rpt.PrintToPrinter(1, true, 0, 0);
                    }
                    finally
                    {
                        // Frees the report engine's resources even when loading, parameter setting
                        // or printing throws.
                        rpt.Close();
                        rpt.Dispose();
                    }
                }
                return;
            }
            catch (SqlException sqlex)
            {
                // SQL errors and other errors both show the full exception text, but under
                // different titles so the two can be told apart.
                MessageBox.Show(sqlex.ToString(), "ERROR 1933", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 1937", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                // Runs on every exit path; the adapters open and close the connection themselves
                // when it starts closed, and Close on a closed connection has no effect.
                con.Close();
            }
        }

        private void cmbTWOENTRYTYPE_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Uppercases each typed character before the combo receives it, so typing b enters B.
            e.KeyChar = e.KeyChar.ToString().ToUpper()[0];
        }

        private void cmbTWOENTRYTYPE_TextChanged(object sender, EventArgs e)
        {
            // In new mode, a change of entry type discards the lines entered so far and zeroes the
            // totals; in modify mode the grid is kept.
            if (rbtnTWONEW.Checked == true)
            {
                dgvIFFCOCASH.DataSource = null;
                dgvIFFCOCASH.Rows.Clear();
                GETTOTALTWO();
                GETGTCOUNTTWO();
            }
        }

        private void cmbTWOTRIPTYPE_KeyDown(object sender, KeyEventArgs e)
        {
            // Keyboard edits are blocked here in the same way as on the firm combo.
            if (e.KeyCode == Keys.Delete) e.Handled = true;
        }

        private void cmbTWOTRIPTYPE_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void cmbTWOTRIPTYPE_TextChanged(object sender, EventArgs e)
        {
            // Same rule as for entry type: in new mode the lines are cleared and the totals rerun.
            if (rbtnTWONEW.Checked == true)
            {
                dgvIFFCOCASH.DataSource = null;
                dgvIFFCOCASH.Rows.Clear();
                GETTOTALTWO();
                GETGTCOUNTTWO();
            }
        }

        private void cmbTWOTYPE_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete) e.Handled = true;
        }

        private void cmbTWOTYPE_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void cmbTWOTYPE_TextChanged(object sender, EventArgs e)
        {
            // Same rule as for entry and trip type: the grid is cleared only in new mode.
            if (rbtnTWONEW.Checked == true)
            {
                dgvIFFCOCASH.DataSource = null;
                dgvIFFCOCASH.Rows.Clear();
                GETTOTALTWO();
                GETGTCOUNTTWO();
            }
        }

        private void cmbTWOYEAR_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete) e.Handled = true;
        }

        private void cmbTWOYEAR_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Accepts digits and control keys only, so no sign or decimal point can be typed.
        /// </summary>
        private void txtTWOBAGKG_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void txtTWOBAGKG_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Weight accepts digits and one decimal point, with at most three decimals when typing
        /// after the point. With 12.345 and the caret at the end, a further digit is rejected, but
        /// digits are still accepted with the caret before the point. Control keys pass first, so
        /// Backspace always works.
        /// </summary>
        private void txtTWOWEIGHT_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtTWOWEIGHT);
            TextBox txt = sender as TextBox;

            if (char.IsControl(e.KeyChar)) return;

            if (!char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
                return;
            }

            if (e.KeyChar == '.' && txt.Text.Contains('.'))
            {
                e.Handled = true;
                return;
            }

            if (txt.Text.Contains('.'))
            {
                int dotIndex = txt.Text.IndexOf('.');
                string afterDot = txt.Text.Substring(dotIndex + 1);
                if (txt.SelectionStart > dotIndex && afterDot.Length >= 3)
                {
                    e.Handled = true;
                    return;
                }
            }
        }

        /// <summary>
        /// The line amount is weight times rate at two decimals: weight 12.5 and rate 40 give
        /// 500.00, which is copied to the gross amount box. An empty weight or rate gives 0. Text
        /// that does not parse, such as a lone point, leaves both boxes unchanged.
        /// </summary>
        private void txtTWOWEIGHT_TextChanged(object sender, EventArgs e)
        {
            try
            {
                txtTWOPMTAMOUNT.Text = string.IsNullOrEmpty(txtTWOWEIGHT.Text.Trim()) ? "0" : string.IsNullOrEmpty(txtTWOPMTFAIR.Text.Trim()) ? "0" : (Convert.ToDouble(txtTWOWEIGHT.Text.Trim()) * Convert.ToDouble(txtTWOPMTFAIR.Text.Trim())).ToString("0.00");
                txtTWOGAMOUNT.Text = string.IsNullOrEmpty(txtTWOPMTAMOUNT.Text.Trim()) ? "0" : txtTWOPMTAMOUNT.Text.Trim();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rate accepts digits, control keys and one decimal point, with no limit on the number of
        /// decimals.
        /// </summary>
        private void txtTWOPMTFAIR_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtTWOPMTFAIR);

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
        /// On leaving, a lone point or a number ending in a point (such as 12.) shows a tooltip and
        /// returns focus with the text selected. Any other text, including empty, is accepted.
        /// </summary>
        private void txtTWOPMTFAIR_Leave(object sender, EventArgs e)
        {
            if (txtTWOPMTFAIR.Text.Trim().Equals("."))
            {
                toolTip.ToolTipTitle = "WRONG INPUT";
                toolTip.Show("ONLY DOT IS NOT ALLOWED", txtTWOPMTFAIR);
                txtTWOPMTFAIR.Focus();
                txtTWOPMTFAIR.SelectAll();
                return;
            }
            else if (Regex.IsMatch(txtTWOPMTFAIR.Text.Trim(), @"^\d+\.$"))
            {
                toolTip.ToolTipTitle = "WRONG INPUT";
                toolTip.Show("PLEASE ENTER A VALUE AFTER THE DECIMAL POINT", txtTWOPMTFAIR);
                txtTWOPMTFAIR.Focus();
                txtTWOPMTFAIR.SelectAll();
            }
        }

        private void txtTWOPMTFAIR_TextChanged(object sender, EventArgs e)
        {
            // Uses the same formula as the weight handler, so editing either box updates the line
            // amount.
            try
            {
                txtTWOPMTAMOUNT.Text = string.IsNullOrEmpty(txtTWOWEIGHT.Text.Trim()) ? "0" : string.IsNullOrEmpty(txtTWOPMTFAIR.Text.Trim()) ? "0" : (Convert.ToDouble(txtTWOWEIGHT.Text.Trim()) * Convert.ToDouble(txtTWOPMTFAIR.Text.Trim())).ToString("0.00");
                txtTWOGAMOUNT.Text = string.IsNullOrEmpty(txtTWOPMTAMOUNT.Text.Trim()) ? "0" : txtTWOPMTAMOUNT.Text.Trim();
            }
            catch
            {
            }
        }

        private void cmbTWOOTHCHGAL_KeyDown(object sender, KeyEventArgs e)
        {
            // The sign combo can't be typed into or cleared from the keyboard.
            if (e.KeyCode == Keys.Delete) e.Handled = true;
        }

        private void cmbTWOOTHCHGAL_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void cmbTWOOTHCHGAL_TextChanged(object sender, EventArgs e)
        {
            // The sign decides whether the percentage is added (+) or subtracted (any other text).
            // A change reruns the chain from the stored gross amount without summing the grid
            // again.
            CALCULATEBELOWABOVETWO();
            CALCULATEBELOWABOVEROUNDOFFTWO();
            CALCULATETDSTWO();
            CALCULATETDSROUNDOFFTWO();
        }

        /// <summary>
        /// The percentage box accepts digits, control keys and one decimal point.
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

        private void txtTWOEXTRALABEL1_TextChanged(object sender, EventArgs e)
        {
            // A percentage change reruns the chain from the stored gross amount; the grid is not
            // summed again.
            CALCULATEBELOWABOVETWO();
            CALCULATEBELOWABOVEROUNDOFFTWO();
            CALCULATETDSTWO();
            CALCULATETDSROUNDOFFTWO();
        }

        private void txtTWOTDSPER_KeyPress(object sender, KeyPressEventArgs e)
        {
            // TDS percent takes the same input rule as the other percentage box.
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

        private void txtTWOTDSPER_TextChanged(object sender, EventArgs e)
        {
            // TDS percent affects only the deduction, so only the two TDS steps run; they read the
            // grand total already in its box.
            CALCULATETDSTWO();
            CALCULATETDSROUNDOFFTWO();
        }

        /// <summary>
        /// Resets the four totals, sums the grid, fills the total boxes and reruns the whole chain.
        /// For example, rows with 10 and 5 bags, weights 2.5 and 1.25 and amounts 500 and 250 give
        /// 15 bags, weight 3.75 and amount 750.
        /// </summary>
        private void GETTOTALTWO()
        {
            try
            {
                gbagTWO = 0;
                gweightTWO = 0;
                grentTWO = 0;
                gamountTWO = 0;

                for (int cout = 0; cout < dgvIFFCOCASH.Rows.Count; cout++)
                {
                    // Totals come from fixed grid columns: 6 bags, 7 weight, 10 rent, 11 amount.
                    // Reordering grid columns breaks these sums. A cell that does not parse ends
                    // the loop in the catch, which reports it; the total boxes and the later steps
                    // are not updated.
                    gbagTWO += Convert.ToInt32(dgvIFFCOCASH.Rows[cout].Cells[6].FormattedValue.ToString());
                    gweightTWO += Convert.ToDouble(dgvIFFCOCASH.Rows[cout].Cells[7].FormattedValue.ToString());
                    grentTWO += Convert.ToDouble(dgvIFFCOCASH.Rows[cout].Cells[10].FormattedValue.ToString());
                    gamountTWO += Convert.ToDouble(dgvIFFCOCASH.Rows[cout].Cells[11].FormattedValue.ToString());
                }

                txtTWOTOTBAG.Text = gbagTWO.ToString();
                txtTWOTOTWEIGHT.Text = gweightTWO.ToString();
                txtTWOTOTRENT.Text = grentTWO.ToString();
                txtTWOTOTAMOUNT.Text = gamountTWO.ToString();
                // This interim 750.00-style value is replaced by gtotalTWO in the first round-off
                // step.
                txtTWOGTOTAL.Text = gamountTWO.ToString("0.00");
                CALCULATEBELOWABOVETWO();
                CALCULATEBELOWABOVEROUNDOFFTWO();
                CALCULATETDSTWO();
                CALCULATETDSROUNDOFFTWO();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "TOTAL", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Counts distinct lines rather than rows: three rows where two share the same values in
        /// columns 2, 3 and 4 give a count of 2. The new-row placeholder is skipped, and null cells
        /// count as empty text.
        /// </summary>
        private void GETGTCOUNTTWO()
        {
            if (dgvIFFCOCASH.Rows.Count > 0)
            {
                HashSet<string> uniqueChallans = new HashSet<string>();

                foreach (DataGridViewRow row in dgvIFFCOCASH.Rows)
                {
                    if (!row.IsNewRow)
                    {
                        string t1No = row.Cells[2].FormattedValue?.ToString().Trim() ?? "";
                        string t1Date = row.Cells[3].FormattedValue?.ToString().Trim() ?? "";
                        string t1Vehicle = row.Cells[4].FormattedValue?.ToString().Trim() ?? "";
                        // Cash lines carry no challan number: each from/to/material line
                        // (columns 2, 3 and 4) is one entry, and btnTWOADD keeps them distinct.
                        string challanKey = $"{t1No}|{t1Date}|{t1Vehicle}";
                        uniqueChallans.Add(challanKey);
                    }
                }

                txtTWOTOTCHALLAN.Text = uniqueChallans.Count.ToString();
            }
            else
            {
                txtTWOTOTCHALLAN.Text = "0";
            }
        }

        /// <summary>
        /// Selects the last grid row and makes its first cell current. When there is more than one
        /// row, it moves the first displayed row down by one.
        /// </summary>
        private void GETGSELECTTWO()
        {
            if (dgvIFFCOCASH.Rows.Count > 0)
            {
                int selectrowindex = dgvIFFCOCASH.Rows.Count - 1;
                dgvIFFCOCASH.Rows[selectrowindex].Selected = true;
                dgvIFFCOCASH.CurrentCell = dgvIFFCOCASH.Rows[selectrowindex].Cells[0];

                if (dgvIFFCOCASH.Rows.Count > 1)
                {
                    dgvIFFCOCASH.FirstDisplayedScrollingRowIndex = dgvIFFCOCASH.FirstDisplayedScrollingRowIndex + 1;
                }
            }
        }

        /// <summary>
        /// Clears the line-entry boxes, sets rowindexTWO to -1, which is no valid grid row index,
        /// and focuses the source box with its text selected for the next line.
        /// </summary>
        private void GETDRESETTWO()
        {
            txtTWOSOURCE.Text = "";
            txtTWODESTINATION.Text = "";
            txtTWOMATERIAL.Text = "";
            txtTWOBAGKG.Text = "";
            txtTWOWEIGHT.Text = "";
            txtTWOPMTFAIR.Text = "";
            txtTWOPMTAMOUNT.Text = "";
            txtTWOGAMOUNT.Text = "";

            rowindexTWO = -1;

            txtTWOSOURCE.Focus();
            txtTWOSOURCE.SelectAll();
        }

        /// <summary>
        /// Works from gamountTWO, not the grid. The other-charge box always shows the unsigned
        /// percentage of the gross, and gtotalTWO adds it when the sign is + or subtracts it
        /// otherwise. For example, gross 1000 and 5 give 50.00, with gtotalTWO 1050 for + or 950
        /// for -. An empty percentage leaves gtotalTWO equal to the gross, while an unparsable one
        /// leaves both unchanged.
        /// </summary>
        private void CALCULATEBELOWABOVETWO()
        {
            try
            {
                txtTWOOTHCHG.Text = string.IsNullOrEmpty(txtTWOEXTRALABEL1.Text.Trim()) ? "0" : string.IsNullOrEmpty(gamountTWO.ToString()) ? "0" : (gamountTWO * Convert.ToDouble(txtTWOEXTRALABEL1.Text.Trim()) / 100.00).ToString("0.00");
                gtotalTWO = string.IsNullOrEmpty(txtTWOEXTRALABEL1.Text.Trim()) ? string.IsNullOrEmpty(gamountTWO.ToString()) ? 0 : gamountTWO : string.IsNullOrEmpty(gamountTWO.ToString()) ? 0 : cmbTWOOTHCHGAL.Text.Trim() == "+" ? gamountTWO + (gamountTWO * Convert.ToDouble(txtTWOEXTRALABEL1.Text.Trim())) / 100 : gamountTWO - (gamountTWO * Convert.ToDouble(txtTWOEXTRALABEL1.Text.Trim())) / 100;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Round-off is fixed at 0.00, so the grand total box shows gtotalTWO at two decimals. The
        /// TDS step reads its base back from this box, so this step must run before it.
        /// </summary>
        private void CALCULATEBELOWABOVEROUNDOFFTWO()
        {
            try
            {
                getroundvalueTWO = 0;
                txtTWOGROUNDOFF.Text = getroundvalueTWO.ToString("0.00");
                txtTWOGTOTAL.Text = gtotalTWO.ToString("0.00");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// TDS is a percentage of the grand total box text: 1050.00 and 2 give a TDS of 21.00 and a
        /// tamountTWO of 1029. With an empty percentage, tamountTWO is the grand total itself. Text
        /// that does not parse leaves the TDS box and tamountTWO unchanged.
        /// </summary>
        private void CALCULATETDSTWO()
        {
            try
            {
                txtTWOTDSAMT.Text = string.IsNullOrEmpty(txtTWOTDSPER.Text.Trim()) ? "0" : string.IsNullOrEmpty(txtTWOGTOTAL.Text.Trim()) ? "0" : (Convert.ToDouble(txtTWOGTOTAL.Text.Trim()) * Convert.ToDouble(txtTWOTDSPER.Text.Trim()) / 100.00).ToString("0.00");
                tamountTWO = string.IsNullOrEmpty(txtTWOTDSPER.Text.Trim()) ? string.IsNullOrEmpty(txtTWOGTOTAL.Text.Trim()) ? 0 : Convert.ToDouble(txtTWOGTOTAL.Text.Trim()) : string.IsNullOrEmpty(txtTWOGTOTAL.Text.Trim()) ? 0 : Convert.ToDouble(txtTWOGTOTAL.Text.Trim()) - (Convert.ToDouble(txtTWOGTOTAL.Text.Trim()) * Convert.ToDouble(txtTWOTDSPER.Text.Trim()) / 100.00);
            }
            catch
            {
            }
        }

        /// <summary>
        /// As in the first round-off, the value is fixed at 0.00, and the net amount box shows
        /// tamountTWO at two decimals.
        /// </summary>
        private void CALCULATETDSROUNDOFFTWO()
        {
            try
            {
                getroundvalueTWO = 0;
                txtTWOTROUNDOFF.Text = getroundvalueTWO.ToString("0.00");
                txtTWOTAMOUNT.Text = tamountTWO.ToString("0.00");
            }
            catch (Exception)
            {
            }
        }
    }
}
