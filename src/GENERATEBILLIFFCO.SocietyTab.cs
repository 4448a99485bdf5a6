/*
 * Handles the single-bill tab of a society billing form. Trip rows are loaded from an Excel sheet
 * into dgvIFFCOPCF, totalled, and then adjusted by an above/below percentage and a TDS percentage.
 * Saved bills are looked up, viewed or printed through a Crystal Reports file. Grid changes end in
 * GETTOTALONE and GETGTCOUNTONE, and GETTOTALONE runs the four CALCULATE methods as a fixed chain
 * in which each step reads what the one before it wrote. The fields gamountONE, gtotalONE and
 * tamountONE carry amounts between those steps, while the bill-to box works as a type-ahead backed
 * by a stored procedure.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using ExcelDataReader;
using TRANSPORTMANAGEMENTSOFTWARE.REPORT;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLIFFCO : Form
    {
        /// <summary>
        /// Opens the search form only in modify mode. The delegate passes it the help title, the
        /// bill type, session, firm combo and organization, and the form is then shown non-modally
        /// with this form as its owner.
        /// </summary>
        private void pbONEBILLHELP_Click(object sender, EventArgs e)
        {
            if (rbtnONEMODIFY.Checked)
            {
                helptext = "Billing History Profile IFFCO-SOCIETY";
                SEARCHFORM f = new SEARCHFORM((Form)this);
                new GENERATEBILLIFFCO.delPassPGBSUBFM(f.TXTPGBTYPESUBFMDATA)(helptext, "IFFCO-SOCIETY", session, cmbONEFIRM, organization);
                f.Owner = (Form)this;
                f.Show();
            }
        }

        /// <summary>
        /// Hands BILLPRINTFORM the invoice, bill-to and type controls themselves, not their text,
        /// together with billformat, session and firm, through a delegate before showing it.
        /// </summary>
        private void pbONESHOW_Click(object sender, EventArgs e)
        {
            if (!rbtnONEMODIFY.Checked)
                return;
            BILLPRINTFORM f = new BILLPRINTFORM();
            new GENERATEBILLIFFCO.delPASSDATA(f.TRIPCFTDATA)(txtONEINVOICENO, txtONEBILLTOID, txtONEBILLTONAME, cmbONEENTRYTYPE, cmbONETRIPTYPE, cmbONETYPE, "IFFCO-SOCIETY", billformat, session, cmbONEFIRM, organization);
            f.Show();
        }

        private void pbONEPRINT_Click(object sender, EventArgs e)
        {
            if (!rbtnONEMODIFY.Checked)
                return;
            this.GETONEPRINT();
        }

        /// <summary>
        /// Prints a saved bill straight to a printer using three queries: the sub-firm's
        /// header/footer settings, the firm's contact details, then the bill's trip rows joined to
        /// the bill-to party. Header values fall back to empty strings, no image and a fixed logo
        /// path when the sub-firm has no header row. Contact fields fall back to empty strings when
        /// no firm row is found.
        /// </summary>
        private void GETONEPRINT()
        {
            try
            {
                // Sent to the report as its SNO parameter.
                this.sno = "Developed by TELRONO - +91-5550100000";
                string selectCommandText1 = "select BILLHEADER,BILLFOOTER,OTHERINFO,IMAGEPATH,PRINTIMAGE from TELRONO_HEADERFOOTER where SUBFIRM=@SUBFIRM";
                this.da = new SqlDataAdapter(selectCommandText1, this.con);
                this.da.SelectCommand.Parameters.AddWithValue("@SUBFIRM", this.cmbONEFIRM.Text.Trim());
                this.ds = new DataSet();
                this.da.Fill(this.ds, "TELRONO_HEADERFOOTER");
                this.bheader = this.ds.Tables["TELRONO_HEADERFOOTER"].Rows.Count <= 0 ? "" : this.ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["BILLHEADER"].ToString();
                this.bfooter = this.ds.Tables["TELRONO_HEADERFOOTER"].Rows.Count <= 0 ? "" : this.ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["BILLFOOTER"].ToString();
                this.otherinfo = this.ds.Tables["TELRONO_HEADERFOOTER"].Rows.Count <= 0 ? "" : this.ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["OTHERINFO"].ToString();
                // Without a header row the logo path defaults to the fixed report folder; with a
                // row, the stored IMAGEPATH is used even when it is empty.
                this.imagepath = this.ds.Tables["TELRONO_HEADERFOOTER"].Rows.Count <= 0 ? "C:\\TMSSOFTWAREREPORTS\\LOGO.jpg" : this.ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["IMAGEPATH"].ToString();
                // A NULL PRINTIMAGE makes Convert.ToBoolean throw, which ends the print at the
                // ERROR 4052 message.
                this.printimage = this.ds.Tables["TELRONO_HEADERFOOTER"].Rows.Count <= 0 ? false : Convert.ToBoolean(this.ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["PRINTIMAGE"]);
                // The firm's contact details are looked up by the sub-firm name typed in
                // cmbONEFIRM, not by organization.
                string selectCommandText2 = "select Phone_No,Mobile_No,Email_Id,TIN_No,CST_No,MSME_No,PAN_No from TELRONO_FIRM where Organization_Name=@Organization_Name";
                this.da = new SqlDataAdapter(selectCommandText2, this.con);
                this.da.SelectCommand.Parameters.AddWithValue("@Organization_Name", this.cmbONEFIRM.Text.Trim());
                this.ds = new DataSet();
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
                    this.phno = this.mobno = this.emailid = this.gstinno = this.cstno = this.msmeno = this.panno = "";
                }
                // Rows sort by the letters before the first digit of the bilty number and then by
                // that number as an integer, so "A2" prints before "A10". Appending 't' guarantees
                // a digit followed by a non-digit exists even when the number ends the string. The
                // appended '0' gives a bilty number with no digit its whole length for LEFT.
                string selectCommandText3 = "SELECT TELRONO_TRIPHISTORY.TH_ID,TELRONO_TRIPHISTORY.TH_No,TELRONO_TRIPHISTORY.TH_ARReceiptNo, TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_BiltyDate,TELRONO_TRIPHISTORY.TH_BiltyNo, TELRONO_TRIPHISTORY.TH_VehicleNo, TELRONO_TRIPHISTORY.TH_VehicleType, TELRONO_TRIPHISTORY.TH_FPartyId as MFPartyId, TELRONO_TRIPHISTORY.TH_FPartyName as MFPartyName,TELRONO_TRIPHISTORY.TH_TPartyId as MTPartyId, TELRONO_TRIPHISTORY.TH_TPartyName as MTPartyName, TELRONO_TRIPHISTORY.TH_HSNSAC,TELRONO_TRIPHISTORY.TH_FromWP,TELRONO_TRIPHISTORY.TH_ToWP,TELRONO_TRIPHISTORY.TH_Month,TELRONO_TRIPHISTORY.TH_Year,TELRONO_TRIPHISTORY.TH_FromWP,TELRONO_TRIPHISTORY.TH_ToWP,TELRONO_TRIPHISTORY.TH_FLocation,TELRONO_TRIPHISTORY.TH_TLocation,TELRONO_TRIPHISTORY.TH_TMaterial,CAST(TELRONO_TRIPHISTORY.TH_BAGKG as Int) as TH_BAGKG, TELRONO_TRIPHISTORY.TH_BAG,TELRONO_TRIPHISTORY.TH_Weight,TELRONO_TRIPHISTORY.TH_KMDIST,TELRONO_TRIPHISTORY.TH_KattRate,TELRONO_TRIPHISTORY.TH_KattAmt,TELRONO_TRIPHISTORY.TH_LoadingRate,TELRONO_TRIPHISTORY.TH_LoadingAmount,TELRONO_TRIPHISTORY.TH_UnLoadingRate,TELRONO_TRIPHISTORY.TH_UnLoadingAmount,TELRONO_TRIPHISTORY.TH_GROSSAMOUNT,TELRONO_TRIPHISTORY.TH_EXTRAAL,TELRONO_TRIPHISTORY.TH_EXTRALABEL3,TELRONO_TRIPHISTORY.TH_EXTRA,TELRONO_TRIPHISTORY.TH_ROUNDOFF,TELRONO_TRIPHISTORY.TH_GROSSAMOUNTDISC,TELRONO_TRIPHISTORY.TH_TDSPER,TELRONO_TRIPHISTORY.TH_TDSAMT,TELRONO_TRIPHISTORY.TH_TDSROUNDOFF,TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_EntryType,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_GenType,TELRONO_TRIPHISTORY.TH_BillType,TELRONO_TRIPHISTORY.TH_Type,TELRONO_PARTYMASTER.PartyName,TELRONO_PARTYMASTER.Address,TELRONO_PARTYMASTER.Area,TELRONO_PARTYMASTER.City,TELRONO_PARTYMASTER.State,TELRONO_PARTYMASTER.StateCode,TELRONO_PARTYMASTER.Pincode,TELRONO_PARTYMASTER.PanNo,TELRONO_PARTYMASTER.GSTIN,TELRONO_PARTYMASTER.CustomerType,TELRONO_HEADERFOOTER.PRINTIMAGE,TELRONO_HEADERFOOTER.LOGOIMAGE FROM TELRONO_TRIPHISTORY INNER JOIN TELRONO_PARTYMASTER ON TELRONO_TRIPHISTORY.TH_BillToId=TELRONO_PARTYMASTER.PartyId LEFT JOIN TELRONO_HEADERFOOTER ON TELRONO_TRIPHISTORY.SubFirm=TELRONO_HEADERFOOTER.SUBFIRM where TELRONO_TRIPHISTORY.TH_No=@TH_No and TELRONO_TRIPHISTORY.TH_BillType=@TH_BillType and TELRONO_TRIPHISTORY.TH_Type=@TH_Type and TELRONO_TRIPHISTORY.TH_THStatus='C' and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.SubFirm=@SubFirm and TELRONO_TRIPHISTORY.Firm=@Firm order by LEFT(TELRONO_TRIPHISTORY.TH_BiltyNo,PATINDEX('%[0-9]%',TELRONO_TRIPHISTORY.TH_BiltyNo + '0')-1), CONVERT(INT,SUBSTRING(TELRONO_TRIPHISTORY.TH_BiltyNo, PATINDEX('%[0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo), PATINDEX('%[0-9][^0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo + 't') - PATINDEX('%[0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo) + 1))";
                // Only rows with status 'C' and type BILL for this bill number, session, sub-firm
                // and firm are read. The INNER JOIN drops any row whose bill-to id has no party
                // record, while the LEFT JOIN keeps rows that lack a header/footer entry.
                this.da = new SqlDataAdapter(selectCommandText3, this.con);
                this.da.SelectCommand.Parameters.AddWithValue("@TH_No", this.txtONEINVOICENO.Text.Trim());
                this.da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "IFFCO-SOCIETY");
                this.da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                this.da.SelectCommand.Parameters.AddWithValue("@Session", this.session);
                this.da.SelectCommand.Parameters.AddWithValue("@SubFirm", this.cmbONEFIRM.Text.Trim());
                this.da.SelectCommand.Parameters.AddWithValue("@Firm", this.organization);
                this.dt = new DataTable();
                this.da.Fill(this.dt);
                // With no matching rows the method ends quietly, without opening a report or
                // showing a message.
                if (this.dt.Rows.Count > 0)
                {
                    ReportDocument reportDocument = new ReportDocument();
                    try
                    {
                        // The report file name joins billformat with the bill type name, so each
                        // bill format needs its own .rpt file in the report folder. A missing file
                        // throws and is shown under ERROR 4052.
                        reportDocument.Load("C:\\TMSSOFTWAREREPORTS\\" + this.billformat + "IFFCO-SOCIETY.rpt");
                        // The report's fields are bound to the trip query's column names and
                        // aliases, such as MFPartyName and TH_BAGKG.
                        reportDocument.SetDataSource(this.dt);
                        reportDocument.SetParameterValue("FIRM", this.organization);
                        reportDocument.SetParameterValue("SUBFIRM", this.cmbONEFIRM.Text.Trim());
                        reportDocument.SetParameterValue("BILLHEADER", this.bheader);
                        reportDocument.SetParameterValue("BILLFOOTER", this.bfooter);
                        reportDocument.SetParameterValue("OTHERINFO", this.otherinfo);
                        reportDocument.SetParameterValue("IMAGEPATH", this.imagepath);
                        reportDocument.SetParameterValue("PRINTIMAGE", this.printimage);
                        reportDocument.SetParameterValue("PHONENO", this.phno);
                        reportDocument.SetParameterValue("MOBILENO", this.mobno);
                        reportDocument.SetParameterValue("EMAILID", this.emailid);
                        reportDocument.SetParameterValue("FGSTINNO", this.gstinno);
                        reportDocument.SetParameterValue("MSMENO", this.msmeno);
                        reportDocument.SetParameterValue("PANNO", this.panno);
                        reportDocument.SetParameterValue("SNO", this.sno);
                        // A new PrintDocument reports the system default printer, so the bill goes
                        // there without any print dialog.
                        PrintDocument printDocument = new PrintDocument();
                        reportDocument.PrintOptions.PrinterName = printDocument.PrinterSettings.PrinterName;
                        // One copy, collated; a start page and end page of 0 print every page.
                        reportDocument.PrintToPrinter(1, true, 0, 0);
                    }
                    finally
                    {
                        // Closing and disposing in finally releases the report even when loading
                        // or printing throws.
                        reportDocument.Close();
                        reportDocument.Dispose();
                    }
                }
            }
            catch (SqlException ex)
            {
                // SQL failures and all other failures are both shown with their full exception
                // text, under different codes.
                MessageBox.Show(ex.ToString(), "ERROR 4048", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 4052", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                this.con.Close();
            }
        }

        private void cmbONEENTRYTYPE_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Upper-cases each typed character, so typed entry types come out in capitals.
            e.KeyChar = e.KeyChar.ToString().ToUpper()[0];
        }

        /// <summary>
        /// In new mode, a change of entry type drops every loaded row, so the sheet must be
        /// imported again. Totals and the challan count return to zero.
        /// </summary>
        private void cmbONEENTRYTYPE_TextChanged(object sender, EventArgs e)
        {
            if (!this.rbtnONENEW.Checked)
                return;
            this.dgvIFFCOPCF.DataSource = null;
            this.dgvIFFCOPCF.Rows.Clear();
            this.GETTOTALONE();
            this.GETGTCOUNTONE();
        }

        /// <summary>
        /// Blocking Delete here, and every key in KeyPress, leaves the drop-down list as the only
        /// way to change the trip type.
        /// </summary>
        private void cmbONETRIPTYPE_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete)
                return;
            e.Handled = true;
        }

        private void cmbONETRIPTYPE_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// As with the entry type, a trip type change in new mode empties the grid and recomputes
        /// the totals.
        /// </summary>
        private void cmbONETRIPTYPE_TextChanged(object sender, EventArgs e)
        {
            if (!this.rbtnONENEW.Checked)
                return;
            this.dgvIFFCOPCF.DataSource = null;
            this.dgvIFFCOPCF.Rows.Clear();
            this.GETTOTALONE();
            this.GETGTCOUNTONE();
        }

        /// <summary>
        /// Same list-only keyboard handling as the trip type.
        /// </summary>
        private void cmbONETYPE_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete)
                return;
            e.Handled = true;
        }

        private void cmbONETYPE_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// A type change in new mode also discards the loaded rows.
        /// </summary>
        private void cmbONETYPE_TextChanged(object sender, EventArgs e)
        {
            if (!this.rbtnONENEW.Checked)
                return;
            this.dgvIFFCOPCF.DataSource = null;
            this.dgvIFFCOPCF.Rows.Clear();
            this.GETTOTALONE();
            this.GETGTCOUNTONE();
        }

        /// <summary>
        /// The year, too, can only be picked from its list.
        /// </summary>
        private void cmbONEYEAR_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete)
                return;
            e.Handled = true;
        }

        private void cmbONEYEAR_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void btnONEBROWSE_Click(object sender, EventArgs e)
        {
            // The chosen file goes into txtONEPATH, which the import reads.
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                // Both .xls and .xlsx workbooks are offered; ExcelReaderFactory.CreateReader
                // detects which format it is reading.
                ofd.Filter = "Excel Files|*.xls;*.xlsx";
                if (ofd.ShowDialog() == DialogResult.OK)
                    txtONEPATH.Text = ofd.FileName;
            }
        }

        /// <summary>
        /// Imports the first worksheet of an Excel file after a Yes/No prompt. A path already in
        /// txtONEPATH is used as it is; otherwise the browse dialog opens, and cancelling it ends
        /// the import. The sheet's rows replace the grid rows, and then the totals and challan
        /// count are recomputed.
        /// </summary>
        private void btnONEIMPORT_Click(object sender, EventArgs e)
        {
            try
            {
                // Ask import confirmation
                DialogResult res = MessageBox.Show(
                    "DO YOU WANT IMPORT DATA FROM EXCEL ?",
                    "ASK",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question
                );

                // Answering No leaves the grid untouched and moves focus to the above/below sign.
                if (res != DialogResult.Yes)
                {
                    cmbONEOTHCHGAL.Focus();
                    return;
                }

                // Select Excel file: the one browsed to, else ask for it now
                if (string.IsNullOrEmpty(txtONEPATH.Text.Trim()))
                    btnONEBROWSE_Click(sender, e);
                // A path that is still empty means the dialog was cancelled.
                if (string.IsNullOrEmpty(txtONEPATH.Text.Trim()))
                    return;
                {

                    // Enable all encodings
                    Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

                    // The file is opened read-only. The code-page provider registered above lets
                    // ExcelDataReader decode legacy .xls text, which .NET Core does not include by
                    // default.
                    using (var stream = File.Open(txtONEPATH.Text.Trim(), FileMode.Open, FileAccess.Read))
                    using (var reader = ExcelReaderFactory.CreateReader(stream))
                    {
                        // UseHeaderRow turns the sheet's first row into the column names that
                        // LoadToGridManually matches. Without it the columns would get generic
                        // names and every sheet would be refused.
                        var conf = new ExcelDataSetConfiguration
                        {
                            ConfigureDataTable = _ => new ExcelDataTableConfiguration
                            {
                                UseHeaderRow = true
                            }
                        };

                        var dataSet = reader.AsDataSet(conf);
                        // Only the first worksheet is read. A workbook with no sheets throws here,
                        // and the message is shown under IMPORT.
                        DataTable dtExcel = dataSet.Tables[0];

                        // Rows are copied cell by cell rather than binding the table, so the grid
                        // keeps its own columns, including column 0, where a click removes a row.
                        LoadToGridManually(dtExcel);
                        GETTOTALONE();
                        GETGTCOUNTONE();
                        cmbONEOTHCHGAL.Focus();
                    }
                }
            }
            catch (IOException ex) when (ex.GetType() == typeof(IOException))
            {
                // A file another program holds open; a missing file is reported below.
                MessageBox.Show("The file is currently open. Please close it before proceeding.");
                return;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a missing file or a malformed workbook, shows only
                // the exception message.
                MessageBox.Show(ex.Message, "IMPORT", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Copies an Excel table into dgvIFFCOPCF. Each named sheet column goes to a fixed grid
        /// column, columns 0 and 1 stay empty, and columns 15 to 18 are set to 0. Existing rows are
        /// replaced only when every named column is present.
        /// </summary>
        private void LoadToGridManually(DataTable dtExcel)
        {
            // Map Excel column names → DataGridView column indexes
            var columnMap = new Dictionary<string, int>
    {
        { "DATE", 2 },
        { "CHALLAN NO.", 3 },
        { "VEHICLE NO.", 4 },
        { "VEHICLE TYPE", 5 },
        { "GODAM", 6 },
        { "CENTER", 7 },
        { "PRODUCT", 8 },
        { "BAG/KG", 9 },
        { "BAG", 10 },
        { "WEIGHT-MT", 11 },
        { "DIST.(KM)", 12 },
        { "RATE", 13 },
        { "AMOUNT", 14 },
        { "TOTAL", 19 }
    };

            // A sheet lacking a named column is refused, and the grid keeps its lines.
            string missing = string.Join(", ", columnMap.Keys.Where(k => !dtExcel.Columns.Contains(k)));
            // For a sheet without GODAM and RATE, missing is "GODAM, RATE" and nothing is loaded.
            if (missing.Length > 0)
            {
                MessageBox.Show("THE FILE HAS NO COLUMN: " + missing, "WRONG FILE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Clear existing data
            dgvIFFCOPCF.Rows.Clear();

            // Grid columns 15 to 18 have no sheet column. They are filled with 0 so that
            // GETTOTALONE, which sums column 16, can convert them.
            int loadingIndex = 15;
            int tdsSurIndex = 16;
            int tdspercentIndex = 17;
            int tdsIndex = 18;

            foreach (DataRow row in dtExcel.Rows)
            {
                // The array is sized to the grid's column count so that Rows.Add fills cells by
                // position; any index the map never sets stays null.
                object[] rowData = new object[dgvIFFCOPCF.Columns.Count];

                // Fill mapped columns
                foreach (var map in columnMap)
                {
                    string excelColumn = map.Key;
                    int gridIndex = map.Value;

                    // Column names must match these keys exactly, including case and punctuation.
                    object value = row[excelColumn];

                    // Special handling for DATE
                    if (excelColumn == "DATE")
                    {
                        // A date that parses in the current culture is rewritten as dd/MM/yyyy.
                        // One that does not parse falls through to the plain copy below and keeps
                        // its raw value.
                        if (DateTime.TryParse(value?.ToString(), out DateTime dateValue))
                        {
                            rowData[gridIndex] = dateValue.ToString("dd/MM/yyyy");
                            continue;
                        }
                    }

                    // Other cells are copied as read, so a blank sheet cell arrives as DBNull. A
                    // blank BAG, WEIGHT-MT, AMOUNT or TOTAL cell later makes GETTOTALONE stop at
                    // its TOTAL message.
                    rowData[gridIndex] = value;
                }

                // Assign extra columns with default values
                rowData[loadingIndex] = 0;
                rowData[tdsSurIndex] = 0;
                rowData[tdspercentIndex] = 0;
                rowData[tdsIndex] = 0;

                // Add to DataGridView
                dgvIFFCOPCF.Rows.Add(rowData);
            }
        }



        /// <summary>
        /// In new mode this empties the grid and zeroes the totals; in modify mode the shown rows
        /// are left alone.
        /// </summary>
        private void btnONEREMOVEALL_Click(object sender, EventArgs e)
        {
            if (!this.rbtnONENEW.Checked)
                return;
            this.dgvIFFCOPCF.Rows.Clear();
            this.GETTOTALONE();
            this.GETGTCOUNTONE();
        }

        /// <summary>
        /// The above/below sign can only be picked from its list.
        /// </summary>
        private void cmbONEOTHCHGAL_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete)
                return;
            e.Handled = true;
        }

        private void cmbONEOTHCHGAL_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Changing the sign recomputes the adjusted total and the TDS, in the same order that
        /// GETTOTALONE uses.
        /// </summary>
        private void cmbONEOTHCHGAL_TextChanged(object sender, EventArgs e)
        {
            this.CALCULATEBELOWABOVEONE();
            this.CALCULATEBELOWABOVEROUNDOFFONE();
            this.CALCULATETDSONE();
            this.CALCULATETDSROUNDOFFONE();
        }

        /// <summary>
        /// Accepts digits, control keys such as Backspace, and one decimal point. A second '.' is
        /// rejected, so "12.5" cannot become "12.5.".
        /// </summary>
        private void txtONEEXTRALABEL1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                if (this.txtONEEXTRALABEL1.Text.Trim().Contains("."))
                    e.Handled = true;
            }
            else if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
                e.Handled = true;
        }

        /// <summary>
        /// Every edit of the percentage reruns the full above/below and TDS chain.
        /// </summary>
        private void txtONEEXTRALABEL1_TextChanged(object sender, EventArgs e)
        {
            this.CALCULATEBELOWABOVEONE();
            this.CALCULATEBELOWABOVEROUNDOFFONE();
            this.CALCULATETDSONE();
            this.CALCULATETDSROUNDOFFONE();
        }

        /// <summary>
        /// Same numeric filter as the above/below percentage.
        /// </summary>
        private void txtONETDSPER_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                if (this.txtONETDSPER.Text.Trim().Contains("."))
                    e.Handled = true;
            }
            else if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
                e.Handled = true;
        }

        /// <summary>
        /// Only the TDS steps rerun, because the TDS percentage does not change the total they read
        /// from txtONEGTOTAL.
        /// </summary>
        private void txtONETDSPER_TextChanged(object sender, EventArgs e)
        {
            this.CALCULATETDSONE();
            this.CALCULATETDSROUNDOFFONE();
        }

        /// <summary>
        /// Recomputes the grid totals from scratch on each call: bags from column 10, weight from
        /// 11, rent from 14, column 16 into gloadingONE, and amount from 19. gamountONE then feeds
        /// the above/below and TDS chain. A cell that is not a number throws; the message is shown
        /// under TOTAL and the total boxes keep their previous text.
        /// </summary>
        private void GETTOTALONE()
        {
            try
            {
                this.gbagONE = 0;
                this.gweightONE = 0.0;
                this.grentONE = 0.0;
                this.gloadingONE = 0.0;
                this.gamountONE = 0.0;
                for (int rowIndex = 0; rowIndex < this.dgvIFFCOPCF.Rows.Count; ++rowIndex)
                {
                    // Bags must be whole numbers; a value of "2.5" in column 10 fails
                    // Convert.ToInt32.
                    this.gbagONE += Convert.ToInt32(this.dgvIFFCOPCF.Rows[rowIndex].Cells[10].FormattedValue.ToString());
                    this.gweightONE += Convert.ToDouble(this.dgvIFFCOPCF.Rows[rowIndex].Cells[11].FormattedValue.ToString());
                    this.grentONE += Convert.ToDouble(this.dgvIFFCOPCF.Rows[rowIndex].Cells[14].FormattedValue.ToString());
                    this.gloadingONE += Convert.ToDouble(this.dgvIFFCOPCF.Rows[rowIndex].Cells[16].FormattedValue.ToString());
                    this.gamountONE += Convert.ToDouble(this.dgvIFFCOPCF.Rows[rowIndex].Cells[19].FormattedValue.ToString());
                }
                this.txtONETOTBAG.Text = this.gbagONE.ToString();
                this.txtONETOTWEIGHT.Text = this.gweightONE.ToString();
                this.txtONETOTRENT.Text = this.grentONE.ToString();
                this.txtONETOTAMOUNT.Text = this.gamountONE.ToString();
                // txtONEGTOTAL briefly shows the plain amount; CALCULATEBELOWABOVEROUNDOFFONE then
                // overwrites it with the adjusted total.
                this.txtONEGTOTAL.Text = this.gamountONE.ToString("0.00");
                this.CALCULATEBELOWABOVEONE();
                this.CALCULATEBELOWABOVEROUNDOFFONE();
                this.CALCULATETDSONE();
                this.CALCULATETDSROUNDOFFONE();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "TOTAL", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Counts distinct challan numbers in column 3, so several trips on one challan count once:
        /// rows with challans 101, 101 and 102 give 2.
        /// </summary>
        private void GETGTCOUNTONE()
        {
            if (this.dgvIFFCOPCF.Rows.Count > 0)
            {
                HashSet<string> stringSet = new HashSet<string>();
                foreach (DataGridViewRow row in this.dgvIFFCOPCF.Rows)
                {
                    if (row.Cells[3].FormattedValue != null)
                        stringSet.Add(row.Cells[3].FormattedValue.ToString());
                }
                this.txtONETOTCHALLAN.Text = stringSet.Count.ToString();
            }
            else
                this.txtONETOTCHALLAN.Text = "0";
        }

        private void GETGSELECTONE()
        {
            if (this.dgvIFFCOPCF.Rows.Count <= 0)
                return;
            int index = this.dgvIFFCOPCF.Rows.Count - 1;
            this.dgvIFFCOPCF.Rows[index].Selected = true;
            this.dgvIFFCOPCF.CurrentCell = this.dgvIFFCOPCF.Rows[index].Cells[0];
            if (this.dgvIFFCOPCF.Rows.Count <= 1)
                return;
            this.dgvIFFCOPCF.FirstDisplayedScrollingRowIndex = this.dgvIFFCOPCF.FirstDisplayedScrollingRowIndex + 1;
        }

        private void GETDRESETONE()
        {
        }

        /// <summary>
        /// Applies the percentage in txtONEEXTRALABEL1 to gamountONE, adding the result when
        /// cmbONEOTHCHGAL reads "+" and subtracting it for any other text. With an amount of 1000
        /// and 5 percent, txtONEOTHCHG shows 50.00 and gtotalONE becomes 1050 for "+" or 950
        /// otherwise. An empty percentage leaves gtotalONE equal to gamountONE.
        /// </summary>
        private void CALCULATEBELOWABOVEONE()
        {
            try
            {
                this.txtONEOTHCHG.Text = string.IsNullOrEmpty(this.txtONEEXTRALABEL1.Text.Trim()) ? "0" : (string.IsNullOrEmpty(this.gamountONE.ToString()) ? "0" : (this.gamountONE * Convert.ToDouble(this.txtONEEXTRALABEL1.Text.Trim()) / 100.0).ToString("0.00"));
                // A percentage that does not convert, such as a lone ".", throws before either
                // assignment completes, so both txtONEOTHCHG and gtotalONE keep their previous
                // values.
                this.gtotalONE = string.IsNullOrEmpty(this.txtONEEXTRALABEL1.Text.Trim()) ? (string.IsNullOrEmpty(this.gamountONE.ToString()) ? 0.0 : this.gamountONE) : (string.IsNullOrEmpty(this.gamountONE.ToString()) ? 0.0 : (!(this.cmbONEOTHCHGAL.Text.Trim() == "+") ? this.gamountONE - this.gamountONE * Convert.ToDouble(this.txtONEEXTRALABEL1.Text.Trim()) / 100.0 : this.gamountONE + this.gamountONE * Convert.ToDouble(this.txtONEEXTRALABEL1.Text.Trim()) / 100.0));
            }
            catch
            {
            }
        }

        /// <summary>
        /// The round-off is fixed at 0, so the grand total shown is gtotalONE to two decimals. This
        /// step must run before CALCULATETDSONE, which reads txtONEGTOTAL.
        /// </summary>
        private void CALCULATEBELOWABOVEROUNDOFFONE()
        {
            try
            {
                this.getroundvalueONE = 0.0;
                this.txtONEGROUNDOFF.Text = this.getroundvalueONE.ToString("0.00");
                this.txtONEGTOTAL.Text = this.gtotalONE.ToString("0.00");
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Computes TDS from the text of txtONEGTOTAL, not from gtotalONE, so it works on the
        /// two-decimal value. With a grand total of 1050.00 and 2 percent, txtONETDSAMT shows 21.00
        /// and tamountONE is 1029. An empty percentage makes tamountONE equal to the grand total.
        /// </summary>
        private void CALCULATETDSONE()
        {
            try
            {
                this.txtONETDSAMT.Text = string.IsNullOrEmpty(this.txtONETDSPER.Text.Trim()) ? "0" : (string.IsNullOrEmpty(this.txtONEGTOTAL.Text.Trim()) ? "0" : (Convert.ToDouble(this.txtONEGTOTAL.Text.Trim()) * Convert.ToDouble(this.txtONETDSPER.Text.Trim()) / 100.0).ToString("0.00"));
                this.tamountONE = string.IsNullOrEmpty(this.txtONETDSPER.Text.Trim()) ? (string.IsNullOrEmpty(this.txtONEGTOTAL.Text.Trim()) ? 0.0 : Convert.ToDouble(this.txtONEGTOTAL.Text.Trim())) : (string.IsNullOrEmpty(this.txtONEGTOTAL.Text.Trim()) ? 0.0 : Convert.ToDouble(this.txtONEGTOTAL.Text.Trim()) - Convert.ToDouble(this.txtONEGTOTAL.Text.Trim()) * Convert.ToDouble(this.txtONETDSPER.Text.Trim()) / 100.0);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The TDS round-off is also fixed at 0; the net amount after TDS is shown in
        /// txtONETAMOUNT.
        /// </summary>
        private void CALCULATETDSROUNDOFFONE()
        {
            try
            {
                this.getroundvalueONE = 0.0;
                this.txtONETROUNDOFF.Text = this.getroundvalueONE.ToString("0.00");
                this.txtONETAMOUNT.Text = this.tamountONE.ToString("0.00");
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// A click in column 0 deletes that row and recomputes the totals. Header clicks have a
        /// negative row index and are ignored.
        /// </summary>
        private void dgvIFFCOPCF_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != 0 || e.RowIndex < 0)
                return;
            this.dgvIFFCOPCF.Rows.RemoveAt(e.RowIndex);
            this.GETTOTALONE();
            this.GETGTCOUNTONE();
        }

        private void dgvIFFCOPCF_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dgvIFFCOPCF_DataBindingComplete(
          object sender,
          DataGridViewBindingCompleteEventArgs e)
        {
            // Clears the selection that binding would otherwise leave on the first row.
            this.dgvIFFCOPCF.ClearSelection();
        }

        private void txtONEBILLTOID_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any typed character hides the tooltip on the bill-to box.
            this.toolTip.Hide((IWin32Window)this.txtONEBILLTOID);
        }

        /// <summary>
        /// Down moves focus into the suggestion list and steps the selection one row, stopping at
        /// the last row. Return, while the list is visible and not empty, copies the id and name
        /// from row 0 (the top match) and hides the list. Focus then moves to the entry type in new
        /// mode or the month in modify mode.
        /// </summary>
        private void txtONEBILLTOID_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                this.ActiveControl = (Control)this.dgvOneBillToList;
                if (this.dgvOneBillToList.RowCount > 0 && this.dgvOneBillToList.SelectedRows.Count > 0)
                {
                    int rowCount = this.dgvOneBillToList.Rows.Count;
                    int index = this.dgvOneBillToList.SelectedCells[0].OwningRow.Index;
                    if (index == rowCount - 1)
                        return;
                    this.dgvOneBillToList.ClearSelection();
                    this.dgvOneBillToList.Rows[index + 1].Selected = true;
                    this.dgvOneBillToList.CurrentCell = this.dgvOneBillToList.Rows[index + 1].Cells[0];
                }
            }
            if (e.KeyCode != Keys.Return || !this.dgvOneBillToList.Visible || this.dgvOneBillToList.Rows.Count <= 0)
                return;
            this.txtONEBILLTOID.Text = this.dgvOneBillToList.Rows[0].Cells[0].FormattedValue.ToString();
            this.txtONEBILLTONAME.Text = this.dgvOneBillToList.Rows[0].Cells[1].FormattedValue.ToString();
            this.dgvOneBillToList.Focus();
            this.dgvOneBillToList.Visible = false;
            if (this.rbtnONENEW.Checked)
                this.cmbONEENTRYTYPE.Focus();
            else
                this.cmbONEMONTH.Focus();
        }

        private void txtONEBILLTOID_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Keys.LButton | Keys.Back has the value 9, the same as Keys.Tab, so this matches
            // Shift+Tab and hides the suggestion list when leaving the box backwards.
            if (e.KeyData != (Keys.LButton | Keys.Back | Keys.Shift))
                return;
            this.dgvOneBillToList.Visible = false;
        }

        /// <summary>
        /// Re-runs the search on every key release. A non-empty box fills the list and shows it
        /// only when there are matches, with the top row selected; clearing the box hides the list.
        /// </summary>
        private void txtONEBILLTOID_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtONEBILLTOID.Text.Trim()))
            {
                this.dgvOneBillToList.Visible = true;
                this.dgvOneBillToList.DataSource = this.PopulateBillToDataGridViewOne();
                this.dgvOneBillToList.Visible = this.dgvOneBillToList.Rows.Count > 0;
                if (this.dgvOneBillToList.Rows.Count <= 0)
                    return;
                this.dgvOneBillToList.Rows[0].Selected = true;
                this.dgvOneBillToList.CurrentCell = this.dgvOneBillToList.Rows[0].Cells[0];
            }
            else
            {
                this.dgvOneBillToList.DataSource = null;
                this.dgvOneBillToList.Visible = false;
            }
        }

        /// <summary>
        /// Runs SP_LEDGERKEYUP with the LEDGER action and the typed text as the search term.
        /// Callers read column 0 of the result as the party id and column 1 as the name. A SQL
        /// failure returns null, which leaves the list empty and hidden.
        /// </summary>
        private DataTable PopulateBillToDataGridViewOne()
        {
            try
            {
                if (string.IsNullOrEmpty(this.txtONEBILLTOID.Text.Trim()))
                    return (DataTable)null;
                this.cmd = new SqlCommand("SP_LEDGERKEYUP", this.con);
                this.cmd.CommandType = CommandType.StoredProcedure;
                this.da = new SqlDataAdapter(this.cmd);
                this.da.SelectCommand.Parameters.AddWithValue("@Action", "LEDGER");
                this.da.SelectCommand.Parameters.AddWithValue("@SearchTerm", this.txtONEBILLTOID.Text.Trim());
                this.dt = new DataTable();
                this.da.Fill(this.dt);
                return this.dt;
            }
            catch (SqlException ex)
            {
                return (DataTable)null;
            }
            finally
            {
                this.con.Close();
            }
        }

        private void txtONEBILLTOID_Leave(object sender, EventArgs e)
        {
            // Emptying the id also clears the name, so the two cannot disagree.
            if (!string.IsNullOrEmpty(this.txtONEBILLTOID.Text.Trim()))
                return;
            this.txtONEBILLTONAME.Text = "";
        }

        private void dgvOneBillToList_DataBindingComplete(
          object sender,
          DataGridViewBindingCompleteEventArgs e)
        {
            this.dgvOneBillToList.ClearSelection();
        }

        /// <summary>
        /// Return copies the id and name from the current row rather than the top row, hides the
        /// list and moves focus as the text box does. Escape returns to the text box with its text
        /// selected for retyping.
        /// </summary>
        private void dgvOneBillToList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
                this.moveOneBillToLedgerUp();
            if (e.KeyCode == Keys.Down)
                this.moveOneBillToLedgerDown();
            if (e.KeyCode == Keys.Return && this.dgvOneBillToList.Rows.Count > 0)
            {
                this.txtONEBILLTOID.Text = this.dgvOneBillToList.Rows[this.dgvOneBillToList.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                this.txtONEBILLTONAME.Text = this.dgvOneBillToList.Rows[this.dgvOneBillToList.CurrentCell.RowIndex].Cells[1].FormattedValue.ToString();
                this.dgvOneBillToList.Visible = false;
                if (this.rbtnONENEW.Checked)
                    this.cmbONEENTRYTYPE.Focus();
                else
                    this.cmbONEMONTH.Focus();
            }
            if (e.KeyCode != Keys.Escape)
                return;
            this.txtONEBILLTOID.Select(0, this.txtONEBILLTOID.Text.Trim().Length);
            this.txtONEBILLTOID.Focus();
        }
    }
}
