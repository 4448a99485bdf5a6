/*
 * Prints a saved samiti-rack bill and handles input on the form's second entry tab: the challan
 * lookup, key filtering, and live weight and amount arithmetic. GETTWOPRINT reads the
 * header/footer row and the firm contact row for the sub-firm chosen in cmbTWOFIRM. It then reads
 * the bill's trip rows and passes all of these to a Crystal report that goes to the default
 * printer. Leaving the challan box checks whether that challan already sits on a completed bill
 * before it fills the trip fields from the database. Bag count and per-bag weight drive the weight
 * box, and weight with its rate drives the amount and gross amount. All methods share the form's
 * connection, adapter, dataset and lookup fields, so each query replaces the previous da and ds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using System.Linq;


namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLRACK : Form
    {
        /// <summary>
        /// Builds and prints the bill whose number is in txtTWOINVOICENO. The connection is never
        /// opened here: each SqlDataAdapter.Fill opens the closed connection itself and closes it
        /// again. The finally block closes it anyway, in case an earlier step left it open. If the
        /// bill query returns no rows, nothing is printed and no message is shown.
        /// </summary>
        void GETTWOPRINT()
        {
            try
            {
                #region GETPRINT
                // Fixed credit text that reaches the report only through the SNO parameter.
                sno = "Developed by TELRONO - +00-0000000000";

                // Header, footer, other info and logo settings are keyed by the sub-firm name
                // shown in the combo box. Only the first matching row is used.
                string selectheaderfooter = "select BILLHEADER,BILLFOOTER,OTHERINFO,IMAGEPATH,PRINTIMAGE from TELRONO_HEADERFOOTER where SUBFIRM=@SUBFIRM";
                da = new SqlDataAdapter(selectheaderfooter, con);
                da.SelectCommand.Parameters.AddWithValue("@SUBFIRM", cmbTWOFIRM.Text.Trim());
                ds = new DataSet();
                da.Fill(ds, "TELRONO_HEADERFOOTER");
                // With no settings row, the report still gets values: empty text, the default logo
                // file path and PRINTIMAGE false. This keeps every report parameter filled.
                if (ds.Tables["TELRONO_HEADERFOOTER"].Rows.Count > 0)
                {
                    bheader = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["BILLHEADER"].ToString();
                    bfooter = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["BILLFOOTER"].ToString();
                    otherinfo = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["OTHERINFO"].ToString();
                    imagepath = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["IMAGEPATH"].ToString();
                    // Convert.ToBoolean throws on a DBNull PRINTIMAGE. The outer catch would then
                    // show that error, and nothing prints.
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

                // Firm contact and tax numbers are looked up by matching Organization_Name against
                // the same sub-firm text that the header query uses.
                string firmdetails = "select Phone_No,Mobile_No,Email_Id,TIN_No,CST_No,MSME_No,PAN_No from TELRONO_FIRM where Organization_Name=@Organization_Name";
                da = new SqlDataAdapter(firmdetails, con);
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
                    // Chained assignment: all seven contact fields become empty strings when no
                    // firm row matches.
                    phno = mobno = emailid = gstinno = cstno = msmeno = panno = "";
                }

                // Joins each trip row to its bill-to party and, through a left join, to the
                // sub-firm's header settings, so rows are kept even without settings. The ORDER BY
                // sorts bilty numbers naturally: first by the letters before the first digit, then
                // by the first run of digits as an integer. Example "AB12": PATINDEX of a digit in
                // "AB120" is 3, so the prefix is "AB". The digit run ends where "AB12t" has a
                // digit followed by a non-digit (position 4), so its length is 4-3+1=2, giving 12.
                // "AB2" therefore prints before "AB10".
                string selectbill = "SELECT TELRONO_TRIPHISTORY.TH_ID,TELRONO_TRIPHISTORY.TH_No,TELRONO_TRIPHISTORY.TH_ARReceiptNo, TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_BiltyDate,TELRONO_TRIPHISTORY.TH_BiltyNo, TELRONO_TRIPHISTORY.TH_VehicleNo, TELRONO_TRIPHISTORY.TH_VehicleType, TELRONO_TRIPHISTORY.TH_FPartyId as MFPartyId, TELRONO_TRIPHISTORY.TH_FPartyName as MFPartyName,TELRONO_TRIPHISTORY.TH_TPartyId as MTPartyId, TELRONO_TRIPHISTORY.TH_TPartyName as MTPartyName, TELRONO_TRIPHISTORY.TH_HSNSAC,TELRONO_TRIPHISTORY.TH_Month,TELRONO_TRIPHISTORY.TH_Year,TELRONO_TRIPHISTORY.TH_FromWP,TELRONO_TRIPHISTORY.TH_ToWP,TELRONO_TRIPHISTORY.TH_FLocation,TELRONO_TRIPHISTORY.TH_TLocation,TELRONO_TRIPHISTORY.TH_TMaterial,CAST(TELRONO_TRIPHISTORY.TH_BAGKG as Int) as TH_BAGKG, TELRONO_TRIPHISTORY.TH_BAG,TELRONO_TRIPHISTORY.TH_Weight,TELRONO_TRIPHISTORY.TH_KMDIST,TELRONO_TRIPHISTORY.TH_KattRate,TELRONO_TRIPHISTORY.TH_KattAmt,TELRONO_TRIPHISTORY.TH_LoadingRate,TELRONO_TRIPHISTORY.TH_LoadingAmount,TELRONO_TRIPHISTORY.TH_UnLoadingRate,TELRONO_TRIPHISTORY.TH_UnLoadingAmount,TELRONO_TRIPHISTORY.TH_GROSSAMOUNT,TELRONO_TRIPHISTORY.TH_EXTRAAL,TELRONO_TRIPHISTORY.TH_EXTRALABEL3,TELRONO_TRIPHISTORY.TH_EXTRA,TELRONO_TRIPHISTORY.TH_ROUNDOFF,TELRONO_TRIPHISTORY.TH_GROSSAMOUNTDISC,TELRONO_TRIPHISTORY.TH_TDSPER,TELRONO_TRIPHISTORY.TH_TDSAMT,TELRONO_TRIPHISTORY.TH_TDSROUNDOFF,TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_EntryType,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_GenType,TELRONO_TRIPHISTORY.TH_BillType,TELRONO_TRIPHISTORY.TH_Type,TELRONO_PARTYMASTER.PartyName,TELRONO_PARTYMASTER.Address,TELRONO_PARTYMASTER.Area, TELRONO_PARTYMASTER.City,TELRONO_PARTYMASTER.State,TELRONO_PARTYMASTER.StateCode,TELRONO_PARTYMASTER.Pincode,TELRONO_PARTYMASTER.PanNo,TELRONO_PARTYMASTER.GSTIN,TELRONO_PARTYMASTER.CustomerType,TELRONO_HEADERFOOTER.PRINTIMAGE,TELRONO_HEADERFOOTER.LOGOIMAGE FROM TELRONO_TRIPHISTORY INNER JOIN TELRONO_PARTYMASTER ON TELRONO_TRIPHISTORY.TH_BillToId=TELRONO_PARTYMASTER.PartyId LEFT JOIN TELRONO_HEADERFOOTER ON TELRONO_TRIPHISTORY.SubFirm=TELRONO_HEADERFOOTER.SUBFIRM where TELRONO_TRIPHISTORY.TH_No=@TH_No and TELRONO_TRIPHISTORY.TH_BillType=@TH_BillType and TELRONO_TRIPHISTORY.TH_Type=@TH_Type and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.SubFirm=@SubFirm and TELRONO_TRIPHISTORY.Firm=@Firm order by LEFT(TELRONO_TRIPHISTORY.TH_BiltyNo,PATINDEX('%[0-9]%',TELRONO_TRIPHISTORY.TH_BiltyNo + '0')-1), CONVERT(INT,SUBSTRING(TELRONO_TRIPHISTORY.TH_BiltyNo, PATINDEX('%[0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo), PATINDEX('%[0-9][^0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo + 't') - PATINDEX('%[0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo) + 1))";
                da = new SqlDataAdapter(selectbill, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                // Only rows stored as SAMITI-RACK bills of type BILL are printed. The session,
                // sub-firm and firm must also match the current ones.
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "SAMITI-RACK");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                dt = new DataTable();
                da.Fill(dt);
                if (dt.Rows.Count > 0)
                {
                    // The report is created only when there are rows. The finally block below
                    // releases it even if loading or printing throws.
                    ReportDocument doc = new ReportDocument();
                    try
                    {
                        // The report file is chosen by the billformat prefix, so each format needs
                        // its own "<billformat>SAMITI-RACK.rpt" in that folder.
                        doc.Load(@"C:\TMSSOFTWAREREPORTS\" + billformat + "SAMITI-RACK" + ".rpt");
                        // The trip rows become the report's data. Everything else, including the
                        // header and contact values gathered above, goes in as named parameters,
                        // and the report must define each name.
                        doc.SetDataSource(dt);
                        doc.SetParameterValue("FIRM", organization);
                        doc.SetParameterValue("SUBFIRM", cmbTWOFIRM.Text.Trim());
                        doc.SetParameterValue("BILLHEADER", bheader);
                        doc.SetParameterValue("BILLFOOTER", bfooter);
                        doc.SetParameterValue("OTHERINFO", otherinfo);
                        doc.SetParameterValue("IMAGEPATH", imagepath);
                        doc.SetParameterValue("PRINTIMAGE", printimage);
                        doc.SetParameterValue("PHONENO", phno);
                        doc.SetParameterValue("MOBILENO", mobno);
                        doc.SetParameterValue("EMAILID", emailid);
                        doc.SetParameterValue("FGSTINNO", gstinno);
                        doc.SetParameterValue("MSMENO", msmeno);
                        doc.SetParameterValue("PANNO", panno);
                        doc.SetParameterValue("SNO", sno);
                        // A new PrintDocument starts with the system default printer, so its
                        // PrinterName sends the report to whatever printer is currently the
                        // default.
                        System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
                        doc.PrintOptions.PrinterName = pd.PrinterSettings.PrinterName;
                        // One copy, collated. Start and end page 0 print every page.
                        doc.PrintToPrinter(1, true, 0, 0);
                    }
                    finally
                    {
                        // Closes and disposes the report engine's copy of the loaded file after
                        // each print, so repeated prints do not pile up open reports.
                        doc.Close();
                        doc.Dispose();
                    }
                }
                #endregion
            }
            catch (SqlException sqlex)
            {
                // SQL errors and other errors get different dialog captions, which tells them
                // apart when a user reports a failure.
                MessageBox.Show(sqlex.ToString(), "ERROR 4048", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 4052", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                con.Close();
            }
        }
        /// <summary>
        /// Typed letters are replaced with their upper-case form before the combo box receives
        /// them. Example: 'b' arrives as 'B'.
        /// </summary>
        private void cmbTWOENTRYTYPE_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = e.KeyChar.ToString().ToUpper()[0];
        }
        /// <summary>
        /// In new-bill mode, a change of entry type invalidates rows already added. The grid is
        /// unbound before Rows.Clear because clearing rows of a data-bound DataGridView throws. The
        /// two recount methods then run against the empty grid.
        /// </summary>
        private void cmbTWOENTRYTYPE_TextChanged(object sender, EventArgs e)
        {
            if (rbtnTWONEW.Checked)
            {
                dgvSAMITIRACK.DataSource = null;
                dgvSAMITIRACK.Rows.Clear();
                GETTOTALTWO();
                GETGTCOUNTTWO();
            }
        }
        /// <summary>
        /// Blocking Delete here and every typed character in KeyPress leaves the trip type
        /// changeable only by picking from the list.
        /// </summary>
        private void cmbTWOTRIPTYPE_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }
        private void cmbTWOTRIPTYPE_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }
        /// <summary>
        /// Same reset as for entry type: in new-bill mode a trip type change empties the grid and
        /// reruns the two recount methods.
        /// </summary>
        private void cmbTWOTRIPTYPE_TextChanged(object sender, EventArgs e)
        {
            if (rbtnTWONEW.Checked)
            {
                dgvSAMITIRACK.DataSource = null;
                dgvSAMITIRACK.Rows.Clear();
                GETTOTALTWO();
                GETGTCOUNTTWO();
            }
        }
        /// <summary>
        /// Delete and all typed characters are blocked, so the type can only be chosen from the
        /// list.
        /// </summary>
        private void cmbTWOTYPE_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }
        private void cmbTWOTYPE_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }
        private void cmbTWOTYPE_TextChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Delete and all typed characters are blocked, so the year can only be chosen from the
        /// list.
        /// </summary>
        private void cmbTWOYEAR_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }
        private void cmbTWOYEAR_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }
        /// <summary>
        /// Hides the "not found" tooltip from the challan check as soon as the user types again.
        /// </summary>
        private void txtTWOCHALLANNO_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtTWOCHALLANNO);
        }
        /// <summary>
        /// Validates the challan (bilty) number when focus leaves the box, then fills the trip
        /// fields. An empty challan clears the trip fields. A challan with no invoice number sends
        /// focus back to the invoice box. Otherwise the challan is checked against completed ("C")
        /// BILL or CLAIM rows in this session and firm that have the same entry, trip and gen type.
        /// </summary>
        private void txtTWOCHALLANNO_Leave(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtTWOCHALLANNO.Text.Trim()))
                {
                    if (string.IsNullOrEmpty(txtTWOINVOICENO.Text.Trim()))
                    {
                        toolTip.ToolTipTitle = "EMPTY";
                        toolTip.Show("INVOICE NO. SHOULD NOT EMPTY", txtTWOINVOICENO);
                        txtTWOINVOICENO.Focus();
                    }
                    else
                    {
                        // Opened by hand because ExecuteReader, unlike Fill, needs an open
                        // connection. Closing it straight after HasRows is read releases it before
                        // the adapters below open and close it themselves.
                        con.Open();
                        string selectbilty = "select TH_No from TELRONO_TRIPHISTORY where TH_BiltyNo=@TH_BiltyNo and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and (TH_Type=@TH_Type or TH_Type=@TH_Type1) and TH_THStatus=@TH_THStatus and Session=@Session and Firm=@Firm";
                        cmd = new SqlCommand(selectbilty, con);
                        cmd.Parameters.AddWithValue("@TH_BiltyNo", txtTWOCHALLANNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@TH_ENTRYTYPE", cmbTWOENTRYTYPE.Text.Trim());
                        cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                        cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                        cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                        cmd.Parameters.AddWithValue("@TH_Type1", "CLAIM");
                        cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", organization);
                        reader = cmd.ExecuteReader();
                        bool status = reader != null && reader.HasRows;
                        con.Close();
                        // The challan already appears on a completed row, so the next step finds
                        // which invoice and sub-firm it belongs to.
                        if (status)
                        {
                            #region CHECK BILTYNO ALREADY GENERATED OR NOT
                            // Same filter as the existence check, but this fetches TH_No and
                            // SubFirm. Only the first matching row is compared.
                            string selectROWDETAILS = "select TH_No,SubFirm from TELRONO_TRIPHISTORY where TH_BiltyNo=@TH_BiltyNo and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and (TH_Type=@TH_Type or TH_Type=@TH_Type1) and TH_THStatus=@TH_THStatus and Session=@Session and Firm=@Firm";
                            da = new SqlDataAdapter(selectROWDETAILS, con);
                            da.SelectCommand.Parameters.AddWithValue("@TH_BiltyNo", txtTWOCHALLANNO.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_ENTRYTYPE", cmbTWOENTRYTYPE.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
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
                                // The challan belongs to the invoice being edited, so its details
                                // are reloaded rather than rejected.
                                if (gbillno.Equals(txtTWOINVOICENO.Text.Trim()))
                                {
                                    // Trip details are matched on TH_ChallanNo, and the type
                                    // combo's text is compared with TH_Type here, whereas the
                                    // check above compared it with TH_GenType. The CASE
                                    // expressions show whole values without decimals and others
                                    // with two decimals. Example: 50.00 becomes "50", while 12.5
                                    // becomes "12.50" from STR(..., 15, 2), which pads it with
                                    // leading spaces to width 15.
                                    string selectmemo1 = "select TH_Date,TH_VehicleNo,TH_VehicleType,TH_FLocation,TH_TLocation,TH_TMaterial," +
                                        "CASE WHEN TH_BAGKG = FLOOR(TH_BAGKG) THEN CAST(CAST(TH_BAGKG AS INT) AS VARCHAR) ELSE CAST(STR(TH_BAGKG, 15, 2) AS VARCHAR) END AS TH_BAGKG," +
                                        "CASE WHEN TH_BAG = FLOOR(TH_BAG) THEN CAST(CAST(TH_BAG AS INT) AS VARCHAR) ELSE CAST(STR(TH_BAG, 15, 2) AS VARCHAR) END AS TH_BAG," +
                                        "TH_WEIGHT,CASE WHEN TH_ACTKM = FLOOR(TH_ACTKM) THEN CAST(CAST(TH_ACTKM AS INT) AS VARCHAR) ELSE CAST(STR(TH_ACTKM, 15, 2) AS VARCHAR) END AS TH_ACTKM from TELRONO_TRIPHISTORY where TH_ChallanNo=@TH_ChallanNo and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                                    da = new SqlDataAdapter(selectmemo1, con);
                                    da.SelectCommand.Parameters.AddWithValue("@TH_ChallanNo", txtTWOCHALLANNO.Text.Trim());
                                    da.SelectCommand.Parameters.AddWithValue("@TH_ENTRYTYPE", cmbTWOENTRYTYPE.Text.Trim());
                                    da.SelectCommand.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                                    da.SelectCommand.Parameters.AddWithValue("@TH_Type", cmbTWOTYPE.Text.Trim());
                                    da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                                    // Both @SubFirm and @Firm receive organization, so only rows
                                    // whose SubFirm equals the firm name are found.
                                    da.SelectCommand.Parameters.AddWithValue("@SubFirm", organization);
                                    da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                                    ds = new DataSet();
                                    da.Fill(ds, "TELRONO_TRIPHISTORY");
                                    // Only the first matching row fills the boxes. If none match,
                                    // the boxes keep their current values.
                                    if (ds.Tables["TELRONO_TRIPHISTORY"].Rows.Count > 0)
                                    {
                                        dateTwoBilty.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_Date"].ToString();
                                        txtTWOVEHICLENO.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_VehicleNo"].ToString();
                                        txtTWOVEHICLETYPE.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_VehicleType"].ToString();
                                        txtTWOFROMLOCATION.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_FLocation"].ToString();
                                        txtTWOTOLOCATION.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_TLocation"].ToString();
                                        txtTWOMATERIAL.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_TMaterial"].ToString();
                                        // Setting these boxes runs their TextChanged handlers, so
                                        // weight and amounts recompute from the loaded values.
                                        txtTWOBAGKG.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_BAGKG"].ToString();
                                        txtTWOBAGS.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_BAG"].ToString();
                                        txtTWOWEIGHT.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_WEIGHT"].ToString();
                                        txtTWODISTKM.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_ACTKM"].ToString();
                                    }
                                }
                                else
                                {
                                    // The challan is on a different invoice. Its number and
                                    // sub-firm are shown, and the challan text is selected so it
                                    // can be retyped at once.
                                    MessageBox.Show("CHALLAN NO. ALREADY EXIST IN AN INVOICE NO.  -- " + gbillno + " ON FIRM " + gsubfirm);
                                    txtTWOCHALLANNO.Focus();
                                    txtTWOCHALLANNO.SelectAll();
                                }
                            }
                            #endregion
                        }
                        else
                        {
                            // A challan on no completed bill is taken only if TH_CTB is NULL or
                            // empty. Other filters match the query used for re-editing.
                            string selectmemo1 = "select TH_Date,TH_VehicleNo,TH_VehicleType,TH_FLocation,TH_TLocation,TH_TMaterial," +
                                        "CASE WHEN TH_BAGKG = FLOOR(TH_BAGKG) THEN CAST(CAST(TH_BAGKG AS INT) AS VARCHAR) ELSE CAST(STR(TH_BAGKG, 15, 2) AS VARCHAR) END AS TH_BAGKG," +
                                        "CASE WHEN TH_BAG = FLOOR(TH_BAG) THEN CAST(CAST(TH_BAG AS INT) AS VARCHAR) ELSE CAST(STR(TH_BAG, 15, 2) AS VARCHAR) END AS TH_BAG," +
                                        "TH_WEIGHT,CASE WHEN TH_ACTKM = FLOOR(TH_ACTKM) THEN CAST(CAST(TH_ACTKM AS INT) AS VARCHAR) ELSE CAST(STR(TH_ACTKM, 15, 2) AS VARCHAR) END AS TH_ACTKM from TELRONO_TRIPHISTORY where TH_ChallanNo=@TH_ChallanNo and isNULL(TH_CTB,'')='' and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            da = new SqlDataAdapter(selectmemo1, con);
                            da.SelectCommand.Parameters.AddWithValue("@TH_ChallanNo", txtTWOCHALLANNO.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_ENTRYTYPE", cmbTWOENTRYTYPE.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_Type", cmbTWOTYPE.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                            da.SelectCommand.Parameters.AddWithValue("@Session", session);
                            da.SelectCommand.Parameters.AddWithValue("@SubFirm", organization);
                            da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                            ds = new DataSet();
                            da.Fill(ds, "TELRONO_TRIPHISTORY");
                            if (ds.Tables["TELRONO_TRIPHISTORY"].Rows.Count > 0)
                            {
                                dateTwoBilty.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_Date"].ToString();
                                txtTWOVEHICLENO.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_VehicleNo"].ToString();
                                txtTWOVEHICLETYPE.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_VehicleType"].ToString();
                                txtTWOFROMLOCATION.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_FLocation"].ToString();
                                txtTWOTOLOCATION.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_TLocation"].ToString();
                                txtTWOMATERIAL.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_TMaterial"].ToString();
                                txtTWOBAGKG.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_BAGKG"].ToString();
                                txtTWOBAGS.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_BAG"].ToString();
                                txtTWOWEIGHT.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_WEIGHT"].ToString();
                                txtTWODISTKM.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_ACTKM"].ToString();
                            }
                            else
                            {
                                // No usable challan row: the tooltip explains why, the trip fields
                                // are cleared, and the challan text is selected for correction.
                                toolTip.ToolTipTitle = "EMPTY";
                                toolTip.Show("CHALLAN NO. NOT FOUND OR YOU CAN'T CLAIM THIS CHALLAN NO.", txtTWOCHALLANNO);
                                GETCHALLANVALUERESETTWO();
                                txtTWOCHALLANNO.Focus();
                                txtTWOCHALLANNO.SelectAll();
                            }
                        }
                    }
                }
                else
                {
                    GETCHALLANVALUERESETTWO();
                }
            }
            catch (SqlException sqlex)
            {
                // Errors here are shown without a caption. The finally block still closes the
                // connection opened for the reader.
                MessageBox.Show(sqlex.ToString());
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
        /// Clears the trip, rate and amount boxes after an empty or rejected challan. The date and
        /// challan boxes keep their values.
        /// </summary>
        void GETCHALLANVALUERESETTWO()
        {
            txtTWOVEHICLENO.Text = "";
            txtTWOVEHICLETYPE.Text = "";
            txtTWOFROMLOCATION.Text = "";
            txtTWOTOLOCATION.Text = "";
            txtTWOMATERIAL.Text = "";
            txtTWOBAGKG.Text = "";
            txtTWOBAGS.Text = "";
            txtTWOWEIGHT.Text = "";
            txtTWODISTKM.Text = "";
            txtTWOPMTFAIR.Text = "";
            txtTWOPMTAMOUNT.Text = "";
            txtTWOLOADINGFAIR.Text = "";
            txtTWOLOADINGAMOUNT.Text = "";
            txtTWOUNLOADINGFAIR.Text = "";
            txtTWOUNLOADINGAMOUNT.Text = "";
            txtTWOGAMOUNT.Text = "";
        }
        /// <summary>
        /// Allows only digits and control keys such as Backspace, so a decimal point cannot be
        /// typed. A value loaded by the challan lookup can still carry two decimals.
        /// </summary>
        private void txtTWOBAGKG_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Weight is bags times per-bag weight divided by 1000, to two decimals; an empty input
        /// gives "0". Example: 200 bags × 50 = 10000, and 10000 / 1000 gives "10.00". If either
        /// text fails to parse, the empty catch leaves the weight unchanged.
        /// </summary>
        private void txtTWOBAGKG_TextChanged(object sender, EventArgs e)
        {
            try
            {
                txtTWOWEIGHT.Text = string.IsNullOrEmpty(txtTWOBAGS.Text.Trim()) ? "0" :
                                    string.IsNullOrEmpty(txtTWOBAGKG.Text.Trim()) ? "0" :
                                    ((Convert.ToDouble(txtTWOBAGS.Text.Trim()) * Convert.ToDouble(txtTWOBAGKG.Text.Trim())) / 1000).ToString("0.00");
            }
            catch
            {

            }
        }
        /// <summary>
        /// Hides the tooltip on this box and then allows only digits and control keys, so bag
        /// counts are whole numbers when typed.
        /// </summary>
        private void txtTWOBAGS_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtTWOBAGS);
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Same weight formula as the per-bag handler, so a change to either input updates the
        /// weight.
        /// </summary>
        private void txtTWOBAGS_TextChanged(object sender, EventArgs e)
        {
            try
            {
                txtTWOWEIGHT.Text = string.IsNullOrEmpty(txtTWOBAGS.Text.Trim()) ? "0" :
                                    string.IsNullOrEmpty(txtTWOBAGKG.Text.Trim()) ? "0" :
                                    ((Convert.ToDouble(txtTWOBAGS.Text.Trim()) * Convert.ToDouble(txtTWOBAGKG.Text.Trim())) / 1000).ToString("0.00");
                // Loading and unloading amounts are per bag, so they follow the bag count too.
                txtTWOLOADINGFAIR_TextChanged(sender, e);
                txtTWOUNLOADINGFAIR_TextChanged(sender, e);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Allows control keys, digits and a single decimal point. When the caret is after the
        /// point and three digits already follow it, further digits are refused. Example: with
        /// "12.345" and the caret at the end, '6' is blocked, but a digit typed before the point is
        /// accepted.
        /// </summary>
        private void txtTWOWEIGHT_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtTWOWEIGHT);
            TextBox tb = sender as TextBox;
            if (char.IsControl(e.KeyChar))
            {
                return;
            }
            // Refuses any key that is neither a digit nor the decimal point.
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
                return;
            }
            // Refuses a second decimal point.
            if (e.KeyChar == '.' && tb.Text.Contains('.'))
            {
                e.Handled = true;
                return;
            }
            if (tb.Text.Contains('.'))
            {
                int i = tb.Text.IndexOf('.');
                string txtafterdecimalpoint = tb.Text.Substring(i + 1);
                if (tb.SelectionStart > i && txtafterdecimalpoint.Length >= 3)
                {
                    e.Handled = true;
                    return;
                }
            }
        }
        /// <summary>
        /// The amount is weight × rate × 10, and the gross is that amount plus loading and
        /// unloading amounts, with empty boxes counted as 0. Example: 10.00 × 45 × 10 gives
        /// "4500.00"; with loading 200 and unloading 150, the gross is "4850.00". A parse failure
        /// skips both updates without a message.
        /// </summary>
        private void txtTWOWEIGHT_TextChanged(object sender, EventArgs e)
        {
            try
            {
                txtTWOPMTAMOUNT.Text = (string.IsNullOrEmpty(txtTWOWEIGHT.Text.Trim()) ? "0" : string.IsNullOrEmpty(txtTWOPMTFAIR.Text.Trim()) ? "0" : ((Convert.ToDouble(txtTWOWEIGHT.Text.Trim()) * Convert.ToDouble(txtTWOPMTFAIR.Text.Trim())) * 10).ToString("0.00"));
                // Reads the amount just written above, so the gross always uses the fresh value.
                // It must stay after that assignment.
                txtTWOGAMOUNT.Text = ((string.IsNullOrEmpty(txtTWOPMTAMOUNT.Text.Trim()) ? 0 : Convert.ToDouble(txtTWOPMTAMOUNT.Text.Trim())) + ((string.IsNullOrEmpty(txtTWOLOADINGAMOUNT.Text.Trim()) ? 0 : Convert.ToDouble(txtTWOLOADINGAMOUNT.Text.Trim()))) + ((string.IsNullOrEmpty(txtTWOUNLOADINGAMOUNT.Text.Trim()) ? 0 : Convert.ToDouble(txtTWOUNLOADINGAMOUNT.Text.Trim())))).ToString("0.00");
            }
            catch
            {

            }
        }
        private void txtTWODISTKM_KeyPress(object sender, KeyPressEventArgs e)
        {
        }
    }
}
