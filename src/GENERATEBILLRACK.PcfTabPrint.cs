/*
 * Runs the single-bill PCF-RACK part of the bill form. It lists and prints saved bills, limits
 * what can be typed into the entry combos and number boxes, and loads a challan's trip details
 * when the challan field is left. It also passes changes to bags, weight and rate on to the
 * freight and gross amounts. Printing first fills form fields with the header/footer settings and
 * the firm's contact details, then loads the bill rows and sends all of them to a report template
 * on the default printer. The queries run one after another and reuse the same shared connection,
 * adapter, data set, command and reader fields. The bag handlers set the weight, and the weight's
 * change handler then sets freight and gross.
 */
namespace TRANSPORTMANAGEMENTSOFTWARE
{
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing.Printing;
    using System.Linq;
    using System.Speech.Synthesis;
    using System.Windows.Forms;
    using TRANSPORTMANAGEMENTSOFTWARE.REPORT;

    public partial class GENERATEBILLRACK : Form
    {
        /// <summary>
        /// Opens the bill list form, passing the current invoice, bill-to, combo and firm controls.
        /// Only available in modify mode.
        /// </summary>
        private void pbONESHOW_Click(object sender, EventArgs e)
        {
            // Listing works only on saved bills, so in new-bill mode the click does nothing.
            if (this.rbtnONEMODIFY.Checked)
            {
                BILLPRINTFORM form = new BILLPRINTFORM();
                // The delegate is bound to the new form's TRIPCFTDATA method. The controls are
                // passed as references to the controls themselves, not as copies of their text.
                delPASSDATA passData = new delPASSDATA(form.TRIPCFTDATA);
                // The literal "PCF-RACK" is the same value GETONEPRINT uses to filter TH_BillType,
                // so both places name the same bill type.
                passData(this.txtONEINVOICENO, this.txtONEBILLTOID, this.txtONEBILLTONAME, this.cmbONEENTRYTYPE, this.cmbONETRIPTYPE, this.cmbONETYPE, "PCF-RACK", this.billformat, this.session, this.cmbONEFIRM, this.organization);
                // Show opens the form without blocking, so this form stays usable while the list
                // is open.
                form.Show();
            }
        }

        private void pbONEPRINT_Click(object sender, EventArgs e)
        {
            // As with the list button, printing is allowed only in modify mode, where the invoice
            // number refers to a saved bill.
            if (this.rbtnONEMODIFY.Checked)
            {
                // GETONEPRINT reads the invoice number and the firm combo straight from this form,
                // so they must already hold the bill to print.
                this.GETONEPRINT();
            }
        }

        /// <summary>
        /// Prints the saved PCF-RACK bill for the invoice number and sub-firm to the default
        /// printer. It loads the header/footer settings, then the firm contact details, then the
        /// bill rows, and passes them to the report as parameters.
        /// </summary>
        private void GETONEPRINT()
        {
            try
            {
                // This text reaches the report only through the SNO parameter near the end of the
                // method.
                this.sno = "Developed by TELRONO - +91-9000000001";
                // The header/footer settings are looked up by the sub-firm, which is the text of
                // the firm combo.
                string str = "select BILLHEADER,BILLFOOTER,OTHERINFO,IMAGEPATH,PRINTIMAGE from TELRONO_HEADERFOOTER where SUBFIRM=@SUBFIRM";
                this.da = new SqlDataAdapter(str, this.con);
                // The combo text is trimmed so that trailing spaces do not stop the lookup from
                // matching.
                this.da.SelectCommand.Parameters.AddWithValue("@SUBFIRM", this.cmbONEFIRM.Text.Trim());
                this.ds = new DataSet();
                this.da.Fill(this.ds, "TELRONO_HEADERFOOTER");
                // When several settings rows match, only the first one is used.
                if (this.ds.Tables["TELRONO_HEADERFOOTER"].Rows.Count > 0)
                {
                    this.bheader = this.ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["BILLHEADER"].ToString();
                    this.bfooter = this.ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["BILLFOOTER"].ToString();
                    this.otherinfo = this.ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["OTHERINFO"].ToString();
                    this.imagepath = this.ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["IMAGEPATH"].ToString();
                    // A null PRINTIMAGE makes Convert.ToBoolean throw. The general catch below
                    // then shows the error and nothing is printed.
                    this.printimage = Convert.ToBoolean(this.ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["PRINTIMAGE"]);
                }
                else
                {
                    // With no settings row, the header, footer and other-info parameters go to the
                    // report as empty strings.
                    this.bheader = "";
                    this.bfooter = "";
                    this.otherinfo = "";
                    // Without settings, the report gets a fixed logo path and image printing is
                    // switched off.
                    this.imagepath = @"C:\TMSSOFTWAREREPORTS\LOGO.jpg";
                    this.printimage = false;
                }
                // Contact details are matched on Organization_Name, using the same sub-firm combo
                // text as the header lookup.
                str = "select Phone_No,Mobile_No,Email_Id,TIN_No,CST_No,MSME_No,PAN_No from TELRONO_FIRM where Organization_Name=@Organization_Name";
                this.da = new SqlDataAdapter(str, this.con);
                this.da.SelectCommand.Parameters.AddWithValue("@Organization_Name", this.cmbONEFIRM.Text.Trim());
                this.ds = new DataSet();
                // The table name given to Fill is only a key for reading the results below. It
                // does not need to match the source table.
                this.da.Fill(this.ds, "TELRONO_ORGANIZATION");
                if (this.ds.Tables["TELRONO_ORGANIZATION"].Rows.Count > 0)
                {
                    this.phno = this.ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["Phone_No"].ToString();
                    this.mobno = this.ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["Mobile_No"].ToString();
                    this.emailid = this.ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["Email_Id"].ToString();
                    this.gstinno = this.ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["TIN_No"].ToString();
                    this.cstno = this.ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["CST_No"].ToString();
                    this.msmeno = this.ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["MSME_No"].ToString();
                    this.panno = this.ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["PAN_No"].ToString();
                }
                else
                {
                    // The chained assignment sets all seven contact fields to empty strings, so
                    // the report never receives values left over from an earlier firm.
                    this.phno = this.mobno = this.emailid = this.gstinno = this.cstno = this.msmeno = this.panno = "";
                }
                // The inner join keeps only rows with a bill-to party. The left join adds
                // header/footer data by sub-firm even when there is none. TH_BAGKG is cast to a
                // whole number. Rows are sorted by the letters before the first digit of the bilty
                // number, then by the first run of digits read as an integer. For "AB10", the
                // prefix is "AB" and the digits start at position 3. The digit followed by a
                // non-digit in "AB10t" is at position 4, so the length is 4-3+1=2 and the value is
                // 10. This puts "AB2" before "AB10".
                str = "SELECT TELRONO_TRIPHISTORY.TH_ID,TELRONO_TRIPHISTORY.TH_No,TELRONO_TRIPHISTORY.TH_ARReceiptNo, " +
                      "TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_BiltyDate,TELRONO_TRIPHISTORY.TH_BiltyNo,	" +
                      "TELRONO_TRIPHISTORY.TH_VehicleNo,TELRONO_TRIPHISTORY.TH_VehicleType, TELRONO_TRIPHISTORY.TH_FPartyId as MFPartyId,	" +
                      "TELRONO_TRIPHISTORY.TH_FPartyName as MFPartyName,TELRONO_TRIPHISTORY.TH_TPartyId as MTPartyId,	" +
                      "TELRONO_TRIPHISTORY.TH_TPartyName as MTPartyName,TELRONO_TRIPHISTORY.TH_HSNSAC,TELRONO_TRIPHISTORY.TH_Month,	" +
                      "TELRONO_TRIPHISTORY.TH_Year,TELRONO_TRIPHISTORY.TH_FromWP,TELRONO_TRIPHISTORY.TH_ToWP, TELRONO_TRIPHISTORY.TH_FLocation,	" +
                      "TELRONO_TRIPHISTORY.TH_TLocation,TELRONO_TRIPHISTORY.TH_TMaterial,CAST(TELRONO_TRIPHISTORY.TH_BAGKG as Int) as TH_BAGKG,	" +
                      "TELRONO_TRIPHISTORY.TH_BAG,TELRONO_TRIPHISTORY.TH_Weight,TELRONO_TRIPHISTORY.TH_KMDIST,TELRONO_TRIPHISTORY.TH_KattRate,	" +
                      "TELRONO_TRIPHISTORY.TH_KattAmt,TELRONO_TRIPHISTORY.TH_LoadingRate,TELRONO_TRIPHISTORY.TH_LoadingAmount,	" +
                      "TELRONO_TRIPHISTORY.TH_UnLoadingRate,TELRONO_TRIPHISTORY.TH_UnLoadingAmount,TELRONO_TRIPHISTORY.TH_GROSSAMOUNT,	" +
                      "TELRONO_TRIPHISTORY.TH_EXTRAAL,TELRONO_TRIPHISTORY.TH_EXTRALABEL3,TELRONO_TRIPHISTORY.TH_EXTRA,TELRONO_TRIPHISTORY.TH_ROUNDOFF,	" +
                      "TELRONO_TRIPHISTORY.TH_GROSSAMOUNTDISC,TELRONO_TRIPHISTORY.TH_TDSPER,TELRONO_TRIPHISTORY.TH_TDSAMT,TELRONO_TRIPHISTORY.TH_TDSROUNDOFF,	" +
                      "TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_EntryType,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_GenType,TELRONO_TRIPHISTORY.TH_BillType,TELRONO_TRIPHISTORY.TH_Type,	" +
                      "TELRONO_PARTYMASTER.PartyName,TELRONO_PARTYMASTER.Address,TELRONO_PARTYMASTER.Area,TELRONO_PARTYMASTER.City,TELRONO_PARTYMASTER.State,	" +
                      "TELRONO_PARTYMASTER.StateCode,TELRONO_PARTYMASTER.Pincode,TELRONO_PARTYMASTER.PanNo,	" +
                      "TELRONO_PARTYMASTER.GSTIN,TELRONO_PARTYMASTER.CustomerType,TELRONO_HEADERFOOTER.PRINTIMAGE,TELRONO_HEADERFOOTER.LOGOIMAGE	" +
                      "FROM TELRONO_TRIPHISTORY INNER JOIN TELRONO_PARTYMASTER ON TELRONO_TRIPHISTORY.TH_BillToId=TELRONO_PARTYMASTER.PartyId	" +
                      "LEFT JOIN TELRONO_HEADERFOOTER ON TELRONO_TRIPHISTORY.SubFirm=TELRONO_HEADERFOOTER.SUBFIRM	" +
                      "where TELRONO_TRIPHISTORY.TH_No=@TH_No and TELRONO_TRIPHISTORY.TH_BillType=@TH_BillType and TELRONO_TRIPHISTORY.TH_Type=@TH_Type	" +
                      "and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.SubFirm=@SubFirm and TELRONO_TRIPHISTORY.Firm=@Firm order by LEFT(TELRONO_TRIPHISTORY.TH_BiltyNo,PATINDEX('%[0-9]%',TELRONO_TRIPHISTORY.TH_BiltyNo + '0')-1),   " +
                      "CONVERT(INT,SUBSTRING(TELRONO_TRIPHISTORY.TH_BiltyNo, PATINDEX('%[0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo), PATINDEX('%[0-9][^0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo + 't') - PATINDEX('%[0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo) + 1))";
                // The six parameters below narrow the rows to one invoice of type BILL within the
                // current session, sub-firm and firm.
                this.da = new SqlDataAdapter(str, this.con);
                this.da.SelectCommand.Parameters.AddWithValue("@TH_No", this.txtONEINVOICENO.Text.Trim());
                this.da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "PCF-RACK");
                this.da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                // Session and firm come from this form's own fields, while the sub-firm comes from
                // the combo. A bill saved under another session is not found.
                this.da.SelectCommand.Parameters.AddWithValue("@Session", this.session);
                this.da.SelectCommand.Parameters.AddWithValue("@SubFirm", this.cmbONEFIRM.Text.Trim());
                this.da.SelectCommand.Parameters.AddWithValue("@Firm", this.organization);
                this.dt = new DataTable();
                // A new DataTable is filled each time, so the report only receives the rows of
                // this bill.
                this.da.Fill(this.dt);
                // Nothing prints when no bill rows match. The inner join also drops rows whose
                // bill-to party is missing.
                if (this.dt.Rows.Count > 0)
                {
                    // The report document is created only after rows exist. When nothing matches,
                    // no template is loaded.
                    ReportDocument document = new ReportDocument();
                    try
                    {
                        // The template file name is the bill format prefix followed by "PCF-RACK.rpt",
                        // so each format needs its own file in this folder.
                        document.Load(@"C:\TMSSOFTWAREREPORTS\" + this.billformat + "PCF-RACK.rpt");
                        // The query's column names and aliases are what the template's fields are
                        // matched against, so renaming a column in the SELECT affects the template
                        // too.
                        document.SetDataSource(this.dt);
                        // Each parameter name must match one defined in the template. The values
                        // come from the fields filled by the two lookups above.
                        document.SetParameterValue("FIRM", this.organization);
                        document.SetParameterValue("SUBFIRM", this.cmbONEFIRM.Text.Trim());
                        document.SetParameterValue("BILLHEADER", this.bheader);
                        document.SetParameterValue("BILLFOOTER", this.bfooter);
                        document.SetParameterValue("OTHERINFO", this.otherinfo);
                        document.SetParameterValue("IMAGEPATH", this.imagepath);
                        document.SetParameterValue("PRINTIMAGE", this.printimage);
                        document.SetParameterValue("PHONENO", this.phno);
                        document.SetParameterValue("MOBILENO", this.mobno);
                        document.SetParameterValue("EMAILID", this.emailid);
                        document.SetParameterValue("FGSTINNO", this.gstinno);
                        document.SetParameterValue("MSMENO", this.msmeno);
                        document.SetParameterValue("PANNO", this.panno);
                        document.SetParameterValue("SNO", this.sno);
                        PrintDocument document2 = new PrintDocument();
                        // A new PrintDocument reports the system default printer, so the report always
                        // goes there.
                        document.PrintOptions.PrinterName = document2.PrinterSettings.PrinterName;
                        // Prints one copy of every page, collated; 0, 0 selects all pages.
                        document.PrintToPrinter(1, true, 0, 0);
                    }
                    finally
                    {
                        // Close runs before Dispose inside finally, so the loaded report is
                        // released even when loading, binding or printing throws.
                        document.Close();
                        document.Dispose();
                    }
                }
            }
            catch (SqlException exception)
            {
                // SqlException is caught before Exception because it derives from it. The two
                // error titles tell database failures apart from other failures.
                MessageBox.Show(exception.ToString(), "ERROR 1256", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString(), "ERROR 1260", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // Fill opens and closes the connection on its own, so this Close is effectively a
                // no-op here but matches the pattern used elsewhere.
                this.con.Close();
            }
        }

        /// <summary>
        /// The entry-type combo can be typed into, unlike the trip-type, type and year combos
        /// below, which block every key.
        /// </summary>
        private void cmbONEENTRYTYPE_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Forces typed letters to upper case so stored entry types match the upper-case values
            // the queries compare against.
            e.KeyChar = e.KeyChar.ToString().ToUpper()[0];
        }

        private void cmbONEENTRYTYPE_TextChanged(object sender, EventArgs e)
        {
            // In new-bill mode, a change of entry type clears the grid and recalculates the totals
            // and counts, because rows already added would no longer match the filter.
            if (this.rbtnONENEW.Checked)
            {
                // The data source is cleared before Rows.Clear, because a grid bound to a source
                // does not allow its rows to be cleared directly.
                this.dgvPCFRACK.DataSource = null;
                this.dgvPCFRACK.Rows.Clear();
                // The totals and the count are recalculated from the now-empty grid, so the
                // figures shown match the cleared rows.
                this.GETTOTALONE();
                this.GETGTCOUNTONE();
            }
        }

        private void cmbONETRIPTYPE_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete is handled here because it raises KeyDown but no KeyPress, so the KeyPress
            // handler alone would not block it.
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }

        private void cmbONETRIPTYPE_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Suppressing every key makes the combo selection-only; KeyDown separately blocks
            // Delete, which KeyPress does not see.
            e.Handled = true;
        }

        /// <summary>
        /// Same reset as for the entry type: in new-bill mode, changing the trip type drops any
        /// rows already added.
        /// </summary>
        private void cmbONETRIPTYPE_TextChanged(object sender, EventArgs e)
        {
            if (this.rbtnONENEW.Checked)
            {
                this.dgvPCFRACK.DataSource = null;
                this.dgvPCFRACK.Rows.Clear();
                this.GETTOTALONE();
                this.GETGTCOUNTONE();
            }
        }

        /// <summary>
        /// Together with its KeyPress handler, this makes the type combo selection-only, the same
        /// as the trip-type combo.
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

        /// <summary>
        /// The year combo uses the same pair of handlers, so a year can only be chosen from its
        /// list.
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

        private void txtONECHALLANNO_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typing in the challan field hides any tooltip left over from an earlier failed
            // lookup.
            this.toolTip.Hide(this.txtONECHALLANNO);
        }

        /// <summary>
        /// When the field is left, the challan is checked against completed (status "C") bills and
        /// claims with the same entry type, trip type, type, session and firm, under any sub-firm.
        /// It is then reloaded for its own invoice, rejected as used elsewhere, or looked up as a
        /// new challan.
        /// </summary>
        private void txtONECHALLANNO_Leave(object sender, EventArgs e)
        {
            try
            {
                // Leaving an empty challan field just clears the loaded challan details.
                if (!string.IsNullOrEmpty(this.txtONECHALLANNO.Text.Trim()))
                {
                    // An invoice number is required first, because the duplicate check compares
                    // against it.
                    if (string.IsNullOrEmpty(this.txtONEINVOICENO.Text.Trim()))
                    {
                        this.toolTip.ToolTipTitle = "EMPTY";
                        this.toolTip.Show("INVOICE NO. SHOULD NOT EMPTY", this.txtONEINVOICENO);
                        this.txtONEINVOICENO.Focus();
                    }
                    else
                    {
                        // The connection is opened here because ExecuteReader needs an open
                        // connection, unlike Fill.
                        this.con.Open();
                        // This first query only checks whether the challan exists. The same filter
                        // is repeated below to read the invoice number and sub-firm that hold it.
                        string cmdText = "select TH_No from TELRONO_TRIPHISTORY where TH_BiltyNo=@TH_BiltyNo and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and (TH_Type=@TH_Type or TH_Type=@TH_Type1) and TH_THStatus=@TH_THStatus and Session=@Session and Firm=@Firm";
                        this.cmd = new SqlCommand(cmdText, this.con);
                        this.cmd.Parameters.AddWithValue("@TH_BiltyNo", this.txtONECHALLANNO.Text.Trim());
                        this.cmd.Parameters.AddWithValue("@TH_ENTRYTYPE", this.cmbONEENTRYTYPE.Text.Trim());
                        this.cmd.Parameters.AddWithValue("@TH_TripType", this.cmbONETRIPTYPE.Text.Trim());
                        this.cmd.Parameters.AddWithValue("@TH_GenType", this.cmbONETYPE.Text.Trim());
                        // Both BILL and CLAIM records count as already using the challan, because
                        // of the OR in the query.
                        this.cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                        this.cmd.Parameters.AddWithValue("@TH_Type1", "CLAIM");
                        this.cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                        this.cmd.Parameters.AddWithValue("@Session", this.session);
                        this.cmd.Parameters.AddWithValue("@Firm", this.organization);
                        this.reader = this.cmd.ExecuteReader();
                        // HasRows must be read before the connection closes. The reader is left
                        // open here, and the reader and connection are reused by the next query,
                        // which opens its own connection through Fill.
                        bool hasRows = (this.reader != null) && this.reader.HasRows;
                        // The connection is closed right after HasRows is read. The next steps use
                        // Fill, which opens the connection by itself.
                        this.con.Close();
                        if (hasRows)
                        {
                            // The filter matches the existence check. Only the first returned row
                            // decides which invoice is treated as the holder.
                            cmdText = "select TH_No,SubFirm from TELRONO_TRIPHISTORY where TH_BiltyNo=@TH_BiltyNo and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and (TH_Type=@TH_Type or TH_Type=@TH_Type1) and TH_THStatus=@TH_THStatus and Session=@Session and Firm=@Firm";
                            this.da = new SqlDataAdapter(cmdText, this.con);
                            this.da.SelectCommand.Parameters.AddWithValue("@TH_BiltyNo", this.txtONECHALLANNO.Text.Trim());
                            this.da.SelectCommand.Parameters.AddWithValue("@TH_ENTRYTYPE", this.cmbONEENTRYTYPE.Text.Trim());
                            this.da.SelectCommand.Parameters.AddWithValue("@TH_TripType", this.cmbONETRIPTYPE.Text.Trim());
                            this.da.SelectCommand.Parameters.AddWithValue("@TH_GenType", this.cmbONETYPE.Text.Trim());
                            this.da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                            this.da.SelectCommand.Parameters.AddWithValue("@TH_Type1", "CLAIM");
                            this.da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                            this.da.SelectCommand.Parameters.AddWithValue("@Session", this.session);
                            this.da.SelectCommand.Parameters.AddWithValue("@Firm", this.organization);
                            this.ds = new DataSet();
                            this.da.Fill(this.ds, "TELRONO_TRIPHISTORY");
                            if (this.ds.Tables["TELRONO_TRIPHISTORY"].Rows.Count > 0)
                            {
                                // gbillno and gsubfirm are form fields. They keep the last holder
                                // found until the next lookup replaces them.
                                this.gbillno = this.ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_No"].ToString();
                                this.gsubfirm = this.ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["SubFirm"].ToString();
                                // A match on another invoice number blocks the challan and names
                                // the invoice and sub-firm that already hold it.
                                if (this.gbillno.Equals(this.txtONEINVOICENO.Text.Trim()))
                                {
                                    // Reached only when the challan is already on a completed bill
                                    // or claim and that record's TH_No equals the invoice number
                                    // being edited, so the same invoice can reload its own
                                    // challan. This lookup filters on TH_ChallanNo, not
                                    // TH_BiltyNo, and binds @TH_Type to the general type combo.
                                    cmdText = "select TH_Date,TH_VehicleNo,TH_VehicleType,TH_FLocation,TH_TLocation,TH_TMaterial,CASE WHEN TH_BAGKG = FLOOR(TH_BAGKG) THEN CAST(CAST(TH_BAGKG AS INT) AS VARCHAR) ELSE CAST(STR(TH_BAGKG, 15, 2) AS VARCHAR) END AS TH_BAGKG,CASE WHEN TH_BAG = FLOOR(TH_BAG) THEN CAST(CAST(TH_BAG AS INT) AS VARCHAR) ELSE CAST(STR(TH_BAG, 15, 2) AS VARCHAR) END AS TH_BAG,TH_WEIGHT,CASE WHEN TH_ACTKM = FLOOR(TH_ACTKM) THEN CAST(CAST(TH_ACTKM AS INT) AS VARCHAR) ELSE CAST(STR(TH_ACTKM, 15, 2) AS VARCHAR) END AS TH_ACTKM from TELRONO_TRIPHISTORY where TH_ChallanNo=@TH_ChallanNo and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                                    this.da = new SqlDataAdapter(cmdText, this.con);
                                    this.da.SelectCommand.Parameters.AddWithValue("@TH_ChallanNo", this.txtONECHALLANNO.Text.Trim());
                                    this.da.SelectCommand.Parameters.AddWithValue("@TH_ENTRYTYPE", this.cmbONEENTRYTYPE.Text.Trim());
                                    this.da.SelectCommand.Parameters.AddWithValue("@TH_TripType", this.cmbONETRIPTYPE.Text.Trim());
                                    this.da.SelectCommand.Parameters.AddWithValue("@TH_Type", this.cmbONETYPE.Text.Trim());
                                    this.da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                                    this.da.SelectCommand.Parameters.AddWithValue("@Session", this.session);
                                    // Both SubFirm and Firm are bound to the organisation value,
                                    // so only challans recorded with SubFirm equal to the
                                    // organisation are found.
                                    this.da.SelectCommand.Parameters.AddWithValue("@SubFirm", this.organization);
                                    this.da.SelectCommand.Parameters.AddWithValue("@Firm", this.organization);
                                    this.ds = new DataSet();
                                    this.da.Fill(this.ds, "TELRONO_TRIPHISTORY");
                                    if (this.ds.Tables["TELRONO_TRIPHISTORY"].Rows.Count > 0)
                                    {
                                        // The date text goes into the date control, so its format
                                        // must be one the control accepts.
                                        this.dateOneBilty.Text = this.ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_Date"].ToString();
                                        this.txtONEVEHICLENO.Text = this.ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_VehicleNo"].ToString();
                                        this.txtONEVEHICLETYPE.Text = this.ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_VehicleType"].ToString();
                                        this.txtONEFROMLOCATION.Text = this.ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_FLocation"].ToString();
                                        this.txtONETOLOCATION.Text = this.ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_TLocation"].ToString();
                                        this.txtONEMATERIAL.Text = this.ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_TMaterial"].ToString();
                                        this.txtONEBAGKG.Text = this.ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_BAGKG"].ToString();
                                        this.txtONEBAGS.Text = this.ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_BAG"].ToString();
                                        this.txtONEWEIGHT.Text = this.ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_WEIGHT"].ToString();
                                        this.txtONEDISTKM.Text = this.ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_ACTKM"].ToString();
                                    }
                                }
                                else
                                {
                                    // The user is told which invoice and firm hold the challan,
                                    // and focus returns to the field with its text selected so it
                                    // can be replaced.
                                    MessageBox.Show("CHALLAN NO. ALREADY EXIST IN AN INVOICE NO.  -- " + this.gbillno + " ON FIRM " + this.gsubfirm);
                                    this.txtONECHALLANNO.Focus();
                                    this.txtONECHALLANNO.SelectAll();
                                }
                            }
                        }
                        else
                        {
                            // Unlike the reload query above, this one adds ISNULL(TH_CTB,'')='',
                            // so a new challan is offered only while that column is empty. Each
                            // CASE returns whole numbers without decimals and other values with
                            // two places, e.g. 25.0 shows as "25" and 25.5 as "25.50".
                            cmdText = "select TH_Date,TH_VehicleNo,TH_VehicleType,TH_FLocation,TH_TLocation,TH_TMaterial,CASE WHEN TH_BAGKG = FLOOR(TH_BAGKG) THEN CAST(CAST(TH_BAGKG AS INT) AS VARCHAR) ELSE CAST(STR(TH_BAGKG, 15, 2) AS VARCHAR) END AS TH_BAGKG,CASE WHEN TH_BAG = FLOOR(TH_BAG) THEN CAST(CAST(TH_BAG AS INT) AS VARCHAR) ELSE CAST(STR(TH_BAG, 15, 2) AS VARCHAR) END AS TH_BAG,TH_WEIGHT,CASE WHEN TH_ACTKM = FLOOR(TH_ACTKM) THEN CAST(CAST(TH_ACTKM AS INT) AS VARCHAR) ELSE CAST(STR(TH_ACTKM, 15, 2) AS VARCHAR) END AS TH_ACTKM from TELRONO_TRIPHISTORY where TH_ChallanNo=@TH_ChallanNo and ISNULL(TH_CTB,'')='' and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            // Both SubFirm and Firm are bound to the organisation value here too,
                            // just like in the reload query.
                            this.da = new SqlDataAdapter(cmdText, this.con);
                            this.da.SelectCommand.Parameters.AddWithValue("@TH_ChallanNo", this.txtONECHALLANNO.Text.Trim());
                            this.da.SelectCommand.Parameters.AddWithValue("@TH_ENTRYTYPE", this.cmbONEENTRYTYPE.Text.Trim());
                            this.da.SelectCommand.Parameters.AddWithValue("@TH_TripType", this.cmbONETRIPTYPE.Text.Trim());
                            this.da.SelectCommand.Parameters.AddWithValue("@TH_Type", this.cmbONETYPE.Text.Trim());
                            this.da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                            this.da.SelectCommand.Parameters.AddWithValue("@Session", this.session);
                            this.da.SelectCommand.Parameters.AddWithValue("@SubFirm", this.organization);
                            this.da.SelectCommand.Parameters.AddWithValue("@Firm", this.organization);
                            this.ds = new DataSet();
                            this.da.Fill(this.ds, "TELRONO_TRIPHISTORY");
                            // Filling these fields runs their change handlers. The bag and
                            // kg-per-bag values recompute the weight, and the loaded weight then
                            // recomputes freight and gross.
                            if (this.ds.Tables["TELRONO_TRIPHISTORY"].Rows.Count > 0)
                            {
                                this.dateOneBilty.Text = this.ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_Date"].ToString();
                                this.txtONEVEHICLENO.Text = this.ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_VehicleNo"].ToString();
                                this.txtONEVEHICLETYPE.Text = this.ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_VehicleType"].ToString();
                                this.txtONEFROMLOCATION.Text = this.ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_FLocation"].ToString();
                                this.txtONETOLOCATION.Text = this.ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_TLocation"].ToString();
                                this.txtONEMATERIAL.Text = this.ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_TMaterial"].ToString();
                                this.txtONEBAGKG.Text = this.ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_BAGKG"].ToString();
                                this.txtONEBAGS.Text = this.ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_BAG"].ToString();
                                this.txtONEWEIGHT.Text = this.ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_WEIGHT"].ToString();
                                this.txtONEDISTKM.Text = this.ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_ACTKM"].ToString();
                            }
                            else
                            {
                                // The tooltip covers two cases: the challan does not exist, or it
                                // is no longer free (TH_CTB is filled).
                                this.toolTip.ToolTipTitle = "EMPTY";
                                this.toolTip.Show("CHALLAN NO. NOT FOUND OR YOU CAN'T CLAIM THIS CHALLAN NO.", this.txtONECHALLANNO);
                                // The reset also clears the rate and the amounts, so a bill row
                                // cannot keep totals from an earlier challan.
                                this.GETCHALLANVALUERESETONE();
                                this.txtONECHALLANNO.Focus();
                                this.txtONECHALLANNO.SelectAll();
                            }
                        }
                    }
                }
                else
                {
                    // The freight rate, freight amount and gross amount are cleared along with the
                    // challan details.
                    this.GETCHALLANVALUERESETONE();
                }
            }
            catch (SqlException exception)
            {
                // Unlike GETONEPRINT, these messages show the full exception text without a title.
                MessageBox.Show(exception.ToString());
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString());
            }
            finally
            {
                // Close also runs when the invoice check failed and the connection was never
                // opened. Closing a connection that is already closed does nothing.
                this.con.Close();
            }
        }

        /// <summary>
        /// Clears the twelve fields that come from a challan or are worked out from it. It is
        /// called when the challan field is empty or the lookup finds nothing.
        /// </summary>
        private void GETCHALLANVALUERESETONE()
        {
            this.txtONEVEHICLENO.Text = "";
            this.txtONEVEHICLETYPE.Text = "";
            this.txtONEFROMLOCATION.Text = "";
            this.txtONETOLOCATION.Text = "";
            this.txtONEMATERIAL.Text = "";
            // Clearing kg per bag and bags fires their handlers, which set the weight to "0". The
            // weight handler in turn sets freight and gross to "0".
            this.txtONEBAGKG.Text = "";
            this.txtONEBAGS.Text = "";
            // Blanking the weight fires the weight handler again, and it writes "0" into freight
            // and gross once more.
            this.txtONEWEIGHT.Text = "";
            this.txtONEDISTKM.Text = "";
            this.txtONEPMTFAIR.Text = "";
            // Freight and gross are cleared last, after the cascades above have written "0" into
            // them, so they end up empty rather than "0".
            this.txtONEPMTAMOUNT.Text = "";
            this.txtONEGAMOUNT.Text = "";
        }

        private void txtONEBAGKG_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control keys such as Backspace pass, so kg per bag and bag count
            // accept whole numbers only.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Either bags or kg per bag being empty gives "0" before any conversion, so clearing one
        /// field never throws.
        /// </summary>
        private void txtONEBAGKG_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Weight in tonnes is bags times kg per bag divided by 1000, e.g. 400 bags x 50 kg
                // = 20000 kg = "20.00". An empty field gives "0". A failed conversion is swallowed
                // and the weight keeps its old value.
                this.txtONEWEIGHT.Text = string.IsNullOrEmpty(this.txtONEBAGS.Text.Trim()) ? "0" : (string.IsNullOrEmpty(this.txtONEBAGKG.Text.Trim()) ? "0" : ((((Convert.ToDouble(this.txtONEBAGS.Text.Trim()) * Convert.ToDouble(this.txtONEBAGKG.Text.Trim())) / 1000.0)).ToString("0.00")));
            }
            catch
            {
            }
        }

        private void txtONEBAGS_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typing hides any tooltip shown earlier on the bags field.
            this.toolTip.Hide(this.txtONEBAGS);
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void txtONEBAGS_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Same formula as the kg-per-bag handler, so a change in either field recomputes
                // the weight.
                this.txtONEWEIGHT.Text = string.IsNullOrEmpty(this.txtONEBAGS.Text.Trim()) ? "0" : (string.IsNullOrEmpty(this.txtONEBAGKG.Text.Trim()) ? "0" : ((((Convert.ToDouble(this.txtONEBAGS.Text.Trim()) * Convert.ToDouble(this.txtONEBAGKG.Text.Trim())) / 1000.0)).ToString("0.00")));
            }
            catch
            {
            }
        }

        private void txtONEWEIGHT_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.toolTip.Hide(this.txtONEWEIGHT);
            // The handler casts its sender to a TextBox, so it expects to be attached to the
            // weight text box.
            TextBox box = sender as TextBox;
            // Control keys such as Backspace always pass.
            if (!char.IsControl(e.KeyChar))
            {
                // Anything other than a digit or a point is refused. Control keys reach this check
                // only if they are not control characters.
                if (!char.IsDigit(e.KeyChar) && (e.KeyChar != '.'))
                {
                    e.Handled = true;
                }
                else
                {
                    // Only one decimal point is allowed.
                    if ((e.KeyChar == '.') && box.Text.Contains<char>('.'))
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        if (box.Text.Contains<char>('.'))
                        {
                            // For "12.345" the point is at index 2 and the text after it is "345",
                            // which is three characters long. With the caret after the point a
                            // fourth digit is blocked, but with the caret before the point more
                            // whole-number digits are still allowed.
                            int index = box.Text.IndexOf('.');
                            string str = box.Text.Substring(index + 1);
                            // Limits input to at most three digits after the decimal point, but
                            // only while the caret is past the point. Pasted text is not checked.
                            if ((box.SelectionStart > index) && (str.Length >= 3))
                            {
                                e.Handled = true;
                            }
                        }
                    }
                }
            }
        }

        private void txtONEWEIGHT_TextChanged(object sender, EventArgs e)
        {
            // Because the bag handlers set the weight text, typing bags or kg per bag ends up
            // running this handler as well.
            try
            {
                // Freight is weight times the per-tonne rate, e.g. 20.00 x 350 = "7000.00".
                // Setting the weight here, even from the bag handlers, cascades into the freight
                // and gross amounts.
                this.txtONEPMTAMOUNT.Text = string.IsNullOrEmpty(this.txtONEWEIGHT.Text.Trim()) ? "0" : (string.IsNullOrEmpty(this.txtONEPMTFAIR.Text.Trim()) ? "0" : ((Convert.ToDouble(this.txtONEWEIGHT.Text.Trim()) * Convert.ToDouble(this.txtONEPMTFAIR.Text.Trim()))).ToString("0.00"));
                // The gross amount is the freight amount only; no other charges are added at this
                // point.
                this.txtONEGAMOUNT.Text = string.IsNullOrEmpty(this.txtONEPMTAMOUNT.Text.Trim()) ? "0" : this.txtONEPMTAMOUNT.Text.Trim();
            }
            catch
            {
            }
        }

        private void txtONEDISTKM_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void txtONEDISTKM_TextChanged(object sender, EventArgs e)
        {
        }

        private void txtONEPMTFAIR_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typing hides any tooltip shown earlier on the rate field.
            this.toolTip.Hide(this.txtONEPMTFAIR);
            // A second '.' is refused. Digits, control keys and a first '.' pass, and no limit is
            // set on decimal places.
            if (e.KeyChar == '.')
            {
                // For "12.5", typing another '.' is blocked. Trimming makes no difference here,
                // because only the presence of a point is checked.
                if (this.txtONEPMTFAIR.Text.Trim().Contains("."))
                {
                    e.Handled = true;
                }
            }
            else if (!char.IsDigit(e.KeyChar) && (!char.IsControl(e.KeyChar) && (e.KeyChar != '.')))
            {
                e.Handled = true;
            }
        }
    }
}
