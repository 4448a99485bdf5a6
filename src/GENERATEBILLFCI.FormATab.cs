/*
 * Works the Form-A claim bill tab and the sale-entry tab of the FCI billing form. For a claim
 * number, the detail button sums the claim's trip rows into the tab's boxes and stores the gross
 * in gamountTWO, and an existing Form-A bill switches the tab to modify. The extra-charge sign and
 * percentage then pass through CALCULATEBELOWABOVETWO into gtotalTWO, and
 * CALCULATEBELOWABOVEROUNDOFFTWO rounds that into the round-off and total boxes, so the two must
 * run in that order. GETTWOPRINT reads header, footer and firm contact data and prints the saved
 * bill through a Crystal report. The shared adapter, dataset, table and connection fields are
 * reused by every query here.
 */
using CrystalDecisions.CrystalReports.Engine;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Windows.Forms;
using TRANSPORTMANAGEMENTSOFTWARE.REPORT;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLFCI : Form
    {
        /// <summary>
        /// Prints the saved Form-A bill for the claim number in txtTWOCLAIMNO. It runs three
        /// queries in turn: the header and footer settings, the firm contact details, then the bill
        /// rows. Only the last one decides whether anything prints, and the first two fill the
        /// fields passed as report parameters.
        /// </summary>
        private void GETTWOPRINT()
        {
            try
            {
                // Fixed credit text sent to the report as the SNO parameter, reassigned on every
                // print.
                sno = "Developed by TELRONO - +91-9000000000";
                string sqlCmd = @"select BILLHEADER,BILLFOOTER,OTHERINFO,IMAGEPATH,PRINTIMAGE from TELRONO_HEADERFOOTER where SUBFIRM=@SUBFIRM";
                da = new SqlDataAdapter(sqlCmd, con);
                // The header and footer row is chosen by the trimmed sub-firm combo text, so
                // switching the firm combo switches the letterhead.
                da.SelectCommand.Parameters.AddWithValue("@SUBFIRM", cmbTWOFIRM.Text.Trim());
                ds = new DataSet();
                da.Fill(ds, "TELRONO_HEADERFOOTER");
                // When several rows match, only the first row's settings are used.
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
                    // With no header row for the sub-firm, the report gets blank header texts, a
                    // fixed logo path and image printing turned off.
                    imagepath = @"C:\TMSSOFTWAREREPORTS\LOGO.jpg";
                    printimage = false;
                }


                // The contact row is matched by Organization_Name against the sub-firm combo text,
                // not against the organization field used as Firm in the bill query.
                string FIRMDATE = "select Phone_No,Mobile_No,Email_Id,TIN_No,CST_No,MSME_No,PAN_No from TELRONO_FIRM where Organization_Name=@Organization_Name";
                da = new SqlDataAdapter(FIRMDATE, con);
                da.SelectCommand.Parameters.AddWithValue("@Organization_Name", cmbTWOFIRM.Text.Trim());
                ds = new DataSet();
                da.Fill(ds, "TELRONO_ORGANIZATION");
                // With no firm row, the phone, email and tax numbers are left blank.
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
                // The INNER JOIN keeps only trip rows whose bill-to id has a party record, so a
                // bill whose party was removed prints nothing. The LEFT JOIN keeps rows even when
                // their sub-firm has no header and footer row, leaving PRINTIMAGE and LOGOIMAGE
                // null.
                string query = @"SELECT TELRONO_TRIPHISTORY.TH_ID,TELRONO_TRIPHISTORY.TH_No,TELRONO_TRIPHISTORY.TH_ARReceiptNo, TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_BiltyDate,TELRONO_TRIPHISTORY.TH_BiltyNo, TELRONO_TRIPHISTORY.TH_VehicleNo, TELRONO_TRIPHISTORY.TH_VehicleType, TELRONO_TRIPHISTORY.TH_FPartyId as MFPartyId, TELRONO_TRIPHISTORY.TH_FPartyName as MFPartyName,TELRONO_TRIPHISTORY.TH_TPartyId as MTPartyId, TELRONO_TRIPHISTORY.TH_TPartyName as MTPartyName, TELRONO_TRIPHISTORY.TH_HSNSAC,TELRONO_TRIPHISTORY.TH_Month,TELRONO_TRIPHISTORY.TH_Year,TELRONO_TRIPHISTORY.TH_FromMonth,TELRONO_TRIPHISTORY.TH_FromYear,TELRONO_TRIPHISTORY.TH_ToMonth,TELRONO_TRIPHISTORY.TH_ToYear,TELRONO_TRIPHISTORY.TH_FromWP,TELRONO_TRIPHISTORY.TH_ToWP,TELRONO_TRIPHISTORY.TH_DropLocation,TELRONO_TRIPHISTORY.TH_CLocation,TELRONO_TRIPHISTORY.TH_FLocation,TELRONO_TRIPHISTORY.TH_TLocation,TELRONO_TRIPHISTORY.TH_TMaterial,CAST(TELRONO_TRIPHISTORY.TH_BAGKG as Int) as TH_BAGKG, TELRONO_TRIPHISTORY.TH_BAG,TELRONO_TRIPHISTORY.TH_Weight,TELRONO_TRIPHISTORY.TH_KMDIST,TELRONO_TRIPHISTORY.TH_KattRate,TELRONO_TRIPHISTORY.TH_KattAmt,TELRONO_TRIPHISTORY.TH_LoadingRate,TELRONO_TRIPHISTORY.TH_LoadingAmount,TELRONO_TRIPHISTORY.TH_UnLoadingRate,TELRONO_TRIPHISTORY.TH_UnLoadingAmount,TELRONO_TRIPHISTORY.TH_GROSSAMOUNT,TELRONO_TRIPHISTORY.TH_EXTRAAL,TELRONO_TRIPHISTORY.TH_EXTRALABEL3,TELRONO_TRIPHISTORY.TH_EXTRA,TELRONO_TRIPHISTORY.TH_ROUNDOFF,TELRONO_TRIPHISTORY.TH_GROSSAMOUNTDISC,TELRONO_TRIPHISTORY.TH_TDSPER,TELRONO_TRIPHISTORY.TH_TDSAMT,TELRONO_TRIPHISTORY.TH_TDSROUNDOFF,TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_EntryType,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_GenType,TELRONO_TRIPHISTORY.TH_BillType,TELRONO_TRIPHISTORY.TH_Type,TELRONO_PARTYMASTER.PartyName,TELRONO_PARTYMASTER.Address,TELRONO_PARTYMASTER.Area,TELRONO_PARTYMASTER.City,TELRONO_PARTYMASTER.State,TELRONO_PARTYMASTER.StateCode,TELRONO_PARTYMASTER.Pincode,TELRONO_PARTYMASTER.PanNo,TELRONO_PARTYMASTER.GSTIN,TELRONO_PARTYMASTER.CustomerType,TELRONO_HEADERFOOTER.PRINTIMAGE,TELRONO_HEADERFOOTER.LOGOIMAGE FROM TELRONO_TRIPHISTORY INNER JOIN TELRONO_PARTYMASTER ON TELRONO_TRIPHISTORY.TH_BillToId=TELRONO_PARTYMASTER.PartyId LEFT JOIN TELRONO_HEADERFOOTER ON TELRONO_TRIPHISTORY.SubFirm=TELRONO_HEADERFOOTER.SUBFIRM where TELRONO_TRIPHISTORY.TH_No=@TH_No and TELRONO_TRIPHISTORY.TH_BillType=@TH_BillType and TELRONO_TRIPHISTORY.TH_Type=@TH_Type and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.SubFirm=@SubFirm and TELRONO_TRIPHISTORY.Firm=@Firm";


                da = new SqlDataAdapter(query, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", txtTWOCLAIMNO.Text.Trim());
                // These fixed bill-type and type strings must match what the bill was saved with,
                // or the query returns no rows.
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "FCI CLAIM-FORMA");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                dt = new DataTable();
                da.Fill(dt);
                // With no matching rows the method ends without printing and without any message.
                if (dt.Rows.Count > 0)
                {
                    ReportDocument Report = new ReportDocument();
                    try
                    {
                        // The path is the fixed report folder, then billformat, then the bill-type
                        // name, with no separator between them. billformat therefore works as a
                        // file-name prefix that picks the layout, and an empty billformat loads
                        // the bare FCI CLAIM-FORMA.rpt.
                        Report.Load(@"C:\TMSSOFTWAREREPORTS\" + billformat + "FCI CLAIM-FORMA" + ".rpt");
                        // The data source is attached before the parameters are set. Each
                        // parameter name below has to match a parameter defined in the loaded
                        // report file.
                        Report.SetDataSource(dt);
                        Report.SetParameterValue("FIRM", organization);
                        Report.SetParameterValue("SUBFIRM", cmbTWOFIRM.Text.Trim());
                        Report.SetParameterValue("BILLHEADER", bheader);
                        Report.SetParameterValue("BILLFOOTER", bfooter);
                        Report.SetParameterValue("OTHERINFO", otherinfo);
                        Report.SetParameterValue("IMAGEPATH", imagepath);
                        Report.SetParameterValue("PRINTIMAGE", printimage);
                        Report.SetParameterValue("PHONENO", phno);
                        Report.SetParameterValue("MOBILENO", mobno);
                        Report.SetParameterValue("EMAILID", emailid);
                        Report.SetParameterValue("FGSTINNO", gstinno);
                        Report.SetParameterValue("MSMENO", msmeno);
                        Report.SetParameterValue("PANNO", panno);
                        Report.SetParameterValue("SNO", sno);

                        // A new PrintDocument's settings name the system default printer, so the
                        // bill goes there with no print dialog.
                        PrintDocument p = new PrintDocument();
                        Report.PrintOptions.PrinterName = p.PrinterSettings.PrinterName;
                        // Prints one collated copy. A start and end page of 0 prints every page.
                        Report.PrintToPrinter(1, true, 0, 0);
                    }
                    finally
                    {
                        // This inner finally closes and disposes the report even when printing
                        // throws, and the exception still reaches the outer catch blocks.
                        Report.Close();
                        Report.Dispose();
                    }
                }
            }
            catch (SqlException sqlEX)
            {
                // SqlException is caught before the general Exception because it derives from it.
                // The two error codes keep database failures apart from report or print failures,
                // and ToString shows the stack trace as well as the message.
                MessageBox.Show(sqlEX.ToString(), "ERROR 4048", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 4052", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                // Runs on every exit, including the returns in the catch blocks above.
                con.Close();
            }
        }

        private void txtTWOCLAIMNO_KeyDown(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Typing into the claim number hides the empty or not-found tooltip left by the detail
        /// button.
        /// </summary>
        private void txtTWOCLAIMNO_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtTWOCLAIMNO);
        }

        /// <summary>
        /// Clearing the claim number and leaving the box resets the tab to a blank new entry, so no
        /// stale values remain from a claim loaded earlier.
        /// </summary>
        private void txtTWOCLAIMNO_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtTWOCLAIMNO.Text.Trim()))
            {
                txtTWOBILLTOID.Text = "";
                txtTWOBILLTONAME.Text = "";
                cmbTWOFROMMONTH.Text = "";
                cmbTWOFROMYEAR.Text = "";
                cmbTWOTOMONTH.Text = "";
                cmbTWOTOYEAR.Text = "";
                txtTWOCENTER.Text = "";
                txtTWOFROMLOCATION.Text = "";
                txtTWOMATERIAL.Text = "";
                txtTWOBAGS.Text = "";
                txtTWOWEIGHT.Text = "";
                txtTWOGAMOUNT.Text = "";
                txtTWOEXTRALABEL1.Text = "";
                txtTWOOTHCHG.Text = "";
                txtTWOTROUNDOFF.Text = "";
                txtTWOTAMOUNT.Text = "";
                // The round-off field is reset along with the boxes. gamountTWO and gtotalTWO keep
                // their old values until the next claim is loaded.
                getroundvalueTWO = 0;

                rbtnTWONEW.Checked = true;
            }
        }

        private void txtTWOCLAIMNO_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Delete is swallowed so the sign cannot be cleared from the keyboard.
        /// </summary>
        private void cmbTWOOTHCHGAL_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                e.Handled = true;
        }

        /// <summary>
        /// Every typed key is rejected, so the sign can only change by picking an item from the
        /// list.
        /// </summary>
        private void cmbTWOOTHCHGAL_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Changing the sign recomputes the adjusted total first and then its rounding, because the
        /// rounding reads gtotalTWO.
        /// </summary>
        private void cmbTWOOTHCHGAL_TextChanged(object sender, EventArgs e)
        {
            CALCULATEBELOWABOVETWO();
            CALCULATEBELOWABOVEROUNDOFFTWO();
        }

        /// <summary>
        /// Accepts digits, control keys such as backspace, and one decimal point. A second point is
        /// rejected when the trimmed text already contains one.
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
                // Anything else, such as letters or a minus sign, is dropped before it reaches the
                // box.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Each edit of the percentage runs the same two calculations in the same order as a change
        /// of sign.
        /// </summary>
        private void txtTWOEXTRALABEL1_TextChanged(object sender, EventArgs e)
        {
            CALCULATEBELOWABOVETWO();
            CALCULATEBELOWABOVEROUNDOFFTWO();
        }

        /// <summary>
        /// Applies the extra-charge percentage to the claim's gross in gamountTWO. For example,
        /// with a gross of 10000 and 2.5 percent, the other-charge box shows 250.00, and gtotalTWO
        /// becomes 10250 with "+" or 9750 with any other sign text. An empty percentage leaves
        /// gtotalTWO equal to the gross.
        /// </summary>
        private void CALCULATEBELOWABOVETWO()
        {
            try
            {
                // The other-charge box always shows the unsigned charge; the sign only affects
                // gtotalTWO. An empty percentage shows 0.
                txtTWOOTHCHG.Text = (string.IsNullOrEmpty(txtTWOEXTRALABEL1.Text.Trim()) ? "0" : string.IsNullOrEmpty(gamountTWO.ToString()) ? "0" : (gamountTWO * Convert.ToDouble(txtTWOEXTRALABEL1.Text.Trim()) / 100).ToString("0.00"));
                gtotalTWO = (string.IsNullOrEmpty(txtTWOEXTRALABEL1.Text.Trim()) ? string.IsNullOrEmpty(gamountTWO.ToString()) ? 0 : gamountTWO : string.IsNullOrEmpty(gamountTWO.ToString()) ? 0 : cmbTWOOTHCHGAL.Text.Trim() == "+" ? gamountTWO + gamountTWO * Convert.ToDouble(txtTWOEXTRALABEL1.Text.Trim()) / 100 : gamountTWO - gamountTWO * Convert.ToDouble(txtTWOEXTRALABEL1.Text.Trim()) / 100);
            }
            catch { }
        }

        /// <summary>
        /// Rounds gtotalTWO according to valuetype and the threshold roundvalue, both compared
        /// against the paise as a whole number from 0 to 99. The result goes into subtotalTWO, and
        /// the signed adjustment goes into getroundvalueTWO. For example, with roundvalue 50 under
        /// "Both", 1234.37 becomes 1234 with -0.37, and 1234.62 becomes 1235 with 0.38.
        /// </summary>
        private void CALCULATEBELOWABOVEROUNDOFFTWO()
        {
            try
            {
                // Formatting to two decimals first means the part after the point is always two
                // digits. That makes 1234.5 read as 50 paise, not 5.
                string[] word = gtotalTWO.ToString("0.00").Split('.');
                valuesTWO = Convert.ToDouble(word[1]);

                // A whole amount needs no rounding in any mode.
                if (valuesTWO == 0)
                {
                    subtotalTWO = Convert.ToDouble(word[0]);
                    getroundvalueTWO = 0;

                }
                else if (valuetype == "Low")
                {
                    // "Low" only rounds down: paise below the threshold are dropped, and at or
                    // above it the amount is kept unrounded.
                    if (valuesTWO < roundvalue)
                    {
                        subtotalTWO = Math.Floor(gtotalTWO);
                        getroundvalueTWO = (-valuesTWO / 100);
                    }
                    else
                    {
                        subtotalTWO = gtotalTWO;
                        getroundvalueTWO = 0;
                    }
                }
                else if (valuetype == "Both")
                {
                    // "Both" always rounds, down below the threshold and up at or above it.
                    if (valuesTWO < roundvalue)
                    {
                        subtotalTWO = Math.Floor(gtotalTWO);
                        getroundvalueTWO = (-valuesTWO / 100);
                    }
                    else
                    {
                        subtotalTWO = Math.Ceiling(gtotalTWO);
                        // The adjustment is what is added to reach the next whole unit, for
                        // example 100 - 62 = 38 paise, giving 0.38.
                        getroundvalueTWO = ((100 - valuesTWO) / 100);
                    }
                }
                else if (valuetype == "High")
                {
                    // "High" only rounds up, and only at or above the threshold. Below it the
                    // amount is kept unrounded.
                    if (valuesTWO >= roundvalue)
                    {
                        subtotalTWO = Math.Ceiling(gtotalTWO);
                        getroundvalueTWO = ((100 - valuesTWO) / 100);
                    }
                    else
                    {
                        subtotalTWO = gtotalTWO;
                        getroundvalueTWO = 0;
                    }
                }
                else
                {
                    // Any other valuetype, including an empty one, disables rounding.
                    subtotalTWO = gtotalTWO;
                    getroundvalueTWO = 0;
                }
                // The boxes are written only when no exception occurred earlier; a failure leaves
                // both boxes as they were.
                txtTWOTROUNDOFF.Text = getroundvalueTWO.ToString("0.00");
                txtTWOTAMOUNT.Text = subtotalTWO.ToString("0.00");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loads a completed claim by number, then looks for a Form-A bill already saved under the
        /// same number. If one exists, the tab switches to modify and its sign and percentage are
        /// loaded.
        /// </summary>
        private void btnCLAIMDETAIL_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty claim number shows a tooltip and stops here without querying the
                // database.
                if (string.IsNullOrEmpty(txtTWOCLAIMNO.Text.Trim()))
                {
                    toolTip.ToolTipTitle = "EMPTY";
                    toolTip.Show("CLAIM/BILL NO. SHOULDN'T EMPTY", txtTWOCLAIMNO);
                    txtTWOCLAIMNO.Focus();
                }
                else
                {
                    // The tab starts in new mode and switches to modify below only if a saved bill
                    // is found.
                    rbtnTWONEW.Checked = true;
                    // Bags, weight and gross are summed across the claim's trip rows, and every
                    // other selected column is grouped. Rows that differ in any grouped column
                    // give separate result rows, and only the first one is shown.
                    string sqlcmd = @"select TH_Prefix,TH_Date,TH_BillToId,TH_BillToName,TH_FromMonth,TH_FromYear,TH_ToMonth,TH_ToYear,TH_DropLocation,TH_CLocation,TH_FLocation,TH_TMaterial,SUM(TH_BAG) as TH_BAG,SUM(TH_Weight) as TH_Weight,SUM(TH_GROSSAMOUNT) as TH_GROSSAMOUNT,TH_TDSROUNDOFF,TH_AMOUNT,TH_EntryType,TH_TripType,TH_GenType from TELRONO_TRIPHISTORY where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm group by TH_Prefix,TH_Date,TH_BillToId,TH_BillToName,TH_FromMonth,TH_FromYear,TH_ToMonth,TH_ToYear,TH_DropLocation,TH_CLocation,TH_FLocation,TH_TMaterial,TH_TDSROUNDOFF,TH_AMOUNT,TH_EntryType,TH_TripType,TH_GenType";
                    da = new SqlDataAdapter(sqlcmd, con);
                    da.SelectCommand.Parameters.AddWithValue("@TH_No", txtTWOCLAIMNO.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "FCI MDM-CLAIM");
                    da.SelectCommand.Parameters.AddWithValue("@TH_Type", "CLAIM");
                    da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                    ds = new DataSet();
                    da.Fill(ds, "TELRONO_TRIPHISTORY");
                    if (ds.Tables["TELRONO_TRIPHISTORY"].Rows.Count > 0)
                    {
                        seriesprefixtwo = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_Prefix"].ToString();
                        dateTwoEntry.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_Date"].ToString();
                        txtTWOBILLTOID.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_BillToId"].ToString();
                        txtTWOBILLTONAME.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_BillToName"].ToString();
                        cmbTWOFROMMONTH.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_FromMonth"].ToString();
                        cmbTWOFROMYEAR.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_FromYear"].ToString();
                        cmbTWOTOMONTH.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_ToMonth"].ToString();
                        cmbTWOTOYEAR.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_ToYear"].ToString();
                        txtTWOCENTER.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_CLocation"].ToString();
                        txtTWOFROMLOCATION.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_FLocation"].ToString();
                        txtTWOMATERIAL.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_TMaterial"].ToString();
                        txtTWOBAGS.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_BAG"].ToString();
                        txtTWOWEIGHT.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_Weight"].ToString();
                        txtTWOGAMOUNT.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_GROSSAMOUNT"].ToString();
                        // The gross is kept as a number because the extra-charge calculation reads
                        // gamountTWO, not the gross text box.
                        gamountTWO = Convert.ToDouble(ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_GROSSAMOUNT"].ToString());
                        txtTWOTROUNDOFF.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_TDSROUNDOFF"].ToString();
                        txtTWOTAMOUNT.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_AMOUNT"].ToString();
                        cmbTWOENTRYTYPE.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_EntryType"].ToString();
                        cmbTWOTRIPTYPE.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_TripType"].ToString();
                        cmbTWOTYPE.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_GenType"].ToString();

                        // Uses the same claim number but with the Form-A bill type, the BILL type
                        // and completed status, to find an earlier saved bill.
                        string sqlcmdTWO = @"select TH_EXTRAAL,TH_EXTRALABEL3,TH_TDSROUNDOFF,TH_AMOUNT from TELRONO_TRIPHISTORY where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm group by TH_EXTRAAL,TH_EXTRALABEL3,TH_TDSROUNDOFF,TH_AMOUNT";
                        da = new SqlDataAdapter(sqlcmdTWO, con);
                        da.SelectCommand.Parameters.AddWithValue("@TH_No", txtTWOCLAIMNO.Text.Trim());
                        da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "FCI CLAIM-FORMA");
                        da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                        da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                        da.SelectCommand.Parameters.AddWithValue("@Session", session);
                        da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                        da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                        dsBILLINFO = new DataSet();
                        da.Fill(dsBILLINFO, "TELRONO_TRIPHISTORY");
                        if (dsBILLINFO.Tables["TELRONO_TRIPHISTORY"].Rows.Count > 0)
                        {
                            rbtnTWOMODIFY.Checked = true;
                            // Setting the sign and then the percentage fires their TextChanged
                            // handlers, so the totals are recalculated as each one is loaded.
                            cmbTWOOTHCHGAL.Text = dsBILLINFO.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_EXTRAAL"].ToString();
                            txtTWOEXTRALABEL1.Text = dsBILLINFO.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_EXTRALABEL3"].ToString();
                            txtTWOTROUNDOFF.Text = dsBILLINFO.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_TDSROUNDOFF"].ToString();
                            txtTWOTAMOUNT.Text = dsBILLINFO.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_AMOUNT"].ToString();
                        }


                        // This final recalculation replaces the round-off and total loaded above
                        // with values worked out from the current gross, sign and percentage. It
                        // also fills them for a claim that has no saved bill yet.
                        CALCULATEBELOWABOVETWO();
                        CALCULATEBELOWABOVEROUNDOFFTWO();
                        // Focus moves to the sign, the first thing the user sets for a new bill.
                        cmbTWOOTHCHGAL.Focus();
                    }
                    else
                    {
                        toolTip.ToolTipTitle = "EMPTY";
                        toolTip.Show("CLAIM/BILL NO. DOESN'T EXIST", txtTWOCLAIMNO);
                        txtTWOCLAIMNO.Text = "";
                        txtTWOCLAIMNO.Focus();
                    }
                }
            }
            catch (SqlException sqlEX)
            {
                MessageBox.Show(sqlEX.Message);
                return;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            finally
            {
                con.Close();
            }
        }

        private void rbtnTHREENEW_CheckedChanged(object sender, EventArgs e)
        {
            // A bill loaded for modify leaves the grid bound; New unbinds it so lines can be added.
            if (rbtnTHREENEW.Checked == true)
            {
                // The totals and the count are recalculated after clearing, so the summary boxes
                // match the empty grid.
                dgvFCISALE.DataSource = null; dgvFCISALE.Rows.Clear(); GETTOTALTHREE(); GETGTCOUNTTHREE();
            }
        }

        private void rbtnTHREEMODIFY_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Delete is swallowed, as with the sign combo, so the firm cannot be cleared from the
        /// keyboard.
        /// </summary>
        private void cmbTHREEFIRM_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                e.Handled = true;
        }

        /// <summary>
        /// Rejects every typed key, so the firm can only be picked from the list.
        /// </summary>
        private void cmbTHREEFIRM_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// A change of firm hides and unbinds every lookup grid and clears the sale grid and all
        /// entry boxes. This stops data loaded under the previous firm from being saved against the
        /// new one.
        /// </summary>
        private void cmbTHREEFIRM_TextChanged(object sender, EventArgs e)
        {
            dgvThreeBillToList.DataSource = null;
            dgvThreeBillToList.Visible = false;


            dgvThreeCenter.DataSource = null;
            dgvThreeCenter.Visible = false;


            dgvThreeDepot.DataSource = null;
            dgvThreeDepot.Visible = false;

            dgvThreeMaterialList.DataSource = null;
            dgvThreeMaterialList.Visible = false;


            // The DataSource is cleared before Rows.Clear, the same order used by the New radio
            // handler.
            dgvFCISALE.DataSource = null;
            dgvFCISALE.Rows.Clear();

            txtTHREEBILLNO.Text = "";
            txtTHREEBILLTOID.Text = "";
            txtTHREEBILLTONAME.Text = "";
            cmbTHREEMONTH.Text = "";
            cmbTHREEYEAR.Text = "";
            txtTHREECENTER.Text = "";
            txtTHREEMATERIAL.Text = "";
            txtTHREEDEPOTNAME.Text = "";
            txtTHREEDESPATCHEDBAGS.Text = "";
            txtTHREEDESPATCHEDQTY.Text = "";
            txtTHREERECEIVEDBAGS.Text = "";
            txtTHREERECEIVEDQTY.Text = "";
            txtTHREETAMOUNT.Text = "";
            // obuid is cleared together with the boxes.
            obuid = "";

            // Recounts and retotals the now empty grid so the summary boxes show zero, not the
            // previous firm's figures.
            GETGTCOUNTTHREE();
            GETTOTALTHREE();
        }

        private void txtTHREEBILLNO_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void txtTHREEBILLNO_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtTHREEBILLNO);
        }

        /// <summary>
        /// Leaving the bill number box passes the trimmed number to PassOneBillNo. An empty box
        /// passes nothing.
        /// </summary>
        private void txtTHREEBILLNO_Leave(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtTHREEBILLNO.Text.Trim()))
            {
                PassOneBillNo(txtTHREEBILLNO.Text.Trim().ToString());
            }
        }

        private void txtTHREEBILLNO_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the search form for sale-entry bills, limited to the current session, the selected
        /// firm combo and the organization.
        /// </summary>
        private void pbTHREEBILLHELP_Click(object sender, EventArgs e)
        {
            helptext = "Billing History Profile FCI SALE-ENTRY";

            SEARCHFORM Ps = new SEARCHFORM(this);
            Ps.TXTPGBTYPESUBFMDATA(helptext, "FCI SALE-ENTRY", session, cmbTHREEFIRM, organization);
            // Setting Owner keeps the search form above this one. Show does not block, so the user
            // can go on working while it is open.
            Ps.Owner = this;
            Ps.Show();
        }

        /// <summary>
        /// The viewer opens only in modify mode, when a saved bill is loaded. In new mode the click
        /// does nothing.
        /// </summary>
        private void pbTHREESHOW_Click(object sender, EventArgs e)
        {
            if (rbtnTHREEMODIFY.Checked)
            {
                BILLPRINTFORM BPF = new BILLPRINTFORM();
                BPF.TRIPCFTDATA(txtTHREEBILLNO, txtTHREEBILLTOID, txtTHREEBILLTONAME, cmbTHREEENTRYTYPE, cmbTHREETRIPTYPE, cmbTHREETYPE, "FCI SALE-ENTRY", billformat, session, cmbTHREEFIRM, organization);
                BPF.Show();
            }
        }

        /// <summary>
        /// Printing is allowed only in modify mode. In new mode the click does nothing.
        /// </summary>
        private void pbTHREEPRINT_Click(object sender, EventArgs e)
        {
            if (rbtnTHREEMODIFY.Checked)
            {
                GETTHREEPRINT();
            }
        }
    }
}
