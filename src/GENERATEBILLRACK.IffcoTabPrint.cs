/*
 * Handles the IFFCO-RACK bill tab of the billing form: switching between New and Modify modes,
 * limiting combo boxes to picks from their lists, resetting the bill grid and totals when a choice
 * changes, and printing a saved bill. The mode radio buttons and the firm combo reset the tab the
 * same way. They unbind and hide the lookup grids, empty dgvIFFCORACK and the amount boxes, then
 * call GETTOTALTHREE and GETGTCOUNTTHREE so both run against the emptied grid. The help, show and
 * print buttons act only in Modify mode, using the invoice number, the sub-firm combo and the
 * session and organization fields. Printing loads header, footer and contact data into form
 * fields, reads the bill's trip rows with party details, binds them to a Crystal report and sends
 * it to the default printer.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data;
using System.Net.Mail;
using System.Security.Cryptography;
using CrystalDecisions.CrystalReports.Engine;
using System.Drawing.Printing;
using TRANSPORTMANAGEMENTSOFTWARE.REPORT;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLRACK : Form
    {
        #region FORM CONTROLS
        #region RBTN NEW REFRESH FORM
        /// <summary>
        /// Runs only when this button becomes checked, since CheckedChanged also fires when it is
        /// unchecked. Unlike Modify, it keeps txtTHREEINVOICENO, re-enables the entry and trip type
        /// combos and calls GETBILLSERIESBINDTHREE before focusing the firm combo.
        /// </summary>
        private void rbtnTHREENEW_CheckedChanged(Object sender, EventArgs e)
        {
            if (rbtnTHREENEW.Checked == true)
            {
                dgvThreeBillToList.DataSource = null;
                dgvThreeBillToList.Visible = false;

                dgvThreeMaterialList.DataSource = null;
                dgvThreeMaterialList.Visible = false;

                dgvIFFCORACK.DataSource = null;
                // DataSource is set to null first because DataGridView.Rows.Clear throws on a
                // data-bound grid. Once unbound, Clear also removes rows that were added by hand.
                dgvIFFCORACK.Rows.Clear();

                txtTHREEBILLTOID.Text = "";
                txtTHREEBILLTONAME.Text = "";
                txtTHREEFROM.Text = "";
                txtTHREETO.Text = "";
                txtTHREEEXTRALABEL1.Text = "";
                txtTHREEOTHCHG.Text = "";
                txtTHREEGROUNDOFF.Text = "";
                txtTHREEGTOTAL.Text = "";
                txtTHREETDSPER.Text = "";
                txtTHREETDSAMT.Text = "";
                txtTHREETROUNDOFF.Text = "";
                txtTHREETAMOUNT.Text = "";

                // These calls come after the grid and amount boxes are emptied, so they run
                // against no rows.
                GETTOTALTHREE();
                GETGTCOUNTTHREE();

                cmbTHREEENTRYTYPE.Enabled = true;
                cmbTHREETRIPTYPE.Enabled = true;

                GETBILLSERIESBINDTHREE();
                cmbTHREEFIRM.Focus();
            }
        }
        #endregion
        #region RBTN MODIFY REFRESH FORM
        /// <summary>
        /// Same reset as New, but it also empties the invoice number and disables the entry and
        /// trip type combos while an existing bill is handled. It does not rebind the bill series.
        /// </summary>
        private void rbtnTHREEMODIFY_CheckedChanged(Object sender, EventArgs e)
        {
            if (rbtnTHREEMODIFY.Checked == true)
            {
                dgvThreeBillToList.DataSource = null;
                dgvThreeBillToList.Visible = false;

                dgvThreeMaterialList.DataSource = null;
                dgvThreeMaterialList.Visible = false;

                dgvIFFCORACK.DataSource = null;
                dgvIFFCORACK.Rows.Clear();

                txtTHREEINVOICENO.Text = "";
                txtTHREEBILLTOID.Text = "";
                txtTHREEBILLTONAME.Text = "";
                txtTHREEFROM.Text = "";
                txtTHREETO.Text = "";
                txtTHREEEXTRALABEL1.Text = "";
                txtTHREEOTHCHG.Text = "";
                txtTHREEGROUNDOFF.Text = "";
                txtTHREEGTOTAL.Text = "";
                txtTHREETDSPER.Text = "";
                txtTHREETDSAMT.Text = "";
                txtTHREETROUNDOFF.Text = "";
                txtTHREETAMOUNT.Text = "";

                GETTOTALTHREE();
                GETGTCOUNTTHREE();

                cmbTHREEENTRYTYPE.Enabled = false;
                cmbTHREETRIPTYPE.Enabled = false;
                cmbTHREEFIRM.Focus();
            }
        }
        #endregion        
        #region CMB FIRM
        /// <summary>
        /// Delete is blocked here because it raises KeyDown but no KeyPress, so the KeyPress
        /// handler below cannot stop it from erasing the text.
        /// </summary>
        private void cmbTHREEFIRM_KeyDown(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                e.Handled = true;
        }
        /// <summary>
        /// Every typed character is swallowed, so the firm can only be picked from the list.
        /// </summary>
        private void cmbTHREEFIRM_KeyPress(Object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }
        /// <summary>
        /// A new firm clears everything tied to the old one: grids, invoice and bill-to boxes,
        /// obuid, month, year, date range and TDS fields. Here the count refresh runs before the
        /// total refresh. The bill series is rebound only in New mode, so in Modify an invoice has
        /// to be chosen again.
        /// </summary>
        private void cmbTHREEFIRM_TextChanged(Object sender, EventArgs e)
        {
            dgvThreeBillToList.DataSource = null;
            dgvThreeBillToList.Visible = false;

            dgvThreeMaterialList.DataSource = null;
            dgvThreeMaterialList.Visible = false;

            dgvIFFCORACK.DataSource = null;
            dgvIFFCORACK.Rows.Clear();

            txtTHREEINVOICENO.Text = "";
            txtTHREEBILLTOID.Text = "";
            txtTHREEBILLTONAME.Text = "";
            obuid = "";

            GETGTCOUNTTHREE();
            GETTOTALTHREE();

            cmbTHREEMONTH.Text = ""; cmbTHREEYEAR.Text = "";
            txtTHREEFROM.Text = ""; txtTHREETO.Text = "";
            txtTHREETDSPER.Text = "";
            txtTHREETDSAMT.Text = "";

            if (rbtnTHREENEW.Checked == true)
            {
                GETBILLSERIESBINDTHREE();
            }
        }
        #endregion
        #region PBX BILLING HISTORY HELP/SHOW EVENTS
        /// <summary>
        /// Opens the billing history search only in Modify mode. The search form is shown modeless
        /// and owned by this form, so it stays above it and closes with it. The firm combo is
        /// passed as a control together with session and organization.
        /// </summary>
        private void pbTHREEBILLHELP_Click(Object sender, EventArgs e)
        {
            if (rbtnTHREEMODIFY.Checked == true)
            {
                helptext = "Billing History Profile IFFCO-RACK";
                SEARCHFORM f = new SEARCHFORM(this);
                f.TXTPGBTYPESUBFMDATA(helptext, "IFFCO-RACK", session, cmbTHREEFIRM, organization);
                f.Owner = this;
                f.Show();
            }
        }
        /// <summary>
        /// The invoice, bill-to and type controls are passed as controls, along with billformat,
        /// session and organization. Unlike the help form, this one has no owner set.
        /// </summary>
        private void pbTHREESHOW_Click(Object sender, EventArgs e)
        {
            if (rbtnTHREEMODIFY.Checked == true)
            {
                BILLPRINTFORM f = new BILLPRINTFORM();
                f.TRIPCFTDATA(txtTHREEINVOICENO, txtTHREEBILLTOID, txtTHREEBILLTONAME, cmbTHREEENTRYTYPE, cmbTHREETRIPTYPE, cmbTHREETYPE, "IFFCO-RACK", billformat, session, cmbTHREEFIRM, organization);
                f.Show();
            }
        }
        #endregion
        #region PRINTING EVENTS
        /// <summary>
        /// Printing is allowed only in Modify mode, where the invoice number names an existing
        /// bill.
        /// </summary>
        private void pbTHREEPRINT_Click(Object sender, EventArgs e)
        {
            if (rbtnTHREEMODIFY.Checked == true)
            {
                GETTHREEPRINT();
            }
        }
        /// <summary>
        /// Prints the bill named by txtTHREEINVOICENO in three queries that reuse the form-level da
        /// and ds, then dt. It reads the sub-firm's header and footer, then the contact data of the
        /// firm row whose Organization_Name matches the sub-firm text, then the trip rows. If no
        /// trip row matches, nothing prints and no message appears. SQL errors and other errors go
        /// to separate message boxes, and the connection is closed on every path.
        /// </summary>
        private void GETTHREEPRINT()
        {
            try
            {
                // Fixed text passed to the report as its SNO parameter.
                sno = "Developed by TELRONO - +91-0000000000";

                string SEARCH = "select BILLHEADER,BILLFOOTER,OTHERINFO,IMAGEPATH,PRINTIMAGE from TELRONO_HEADERFOOTER where SUBFIRM=@SUBFIRM";
                da = new SqlDataAdapter(SEARCH, con);
                // The combo text goes in as a parameter rather than into the SQL string. Trim
                // removes stray spaces that would stop the match.
                da.SelectCommand.Parameters.AddWithValue("@SUBFIRM", cmbTHREEFIRM.Text.Trim());
                ds = new DataSet();
                da.Fill(ds, "TELRONO_HEADERFOOTER");

                // When the sub-firm has no header/footer row, the printout falls back to empty
                // texts, a fixed logo path and no image. otherinfo is cleared as well.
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

                // The firm table is searched by the sub-firm name, so contact details come from
                // the firm row named like the sub-firm. The DataSet table name is only a label for
                // the filled result.
                string SEARCHT = "select Phone_No,Mobile_No,Email_Id,TIN_No,CST_No,MSME_No,PAN_No from TELRONO_FIRM where Organization_Name=@Organization_Name";
                da = new SqlDataAdapter(SEARCHT, con);
                da.SelectCommand.Parameters.AddWithValue("@Organization_Name", cmbTHREEFIRM.Text.Trim());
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
                    // The chained assignment blanks all seven contact fields, so no data from an
                    // earlier print carries into this one.
                    phno = mobno = emailid = gstinno = cstno = msmeno = panno = "";
                }

                // Bills print ordered by bilty number: first the text before its first digit, then
                // the first digit run as an integer, so a number like A10 follows A9 rather than
                // coming before it. The appended 't' gives the last digit run a non-digit after
                // it, so a number that ends in digits still yields a length. The appended '0' gives
                // a bilty number with no digit its whole length for LEFT.
                string Query = "SELECT TELRONO_TRIPHISTORY.TH_ID,TELRONO_TRIPHISTORY.TH_No,TELRONO_TRIPHISTORY.TH_ARReceiptNo, TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_BiltyDate,TELRONO_TRIPHISTORY.TH_BiltyNo, TELRONO_TRIPHISTORY.TH_VehicleNo, TELRONO_TRIPHISTORY.TH_VehicleType, TELRONO_TRIPHISTORY.TH_FPartyId as MFPartyId, TELRONO_TRIPHISTORY.TH_FPartyName as MFPartyName,TELRONO_TRIPHISTORY.TH_TPartyId as MTPartyId, TELRONO_TRIPHISTORY.TH_TPartyName as MTPartyName, TELRONO_TRIPHISTORY.TH_HSNSAC,TELRONO_TRIPHISTORY.TH_Month,TELRONO_TRIPHISTORY.TH_Year,TELRONO_TRIPHISTORY.TH_FromWP,TELRONO_TRIPHISTORY.TH_ToWP,TELRONO_TRIPHISTORY.TH_FLocation,TELRONO_TRIPHISTORY.TH_TLocation,TELRONO_TRIPHISTORY.TH_TMaterial,CAST(TELRONO_TRIPHISTORY.TH_BAGKG as Int) as TH_BAGKG, TELRONO_TRIPHISTORY.TH_BAG,TELRONO_TRIPHISTORY.TH_Weight,TELRONO_TRIPHISTORY.TH_KMDIST,TELRONO_TRIPHISTORY.TH_KattRate,TELRONO_TRIPHISTORY.TH_KattAmt,TELRONO_TRIPHISTORY.TH_LoadingRate,TELRONO_TRIPHISTORY.TH_LoadingAmount,TELRONO_TRIPHISTORY.TH_UnLoadingRate,TELRONO_TRIPHISTORY.TH_UnLoadingAmount,TELRONO_TRIPHISTORY.TH_GROSSAMOUNT,TELRONO_TRIPHISTORY.TH_EXTRAAL,TELRONO_TRIPHISTORY.TH_EXTRALABEL3,TELRONO_TRIPHISTORY.TH_EXTRA,TELRONO_TRIPHISTORY.TH_ROUNDOFF,TELRONO_TRIPHISTORY.TH_GROSSAMOUNTDISC,TELRONO_TRIPHISTORY.TH_TDSPER,TELRONO_TRIPHISTORY.TH_TDSAMT,TELRONO_TRIPHISTORY.TH_TDSROUNDOFF,TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_EntryType,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_GenType,TELRONO_TRIPHISTORY.TH_BillType,TELRONO_TRIPHISTORY.TH_Type,TELRONO_PARTYMASTER.PartyName,TELRONO_PARTYMASTER.Address,TELRONO_PARTYMASTER.Area,TELRONO_PARTYMASTER.City,TELRONO_PARTYMASTER.State,TELRONO_PARTYMASTER.StateCode,TELRONO_PARTYMASTER.Pincode,TELRONO_PARTYMASTER.PanNo,TELRONO_PARTYMASTER.GSTIN,TELRONO_PARTYMASTER.CustomerType,TELRONO_HEADERFOOTER.PRINTIMAGE,TELRONO_HEADERFOOTER.LOGOIMAGE FROM TELRONO_TRIPHISTORY INNER JOIN TELRONO_PARTYMASTER ON TELRONO_TRIPHISTORY.TH_BillToId=TELRONO_PARTYMASTER.PartyId LEFT JOIN TELRONO_HEADERFOOTER ON TELRONO_TRIPHISTORY.SubFirm=TELRONO_HEADERFOOTER.SUBFIRM where TELRONO_TRIPHISTORY.TH_No=@TH_No and TELRONO_TRIPHISTORY.TH_BillType=@TH_BillType and TELRONO_TRIPHISTORY.TH_Type=@TH_Type and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.SubFirm=@SubFirm and TELRONO_TRIPHISTORY.Firm=@Firm order by LEFT(TELRONO_TRIPHISTORY.TH_BiltyNo,PATINDEX('%[0-9]%',TELRONO_TRIPHISTORY.TH_BiltyNo + '0')-1), CONVERT(INT,SUBSTRING(TELRONO_TRIPHISTORY.TH_BiltyNo, PATINDEX('%[0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo), PATINDEX('%[0-9][^0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo + 't') - PATINDEX('%[0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo) + 1))";
                // Ordering traced for bilty A10: PATINDEX('%[0-9]%','A100') is 2, so LEFT keeps
                // 'A'. PATINDEX('%[0-9][^0-9]%','A10t') is 3, so SUBSTRING takes 3-2+1 = 2
                // characters from position 2, giving 10. The inner join drops trips whose bill-to
                // id has no party row. The left join keeps trips of sub-firms without a header
                // row, with PRINTIMAGE and LOGOIMAGE null.
                da = new SqlDataAdapter(Query, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", txtTHREEINVOICENO.Text.Trim());
                // Bill type and row type are fixed, so only IFFCO-RACK bill rows of this invoice,
                // session, sub-firm and organization are read.
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "IFFCO-RACK");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                dt = new DataTable();
                da.Fill(dt);

                if (dt.Rows.Count > 0)
                {
                    // The inner finally closes and disposes the report even when loading or
                    // printing throws. The exception then reaches the outer catch blocks.
                    ReportDocument cryRpt = new ReportDocument();
                    try
                    {
                        // The report file name is billformat followed by IFFCO-RACK.rpt in a fixed
                        // folder. For example, a billformat of F2 loads
                        // C:\TMSSOFTWAREREPORTS\F2IFFCO-RACK.rpt.
                        cryRpt.Load(@"C:\TMSSOFTWAREREPORTS\" + billformat + "IFFCO-RACK.rpt");
                        // The trip rows become the report's data. Each name set below has to match
                        // a parameter defined in the .rpt file, or the call throws and nothing
                        // prints.
                        cryRpt.SetDataSource(dt);
                        cryRpt.SetParameterValue("FIRM", organization);
                        cryRpt.SetParameterValue("SUBFIRM", cmbTHREEFIRM.Text.Trim());
                        cryRpt.SetParameterValue("BILLHEADER", bheader);
                        cryRpt.SetParameterValue("BILLFOOTER", bfooter);
                        cryRpt.SetParameterValue("OTHERINFO", otherinfo);
                        cryRpt.SetParameterValue("IMAGEPATH", imagepath);
                        cryRpt.SetParameterValue("PRINTIMAGE", printimage);
                        cryRpt.SetParameterValue("PHONENO", phno);
                        cryRpt.SetParameterValue("MOBILENO", mobno);
                        cryRpt.SetParameterValue("EMAILID", emailid);
                        cryRpt.SetParameterValue("FGSTINNO", gstinno);
                        cryRpt.SetParameterValue("MSMENO", msmeno);
                        cryRpt.SetParameterValue("PANNO", panno);
                        cryRpt.SetParameterValue("SNO", sno);

                        // A new PrintDocument starts with the system default printer, so the
                        // report prints there and not on a printer stored in the .rpt.
                        PrintDocument prtdoc = new PrintDocument();
                        string strDefaultPrinter = prtdoc.PrinterSettings.PrinterName;
                        cryRpt.PrintOptions.PrinterName = strDefaultPrinter;
                        // One copy, collated. A start and end page of 0 prints every page.
                        cryRpt.PrintToPrinter(1, true, 0, 0);
                    }
                    finally
                    {
                        cryRpt.Close();
                        cryRpt.Dispose();
                    }
                }
            }
            catch (SqlException ex)
            {
                // SqlException is caught before Exception because it derives from it. Both boxes
                // show the full exception text, including the stack trace.
                MessageBox.Show(ex.ToString(), "ERROR 4423", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 4427", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs after every outcome. The adapters open and close a closed connection
                // themselves during Fill, so this matters only if the connection was already open.
                con.Close();
            }
        }
        #endregion
        #region ENTRY TYPE
        /// <summary>
        /// Each typed character is turned to upper case before the combo inserts it. Backspace and
        /// other control characters come through unchanged.
        /// </summary>
        private void cmbTHREEENTRYTYPE_KeyPress(Object sender, KeyPressEventArgs e)
        {
            e.KeyChar = Char.ToUpper(e.KeyChar.ToString()[0]);
        }
        /// <summary>
        /// In New mode a changed entry type drops trips loaded under the old one, so the grid is
        /// emptied and the totals are recomputed. In Modify mode this combo is disabled.
        /// </summary>
        private void cmbTHREEENTRYTYPE_TextChanged(Object sender, EventArgs e)
        {
            if (rbtnTHREENEW.Checked == true)
            {
                dgvIFFCORACK.DataSource = null;
                dgvIFFCORACK.Rows.Clear();

                GETTOTALTHREE();
                GETGTCOUNTTHREE();
            }
        }
        #endregion
        #region TRIP TYPE
        /// <summary>
        /// Same list-only lock as the firm combo: Delete is stopped here and typed characters in
        /// KeyPress.
        /// </summary>
        private void cmbTHREETRIPTYPE_KeyDown(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                e.Handled = true;
        }
        private void cmbTHREETRIPTYPE_KeyPress(Object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }
        /// <summary>
        /// Mirrors the entry type handler: in New mode a changed trip type empties the grid and
        /// recomputes the totals.
        /// </summary>
        private void cmbTHREETRIPTYPE_TextChanged(Object sender, EventArgs e)
        {
            if (rbtnTHREENEW.Checked == true)
            {
                dgvIFFCORACK.DataSource = null;
                dgvIFFCORACK.Rows.Clear();

                GETTOTALTHREE();
                GETGTCOUNTTHREE();
            }
        }
        #endregion
        #region CMB TYPE
        /// <summary>
        /// The type combo is locked to list picks the same way as the firm combo.
        /// </summary>
        private void cmbTHREETYPE_KeyDown(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                e.Handled = true;
        }
        private void cmbTHREETYPE_KeyPress(Object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }
        private void cmbTHREETYPE_TextChanged(Object sender, EventArgs e)
        {
        }
        #endregion
        #region CMB YEAR
        /// <summary>
        /// The year combo is locked to list picks as well.
        /// </summary>
        private void cmbTHREEYEAR_KeyDown(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                e.Handled = true;
        }
        private void cmbTHREEYEAR_KeyPress(Object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }
        #endregion

        /// <summary>
        /// Any key press in the challan number box hides the tooltip on that box.
        /// </summary>
        private void txtTHREECHALLANNO_KeyPress(Object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtTHREECHALLANNO);
        }


        #endregion
    }
}
