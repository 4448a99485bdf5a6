/*
 * Prints an FCI sale bill and runs the FCI sale entry tab of the bill form: key filters on its
 * boxes, the line grid, the bill-to lookup list and the chain of totals. GETTOTALTHREE sums the
 * grid lines into gamountTHREE and the total boxes. It then calls four calculators in a fixed
 * order: other charge on the gross amount, round-off of that total into txtTHREEGTOTAL, TDS on
 * txtTHREEGTOTAL, and round-off of the net into txtTHREETAMOUNT. Each step reads what the step
 * before it wrote, through shared fields or text boxes, so the order must be kept. GETTHREEPRINT
 * reads header, firm and bill rows through the shared connection and adapter fields and sends a
 * Crystal report straight to the default printer.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Linq;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLFCI : Form
    {

        /// <summary>
        /// Looks up header and footer settings and contact details for the firm chosen in
        /// cmbTHREEFIRM, loads the rows of the bill in txtTHREEBILLNO, and prints them as one
        /// report. If the bill query returns no rows, nothing is printed and no message is shown.
        /// Any failure, including a missing report file, is shown in a message box: "ERROR 4423"
        /// for database errors and "ERROR 4427" for the rest. The connection is closed in every
        /// case.
        /// </summary>
        void GETTHREEPRINT()
        {
            try
            {

                // sno is handed to the report as the SNO parameter further down.
                sno = "Developed by TELRONO - +91-0000000000";

                // The lookup key is the trimmed sub-firm text from the combo box, and only the
                // first matching row is read.
                query = "select BILLHEADER,BILLFOOTER,OTHERINFO,IMAGEPATH,PRINTIMAGE from TELRONO_HEADERFOOTER where SUBFIRM=@SUBFIRM";
                da = new SqlDataAdapter(query, con);
                da.SelectCommand.Parameters.AddWithValue("@SUBFIRM", cmbTHREEFIRM.Text.Trim());

                ds = new DataSet();

                da.Fill(ds, "TELRONO_HEADERFOOTER");

                // If the sub-firm has no header row, blank header and footer and a fixed logo path
                // are used.
                if (ds.Tables["TELRONO_HEADERFOOTER"].Rows.Count > 0)
                {

                    bheader = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["BILLHEADER"].ToString();

                    bfooter = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["BILLFOOTER"].ToString();

                    otherinfo = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["OTHERINFO"].ToString();

                    imagepath = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["IMAGEPATH"].ToString();

                    // A NULL PRINTIMAGE value makes Convert.ToBoolean throw, so the general
                    // handler shows "ERROR 4427" and nothing is printed.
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

                // Organization_Name is matched against the same sub-firm text, so contact details
                // come from the firm record whose name equals the chosen sub-firm.
                query = "select Phone_No,Mobile_No,Email_Id,TIN_No,CST_No,MSME_No,PAN_No from TELRONO_FIRM where Organization_Name=@Organization_Name";
                da = new SqlDataAdapter(query, con);
                da.SelectCommand.Parameters.AddWithValue("@Organization_Name", cmbTHREEFIRM.Text.Trim());

                ds = new DataSet();

                da.Fill(ds, "TELRONO_ORGANIZATION");

                // If no organisation row is found, the contact fields are printed blank.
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
                    // The chained assignment blanks all seven contact strings, so no value from an
                    // earlier print carries over through these shared fields.
                    phno = mobno = emailid = gstinno = cstno = msmeno = panno = "";
                }



                // Trip rows are inner-joined to the party master on the bill-to id, so a line
                // whose bill-to party is missing is left out of the bill. The header table is
                // left-joined, so a sub-firm without header settings still returns its lines, with
                // null PRINTIMAGE and LOGOIMAGE columns. TH_BAGKG is cast to int before it reaches
                // the report.
                query = "SELECT TELRONO_TRIPHISTORY.TH_ID,TELRONO_TRIPHISTORY.TH_No," +
                    "TELRONO_TRIPHISTORY.TH_ARReceiptNo, " +
                    "TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_BiltyDate,TELRONO_TRIPHISTORY.TH_BiltyNo, " +
                    "TELRONO_TRIPHISTORY.TH_VehicleNo, " +
                    "TELRONO_TRIPHISTORY.TH_VehicleType, TELRONO_TRIPHISTORY.TH_FPartyId as MFPartyId, " +
                    "TELRONO_TRIPHISTORY.TH_FPartyName as MFPartyName," +
                    "TELRONO_TRIPHISTORY.TH_TPartyId as MTPartyId, " +
                    "TELRONO_TRIPHISTORY.TH_TPartyName as MTPartyName, " +
                    "TELRONO_TRIPHISTORY.TH_HSNSAC," +
                    "TELRONO_TRIPHISTORY.TH_Month,TELRONO_TRIPHISTORY.TH_Year,TELRONO_TRIPHISTORY.TH_FromMonth,TELRONO_TRIPHISTORY.TH_FromYear,TELRONO_TRIPHISTORY.TH_ToMonth,TELRONO_TRIPHISTORY.TH_ToYear," +
                    "TELRONO_TRIPHISTORY.TH_FromWP," +
                    "TELRONO_TRIPHISTORY.TH_ToWP,TELRONO_TRIPHISTORY.TH_DropLocation,TELRONO_TRIPHISTORY.TH_CLocation,TELRONO_TRIPHISTORY.TH_FLocation,TELRONO_TRIPHISTORY.TH_TLocation," +
                    "TELRONO_TRIPHISTORY.TH_TMaterial,CAST(TELRONO_TRIPHISTORY.TH_BAGKG as Int) as TH_BAGKG, TELRONO_TRIPHISTORY.TH_CFT,TELRONO_TRIPHISTORY.TH_QUANTITY, " +
                    "TELRONO_TRIPHISTORY.TH_BAG,TELRONO_TRIPHISTORY.TH_Weight,TELRONO_TRIPHISTORY.TH_KMDIST," +
                    "TELRONO_TRIPHISTORY.TH_KattRate,TELRONO_TRIPHISTORY.TH_KattAmt,TELRONO_TRIPHISTORY.TH_LoadingRate,TELRONO_TRIPHISTORY.TH_LoadingAmount," +
                    "TELRONO_TRIPHISTORY.TH_UnLoadingRate,TELRONO_TRIPHISTORY.TH_UnLoadingAmount,TELRONO_TRIPHISTORY.TH_GROSSAMOUNT," +
                    "TELRONO_TRIPHISTORY.TH_EXTRAAL,TELRONO_TRIPHISTORY.TH_EXTRALABEL3,TELRONO_TRIPHISTORY.TH_EXTRA,TELRONO_TRIPHISTORY.TH_ROUNDOFF,TELRONO_TRIPHISTORY.TH_GROSSAMOUNTDISC,TELRONO_TRIPHISTORY.TH_TDSPER,TELRONO_TRIPHISTORY.TH_TDSAMT,TELRONO_TRIPHISTORY.TH_TDSROUNDOFF," +
                    "TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_EntryType,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_GenType,TELRONO_TRIPHISTORY.TH_BillType,TELRONO_TRIPHISTORY.TH_Type," +
                    "TELRONO_PARTYMASTER.PartyName,TELRONO_PARTYMASTER.Address,TELRONO_PARTYMASTER.Area,TELRONO_PARTYMASTER.City,TELRONO_PARTYMASTER.State,TELRONO_PARTYMASTER.StateCode,TELRONO_PARTYMASTER.Pincode,TELRONO_PARTYMASTER.PanNo," +
                    "TELRONO_PARTYMASTER.GSTIN,TELRONO_PARTYMASTER.CustomerType,TELRONO_HEADERFOOTER.PRINTIMAGE,TELRONO_HEADERFOOTER.LOGOIMAGE FROM TELRONO_TRIPHISTORY INNER JOIN TELRONO_PARTYMASTER ON " +
                    "TELRONO_TRIPHISTORY.TH_BillToId=TELRONO_PARTYMASTER.PartyId LEFT JOIN TELRONO_HEADERFOOTER ON TELRONO_TRIPHISTORY.SubFirm=TELRONO_HEADERFOOTER.SUBFIRM where " +
                    "TELRONO_TRIPHISTORY.TH_No=@TH_No and TELRONO_TRIPHISTORY.TH_BillType=@TH_BillType and TELRONO_TRIPHISTORY.TH_Type=@TH_Type and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.SubFirm=@SubFirm and TELRONO_TRIPHISTORY.Firm=@Firm";

                da = new SqlDataAdapter(query, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", txtTHREEBILLNO.Text.Trim());
                // Bill type and record type are fixed, so only bill rows of FCI sale entries
                // match; session and organization come from form-level fields and keep bills of
                // other sessions and firms apart.
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "FCI SALE-ENTRY");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                dt = new DataTable();
                da.Fill(dt);

                if (dt.Rows.Count > 0)
                {

                    // The inner finally closes and disposes the report even when loading, binding
                    // or printing throws, so the report is released before the outer handler shows
                    // the error.
                    ReportDocument cryRpt = new ReportDocument();
                    try
                    {

                        // The file name is billformat followed by a fixed suffix, so each bill
                        // format needs its own report file in this folder; a missing file makes
                        // Load throw.
                        cryRpt.Load(@"C:\TMSSOFTWAREREPORTS\" + billformat + "FCI SALE-ENTRY.rpt");

                        // The report binds its fields to the table's columns by name, so the
                        // column names and aliases in the query, such as MFPartyName, must stay as
                        // the report expects them.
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

                        // A new PrintDocument's settings name the system default printer, and that
                        // printer receives the report.
                        PrintDocument pd = new PrintDocument();

                        cryRpt.PrintOptions.PrinterName = pd.PrinterSettings.PrinterName;

                        // Prints one collated copy; start and end page 0 mean every page.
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
                // The full exception text, including the stack trace, is shown; the two titles
                // tell database errors apart from all other errors.
                MessageBox.Show(ex.ToString(), "ERROR 4423", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 4427", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Fill opens and closes a closed connection by itself, so this Close matters only
                // when the connection was already open.
                con.Close();
            }
        }

        /// <summary>
        /// Delete is swallowed here and KeyPress rejects every typed character, so the year can
        /// only change through the drop-down list.
        /// </summary>
        private void cmbTHREEYEAR_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }

        private void cmbTHREEYEAR_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }


        /// <summary>
        /// Hides the tooltip on this box once the user types, and accepts only digits and control
        /// keys such as Backspace, so the despatched bag count stays a whole number that
        /// GETTOTALTHREE can convert with Convert.ToInt32.
        /// </summary>
        private void txtTHREEDESPATCHEDBAGS_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtTHREEDESPATCHEDBAGS);

            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Accepts digits, control keys and one dot, with at most three digits after the dot.
        /// Example: with "12.345" and the caret at the end another digit is rejected, but with the
        /// caret before the dot it is accepted, so the whole-number part can still grow. Pasted
        /// text does not raise KeyPress and is not filtered here.
        /// </summary>
        private void txtTHREEDESPATCHEDQTY_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtTHREEDESPATCHEDQTY);

            // The box is taken from sender, so the handler reads whichever text box raised the
            // event.
            TextBox textBox = sender as TextBox;

            // Allow control characters
            if (char.IsControl(e.KeyChar))
                return;

            // Allow digits
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
                return;
            }

            // Allow only one dot
            if (e.KeyChar == '.' && textBox.Text.Contains('.'))
            {
                e.Handled = true;
                return;
            }

            // Check for limiting after decimal point
            if (textBox.Text.Contains('.'))
            {
                int dotIndex = textBox.Text.IndexOf('.');
                string afterDot = textBox.Text.Substring(dotIndex + 1);

                // If caret is after the dot
                if (textBox.SelectionStart > dotIndex && afterDot.Length >= 3)
                {
                    e.Handled = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Same filter as the despatched bags box; received bags must also parse as whole numbers
        /// in GETTOTALTHREE.
        /// </summary>
        private void txtTHREERECEIVEDBAGS_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtTHREERECEIVEDBAGS);

            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same three-decimal filter as the despatched quantity box.
        /// </summary>
        private void txtTHREERECEIVEDQTY_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtTHREERECEIVEDQTY);

            TextBox textBox = sender as TextBox;

            // Allow control characters
            if (char.IsControl(e.KeyChar))
                return;

            // Allow digits
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
                return;
            }

            // Allow only one dot
            if (e.KeyChar == '.' && textBox.Text.Contains('.'))
            {
                e.Handled = true;
                return;
            }

            // Check for limiting after decimal point
            if (textBox.Text.Contains('.'))
            {
                int dotIndex = textBox.Text.IndexOf('.');
                string afterDot = textBox.Text.Substring(dotIndex + 1);

                // If caret is after the dot
                if (textBox.SelectionStart > dotIndex && afterDot.Length >= 3)
                {
                    e.Handled = true;
                    return;
                }
            }
        }
        /// <summary>
        /// Same three-decimal filter for the line amount, although totals are displayed with two
        /// decimals.
        /// </summary>
        private void txtTHREEGAMOUNT_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtTHREEGAMOUNT);

            TextBox textBox = sender as TextBox;

            // Allow control characters
            if (char.IsControl(e.KeyChar))
                return;

            // Allow digits
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
                return;
            }

            // Allow only one dot
            if (e.KeyChar == '.' && textBox.Text.Contains('.'))
            {
                e.Handled = true;
                return;
            }

            // Check for limiting after decimal point
            if (textBox.Text.Contains('.'))
            {
                int dotIndex = textBox.Text.IndexOf('.');
                string afterDot = textBox.Text.Substring(dotIndex + 1);

                // If caret is after the dot
                if (textBox.SelectionStart > dotIndex && afterDot.Length >= 3)
                {
                    e.Handled = true;
                    return;
                }
            }
        }

        private void txtTHREEGAMOUNT_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Delete and typing are blocked, so the sign can only be picked from the list;
        /// CALCULATEBELOWABOVETHREE adds the percentage only when the text is "+" and subtracts it
        /// for any other text.
        /// </summary>
        private void cmbTHREEOTHCHGAL_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }

        private void cmbTHREEOTHCHGAL_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// A sign change reruns the whole chain after the line totals, in the order in which the
        /// values depend on each other.
        /// </summary>
        private void cmbTHREEOTHCHGAL_TextChanged(object sender, EventArgs e)
        {
            CALCULATEBELOWABOVETHREE();
            CALCULATEBELOWABOVEROUNDOFFTHREE();
            CALCULATETDSTHREE();
            CALCULATETDSROUNDOFFTHREE();
        }

        /// <summary>
        /// Accepts digits, control keys and one dot; a dot already in the trimmed text blocks a
        /// second one, and unlike the quantity boxes the number of decimals is not limited.
        /// </summary>
        private void txtTHREEEXTRALABEL1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                if (txtTHREEEXTRALABEL1.Text.Trim().Contains("."))
                {
                    e.Handled = true;
                }
                else
                {
                    return;
                }
            }
            else if (!char.IsControl(e.KeyChar)
                       && !char.IsDigit(e.KeyChar)
                       && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The percentage feeds the other charge, so all four steps of the chain are rerun.
        /// </summary>
        private void txtTHREEEXTRALABEL1_TextChanged(object sender, EventArgs e)
        {
            CALCULATEBELOWABOVETHREE();
            CALCULATEBELOWABOVEROUNDOFFTHREE();
            CALCULATETDSTHREE();
            CALCULATETDSROUNDOFFTHREE();
        }
        /// <summary>
        /// Same single-dot filter as the extra percentage box.
        /// </summary>
        private void txtTHREETDSPER_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                if (txtTHREETDSPER.Text.Trim().Contains("."))
                {
                    e.Handled = true;
                }
                else
                {
                    return;
                }
            }
            else if (!char.IsControl(e.KeyChar)
                       && !char.IsDigit(e.KeyChar)
                       && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The TDS percentage does not affect the gross total, so only the TDS amount and its
        /// round-off are recomputed.
        /// </summary>
        private void txtTHREETDSPER_TextChanged(object sender, EventArgs e)
        {
            CALCULATETDSTHREE();
            CALCULATETDSROUNDOFFTHREE();
        }

        /// <summary>
        /// Rebuilds the grid totals from scratch on each call by reading the displayed text of each
        /// row's cells, writes them to the total boxes, then runs the calculation chain. Example:
        /// two rows with amounts 1200.5 and 800 give gamountTHREE 2000.5, txtTHREETOTAMOUNT
        /// "2000.5" and txtTHREETAMOUNT "2000.50" until the TDS round-off overwrites it.
        /// </summary>
        void GETTOTALTHREE()

        {
            try
            {

                // The accumulators are form fields shared with the calculators, so they are reset
                // first; without this, each call would add onto the previous totals.
                gdesbagTHREE = 0; gdesweightTHREE = 0; grecbagTHREE = 0; grecweightTHREE = 0; gamountTHREE = 0;

                // The column positions are 3 and 5 for bags (whole numbers), 4 and 6 for
                // quantities, and 7 for amount. If any cell fails to parse, the catch reports it and
                // skips the rest of the method, including the text updates and the recalculation.
                for (int i = 0; i < dgvFCISALE.Rows.Count; i++)
                {
                    gdesbagTHREE = gdesbagTHREE + Convert.ToInt32(dgvFCISALE.Rows[i].Cells[3].FormattedValue.ToString());
                    gdesweightTHREE = gdesweightTHREE + Convert.ToDouble(dgvFCISALE.Rows[i].Cells[4].FormattedValue.ToString());
                    grecbagTHREE = grecbagTHREE + Convert.ToInt32(dgvFCISALE.Rows[i].Cells[5].FormattedValue.ToString());
                    grecweightTHREE = grecweightTHREE + Convert.ToDouble(dgvFCISALE.Rows[i].Cells[6].FormattedValue.ToString());
                    gamountTHREE = gamountTHREE + Convert.ToDouble(dgvFCISALE.Rows[i].Cells[7].FormattedValue.ToString());
                }

                txtTHREETOTBAGDES.Text = gdesbagTHREE.ToString();
                txtTHREETOTQTYDES.Text = gdesweightTHREE.ToString();
                txtTHREETOTBAGREC.Text = grecbagTHREE.ToString();
                txtTHREETOTQTYREC.Text = grecweightTHREE.ToString();
                txtTHREETOTAMOUNT.Text = gamountTHREE.ToString();
                // This net value is provisional: CALCULATETDSROUNDOFFTHREE rewrites
                // txtTHREETAMOUNT at the end of the chain unless it throws.
                txtTHREETAMOUNT.Text = gamountTHREE.ToString("0.00");

                CALCULATEBELOWABOVETHREE();
                CALCULATEBELOWABOVEROUNDOFFTHREE();
                CALCULATETDSTHREE();
                CALCULATETDSROUNDOFFTHREE();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "TOTAL", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Counts the distinct displayed values of column 2 across all rows, so several lines with
        /// the same depot count as one entry. Example: lines for depots A, B and A give "2". Blank
        /// cells together count as one more value.
        /// </summary>
        void GETGTCOUNTTHREE()
        {
            if (dgvFCISALE.Rows.Count > 0)
            {
                HashSet<string> uniqueValues = new HashSet<string>();
                foreach (DataGridViewRow row in dgvFCISALE.Rows)
                {
                    // Get the cell value from column 2
                    if (row.Cells[2].FormattedValue != null)  // FormattedValue gets the displayed value
                    {
                        uniqueValues.Add(row.Cells[2].FormattedValue.ToString());
                    }
                }
                txtTHREETOTENTRY.Text = uniqueValues.Count.ToString();
            }
            else
            {
                txtTHREETOTENTRY.Text = "0";
            }
        }
        /// <summary>
        /// Selects the last row and makes its first cell current so the newest line is highlighted,
        /// and scrolls the grid down one row when it has more than one row.
        /// </summary>
        void GETGSELECTTHREE()
        {
            if (dgvFCISALE.Rows.Count > 0)
            {
                int a = dgvFCISALE.Rows.Count - 1;
                dgvFCISALE.Rows[a].Selected = true;
                dgvFCISALE.CurrentCell = dgvFCISALE.Rows[a].Cells[0];
                if (dgvFCISALE.Rows.Count > 1)
                {
                    dgvFCISALE.FirstDisplayedScrollingRowIndex = dgvFCISALE.FirstDisplayedScrollingRowIndex + 1;
                }
            }
        }
        /// <summary>
        /// Clears the line editors, resets rowindexTHREE and puts the caret in the depot name box,
        /// ready for the next line; the grid and the totals are left as they are.
        /// </summary>
        void GETDRESETTHREE()
        {

            txtTHREEDEPOTNAME.Text = "";
            txtTHREEDESPATCHEDBAGS.Text = "";
            txtTHREEDESPATCHEDQTY.Text = "";
            txtTHREERECEIVEDQTY.Text = "";
            txtTHREERECEIVEDBAGS.Text = "";
            txtTHREEGAMOUNT.Text = "";
            txtTHREEGAMOUNT.Text = "";
            rowindexTHREE = -1;
            txtTHREEDEPOTNAME.Focus();
            txtTHREEDEPOTNAME.SelectAll();
        }
        void CALCULATEBELOWABOVETHREE()
        {
            try
            {
                txtTHREEOTHCHG.Text = string.IsNullOrEmpty(txtTHREEEXTRALABEL1.Text.Trim()) ? "0" : string.IsNullOrEmpty(gamountTHREE.ToString()) ? "0" : ((gamountTHREE * Convert.ToDouble(txtTHREEEXTRALABEL1.Text.Trim())) / 100).ToString("0.00");

                gtotalTHREE = string.IsNullOrEmpty(txtTHREEEXTRALABEL1.Text.Trim()) ? string.IsNullOrEmpty(gamountTHREE.ToString()) ? 0 : gamountTHREE : string.IsNullOrEmpty(gamountTHREE.ToString()) ? 0 :
                    cmbTHREEOTHCHGAL.Text.Trim() == "+" ? (gamountTHREE + (gamountTHREE * Convert.ToDouble(txtTHREEEXTRALABEL1.Text.Trim())) / 100) :
                   (gamountTHREE - (gamountTHREE * Convert.ToDouble(txtTHREEEXTRALABEL1.Text.Trim())) / 100);

            }
            catch
            {

            }
        }
        /// <summary>
        /// Splits gtotalTHREE, formatted to two decimals, into a whole part and a fraction.
        /// valuesTHREE holds the fraction in hundredths, from 0 to 99, and is compared with
        /// roundvalue in the same units. "Low" rounds down only below the threshold, "High" rounds
        /// up only at or above it, "Both" does either, and any other valuetype leaves the total
        /// unrounded. The results go to txtTHREEGROUNDOFF and txtTHREEGTOTAL, which
        /// CALCULATETDSTHREE reads next.
        /// </summary>
        void CALCULATEBELOWABOVEROUNDOFFTHREE()
        {
            try
            {
                String[] getsplittotal = (gtotalTHREE.ToString("0.00").Split('.'));

                // Example: 1234.56 splits into "1234" and "56", so valuesTHREE is 56. The split
                // expects '.' as the decimal separator; if the text has no dot, index 1 is out of
                // range and the catch leaves both boxes unchanged.
                valuesTHREE = Convert.ToDouble(getsplittotal[1]);

                // A total with no fraction keeps its whole part with zero round-off, whatever
                // valuetype is.
                if (valuesTHREE == 0)
                {


                    subtotalTHREE = Convert.ToDouble(getsplittotal[0]);

                    getroundvalueTHREE = 0;

                }
                else if (valuetype == "Low")
                {

                    // Example with roundvalue 50: 1234.30 becomes subtotal 1234 with round-off
                    // -0.30, while 1234.56 is kept as it is.
                    if (valuesTHREE < roundvalue)
                    {

                        subtotalTHREE = Math.Floor(gtotalTHREE);

                        getroundvalueTHREE = -(valuesTHREE / 100);

                    }
                    else
                    {

                        subtotalTHREE = gtotalTHREE;

                        getroundvalueTHREE = 0;

                    }

                }
                else if (valuetype == "Both")
                {

                    if (valuesTHREE < roundvalue)
                    {

                        subtotalTHREE = Math.Floor(gtotalTHREE);

                        getroundvalueTHREE = -(valuesTHREE / 100);

                    }
                    else
                    {

                        // Example with roundvalue 50: 1234.56 gives 56 >= 50, so the subtotal
                        // becomes 1235 and the round-off (100 - 56) / 100 = 0.44.
                        subtotalTHREE = Math.Ceiling(gtotalTHREE);

                        getroundvalueTHREE = (100 - valuesTHREE) / 100;

                    }

                }
                else if (valuetype == "High")
                {

                    // A fraction equal to roundvalue rounds up here, the same as in the else
                    // branch of "Both".
                    if (valuesTHREE >= roundvalue)
                    {

                        subtotalTHREE = Math.Ceiling(gtotalTHREE);

                        getroundvalueTHREE = (100 - valuesTHREE) / 100;
                    }

                    else
                    {

                        subtotalTHREE = gtotalTHREE;

                        getroundvalueTHREE = 0;
                    }

                }
                else
                {

                    subtotalTHREE = gtotalTHREE;

                    getroundvalueTHREE = 0;
                }

                txtTHREEGROUNDOFF.Text = getroundvalueTHREE.ToString("0.00");

                txtTHREEGTOTAL.Text = subtotalTHREE.ToString("0.00");

            }

            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Takes TDS on the rounded gross total read back from txtTHREEGTOTAL, not on gtotalTHREE,
        /// so CALCULATEBELOWABOVEROUNDOFFTHREE must run first. Example: "1050.00" with TDS "2"
        /// gives txtTHREETDSAMT "21.00" and tamountTHREE 1029. An empty TDS percentage leaves the
        /// net equal to the gross total; text that does not parse keeps the earlier values through
        /// the empty catch.
        /// </summary>
        void CALCULATETDSTHREE()
        {
            try
            {
                txtTHREETDSAMT.Text = string.IsNullOrEmpty(txtTHREETDSPER.Text.Trim()) ? "0" : string.IsNullOrEmpty(txtTHREEGTOTAL.Text.Trim()) ? "0" : ((Convert.ToDouble(txtTHREEGTOTAL.Text.Trim()) * Convert.ToDouble(txtTHREETDSPER.Text.Trim()))
                    / 100).ToString("0.00");

                tamountTHREE = string.IsNullOrEmpty(txtTHREETDSPER.Text.Trim()) ? string.IsNullOrEmpty(txtTHREEGTOTAL.Text.Trim()) ? 0 : Convert.ToDouble(txtTHREEGTOTAL.Text.Trim()) :
                    string.IsNullOrEmpty(txtTHREEGTOTAL.Text.Trim()) ? 0 :
                    Convert.ToDouble(txtTHREEGTOTAL.Text.Trim()) - ((Convert.ToDouble(txtTHREEGTOTAL.Text.Trim()) * Convert.ToDouble(txtTHREETDSPER.Text.Trim())) / 100);

            }
            catch
            {

            }
        }
        /// <summary>
        /// Applies the same round-off rules to tamountTHREE and writes txtTHREETROUNDOFF and
        /// txtTHREETAMOUNT. It reuses the valuesTHREE, subtotalTHREE and getroundvalueTHREE fields,
        /// so once it has run they hold the net-amount results instead of the gross ones. Example
        /// under "Both" with roundvalue 50: 1028.75 becomes 1029.00 with round-off 0.25.
        /// </summary>
        void CALCULATETDSROUNDOFFTHREE()
        {
            try
            {
                String[] getsplittotal = (tamountTHREE.ToString("0.00").Split('.'));

                valuesTHREE = Convert.ToDouble(getsplittotal[1]);

                if (valuesTHREE == 0)
                {


                    subtotalTHREE = Convert.ToDouble(getsplittotal[0]);

                    getroundvalueTHREE = 0;

                }
                else if (valuetype == "Low")
                {

                    if (valuesTHREE < roundvalue)
                    {

                        subtotalTHREE = Math.Floor(tamountTHREE);

                        getroundvalueTHREE = -(valuesTHREE / 100);

                    }
                    else
                    {

                        subtotalTHREE = tamountTHREE;

                        getroundvalueTHREE = 0;

                    }

                }
                else if (valuetype == "Both")
                {

                    if (valuesTHREE < roundvalue)
                    {

                        subtotalTHREE = Math.Floor(tamountTHREE);

                        getroundvalueTHREE = -(valuesTHREE / 100);

                    }
                    else
                    {

                        subtotalTHREE = Math.Ceiling(tamountTHREE);

                        getroundvalueTHREE = (100 - valuesTHREE) / 100;

                    }

                }
                else if (valuetype == "High")
                {

                    if (valuesTHREE >= roundvalue)
                    {

                        subtotalTHREE = Math.Ceiling(tamountTHREE);

                        getroundvalueTHREE = (100 - valuesTHREE) / 100;
                    }

                    else
                    {

                        subtotalTHREE = tamountTHREE;

                        getroundvalueTHREE = 0;
                    }

                }
                else
                {

                    subtotalTHREE = tamountTHREE;

                    getroundvalueTHREE = 0;
                }

                txtTHREETROUNDOFF.Text = getroundvalueTHREE.ToString("0.00");

                txtTHREETAMOUNT.Text = subtotalTHREE.ToString("0.00");

            }

            catch (Exception)
            {

            }
        }
        private void dgvFCISALE_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks carry row index -1 and are ignored.
            if (e.ColumnIndex == 0 && e.RowIndex >= 0)
            {
                // Column 0 acts as the delete button. After a removal, both the totals and the
                // distinct depot count have to be rebuilt.
                // A loaded bill's line is deleted from its bound table, which the grid then drops.
                if (dgvFCISALE.DataSource != null) ((DataRowView)dgvFCISALE.Rows[e.RowIndex].DataBoundItem).Row.Delete(); else dgvFCISALE.Rows.RemoveAt(e.RowIndex);
                GETTOTALTHREE();
                GETGTCOUNTTHREE();
            }
        }

        /// <summary>
        /// Double-clicking any of columns 2 to 9 copies columns 2 to 7 of that line into the
        /// editors; this handler neither sets rowindexTHREE nor removes the row. Header
        /// double-clicks are ignored.
        /// </summary>
        private void dgvFCISALE_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            if (e.ColumnIndex == 2 || e.ColumnIndex == 3 || e.ColumnIndex == 4 || e.ColumnIndex == 5 || e.ColumnIndex == 6 || e.ColumnIndex == 7 || e.ColumnIndex == 8 || e.ColumnIndex == 9)
            {
                txtTHREEDEPOTNAME.Text = dgvFCISALE.Rows[e.RowIndex].Cells[2].FormattedValue.ToString();
                txtTHREEDESPATCHEDBAGS.Text = dgvFCISALE.Rows[e.RowIndex].Cells[3].FormattedValue.ToString();
                txtTHREEDESPATCHEDQTY.Text = dgvFCISALE.Rows[e.RowIndex].Cells[4].FormattedValue.ToString();
                txtTHREERECEIVEDBAGS.Text = dgvFCISALE.Rows[e.RowIndex].Cells[5].FormattedValue.ToString();
                txtTHREERECEIVEDQTY.Text = dgvFCISALE.Rows[e.RowIndex].Cells[6].FormattedValue.ToString();
                txtTHREEGAMOUNT.Text = dgvFCISALE.Rows[e.RowIndex].Cells[7].FormattedValue.ToString();
                txtTHREEDEPOTNAME.Focus();
            }
        }

        private void dgvFCISALE_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Clearing the selection after each binding leaves no row highlighted when a bill's
            // lines are loaded.
            dgvFCISALE.ClearSelection();
        }

        /// <summary>
        /// Only hides the tooltip on this box; the search itself runs in KeyUp.
        /// </summary>
        private void txtTHREEBILLTOID_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtTHREEBILLTOID);
        }

        /// <summary>
        /// Down moves focus into the suggestion list and steps its selection one row down, stopping
        /// at the last row. Enter, while the list is visible and has rows, always takes the id and
        /// name from the first row, hides the list and moves focus to the month box.
        /// </summary>
        private void txtTHREEBILLTOID_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                ActiveControl = dgvThreeBillToList;

                if (dgvThreeBillToList.RowCount > 0)
                {
                    if (dgvThreeBillToList.SelectedRows.Count > 0)
                    {
                        int iTotalRows = dgvThreeBillToList.Rows.Count;
                        // The current row is found through the first selected cell; the check
                        // above only ensures that some row is selected.
                        int iCurrentIndex = dgvThreeBillToList.SelectedCells[0].OwningRow.Index;

                        if (iCurrentIndex == iTotalRows - 1)
                            return;

                        dgvThreeBillToList.ClearSelection();

                        dgvThreeBillToList.Rows[iCurrentIndex + 1].Selected = true;

                        dgvThreeBillToList.CurrentCell = dgvThreeBillToList.Rows[iCurrentIndex + 1].Cells[0];

                    }
                }
            }

            if (e.KeyCode == Keys.Enter)
            {
                if (dgvThreeBillToList.Visible == true)
                {
                    if (dgvThreeBillToList.Rows.Count > 0)
                    {
                        txtTHREEBILLTOID.Text = dgvThreeBillToList.Rows[0].Cells[0].FormattedValue.ToString();
                        txtTHREEBILLTONAME.Text = dgvThreeBillToList.Rows[0].Cells[1].FormattedValue.ToString();
                        dgvThreeBillToList.Focus();
                        dgvThreeBillToList.Visible = false;
                        cmbTHREEMONTH.Focus();
                    }
                }
            }
        }

        private void txtTHREEBILLTOID_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // The list is hidden only when the key data equals exactly this combination of flags.
            if (e.KeyData == (Keys.Back | Keys.Shift | Keys.LButton))
            {

                dgvThreeBillToList.Visible = false;

            }
        }
        /// <summary>
        /// Runs a new search on each key release while the box has text, binds the result and shows
        /// the list only when it has rows; the first row is preselected so Down moves on from it.
        /// Empty text unbinds and hides the list.
        /// </summary>
        private void txtTHREEBILLTOID_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtTHREEBILLTOID.Text.Trim()))
            {
                dgvThreeBillToList.Visible = true;

                dgvThreeBillToList.DataSource = PopulateBillToDataGridViewThree();
                dgvThreeBillToList.Visible = dgvThreeBillToList.Rows.Count > 0;

                if (dgvThreeBillToList.Rows.Count > 0)
                {
                    dgvThreeBillToList.Rows[0].Selected = true;
                    dgvThreeBillToList.CurrentCell = dgvThreeBillToList.Rows[0].Cells[0];
                }

            }
            else
            {

                dgvThreeBillToList.DataSource = null;
                dgvThreeBillToList.Visible = false;

            }
        }
        /// <summary>
        /// Calls the stored procedure SP_LEDGERKEYUP with action "LEDGER" and the trimmed box text
        /// as search term, and returns the filled table. It returns null for empty text or a
        /// database error; bound as the data source, null leaves the list with no rows, so KeyUp
        /// hides it. Other exceptions are not caught here. The table is also kept in the shared dt
        /// field, which later queries replace with new tables.
        /// </summary>
        private DataTable PopulateBillToDataGridViewThree()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtTHREEBILLTOID.Text.Trim()))
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    da.SelectCommand.Parameters.AddWithValue("@Action", "LEDGER");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtTHREEBILLTOID.Text.Trim());

                    dt = new DataTable();
                    da.Fill(dt);
                    return dt;
                }
                else
                {
                    return null;
                }
            }

            catch (SqlException)
            {
                return null;
            }
            finally
            {

                // This Close also runs on the paths that return null.
                con.Close();
            }

        }
    }
}
