/*
 * Prints one FCI MDM claim bill through a Crystal Reports template and handles the keys, challan
 * lookup and arithmetic on the single-claim entry tab. Printing reads the selected sub-firm's bill
 * header and footer settings and the firm's contact and tax numbers into form fields, then loads
 * the claim's trip rows and passes both to the report. Leaving the challan box checks whether that
 * challan already sits on a bill or claim, then refuses it, fills the trip fields from the stored
 * trip, or resets them. Bags times bag weight gives the weight, and weight times rate gives the
 * amount and gross amount. The methods share the form's connection, adapter, dataset, table,
 * command and reader fields, so each query replaces the previous one's results.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using CrystalDecisions.CrystalReports.Engine;
using GC = ClosedXML.Excel.XLColor;
using System.Speech.Synthesis;
using Guna.UI2.WinForms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLFCI : Form
    {
        /// <summary>
        /// Runs three queries on the shared connection and prints the claim named in txtONECLAIMNO.
        /// The adapters open and close the connection themselves when it is closed, so no explicit
        /// Open is needed here. Any failure ends in a message box rather than an exception.
        /// </summary>
        private void GETONEPRINT()
        {
            try
            {
                // This fixed text is passed to the report as its SNO parameter.
                sno = "Developed by TELRONO - 555-0100";

                // Looks up the header and footer settings for the sub-firm chosen in cmbONEFIRM.
                // Only the first matching row is used.
                string firnso = "select BILLHEADER,BILLFOOTER,OTHERINFO,IMAGEPATH,PRINTIMAGE from TELRONO_HEADERFOOTER where SUBFIRM=@SUBFIRM";
                da = new SqlDataAdapter(firnso, con);
                da.SelectCommand.Parameters.AddWithValue("@SUBFIRM", cmbONEFIRM.Text.Trim());
                ds = new DataSet();
                da.Fill(ds, "TELRONO_HEADERFOOTER");
                if (ds.Tables["TELRONO_HEADERFOOTER"].Rows.Count > 0)
                {
                    bheader = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["BILLHEADER"].ToString();
                    bfooter = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["BILLFOOTER"].ToString();
                    otherinfo = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["OTHERINFO"].ToString();
                    imagepath = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["IMAGEPATH"].ToString();
                    // Convert.ToBoolean cannot convert a database NULL, so a NULL PRINTIMAGE ends
                    // in the general catch below with the ERROR 1260 message.
                    printimage = Convert.ToBoolean(ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["PRINTIMAGE"]);
                }
                else
                {
                    // Without a settings row, every header value gets a default: empty texts, a
                    // fixed logo path and image printing turned off. The report therefore always
                    // receives a value for each of these parameters.
                    bheader = "";
                    bfooter = "";
                    otherinfo = "";
                    imagepath = @"C:\TMSSOFTWAREREPORTS\LOGO.jpg";
                    printimage = false;
                }

                // The firm's contact and tax details are matched on Organization_Name using the
                // sub-firm combo text, not the organization field. The DataSet table name here is
                // only a local label for the result.
                string org = "select Phone_No,Mobile_No,Email_Id,TIN_No,CST_No,MSME_No,PAN_No from TELRONO_FIRM where Organization_Name=@Organization_Name";
                da = new SqlDataAdapter(org, con);
                da.SelectCommand.Parameters.AddWithValue("@Organization_Name", cmbONEFIRM.Text.Trim());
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
                    // The chained assignment clears all seven contact fields at once when the firm
                    // is not found.
                    phno = mobno = emailid = gstinno = cstno = msmeno = panno = "";
                }

                // Selects the claim's trip rows for the claim number, bill type "FCI MDM-CLAIM",
                // type "CLAIM", session, sub-firm and firm. The inner join drops trips whose
                // bill-to party has no party row, and the left join keeps trips that have no
                // header row. TH_BAGKG is cast to Int, which drops its fraction. Rows sort
                // naturally by bilty number: first by the text before the first digit, then by the
                // first run of digits as an integer. For "AB12", the prefix is "AB" and the run is
                // SUBSTRING from 3 with length 4-3+1, giving 12, so "AB9" prints before "AB12".
                string lsgst = "SELECT TELRONO_TRIPHISTORY.TH_ID,TELRONO_TRIPHISTORY.TH_No,TELRONO_TRIPHISTORY.TH_ARReceiptNo, TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_BiltyDate,TELRONO_TRIPHISTORY.TH_BiltyNo, TELRONO_TRIPHISTORY.TH_VehicleNo, TELRONO_TRIPHISTORY.TH_VehicleType, TELRONO_TRIPHISTORY.TH_FPartyId as MFPartyId, TELRONO_TRIPHISTORY.TH_FPartyName as MFPartyName,TELRONO_TRIPHISTORY.TH_TPartyId as MTPartyId, TELRONO_TRIPHISTORY.TH_TPartyName as MTPartyName, TELRONO_TRIPHISTORY.TH_HSNSAC,TELRONO_TRIPHISTORY.TH_FromMonth,TELRONO_TRIPHISTORY.TH_FromYear,TELRONO_TRIPHISTORY.TH_ToMonth,TELRONO_TRIPHISTORY.TH_ToYear,TELRONO_TRIPHISTORY.TH_Month,TELRONO_TRIPHISTORY.TH_Year,TELRONO_TRIPHISTORY.TH_FromWP,TELRONO_TRIPHISTORY.TH_ToWP,TELRONO_TRIPHISTORY.TH_DropLocation,TELRONO_TRIPHISTORY.TH_CLocation,TELRONO_TRIPHISTORY.TH_FLocation,TELRONO_TRIPHISTORY.TH_TLocation,TELRONO_TRIPHISTORY.TH_TMaterial,CAST(TELRONO_TRIPHISTORY.TH_BAGKG as Int) as TH_BAGKG, TELRONO_TRIPHISTORY.TH_BAG,TELRONO_TRIPHISTORY.TH_Weight,TELRONO_TRIPHISTORY.TH_KMDIST,TELRONO_TRIPHISTORY.TH_KattRate,TELRONO_TRIPHISTORY.TH_KattAmt,TELRONO_TRIPHISTORY.TH_LoadingRate,TELRONO_TRIPHISTORY.TH_LoadingAmount,TELRONO_TRIPHISTORY.TH_UnLoadingRate,TELRONO_TRIPHISTORY.TH_UnLoadingAmount,TELRONO_TRIPHISTORY.TH_GROSSAMOUNT,TELRONO_TRIPHISTORY.TH_EXTRAAL,TELRONO_TRIPHISTORY.TH_EXTRALABEL3,TELRONO_TRIPHISTORY.TH_EXTRA,TELRONO_TRIPHISTORY.TH_ROUNDOFF,TELRONO_TRIPHISTORY.TH_GROSSAMOUNTDISC,TELRONO_TRIPHISTORY.TH_TDSPER,TELRONO_TRIPHISTORY.TH_TDSAMT,TELRONO_TRIPHISTORY.TH_TDSROUNDOFF,TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_EntryType,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_GenType,TELRONO_TRIPHISTORY.TH_BillType,TELRONO_TRIPHISTORY.TH_Type,TELRONO_PARTYMASTER.PartyName,TELRONO_PARTYMASTER.Address,TELRONO_PARTYMASTER.Area,TELRONO_PARTYMASTER.City,TELRONO_PARTYMASTER.State,TELRONO_PARTYMASTER.StateCode,TELRONO_PARTYMASTER.Pincode,TELRONO_PARTYMASTER.PanNo,TELRONO_PARTYMASTER.GSTIN,TELRONO_PARTYMASTER.CustomerType,TELRONO_HEADERFOOTER.PRINTIMAGE,TELRONO_HEADERFOOTER.LOGOIMAGE FROM TELRONO_TRIPHISTORY INNER JOIN TELRONO_PARTYMASTER ON TELRONO_TRIPHISTORY.TH_BillToId=TELRONO_PARTYMASTER.PartyId LEFT JOIN TELRONO_HEADERFOOTER ON TELRONO_TRIPHISTORY.SubFirm=TELRONO_HEADERFOOTER.SUBFIRM where TELRONO_TRIPHISTORY.TH_No=@TH_No and TELRONO_TRIPHISTORY.TH_BillType=@TH_BillType and TELRONO_TRIPHISTORY.TH_Type=@TH_Type and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.SubFirm=@SubFirm and TELRONO_TRIPHISTORY.Firm=@Firm order by LEFT(TELRONO_TRIPHISTORY.TH_BiltyNo,PATINDEX('%[0-9]%',TELRONO_TRIPHISTORY.TH_BiltyNo + '0')-1), CONVERT(INT,SUBSTRING(TELRONO_TRIPHISTORY.TH_BiltyNo, PATINDEX('%[0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo), PATINDEX('%[0-9][^0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo + 't') - PATINDEX('%[0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo) + 1))";
                da = new SqlDataAdapter(lsgst, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", txtONECLAIMNO.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "FCI MDM-CLAIM");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "CLAIM");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                dt = new DataTable();
                da.Fill(dt);

                // When the claim has no rows, nothing is printed and no message is shown.
                if (dt.Rows.Count > 0)
                {
                    CrystalDecisions.CrystalReports.Engine.ReportDocument cryRpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                    try
                    {
                        // The template path is the fixed folder plus the billformat prefix plus
                        // "FCI MDM-CLAIM.rpt". With billformat "X", it loads
                        // C:\TMSSOFTWAREREPORTS\XFCI MDM-CLAIM.rpt.
                        cryRpt.Load(@"C:\TMSSOFTWAREREPORTS\" + billformat + "FCI MDM-CLAIM.rpt");
                        cryRpt.SetDataSource(dt);
                        // The parameter names must match the parameters defined in the loaded
                        // template, or SetParameterValue throws.
                        cryRpt.SetParameterValue("FIRM", organization);
                        cryRpt.SetParameterValue("SUBFIRM", cmbONEFIRM.Text.Trim());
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
                        // A new PrintDocument carries the default printer's settings, so the
                        // report goes to the default printer.
                        System.Drawing.Printing.PrintDocument pdoc = new System.Drawing.Printing.PrintDocument();
                        cryRpt.PrintOptions.PrinterName = pdoc.PrinterSettings.PrinterName;
                        // Prints one collated copy. Start and end pages of 0 print every page.
                        cryRpt.PrintToPrinter(1, true, 0, 0);
                    }
                    finally
                    {
                        // The report is closed and disposed, also when printing fails, to release
                        // the loaded template.
                        cryRpt.Close();
                        cryRpt.Dispose();
                    }
                }
            }
            catch (SqlException se)
            {
                // Different titles separate database errors (1256) from all other errors (1260).
                // Both show the full exception text.
                MessageBox.Show(se.ToString(), "ERROR 1256", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 1260", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Closing an already closed connection does nothing, so this is harmless when only
                // the adapters used it.
                con.Close();
            }
        }

        /// <summary>
        /// Turns each typed character into its upper-case form (current culture) before the combo
        /// receives it.
        /// </summary>
        private void cmbONEENTRYTYPE_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = e.KeyChar.ToString().ToUpper()[0];
        }

        /// <summary>
        /// In new-entry mode, changing the entry type empties the claim grid and recomputes the
        /// totals and counts. The grid is unbound first because a DataGridView refuses Rows.Clear
        /// while it has a DataSource.
        /// </summary>
        private void cmbONEENTRYTYPE_TextChanged(object sender, EventArgs e)
        {
            if (rbtnONENEW.Checked == true)
            {
                dgvFCIMDMCLAIM.DataSource = null;
                dgvFCIMDMCLAIM.Rows.Clear();
                GETTOTALONE();
                GETGTCOUNTONE();
            }
        }

        /// <summary>
        /// Blocking Delete here and every character in KeyPress makes this combo selection-only.
        /// </summary>
        private void cmbONETRIPTYPE_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }

        private void cmbONETRIPTYPE_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Same reset as for the entry type: in new-entry mode, a new trip type clears the grid and
        /// recomputes the totals and counts.
        /// </summary>
        private void cmbONETRIPTYPE_TextChanged(object sender, EventArgs e)
        {
            if (rbtnONENEW.Checked == true)
            {
                dgvFCIMDMCLAIM.DataSource = null;
                dgvFCIMDMCLAIM.Rows.Clear();
                GETTOTALONE();
                GETGTCOUNTONE();
            }
        }

        /// <summary>
        /// Together with the KeyPress handler below, this blocks Delete and all typed characters,
        /// so the type can only be picked from the list.
        /// </summary>
        private void cmbONETYPE_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }

        private void cmbONETYPE_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void cmbONETYPE_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The from-year combo is selection-only, just like the other combos above.
        /// </summary>
        private void cmbONEFROMYEAR_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }

        private void cmbONEFROMYEAR_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// The to-year combo is also selection-only: Delete and every typed character are
        /// discarded.
        /// </summary>
        private void cmbONETOYEAR_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }

        private void cmbONETOYEAR_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Hides any challan tooltip as soon as the user types again.
        /// </summary>
        private void txtONECHALLANNO_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtONECHALLANNO);
        }

        /// <summary>
        /// Checks the challan number when focus leaves the box. An empty challan clears the trip
        /// fields. An empty claim number stops the lookup and moves focus to the claim box.
        /// Otherwise the challan is checked against existing bills and claims before the trip
        /// details are copied into the form.
        /// </summary>
        private void txtONECHALLANNO_Leave(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtONECHALLANNO.Text.Trim()))
                {
                    if (string.IsNullOrEmpty(txtONECLAIMNO.Text.Trim()))
                    {
                        toolTip.ToolTipTitle = "EMPTY";
                        toolTip.Show("CLAIM NO. SHOULD NOT EMPTY", txtONECLAIMNO);
                        txtONECLAIMNO.Focus();
                    }
                    else
                    {
                        // The reader needs an open connection. Only HasRows is used, and the
                        // connection is closed right away so that the later Fill calls on the same
                        // connection are not blocked by a reader that is still open.
                        con.Open();
                        // Looks for a completed (status "C") bill or claim that already carries
                        // this challan as its bilty number, with the same entry type, trip type
                        // and generation type, in this session and firm, under any sub-firm.
                        string sel = "select TH_No from TELRONO_TRIPHISTORY where TH_BiltyNo=@TH_BiltyNo and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and (TH_Type=@TH_Type or TH_Type=@TH_Type1) and TH_THStatus=@TH_THStatus and Session=@Session and Firm=@Firm";
                        cmd = new SqlCommand(sel, con);
                        cmd.Parameters.AddWithValue("@TH_BiltyNo", txtONECHALLANNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@TH_ENTRYTYPE", cmbONEENTRYTYPE.Text.Trim());
                        cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                        cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                        cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                        cmd.Parameters.AddWithValue("@TH_Type1", "CLAIM");
                        cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", organization);
                        reader = cmd.ExecuteReader();
                        bool exists = reader != null && reader.HasRows == true;
                        con.Close();

                        if (exists)
                        {
                            // Repeats the search to fetch the owning invoice number and sub-firm.
                            // Only the first row is read.
                            string sl = "select TH_No,SubFirm from TELRONO_TRIPHISTORY where TH_BiltyNo=@TH_BiltyNo and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and (TH_Type=@TH_Type or TH_Type=@TH_Type1) and TH_THStatus=@TH_THStatus and Session=@Session and Firm=@Firm";
                            da = new SqlDataAdapter(sl, con);
                            da.SelectCommand.Parameters.AddWithValue("@TH_BiltyNo", txtONECHALLANNO.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_ENTRYTYPE", cmbONEENTRYTYPE.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                            da.SelectCommand.Parameters.AddWithValue("@TH_Type1", "CLAIM");
                            da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                            da.SelectCommand.Parameters.AddWithValue("@Session", session);
                            da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                            ds = new DataSet();
                            da.Fill(ds, "TELRONO_TRIPHISTORY");
                            if (ds.Tables["TELRONO_TRIPHISTORY"].Rows.Count > 0)
                            {
                                gbillno = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_No"].ToString();
                                gsubfirm = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["SubFirm"].ToString();
                                // If the challan already belongs to the claim being entered, its
                                // trip details are reloaded for editing. A different invoice
                                // number means the challan is taken, and the user sees which
                                // invoice and sub-firm hold it.
                                if (gbillno.Equals(txtONECLAIMNO.Text.Trim()))
                                {
                                    // Fetches the source trip by challan number, entry type, trip
                                    // type, a type taken from cmbONETYPE, status "C", session and
                                    // firm values. Whole quantities come back without decimals,
                                    // and other values come back with two decimals, padded by STR
                                    // to 15 characters. For example, 50 gives "50" and 50.5 gives
                                    // "         50.50".
                                    string cl = "select TH_Date,TH_VehicleNo,TH_VehicleType,TH_CLocation,TH_FLocation,TH_TLocation,TH_TMaterial,CASE WHEN TH_BAGKG = FLOOR(TH_BAGKG) THEN CAST(CAST(TH_BAGKG AS INT) AS VARCHAR) ELSE CAST(STR(TH_BAGKG, 15, 2) AS VARCHAR) END AS TH_BAGKG,CASE WHEN TH_BAG = FLOOR(TH_BAG) THEN CAST(CAST(TH_BAG AS INT) AS VARCHAR) ELSE CAST(STR(TH_BAG, 15, 2) AS VARCHAR) END AS TH_BAG,TH_WEIGHT,CASE WHEN TH_ACTKM = FLOOR(TH_ACTKM) THEN CAST(CAST(TH_ACTKM AS INT) AS VARCHAR) ELSE CAST(STR(TH_ACTKM, 15, 2) AS VARCHAR) END AS TH_ACTKM from TELRONO_TRIPHISTORY where TH_ChallanNo=@TH_ChallanNo and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                                    da = new SqlDataAdapter(cl, con);
                                    da.SelectCommand.Parameters.AddWithValue("@TH_ChallanNo", txtONECHALLANNO.Text.Trim());
                                    da.SelectCommand.Parameters.AddWithValue("@TH_ENTRYTYPE", cmbONEENTRYTYPE.Text.Trim());
                                    da.SelectCommand.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                    da.SelectCommand.Parameters.AddWithValue("@TH_Type", cmbONETYPE.Text.Trim());
                                    da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                                    da.SelectCommand.Parameters.AddWithValue("@SubFirm", organization);
                                    da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                                    ds = new DataSet();
                                    da.Fill(ds, "TELRONO_TRIPHISTORY");
                                    if (ds.Tables["TELRONO_TRIPHISTORY"].Rows.Count > 0)
                                    {
                                        // Only the first matching trip fills the fields. If none
                                        // matches, the fields keep their earlier values.
                                        dateOneBilty.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_Date"].ToString();
                                        txtONEVEHICLENO.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_VehicleNo"].ToString();
                                        txtONEVEHICLETYPE.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_VehicleType"].ToString();
                                        txtONECENTER.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_CLocation"].ToString();
                                        txtONEFROMLOCATION.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_FLocation"].ToString();
                                        txtONETOLOCATION.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_TLocation"].ToString();
                                        txtONEMATERIAL.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_TMaterial"].ToString();
                                        txtONEBAGKG.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_BAGKG"].ToString();
                                        txtONEBAGS.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_BAG"].ToString();
                                        txtONEWEIGHT.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_WEIGHT"].ToString();
                                        txtONEDISTKM.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_ACTKM"].ToString();
                                    }
                                }
                                else
                                {
                                    // Focus returns to the challan box with its text selected so
                                    // the user can replace it.
                                    MessageBox.Show("CHALLAN NO. ALREADY EXIST IN AN INVOICE NO.  -- " + gbillno + " ON FIRM " + gsubfirm);
                                    txtONECHALLANNO.Focus(); txtONECHALLANNO.SelectAll();
                                }
                            }
                        }
                        else
                        {
                            // This is the same trip lookup as above, with one more condition: the
                            // trip must have an empty or NULL TH_CTB. When no trip qualifies, the
                            // user is told the challan cannot be claimed.
                            string cl = "select TH_Date,TH_VehicleNo,TH_VehicleType,TH_CLocation,TH_FLocation,TH_TLocation,TH_TMaterial,CASE WHEN TH_BAGKG = FLOOR(TH_BAGKG) THEN CAST(CAST(TH_BAGKG AS INT) AS VARCHAR) ELSE CAST(STR(TH_BAGKG, 15, 2) AS VARCHAR) END AS TH_BAGKG,CASE WHEN TH_BAG = FLOOR(TH_BAG) THEN CAST(CAST(TH_BAG AS INT) AS VARCHAR) ELSE CAST(STR(TH_BAG, 15, 2) AS VARCHAR) END AS TH_BAG,TH_WEIGHT,CASE WHEN TH_ACTKM = FLOOR(TH_ACTKM) THEN CAST(CAST(TH_ACTKM AS INT) AS VARCHAR) ELSE CAST(STR(TH_ACTKM, 15, 2) AS VARCHAR) END AS TH_ACTKM from TELRONO_TRIPHISTORY where TH_ChallanNo=@TH_ChallanNo and isNULL(TH_CTB,'')='' and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            da = new SqlDataAdapter(cl, con);
                            da.SelectCommand.Parameters.AddWithValue("@TH_ChallanNo", txtONECHALLANNO.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_ENTRYTYPE", cmbONEENTRYTYPE.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_Type", cmbONETYPE.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                            da.SelectCommand.Parameters.AddWithValue("@Session", session);
                            da.SelectCommand.Parameters.AddWithValue("@SubFirm", organization);
                            da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                            ds = new DataSet();
                            da.Fill(ds, "TELRONO_TRIPHISTORY");
                            if (ds.Tables["TELRONO_TRIPHISTORY"].Rows.Count > 0)
                            {
                                dateOneBilty.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_Date"].ToString();
                                txtONEVEHICLENO.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_VehicleNo"].ToString();
                                txtONEVEHICLETYPE.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_VehicleType"].ToString();
                                txtONECENTER.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_CLocation"].ToString();
                                txtONEFROMLOCATION.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_FLocation"].ToString();
                                txtONETOLOCATION.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_TLocation"].ToString();
                                txtONEMATERIAL.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_TMaterial"].ToString();
                                txtONEBAGKG.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_BAGKG"].ToString();
                                txtONEBAGS.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_BAG"].ToString();
                                txtONEWEIGHT.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_WEIGHT"].ToString();
                                txtONEDISTKM.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_ACTKM"].ToString();
                            }
                            else
                            {
                                // When no trip is found, a tooltip explains why, the trip fields
                                // are cleared and the challan text is selected for re-entry.
                                toolTip.ToolTipTitle = "EMPTY";
                                toolTip.Show("CHALLAN NO. NOT FOUND OR YOU CAN'T CLAIM THIS CHALLAN NO.", txtONECHALLANNO);
                                GETCHALLANVALUERESETONE(); txtONECHALLANNO.Focus(); txtONECHALLANNO.SelectAll();
                            }
                        }
                    }
                }
                else
                {
                    // An empty challan clears the trip fields and skips all queries.
                    GETCHALLANVALUERESETONE();
                }
            }
            catch (SqlException sqe)
            {
                // Any failure is shown as the full exception text, and the finally block closes
                // the connection.
                MessageBox.Show(sqe.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Clears the vehicle, location, material, quantity and distance fields, and also the rate,
        /// amount and gross amount. The bilty date is not reset.
        /// </summary>
        private void GETCHALLANVALUERESETONE()
        {
            txtONEVEHICLENO.Text = ""; txtONEVEHICLETYPE.Text = ""; txtONECENTER.Text = "";
            txtONEFROMLOCATION.Text = ""; txtONETOLOCATION.Text = ""; txtONEMATERIAL.Text = "";
            txtONEBAGKG.Text = ""; txtONEBAGS.Text = ""; txtONEWEIGHT.Text = "";
            txtONEDISTKM.Text = ""; txtONEPMTFAIR.Text = ""; txtONEPMTAMOUNT.Text = ""; txtONEGAMOUNT.Text = "";
        }

        /// <summary>
        /// Only digits and control keys such as Backspace can be typed into the bag weight.
        /// </summary>
        private void txtONEBAGKG_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)) { e.Handled = true; }
        }

        private void txtONEBAGKG_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Weight is bags times bag weight divided by 1000, with two decimals. For example,
                // 200 bags of 50 give 10000 / 1000 = "10.00". If either box is empty, the weight
                // is "0". A value that does not parse is ignored and the old weight stays. Setting
                // the weight fires txtONEWEIGHT_TextChanged, which recomputes the amounts.
                txtONEWEIGHT.Text = string.IsNullOrEmpty(txtONEBAGS.Text.Trim()) ? "0" : (string.IsNullOrEmpty(txtONEBAGKG.Text.Trim()) ? "0" : ((Convert.ToDouble(txtONEBAGS.Text.Trim()) * Convert.ToDouble(txtONEBAGKG.Text.Trim())) / 1000).ToString("0.00"));
            }
            catch { }
        }

        /// <summary>
        /// The bags box accepts only digits and control keys, and any bags tooltip closes as soon
        /// as a key is pressed.
        /// </summary>
        private void txtONEBAGS_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtONEBAGS);
            if (!Char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)) { e.Handled = true; }
        }

        private void txtONEBAGS_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Uses the same formula as the bag-weight handler, so editing either input keeps
                // the weight current.
                txtONEWEIGHT.Text = string.IsNullOrEmpty(txtONEBAGS.Text.Trim()) ? "0" : (string.IsNullOrEmpty(txtONEBAGKG.Text.Trim()) ? "0" : ((Convert.ToDouble(txtONEBAGS.Text.Trim()) * Convert.ToDouble(txtONEBAGKG.Text.Trim())) / 1000).ToString("0.00"));
            }
            catch { }
        }

        /// <summary>
        /// Lets the weight take digits, at most one dot and no more than three digits after the
        /// dot.
        /// </summary>
        private void txtONEWEIGHT_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtONEWEIGHT);
            TextBox textBox = sender as TextBox;

            // Allow control characters (e.g., Backspace), digits, and '.'
            if (char.IsControl(e.KeyChar))
                return;

            // Any character that is not a digit or a dot is discarded.
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
                return;
            }

            // Allow only one '.' and limit the number of digits after the decimal point
            if (e.KeyChar == '.' && textBox.Text.Contains('.'))
            {
                e.Handled = true;
                return;
            }

            // The decimal limit applies only when the caret is after the dot. With "10.125" and
            // the caret at the end, a fourth decimal is refused, but digits can still be added
            // before the dot.
            if (textBox.Text.Contains('.'))
            {
                int dotIndex = textBox.Text.IndexOf('.');
                string afterDot = textBox.Text.Substring(dotIndex + 1);
                // If cursor is after the dot, limit digits after the dot
                if (textBox.SelectionStart > dotIndex && afterDot.Length >= 3)
                {
                    e.Handled = true;
                    return;
                }
            }
        }

        private void txtONEWEIGHT_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Amount is weight times the per-unit rate in txtONEPMTFAIR, with two decimals.
                // For example, 10.00 × 250 gives "2500.00". An empty weight or rate gives "0".
                txtONEPMTAMOUNT.Text = string.IsNullOrEmpty(txtONEWEIGHT.Text.Trim()) ? "0" : string.IsNullOrEmpty(txtONEPMTFAIR.Text.Trim()) ? "0" : (Convert.ToDouble(txtONEWEIGHT.Text.Trim()) * Convert.ToDouble(txtONEPMTFAIR.Text.Trim())).ToString("0.00");
                // The gross amount copies the amount and falls back to "0" when the amount is
                // empty.
                txtONEGAMOUNT.Text = string.IsNullOrEmpty(txtONEPMTAMOUNT.Text.Trim()) ? "0" : txtONEPMTAMOUNT.Text.Trim();
            }
            catch { }
        }

        /// <summary>
        /// The distance box accepts only digits and control keys, so no decimal point can be typed.
        /// </summary>
        private void txtONEDISTKM_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)) { e.Handled = true; }
        }
    }
}
