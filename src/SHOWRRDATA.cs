/*
 * Builds and saves a one-sheet Excel workbook for the RR number typed in txtRRNO. It combines trip
 * history and expense records read from SQL Server with the rows of a form grid. The single method
 * works from top to bottom: a label/value block from the allotment record, the allotment lines, an
 * RR/FNR heading, the grid rows, bag and weight totals per entry type and per trip type, then two
 * grouped expense tables split into PCF and IFFCO columns. Each block's position comes from
 * running counters kept in form fields (rracccount, k, r) and the local rowNo, or from the sheet's
 * last used row, so every block depends on the blocks written before it. Every query filters on
 * the same session and organization values, and any failure is shown in a message box and gives a
 * false result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using Guna.UI2.WinForms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using ExcelDataReader;
using OfficeOpenXml;
using System.Security.Cryptography;
using TRANSPORTMANAGEMENTSOFTWARE.Class;
using System.Data.SqlTypes;
using System.ComponentModel.Design;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class SHOWRRDATA : Form
    {
        /// <summary>
        /// Returns true only after the workbook is saved to filePath. It returns false when
        /// dgvRRONE has no rows or when any step throws. The emptiness test and the column count
        /// come from dgvRRONE, while header texts and data rows come from the dgv argument, so the
        /// two grids need matching column layouts for headers and values to line up. It overwrites
        /// the form fields da, dsRR, dtRRTYPE, fnrno, racklocation, rracccount, k, r, totalbag and
        /// totalweight on every run that gets past the row check.
        /// </summary>
        private bool GENERATEGRIDONEEXCELUSINGCLOSEDXML(DataGridView dgv, string filePath)
        {
            // Both catch blocks show the exception text and fall through to the final return
            // false. The finally block runs on every path, including the return true inside the
            // using block, so con is closed after a successful save as well.
            try
            {
                // With no rows in dgvRRONE nothing is queried or written, no file is created and
                // no message is shown; the method just returns false. When the grid allows adding
                // rows, Rows.Count includes the blank new row, so such a grid passes this test
                // even when it holds no data.
                if (dgvRRONE.Rows.Count > 0)
                {
                    // dgvDT copies dgvRRONE cell by cell, but later code reads only its column
                    // count, which bounds the header loop.
                    DataTable dgvDT = new DataTable();
                    foreach (DataGridViewColumn col in dgvRRONE.Columns)
                    {
                        // Columns are named after the grid's header texts. Two columns with the
                        // same header text make Add throw a DuplicateNameException, which the
                        // general catch reports.
                        dgvDT.Columns.Add(col.HeaderText);
                    }
                    foreach (DataGridViewRow row in dgvRRONE.Rows)
                    {
                        DataRow dRow = dgvDT.NewRow();
                        for (int i = 0; i < dgvRRONE.Columns.Count; i++)
                        {
                            // Every column index is copied, hidden columns included, because the
                            // loop runs over Columns.Count and not over the visible columns.
                            dRow[i] = row.Cells[i].Value;
                        }
                        dgvDT.Rows.Add(dRow);
                    }

                    // The workbook is disposed when this block ends, after SaveAs has written the
                    // file.
                    using (XLWorkbook wb = new XLWorkbook())
                    {
                        // An empty or blank type selection names the sheet RR. Otherwise the
                        // trimmed combo text is passed through
                        // Class.REPLACEPATTERN.GetReplaceValue, and its result becomes the sheet
                        // name.
                        var ws = wb.Worksheets.Add(string.IsNullOrEmpty(cmbTYPE.Text.Trim()) ? "RR" : Class.REPLACEPATTERN.GetReplaceValue(cmbTYPE.Text.Trim().ToString()));

                        // Grouping on every selected column merges allotment records that share
                        // all eight values into one row, so the header block reads the first
                        // distinct combination. The CASTs turn bag size and bag count into
                        // integers and weight into a two-decimal value before they reach the
                        // sheet.
                        string str = @"select TH_PahunchNo,TH_Date,TH_TMaterial,CAST(TH_BAGKG as Int) as TH_BAGKG,TH_FLocation,	CAST(TH_BAG as Int) as TH_BAG,CAST(TH_Weight as decimal(15,2)) as TH_Weight,TH_Wagon from PCSNP_TRIPHISTORY  where TH_No=@TH_No and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm group by TH_PahunchNo,TH_Date,TH_TMaterial,TH_BAGKG,TH_FLocation,TH_BAG,TH_Weight,TH_Wagon";
                        // da is a form field that every adapter query below reuses; each
                        // assignment replaces the previous adapter. Fill opens the connection held
                        // in con if it is closed and closes it again afterwards.
                        da = new SqlDataAdapter(str, con);
                        // The RR number is trimmed here and in every later query, so spaces around
                        // it in the text box do not stop a match.
                        da.SelectCommand.Parameters.AddWithValue("@TH_No", txtRRNO.Text.Trim());
                        da.SelectCommand.Parameters.AddWithValue("@TH_Type", "RR Allotment");
                        da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                        da.SelectCommand.Parameters.AddWithValue("@Session", session);
                        // SubFirm and Firm are both compared with organization, so only records
                        // where those two columns hold that same value are returned.
                        da.SelectCommand.Parameters.AddWithValue("@SubFirm", organization);
                        da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                        // dsRR is rebuilt on each call, so the table read below holds only this
                        // RR's allotment rows.
                        dsRR = new DataSet();
                        da.Fill(dsRR, "PCSNP_TRIPHISTORY");

                        // These two fields are reused further down for the FNR title and the
                        // expenses heading. Without an allotment row they stay blank, not those
                        // of an earlier export.
                        fnrno = ""; racklocation = "";
                        // With no allotment row the A1:B6 block stays empty. The heading rows
                        // below then start at row 7, because the allotment-line query uses the
                        // same filter and also finds nothing, which leaves rracccount at 0.
                        if (dsRR.Tables["PCSNP_TRIPHISTORY"].Rows.Count > 0)
                        {
                            // Only the first distinct row feeds the block and the FNR heading; any
                            // other combination the grouped query returns is not shown. Without an
                            // ORDER BY, SQL Server decides which row comes first.
                            fnrno = dsRR.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_PahunchNo"].ToString();
                            racklocation = dsRR.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_FLocation"].ToString();
                            // The date goes into the sheet as dd/MM/yyyy text, not as an Excel
                            // date. A NULL TH_Date makes Convert.ToDateTime throw, which ends the
                            // export through the general catch.
                            string DateFormat = Convert.ToDateTime(dsRR.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Date"]).ToString("dd/MM/yyyy");
                            // Rows 1 to 6 form a two-column block, with a bold label in column A
                            // and its value in column B. Each cell is styled separately through a
                            // single-cell range. A1 and B1 share a crimson fill, the other labels
                            // have a light yellow fill and the other values a light blue one.
                            ws.Range("A1", "A1").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                            ws.Range("A1", "A1").Style.Font.FontName = "Calibri";
                            ws.Range("A1", "A1").Style.Font.FontSize = 12;
                            ws.Range("A1", "A1").Style.Font.Bold = true;
                            ws.Range("A1", "A1").Style.Font.FontColor = XLColor.Black;
                            ws.Range("A1", "A1").Style.Fill.BackgroundColor = XLColor.Crimson; // Background color
                            ws.Range("A1", "A1").Value = "DATE";

                            ws.Range("B1", "B1").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                            ws.Range("B1", "B1").Style.Font.FontName = "Calibri";
                            ws.Range("B1", "B1").Style.Font.FontSize = 12;
                            ws.Range("B1", "B1").Style.Font.Bold = true;
                            ws.Range("B1", "B1").Style.Font.FontColor = XLColor.Black;
                            ws.Range("B1", "B1").Style.Fill.BackgroundColor = XLColor.Crimson; // Background color
                            ws.Range("B1", "B1").Value = DateFormat;

                            ws.Range("A2", "A2").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                            ws.Range("A2", "A2").Style.Font.FontName = "Calibri";
                            ws.Range("A2", "A2").Style.Font.FontSize = 12;
                            ws.Range("A2", "A2").Style.Font.Bold = true;
                            ws.Range("A2", "A2").Style.Font.FontColor = XLColor.Black;
                            ws.Range("A2", "A2").Style.Fill.BackgroundColor = XLColor.FromHtml("#FFF2CC"); // Background color
                            ws.Range("A2", "A2").Value = "RACK";

                            ws.Range("B2", "B2").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                            ws.Range("B2", "B2").Style.Font.FontName = "Calibri";
                            ws.Range("B2", "B2").Style.Font.FontSize = 12;
                            ws.Range("B2", "B2").Style.Font.Bold = true;
                            ws.Range("B2", "B2").Style.Font.FontColor = XLColor.Black;
                            ws.Range("B2", "B2").Style.Fill.BackgroundColor = XLColor.FromHtml("#D9E1F2"); // Background color
                            // B2 shows the same TH_FLocation value that was stored in racklocation
                            // for the expenses heading.
                            ws.Range("B2", "B2").Value = dsRR.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_FLocation"].ToString();

                            ws.Range("A3", "A3").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                            ws.Range("A3", "A3").Style.Font.FontName = "Calibri";
                            ws.Range("A3", "A3").Style.Font.FontSize = 12;
                            ws.Range("A3", "A3").Style.Font.Bold = true;
                            ws.Range("A3", "A3").Style.Font.FontColor = XLColor.Black;
                            ws.Range("A3", "A3").Style.Fill.BackgroundColor = XLColor.FromHtml("#FFF2CC"); // Background color
                            ws.Range("A3", "A3").Value = "WAGON";

                            ws.Range("B3", "B3").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                            ws.Range("B3", "B3").Style.Font.FontName = "Calibri";
                            ws.Range("B3", "B3").Style.Font.FontSize = 12;
                            ws.Range("B3", "B3").Style.Font.Bold = true;
                            ws.Range("B3", "B3").Style.Font.FontColor = XLColor.Black;
                            ws.Range("B3", "B3").Style.Fill.BackgroundColor = XLColor.FromHtml("#D9E1F2"); // Background color
                            ws.Range("B3", "B3").Value = dsRR.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Wagon"].ToString();

                            ws.Range("A4", "A4").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                            ws.Range("A4", "A4").Style.Font.FontName = "Calibri";
                            ws.Range("A4", "A4").Style.Font.FontSize = 12;
                            ws.Range("A4", "A4").Style.Font.Bold = true;
                            ws.Range("A4", "A4").Style.Font.FontColor = XLColor.Black;
                            ws.Range("A4", "A4").Style.Fill.BackgroundColor = XLColor.FromHtml("#FFF2CC"); // Background color
                            ws.Range("A4", "A4").Value = "TOTAL BAG";

                            ws.Range("B4", "B4").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                            ws.Range("B4", "B4").Style.Font.FontName = "Calibri";
                            ws.Range("B4", "B4").Style.Font.FontSize = 12;
                            ws.Range("B4", "B4").Style.Font.Bold = true;
                            ws.Range("B4", "B4").Style.Font.FontColor = XLColor.Black;
                            ws.Range("B4", "B4").Style.Fill.BackgroundColor = XLColor.FromHtml("#D9E1F2"); // Background color
                            // The query cast TH_BAG to Int, so B4 shows a whole number, written as
                            // text through ToString.
                            ws.Range("B4", "B4").Value = dsRR.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_BAG"].ToString();

                            ws.Range("A5", "A5").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                            ws.Range("A5", "A5").Style.Font.FontName = "Calibri";
                            ws.Range("A5", "A5").Style.Font.FontSize = 12;
                            ws.Range("A5", "A5").Style.Font.Bold = true;
                            ws.Range("A5", "A5").Style.Font.FontColor = XLColor.Black;
                            ws.Range("A5", "A5").Style.Fill.BackgroundColor = XLColor.FromHtml("#FFF2CC"); // Background color
                            ws.Range("A5", "A5").Value = "MATERIAL";

                            ws.Range("B5", "B5").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                            ws.Range("B5", "B5").Style.Font.FontName = "Calibri";
                            ws.Range("B5", "B5").Style.Font.FontSize = 12;
                            ws.Range("B5", "B5").Style.Font.Bold = true;
                            ws.Range("B5", "B5").Style.Font.FontColor = XLColor.Black;
                            ws.Range("B5", "B5").Style.Fill.BackgroundColor = XLColor.FromHtml("#D9E1F2"); // Background color
                            // Material and bag size are joined into one text; for example,
                            // material X with TH_BAGKG 50 gives "X - 50 Kg".
                            ws.Range("B5", "B5").Value = dsRR.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_TMaterial"].ToString() + " - " + dsRR.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_BAGKG"].ToString() + " Kg";

                            ws.Range("A6", "A6").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                            ws.Range("A6", "A6").Style.Font.FontName = "Calibri";
                            ws.Range("A6", "A6").Style.Font.FontSize = 12;
                            ws.Range("A6", "A6").Style.Font.Bold = true;
                            ws.Range("A6", "A6").Style.Font.FontColor = XLColor.Black;
                            ws.Range("A6", "A6").Style.Fill.BackgroundColor = XLColor.FromHtml("#FFF2CC"); // Background color
                            ws.Range("A6", "A6").Value = "WEIGHT";

                            ws.Range("B6", "B6").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                            ws.Range("B6", "B6").Style.Font.FontName = "Calibri";
                            ws.Range("B6", "B6").Style.Font.FontSize = 12;
                            ws.Range("B6", "B6").Style.Font.Bold = true;
                            ws.Range("B6", "B6").Style.Font.FontColor = XLColor.Black;
                            ws.Range("B6", "B6").Style.Fill.BackgroundColor = XLColor.FromHtml("#D9E1F2"); // Background color
                            // The weight keeps the two decimals from the CAST, for example
                            // 1250.50, and ToString uses the current culture's decimal separator.
                            ws.Range("B6", "B6").Value = dsRR.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Weight"].ToString();
                        }
                        // rracccount holds the number of allotment lines and decides how far down
                        // the RR/FNR heading, the column headers and the grid rows start.
                        // Resetting it keeps a run with no lines from being shifted by the count
                        // of an earlier run.
                        rracccount = 0;
                        // Unlike the first query this one has no GROUP BY, so every matching
                        // allotment record produces its own line with its trip type and issue
                        // weight.
                        str = @"select TH_ID,TH_TripType,CAST(TH_ISSUEBAG as Int) as TH_ISSUEBAG,CAST(TH_IssueWeight as decimal(15,2)) as TH_IssueWeight from PCSNP_TRIPHISTORY  where TH_No=@TH_No and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                        da = new SqlDataAdapter(str, con);
                        da.SelectCommand.Parameters.AddWithValue("@TH_No", txtRRNO.Text.Trim());
                        da.SelectCommand.Parameters.AddWithValue("@TH_Type", "RR Allotment");
                        da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                        da.SelectCommand.Parameters.AddWithValue("@Session", session);
                        da.SelectCommand.Parameters.AddWithValue("@SubFirm", organization);
                        da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                        dtRRTYPE = new DataTable();
                        da.Fill(dtRRTYPE);
                        if (dtRRTYPE.Rows.Count > 0)
                        {
                            rracccount = dtRRTYPE.Rows.Count;
                            // k counts the lines written so far and gives each line its row, 7 +
                            // k.
                            k = 0;
                            foreach (DataRow dRow23 in dtRRTYPE.AsEnumerable())
                            {
                                // Lines start at row 7, right below the six-row block; three
                                // records fill rows 7, 8 and 9.
                                ws.Range("A" + (7 + k), "A" + (7 + k)).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                                ws.Range("A" + (7 + k), "A" + (7 + k)).Style.Font.FontName = "Calibri";
                                ws.Range("A" + (7 + k), "A" + (7 + k)).Style.Font.FontSize = 12;
                                ws.Range("A" + (7 + k), "A" + (7 + k)).Style.Font.Bold = true;
                                ws.Range("A" + (7 + k), "A" + (7 + k)).Style.Font.FontColor = XLColor.Black;
                                ws.Range("A" + (7 + k), "A" + (7 + k)).Style.Fill.BackgroundColor = XLColor.FromHtml("#FFF2CC"); // Background color
                                ws.Range("A" + (7 + k), "A" + (7 + k)).Value = dRow23["TH_TripType"].ToString();

                                ws.Range("B" + (7 + k), "B" + (7 + k)).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                                ws.Range("B" + (7 + k), "B" + (7 + k)).Style.Font.FontName = "Calibri";
                                ws.Range("B" + (7 + k), "B" + (7 + k)).Style.Font.FontSize = 12;
                                ws.Range("B" + (7 + k), "B" + (7 + k)).Style.Font.Bold = true;
                                ws.Range("B" + (7 + k), "B" + (7 + k)).Style.Font.FontColor = XLColor.Black;
                                ws.Range("B" + (7 + k), "B" + (7 + k)).Style.Fill.BackgroundColor = XLColor.FromHtml("#D9E1F2"); // Background color
                                // The issue weight is written as text and keeps the two decimals
                                // of the CAST.
                                ws.Range("B" + (7 + k), "B" + (7 + k)).Value = dRow23["TH_IssueWeight"].ToString();
                                k++;
                            }
                        }

                        // The RR heading goes on the row after the last allotment line, 6 +
                        // rracccount + 1: row 10 for three lines and row 7 for none. Columns A to
                        // G of that row are merged into one centered cell.
                        ws.Range("A" + (6 + rracccount + 1), "G" + (6 + rracccount + 1)).Merge();
                        ws.Range("A" + (6 + rracccount + 1), "G" + (6 + rracccount + 1)).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                        ws.Range("A" + (6 + rracccount + 1), "G" + (6 + rracccount + 1)).Style.Font.FontName = "Calibri";
                        ws.Range("A" + (6 + rracccount + 1), "G" + (6 + rracccount + 1)).Style.Font.FontSize = 14;
                        ws.Range("A" + (6 + rracccount + 1), "G" + (6 + rracccount + 1)).Style.Font.Bold = true;
                        ws.Range("A" + (6 + rracccount + 1), "G" + (6 + rracccount + 1)).Style.Font.FontColor = XLColor.Black;
                        ws.Range("A" + (6 + rracccount + 1), "G" + (6 + rracccount + 1)).Style.Fill.BackgroundColor = XLColor.FromHtml("#D6DCE4"); // Background color
                        ws.Range("A" + (6 + rracccount + 1), "G" + (6 + rracccount + 1)).Value = "RR No. - " + txtRRNO.Text.Trim(); // RR Number

                        ws.Range("I" + (6 + rracccount + 1), "O" + (6 + rracccount + 1)).Merge();
                        ws.Range("I" + (6 + rracccount + 1), "O" + (6 + rracccount + 1)).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                        ws.Range("I" + (6 + rracccount + 1), "O" + (6 + rracccount + 1)).Style.Font.FontName = "Calibri";
                        ws.Range("I" + (6 + rracccount + 1), "O" + (6 + rracccount + 1)).Style.Font.FontSize = 14;
                        ws.Range("I" + (6 + rracccount + 1), "O" + (6 + rracccount + 1)).Style.Font.Bold = true;
                        ws.Range("I" + (6 + rracccount + 1), "O" + (6 + rracccount + 1)).Style.Font.FontColor = XLColor.Black;
                        ws.Range("I" + (6 + rracccount + 1), "O" + (6 + rracccount + 1)).Style.Fill.BackgroundColor = XLColor.FromHtml("#D6DCE4"); // Background color
                        ws.Range("I" + (6 + rracccount + 1), "O" + (6 + rracccount + 1)).Value = "FNR No. - " + fnrno; // FNR Number

                        // Header cells go on the row below the RR/FNR heading, 6 + rracccount + 2.
                        // i is a 1-based Excel column, so dgv column i - 1 supplies its header
                        // text. dgv needs at least as many columns as dgvRRONE, or the index
                        // throws.
                        for (int i = 1; i < dgvDT.Columns.Count + 1; i++)
                        {
                            // Columns 8 to 14 and 16 to 21 are right-aligned to sit above numeric
                            // values, and columns 1 to 7 and 15 are centered. Any column beyond 21
                            // gets no header cell.
                            if (i == 8 || i == 9 || i == 10 || i == 11 || i == 12 || i == 13 || i == 14 || i == 16 || i == 17 || i == 18 || i == 19 || i == 20 || i == 21)
                            {
                                ws.Cell(6 + rracccount + 2, i).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
                                ws.Cell(6 + rracccount + 2, i).Style.Fill.BackgroundColor = XLColor.FromColor(Color.Yellow);
                                ws.Cell(6 + rracccount + 2, i).Style.Font.FontName = "Bahnschrift";
                                ws.Cell(6 + rracccount + 2, i).Style.Font.FontSize = 12;
                                ws.Cell(6 + rracccount + 2, i).Style.Font.Bold = true;
                                ws.Cell(6 + rracccount + 2, i).Value = dgv.Columns[i - 1].HeaderText;
                            }
                            if (i == 1 || i == 2 || i == 3 || i == 4 || i == 5 || i == 6 || i == 7 || i == 15)
                            {
                                ws.Cell(6 + rracccount + 2, i).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                                ws.Cell(6 + rracccount + 2, i).Style.Fill.BackgroundColor = XLColor.FromColor(Color.Yellow);
                                ws.Cell(6 + rracccount + 2, i).Style.Font.FontName = "Bahnschrift";
                                ws.Cell(6 + rracccount + 2, i).Style.Font.FontSize = 12;
                                ws.Cell(6 + rracccount + 2, i).Style.Font.Bold = true;
                                ws.Cell(6 + rracccount + 2, i).Value = dgv.Columns[i - 1].HeaderText;
                            }
                        }

                        // Data starts one row below the headers; with three allotment lines that
                        // is row 12. After the loop, rowNo is the first row after the last grid
                        // row, and the summary blocks below are placed relative to it.
                        int rowNo = (6 + rracccount + 3); // Start rows for main table
                        foreach (DataGridViewRow dRow in dgv.Rows)
                        {
                            // The blank new row that a grid shows for entering data is skipped, so
                            // it writes no cells and does not advance rowNo.
                            if (!dRow.IsNewRow)
                            {
                                // j is the 0-based grid column and j + 1 the Excel column. Indexes
                                // 0 to 20 are handled by the branches below, and any higher index
                                // is left out of the sheet.
                                for (int j = 0; j < dgv.Columns.Count; j++)
                                {
                                    // Column index 3 gets the text format "@", so Excel keeps the
                                    // value exactly as written, including any leading zeros.
                                    if (j == 3)
                                    {
                                        ws.Cell(rowNo, (j + 1)).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                                        ws.Cell(rowNo, (j + 1)).Style.Font.FontName = "Bahnschrift";
                                        ws.Cell(rowNo, (j + 1)).Style.Font.FontSize = 11;
                                        ws.Cell(rowNo, (j + 1)).Style.NumberFormat.Format = "@"; // Force Text
                                        ws.Cell(rowNo, (j + 1)).Value = (dRow.Cells[j].FormattedValue.ToString());
                                    }
                                    // Index 0 is parsed as a date and rewritten as dd/MM/yyyy, and
                                    // an empty cell leaves the Excel cell blank. A value that
                                    // cannot be parsed throws and ends the export through the
                                    // general catch.
                                    if (j == 0)
                                    {
                                        if (!string.IsNullOrEmpty(dRow.Cells[j].FormattedValue.ToString()))
                                        {
                                            ws.Cell(rowNo, (j + 1)).Style.Font.FontName = "Bahnschrift";
                                            ws.Cell(rowNo, (j + 1)).Style.Font.FontSize = 11;
                                            ws.Cell(rowNo, (j + 1)).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                                            // Parsing reads the grid's formatted text with the
                                            // current culture, so the order of day and month that
                                            // is read back depends on that culture and on the
                                            // grid's display format.
                                            ws.Cell(rowNo, (j + 1)).Value = Convert.ToDateTime(dRow.Cells[j].FormattedValue.ToString()).ToString("dd/MM/yyyy");
                                        }
                                    }
                                    // Indexes 7 to 13 and 15 to 20 get the two-decimal number
                                    // format, and each receives the grid's formatted text as its
                                    // value.
                                    if (j == 7 || j == 8 || j == 9 || j == 10 || j == 11 || j == 12 || j == 13 || j == 15 || j == 16 || j == 17 || j == 18 || j == 19 || j == 20)
                                    {
                                        ws.Cell(rowNo, (j + 1)).Style.Font.FontName = "Bahnschrift";
                                        ws.Cell(rowNo, (j + 1)).Style.Font.FontSize = 11;
                                        ws.Cell(rowNo, (j + 1)).Style.NumberFormat.Format = "0.00";
                                        ws.Cell(rowNo, (j + 1)).Value = (dRow.Cells[j].FormattedValue.ToString());
                                    }
                                    // Index 7 is in this list and in the numeric list above. This
                                    // second pass writes the same text again and adds centering,
                                    // while the 0.00 format set above stays in place.
                                    if (j == 1 || j == 2 || j == 4 || j == 5 || j == 6 || j == 7 || j == 14)
                                    {
                                        ws.Cell(rowNo, (j + 1)).Style.Font.FontName = "Bahnschrift";
                                        ws.Cell(rowNo, (j + 1)).Style.Font.FontSize = 11;
                                        ws.Cell(rowNo, (j + 1)).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                                        ws.Cell(rowNo, (j + 1)).Value = (dRow.Cells[j].FormattedValue.ToString());
                                    }
                                }
                                // rowNo advances only for real data rows, so the summary blocks
                                // start right after the last of them.
                                rowNo++;
                            }
                        }

                        // k and r count the entry-type and trip-type rows below; with none of them
                        // the Total rows sit right under their headings.
                        totalbag = 0; totalweight = 0; k = 0; r = 0;

                        // Sums bags and weight per entry type over this RR's trip records, one row
                        // for each TH_EntryType.
                        str = @"
SELECT  TH_EntryType,SUM(CAST(TH_BAG AS Int)) AS TH_BAG,
	   SUM(CAST(TH_Weight AS decimal(15,2))) AS TH_Weight
FROM PCSNP_TRIPHISTORY
WHERE   TH_No = @TH_No 
  AND TH_Type = @TH_Type
  AND TH_THStatus = @TH_THStatus 
  AND [Session] = @Session
  AND SubFirm = @SubFirm 
  AND Firm = @Firm
GROUP BY TH_EntryType";
                        da = new SqlDataAdapter(str, con);
                        da.SelectCommand.Parameters.AddWithValue("@TH_No", txtRRNO.Text.Trim());
                        // This block and the trip-type block read RR TRIP records, while the
                        // header block and the allotment lines above read RR Allotment records.
                        da.SelectCommand.Parameters.AddWithValue("@TH_Type", "RR TRIP");
                        da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                        da.SelectCommand.Parameters.AddWithValue("@Session", session);
                        da.SelectCommand.Parameters.AddWithValue("@SubFirm", organization);
                        da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                        dtRRTYPE = new DataTable();
                        da.Fill(dtRRTYPE);
                        if (dtRRTYPE.Rows.Count > 0)
                        {
                            rracccount = dtRRTYPE.Rows.Count;
                            // k restarts at 0 and ends as the number of entry-type rows. The Total
                            // row and the trip-type block use it to find their rows.
                            k = 0;
                            foreach (DataRow dRow23 in dtRRTYPE.AsEnumerable())
                            {
                                // SUM over a group whose values are all NULL returns NULL,
                                // which counts as 0.
                                totalbag = totalbag + (dRow23["TH_BAG"] == DBNull.Value ? 0 : Convert.ToInt32(dRow23["TH_BAG"].ToString()));
                                // totalweight is built by adding doubles, so the Total cell holds
                                // a number while the per-type cells hold text.
                                totalweight = totalweight + (dRow23["TH_Weight"] == DBNull.Value ? 0 : Convert.ToDouble(dRow23["TH_Weight"].ToString()));
                                // Entry-type rows start at rowNo + 1, which leaves one blank row
                                // after the grid data; with rowNo 20 and two entry types they use
                                // rows 21 and 22.
                                ws.Range("A" + (rowNo + 1 + k), "A" + (rowNo + 1 + k)).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                                ws.Range("A" + (rowNo + 1 + k), "A" + (rowNo + 1 + k)).Style.Font.FontName = "Calibri";
                                ws.Range("A" + (rowNo + 1 + k), "A" + (rowNo + 1 + k)).Style.Font.FontSize = 12;
                                ws.Range("A" + (rowNo + 1 + k), "A" + (rowNo + 1 + k)).Style.Font.Bold = true;
                                ws.Range("A" + (rowNo + 1 + k), "A" + (rowNo + 1 + k)).Style.Font.FontColor = XLColor.Black;
                                ws.Range("A" + (rowNo + 1 + k), "A" + (rowNo + 1 + k)).Style.Fill.BackgroundColor = XLColor.FromHtml("#D6DCE4"); // Background color
                                ws.Range("A" + (rowNo + 1 + k), "A" + (rowNo + 1 + k)).Value = dRow23["TH_EntryType"].ToString();

                                ws.Range("B" + (rowNo + 1 + k), "B" + (rowNo + 1 + k)).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                                ws.Range("B" + (rowNo + 1 + k), "B" + (rowNo + 1 + k)).Style.Font.FontName = "Calibri";
                                ws.Range("B" + (rowNo + 1 + k), "B" + (rowNo + 1 + k)).Style.Font.FontSize = 12;
                                ws.Range("B" + (rowNo + 1 + k), "B" + (rowNo + 1 + k)).Style.Font.Bold = true;
                                ws.Range("B" + (rowNo + 1 + k), "B" + (rowNo + 1 + k)).Style.Font.FontColor = XLColor.Black;
                                ws.Range("B" + (rowNo + 1 + k), "B" + (rowNo + 1 + k)).Style.Fill.BackgroundColor = XLColor.FromHtml("#D6DCE4"); // Background color
                                ws.Range("B" + (rowNo + 1 + k), "B" + (rowNo + 1 + k)).Value = dRow23["TH_BAG"].ToString();

                                ws.Range("C" + (rowNo + 1 + k), "C" + (rowNo + 1 + k)).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                                ws.Range("C" + (rowNo + 1 + k), "C" + (rowNo + 1 + k)).Style.Font.FontName = "Calibri";
                                ws.Range("C" + (rowNo + 1 + k), "C" + (rowNo + 1 + k)).Style.Font.FontSize = 12;
                                ws.Range("C" + (rowNo + 1 + k), "C" + (rowNo + 1 + k)).Style.Font.Bold = true;
                                ws.Range("C" + (rowNo + 1 + k), "C" + (rowNo + 1 + k)).Style.Font.FontColor = XLColor.Black;
                                ws.Range("C" + (rowNo + 1 + k), "C" + (rowNo + 1 + k)).Style.Fill.BackgroundColor = XLColor.FromHtml("#D6DCE4"); // Background color
                                ws.Range("C" + (rowNo + 1 + k), "C" + (rowNo + 1 + k)).Value = dRow23["TH_Weight"].ToString();

                                k = k + 1;
                            }
                        }
                        // The Total row follows the last entry-type row at rowNo + 1 + k, which is
                        // row 23 in the example above. With no entry types it sits at rowNo + 1.
                        ws.Range("A" + ((rowNo + 1) + k), "A" + ((rowNo + 1) + k)).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                        ws.Range("A" + ((rowNo + 1) + k), "A" + ((rowNo + 1) + k)).Style.Font.FontName = "Calibri";
                        ws.Range("A" + ((rowNo + 1) + k), "A" + ((rowNo + 1) + k)).Style.Font.FontSize = 12;
                        ws.Range("A" + ((rowNo + 1) + k), "A" + ((rowNo + 1) + k)).Style.Font.Bold = true;
                        ws.Range("A" + ((rowNo + 1) + k), "A" + ((rowNo + 1) + k)).Style.Font.FontColor = XLColor.Black;
                        ws.Range("A" + ((rowNo + 1) + k), "A" + ((rowNo + 1) + k)).Style.Fill.BackgroundColor = XLColor.Yellow; // Background color
                        ws.Range("A" + ((rowNo + 1) + k), "A" + ((rowNo + 1) + k)).Value = "Total";

                        ws.Range("B" + ((rowNo + 1) + k), "B" + ((rowNo + 1) + k)).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                        ws.Range("B" + ((rowNo + 1) + k), "B" + ((rowNo + 1) + k)).Style.Font.FontName = "Calibri";
                        ws.Range("B" + ((rowNo + 1) + k), "B" + ((rowNo + 1) + k)).Style.Font.FontSize = 12;
                        ws.Range("B" + ((rowNo + 1) + k), "B" + ((rowNo + 1) + k)).Style.Font.Bold = true;
                        ws.Range("B" + ((rowNo + 1) + k), "B" + ((rowNo + 1) + k)).Style.Font.FontColor = XLColor.Black;
                        ws.Range("B" + ((rowNo + 1) + k), "B" + ((rowNo + 1) + k)).Style.Fill.BackgroundColor = XLColor.Yellow; // Background color
                        // totalbag and totalweight are written as values, so these two cells are
                        // numbers, unlike the text written in the rows above.
                        ws.Range("B" + ((rowNo + 1) + k), "B" + ((rowNo + 1) + k)).Value = totalbag;

                        ws.Range("C" + ((rowNo + 1) + k), "C" + ((rowNo + 1) + k)).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                        ws.Range("C" + ((rowNo + 1) + k), "C" + ((rowNo + 1) + k)).Style.Font.FontName = "Calibri";
                        ws.Range("C" + ((rowNo + 1) + k), "C" + ((rowNo + 1) + k)).Style.Font.FontSize = 12;
                        ws.Range("C" + ((rowNo + 1) + k), "C" + ((rowNo + 1) + k)).Style.Font.Bold = true;
                        ws.Range("C" + ((rowNo + 1) + k), "C" + ((rowNo + 1) + k)).Style.Font.FontColor = XLColor.Black;
                        ws.Range("C" + ((rowNo + 1) + k), "C" + ((rowNo + 1) + k)).Style.Fill.BackgroundColor = XLColor.Yellow; // Background color
                        ws.Range("C" + ((rowNo + 1) + k), "C" + ((rowNo + 1) + k)).Value = totalweight;

                        // Both totals restart so the trip-type Total counts only trip-type sums. k
                        // keeps its value because the trip-type rows are placed below the
                        // entry-type block that it sized.
                        totalbag = 0; totalweight = 0;
                        // This query uses the same filters as the entry-type query but groups by
                        // TH_TripType. Both Total rows therefore add up the same trip records,
                        // split in two different ways.
                        str = @"
SELECT  TH_TripType,SUM(CAST(TH_BAG AS Int)) AS TH_BAG,
	   SUM(CAST(TH_Weight AS decimal(15,2))) AS TH_Weight
FROM PCSNP_TRIPHISTORY
WHERE   TH_No = @TH_No 
  AND TH_Type = @TH_Type 
  AND TH_THStatus = @TH_THStatus 
  AND [Session] = @Session
  AND SubFirm = @SubFirm 
  AND Firm = @Firm
GROUP BY TH_TripType";
                        da = new SqlDataAdapter(str, con);
                        da.SelectCommand.Parameters.AddWithValue("@TH_No", txtRRNO.Text.Trim());
                        da.SelectCommand.Parameters.AddWithValue("@TH_Type", "RR TRIP");
                        da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                        da.SelectCommand.Parameters.AddWithValue("@Session", session);
                        da.SelectCommand.Parameters.AddWithValue("@SubFirm", organization);
                        da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                        dtRRTYPE = new DataTable();
                        da.Fill(dtRRTYPE);
                        if (dtRRTYPE.Rows.Count > 0)
                        {
                            rracccount = dtRRTYPE.Rows.Count;
                            // r counts the trip-type rows and ends as their number, which
                            // positions the Total row.
                            r = 0;
                            foreach (DataRow dRow23 in dtRRTYPE.AsEnumerable())
                            {
                                totalbag = totalbag + (dRow23["TH_BAG"] == DBNull.Value ? 0 : Convert.ToInt32(dRow23["TH_BAG"].ToString()));
                                totalweight = totalweight + (dRow23["TH_Weight"] == DBNull.Value ? 0 : Convert.ToDouble(dRow23["TH_Weight"].ToString()));
                                // Trip-type rows start at rowNo + k + 3, after the entry-type
                                // Total at rowNo + 1 + k and one blank row. With rowNo 20 and k 2
                                // they start at row 25, and three trip types fill rows 25 to 27.
                                ws.Range("A" + (rowNo + k + r + 3), "A" + (rowNo + k + r + 3)).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                                ws.Range("A" + (rowNo + k + r + 3), "A" + (rowNo + k + r + 3)).Style.Font.FontName = "Calibri";
                                ws.Range("A" + (rowNo + k + r + 3), "A" + (rowNo + k + r + 3)).Style.Font.FontSize = 12;
                                ws.Range("A" + (rowNo + k + r + 3), "A" + (rowNo + k + r + 3)).Style.Font.Bold = true;
                                ws.Range("A" + (rowNo + k + r + 3), "A" + (rowNo + k + r + 3)).Style.Font.FontColor = XLColor.Black;
                                ws.Range("A" + (rowNo + k + r + 3), "A" + (rowNo + k + r + 3)).Style.Fill.BackgroundColor = XLColor.FromHtml("#D9D9D9"); // Background color
                                ws.Range("A" + (rowNo + k + r + 3), "A" + (rowNo + k + r + 3)).Value = dRow23["TH_TripType"].ToString();

                                ws.Range("B" + (rowNo + k + r + 3), "B" + (rowNo + k + r + 3)).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                                ws.Range("B" + (rowNo + k + r + 3), "B" + (rowNo + k + r + 3)).Style.Font.FontName = "Calibri";
                                ws.Range("B" + (rowNo + k + r + 3), "B" + (rowNo + k + r + 3)).Style.Font.FontSize = 12;
                                ws.Range("B" + (rowNo + k + r + 3), "B" + (rowNo + k + r + 3)).Style.Font.Bold = true;
                                ws.Range("B" + (rowNo + k + r + 3), "B" + (rowNo + k + r + 3)).Style.Font.FontColor = XLColor.Black;
                                ws.Range("B" + (rowNo + k + r + 3), "B" + (rowNo + k + r + 3)).Style.Fill.BackgroundColor = XLColor.FromHtml("#D9D9D9"); // Background color
                                ws.Range("B" + (rowNo + k + r + 3), "B" + (rowNo + k + r + 3)).Value = dRow23["TH_BAG"].ToString();

                                ws.Range("C" + (rowNo + k + r + 3), "C" + (rowNo + k + r + 3)).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                                ws.Range("C" + (rowNo + k + r + 3), "C" + (rowNo + k + r + 3)).Style.Font.FontName = "Calibri";
                                ws.Range("C" + (rowNo + k + r + 3), "C" + (rowNo + k + r + 3)).Style.Font.FontSize = 12;
                                ws.Range("C" + (rowNo + k + r + 3), "C" + (rowNo + k + r + 3)).Style.Font.Bold = true;
                                ws.Range("C" + (rowNo + k + r + 3), "C" + (rowNo + k + r + 3)).Style.Font.FontColor = XLColor.Black;
                                ws.Range("C" + (rowNo + k + r + 3), "C" + (rowNo + k + r + 3)).Style.Fill.BackgroundColor = XLColor.FromHtml("#D9D9D9"); // Background color
                                ws.Range("C" + (rowNo + k + r + 3), "C" + (rowNo + k + r + 3)).Value = dRow23["TH_Weight"].ToString();
                                r = r + 1;

                            }
                        }
                        // This Total row follows at rowNo + k + r + 3, which is row 28 in that
                        // example; the + 0 changes nothing.
                        ws.Range("A" + ((rowNo + k + r + 3) + 0), "A" + ((rowNo + k + r + 3) + 0)).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                        ws.Range("A" + ((rowNo + k + r + 3) + 0), "A" + ((rowNo + k + r + 3) + 0)).Style.Font.FontName = "Calibri";
                        ws.Range("A" + ((rowNo + k + r + 3) + 0), "A" + ((rowNo + k + r + 3) + 0)).Style.Font.FontSize = 12;
                        ws.Range("A" + ((rowNo + k + r + 3) + 0), "A" + ((rowNo + k + r + 3) + 0)).Style.Font.Bold = true;
                        ws.Range("A" + ((rowNo + k + r + 3) + 0), "A" + ((rowNo + k + r + 3) + 0)).Style.Font.FontColor = XLColor.Black;
                        ws.Range("A" + ((rowNo + k + r + 3) + 0), "A" + ((rowNo + k + r + 3) + 0)).Style.Fill.BackgroundColor = XLColor.Yellow; // Background color
                        ws.Range("A" + ((rowNo + k + r + 3) + 0), "A" + ((rowNo + k + r + 3) + 0)).Value = "Total";

                        ws.Range("B" + ((rowNo + k + r + 3) + 0), "B" + ((rowNo + k + r + 3) + 0)).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                        ws.Range("B" + ((rowNo + k + r + 3) + 0), "B" + ((rowNo + k + r + 3) + 0)).Style.Font.FontName = "Calibri";
                        ws.Range("B" + ((rowNo + k + r + 3) + 0), "B" + ((rowNo + k + r + 3) + 0)).Style.Font.FontSize = 12;
                        ws.Range("B" + ((rowNo + k + r + 3) + 0), "B" + ((rowNo + k + r + 3) + 0)).Style.Font.Bold = true;
                        ws.Range("B" + ((rowNo + k + r + 3) + 0), "B" + ((rowNo + k + r + 3) + 0)).Style.Font.FontColor = XLColor.Black;
                        ws.Range("B" + ((rowNo + k + r + 3) + 0), "B" + ((rowNo + k + r + 3) + 0)).Style.Fill.BackgroundColor = XLColor.Yellow; // Background color
                        ws.Range("B" + ((rowNo + k + r + 3) + 0), "B" + ((rowNo + k + r + 3) + 0)).Value = totalbag;

                        ws.Range("C" + ((rowNo + k + r + 3) + 0), "C" + ((rowNo + k + r + 3) + 0)).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; // Center align
                        ws.Range("C" + ((rowNo + k + r + 3) + 0), "C" + ((rowNo + k + r + 3) + 0)).Style.Font.FontName = "Calibri";
                        ws.Range("C" + ((rowNo + k + r + 3) + 0), "C" + ((rowNo + k + r + 3) + 0)).Style.Font.FontSize = 12;
                        ws.Range("C" + ((rowNo + k + r + 3) + 0), "C" + ((rowNo + k + r + 3) + 0)).Style.Font.Bold = true;
                        ws.Range("C" + ((rowNo + k + r + 3) + 0), "C" + ((rowNo + k + r + 3) + 0)).Style.Font.FontColor = XLColor.Black;
                        ws.Range("C" + ((rowNo + k + r + 3) + 0), "C" + ((rowNo + k + r + 3) + 0)).Style.Fill.BackgroundColor = XLColor.Yellow; // Background color
                        ws.Range("C" + ((rowNo + k + r + 3) + 0), "C" + ((rowNo + k + r + 3) + 0)).Value = totalweight;

                        // ===============================
                        //         1. RR EXPENSES
                        // ===============================
                        DataTable rrTable = new DataTable();
                        // rrTable collects rows from three queries in one shape. Bag, Rate and
                        // Total are typed as double, and Source records which query a row came
                        // from so the grouping below can label it.
                        rrTable.Columns.AddRange(new DataColumn[] {
    new DataColumn("Expenses"),
    new DataColumn("VehicleType"),
    new DataColumn("Bag", typeof(double)),
    new DataColumn("Rate", typeof(double)),
    new DataColumn("Total", typeof(double)),
    new DataColumn("Center"),
    new DataColumn("Source")
});

                        // These three commands run on a separate connection built from
                        // dlac.SqlCon.ConnectionString, which is closed when this block ends,
                        // apart from con.
                        using (SqlConnection connection = new SqlConnection(dlac.SqlCon.ConnectionString))
                        {
                            connection.Open();

                            // ✅ RR TRIP
                            using (SqlCommand cmd = new SqlCommand(@"
                SELECT 
                    TH_EntryType AS Expenses,
                    TH_VehicleType AS VehicleType,
                    TH_BAG AS Bag,
                    TH_UnLoadingRate AS Rate,
                    TH_UnLoadingAmount AS Total,
                    TH_TripType AS Center
                FROM PCSNP_TRIPHISTORY
                WHERE TH_No = @TH_No AND TH_Type = 'RR TRIP' and TH_THStatus='C' and Session=@Session and SubFirm=@SubFirm and Firm=@Firm", connection))
                            {
                                cmd.Parameters.AddWithValue("@TH_No", txtRRNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", organization);
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                // Each reader is disposed before the next command runs on the same
                                // connection. SqlClient allows only one open reader per connection
                                // unless multiple active result sets are enabled.
                                using (SqlDataReader dr = cmd.ExecuteReader())
                                {
                                    while (dr.Read())
                                    {
                                        // Unloading rows turn a NULL bag, rate or amount into 0.0.
                                        // Center takes the trip type, which is later compared with
                                        // PCF and IFFCO.
                                        rrTable.Rows.Add(
                                            dr["Expenses"].ToString(),
                                            dr["VehicleType"].ToString(),
                                            dr["Bag"] == DBNull.Value ? 0.0 : Convert.ToDouble(dr["Bag"]),
                                            dr["Rate"] == DBNull.Value ? 0.0 : Convert.ToDouble(dr["Rate"]),
                                            dr["Total"] == DBNull.Value ? 0.0 : Convert.ToDouble(dr["Total"]),
                                            dr["Center"].ToString(),
                                            "RRTRIP"
                                        );
                                    }
                                }
                            }

                            // ✅ RR EXPENSES
                            using (SqlCommand cmd = new SqlCommand(@"
                SELECT 
                    EXPENSESTYPE AS Expenses,
                    BAG AS Bag,
                    RATE AS Rate,
                    TOTALAMOUNT AS Total,
                    Type AS Center
                FROM PCSNP_RREXPENSES
                WHERE RRNO = @RRNO AND Status='C' and Session=@Session and SubFirm=@SubFirm and Firm=@Firm", connection))
                            {
                                cmd.Parameters.AddWithValue("@RRNO", txtRRNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", organization);
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                using (SqlDataReader dr = cmd.ExecuteReader())
                                {
                                    while (dr.Read())
                                    {
                                        // Expense rows treat NULL or blank bag, rate and total as
                                        // 0, as the trip query does NULL. A partly filled expense line
                                        // still appears in the sheet.
                                        string expense = dr["Expenses"]?.ToString().Trim() ?? "";
                                        double bag = 0;
                                        if (dr["Bag"] != DBNull.Value && !string.IsNullOrWhiteSpace(dr["Bag"].ToString()))
                                        {
                                            bag = Convert.ToDouble(dr["Bag"]);
                                        }
                                        double rate = 0;
                                        if (dr["Rate"] != DBNull.Value && !string.IsNullOrWhiteSpace(dr["Rate"].ToString()))
                                        {
                                            rate = Convert.ToDouble(dr["Rate"]);
                                        }
                                        double total = 0;
                                        if (dr["Total"] != DBNull.Value && !string.IsNullOrWhiteSpace(dr["Total"].ToString()))
                                        {
                                            total = Convert.ToDouble(dr["Total"]);
                                        }
                                        string center = dr["Center"]?.ToString().Trim() ?? "";

                                        // Expense rows have no vehicle type, so they are added
                                        // with a blank VehicleType and group only by expense type
                                        // and Source.
                                        rrTable.Rows.Add(expense, "", bag, rate, total, center, "RREXPENSES");
                                    }
                                }
                            }
                            // ✅ RR Vechile Rent PVT
                            using (SqlCommand cmd = new SqlCommand(@"
    SELECT 
        TH_EntryType AS Expenses,
        TH_VehicleType AS VehicleType,
        TH_BAG AS Bag,
        TH_KattAmt AS Total,
        TH_TripType AS Center
    FROM PCSNP_TRIPHISTORY
    WHERE TH_No = @TH_No AND TH_Type = 'RR TRIP' and TH_THStatus='C'  AND TH_VehicleType = 'PVT' AND Session=@Session AND SubFirm=@SubFirm AND Firm=@Firm", connection))
                            {
                                cmd.Parameters.AddWithValue("@TH_No", txtRRNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", organization);
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                using (SqlDataReader dr = cmd.ExecuteReader())
                                {
                                    while (dr.Read())
                                    {
                                        // Private vehicle rent rows take TH_KattAmt as Total and a
                                        // fixed Rate of 0, so their rate cell ends up blank in the
                                        // sheet.
                                        rrTable.Rows.Add(
                                           dr["Expenses"].ToString(),
                                           dr["VehicleType"].ToString(),
                                           (dr["Bag"] != DBNull.Value && !string.IsNullOrWhiteSpace(dr["Bag"].ToString())
        ? Convert.ToDouble(dr["Bag"]) : 0.0),
                                           0,
                                           dr["Total"] != DBNull.Value && !string.IsNullOrWhiteSpace(dr["Total"].ToString())
        ? Convert.ToDouble(dr["Total"])
        : 0.0,
                                           dr["Center"].ToString(),
                                           "RRPVTRENT"
                                       );
                                    }
                                }
                            }
                        }

                        // rrTable always has its seven columns, so only the row count decides
                        // here; with no trip, expense or rent rows the whole expenses table,
                        // heading included, is skipped. Rows are grouped by upper-cased expense,
                        // upper-cased vehicle type and Source, so differences in letter case do
                        // not split a group, while the same expense coming from two sources stays
                        // in two rows.
                        if (rrTable != null && rrTable.Rows.Count > 0)
                        {
                            // ✅ GROUPING WITH LINQ HERE
                            var grouped = rrTable.AsEnumerable()
                                .GroupBy(r => new
                                {
                                    Expense = r["Expenses"].ToString().ToUpper(),
                                    VehicleType = r["VehicleType"].ToString().ToUpper(),
                                    Source = r["Source"].ToString()
                                })
                                .Select(g => new
                                {
                                    Expense = g.Key.Source == "RRTRIP"
                                    ? g.Key.Expense + " " + g.Key.VehicleType + " UNLOADING"
                                    : g.Key.Source == "RRPVTRENT"
                                    ? g.Key.VehicleType + " VEH RENT " + g.Key.Expense
                                    : g.Key.Expense,
                                    Bags = g.Sum(r =>
                                    {
                                        // The label built above reads "X PVT UNLOADING" for RRTRIP
                                        // groups and "PVT VEH RENT X" for RRPVTRENT groups, and
                                        // expense groups keep their own name. Bags adds the bag
                                        // counts of every row in the group.
                                        object val = r["Bag"];
                                        return val == DBNull.Value ? 0.0 : Convert.ToDouble(val);
                                    }),
                                    Rate = g.Average(r =>
                                    {
                                        // Rate is the plain mean over the group, zeros included,
                                        // so two rows at 12.5 and 0 give 6.25. Rent rows always
                                        // carry 0, so rent groups average to 0.
                                        object val = r["Rate"];
                                        return val == DBNull.Value ? 0.0 : Convert.ToDouble(val);
                                    }),
                                    Total = g.Sum(r =>
                                    {
                                        // Total adds every row in the group whatever its Center,
                                        // so a row with a center other than PCF or IFFCO counts
                                        // here but in neither split column.
                                        object val = r["Total"];
                                        return val == DBNull.Value ? 0.0 : Convert.ToDouble(val);
                                    }),
                                    PCF = g.Where(r => r["Center"].ToString().ToUpper() == "PCF")
                                           .Sum(r =>
                                           {
                                               // PCF and IFFCO each add Total only for rows whose
                                               // upper-cased Center matches. A group with 300 from
                                               // PCF rows and 200 from IFFCO rows shows Total 500,
                                               // PCF 300 and IFFCO 200.
                                               object val = r["Total"];
                                               return val == DBNull.Value ? 0.0 : Convert.ToDouble(val);
                                           }),
                                    IFFCO = g.Where(r => r["Center"].ToString().ToUpper() == "IFFCO")
                                             .Sum(r =>
                                             {
                                                 object val = r["Total"];
                                                 return val == DBNull.Value ? 0.0 : Convert.ToDouble(val);
                                             })
                                })
                                .ToList();

                            // ✅ WRITE TO EXCEL FROM HERE

                            // 1. Write Header Row (Merged)
                            int labelRow = ws.LastRowUsed().RowNumber() + 4;
                            // labelRow leaves three blank rows below whatever was written last,
                            // normally the trip-type Total row. The merged E to H cell shows the
                            // rack location followed by EXPENSES, or just " EXPENSES" when no
                            // allotment row was found.
                            ws.Range($"E{labelRow}", $"H{labelRow}").Merge();
                            ws.Range($"E{labelRow}", $"H{labelRow}").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                            ws.Range($"E{labelRow}", $"H{labelRow}").Style.Font.FontName = "Calibri";
                            ws.Range($"E{labelRow}", $"H{labelRow}").Style.Font.FontSize = 14;
                            ws.Range($"E{labelRow}", $"H{labelRow}").Style.Font.Bold = true;
                            ws.Range($"E{labelRow}", $"H{labelRow}").Style.Font.FontColor = XLColor.Black;
                            ws.Range($"E{labelRow}", $"H{labelRow}").Style.Fill.BackgroundColor = XLColor.FromHtml("#D6DCE4"); // Background color
                            ws.Range($"E{labelRow}", $"H{labelRow}").Value = racklocation + " EXPENSES";

                            ws.Range($"I{labelRow}", $"J{labelRow}").Merge();
                            ws.Range($"I{labelRow}", $"J{labelRow}").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                            ws.Range($"I{labelRow}", $"J{labelRow}").Style.Font.FontName = "Calibri";
                            ws.Range($"I{labelRow}", $"J{labelRow}").Style.Font.FontSize = 14;
                            ws.Range($"I{labelRow}", $"J{labelRow}").Style.Font.Bold = true;
                            ws.Range($"I{labelRow}", $"J{labelRow}").Style.Font.FontColor = XLColor.Black;
                            ws.Range($"I{labelRow}", $"J{labelRow}").Style.Fill.BackgroundColor = XLColor.FromHtml("#D6DCE4"); // Background color
                            ws.Range($"I{labelRow}", $"J{labelRow}").Value = "CENTER";

                            // LastRowUsed now returns labelRow, so the column headers go on the
                            // next row.
                            int tableStartRow = ws.LastRowUsed().RowNumber() + 1;

                            // 2. Write Header Row
                            ws.Cell(tableStartRow, 5).Value = "EXPENSES";
                            // The table always uses Excel columns E (5) to J (10), and the header,
                            // data and Total loops all style that range.
                            ws.Cell(tableStartRow, 6).Value = "BAG";
                            ws.Cell(tableStartRow, 7).Value = "RATE";
                            ws.Cell(tableStartRow, 8).Value = "TOTAL";
                            ws.Cell(tableStartRow, 9).Value = "PCF";
                            ws.Cell(tableStartRow, 10).Value = "IFFCO";

                            for (int col = 5; col <= 10; col++)
                            {
                                var cell = ws.Cell(tableStartRow, col);
                                cell.Style.Font.Bold = true;
                                cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                                cell.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                                cell.Style.Border.InsideBorder = XLBorderStyleValues.Thin;
                                cell.Style.Fill.BackgroundColor = XLColor.Yellow;
                            }

                            // 3. Fill Data Rows
                            int row = tableStartRow + 1;
                            // Each group becomes one row below the headers. GroupBy keeps groups
                            // in the order it first meets their keys, which follows the order rows
                            // were added: trips first, then expenses, then private rent.
                            foreach (var g in grouped)
                            {
                                ws.Cell(row, 5).Value = g.Expense;
                                ws.Cell(row, 6).Value = g.Bags;

                                double rate = g.Rate;
                                // A zero average rate is shown as an empty cell rather than 0, and
                                // a nonzero rate is written as a number with two decimals.
                                if (Convert.ToDouble(rate) == 0)
                                {
                                    ws.Cell(row, 7).Value = "";
                                }
                                else
                                {
                                    ws.Cell(row, 7).Value = Convert.ToDouble(rate);
                                    ws.Cell(row, 7).Style.NumberFormat.Format = "0.00";
                                }
                                ws.Cell(row, 8).Value = g.Total;
                                ws.Cell(row, 9).Value = g.PCF;
                                ws.Cell(row, 10).Value = g.IFFCO;

                                for (int col = 5; col <= 10; col++)
                                {
                                    ws.Cell(row, col).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                                }

                                row++;
                            }

                            // 4. Write Total Row
                            ws.Cell(row, 5).Value = "TOTAL";
                            // The Total formulas cover the first data row through the last. For
                            // example, tableStartRow 40 with five groups gives SUM(F41:F45) in row
                            // 46. Column G, the rate, gets no total. grouped holds at least one
                            // entry here, so the range never runs backwards.
                            ws.Cell(row, 6).FormulaA1 = $"=SUM(F{tableStartRow + 1}:F{row - 1})";
                            ws.Cell(row, 8).FormulaA1 = $"=SUM(H{tableStartRow + 1}:H{row - 1})";
                            ws.Cell(row, 9).FormulaA1 = $"=SUM(I{tableStartRow + 1}:I{row - 1})";
                            ws.Cell(row, 10).FormulaA1 = $"=SUM(J{tableStartRow + 1}:J{row - 1})";

                            // The TOTAL row gets bold text and thin borders, while the data rows
                            // above are only centered.
                            for (int col = 5; col <= 10; col++)
                            {
                                ws.Cell(row, col).Style.Font.Bold = true;
                                ws.Cell(row, col).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                                ws.Cell(row, col).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                                ws.Cell(row, col).Style.Border.InsideBorder = XLBorderStyleValues.Thin;
                            }
                        }
                        // ===============================
                        //         2. SELF VEHICLE RENT
                        // ===============================
                        {
                            // The self-vehicle rent table repeats the build, group and write steps
                            // on its own table and connection, reading only SELF vehicles. It runs
                            // whether or not the expenses table above was written.
                            DataTable pvtTable = new DataTable();
                            pvtTable.Columns.AddRange(new DataColumn[] {
    new DataColumn("Expenses"),
    new DataColumn("VehicleType"),
    new DataColumn("Bag", typeof(double)),
    new DataColumn("Rate", typeof(double)),
    new DataColumn("Total", typeof(double)),
    new DataColumn("Center"),
    new DataColumn("Source")
});

                            using (SqlConnection connection = new SqlConnection(dlac.SqlCon.ConnectionString))
                            {
                                connection.Open();

                                // ✅ RR Vechile Rent SELF
                                using (SqlCommand cmd = new SqlCommand(@"
                    SELECT 
                        TH_EntryType AS Expenses,
                        TH_VehicleType AS VehicleType,
                        TH_BAG AS Bag,
                        TH_KattAmt AS Total,
                        TH_TripType AS Center
                    FROM PCSNP_TRIPHISTORY
                    WHERE TH_No = @TH_No AND TH_Type = 'RR TRIP' and TH_THStatus='C'  AND TH_VehicleType = 'SELF' AND Session=@Session AND SubFirm=@SubFirm AND Firm=@Firm", connection))
                                {
                                    cmd.Parameters.AddWithValue("@TH_No", txtRRNO.Text.Trim());
                                    cmd.Parameters.AddWithValue("@Session", session);
                                    cmd.Parameters.AddWithValue("@SubFirm", organization);
                                    cmd.Parameters.AddWithValue("@Firm", organization);
                                    using (SqlDataReader dr = cmd.ExecuteReader())
                                    {
                                        while (dr.Read())
                                        {
                                            // As with private rent, Rate is 0 and Total comes from
                                            // TH_KattAmt, and NULL or blank values count as 0.
                                            pvtTable.Rows.Add(
                                               dr["Expenses"].ToString(),
                                               dr["VehicleType"].ToString(),
                                               (dr["Bag"] != DBNull.Value && !string.IsNullOrWhiteSpace(dr["Bag"].ToString())
                                                                            ? Convert.ToDouble(dr["Bag"]) : 0.0),
                                               0,
                                               dr["Total"] != DBNull.Value && !string.IsNullOrWhiteSpace(dr["Total"].ToString())
    ? Convert.ToDouble(dr["Total"])
    : 0.0,
                                               dr["Center"].ToString(),
                                               "RRSELFRENT"
                                           );
                                        }
                                    }
                                }
                            }

                            // With no SELF rent rows nothing more is written for this part.
                            if (pvtTable != null && pvtTable.Rows.Count > 0)
                            {
                                // ✅ GROUPING WITH LINQ HERE
                                var grouped = pvtTable.AsEnumerable()
                                    .GroupBy(r => new
                                    {
                                        Expense = r["Expenses"].ToString().ToUpper(),
                                        VehicleType = r["VehicleType"].ToString().ToUpper(),
                                        Source = r["Source"].ToString()
                                    })
                                    .Select(g => new
                                    {
                                        Expense = g.Key.Source == "RRSELFRENT"
                                        ? g.Key.VehicleType + " VEH RENT " + g.Key.Expense
                                        : g.Key.Expense,
                                        Bags = g.Sum(r =>
                                        {
                                            // Every row here has Source RRSELFRENT, so each label
                                            // becomes SELF VEH RENT followed by the upper-cased
                                            // entry type.
                                            object val = r["Bag"];
                                            return val == DBNull.Value ? 0.0 : Convert.ToDouble(val);
                                        }),
                                        Rate = g.Average(r =>
                                        {
                                            // All rates here are 0, so every group's Rate is 0 and
                                            // column G stays blank.
                                            object val = r["Rate"];
                                            return val == DBNull.Value ? 0.0 : Convert.ToDouble(val);
                                        }),
                                        Total = g.Sum(r =>
                                        {
                                            object val = r["Total"];
                                            return val == DBNull.Value ? 0.0 : Convert.ToDouble(val);
                                        }),
                                        PCF = g.Where(r => r["Center"].ToString().ToUpper() == "PCF")
                                               .Sum(r =>
                                               {
                                                   object val = r["Total"];
                                                   return val == DBNull.Value ? 0.0 : Convert.ToDouble(val);
                                               }),
                                        IFFCO = g.Where(r => r["Center"].ToString().ToUpper() == "IFFCO")
                                                 .Sum(r =>
                                                 {
                                                     object val = r["Total"];
                                                     return val == DBNull.Value ? 0.0 : Convert.ToDouble(val);
                                                 })
                                    })
                                    .ToList();

                                // ✅ WRITE TO EXCEL FROM HERE

                                // 1. Write Header Row
                                int tableStartRow32 = ws.LastRowUsed().RowNumber() + 2;
                                // This header row sits one blank row below the last used row. That
                                // is the expenses TOTAL row when that table was written, or the
                                // trip-type Total row otherwise. Only PCF and IFFCO get captions,
                                // and E to H stay as empty yellow cells.
                                ws.Cell(tableStartRow32, 5).Value = "";
                                ws.Cell(tableStartRow32, 6).Value = "";
                                ws.Cell(tableStartRow32, 7).Value = "";
                                ws.Cell(tableStartRow32, 8).Value = "";
                                ws.Cell(tableStartRow32, 9).Value = "PCF";
                                ws.Cell(tableStartRow32, 10).Value = "IFFCO";

                                for (int col = 5; col <= 10; col++)
                                {
                                    var headerCell2 = ws.Cell(tableStartRow32, col);
                                    headerCell2.Style.Font.Bold = true;
                                    headerCell2.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                                    headerCell2.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                                    headerCell2.Style.Border.InsideBorder = XLBorderStyleValues.Thin;
                                    headerCell2.Style.Fill.BackgroundColor = XLColor.Yellow;
                                }

                                // Data rows follow the layout of the expenses table, one row per
                                // group starting on the row below the headers.
                                int row2 = tableStartRow32 + 1;
                                foreach (var g in grouped)
                                {
                                    ws.Cell(row2, 5).Value = g.Expense;
                                    ws.Cell(row2, 6).Value = g.Bags;

                                    double rate = g.Rate;
                                    if (Convert.ToDouble(rate) == 0)
                                    {
                                        ws.Cell(row2, 7).Value = "";
                                    }
                                    else
                                    {
                                        ws.Cell(row2, 7).Value = Convert.ToDouble(rate);
                                        ws.Cell(row2, 7).Style.NumberFormat.Format = "0.00";
                                    }
                                    ws.Cell(row2, 8).Value = g.Total;
                                    ws.Cell(row2, 9).Value = g.PCF;
                                    ws.Cell(row2, 10).Value = g.IFFCO;

                                    for (int col = 5; col <= 10; col++)
                                    {
                                        ws.Cell(row2, col).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                                    }

                                    row2++;
                                }

                                // The same SUM pattern as above runs over this table's rows, and
                                // rate column G again has no total.
                                ws.Cell(row2, 5).Value = "TOTAL";
                                ws.Cell(row2, 6).FormulaA1 = $"=SUM(F{tableStartRow32 + 1}:F{row2 - 1})";
                                ws.Cell(row2, 8).FormulaA1 = $"=SUM(H{tableStartRow32 + 1}:H{row2 - 1})";
                                ws.Cell(row2, 9).FormulaA1 = $"=SUM(I{tableStartRow32 + 1}:I{row2 - 1})";
                                ws.Cell(row2, 10).FormulaA1 = $"=SUM(J{tableStartRow32 + 1}:J{row2 - 1})";

                                for (int col = 5; col <= 10; col++)
                                {
                                    ws.Cell(row2, col).Style.Font.Bold = true;
                                    ws.Cell(row2, col).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                                    ws.Cell(row2, col).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                                    ws.Cell(row2, col).Style.Border.InsideBorder = XLBorderStyleValues.Thin;
                                }
                            }
                        }
                        // 5. Auto-adjust column widths
                        ws.Columns().AdjustToContents();
                        // Column widths are fitted to their contents once, after every block is
                        // written, and then the file is written to filePath. A path that cannot be
                        // written makes SaveAs throw, and the method returns false.
                        wb.SaveAs(filePath);
                        // Returning here still disposes the workbook and runs the finally block.
                        return true;
                    }

                }
            }
            catch (SqlException ex)
            {
                // SQL errors, such as a failed connection or a rejected query, are shown with
                // their message and lead to a false result.
                MessageBox.Show(ex.Message);
            }
            catch (Exception ex)
            {
                // Every other failure, from a bad date conversion to a failed save, is reported
                // the same way.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // con is closed on every exit, and closing a SqlConnection that is already closed
                // does not throw.
                con.Close();
            }
            // Reached only after a caught exception or when dgvRRONE has no rows.
            return false;
        }

    }
}
