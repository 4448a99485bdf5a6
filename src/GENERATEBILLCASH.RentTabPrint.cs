/*
 * Handles the cash rent-bill tab of the billing form. It keeps the entry controls consistent when
 * the firm or trip selectors change, opens the search and preview windows for an existing bill,
 * prints a saved bill through a Crystal Reports template, and fills trip details when a challan
 * number is entered. The handlers work on controls and on class-level fields shared with the rest
 * of the partial class, such as the connection, adapter, data set, table, command, reader and the
 * header/contact strings, so each query overwrites the results of the previous one. Search,
 * preview and print act only when the modify radio button is checked. Clearing the rent grid on an
 * entry or trip type change happens only in new mode.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using TRANSPORTMANAGEMENTSOFTWARE.REPORT;
using CrystalDecisions.CrystalReports.Engine;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLCASH : Form
    {
        #region FIRM ONE
        //ONEBILL
        private void cmbONEFIRM_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Swallowing every key stops the user from typing a firm name, so the text changes
            // only by selection from the list or from code.
            e.Handled = true;
        }

        /// <summary>
        /// A firm change discards everything entered for the previous firm. Both lookup grids are
        /// emptied and hidden, the rent grid is cleared, the invoice and bill-to fields and obuid
        /// are blanked, and the period and TDS fields are reset.
        /// </summary>
        private void cmbONEFIRM_TextChanged(object sender, EventArgs e)
        {
            dgvOneBillToList.DataSource = null;
            dgvOneBillToList.Visible = false;
            dgvOneMaterialList.DataSource = null;
            dgvOneMaterialList.Visible = false;

            dgvCASHRENT.DataSource = null;
            // DataSource is set to null first because Rows.Clear throws on a DataGridView that is
            // still bound to a data source.
            dgvCASHRENT.Rows.Clear();

            txtONEINVOICENO.Text = "";
            txtONEBILLTOID.Text = "";
            txtONEBILLTONAME.Text = "";
            obuid = "";
            // These two calls run after the grid has been cleared, so they work on an empty rent
            // grid.
            GETGTCOUNTONE();
            GETTOTALONE();

            cmbONEMONTH.Text = "";
            cmbONEYEAR.Text = "";
            txtONEFROM.Text = "";
            txtONETO.Text = "";
            txtONETDSPER.Text = "";
            txtONETDSAMT.Text = "";

            // The invoice series is bound again for the new firm only in new mode. In modify mode
            // the invoice number is simply left blank.
            if (rbtnONENEW.Checked)
            {
                GETBILLSERIESBINDONE();
            }
        }
        #endregion

        #region SEARCH FUNCTION ONE CASH RENT-BILL
        /// <summary>
        /// Acts only in modify mode. The search window receives a title, the bill type, session,
        /// the firm combo and the organization through the delegate taken from its
        /// TXTPGBTYPESUBFMDATA member. It is shown modeless with this form as owner, so it stays
        /// above this form while both stay usable.
        /// </summary>
        private void pbBILLHELP_Click(object sender, EventArgs e)
        {
            if (rbtnONEMODIFY.Checked)
            {
                helptext = "Billing History Profile CASH RENT-BILL";
                SEARCHFORM OPENCHILD = new SEARCHFORM(this);
                delPassPGBSUBFM pgbsubfmporder = OPENCHILD.TXTPGBTYPESUBFMDATA;
                // The firm combo is passed as the control itself rather than as its text.
                pgbsubfmporder(helptext, "CASH RENT-BILL", session, cmbONEFIRM, organization);
                OPENCHILD.Owner = this;
                OPENCHILD.Show();
            }
        }
        #endregion

        #region PREVIEW CASH RENT-BILL
        /// <summary>
        /// Preview follows the same pattern as search. It passes the invoice, bill-to, entry type,
        /// trip type and type controls, plus bill type, billformat, session, firm combo and
        /// organization, to BILLPRINTFORM through its TRIPCFTDATA delegate and then shows it.
        /// Nothing happens in new mode.
        /// </summary>
        private void pbSHOW_Click(object sender, EventArgs e)
        {
            if (rbtnONEMODIFY.Checked)
            {
                BILLPRINTFORM OPENCHILD = new BILLPRINTFORM();
                delPASSDATA PASSDATA = OPENCHILD.TRIPCFTDATA;
                PASSDATA(txtONEINVOICENO, txtONEBILLTOID, txtONEBILLTONAME, cmbONEENTRYTYPE, cmbONETRIPTYPE, cmbONETYPE, "CASH RENT-BILL", billformat, session, cmbONEFIRM, organization);
                OPENCHILD.Show();
            }
        }
        #endregion

        #region PRINT FUNCTION
        /// <summary>
        /// Printing is allowed only in modify mode; the work is done in GETONEPRINT.
        /// </summary>
        private void pbPRINT_Click(object sender, EventArgs e)
        {
            if (rbtnONEMODIFY.Checked)
            {
                GETONEPRINT();
            }
        }

        /// <summary>
        /// Gathers three things before printing: the header/footer settings for the chosen sub
        /// firm, the contact and tax numbers of that firm, and the bill's trip rows joined to the
        /// bill-to party. The first two become report parameters and the rows become the report
        /// data source. The report then goes to the default printer without a preview. If the bill
        /// has no rows, nothing is printed and no message is shown. SQL errors and any other
        /// exception appear in a message box, and the shared connection is closed in every case.
        /// </summary>
        private void GETONEPRINT()
        {
            try
            {
                // Fixed text handed to the report as its SNO parameter.
                sno = "Developed by TELRONO - +91-5550100000";

                //HEADERFOOTER
                string sqlcmd = "select BILLHEADER,BILLFOOTER,OTHERINFO,IMAGEPATH,PRINTIMAGE from TELRONO_HEADERFOOTER where SUBFIRM=@SUBFIRM";
                // con is not opened here. SqlDataAdapter.Fill opens a closed connection for the
                // fill and closes it again, so each of the three fills manages the connection
                // itself.
                da = new SqlDataAdapter(sqlcmd, con);
                da.SelectCommand.Parameters.AddWithValue("@SUBFIRM", cmbONEFIRM.Text.Trim());
                ds = new DataSet();
                da.Fill(ds, "TELRONO_HEADERFOOTER");
                // If a sub firm has several header/footer rows, only the first one is used.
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
                    // Without a header/footer row the bill prints with empty texts and PRINTIMAGE
                    // false. imagepath still gets a default file, so the IMAGEPATH parameter is
                    // never blank.
                    bheader = "";
                    bfooter = "";
                    otherinfo = "";
                    imagepath = @"C:\TMSSOFTWAREREPORTS\LOGO.jpg";
                    printimage = false;
                }

                //FIRMADDRESS
                string sqlcmdorg = "select Phone_No,Mobile_No,Email_Id,TIN_No,CST_No,MSME_No,PAN_No from TELRONO_FIRM where Organization_Name=@Organization_Name";
                // Contact details are looked up by organization name using the sub firm text. The
                // firm table therefore needs a row whose Organization_Name equals the selected sub
                // firm, or every contact field prints empty.
                da = new SqlDataAdapter(sqlcmdorg, con);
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
                    // The chained assignment blanks all seven contact fields, so values from a
                    // previously printed firm are not carried over.
                    phno = mobno = emailid = gstinno = cstno = msmeno = panno = "";
                }

                // Returns one row per trip of the invoice. Party address and tax fields come from
                // the party master through an inner join, so trips whose bill-to id has no party
                // row are dropped. Logo settings come from the header/footer table through a left
                // join, so a missing row gives nulls. Rows are sorted naturally by TH_BiltyNo:
                // first by the text before the first digit, then by the integer value of the first
                // run of digits.
                string sqlcmd1 = "SELECT TELRONO_TRIPHISTORY.TH_ID,TELRONO_TRIPHISTORY.TH_No,TELRONO_TRIPHISTORY.TH_ARReceiptNo, TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_BiltyDate,TELRONO_TRIPHISTORY.TH_BiltyNo, TELRONO_TRIPHISTORY.TH_VehicleNo, TELRONO_TRIPHISTORY.TH_VehicleType, TELRONO_TRIPHISTORY.TH_FPartyId as MFPartyId, TELRONO_TRIPHISTORY.TH_FPartyName as MFPartyName,TELRONO_TRIPHISTORY.TH_TPartyId as MTPartyId, TELRONO_TRIPHISTORY.TH_TPartyName as MTPartyName, TELRONO_TRIPHISTORY.TH_HSNSAC,TELRONO_TRIPHISTORY.TH_Month,TELRONO_TRIPHISTORY.TH_Year,TELRONO_TRIPHISTORY.TH_FromWP,TELRONO_TRIPHISTORY.TH_ToWP,TELRONO_TRIPHISTORY.TH_FLocation,TELRONO_TRIPHISTORY.TH_TLocation,TELRONO_TRIPHISTORY.TH_TMaterial,CAST(TELRONO_TRIPHISTORY.TH_BAGKG as Int) as TH_BAGKG, TELRONO_TRIPHISTORY.TH_BAG,TELRONO_TRIPHISTORY.TH_Weight,TELRONO_TRIPHISTORY.TH_KMDIST,TELRONO_TRIPHISTORY.TH_KattRate,TELRONO_TRIPHISTORY.TH_KattAmt,TELRONO_TRIPHISTORY.TH_LoadingRate,TELRONO_TRIPHISTORY.TH_LoadingAmount,TELRONO_TRIPHISTORY.TH_UnLoadingRate,TELRONO_TRIPHISTORY.TH_UnLoadingAmount,TELRONO_TRIPHISTORY.TH_GROSSAMOUNT,TELRONO_TRIPHISTORY.TH_EXTRAAL,TELRONO_TRIPHISTORY.TH_EXTRALABEL3,TELRONO_TRIPHISTORY.TH_EXTRA,TELRONO_TRIPHISTORY.TH_ROUNDOFF,TELRONO_TRIPHISTORY.TH_GROSSAMOUNTDISC,TELRONO_TRIPHISTORY.TH_TDSPER,TELRONO_TRIPHISTORY.TH_TDSAMT,TELRONO_TRIPHISTORY.TH_TDSROUNDOFF,TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_EntryType,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_GenType,TELRONO_TRIPHISTORY.TH_BillType,TELRONO_TRIPHISTORY.TH_Type,TELRONO_PARTYMASTER.PartyName,TELRONO_PARTYMASTER.Address,TELRONO_PARTYMASTER.Area,TELRONO_PARTYMASTER.City,TELRONO_PARTYMASTER.State,TELRONO_PARTYMASTER.StateCode,TELRONO_PARTYMASTER.Pincode,TELRONO_PARTYMASTER.PanNo,TELRONO_PARTYMASTER.GSTIN,TELRONO_PARTYMASTER.CustomerType,TELRONO_HEADERFOOTER.PRINTIMAGE,TELRONO_HEADERFOOTER.LOGOIMAGE FROM TELRONO_TRIPHISTORY INNER JOIN TELRONO_PARTYMASTER ON TELRONO_TRIPHISTORY.TH_BillToId=TELRONO_PARTYMASTER.PartyId LEFT JOIN TELRONO_HEADERFOOTER ON TELRONO_TRIPHISTORY.SubFirm=TELRONO_HEADERFOOTER.SUBFIRM where TELRONO_TRIPHISTORY.TH_No=@TH_No and TELRONO_TRIPHISTORY.TH_BillType=@TH_BillType and TELRONO_TRIPHISTORY.TH_Type=@TH_Type and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.SubFirm=@SubFirm and TELRONO_TRIPHISTORY.Firm=@Firm and TELRONO_TRIPHISTORY.TH_THStatus=@TH_THStatus order by LEFT(TELRONO_TRIPHISTORY.TH_BiltyNo,PATINDEX('%[0-9]%',TELRONO_TRIPHISTORY.TH_BiltyNo + '0')-1), CONVERT(INT,SUBSTRING(TELRONO_TRIPHISTORY.TH_BiltyNo, PATINDEX('%[0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo), PATINDEX('%[0-9][^0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo + 't') - PATINDEX('%[0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo) + 1))";
                da = new SqlDataAdapter(sqlcmd1, con);
                // Sort example for 'AB12X': PATINDEX('%[0-9]%', 'AB12X0') is 3, so the prefix is
                // 'AB'; PATINDEX('%[0-9][^0-9]%', 'AB12Xt') is 4, so the length is 4-3+1=2 and the
                // number is 12. This makes 'AB2' sort before 'AB12'. The appended 't' lets a digit
                // at the very end still match '[0-9][^0-9]'.
                da.SelectCommand.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "CASH RENT-BILL");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                // Only BILL rows of bill type CASH RENT-BILL with TH_THStatus 'C' are printed, and
                // only in the current session, sub firm and firm. The same invoice number
                // elsewhere is not found.
                da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                dt = new DataTable();
                da.Fill(dt);
                if (dt.Rows.Count > 0)
                {
                    ReportDocument rptdoc = new ReportDocument();
                    try
                    {
                        // The template is chosen by file name, with billformat as a prefix. Each
                        // bill format therefore needs a file named as that prefix followed by CASH
                        // RENT-BILL.rpt in this folder. A missing file throws and ends in the
                        // general catch.
                        rptdoc.Load(@"C:\TMSSOFTWAREREPORTS\" + billformat + @"CASH RENT-BILL.rpt");
                        rptdoc.SetDataSource(dt);
                        // Each parameter name must be defined in the template; otherwise
                        // SetParameterValue throws and no page is printed.
                        rptdoc.SetParameterValue("FIRM", organization);
                        rptdoc.SetParameterValue("SUBFIRM", cmbONEFIRM.Text.Trim());
                        rptdoc.SetParameterValue("BILLHEADER", bheader);
                        rptdoc.SetParameterValue("BILLFOOTER", bfooter);
                        rptdoc.SetParameterValue("OTHERINFO", otherinfo);
                        rptdoc.SetParameterValue("IMAGEPATH", imagepath);
                        rptdoc.SetParameterValue("PRINTIMAGE", printimage);
                        rptdoc.SetParameterValue("PHONENO", phno);
                        rptdoc.SetParameterValue("MOBILENO", mobno);
                        rptdoc.SetParameterValue("EMAILID", emailid);
                        rptdoc.SetParameterValue("FGSTINNO", gstinno);
                        rptdoc.SetParameterValue("MSMENO", msmeno);
                        rptdoc.SetParameterValue("PANNO", panno);
                        rptdoc.SetParameterValue("SNO", sno);
                        // A new PrintDocument carries the system's default printer settings, so
                        // this line points the report at the default printer.
                        PrintDocument prtdoc = new PrintDocument();
                        rptdoc.PrintOptions.PrinterName = prtdoc.PrinterSettings.PrinterName;
                        // Prints one copy, collated; start and end pages of 0 print all pages.
                        rptdoc.PrintToPrinter(1, true, 0, 0);
                    }
                    finally
                    {
                        // Doing this in finally releases the loaded report even when loading, a
                        // parameter or printing fails.
                        rptdoc.Close();
                        rptdoc.Dispose();
                    }
                }
            }
            catch (SqlException SE)
            {
                MessageBox.Show(SE.ToString(), "ERROR 1256", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception ES)
            {
                MessageBox.Show(ES.ToString(), "ERROR 1260", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally { con.Close(); }
        }
        #endregion

        #region BELOW TWO ONE GA COUNT CHANGE - BINDING AUTO INVOICE SERIES
        /// <summary>
        /// Each typed character is replaced by its upper-case form, so typed entry type text is
        /// upper case when the challan queries use it.
        /// </summary>
        private void cmbONEENTRYTYPE_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = e.KeyChar.ToString().ToUpper()[0];
        }

        /// <summary>
        /// In new mode an entry type change discards the rows already in the rent grid, then calls
        /// the total and count methods on the emptied grid. In modify mode the grid is left as it
        /// was loaded.
        /// </summary>
        private void cmbONEENTRYTYPE_TextChanged(object sender, EventArgs e)
        {
            //DETAILS CLEAR
            if (rbtnONENEW.Checked)
            {
                dgvCASHRENT.DataSource = null;
                dgvCASHRENT.Rows.Clear();

                GETTOTALONE();
                GETGTCOUNTONE();
            }
        }

        /// <summary>
        /// Delete raises KeyDown but not KeyPress, so it needs its own block. Together with the
        /// KeyPress handler, this makes the trip type combo selectable only from its list.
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
        /// Same reset as for the entry type: only in new mode, with the grid unbound before its
        /// rows are cleared.
        /// </summary>
        private void cmbONETRIPTYPE_TextChanged(object sender, EventArgs e)
        {
            //DETAILS CLEAR
            if (rbtnONENEW.Checked)
            {
                dgvCASHRENT.DataSource = null;
                dgvCASHRENT.Rows.Clear();

                GETTOTALONE();
                GETGTCOUNTONE();
            }
        }

        /// <summary>
        /// Same key blocking as the trip type combo: Delete here, every other key in KeyPress.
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
        #endregion

        #region CMBONEYEAR
        /// <summary>
        /// The year combo uses the same two handlers to block Delete and typing, so it is changed
        /// only by selection.
        /// </summary>
        private void cmbONEYEAR_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }

        private void cmbONEYEAR_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }
        #endregion

        #region TXTONECHALLANNO
        /// <summary>
        /// Any keystroke hides the tooltip that the Leave handler may have attached to this box.
        /// </summary>
        private void txtONECHALLANNO_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtONECHALLANNO);
        }

        /// <summary>
        /// Validates and loads a challan when focus leaves this box. With no challan, the detail
        /// fields are cleared; with no invoice number, the user is sent back to the invoice box.
        /// Otherwise it checks whether the bilty number is already used by a BILL or CLAIM record
        /// in this session and firm. If the user is the invoice being edited, or there is no user,
        /// the challan's trip details are filled in. If another invoice holds it, a message names
        /// that invoice and its firm.
        /// </summary>
        private void txtONECHALLANNO_Leave(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtONECHALLANNO.Text.Trim()))
                {
                    if (string.IsNullOrEmpty(txtONEINVOICENO.Text.Trim()))
                    {
                        toolTip.ToolTipTitle = "EMPTY";
                        toolTip.Show("INVOICE NO. SHOULD NOT EMPTY", txtONEINVOICENO);
                        txtONEINVOICENO.Focus();
                    }
                    else
                    {
                        //CHECKING THIS SEQUENCE BILTY EXIST OR NOT
                        con.Open();
                        // The connection is opened by hand because ExecuteReader, unlike Fill,
                        // needs an open connection. Only HasRows is read before the connection is
                        // closed again.
                        string sqlselcmd = "select TH_No from TELRONO_TRIPHISTORY where TH_BiltyNo=@TH_BiltyNo and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and (TH_Type=@TH_Type or TH_Type=@TH_Type1) and TH_THStatus=@TH_THStatus and Session=@Session and Firm=@Firm";
                        cmd = new SqlCommand(sqlselcmd, con);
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
                        Boolean Exist = (reader != null) && (reader.HasRows);
                        con.Close();
                        if (Exist)
                        {
                            // Repeats the same filter to find which invoice and sub firm own the
                            // bilty. Only the first row is inspected when there are several
                            // matches.
                            string sqlcmdposi = "select TH_No,SubFirm from TELRONO_TRIPHISTORY where TH_BiltyNo=@TH_BiltyNo and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and (TH_Type=@TH_Type or TH_Type=@TH_Type1) and TH_THStatus=@TH_THStatus and Session=@Session and Firm=@Firm";
                            da = new SqlDataAdapter(sqlcmdposi, con);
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
                                // A match with the current invoice means the challan belongs to
                                // the bill being edited, so its details are loaded again instead
                                // of being rejected.
                                if (gbillno.Equals(txtONEINVOICENO.Text.Trim()))
                                {
                                    //GETBILTLIST - TRIPTYPEWISE
                                    string sqlselcmd1 = "select TH_Date,TH_VehicleNo,TH_VehicleType,TH_FLocation,TH_TLocation,TH_TMaterial,CASE WHEN TH_BAGKG = FLOOR(TH_BAGKG) THEN CAST(CAST(TH_BAGKG AS INT) AS VARCHAR) ELSE CAST(STR(TH_BAGKG, 15, 2) AS VARCHAR) END AS TH_BAGKG,CASE WHEN TH_BAG = FLOOR(TH_BAG) THEN CAST(CAST(TH_BAG AS INT) AS VARCHAR) ELSE CAST(STR(TH_BAG, 15, 2) AS VARCHAR) END AS TH_BAG,TH_WEIGHT,CASE WHEN TH_ACTKM = FLOOR(TH_ACTKM) THEN CAST(CAST(TH_ACTKM AS INT) AS VARCHAR) ELSE CAST(STR(TH_ACTKM, 15, 2) AS VARCHAR) END AS TH_ACTKM from TELRONO_TRIPHISTORY where TH_ChallanNo=@TH_ChallanNo and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                                    da = new SqlDataAdapter(sqlselcmd1, con);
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
                                        txtONEFROMLOCATION.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_FLocation"].ToString();
                                        txtONETOLOCATION.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_TLocation"].ToString();
                                        txtONEMATERIAL.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_TMaterial"].ToString();
                                        // Assigning bag kg and bags fires their TextChanged
                                        // handlers, which overwrite the weight box with bags × kg
                                        // / 1000. Weight is assigned after them, so the stored
                                        // TH_WEIGHT is what stays shown.
                                        txtONEBAGKG.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_BAGKG"].ToString();
                                        txtONEBAGS.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_BAG"].ToString();
                                        txtONEWEIGHT.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_WEIGHT"].ToString();
                                        txtONEDISTKM.Text = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_ACTKM"].ToString();
                                    }
                                }
                                else
                                {
                                    // Another invoice holds this bilty. The message names that
                                    // invoice and its sub firm, and the challan box is focused and
                                    // selected so it can be corrected.
                                    MessageBox.Show("CHALLAN NO. ALREADY EXIST IN AN INVOICE NO.  -- " + gbillno + " ON FIRM " + gsubfirm);
                                    txtONECHALLANNO.Focus();
                                    txtONECHALLANNO.SelectAll();
                                }
                            }
                        }
                        else
                        {
                            // For a bilty not yet used in a bill or claim, only challan rows whose
                            // TH_CTB is null or empty are accepted. A challan with any value in
                            // that column is reported as not found.
                            string sqlcmdposi = "select TH_Date,TH_VehicleNo,TH_VehicleType,TH_FLocation,TH_TLocation,TH_TMaterial,CASE WHEN TH_BAGKG = FLOOR(TH_BAGKG) THEN CAST(CAST(TH_BAGKG AS INT) AS VARCHAR) ELSE CAST(STR(TH_BAGKG, 15, 2) AS VARCHAR) END AS TH_BAGKG,CASE WHEN TH_BAG = FLOOR(TH_BAG) THEN CAST(CAST(TH_BAG AS INT) AS VARCHAR) ELSE CAST(STR(TH_BAG, 15, 2) AS VARCHAR) END AS TH_BAG,TH_WEIGHT,CASE WHEN TH_ACTKM = FLOOR(TH_ACTKM) THEN CAST(CAST(TH_ACTKM AS INT) AS VARCHAR) ELSE CAST(STR(TH_ACTKM, 15, 2) AS VARCHAR) END AS TH_ACTKM from TELRONO_TRIPHISTORY where TH_ChallanNo=@TH_ChallanNo and isNULL(TH_CTB,'')='' and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            da = new SqlDataAdapter(sqlcmdposi, con);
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
                                toolTip.ToolTipTitle = "EMPTY";
                                toolTip.Show("CHALLAN NO. NOT FOUND OR YOU CAN'T CLAIM THIS CHALLAN NO.", txtONECHALLANNO);
                                // Clears details from an earlier challan so they are not left
                                // beside the rejected number.
                                GETCHALLANVALUERESETONE();
                                txtONECHALLANNO.Focus();
                                txtONECHALLANNO.SelectAll();
                            }
                        }
                    }
                }
                else
                {
                    // An emptied challan box clears all the trip and amount fields.
                    GETCHALLANVALUERESETONE();
                }
            }
            catch (SqlException SE)
            {
                // The full exception text is shown with no title. The finally below closes the
                // connection even when an exception came between Open and Close.
                MessageBox.Show(SE.ToString());
            }
            catch (Exception ES)
            {
                MessageBox.Show(ES.ToString());
            }
            finally { con.Close(); }
        }
        #endregion

        #region COMMON METHODS ONE
        /// <summary>
        /// Blanks every trip and amount field a challan lookup can fill. Clearing bags and bag kg
        /// first sets weight to '0' through their TextChanged handlers; the weight box is cleared
        /// after them, so it ends up empty.
        /// </summary>
        private void GETCHALLANVALUERESETONE()
        {
            //RESET
            txtONEVEHICLENO.Text = "";
            txtONEVEHICLETYPE.Text = "";
            txtONEFROMLOCATION.Text = "";
            txtONETOLOCATION.Text = "";
            txtONEMATERIAL.Text = "";
            txtONEBAGKG.Text = "";
            txtONEBAGS.Text = "";
            txtONEWEIGHT.Text = "";
            txtONEDISTKM.Text = "";
            txtONEPMTFAIR.Text = "";
            txtONEPMTAMOUNT.Text = "";
            txtONEGAMOUNT.Text = "";
        }
        #endregion

        #region BAGKG ONE
        /// <summary>
        /// Accepts only digits and control keys such as Backspace, so a typed bag kg is a whole
        /// number. A looked-up value can still hold decimals.
        /// </summary>
        private void txtONEBAGKG_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void txtONEBAGKG_TextChanged(object sender, EventArgs e)
        {
            try
            {
                //WEIGHT
                txtONEWEIGHT.Text = string.IsNullOrEmpty(txtONEBAGS.Text.Trim()) ? "0" : string.IsNullOrEmpty(txtONEBAGKG.Text.Trim()) ? "0" : (Convert.ToDouble(txtONEBAGS.Text.Trim()) * Convert.ToDouble(txtONEBAGKG.Text.Trim()) / 1000).ToString("0.00");
            }
            catch
            {
            }
        }
        #endregion

        #region BAGS ONE
        /// <summary>
        /// Same digit-only filter as bag kg, and it also hides any tooltip set on this box.
        /// </summary>
        private void txtONEBAGS_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtONEBAGS);
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void txtONEBAGS_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Same formula as in txtONEBAGKG_TextChanged, so editing either input recalculates
                // the weight.
                txtONEWEIGHT.Text = string.IsNullOrEmpty(txtONEBAGS.Text.Trim()) ? "0" : string.IsNullOrEmpty(txtONEBAGKG.Text.Trim()) ? "0" : (Convert.ToDouble(txtONEBAGS.Text.Trim()) * Convert.ToDouble(txtONEBAGKG.Text.Trim()) / 1000).ToString("0.00");
            }
            catch
            {
            }
        }
        #endregion

        #region WEIGHT ONE
        /// <summary>
        /// Control keys always pass. Otherwise only digits and a single decimal point are allowed.
        /// </summary>
        private void txtONEWEIGHT_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtONEWEIGHT);
            TextBox src = sender as TextBox;
            if (char.IsControl(e.KeyChar))
            {
                return;
            }
            if (!char.IsDigit(e.KeyChar) && (e.KeyChar != '.'))
            {
                e.Handled = true;
                return;
            }
            // A second decimal point is refused because the text already contains one.
            if ((e.KeyChar == '.') && (src.Text.Contains('.')))
            {
                e.Handled = true;
                return;
            }
            // Once the text has a point, a digit typed after it is refused when three decimals
            // already exist. For '1.234' with the caret at the end, RemainData is '234' with
            // length 3, so a fourth decimal is blocked. Digits typed before the point still go
            // through.
            if (src.Text.Contains('.'))
            {
                int deciPos = src.Text.IndexOf('.');
                string RemainData = src.Text.Substring(deciPos + 1);
                if ((src.SelectionStart > deciPos) && (RemainData.Length >= 3))
                {
                    e.Handled = true;
                    return;
                }
            }
        }

        private void txtONEWEIGHT_TextChanged(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
