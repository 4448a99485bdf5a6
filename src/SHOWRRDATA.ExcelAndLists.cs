/*
 * Builds an Excel report of the RR vehicle payment grid with ClosedXML, and handles keyboard input
 * for the form, including type-ahead lookups for the from and to locations. The export copies the
 * grid into a table and queries the allotment record for the RR number to fill a title row. It
 * then writes styled headers in row 4 and data from row 5, and saves the workbook to the given
 * path. Each location box re-queries a stored procedure on key release, binds the result to its
 * grid and selects the first row; Enter copies a row's first cell back into the box. The methods
 * share form fields for the connection, adapter, command and tables, replacing them on each call
 * and closing the connection afterwards.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using ClosedXML.Excel;
using System.Drawing;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class SHOWRRDATA : Form
    {
        /// <summary>
        /// Returns true only after the workbook is saved. It returns false when dgvRRVEHICLEPAYMENT
        /// has no rows, or when any step throws, after showing the exception message. The row check
        /// and the DataTable use dgvRRVEHICLEPAYMENT, while header text and cell values come from
        /// dgv by the same column positions. The connection is closed in finally whether or not the
        /// export succeeds.
        /// </summary>
        private bool GENERATEGRIDTWOEXCELUSINGCLOSEDXML(DataGridView dgv, string filePath)
        {
            try
            {
                // An empty grid skips the whole export, so no file is written and control falls
                // through to return false.
                if (dgvRRVEHICLEPAYMENT.Rows.Count > 0)
                {
                    // Only the table's column count is used further down, as the bound of the
                    // header loop. Two grid columns with the same header text make Columns.Add
                    // throw, which the general catch reports, and the method returns false.
                    DataTable datatable = new DataTable();

                    foreach (DataGridViewColumn col in dgvRRVEHICLEPAYMENT.Columns)
                    {
                        datatable.Columns.Add(col.HeaderText);
                    }

                    foreach (DataGridViewRow dgvrow in dgvRRVEHICLEPAYMENT.Rows)
                    {
                        DataRow dr = datatable.NewRow();
                        for (int i = 0; i < dgvRRVEHICLEPAYMENT.Columns.Count; i++)
                        {
                            // Cells are copied by position from the same grid.
                            dr[i] = dgvrow.Cells[i].Value;
                        }
                        datatable.Rows.Add(dr);
                    }

                    using (XLWorkbook wb = new XLWorkbook())
                    {
                        // The sheet is named after the selected type, cleaned of what sheet names
                        // forbid. When the combo is blank it falls back to a fixed name.
                        var worksheet = wb.Worksheets.Add(string.IsNullOrEmpty(cmbTYPE.Text.Trim()) ? "RR VEHICLE PAYMENT" : Class.REPLACEPATTERN.GetReplaceValue(cmbTYPE.Text.Trim()));

                        // Fetches allotment rows for the RR number in txtRRNO with type "RR
                        // Allotment" and status "C", within the current session. The organization
                        // value is bound to both SubFirm and Firm. The GROUP BY over every
                        // selected column folds identical rows into one. The casts give whole bag
                        // counts and a weight rounded to two decimal places.
                        string pahunchrrno = @"select TH_PahunchNo,TH_Date,TH_TMaterial,CAST(TH_BAGKG as Int) as TH_BAGKG,TH_FLocation,CAST(TH_BAG as Int) as TH_BAG,CAST(TH_Weight as decimal(15,2)) as TH_Weight,TH_Wagon from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm group by TH_PahunchNo,TH_Date,TH_TMaterial,TH_BAGKG,TH_FLocation,TH_BAG,TH_Weight,TH_Wagon";
                        da = new SqlDataAdapter(pahunchrrno, con);
                        da.SelectCommand.Parameters.AddWithValue("@TH_No", txtRRNO.Text.Trim());
                        da.SelectCommand.Parameters.AddWithValue("@TH_Type", "RR Allotment");
                        da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                        da.SelectCommand.Parameters.AddWithValue("@Session", session);
                        da.SelectCommand.Parameters.AddWithValue("@SubFirm", organization);
                        da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                        dsRR = new DataSet();
                        // Fill opens the connection itself when it is closed and closes it again;
                        // the finally block closes it in any case.
                        da.Fill(dsRR, "PCSNP_TRIPHISTORY");

                        // With no matching allotment row, fnrno and racklocation stay blank rather
                        // than keep the values of an earlier export.
                        fnrno = ""; racklocation = "";
                        if (dsRR.Tables["PCSNP_TRIPHISTORY"].Rows.Count > 0)
                        {
                            // Only the first returned row is read, so when several allotment rows
                            // match, the others do not affect the title. Its TH_PahunchNo is kept
                            // in the fnrno form field and its TH_FLocation becomes the row 1
                            // banner.
                            fnrno = dsRR.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_PahunchNo"].ToString();
                            racklocation = dsRR.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_FLocation"].ToString();
                        }

                        worksheet.Range(1, 1, 1, 14).Merge();

                        // Row 1 spans columns A to N, the fourteen columns that receive header
                        // styling below. It shows the rack location in bold on a crimson fill; a
                        // blank location leaves the banner empty.
                        worksheet.Range("A1", "N1").Merge();
                        worksheet.Range("A1", "N1").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        worksheet.Range("A1", "N1").Style.Font.FontName = "Calibri";
                        worksheet.Range("A1", "N1").Style.Font.FontSize = 16;
                        worksheet.Range("A1", "N1").Style.Font.Bold = true;
                        worksheet.Range("A1", "N1").Style.Font.FontColor = XLColor.Black;
                        worksheet.Range("A1", "N1").Style.Fill.BackgroundColor = XLColor.Crimson;
                        worksheet.Range("A1", "N1").Value = racklocation;

                        worksheet.Range("A2", "N2").Merge();
                        worksheet.Range("A2", "N2").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        worksheet.Range("A2", "N2").Style.Font.FontName = "Calibri";
                        worksheet.Range("A2", "N2").Style.Font.FontSize = 16;
                        worksheet.Range("A2", "N2").Style.Font.Bold = true;
                        worksheet.Range("A2", "N2").Style.Font.FontColor = XLColor.Black;
                        worksheet.Range("A2", "N2").Style.Fill.BackgroundColor = XLColor.FromHtml("#FFF2CC");
                        // Row 2 shows "RR NO. - " followed by the trimmed RR number, or stays
                        // empty when the box is blank. Row 3 is never written and stays as a gap
                        // above the headers.
                        worksheet.Range("A2", "N2").Value = string.IsNullOrEmpty(txtRRNO.Text.Trim()) ? "" : "RR NO. - " + txtRRNO.Text.Trim();

                        // i is the 1-based sheet column and i - 1 the grid column. Both branches
                        // write the same header text, font and fill, and differ only in alignment.
                        // Columns 7 to 10 are right-aligned over the two-decimal values below,
                        // while columns 1 to 6 and 11 to 14 are centered. A column past 14 gets no
                        // header text at all.
                        for (int i = 1; i < datatable.Columns.Count + 1; i++)
                        {
                            if ((i == 7) || (i == 8) || (i == 9) || (i == 10))
                            {
                                worksheet.Cell(4, i).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
                                worksheet.Cell(4, i).Style.Fill.BackgroundColor = XLColor.FromColor(Color.Yellow);
                                worksheet.Cell(4, i).Style.Font.FontName = "Bahnschrift";
                                worksheet.Cell(4, i).Style.Font.FontSize = 12;
                                worksheet.Cell(4, i).Style.Font.Bold = true;
                                worksheet.Cell(4, i).Value = dgv.Columns[i - 1].HeaderText;
                            }

                            if ((i == 1) || (i == 2) || (i == 3) || (i == 4) || (i == 5) || (i == 6) || (i == 11) || (i == 12) || (i == 13) || (i == 14))
                            {
                                worksheet.Cell(4, i).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                                worksheet.Cell(4, i).Style.Fill.BackgroundColor = XLColor.FromColor(Color.Yellow);
                                worksheet.Cell(4, i).Style.Font.FontName = "Bahnschrift";
                                worksheet.Cell(4, i).Style.Font.FontSize = 12;
                                worksheet.Cell(4, i).Style.Font.Bold = true;
                                worksheet.Cell(4, i).Value = dgv.Columns[i - 1].HeaderText;
                            }
                        }

                        // Data starts in row 5, under the header row 4. The counter advances only
                        // for rows actually written, so the third real grid row lands in sheet row
                        // 7.
                        int cell = 5;

                        foreach (DataGridViewRow row in dgv.Rows)
                        {
                            // The placeholder row a grid shows for adding a new entry is skipped
                            // and does not use up a sheet row.
                            if (!row.IsNewRow)
                            {
                                // j is the 0-based grid column, written to sheet column j + 1. For
                                // j from 0 to 13, each column matches exactly one branch below.
                                // Columns from j = 14 on match none and are not written.
                                for (int j = 0; j < dgv.Columns.Count; j++)
                                {
                                    // Sheet column 2 gets the text format "@", so Excel keeps the
                                    // value as the characters shown in the grid rather than
                                    // reading it as a number.
                                    if (j == 1)
                                    {
                                        worksheet.Cell(cell, j + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                                        worksheet.Cell(cell, j + 1).Style.Font.FontName = "Bahnschrift";
                                        worksheet.Cell(cell, j + 1).Style.Font.FontSize = 11;
                                        worksheet.Cell(cell, j + 1).Style.NumberFormat.Format = "@";
                                        worksheet.Cell(cell, j + 1).Value = row.Cells[j].FormattedValue.ToString();
                                    }

                                    // The first column is treated as a date. Its displayed text is
                                    // parsed with Convert.ToDateTime under the current culture and
                                    // rewritten as two-digit day, two-digit month and four-digit
                                    // year, separated by slashes. A blank cell is left empty. Text
                                    // that does not parse throws, which ends the export with a
                                    // message and no saved file.
                                    if (j == 0)
                                    {
                                        if (!string.IsNullOrEmpty(row.Cells[j].FormattedValue.ToString()))
                                        {
                                            worksheet.Cell(cell, j + 1).Style.Font.FontName = "Bahnschrift";
                                            worksheet.Cell(cell, j + 1).Style.Font.FontSize = 11;
                                            worksheet.Cell(cell, j + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                                            worksheet.Cell(cell, j + 1).Value = Convert.ToDateTime(row.Cells[j].FormattedValue.ToString()).ToString("dd/MM/yyyy");
                                        }
                                    }

                                    // Sheet column 13 gets the same date handling as column 1:
                                    // blank cells stay empty and parse failures abort the export.
                                    if (j == 12)
                                    {
                                        if (!string.IsNullOrEmpty(row.Cells[j].FormattedValue.ToString()))
                                        {
                                            worksheet.Cell(cell, j + 1).Style.Font.FontName = "Bahnschrift";
                                            worksheet.Cell(cell, j + 1).Style.Font.FontSize = 11;
                                            worksheet.Cell(cell, j + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                                            worksheet.Cell(cell, j + 1).Value = Convert.ToDateTime(row.Cells[j].FormattedValue.ToString()).ToString("dd/MM/yyyy");
                                        }
                                    }

                                    // Sheet columns 7 to 10 carry the number format "0.00" and no
                                    // alignment of their own, under the right-aligned headers set
                                    // above. The value written is the grid's displayed text.
                                    if ((j == 6) || (j == 7) || (j == 8) || (j == 9))
                                    {
                                        worksheet.Cell(cell, j + 1).Style.Font.FontName = "Bahnschrift";
                                        worksheet.Cell(cell, j + 1).Style.Font.FontSize = 11;
                                        worksheet.Cell(cell, j + 1).Style.NumberFormat.Format = "0.00";
                                        worksheet.Cell(cell, j + 1).Value = row.Cells[j].FormattedValue.ToString();
                                    }

                                    // The remaining columns up to 14 are written as their
                                    // displayed text, centered, with the same font as the rest of
                                    // the data.
                                    if ((j == 2) || (j == 3) || (j == 4) || (j == 5) || (j == 10) || (j == 11) || (j == 13))
                                    {
                                        worksheet.Cell(cell, j + 1).Style.Font.FontName = "Bahnschrift";
                                        worksheet.Cell(cell, j + 1).Style.Font.FontSize = 11;
                                        worksheet.Cell(cell, j + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                                        worksheet.Cell(cell, j + 1).Value = row.Cells[j].FormattedValue.ToString();
                                    }
                                }
                                cell += 1;
                            }
                        }

                        // Column widths are fitted only after every row is written, so they take
                        // the title, header and data text into account.
                        worksheet.Columns().AdjustToContents();
                        // The workbook is saved before it is disposed at the end of the using
                        // block. A failure while saving lands in the general catch, and the method
                        // returns false.
                        wb.SaveAs(filePath);
                        return true;
                    }
                }
            }
            catch (SqlException ex)
            {
                // A SqlException from the allotment query and any other exception are both
                // reported only by their message. The user gets no file and the method returns
                // false.
                MessageBox.Show(ex.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // The connection is a form field shared with the location lookups. Closing it here
                // covers the success, empty-grid and failure paths alike.
                con.Close();
            }
            return false;
        }

        private void toolStripClose_Click(object sender, EventArgs e)
        {
            // The form closes only when the user confirms with OK; Cancel leaves it open and
            // unchanged.
            DialogResult dialogResult = MessageBox.Show("DO YOU WANT TO CLOSE ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
            if (dialogResult == DialogResult.OK)
            {
                Close();
            }
        }

        private void SHOWRRDATA_KeyDown(object sender, KeyEventArgs e)
        {
            // Nothing here runs while any of the three lookup grids is shown. Enter and Escape
            // pressed during a lookup are left to the lookup's own handlers, rather than moving
            // focus or asking to close the form.
            if (!dgvVehOwnerList.Visible && !dgvFromLocation.Visible && !dgvToLocation.Visible)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    // Suppressing the key press keeps the Enter character from reaching the
                    // focused control. SelectNextControl then moves forward in tab order over
                    // tab-stop controls, looking into containers and wrapping from the last
                    // control to the first.
                    e.SuppressKeyPress = true;
                    this.SelectNextControl(this.ActiveControl, true, true, true, true);
                }

                if (e.KeyCode == Keys.Escape)
                {
                    // Escape asks before closing. Cancel returns at once and leaves the form as it
                    // was.
                    DialogResult dialogResult = MessageBox.Show("DO YOU WANT TO CLOSE ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                    if (dialogResult == DialogResult.OK)
                    {
                        Close();
                    }
                    if (dialogResult == DialogResult.Cancel)
                    {
                        return;
                    }
                }

                // F1 opens the RR search form modeless, owned by this form. It passes this form
                // plus the user, date and session values held here, with organization given twice.
                // Because only KeyCode is tested, Alt+F1 and Ctrl+F1 also open it before being
                // forwarded below.
                if (e.KeyCode == Keys.F1)
                {
                    FINDRRENTRY SRH = new FINDRRENTRY(this);
                    SRH.DATA(helptext, userlevel, buid, date, session, organization, organization);
                    SRH.Owner = this;
                    SRH.Show();
                }

                // Each Alt or Ctrl combination in the blocks below passes the full KeyData,
                // modifiers included, to the owning LOGIN form. When the owner is not a LOGIN
                // form, the key is ignored.
                if (e.Alt && e.KeyCode == Keys.M)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Alt && e.KeyCode == Keys.F)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Alt && e.KeyCode == Keys.U)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Alt && e.KeyCode == Keys.N)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Alt && e.KeyCode == Keys.P)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Alt && e.KeyCode == Keys.B)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Alt && e.KeyCode == Keys.D)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Alt && e.KeyCode == Keys.R)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                // Alt with the function keys F1 to F9 is forwarded in the same way as the Alt
                // letter shortcuts above.
                if (e.Alt && e.KeyCode == Keys.F1)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Alt && e.KeyCode == Keys.F2)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Alt && e.KeyCode == Keys.F3)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Alt && e.KeyCode == Keys.F4)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Alt && e.KeyCode == Keys.F5)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Alt && e.KeyCode == Keys.F6)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Alt && e.KeyCode == Keys.F7)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Alt && e.KeyCode == Keys.F8)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Alt && e.KeyCode == Keys.F9)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                // Ctrl with F1 to F9, and Ctrl with the main-row digit keys 1 to 9 (D1 to D9), are
                // forwarded in the same way.
                if (e.Control && e.KeyCode == Keys.F1)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Control && e.KeyCode == Keys.F2)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Control && e.KeyCode == Keys.F3)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Control && e.KeyCode == Keys.F4)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Control && e.KeyCode == Keys.F5)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Control && e.KeyCode == Keys.F6)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Control && e.KeyCode == Keys.F7)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Control && e.KeyCode == Keys.F8)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Control && e.KeyCode == Keys.F9)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Control && e.KeyCode == Keys.D1)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Control && e.KeyCode == Keys.D2)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Control && e.KeyCode == Keys.D3)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Control && e.KeyCode == Keys.D4)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Control && e.KeyCode == Keys.D5)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Control && e.KeyCode == Keys.D6)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Control && e.KeyCode == Keys.D7)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Control && e.KeyCode == Keys.D8)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }

                if (e.Control && e.KeyCode == Keys.D9)
                {
                    if (Owner is LOGIN mainForm)
                    {
                        mainForm.ExecuteMainShortcut(e.KeyData);
                    }
                }
            }
        }

        private void txtFROMLOCATION_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typing in the box hides the title tooltip shown on it.
            toolTipTitle.Hide(txtFROMLOCATION);
        }

        private void txtFROMLOCATION_KeyDown(object sender, KeyEventArgs e)
        {
            // Down moves focus into the lookup grid and steps the highlight one row down. It also
            // sets the current cell, so a following Enter in the grid picks that row. For example,
            // with rows 0 to 2 and row 0 selected by the key-up search, Down selects row 1. On the
            // last row, or when no whole row is selected, only the focus moves.
            if (e.KeyCode == Keys.Down)
            {
                this.ActiveControl = dgvFromLocation;
                if ((dgvFromLocation.RowCount > 0) && (dgvFromLocation.SelectedRows.Count > 0))
                {
                    int totalrow = dgvFromLocation.Rows.Count;
                    int rowindex = dgvFromLocation.SelectedCells[0].OwningRow.Index;
                    if (rowindex == totalrow - 1)
                    {
                        return;
                    }
                    dgvFromLocation.ClearSelection();
                    dgvFromLocation.Rows[rowindex + 1].Selected = true;
                    dgvFromLocation.CurrentCell = dgvFromLocation.Rows[rowindex + 1].Cells[0];
                }
            }

            // Enter in the box always takes the first row's first cell, not the highlighted row.
            // It then hides the grid and moves focus on to the to-location box. With the grid
            // hidden or empty, this handler does nothing on Enter.
            if (e.KeyCode == Keys.Enter)
            {
                if (dgvFromLocation.Visible && dgvFromLocation.Rows.Count > 0)
                {
                    txtFROMLOCATION.Text = dgvFromLocation.Rows[0].Cells[0].FormattedValue.ToString();
                    dgvFromLocation.Focus();
                    dgvFromLocation.Visible = false;
                    txtTOLOCATION.Focus();
                }
            }
        }

        private void txtFROMLOCATION_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Keys.LButton | Keys.Back has the value of Keys.Tab, so this matches Shift+Tab:
            // leaving the box backwards hides the lookup grid.
            if (e.KeyData == (Keys.LButton | Keys.Back | Keys.Shift))
            {
                dgvFromLocation.Visible = false;
            }
        }

        /// <summary>
        /// Each key release reruns the search for the current text, so the grid always reflects the
        /// box as it now reads. A blank or all-space box clears and hides the grid without
        /// querying.
        /// </summary>
        private void txtFROMLOCATION_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtFROMLOCATION.Text.Trim()))
            {
                dgvFromLocation.Visible = true;
                // The grid is made visible before binding. A null result, from a blank term or an
                // SQL error, binds to nothing, and a grid with no rows is hidden again.
                dgvFromLocation.DataSource = PopulateFromLocationDataGridView();
                dgvFromLocation.Visible = dgvFromLocation.Rows.Count > 0;
                // Selecting row 0 and making it current gives Down and Enter a starting row after
                // every new search.
                if (dgvFromLocation.Rows.Count > 0)
                {
                    dgvFromLocation.Rows[0].Selected = true;
                    dgvFromLocation.CurrentCell = dgvFromLocation.Rows[0].Cells[0];
                }
            }
            else
            {
                dgvFromLocation.DataSource = null;
                dgvFromLocation.Visible = false;
            }
        }

        /// <summary>
        /// Returns a new table of matches for the trimmed box text from SP_LEDGERKEYUP with action
        /// FROMLOCATION, scoped to the session and firm. A blank box or a SqlException gives null,
        /// which binds as an empty grid; other exceptions are not caught here. cmd, da and dt are
        /// form fields replaced on each call.
        /// </summary>
        private DataTable PopulateFromLocationDataGridView()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtFROMLOCATION.Text.Trim()))
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    da.SelectCommand.Parameters.AddWithValue("@Action", "FROMLOCATION");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtFROMLOCATION.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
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
                // The connection is closed even when the query fails or returns null.
                con.Close();
            }
        }

        private void txtFROMLOCATION_Leave(object sender, EventArgs e)
        {
        }

        private void dgvFromLocation_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Any selection left by binding is cleared here. After a search, the key-up handler
            // then selects the first row itself, so the highlight starts at the top.
            dgvFromLocation.ClearSelection();
        }

        /// <summary>
        /// Up and Down call helpers that move only the row highlight. Enter copies the first cell
        /// of the current cell's row into the box, hides the grid and moves focus to the
        /// to-location box. Escape returns focus to the box and leaves the grid visible.
        /// </summary>
        private void dgvFromLocation_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                moveFromLocationLedgerUp();
            }
            if (e.KeyCode == Keys.Down)
            {
                moveFromLocationLedgerDown();
            }

            if (e.KeyCode == Keys.Enter)
            {
                if (dgvFromLocation.Rows.Count > 0)
                {
                    txtFROMLOCATION.Text = dgvFromLocation.Rows[dgvFromLocation.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                    dgvFromLocation.Visible = false;
                    txtTOLOCATION.Focus();
                }
            }

            if (e.KeyCode == Keys.Escape)
            {
                // Selects the box text from the start for its trimmed length, so further typing
                // replaces the search text.
                txtFROMLOCATION.Select(0, txtFROMLOCATION.Text.Trim().Length);
                txtFROMLOCATION.Focus();
            }
        }

        /// <summary>
        /// Moves the highlight up one row from the row of the first selected cell, stopping at row
        /// 0. It needs a whole row selected and does not change the current cell. Any error is
        /// shown as a message.
        /// </summary>
        private void moveFromLocationLedgerUp()
        {
            try
            {
                if ((dgvFromLocation.RowCount > 0) && (dgvFromLocation.SelectedRows.Count > 0))
                {
                    int rowindex = dgvFromLocation.SelectedCells[0].OwningRow.Index;
                    if (rowindex == 0)
                    {
                        return;
                    }
                    dgvFromLocation.ClearSelection();
                    dgvFromLocation.Rows[rowindex - 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Works like the upward move but steps one row down, stopping at the last row. With three
        /// rows and row 2 selected, nothing changes.
        /// </summary>
        private void moveFromLocationLedgerDown()
        {
            try
            {
                if ((dgvFromLocation.RowCount > 0) && (dgvFromLocation.SelectedRows.Count > 0))
                {
                    int totalrow = dgvFromLocation.Rows.Count;
                    int rowindex = dgvFromLocation.SelectedCells[0].OwningRow.Index;
                    if (rowindex == totalrow - 1)
                    {
                        return;
                    }
                    dgvFromLocation.ClearSelection();
                    dgvFromLocation.Rows[rowindex + 1].Selected = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void txtTOLOCATION_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typing in the box hides the title tooltip shown on it.
            toolTipTitle.Hide(txtTOLOCATION);
        }

        private void txtTOLOCATION_KeyDown(object sender, KeyEventArgs e)
        {
            // Works like the from box: Down moves focus into the grid and steps the highlight and
            // current cell one row down, unless the last row is already selected.
            if (e.KeyCode == Keys.Down)
            {
                this.ActiveControl = dgvToLocation;
                if ((dgvToLocation.RowCount > 0) && (dgvToLocation.SelectedRows.Count > 0))
                {
                    int totalrow = dgvToLocation.Rows.Count;
                    int rowindex = dgvToLocation.SelectedCells[0].OwningRow.Index;
                    if (rowindex == totalrow - 1)
                    {
                        return;
                    }
                    dgvToLocation.ClearSelection();
                    dgvToLocation.Rows[rowindex + 1].Selected = true;
                    dgvToLocation.CurrentCell = dgvToLocation.Rows[rowindex + 1].Cells[0];
                }
            }

            if (e.KeyCode == Keys.Enter)
            {
                // Enter takes the first row's first cell, hides the grid and moves focus on to the
                // vehicle number box.
                if (dgvToLocation.Visible && dgvToLocation.Rows.Count > 0)
                {
                    txtTOLOCATION.Text = dgvToLocation.Rows[0].Cells[0].FormattedValue.ToString();
                    dgvToLocation.Focus();
                    dgvToLocation.Visible = false;
                    txtVEHICLENO.Focus();
                }
            }
        }

        private void txtTOLOCATION_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Matches Shift+Tab, since LButton | Back equals Tab, and hides the lookup grid when
            // leaving the box backwards.
            if (e.KeyData == (Keys.LButton | Keys.Back | Keys.Shift))
            {
                dgvToLocation.Visible = false;
            }
        }

        /// <summary>
        /// Runs the same search-on-release cycle as the from box: bind, hide when empty, then
        /// select and make current the first row.
        /// </summary>
        private void txtTOLOCATION_KeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtTOLOCATION.Text.Trim()))
            {
                dgvToLocation.Visible = true;
                dgvToLocation.DataSource = PopulateToLocationDataGridView();
                dgvToLocation.Visible = dgvToLocation.Rows.Count > 0;
                if (dgvToLocation.Rows.Count > 0)
                {
                    dgvToLocation.Rows[0].Selected = true;
                    dgvToLocation.CurrentCell = dgvToLocation.Rows[0].Cells[0];
                }
            }
            else
            {
                dgvToLocation.DataSource = null;
                dgvToLocation.Visible = false;
            }
        }

        /// <summary>
        /// Same as the from-location query, but with action TOLOCATION and the to-location text. It
        /// returns null for a blank box or a SqlException.
        /// </summary>
        private DataTable PopulateToLocationDataGridView()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtTOLOCATION.Text.Trim()))
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    da.SelectCommand.Parameters.AddWithValue("@Action", "TOLOCATION");
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", txtTOLOCATION.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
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
                // The connection is closed even when the query fails or returns null.
                con.Close();
            }
        }

        private void txtTOLOCATION_Leave(object sender, EventArgs e)
        {
        }

        private void dgvToLocation_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Clears any selection left by binding; the key-up handler reselects the first row
            // after each search.
            dgvToLocation.ClearSelection();
        }
    }
}
