/*
 * Exports one of three data grids on this form to an Excel workbook through ClosedXML, and
 * switches tabs from three radio buttons. The export button picks the grid from the selected tab.
 * It then asks IsFileLocked whether that grid's target file is held open elsewhere, calls the
 * matching generator, and opens the file only when the generator returns true. Each generator
 * copies its grid into a DataTable that is later read only for its column count. It then writes a
 * styled header row and one sheet row per grid row, sizes the columns and saves. The style of each
 * cell is picked from fixed lists of column indexes, so the sheet layout depends on the grid's
 * column order. The radio handlers select the matching tab and then call FINDDATA.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TRANSPORTMANAGEMENTSOFTWARE.Class;
using System.Diagnostics;
using ClosedXML.Excel;
using System.IO;
using DataTable = System.Data.DataTable;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class SHOWPCFIFFCOFCIDATA : Form
    {
        /// <summary>
        /// Exports only the grid on the selected tab to its path in the MENUPATH folder, then
        /// opens that file when it was written.
        /// The three checks are separate ifs, but only one tab can be selected, so at most one
        /// branch runs.
        /// </summary>
        private void btnEXCEL_Click(object sender, EventArgs e)
        {

            // Each branch ties one tab to one grid, one path field and one generator; moving a
            // grid to another tab means changing all four together.
            if (tbCtrlData.SelectedTab == tbPCFIFCCO)
            {
                // Checked before exporting because SaveAs replaces the file and cannot write it
                // while another program holds it open; returning here leaves the existing file
                // untouched and skips the export.
                if (IsFileLocked(gridoneexcelpath))
                {
                    MessageBox.Show("The file is currently open. Please close it before proceeding.");
                    return;
                }

                // Rows.Count includes the grid's placeholder new row when it shows one, so a grid
                // holding only that row passes this test and exports a sheet with just the header
                // row.
                if (dgvPCFIFFCOENTRY.Rows.Count > 0)
                {
                    // UseShellExecute lets the shell open the .xlsx with whatever program is
                    // associated with it. Only a workbook just written is opened.
                    if (GENERATEGRIDONEEXCELUSINGCLOSEDXML(dgvPCFIFFCOENTRY, gridoneexcelpath))
                        Process.Start(new ProcessStartInfo { FileName = gridoneexcelpath, UseShellExecute = true });
                }
            }
            // Same steps as the first tab, for the second grid and its own path field.
            if (tbCtrlData.SelectedTab == tbFCIONE)
            {
                if (IsFileLocked(gridtwoexcelpath))
                {
                    MessageBox.Show("The file is currently open. Please close it before proceeding.");
                    return;
                }

                if (dgvFCIENTRYONE.Rows.Count > 0)
                {
                    if (GENERATEGRIDTWOEXCELUSINGCLOSEDXML(dgvFCIENTRYONE, gridtwoexcelpath))
                        Process.Start(new ProcessStartInfo { FileName = gridtwoexcelpath, UseShellExecute = true });
                }
            }
            // The third grid's generator uses a wider layout, with the date at grid index 2 and
            // the status at index 36.
            if (tbCtrlData.SelectedTab == tbFCITWO)
            {
                if (IsFileLocked(gridthreeexcelpath))
                {
                    MessageBox.Show("The file is currently open. Please close it before proceeding.");
                    return;
                }

                if (dgvFCIENTRYTWO.Rows.Count > 0)
                {
                    if (GENERATEGRIDTHREEEXCELUSINGCLOSEDXML(dgvFCIENTRYTWO, gridthreeexcelpath))
                        Process.Start(new ProcessStartInfo { FileName = gridthreeexcelpath, UseShellExecute = true });
                }
            }
        }
        /// <summary>
        /// Returns true only when the file exists and cannot be opened for exclusive read-write
        /// access, which is how a file held open by another program shows up. A missing file or
        /// folder counts as unlocked, so the first export to a path can go ahead.
        /// </summary>
        public static bool IsFileLocked(string filePath)
        {
            try
            {
                // FileShare.None asks for exclusive access, so any other open handle on the file
                // makes this constructor throw IOException. The using block closes the stream at
                // once, so the check itself holds nothing open.
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    return false;
                }
            }
            catch (FileNotFoundException)
            {
                // FileNotFoundException and DirectoryNotFoundException both derive from
                // IOException, so these two catches must stay above the general one, or a missing
                // file would be reported as locked.
                return false;
            }
            // A missing folder is no open file: the export itself then reports the path.
            catch (DirectoryNotFoundException)
            {
                return false;
            }
            catch (IOException)
            {
                // Any other IO failure is also treated as locked, so the user sees the
                // close-the-file message. Exceptions outside IOException, such as
                // UnauthorizedAccessException, are not caught here.
                return true;
            }
        }
        /// <summary>
        /// Builds a one-sheet workbook from the grid and saves it to filePath, overwriting any file
        /// there. Header cells use 1-based column numbers (i). Data cells use 0-based grid indexes
        /// (j) and write to column j + 1. For example, j = 33 lands in column 34, which is AH. A
        /// grid column whose index is in none of the lists below gets no header or value, and its
        /// cell stays empty. Any exception is shown in a message box instead of being thrown; the
        /// result tells the caller whether the workbook was written.
        /// </summary>
        private bool GENERATEGRIDONEEXCELUSINGCLOSEDXML(DataGridView dgv, string filePath)
        {
            // The try covers table building, styling and saving, so a bad date, a rejected sheet
            // name or a failed save becomes a message box and a false result instead of an
            // exception in the click handler.
            try
            {
                // Reads dgvPCFIFFCOENTRY directly rather than dgv. The click handler passes that
                // same grid, so both names refer to one grid here.
                if (dgvPCFIFFCOENTRY.Rows.Count > 0)
                {
                    // The table is read below only for Columns.Count, which bounds the header
                    // loop.
                    DataTable dt = new DataTable();

                    foreach (DataGridViewColumn column in dgvPCFIFFCOENTRY.Columns)
                    {
                        // Adding a header text that is already in the table throws
                        // DuplicateNameException, so two grid columns with the same header make
                        // the export stop through the catch.
                        dt.Columns.Add(column.HeaderText);
                    }

                    foreach (DataGridViewRow row in dgvPCFIFFCOENTRY.Rows)
                    {
                        DataRow dataRow = dt.NewRow();
                        // This copy includes the placeholder new row, unlike the export loop
                        // below, which skips it.
                        for (int i = 0; i < dgvPCFIFFCOENTRY.Columns.Count; i++)
                        {
                            dataRow[i] = row.Cells[i].Value;
                        }
                        dt.Rows.Add(dataRow);
                    }

                    // Disposing the workbook at the end of this block also runs when the method
                    // returns true from inside it, after SaveAs has written the file.
                    using (XLWorkbook wb = new XLWorkbook())
                    {
                        // Blank or space-only combo text falls back to "ENTRY"; otherwise the
                        // trimmed text goes through REPLACEPATTERN.GetReplaceValue first. A name
                        // the library refuses makes Add throw, and the catch reports it.
                        var worksheet = wb.Worksheets.Add(string.IsNullOrEmpty(cmbTYPE.Text.Trim()) ? "ENTRY" : REPLACEPATTERN.GetReplaceValue(cmbTYPE.Text.Trim()));

                        // Letters are 1-based sheet columns, so B hides grid index 1, D index 3, N
                        // index 13, O index 14 and T index 19. Their cells are still written
                        // below, only hidden.
                        worksheet.Column("B").Hide();
                        worksheet.Column("D").Hide();
                        worksheet.Column("N").Hide();
                        worksheet.Column("O").Hide();
                        worksheet.Column("T").Hide();

                        // i runs over 1-based sheet columns, and dgv.Columns[i - 1] maps back to
                        // the 0-based grid index; with 34 grid columns, i = 34 reads grid column
                        // 33.
                        for (int i = 1; i < dt.Columns.Count + 1; i++)
                        {
                            // Both lists contain 27, so header 27 first gets the right-aligned
                            // style here and is then set left by the second block, which runs
                            // after this one. Headers past 34 get neither style nor text.
                            if (i == 13 || i == 14 || i == 15 || i == 16 || i == 17 || i == 18 || i == 19 || i == 20 || i == 22 || i == 23 || i == 24 || i == 25 || i == 26 || i == 27 || i == 28 || i == 29 || i == 30 || i == 31 || i == 32 || i == 33 || i == 34)
                            {
                                worksheet.Cell(1, i).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
                                worksheet.Cell(1, i).Style.Fill.BackgroundColor = XLColor.FromColor(System.Drawing.Color.Yellow);
                                worksheet.Cell(1, i).Style.Font.FontName = "Bahnschrift";
                                worksheet.Cell(1, i).Style.Font.FontSize = 12;
                                worksheet.Cell(1, i).Style.Font.Bold = true;
                                worksheet.Cell(1, i).Value = dgv.Columns[i - 1].HeaderText;
                            }

                            // Together with the list above, this covers every header from 1 to 34,
                            // with 21 left-aligned among the otherwise right-aligned later
                            // columns.
                            if (i == 1 || i == 2 || i == 3 || i == 4 || i == 5 || i == 6 || i == 7 || i == 8 || i == 9 || i == 10 || i == 11 || i == 12 || i == 21 || i == 27)
                            {
                                worksheet.Cell(1, i).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                                worksheet.Cell(1, i).Style.Fill.BackgroundColor = XLColor.FromColor(System.Drawing.Color.Yellow);
                                worksheet.Cell(1, i).Style.Font.FontName = "Bahnschrift";
                                worksheet.Cell(1, i).Style.Font.FontSize = 12;
                                worksheet.Cell(1, i).Style.Font.Bold = true;
                                worksheet.Cell(1, i).Value = dgv.Columns[i - 1].HeaderText;
                            }
                        }

                        // Row 1 holds the headers, so data starts at row 2. rowIndex rises only
                        // for exported rows, so the skipped new row leaves no gap.
                        int rowIndex = 2;
                        foreach (DataGridViewRow dataGridViewRow in dgv.Rows)
                        {
                            // Skips the grid's placeholder new row.
                            if (!dataGridViewRow.IsNewRow)
                            {
                                // The index lists below do not overlap, so each grid cell from
                                // index 0 to 33 is written by exactly one block. The exception is
                                // index 0 when its text is empty, which stays blank.
                                for (int j = 0; j < dgv.Columns.Count; j++)
                                {
                                    // "@" is Excel's text number format, so these two columns are
                                    // shown as entered instead of being read as numbers.
                                    if (j == 3 || j == 9)
                                    {
                                        worksheet.Cell(rowIndex, j + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontName = "Bahnschrift";
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontSize = 11;
                                        worksheet.Cell(rowIndex, j + 1).Style.NumberFormat.Format = "@";
                                        worksheet.Cell(rowIndex, j + 1).Value = dataGridViewRow.Cells[j].FormattedValue.ToString();
                                    }

                                    // An empty date cell skips this block and leaves sheet column
                                    // A blank and unstyled for that row.
                                    if (j == 0 && !string.IsNullOrEmpty(dataGridViewRow.Cells[j].FormattedValue.ToString()))
                                    {
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontName = "Bahnschrift";
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontSize = 11;
                                        worksheet.Cell(rowIndex, j + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                                        // Convert.ToDateTime parses the displayed text with the
                                        // current culture, and the result is written back as
                                        // dd/MM/yyyy text; day 5 of month 3 becomes text starting
                                        // "05/03/". Text that does not parse throws
                                        // FormatException, which ends the whole export through the
                                        // catch with no file saved.
                                        worksheet.Cell(rowIndex, j + 1).Value = Convert.ToDateTime(dataGridViewRow.Cells[j].FormattedValue.ToString()).ToString("dd/MM/yyyy");
                                    }

                                    // These 16 indexes get a two-decimal number format, while the
                                    // value assigned is still the grid's display string.
                                    if (j == 14 || j == 15 || j == 16 || j == 17 || j == 18 || j == 21 || j == 22 || j == 23 || j == 24 || j == 25 || j == 27 || j == 28 || j == 29 || j == 30 || j == 31 || j == 32)
                                    {
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontName = "Bahnschrift";
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontSize = 11;
                                        worksheet.Cell(rowIndex, j + 1).Style.NumberFormat.Format = "0.00";
                                        worksheet.Cell(rowIndex, j + 1).Value = dataGridViewRow.Cells[j].FormattedValue.ToString();
                                    }
                                    // Grid index 33 is sheet column AH; its text sets the font
                                    // colour below.
                                    if (j == 33)
                                    {
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontName = "Bahnschrift";
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontSize = 11;
                                        worksheet.Cell(rowIndex, j + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                                        worksheet.Cell(rowIndex, j + 1).Value = dataGridViewRow.Cells[j].FormattedValue.ToString();
                                        // The comparison is exact and case-sensitive: "L" is red,
                                        // "P" is green, and anything else, including "l", " P" or
                                        // an empty cell, is orange.
                                        if (dataGridViewRow.Cells[j].FormattedValue.ToString().Equals("L"))
                                        {
                                            worksheet.Cell(rowIndex, j + 1).Style.Font.FontColor = XLColor.Red;
                                        }
                                        else if(dataGridViewRow.Cells[j].FormattedValue.ToString().Equals("P"))
                                        {
                                            worksheet.Cell(rowIndex, j + 1).Style.Font.FontColor = XLColor.Green;
                                        }
                                        else
                                        {
                                            worksheet.Cell(rowIndex, j + 1).Style.Font.FontColor = XLColor.Orange;
                                        }

                                    }
                                    // The remaining indexes are written as left-aligned display
                                    // text.
                                    if (j == 1 || j == 2 || j == 4 || j == 5 || j == 6 || j == 7 || j == 8 || j == 10 || j == 11 || j == 12 || j == 13 || j == 19 || j == 20 || j == 26)
                                    {
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontName = "Bahnschrift";
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontSize = 11;
                                        worksheet.Cell(rowIndex, j + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                                        worksheet.Cell(rowIndex, j + 1).Value = dataGridViewRow.Cells[j].FormattedValue.ToString();
                                    }
                                }
                                rowIndex++;
                            }
                        }

                        // Widths are sized only after every header and data cell is filled, so
                        // they fit the final text.
                        worksheet.Columns().AdjustToContents();
                        // SaveAs replaces any existing file at filePath. A file locked after the
                        // earlier check, or a missing folder, throws here and is shown by the
                        // catch.
                        wb.SaveAs(filePath);
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is shown. The caller then gets false and opens
                // nothing.
                MessageBox.Show(ex.Message);
            }
            // Also reached without any message when the grid has no rows.
            return false;
        }
        /// <summary>
        /// Same layout as the first export, with different column sets. Grid index 20 is a money
        /// column here and 19 plain text. The header lists include 21, so header 21 is
        /// right-aligned. Code cells also copy the row's back colour.
        /// </summary>
        private bool GENERATEGRIDTWOEXCELUSINGCLOSEDXML(DataGridView dgv, string filePath)
        {
            try
            {
                // Reads dgvFCIENTRYONE directly; the click handler passes the same grid as dgv.
                if (dgvFCIENTRYONE.Rows.Count > 0)
                {
                    // As in the first export, this table is read only for its column count.
                    DataTable dt = new DataTable();

                    foreach (DataGridViewColumn column in dgvFCIENTRYONE.Columns)
                    {
                        dt.Columns.Add(column.HeaderText);
                    }

                    foreach (DataGridViewRow row in dgvFCIENTRYONE.Rows)
                    {
                        DataRow dataRow = dt.NewRow();
                        for (int i = 0; i < dgvFCIENTRYONE.Columns.Count; i++)
                        {
                            dataRow[i] = row.Cells[i].Value;
                        }
                        dt.Rows.Add(dataRow);
                    }

                    using (XLWorkbook wb = new XLWorkbook())
                    {
                        // The combo text, cleaned of what sheet names forbid, names the sheet,
                        // with "ENTRY" used when it is blank.
                        var worksheet = wb.Worksheets.Add(string.IsNullOrEmpty(cmbTYPE.Text.Trim()) ? "ENTRY" : REPLACEPATTERN.GetReplaceValue(cmbTYPE.Text.Trim()));
                        // E hides grid index 4, F index 5 and N index 13.
                        worksheet.Column("E").Hide();
                        worksheet.Column("F").Hide();
                        worksheet.Column("N").Hide();

                        for (int i = 1; i < dt.Columns.Count + 1; i++)
                        {
                            // Header 27 is in both lists here too, and ends up left-aligned
                            // because the left block runs second.
                            if (i == 13 || i == 14 || i == 15 || i == 16 || i == 17 || i == 18 || i == 19 || i == 20 || i == 21 || i == 22 || i == 23 || i == 24 || i == 25 || i == 26 || i == 27 || i == 28 || i == 29 || i == 30 || i == 31 || i == 32 || i == 33 || i == 34)
                            {
                                worksheet.Cell(1, i).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
                                worksheet.Cell(1, i).Style.Fill.BackgroundColor = XLColor.FromColor(System.Drawing.Color.Yellow);
                                worksheet.Cell(1, i).Style.Font.FontName = "Bahnschrift";
                                worksheet.Cell(1, i).Style.Font.FontSize = 12;
                                worksheet.Cell(1, i).Style.Font.Bold = true;
                                worksheet.Cell(1, i).Value = dgv.Columns[i - 1].HeaderText;
                            }

                            if (i == 1 || i == 2 || i == 3 || i == 4 || i == 5 || i == 6 || i == 7 || i == 8 || i == 9 || i == 10 || i == 11 || i == 12 || i == 27)
                            {
                                worksheet.Cell(1, i).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                                worksheet.Cell(1, i).Style.Fill.BackgroundColor = XLColor.FromColor(System.Drawing.Color.Yellow);
                                worksheet.Cell(1, i).Style.Font.FontName = "Bahnschrift";
                                worksheet.Cell(1, i).Style.Font.FontSize = 12;
                                worksheet.Cell(1, i).Style.Font.Bold = true;
                                worksheet.Cell(1, i).Value = dgv.Columns[i - 1].HeaderText;
                            }
                        }

                        int rowIndex = 2;
                        foreach (DataGridViewRow dataGridViewRow in dgv.Rows)
                        {
                            if (!dataGridViewRow.IsNewRow)
                            {
                                for (int j = 0; j < dgv.Columns.Count; j++)
                                {
                                    // Grid indexes 3 and 9 land in sheet columns D and J,
                                    // formatted as text.
                                    if (j == 3 || j == 9)
                                    {
                                        worksheet.Cell(rowIndex, j + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontName = "Bahnschrift";
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontSize = 11;
                                        worksheet.Cell(rowIndex, j + 1).Style.NumberFormat.Format = "@";
                                        worksheet.Cell(rowIndex, j + 1).Value = dataGridViewRow.Cells[j].FormattedValue.ToString();
                                        // Reads only the row's DefaultCellStyle.BackColor, so a
                                        // colour set on a single cell or through the grid's
                                        // defaults is not carried over.
                                        worksheet.Cell(rowIndex, j + 1).Style.Fill.BackgroundColor = XLColor.FromColor(dataGridViewRow.DefaultCellStyle.BackColor);
                                    }

                                    // Date in sheet column A, parsed and rewritten as in the first
                                    // export; unparsable text ends the export through the catch.
                                    if (j == 0 && !string.IsNullOrEmpty(dataGridViewRow.Cells[j].FormattedValue.ToString()))
                                    {
                                        worksheet.Cell(rowIndex, j + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontName = "Bahnschrift";
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontSize = 11;
                                        worksheet.Cell(rowIndex, j + 1).Value = Convert.ToDateTime(dataGridViewRow.Cells[j].FormattedValue.ToString()).ToString("dd/MM/yyyy");
                                    }

                                    // These 17 indexes get the two-decimal format; the value is
                                    // still the grid's display text.
                                    if (j == 14 || j == 15 || j == 16 || j == 17 || j == 18 || j == 20 || j == 21 || j == 22 || j == 23 || j == 24 || j == 25 || j == 27 || j == 28 || j == 29 || j == 30 || j == 31 || j == 32)
                                    {
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontName = "Bahnschrift";
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontSize = 11;
                                        worksheet.Cell(rowIndex, j + 1).Style.NumberFormat.Format = "0.00";
                                        worksheet.Cell(rowIndex, j + 1).Value = dataGridViewRow.Cells[j].FormattedValue.ToString();
                                    }
                                    // Status colour rule as in the first export: "L" red, "P"
                                    // green, anything else orange.
                                    if (j == 33)
                                    {
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontName = "Bahnschrift";
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontSize = 11;
                                        worksheet.Cell(rowIndex, j + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                                        worksheet.Cell(rowIndex, j + 1).Value = dataGridViewRow.Cells[j].FormattedValue.ToString();
                                        if (dataGridViewRow.Cells[j].FormattedValue.ToString().Equals("L"))
                                        {
                                            worksheet.Cell(rowIndex, j + 1).Style.Font.FontColor = XLColor.Red;
                                        }
                                        else if (dataGridViewRow.Cells[j].FormattedValue.ToString().Equals("P"))
                                        {
                                            worksheet.Cell(rowIndex, j + 1).Style.Font.FontColor = XLColor.Green;
                                        }
                                        else
                                        {
                                            worksheet.Cell(rowIndex, j + 1).Style.Font.FontColor = XLColor.Orange;
                                        }

                                    }
                                    // With the blocks above, each grid index from 0 to 33 is
                                    // written by exactly one block.
                                    if (j == 1 || j == 2 || j == 4 || j == 5 || j == 6 || j == 7 || j == 8 || j == 10 || j == 11 || j == 12 || j == 13 || j == 19 || j == 26)
                                    {
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontName = "Bahnschrift";
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontSize = 11;
                                        worksheet.Cell(rowIndex, j + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                                        worksheet.Cell(rowIndex, j + 1).Value = dataGridViewRow.Cells[j].FormattedValue.ToString();
                                    }
                                }
                                rowIndex++;
                            }
                        }

                        worksheet.Columns().AdjustToContents();
                        // Replaces any file at the path; a failure here is reported by the catch
                        // and the method returns false.
                        wb.SaveAs(filePath);
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return false;
        }
        /// <summary>
        /// Third export, with a wider layout: the date is at grid index 2 (sheet C), and the text
        /// codes at 5 and 11 copy the row back colour. Seventeen two-decimal columns lie between 16
        /// and 35, and the status colour comes from index 36 (sheet AK). The build, style, save and
        /// error steps match the other two exports.
        /// </summary>
        private bool GENERATEGRIDTHREEEXCELUSINGCLOSEDXML(DataGridView dgv, string filePath)
        {
            try
            {
                // Reads dgvFCIENTRYTWO directly; the click handler passes the same grid as dgv.
                if (dgvFCIENTRYTWO.Rows.Count > 0)
                {
                    DataTable dt = new DataTable();

                    foreach (DataGridViewColumn column in dgvFCIENTRYTWO.Columns)
                    {
                        dt.Columns.Add(column.HeaderText);
                    }

                    foreach (DataGridViewRow row in dgvFCIENTRYTWO.Rows)
                    {
                        DataRow dataRow = dt.NewRow();
                        for (int i = 0; i < dgvFCIENTRYTWO.Columns.Count; i++)
                        {
                            dataRow[i] = row.Cells[i].Value;
                        }
                        dt.Rows.Add(dataRow);
                    }

                    using (XLWorkbook wb = new XLWorkbook())
                    {
                        var worksheet = wb.Worksheets.Add(string.IsNullOrEmpty(cmbTYPE.Text.Trim()) ? "ENTRY" : REPLACEPATTERN.GetReplaceValue(cmbTYPE.Text.Trim()));

                        // Hides grid indexes 4, 7, 8, 14, 16, 18, 19 and 20. Several of these are
                        // two-decimal columns, and their values are still written.
                        worksheet.Column("E").Hide();
                        worksheet.Column("H").Hide();
                        worksheet.Column("I").Hide();
                        worksheet.Column("O").Hide();
                        worksheet.Column("Q").Hide();
                        worksheet.Column("S").Hide();
                        worksheet.Column("T").Hide();
                        worksheet.Column("U").Hide();

                        for (int i = 1; i < dt.Columns.Count + 1; i++)
                        {
                            // The two header lists do not overlap here: right covers 15 to 22, 25
                            // to 29 and 31 to 37, left covers 1 to 14, 23, 24 and 30, so each
                            // header from 1 to 37 is written once.
                            if (i == 15 || i == 16 || i == 17 || i == 18 || i == 19 || i == 20 || i == 21 || i == 22 || i == 25 || i == 26 || i == 27 || i == 28 || i == 29 || i == 31 || i == 32 || i == 33 || i == 34 || i == 35 || i == 36 || i == 37)
                            {
                                worksheet.Cell(1, i).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
                                worksheet.Cell(1, i).Style.Fill.BackgroundColor = XLColor.FromColor(System.Drawing.Color.Yellow);
                                worksheet.Cell(1, i).Style.Font.FontName = "Bahnschrift";
                                worksheet.Cell(1, i).Style.Font.FontSize = 12;
                                worksheet.Cell(1, i).Style.Font.Bold = true;
                                worksheet.Cell(1, i).Value = dgv.Columns[i - 1].HeaderText;
                            }

                            if (i == 1 || i == 2 || i == 3 || i == 4 || i == 5 || i == 6 || i == 7 || i == 8 || i == 9 || i == 10 || i == 11 || i == 12 || i == 13 || i == 14 || i == 23 || i == 24 || i == 30)
                            {
                                worksheet.Cell(1, i).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                                worksheet.Cell(1, i).Style.Fill.BackgroundColor = XLColor.FromColor(System.Drawing.Color.Yellow);
                                worksheet.Cell(1, i).Style.Font.FontName = "Bahnschrift";
                                worksheet.Cell(1, i).Style.Font.FontSize = 12;
                                worksheet.Cell(1, i).Style.Font.Bold = true;
                                worksheet.Cell(1, i).Value = dgv.Columns[i - 1].HeaderText;
                            }
                        }

                        int rowIndex = 2;
                        foreach (DataGridViewRow dataGridViewRow in dgv.Rows)
                        {
                            if (!dataGridViewRow.IsNewRow)
                            {
                                for (int j = 0; j < dgv.Columns.Count; j++)
                                {
                                    // Grid indexes 5 and 11 land in sheet columns F and L as text,
                                    // and take the row's own back colour.
                                    if (j == 5 || j == 11)
                                    {
                                        worksheet.Cell(rowIndex, j + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontName = "Bahnschrift";
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontSize = 11;
                                        worksheet.Cell(rowIndex, j + 1).Style.NumberFormat.Format = "@";
                                        worksheet.Cell(rowIndex, j + 1).Value = dataGridViewRow.Cells[j].FormattedValue.ToString();
                                        worksheet.Cell(rowIndex, j + 1).Style.Fill.BackgroundColor = XLColor.FromColor(dataGridViewRow.DefaultCellStyle.BackColor);
                                    }

                                    // The date sits in sheet column C; rows with empty text leave
                                    // C blank.
                                    if (j == 2 && !string.IsNullOrEmpty(dataGridViewRow.Cells[j].FormattedValue.ToString()))
                                    {
                                        worksheet.Cell(rowIndex, j + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontName = "Bahnschrift";
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontSize = 11;
                                        worksheet.Cell(rowIndex, j + 1).Value = Convert.ToDateTime(dataGridViewRow.Cells[j].FormattedValue.ToString()).ToString("dd/MM/yyyy");
                                    }

                                    if (j == 16 || j == 17 || j == 18 || j == 19 || j == 20 || j == 21 || j == 24 || j == 25 || j == 26 || j == 27 || j == 28 || j == 30 || j == 31 || j == 32 || j == 33 || j == 34 || j == 35)
                                    {
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontName = "Bahnschrift";
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontSize = 11;
                                        worksheet.Cell(rowIndex, j + 1).Style.NumberFormat.Format = "0.00";
                                        worksheet.Cell(rowIndex, j + 1).Value = dataGridViewRow.Cells[j].FormattedValue.ToString();
                                    }
                                    // Index 36 is sheet column AK, the last one this layout
                                    // styles.
                                    if (j == 36)
                                    {
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontName = "Bahnschrift";
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontSize = 11;
                                        worksheet.Cell(rowIndex, j + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                                        worksheet.Cell(rowIndex, j + 1).Value = dataGridViewRow.Cells[j].FormattedValue.ToString();
                                        if (dataGridViewRow.Cells[j].FormattedValue.ToString().Equals("L"))
                                        {
                                            worksheet.Cell(rowIndex, j + 1).Style.Font.FontColor = XLColor.Red;
                                        }
                                        else if (dataGridViewRow.Cells[j].FormattedValue.ToString().Equals("P"))
                                        {
                                            worksheet.Cell(rowIndex, j + 1).Style.Font.FontColor = XLColor.Green;
                                        }
                                        else
                                        {
                                            worksheet.Cell(rowIndex, j + 1).Style.Font.FontColor = XLColor.Orange;
                                        }

                                    }
                                    // Index 0 is plain text in this layout, unlike the other two
                                    // exports, where it holds the date.
                                    if (j == 0 || j == 1 || j == 3 || j == 4 || j == 6 || j == 7 || j == 8 || j == 9 || j == 10 || j == 12 || j == 13 || j == 14 || j == 15 || j == 22 || j == 23 || j == 29)
                                    {
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontName = "Bahnschrift";
                                        worksheet.Cell(rowIndex, j + 1).Style.Font.FontSize = 11;
                                        worksheet.Cell(rowIndex, j + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                                        worksheet.Cell(rowIndex, j + 1).Value = dataGridViewRow.Cells[j].FormattedValue.ToString();
                                    }
                                }
                                rowIndex++;
                            }
                        }

                        worksheet.Columns().AdjustToContents();
                        wb.SaveAs(filePath);
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// CheckedChanged fires for the button being cleared as well as the one being set; testing
        /// Checked makes only the newly set button act.
        /// </summary>
        private void rbtnGridOne_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnGridOne.Checked)
            {
                // The tab switches before FINDDATA runs, so FINDDATA runs with the new tab already
                // selected.
                tbCtrlData.SelectedTab = tbPCFIFCCO;
                FINDDATA();
            }
        }

        /// <summary>
        /// Same pattern for the second grid's tab.
        /// </summary>
        private void rbtnGridTwo_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnGridTwo.Checked)
            {
                tbCtrlData.SelectedTab = tbFCIONE;
                FINDDATA();
            }
        }

        /// <summary>
        /// Same pattern for the third grid's tab.
        /// </summary>
        private void rbtnGridThree_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnGridThree.Checked)
            {
                tbCtrlData.SelectedTab = tbFCITWO;
                FINDDATA();
            }
        }
    }
}
