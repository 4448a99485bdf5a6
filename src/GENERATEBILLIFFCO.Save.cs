/*
 * Writes the bill on the selected tab into TELRONO_TRIPHISTORY as one BILL row per grid line plus
 * one ARBILL receivable row. All of them are tied together by invoice number, bill type, entry,
 * trip and gen type, session, sub-firm and firm. Society bills also stamp TH_CTB, TH_CTBNO and
 * TH_CTBDate on the challan rows their lines came from; cash bills store no bilty data and stamp
 * nothing. New mode inserts fresh rows. Modify mode clears the old stamps, deletes the old lines,
 * re-inserts them from the grid and then updates or creates the receivable row. After a write the
 * user may print, and then the tab's entry boxes are emptied.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Net.Mail;
using System.Data.OleDb;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using CrystalDecisions.CrystalReports.Engine;
using DataTable = System.Data.DataTable;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLIFFCO : Form
    {
        /// <summary>
        /// Saves the bill on whichever tab is selected: the society form (tbpIFFCO) or the cash
        /// form (tbpIFFCOCASH). Each tab checks its fields in a fixed order and stops at the first
        /// failure, then writes in new or modify mode. Every statement opens and closes the shared
        /// connection on its own, except in modify mode, where the statements share one
        /// open connection and one transaction. The finally block closes it again when an
        /// exception leaves it open partway through.
        /// </summary>
        private void btnSAVE_Click(object sender, EventArgs e)
        {
            // One try covers both tabs. An exception from any step, including a date or decimal
            // parse, jumps straight to a catch, so the success message, print prompt and field
            // reset after it are skipped and the form keeps what the user typed.
            try
            {

                // Society form. Its lines carry bilty and vehicle details from the grid and mark
                // the matching challans as billed. They are saved under TH_BillType
                // "IFFCO-SOCIETY".
                if (gunaTCIFFCO.SelectedTab == tbpIFFCO)
                {
                    // New mode takes its number from the series before the checks, so the number
                    // checked is the number saved.
                    if (rbtnONENEW.Checked) { seriesprefixone = ""; GETCURRBILLSERIESBINDONE(); }
                    // In new mode this test runs after the series call above, so it checks
                    // whatever that call left in the box. Text made only of spaces counts as empty
                    // because of the Trim.
                    if (string.IsNullOrEmpty(txtONEINVOICENO.Text.Trim()))
                    {
                        toolTip.ToolTipTitle = "EMPTY";
                        toolTip.Show("INVOICE NO. SHOULDN'T EMPTY", txtONEINVOICENO);
                        txtONEINVOICENO.Focus();
                    }
                    else if (rbtnONENEW.Checked && INVOICEEXISTONE().Equals("Exist"))
                    {
                        // Reached only for new bills, since a modify save targets a number that
                        // already exists. INVOICEEXISTONE is compared with the exact string
                        // "Exist", so any other return value lets the save go on.
                        toolTip.ToolTipTitle = "EMPTY";
                        toolTip.Show("INVOICE NO. ALREADY EXIST", txtONEINVOICENO);
                        txtONEINVOICENO.Focus();
                    }
                    else if (string.IsNullOrEmpty(txtONEBILLTOID.Text.Trim()))
                    {
                        // An empty id stops here. A typed id still has to get past BILLTOEXISTONE
                        // in the next step, whether or not it was picked from the list.
                        toolTip.ToolTipTitle = "EMPTY";
                        toolTip.Show("BILL TO SHOULDN'T EMPTY", txtONEBILLTOID);
                        txtONEBILLTOID.Focus();
                    }
                    else if (BILLTOEXISTONE().Equals("Does Not Exist"))
                    {
                        // Only the exact string "Does Not Exist" blocks the save. The bill-to
                        // lookup list is unbound and hidden, and the id is selected so the user
                        // can type over it.
                        toolTip.ToolTipTitle = "WRONG INPUT";
                        toolTip.Show("BILL TO DOESN'T EXIST", txtONEBILLTOID);
                        dgvOneBillToList.DataSource = null;
                        dgvOneBillToList.Visible = false;
                        txtONEBILLTOID.Focus();
                        txtONEBILLTOID.Select(0,txtONEBILLTOID.Text.Trim().ToString().Length);
                    }
                    else if (dgvIFFCOPCF.Rows.Count <= 0)
                    {
                        // This is the last check; it shows a message and sets no focus. A grid
                        // with at least one row passes even if its cells are blank, and blank
                        // cells are then handled column by column below.
                        MessageBox.Show("MUST BE ONE CHALLAN IN AN INVOICE");
                    }
                    else
                    {
                        // New and modify are separate ifs, not else-if. They depend on the two
                        // radio buttons never both being checked.
                        if (rbtnONENEW.Checked)
                        {


                            // One BILL row per grid row, all sharing the invoice number. Each row
                            // is inserted and its challan is marked before the next row. A failure
                            // on row N leaves rows 0..N-1 written and marked.
                            for (int i = 0; i < dgvIFFCOPCF.Rows.Count; i++)
                            {
                                // The column list and the values list pair up by position, so both
                                // must change together. The parameters below bind by name, so the
                                // order of the AddWithValue calls does not matter. A name used in
                                // the statement but never added makes SQL Server reject the whole
                                // insert.
                                string datas = "insert into TELRONO_TRIPHISTORY" +
                                "(TH_Prefix,TH_No,TH_Date,TH_BillToId,TH_BillToName,TH_PType,TH_Month,TH_Year,TH_FromWP,TH_ToWP," +
                                "TH_BiltyDate,TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FPartyId,TH_FPartyName,TH_TPartyId,TH_TPartyName,TH_FLocation," +
                                "TH_TLocation,TH_TMaterial,TH_BAGKG,TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate," +
                                "TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount,TH_GROSSAMOUNT,TH_EXTRAAL,TH_EXTRALABEL3,TH_EXTRA,TH_ROUNDOFF,TH_GROSSAMOUNTDISC,TH_TDSPER," +
                                "TH_TDSAMT,TH_TDSROUNDOFF,TH_AMOUNT,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_Uid," +
                                "Session,SubFirm,Firm)" +
                                "values(@TH_Prefix,@TH_No,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_PType,@TH_Month,@TH_Year,@TH_FromWP,@TH_ToWP," +
                                "@TH_BiltyDate,@TH_BiltyNo,@TH_VehicleNo,@TH_VehicleType,@TH_FPartyId,@TH_FPartyName,@TH_TPartyId,@TH_TPartyName,@TH_FLocation," +
                                "@TH_TLocation,@TH_TMaterial,@TH_BAGKG,@TH_BAG,@TH_Weight,@TH_KMDIST,@TH_KattRate,@TH_KattAmt,@TH_LoadingRate," +
                                "@TH_LoadingAmount,@TH_UnLoadingRate,@TH_UnLoadingAmount,@TH_GROSSAMOUNT,@TH_EXTRAAL,@TH_EXTRALABEL3,@TH_EXTRA,@TH_ROUNDOFF,@TH_GROSSAMOUNTDISC,@TH_TDSPER," +
                                "@TH_TDSAMT,@TH_TDSROUNDOFF,@TH_AMOUNT,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid," +
                                "@Session,@SubFirm,@Firm)";
                                // cmd is a form-level field reused for every statement. A new
                                // SqlCommand per row starts with an empty parameter list, so
                                // nothing from the previous row or from the challan update carries
                                // over.
                                cmd = new SqlCommand(datas, con);
                                // In new mode seriesprefixone was cleared above before
                                // GETCURRBILLSERIESBINDONE ran, so it holds whatever that call
                                // left, possibly still empty. Every line and the ARBILL row get
                                // the same value.
                                cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixone);
                                // Every statement in this method uses the trimmed invoice text. As
                                // a result the stored TH_No, TH_CTBNO and TH_ARReceiptNo values
                                // carry no leading or trailing spaces and match one another
                                // exactly.
                                cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                                // The date pickers' text is parsed with the current culture. A
                                // format the culture cannot read throws here, before anything is
                                // written for this row.
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateOneBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtONEBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtONEBILLTONAME.Text.Trim());
                                // The type and party id columns are written as empty strings, not
                                // NULL. Only the party names are stored, and they come from the
                                // header boxes, so every line of one bill shares the same from and
                                // to party.
                                cmd.Parameters.AddWithValue("@TH_PType", "");
                                // Month and year are stored as the combo text without parsing, so
                                // a later search must match exactly what the combo showed.
                                cmd.Parameters.AddWithValue("@TH_Month", cmbONEMONTH.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Year", cmbONEYEAR.Text.Trim());
                                // The working-period dates are parsed again for every row. If
                                // either text cannot be read, the first row already throws, so
                                // nothing of the bill is written.
                                cmd.Parameters.AddWithValue("@TH_FromWP", Convert.ToDateTime(dateONEFROMWP.Text));
                                cmd.Parameters.AddWithValue("@TH_ToWP", Convert.ToDateTime(dateONETOWP.Text));
                                // The grid columns are fixed by position: 2 bilty date, 3
                                // bilty/challan no, 4 vehicle no, 5 vehicle type, 6 from, 7 to, 8
                                // material, 9 bag kg, 10 bags, 11 weight, 12 km, 13 katt rate, 14
                                // katt amount, 15-18 loading/unloading rate and amount, 19 gross.
                                // Reordering the grid columns changes what lands in each field.
                                cmd.Parameters.AddWithValue("@TH_BiltyDate", Convert.ToDateTime(dgvIFFCOPCF.Rows[i].Cells[2].FormattedValue.ToString()));
                                // Column 3 feeds both TH_BiltyNo here and TH_ChallanNo in the
                                // stamping update below. That shared value is the only link
                                // between a bill line and its challan, and the modify-mode unmark
                                // reaches the challans through it.
                                cmd.Parameters.AddWithValue("@TH_BiltyNo", dgvIFFCOPCF.Rows[i].Cells[3].FormattedValue.ToString());
                                // Vehicle number and type skip the empty check, so a blank cell is
                                // stored as an empty string.
                                cmd.Parameters.AddWithValue("@TH_VehicleNo", dgvIFFCOPCF.Rows[i].Cells[4].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_VehicleType", dgvIFFCOPCF.Rows[i].Cells[5].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_FPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_FPartyName", txtONEFROM.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_TPartyName", txtONETO.Text.Trim());
                                // Unlike the parties, the from and to locations come from each
                                // line, so one bill can list several routes.
                                cmd.Parameters.AddWithValue("@TH_FLocation", dgvIFFCOPCF.Rows[i].Cells[6].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TLocation", dgvIFFCOPCF.Rows[i].Cells[7].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TMaterial", dgvIFFCOPCF.Rows[i].Cells[8].FormattedValue.ToString());
                                // In new mode an empty numeric cell is stored as "0". For example,
                                // a blank bag-kg cell goes in as "0" rather than an empty string.
                                cmd.Parameters.AddWithValue("@TH_BAGKG", String.IsNullOrEmpty(dgvIFFCOPCF.Rows[i].Cells[9].FormattedValue.ToString()) ? "0" : dgvIFFCOPCF.Rows[i].Cells[9].FormattedValue.ToString());
                                // These values go in as strings, so any conversion to the column's
                                // type happens in SQL Server, not here. For example, a cell
                                // showing "25" is sent as the text "25".
                                cmd.Parameters.AddWithValue("@TH_BAG", String.IsNullOrEmpty(dgvIFFCOPCF.Rows[i].Cells[10].FormattedValue.ToString()) ? "0" : dgvIFFCOPCF.Rows[i].Cells[10].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_Weight", String.IsNullOrEmpty(dgvIFFCOPCF.Rows[i].Cells[11].FormattedValue.ToString()) ? "0" : dgvIFFCOPCF.Rows[i].Cells[11].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KMDIST", String.IsNullOrEmpty(dgvIFFCOPCF.Rows[i].Cells[12].FormattedValue.ToString()) ? "0" : dgvIFFCOPCF.Rows[i].Cells[12].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattRate", String.IsNullOrEmpty(dgvIFFCOPCF.Rows[i].Cells[13].FormattedValue.ToString()) ? "0" : dgvIFFCOPCF.Rows[i].Cells[13].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattAmt", String.IsNullOrEmpty(dgvIFFCOPCF.Rows[i].Cells[14].FormattedValue.ToString()) ? "0" : dgvIFFCOPCF.Rows[i].Cells[14].FormattedValue.ToString());
                                // The loading and unloading cells go in as their shown text, with
                                // no zero substitution.
                                cmd.Parameters.AddWithValue("@TH_LoadingRate", dgvIFFCOPCF.Rows[i].Cells[15].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_LoadingAmount", dgvIFFCOPCF.Rows[i].Cells[16].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_UnLoadingRate", dgvIFFCOPCF.Rows[i].Cells[17].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_UnLoadingAmount", dgvIFFCOPCF.Rows[i].Cells[18].FormattedValue.ToString());
                                // The line gross from column 19 is the only amount column in the
                                // second group that gets the zero rule.
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNT", String.IsNullOrEmpty(dgvIFFCOPCF.Rows[i].Cells[19].FormattedValue.ToString()) ? "0" : dgvIFFCOPCF.Rows[i].Cells[19].FormattedValue.ToString());
                                // The extra-charge label is the combo text, stored on every line
                                // next to its amount in TH_EXTRA.
                                cmd.Parameters.AddWithValue("@TH_EXTRAAL", cmbONEOTHCHGAL.Text.Trim());
                                // The bill-level totals repeat on every line row. An empty box
                                // becomes 0.00m. Text that is not a number throws a
                                // FormatException, which the outer catch shows.
                                cmd.Parameters.AddWithValue("@TH_EXTRALABEL3", (Convert.ToInt32(txtONEEXTRALABEL1.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEEXTRALABEL1.Text.Trim()) : 0.00m));
                                // Convert.ToInt32 of a Length is just the length itself, so the
                                // test only asks whether the trimmed text is non-empty. Non-empty
                                // text is parsed by Convert.ToDecimal with the current culture;
                                // for example, "150.75" gives 150.75m.
                                cmd.Parameters.AddWithValue("@TH_EXTRA", (Convert.ToInt32(txtONEOTHCHG.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEOTHCHG.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (Convert.ToInt32(txtONEGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEGROUNDOFF.Text.Trim()) : 0.00m));
                                // The grand-total box is stored in TH_GROSSAMOUNTDISC, while
                                // TH_GROSSAMOUNT holds each line's own gross from column 19. The
                                // two are separate columns with different meanings.
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (Convert.ToInt32(txtONEGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEGTOTAL.Text.Trim()) : 0.00m));
                                // The TDS percent, TDS amount and TDS rounding are stored as
                                // entered. This method does not recompute them from each other or
                                // from the lines, so the boxes must already hold matching values.
                                cmd.Parameters.AddWithValue("@TH_TDSPER", (Convert.ToInt32(txtONETDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETDSPER.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", (Convert.ToInt32(txtONETDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETDSAMT.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (Convert.ToInt32(txtONETROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETROUNDOFF.Text.Trim()) : 0.00m));
                                // TH_AMOUNT takes the net amount box. The same box also becomes
                                // TH_DR on the receivable row, so the two stay equal for a bill
                                // saved here.
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", (Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0.00m));
                                // Together with the invoice number, session, sub-firm and firm,
                                // these three combo values are the key that the modify-mode
                                // unmark, delete and re-insert use to find this bill's lines. When
                                // a bill is modified they must still hold the values it was saved
                                // with.
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                                // The bill type is a fixed literal. The modify-mode delete and the
                                // challan lookup find these rows again by matching the same
                                // literal.
                                cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-SOCIETY");
                                // The "BILL" type and status "C" mark these rows as bill lines.
                                // PassOneBillNo filters on these same literals and on
                                // "IFFCO-SOCIETY".
                                cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                // DateTime.Today carries no time, so only today's date is stored,
                                // whatever the current culture.
                                cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Today);
                                // Stored under the user id, with the session and the selected
                                // sub-firm (cmbONEFIRM) as the scope.
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                // session and organization are form-level values not set in this
                                // method. Firm always comes from organization, while the sub-firm
                                // is the combo the user picked.
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                // If ExecuteNonQuery throws, the Close on the next line is
                                // skipped, and the finally block closes the connection instead.
                                con.Open();
                                cmd.ExecuteNonQuery();
                                con.Close();

                                // Marks the source challan as billed. It matches on TH_ChallanNo
                                // equal to this line's bilty number (column 3), with TH_Type taken
                                // from cmbONETYPE. A challan number with no match updates nothing
                                // and raises no error.
                                string dataspvpbills = "update TELRONO_TRIPHISTORY set TH_CTB=@TH_CTB,TH_CTBNO=@TH_CTBNO,TH_CTBDate=@TH_CTBDate where TH_ChallanNo=@TH_ChallanNo and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                                // The challan update reuses the cmd field, replacing the insert
                                // command that has just run.
                                cmd = new SqlCommand(dataspvpbills, con);
                                // The flag "Y", the invoice number and the bill date together
                                // record on the challan that it is billed, on which bill and when.
                                // The modify-mode unmark clears the same three columns.
                                cmd.Parameters.AddWithValue("@TH_CTB", "Y");
                                cmd.Parameters.AddWithValue("@TH_CTBNO", txtONEINVOICENO.Text.Trim());
                                // The stamp date is the bill date parsed again, so it equals
                                // TH_Date on the bill rows.
                                cmd.Parameters.AddWithValue("@TH_CTBDate", Convert.ToDateTime(dateOneBill.Text));
                                cmd.Parameters.AddWithValue("@TH_ChallanNo", dgvIFFCOPCF.Rows[i].Cells[3].FormattedValue.ToString());
                                // Entry and trip type must be equal on the bill and its challan
                                // for the update to match. TH_Type here is the gen type text, so
                                // the matched challans are the rows whose TH_Type equals what
                                // cmbONETYPE shows.
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Type", cmbONETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                // Challans are matched under SubFirm = organization, not the
                                // sub-firm chosen in cmbONEFIRM. The bill lines themselves are
                                // stored under cmbONEFIRM.
                                cmd.Parameters.AddWithValue("@SubFirm", organization);
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                // Runs right after the line insert, so the line and its challan
                                // stamp are written as a pair before the next grid row.
                                con.Open();
                                cmd.ExecuteNonQuery();
                                con.Close();

                            }


                            // One receivable row per invoice, of TH_Type "ARBILL". Its
                            // TH_ARReceiptNo equals the invoice number, and modify mode finds it
                            // again by that number.
                            string datasarrb = "insert into TELRONO_TRIPHISTORY" +
                                "(TH_Prefix,TH_No,TH_ARRECEIPTNO,TH_Date,TH_BillToId,TH_BillToName,TH_ROUNDOFF,TH_TDSPER," +
                                "TH_TDSAMT,TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF,TH_AMOUNT,TH_DR,TH_CR,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_UId," +
                                "Session,SubFirm,Firm)" +
                                "values(@TH_Prefix,@TH_No,@TH_ARRECEIPTNO,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_ROUNDOFF,@TH_TDSPER," +
                                "@TH_TDSAMT,@TH_GROSSAMOUNTDISC,@TH_TDSROUNDOFF,@TH_AMOUNT,@TH_DR,@TH_CR,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_UId," +
                                "@Session,@SubFirm,@Firm)";
                            // The receivable row has 25 columns and no line data. It is built
                            // after the loop, so it is written once per bill whatever the line
                            // count.
                            cmd = new SqlCommand(datasarrb, con);
                            cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixone);
                            cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                            // Parameter names are matched by SQL Server without regard to case, so
                            // @TH_ARReceiptNo binds to @TH_ARRECEIPTNO in the statement.
                            cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtONEINVOICENO.Text.Trim());
                            // The receivable row is dated with the bill date, while the day it was
                            // saved goes into TH_AddDate.
                            cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateOneBill.Text));
                            cmd.Parameters.AddWithValue("@TH_BillToId", txtONEBILLTOID.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillToName", txtONEBILLTONAME.Text.Trim());
                            // The header amounts are read again from the same boxes used for the
                            // lines, so the receivable row and every line row carry the same
                            // totals.
                            cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (Convert.ToInt32(txtONEGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEGROUNDOFF.Text.Trim()) : 0.00m));
                            cmd.Parameters.AddWithValue("@TH_TDSPER", (Convert.ToInt32(txtONETDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETDSPER.Text.Trim()) : 0.00m));
                            cmd.Parameters.AddWithValue("@TH_TDSAMT", (Convert.ToInt32(txtONETDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETDSAMT.Text.Trim()) : 0.00m));
                            cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (Convert.ToInt32(txtONEGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEGTOTAL.Text.Trim()) : 0.00m));
                            cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (Convert.ToInt32(txtONETROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETROUNDOFF.Text.Trim()) : 0.00m));
                            cmd.Parameters.AddWithValue("@TH_AMOUNT", (Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0.00m));
                            // The debit is the net bill amount from txtONETAMOUNT. For example, a
                            // total of 10500.00 gives TH_DR 10500.00.
                            cmd.Parameters.AddWithValue("@TH_DR", (Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0.00m));
                            // The credit is the form-level settamountONE, so this row records any
                            // settled part against the debit.
                            cmd.Parameters.AddWithValue("@TH_CR", (settamountONE));
                            // Entry, trip and gen type are stored on the receivable row too,
                            // though the modify-mode lookup does not filter on them.
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-SOCIETY");
                            // "ARBILL" with bill type "IFFCO-SOCIETY" is what the modify-mode
                            // lookup and update search for, together with TH_ARReceiptNo, session,
                            // sub-firm and firm.
                            cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                            cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                            cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Today);
                            cmd.Parameters.AddWithValue("@TH_Uid", buid);
                            cmd.Parameters.AddWithValue("@Session", session);
                            // The receivable row takes its sub-firm from cmbONEFIRM, like the
                            // lines, and the modify-mode lookup uses the same combo.
                            cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            // This insert runs after all lines and stamps. If it fails, those stay
                            // written without a receivable row; a later modify save on this number
                            // then creates the missing row through its insert branch.
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();

                            // Reached only when every statement above returned without an
                            // exception. Affected-row counts are not checked, so a stamp that
                            // matched no challan still counts as success.
                            MessageBox.Show("BILL SAVED SUCCESSFULLY");
                            // The print prompt comes before the form is cleared, while the invoice
                            // number and fields still hold this bill.
                            if (MessageBox.Show("DO YOU WANT TO PRINT ? PRESS YES", "PRINT INFO", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                GETONEPRINT();
                            }
                            // The bill-to lookup list is unbound and hidden so it does not stay
                            // open over the next bill.
                            dgvOneBillToList.DataSource = null;
                            dgvOneBillToList.Visible = false;
                            // The grid in new mode is filled row by row, so Rows.Clear works here
                            // without unbinding it first.
                            dgvIFFCOPCF.Rows.Clear();

                            // Only the bill-to, party, amount, total and path boxes are emptied.
                            // The bill date, working-period dates, month, year, the entry, trip
                            // and gen type combos, the extra-charge label and the firm combo keep
                            // their values, so the next bill starts with the same choices.
                            txtONEBILLTOID.Text = "";
                            txtONEBILLTONAME.Text = "";
                            txtONEFROM.Text = "";
                            txtONETO.Text = "";
                            txtONEEXTRALABEL1.Text = "";
                            txtONEOTHCHG.Text = "";
                            txtONEGROUNDOFF.Text = "";
                            txtONEGTOTAL.Text = "";
                            txtONETDSPER.Text = "";
                            txtONETDSAMT.Text = "";
                            txtONETROUNDOFF.Text = "";
                            txtONETAMOUNT.Text = "";
                            txtONETOTCHALLAN.Text = "";
                            txtONETOTBAG.Text = "";
                            txtONETOTWEIGHT.Text = "";
                            txtONETOTRENT.Text = "";
                            txtONETOTAMOUNT.Text = "";
                            txtONEPATH.Text = "";
                            // This reset zeroes the rounding carried between edits, so the next
                            // bill starts from zero.
                            getroundvalueONE = 0.00;
                            // The box is emptied before GETBILLSERIESBINDONE runs, so any number
                            // it shows afterwards comes from that call and not from the saved
                            // bill.
                            txtONEINVOICENO.Text = "";
                            // The next series is bound only after a new bill. Modify mode leaves
                            // the series as it is.
                            GETBILLSERIESBINDONE();
                            // Focus goes back to the firm combo for the next bill.
                            cmbONEFIRM.Focus();
                        }
                        // Modify rewrites the bill in a fixed order: unmark the old challans,
                        // delete the old lines, insert and mark the grid lines, then update or
                        // create the receivable row.
                        if (rbtnONEMODIFY.Checked)
                        {
                            // This must run before the delete below. The subquery finds the old
                            // challans through the bill's own TH_BiltyNo values, and those rows
                            // are gone once the delete runs. Challans removed from the grid
                            // therefore end up unmarked.
                            string dataspvbills = "UPDATE TELRONO_TRIPHISTORY SET TH_CTB=@TH_CTB,TH_CTBNo=@TH_CTBNo,TH_CTBDate=@TH_CTBDate " +
                                "WHERE TH_ChallanNo IN (SELECT TH_BiltyNo FROM TELRONO_TRIPHISTORY where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm) and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_Type=@TH_ChallanType and Session=@Session and SubFirm=@ChallanSubFirm and Firm=@Firm";
                            // The connection must be open before BeginTransaction. From here on
                            // every command in this branch is created with tran, because SqlClient
                            // refuses to run a command on a connection with a pending local
                            // transaction unless the command carries that transaction.
                            con.Open();
                            SqlTransaction tran = con.BeginTransaction();
                            cmd = new SqlCommand(dataspvbills, con, tran);
                            // The SQL names @TH_CTBNo while the parameter is added as @TH_CTBNO.
                            // SQL Server parameter names ignore case, so the two bind to each
                            // other.
                            cmd.Parameters.AddWithValue("@TH_CTB", "");
                            cmd.Parameters.AddWithValue("@TH_CTBNO", "");
                            // A null date together with empty flags leaves the challan as never
                            // billed, until the loop below marks it again if it is still on the
                            // bill.
                            cmd.Parameters.AddWithValue("@TH_CTBDate", DBNull.Value);
                            // The subquery picks this bill's old line rows by invoice number,
                            // entry, trip and gen type, "IFFCO-SOCIETY" and "BILL" under the
                            // chosen sub-firm. Their TH_BiltyNo values are the challan numbers
                            // that get unmarked.
                            cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-SOCIETY");
                            cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            // The challan side is matched with TH_Type = cmbONETYPE and SubFirm =
                            // organization. The bill side is matched with TH_Type "BILL" and
                            // SubFirm = cmbONEFIRM. These are the same pairs the new-mode marking
                            // uses.
                            cmd.Parameters.AddWithValue("@TH_ChallanType", cmbONETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                            // One statement spans two scopes, so session and firm serve both parts
                            // while the sub-firm needs a separate parameter for each part.
                            cmd.Parameters.AddWithValue("@ChallanSubFirm", organization);
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            // The number of unmarked challans is not read. A bill with no old
                            // lines unmarks nothing, and the steps below still run.
                            cmd.ExecuteNonQuery();


                            // Only the BILL line rows of this invoice are deleted. The ARBILL
                            // receivable row stays, and is updated in place below.
                            string datadelete = "delete from TELRONO_TRIPHISTORY where TH_No=@TH_No  and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            // Uses the same key as the unmark subquery, so exactly the rows whose
                            // TH_BiltyNo values were just used are removed.
                            cmd = new SqlCommand(datadelete, con, tran);
                            cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-SOCIETY");
                            cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            cmd.ExecuteNonQuery();


                            // The lines are re-inserted from the grid as it stands now, so added
                            // or removed challans are reflected in the bill.
                            for (int i = 0; i < dgvIFFCOPCF.Rows.Count; i++)
                            {
                                string datas = "insert into TELRONO_TRIPHISTORY" +
                                "(TH_Prefix,TH_No,TH_Date,TH_BillToId,TH_BillToName,TH_PType,TH_Month,TH_Year,TH_FromWP,TH_ToWP," +
                                "TH_BiltyDate,TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FPartyId,TH_FPartyName,TH_TPartyId,TH_TPartyName,TH_FLocation," +
                                "TH_TLocation,TH_TMaterial,TH_BAGKG,TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate," +
                                "TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount,TH_GROSSAMOUNT,TH_EXTRAAL,TH_EXTRALABEL3,TH_EXTRA,TH_ROUNDOFF,TH_GROSSAMOUNTDISC,TH_TDSPER," +
                                "TH_TDSAMT,TH_TDSROUNDOFF,TH_AMOUNT,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_Uid," +
                                "Session,SubFirm,Firm)" +
                                "values(@TH_Prefix,@TH_No,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_PType,@TH_Month,@TH_Year,@TH_FromWP,@TH_ToWP," +
                                "@TH_BiltyDate,@TH_BiltyNo,@TH_VehicleNo,@TH_VehicleType,@TH_FPartyId,@TH_FPartyName,@TH_TPartyId,@TH_TPartyName,@TH_FLocation," +
                                "@TH_TLocation,@TH_TMaterial,@TH_BAGKG,@TH_BAG,@TH_Weight,@TH_KMDIST,@TH_KattRate,@TH_KattAmt,@TH_LoadingRate," +
                                "@TH_LoadingAmount,@TH_UnLoadingRate,@TH_UnLoadingAmount,@TH_GROSSAMOUNT,@TH_EXTRAAL,@TH_EXTRALABEL3,@TH_EXTRA,@TH_ROUNDOFF,@TH_GROSSAMOUNTDISC,@TH_TDSPER," +
                                "@TH_TDSAMT,@TH_TDSROUNDOFF,@TH_AMOUNT,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid," +
                                "@Session,@SubFirm,@Firm)";
                                // Inside the transaction each line insert runs on the already open
                                // connection with no Open or Close of its own. Unlike new mode, a
                                // failure here also undoes the unmark and delete.
                                cmd = new SqlCommand(datas, con, tran);
                                // In modify mode seriesprefixone is not reset. It holds whatever
                                // was last assigned to it, which PassOneBillNo sets from TH_Prefix
                                // when it loads a bill.
                                cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixone);
                                cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateOneBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtONEBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtONEBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_PType", "");
                                cmd.Parameters.AddWithValue("@TH_Month", cmbONEMONTH.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Year", cmbONEYEAR.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_FromWP", Convert.ToDateTime(dateONEFROMWP.Text));
                                cmd.Parameters.AddWithValue("@TH_ToWP", Convert.ToDateTime(dateONETOWP.Text));
                                // The bilty date cell is parsed with Convert.ToDateTime. In this
                                // mode the grid may hold values loaded by PassOneBillNo, whose
                                // shown text must be readable in the current culture.
                                cmd.Parameters.AddWithValue("@TH_BiltyDate", Convert.ToDateTime(dgvIFFCOPCF.Rows[i].Cells[2].FormattedValue.ToString()));
                                cmd.Parameters.AddWithValue("@TH_BiltyNo", dgvIFFCOPCF.Rows[i].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_VehicleNo", dgvIFFCOPCF.Rows[i].Cells[4].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_VehicleType", dgvIFFCOPCF.Rows[i].Cells[5].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_FPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_FPartyName", txtONEFROM.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_TPartyName", txtONETO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_FLocation", dgvIFFCOPCF.Rows[i].Cells[6].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TLocation", dgvIFFCOPCF.Rows[i].Cells[7].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TMaterial", dgvIFFCOPCF.Rows[i].Cells[8].FormattedValue.ToString());
                                // In modify mode the numeric cells go in as their shown text, with
                                // no zero substitution.
                                cmd.Parameters.AddWithValue("@TH_BAGKG", dgvIFFCOPCF.Rows[i].Cells[9].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_BAG", dgvIFFCOPCF.Rows[i].Cells[10].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_Weight", dgvIFFCOPCF.Rows[i].Cells[11].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KMDIST", dgvIFFCOPCF.Rows[i].Cells[12].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattRate", dgvIFFCOPCF.Rows[i].Cells[13].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattAmt", dgvIFFCOPCF.Rows[i].Cells[14].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_LoadingRate", dgvIFFCOPCF.Rows[i].Cells[15].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_LoadingAmount", dgvIFFCOPCF.Rows[i].Cells[16].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_UnLoadingRate", dgvIFFCOPCF.Rows[i].Cells[17].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_UnLoadingAmount", dgvIFFCOPCF.Rows[i].Cells[18].FormattedValue.ToString());
                                // The gross is also passed as shown, so an empty gross cell goes
                                // in as an empty string here, where new mode would write "0".
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNT", dgvIFFCOPCF.Rows[i].Cells[19].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_EXTRAAL", cmbONEOTHCHGAL.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_EXTRALABEL3", (Convert.ToInt32(txtONEEXTRALABEL1.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEEXTRALABEL1.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_EXTRA", (Convert.ToInt32(txtONEOTHCHG.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEOTHCHG.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (Convert.ToInt32(txtONEGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEGROUNDOFF.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (Convert.ToInt32(txtONEGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEGTOTAL.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSPER", (Convert.ToInt32(txtONETDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETDSPER.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", (Convert.ToInt32(txtONETDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETDSAMT.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (Convert.ToInt32(txtONETROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETROUNDOFF.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", (Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-SOCIETY");
                                cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                // The rewritten lines get today's date as TH_AddDate and the
                                // current user as TH_Uid, because they are new rows. The
                                // receivable row below keeps its add date and records the change
                                // in TH_ModifyDate and TH_MUid.
                                cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Today);
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                cmd.ExecuteNonQuery();

                                // The challan is marked again for each line still on the bill.
                                // This restores the flags the earlier unmark step cleared.
                                string dataspvpbills = "update TELRONO_TRIPHISTORY set TH_CTB=@TH_CTB,TH_CTBNO=@TH_CTBNO,TH_CTBDate=@TH_CTBDate where TH_ChallanNo=@TH_ChallanNo and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                                // The match is the same as in new mode: the challan number from
                                // column 3, the gen type as TH_Type, and organization as sub-firm.
                                // The current bill date is written, so a changed bill date reaches
                                // every challan still on the bill.
                                cmd = new SqlCommand(dataspvpbills, con, tran);
                                cmd.Parameters.AddWithValue("@TH_CTB", "Y");
                                cmd.Parameters.AddWithValue("@TH_CTBNO", txtONEINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_CTBDate", Convert.ToDateTime(dateOneBill.Text));
                                cmd.Parameters.AddWithValue("@TH_ChallanNo", dgvIFFCOPCF.Rows[i].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Type", cmbONETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", organization);
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                cmd.ExecuteNonQuery();

                            }


                            // The connection is already open in the transaction, and HasRows is
                            // read before the reader is closed. Reading it after Close would fail.
                            string datachallanarbill = "select TH_ARReceiptNo from TELRONO_TRIPHISTORY where TH_ARReceiptNo=@TH_ARReceiptNo and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm and TH_BillType=@TH_BillType";

                            // The lookup runs on the same connection and transaction, so it sees
                            // the rows this transaction has written. It keys on the invoice number
                            // in TH_ARReceiptNo, not in TH_No.
                            cmd = new SqlCommand(datachallanarbill, con, tran);
                            cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtONEINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                            cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-SOCIETY");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            SqlDataReader dr = cmd.ExecuteReader();
                            // HasRows is true for one match or more. Two ARBILL rows under one
                            // number count the same as one, and the update below then changes
                            // both.
                            bool arbillexist = dr != null && dr.HasRows == true;
                            // The reader is closed before the next command runs, because a
                            // connection without multiple active result sets rejects a new command
                            // while a reader is open on it.
                            dr.Close();
                            // Updates the receivable row if one exists, otherwise creates it.
                            // Either way the bill ends with one ARBILL row under its number.
                            if (arbillexist)
                            {
                                // TH_Prefix and the add date/user are left as they were. Only the
                                // amounts, party, date and modify date/user change.
                                string dataupbillsarbill = "update TELRONO_TRIPHISTORY set TH_No=@TH_No,TH_Date=@TH_Date,TH_BillToId=@TH_BillToId,TH_BillToName=@TH_BillToName,TH_ROUNDOFF=@TH_ROUNDOFF,TH_TDSPER=@TH_TDSPER," +
                                "TH_TDSAMT=@TH_TDSAMT,TH_GROSSAMOUNTDISC=@TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF=@TH_TDSROUNDOFF,TH_AMOUNT=@TH_AMOUNT," +
                                "TH_DR=@TH_DR,TH_CR=@TH_CR,TH_EntryType=@TH_EntryType,TH_TripType=@TH_TripType,TH_GenType=@TH_GenType," +
                                "TH_BillType=@TH_BillType,TH_Type=@TH_Type,TH_THStatus=@TH_THStatus,TH_ModifyDate=@TH_ModifyDate,TH_MUid=@TH_MUid where TH_ARReceiptNo=@TH_ARReceiptNo and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm and TH_BillType=@TH_BillType";

                                // TH_No is set to the same invoice number the row was matched on,
                                // so TH_No and TH_ARReceiptNo stay equal.
                                cmd = new SqlCommand(dataupbillsarbill, con, tran);
                                cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateOneBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtONEBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtONEBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (Convert.ToInt32(txtONEGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEGROUNDOFF.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSPER", (Convert.ToInt32(txtONETDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETDSPER.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", (Convert.ToInt32(txtONETDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETDSAMT.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (Convert.ToInt32(txtONEGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEGTOTAL.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (Convert.ToInt32(txtONETROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETROUNDOFF.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", (Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_DR", (Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0.00m));
                                // The credit is rewritten from settamountONE as it stands now. A
                                // settled amount already stored on the row is replaced by the
                                // form's value, not added to it.
                                cmd.Parameters.AddWithValue("@TH_CR", (settamountONE));
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-SOCIETY");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                // DateTime.Today carries no time, matching how the add date is
                                // stored.
                                cmd.Parameters.AddWithValue("@TH_ModifyDate", DateTime.Today);
                                cmd.Parameters.AddWithValue("@TH_MUid", buid);
                                cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtONEINVOICENO.Text.Trim());
                                // @TH_Type fills both the SET and the WHERE clause, so the row
                                // keeps TH_Type "ARBILL".
                                cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                cmd.ExecuteNonQuery();
                            }
                            else
                            {
                                // This insert matches the new-mode receivable insert, and the row
                                // is created here only when none was found.
                                string datasarrbs = "insert into TELRONO_TRIPHISTORY" +
                                "(TH_Prefix,TH_No,TH_ARRECEIPTNO,TH_Date,TH_BillToId,TH_BillToName,TH_ROUNDOFF,TH_TDSPER," +
                                "TH_TDSAMT,TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF,TH_AMOUNT,TH_DR,TH_CR,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_UId," +
                                "Session,SubFirm,Firm)" +
                                "values(@TH_Prefix,@TH_No,@TH_ARRECEIPTNO,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_ROUNDOFF,@TH_TDSPER," +
                                "@TH_TDSAMT,@TH_GROSSAMOUNTDISC,@TH_TDSROUNDOFF,@TH_AMOUNT,@TH_DR,@TH_CR,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_UId," +
                                "@Session,@SubFirm,@Firm)";
                                // This path runs only when the lookup found no receivable row, for
                                // example one never written because a new-mode save failed after
                                // its lines. It joins the transaction like the other statements.
                                cmd = new SqlCommand(datasarrbs, con, tran);
                                cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixone);
                                cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtONEINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateOneBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtONEBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtONEBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (Convert.ToInt32(txtONEGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEGROUNDOFF.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSPER", (Convert.ToInt32(txtONETDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETDSPER.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", (Convert.ToInt32(txtONETDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETDSAMT.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (Convert.ToInt32(txtONEGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONEGTOTAL.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (Convert.ToInt32(txtONETROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETROUNDOFF.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", (Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_DR", (Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_CR", (settamountONE));
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-SOCIETY");
                                cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Today);
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                cmd.ExecuteNonQuery();
                            }
                            // Nothing written since BeginTransaction is permanent until this call,
                            // which comes only after the receivable row.
                            tran.Commit();
                            con.Close();

                            // Shown only after the commit, so it appears only when the whole
                            // rewrite succeeded.
                            MessageBox.Show("BILL UPDATED SUCCESSFULLY");
                            if (MessageBox.Show("DO YOU WANT TO PRINT ? PRESS YES", "PRINT INFO", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                GETONEPRINT();
                            }
                            dgvOneBillToList.DataSource = null;
                            dgvOneBillToList.Visible = false;
                            // The grid may be bound in modify mode. A bound DataGridView throws on
                            // Rows.Clear, so the source is detached first.
                            dgvIFFCOPCF.DataSource = null;
                            dgvIFFCOPCF.Rows.Clear();

                            // The same boxes are emptied as in the new-mode reset. The date,
                            // month, year and type combos keep the modified bill's values.
                            txtONEBILLTOID.Text = "";
                            txtONEBILLTONAME.Text = "";
                            txtONEFROM.Text = "";
                            txtONETO.Text = "";
                            txtONEEXTRALABEL1.Text = "";
                            txtONEOTHCHG.Text = "";
                            txtONEGROUNDOFF.Text = "";
                            txtONEGTOTAL.Text = "";
                            txtONETDSPER.Text = "";
                            txtONETDSAMT.Text = "";
                            txtONETROUNDOFF.Text = "";
                            txtONETAMOUNT.Text = "";
                            txtONETOTCHALLAN.Text = "";
                            txtONETOTBAG.Text = "";
                            txtONETOTWEIGHT.Text = "";
                            txtONETOTRENT.Text = "";
                            txtONETOTAMOUNT.Text = "";
                            txtONEPATH.Text = "";
                            getroundvalueONE = 0.00;
                            // In modify mode the invoice box is cleared without rebinding the
                            // series.
                            txtONEINVOICENO.Text = "";
                            cmbONEFIRM.Focus();
                        }
                    }
                }

                // Cash form. Its lines store only location, material, bags, weight and rates.
                // Bilty, vehicle and party fields are left empty, loading fields are zero, and no
                // challan is marked as billed.
                if (gunaTCIFFCO.SelectedTab == tbpIFFCOCASH)
                {
                    // The cash tab repeats the society checks against its own controls.
                    // seriesprefixtwo is cleared and GETCURRBILLSERIESBINDTWO runs before any
                    // check, and only in new mode.
                    if (rbtnTWONEW.Checked) { seriesprefixtwo = ""; GETCURRBILLSERIESBINDTWO(); }
                    if (string.IsNullOrEmpty(txtTWOINVOICENO.Text.Trim()))
                    {
                        toolTip.ToolTipTitle = "EMPTY";
                        toolTip.Show("INVOICE NO. SHOULDN'T EMPTY", txtTWOINVOICENO);
                        txtTWOINVOICENO.Focus();
                    }
                    else if (rbtnTWONEW.Checked && INVOICEEXISTTWO().Equals("Exist"))
                    {
                        // As on the society tab, the duplicate check applies only to new bills and
                        // blocks only on the exact string "Exist" from INVOICEEXISTTWO.
                        toolTip.ToolTipTitle = "EMPTY";
                        toolTip.Show("INVOICE NO. ALREADY EXIST", txtTWOINVOICENO);
                        txtTWOINVOICENO.Focus();
                    }
                    else if (string.IsNullOrEmpty(txtTWOBILLTOID.Text.Trim()))
                    {
                        toolTip.ToolTipTitle = "EMPTY";
                        toolTip.Show("BILL TO SHOULDN'T EMPTY", txtTWOBILLTOID);
                        txtTWOBILLTOID.Focus();
                    }
                    else if (BILLTOEXISTTWO().Equals("Does Not Exist"))
                    {
                        // Only "Does Not Exist" from BILLTOEXISTTWO blocks the save. The cash
                        // bill-to list is hidden and the id is selected for retyping.
                        toolTip.ToolTipTitle = "WRONG INPUT";
                        toolTip.Show("BILL TO DOESN'T EXIST", txtTWOBILLTOID);
                        dgvTwoBillToList.DataSource = null;
                        dgvTwoBillToList.Visible = false;
                        txtTWOBILLTOID.Focus();
                        txtTWOBILLTOID.Select(0, txtTWOBILLTOID.Text.Trim().ToString().Length);
                    }
                    else if (dgvIFFCOCASH.Rows.Count <= 0)
                    {
                        // The same message as on the society tab is shown, even though cash lines
                        // carry no challan number.
                        MessageBox.Show("MUST BE ONE CHALLAN IN AN INVOICE");
                    }
                    else
                    {
                        // New and modify are again separate ifs, relying on the two cash radio
                        // buttons never being checked together.
                        if (rbtnTWONEW.Checked)
                        {

                            // The cash grid columns are fixed by position: 2 from, 3 to, 4
                            // material, 5 bag kg, 6 bags, 7 weight, 8 km, 9 katt rate, 10 katt
                            // amount, 11 gross.
                            for (int i = 0; i < dgvIFFCOCASH.Rows.Count; i++)
                            {
                                // This is the same 52-column statement as for society lines, so a
                                // cash line is a full BILL row whose bilty, vehicle, party and
                                // loading columns hold fixed empty or zero values.
                                string datas = "insert into TELRONO_TRIPHISTORY" +
                                "(TH_Prefix,TH_No,TH_Date,TH_BillToId,TH_BillToName,TH_PType,TH_Month,TH_Year,TH_FromWP,TH_ToWP," +
                                "TH_BiltyDate,TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FPartyId,TH_FPartyName,TH_TPartyId,TH_TPartyName,TH_FLocation," +
                                "TH_TLocation,TH_TMaterial,TH_BAGKG,TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate," +
                                "TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount,TH_GROSSAMOUNT,TH_EXTRAAL,TH_EXTRALABEL3,TH_EXTRA,TH_ROUNDOFF,TH_GROSSAMOUNTDISC,TH_TDSPER," +
                                "TH_TDSAMT,TH_TDSROUNDOFF,TH_AMOUNT,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_Uid," +
                                "Session,SubFirm,Firm)" +
                                "values(@TH_Prefix,@TH_No,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_PType,@TH_Month,@TH_Year,@TH_FromWP,@TH_ToWP," +
                                "@TH_BiltyDate,@TH_BiltyNo,@TH_VehicleNo,@TH_VehicleType,@TH_FPartyId,@TH_FPartyName,@TH_TPartyId,@TH_TPartyName,@TH_FLocation," +
                                "@TH_TLocation,@TH_TMaterial,@TH_BAGKG,@TH_BAG,@TH_Weight,@TH_KMDIST,@TH_KattRate,@TH_KattAmt,@TH_LoadingRate," +
                                "@TH_LoadingAmount,@TH_UnLoadingRate,@TH_UnLoadingAmount,@TH_GROSSAMOUNT,@TH_EXTRAAL,@TH_EXTRALABEL3,@TH_EXTRA,@TH_ROUNDOFF,@TH_GROSSAMOUNTDISC,@TH_TDSPER," +
                                "@TH_TDSAMT,@TH_TDSROUNDOFF,@TH_AMOUNT,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid," +
                                "@Session,@SubFirm,@Firm)";
                                // As in society new mode, each line opens and closes the
                                // connection on its own with no transaction, so a failure on one
                                // line leaves the earlier lines written.
                                cmd = new SqlCommand(datas, con);
                                // seriesprefixtwo was cleared above and then set, if at all, by
                                // GETCURRBILLSERIESBINDTWO. The cash tab keeps its prefix apart
                                // from the society one.
                                cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixtwo);
                                cmd.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                                // The cash tab has its own bill date and working-period pickers.
                                // Each is parsed with the current culture for every line, and an
                                // unreadable date throws before the first line is written.
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateTwoBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtTWOBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtTWOBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_PType", "");
                                cmd.Parameters.AddWithValue("@TH_Month", cmbTWOMONTH.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Year", cmbTWOYEAR.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_FromWP", Convert.ToDateTime(dateTWOFROMWP.Text));
                                cmd.Parameters.AddWithValue("@TH_ToWP", Convert.ToDateTime(dateTWOTOWP.Text));
                                // There is no bilty on a cash line, so the date is sent as SQL
                                // NULL rather than a parsed value.
                                cmd.Parameters.AddWithValue("@TH_BiltyDate", DBNull.Value);
                                // With TH_BiltyNo empty there is no challan number to stamp, so no
                                // update follows the cash insert.
                                cmd.Parameters.AddWithValue("@TH_BiltyNo", "");
                                cmd.Parameters.AddWithValue("@TH_VehicleNo", "");
                                cmd.Parameters.AddWithValue("@TH_VehicleType", "");
                                cmd.Parameters.AddWithValue("@TH_FPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_FPartyName", "");
                                cmd.Parameters.AddWithValue("@TH_TPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_TPartyName", "");
                                // From location through katt amount sit four columns earlier than
                                // in the society grid. For example, material is column 4 here
                                // against column 8 there.
                                cmd.Parameters.AddWithValue("@TH_FLocation", dgvIFFCOCASH.Rows[i].Cells[2].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TLocation", dgvIFFCOCASH.Rows[i].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TMaterial", dgvIFFCOCASH.Rows[i].Cells[4].FormattedValue.ToString());
                                // The cash branch has no zero substitution in either mode, so an
                                // empty cell is sent as an empty string. The values are strings,
                                // and any conversion to the column's type happens in SQL Server.
                                cmd.Parameters.AddWithValue("@TH_BAGKG", dgvIFFCOCASH.Rows[i].Cells[5].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_BAG", dgvIFFCOCASH.Rows[i].Cells[6].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_Weight", dgvIFFCOCASH.Rows[i].Cells[7].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KMDIST", dgvIFFCOCASH.Rows[i].Cells[8].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattRate", dgvIFFCOCASH.Rows[i].Cells[9].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattAmt", dgvIFFCOCASH.Rows[i].Cells[10].FormattedValue.ToString());
                                // The loading and unloading values are sent as integer 0 because
                                // the cash grid has no such columns.
                                cmd.Parameters.AddWithValue("@TH_LoadingRate", 0);
                                cmd.Parameters.AddWithValue("@TH_LoadingAmount", 0);
                                cmd.Parameters.AddWithValue("@TH_UnLoadingRate", 0);
                                cmd.Parameters.AddWithValue("@TH_UnLoadingAmount", 0);
                                // Column 11 holds the line gross. With no loading columns, it sits
                                // right after the katt amount in column 10.
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNT", dgvIFFCOCASH.Rows[i].Cells[11].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_EXTRAAL", cmbTWOOTHCHGAL.Text.Trim());
                                // These are read from the cash tab's own boxes with the same
                                // empty-to-0.00m rule as the society lines.
                                cmd.Parameters.AddWithValue("@TH_EXTRALABEL3", (Convert.ToInt32(txtTWOEXTRALABEL1.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOEXTRALABEL1.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_EXTRA", (Convert.ToInt32(txtTWOOTHCHG.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOOTHCHG.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (Convert.ToInt32(txtTWOGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOGROUNDOFF.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (Convert.ToInt32(txtTWOGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOGTOTAL.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSPER", (Convert.ToInt32(txtTWOTDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTDSPER.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", (Convert.ToInt32(txtTWOTDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTDSAMT.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (Convert.ToInt32(txtTWOTROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTROUNDOFF.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", (Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                                // "IFFCO-CASH" keeps these rows apart from society bills that
                                // share the same invoice number and scope in the modify-mode
                                // delete and lookup.
                                cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-CASH");
                                cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Today);
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                cmd.Parameters.AddWithValue("@Session", session);
                                // Lines are scoped to the sub-firm in cmbTWOFIRM. With no challan
                                // update, the society branch's match on organization as sub-firm
                                // does not arise here.
                                cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                con.Open();
                                cmd.ExecuteNonQuery();
                                con.Close();

                            }

                            // One receivable row for the cash bill. TH_DR comes from txtTWOTAMOUNT
                            // and TH_CR from settamountTWO.
                            string datasarrbs = "insert into TELRONO_TRIPHISTORY" +
                                "(TH_Prefix,TH_No,TH_ARRECEIPTNO,TH_Date,TH_BillToId,TH_BillToName,TH_ROUNDOFF,TH_TDSPER," +
                                "TH_TDSAMT,TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF,TH_AMOUNT,TH_DR,TH_CR,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_UId," +
                                "Session,SubFirm,Firm)" +
                                "values(@TH_Prefix,@TH_No,@TH_ARRECEIPTNO,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_ROUNDOFF,@TH_TDSPER," +
                                "@TH_TDSAMT,@TH_GROSSAMOUNTDISC,@TH_TDSROUNDOFF,@TH_AMOUNT,@TH_DR,@TH_CR,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_UId," +
                                "@Session,@SubFirm,@Firm)";
                            // Written once after all lines, with TH_ARReceiptNo set to the invoice
                            // number as on the society tab. If it fails, the cash lines stay
                            // without a receivable row until a modify save creates one.
                            cmd = new SqlCommand(datasarrbs, con);
                            cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixtwo);
                            cmd.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtTWOINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateTwoBill.Text));
                            cmd.Parameters.AddWithValue("@TH_BillToId", txtTWOBILLTOID.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillToName", txtTWOBILLTONAME.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (Convert.ToInt32(txtTWOGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOGROUNDOFF.Text.Trim()) : 0.00m));
                            cmd.Parameters.AddWithValue("@TH_TDSPER", (Convert.ToInt32(txtTWOTDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTDSPER.Text.Trim()) : 0.00m));
                            cmd.Parameters.AddWithValue("@TH_TDSAMT", (Convert.ToInt32(txtTWOTDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTDSAMT.Text.Trim()) : 0.00m));
                            cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (Convert.ToInt32(txtTWOGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOGTOTAL.Text.Trim()) : 0.00m));
                            cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (Convert.ToInt32(txtTWOTROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTROUNDOFF.Text.Trim()) : 0.00m));
                            cmd.Parameters.AddWithValue("@TH_AMOUNT", (Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0.00m));
                            cmd.Parameters.AddWithValue("@TH_DR", (Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0.00m));
                            // settamountTWO is a form-level value not set in this method. Whatever
                            // it holds at save time becomes the credit.
                            cmd.Parameters.AddWithValue("@TH_CR", (settamountTWO));
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-CASH");
                            cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                            cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                            cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Today);
                            cmd.Parameters.AddWithValue("@TH_Uid", buid);
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();

                            MessageBox.Show("BILL SAVED SUCCESSFULLY");
                            if (MessageBox.Show("DO YOU WANT TO PRINT ? PRESS YES", "PRINT INFO", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                // GETTWOPRINT runs while the cash grid and boxes still hold the
                                // saved bill.
                                GETTWOPRINT();
                            }
                            // The cash tab has four lookup lists, for bill-to, material, from
                            // location and to location. All of them are unbound and hidden so none
                            // stays open over the next bill.
                            dgvTwoBillToList.DataSource = null;
                            dgvTwoBillToList.Visible = false;
                            dgvTwoMaterialList.DataSource = null;
                            dgvTwoMaterialList.Visible = false;
                            dgvTwoFromLocation.DataSource = null;
                            dgvTwoFromLocation.Visible = false;
                            dgvTwoToLocation.DataSource = null;
                            dgvTwoToLocation.Visible = false;
                            dgvIFFCOCASH.Rows.Clear();
                            // The cash reset empties the source and destination boxes; this tab
                            // has no from, to, rent or path boxes. The dates, month, year, type
                            // combos and firm combo keep their values.
                            txtTWOBILLTOID.Text = "";
                            txtTWOBILLTONAME.Text = "";
                            txtTWOEXTRALABEL1.Text = "";
                            txtTWOOTHCHG.Text = "";
                            txtTWOGROUNDOFF.Text = "";
                            txtTWOGTOTAL.Text = "";
                            txtTWOTDSPER.Text = "";
                            txtTWOTDSAMT.Text = "";
                            txtTWOTROUNDOFF.Text = "";
                            txtTWOTAMOUNT.Text = "";
                            txtTWOTOTCHALLAN.Text = "";
                            txtTWOTOTBAG.Text = "";
                            txtTWOTOTWEIGHT.Text = "";
                            txtTWOSOURCE.Text = "";
                            txtTWODESTINATION.Text = "";
                            txtTWOTOTAMOUNT.Text = "";
                            // Resets the cash tab's carried rounding so the next cash bill starts
                            // from zero.
                            getroundvalueTWO = 0.00;
                            txtTWOINVOICENO.Text = "";
                            // The next cash series is bound only after a new bill.
                            GETBILLSERIESBINDTWO();
                            cmbTWOFIRM.Focus();
                        }
                        if (rbtnTWOMODIFY.Checked)
                        {

                            // Cash lines never mark challans, so modify mode deletes and
                            // re-inserts the lines with no unmark step, in one transaction as in
                            // the society branch. The ARBILL row is kept for the update below.
                            string datadelete = "delete from TELRONO_TRIPHISTORY where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            // The connection opens once for the whole rewrite, and the transaction
                            // starts before the delete, so the delete and all re-inserts succeed
                            // or fail together.
                            con.Open();
                            SqlTransaction tran = con.BeginTransaction();
                            // The delete key has bill type "IFFCO-CASH" and TH_Type "BILL", so
                            // society lines and the cash ARBILL row under the same number are not
                            // touched.
                            cmd = new SqlCommand(datadelete, con, tran);
                            cmd.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-CASH");
                            cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            cmd.ExecuteNonQuery();



                            // Lines are re-inserted from the grid as it stands, so added or
                            // removed cash lines are reflected. Every command here carries tran.
                            for (int i = 0; i < dgvIFFCOCASH.Rows.Count; i++)
                            {
                                string datas = "insert into TELRONO_TRIPHISTORY" +
                                "(TH_Prefix,TH_No,TH_Date,TH_BillToId,TH_BillToName,TH_PType,TH_Month,TH_Year,TH_FromWP,TH_ToWP," +
                                "TH_BiltyDate,TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FPartyId,TH_FPartyName,TH_TPartyId,TH_TPartyName,TH_FLocation," +
                                "TH_TLocation,TH_TMaterial,TH_BAGKG,TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate," +
                                "TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount,TH_GROSSAMOUNT,TH_EXTRAAL,TH_EXTRALABEL3,TH_EXTRA,TH_ROUNDOFF,TH_GROSSAMOUNTDISC,TH_TDSPER," +
                                "TH_TDSAMT,TH_TDSROUNDOFF,TH_AMOUNT,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_Uid," +
                                "Session,SubFirm,Firm)" +
                                "values(@TH_Prefix,@TH_No,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_PType,@TH_Month,@TH_Year,@TH_FromWP,@TH_ToWP," +
                                "@TH_BiltyDate,@TH_BiltyNo,@TH_VehicleNo,@TH_VehicleType,@TH_FPartyId,@TH_FPartyName,@TH_TPartyId,@TH_TPartyName,@TH_FLocation," +
                                "@TH_TLocation,@TH_TMaterial,@TH_BAGKG,@TH_BAG,@TH_Weight,@TH_KMDIST,@TH_KattRate,@TH_KattAmt,@TH_LoadingRate," +
                                "@TH_LoadingAmount,@TH_UnLoadingRate,@TH_UnLoadingAmount,@TH_GROSSAMOUNT,@TH_EXTRAAL,@TH_EXTRALABEL3,@TH_EXTRA,@TH_ROUNDOFF,@TH_GROSSAMOUNTDISC,@TH_TDSPER," +
                                "@TH_TDSAMT,@TH_TDSROUNDOFF,@TH_AMOUNT,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid," +
                                "@Session,@SubFirm,@Firm)";
                                cmd = new SqlCommand(datas, con, tran);
                                // seriesprefixtwo is not reset in modify mode, so the rewritten
                                // lines carry whatever prefix it holds at save time.
                                cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixtwo);
                                cmd.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateTwoBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtTWOBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtTWOBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_PType", "");
                                cmd.Parameters.AddWithValue("@TH_Month", cmbTWOMONTH.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Year", cmbTWOYEAR.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_FromWP", Convert.ToDateTime(dateTWOFROMWP.Text));
                                cmd.Parameters.AddWithValue("@TH_ToWP", Convert.ToDateTime(dateTWOTOWP.Text));
                                cmd.Parameters.AddWithValue("@TH_BiltyDate", DBNull.Value);
                                cmd.Parameters.AddWithValue("@TH_BiltyNo", "");
                                cmd.Parameters.AddWithValue("@TH_VehicleNo", "");
                                cmd.Parameters.AddWithValue("@TH_VehicleType", "");
                                cmd.Parameters.AddWithValue("@TH_FPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_FPartyName", "");
                                cmd.Parameters.AddWithValue("@TH_TPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_TPartyName", "");
                                cmd.Parameters.AddWithValue("@TH_FLocation", dgvIFFCOCASH.Rows[i].Cells[2].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TLocation", dgvIFFCOCASH.Rows[i].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_TMaterial", dgvIFFCOCASH.Rows[i].Cells[4].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_BAGKG", dgvIFFCOCASH.Rows[i].Cells[5].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_BAG", dgvIFFCOCASH.Rows[i].Cells[6].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_Weight", dgvIFFCOCASH.Rows[i].Cells[7].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KMDIST", dgvIFFCOCASH.Rows[i].Cells[8].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattRate", dgvIFFCOCASH.Rows[i].Cells[9].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_KattAmt", dgvIFFCOCASH.Rows[i].Cells[10].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_LoadingRate", 0);
                                cmd.Parameters.AddWithValue("@TH_LoadingAmount", 0);
                                cmd.Parameters.AddWithValue("@TH_UnLoadingRate", 0);
                                cmd.Parameters.AddWithValue("@TH_UnLoadingAmount", 0);
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNT", dgvIFFCOCASH.Rows[i].Cells[11].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_EXTRAAL", cmbTWOOTHCHGAL.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_EXTRALABEL3", (Convert.ToInt32(txtTWOEXTRALABEL1.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOEXTRALABEL1.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_EXTRA", (Convert.ToInt32(txtTWOOTHCHG.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOOTHCHG.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (Convert.ToInt32(txtTWOGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOGROUNDOFF.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (Convert.ToInt32(txtTWOGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOGTOTAL.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSPER", (Convert.ToInt32(txtTWOTDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTDSPER.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", (Convert.ToInt32(txtTWOTDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTDSAMT.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (Convert.ToInt32(txtTWOTROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTROUNDOFF.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", (Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-CASH");
                                cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                // As on the society tab, re-inserted lines get today's date and
                                // the current user as their add date and user. The receivable row
                                // below records the change in its modify columns instead.
                                cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Today);
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                cmd.ExecuteNonQuery();

                            }


                            // HasRows is read before the reader is closed, as in the society
                            // branch.
                            string datachallanarbill = "select TH_ARReceiptNo from TELRONO_TRIPHISTORY where TH_ARReceiptNo=@TH_ARReceiptNo and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm and TH_BillType=@TH_BillType";

                            // The lookup is scoped by "IFFCO-CASH", the invoice number in
                            // TH_ARReceiptNo and the cash sub-firm, so a society receivable under
                            // the same number is never picked up here.
                            cmd = new SqlCommand(datachallanarbill, con, tran);
                            cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtTWOINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                            cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-CASH");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            SqlDataReader dr = cmd.ExecuteReader();
                            // More than one match counts the same as one, and the update below
                            // would then change every matching row.
                            bool arbillexist = dr != null && dr.HasRows == true;
                            dr.Close();
                            if (arbillexist)
                            {
                                // @TH_Type fills both the SET and the WHERE clause, so the row
                                // stays "ARBILL". TH_Prefix is left as it was.
                                string dataupbillsarbill = "update TELRONO_TRIPHISTORY set TH_No=@TH_No,TH_Date=@TH_Date,TH_BillToId=@TH_BillToId,TH_BillToName=@TH_BillToName,TH_ROUNDOFF=@TH_ROUNDOFF,TH_TDSPER=@TH_TDSPER," +
                                "TH_TDSAMT=@TH_TDSAMT,TH_GROSSAMOUNTDISC=@TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF=@TH_TDSROUNDOFF,TH_AMOUNT=@TH_AMOUNT," +
                                "TH_DR=@TH_DR,TH_CR=@TH_CR,TH_EntryType=@TH_EntryType,TH_TripType=@TH_TripType,TH_GenType=@TH_GenType," +
                                "TH_BillType=@TH_BillType,TH_Type=@TH_Type,TH_THStatus=@TH_THStatus,TH_ModifyDate=@TH_ModifyDate,TH_MUid=@TH_MUid where TH_ARReceiptNo=@TH_ARReceiptNo and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm and TH_BillType=@TH_BillType";

                                // The amounts are rewritten from the cash boxes. TH_UId and
                                // TH_AddDate are not in the SET list and keep their original
                                // values.
                                cmd = new SqlCommand(dataupbillsarbill, con, tran);
                                cmd.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateTwoBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtTWOBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtTWOBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (Convert.ToInt32(txtTWOGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOGROUNDOFF.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSPER", (Convert.ToInt32(txtTWOTDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTDSPER.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", (Convert.ToInt32(txtTWOTDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTDSAMT.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (Convert.ToInt32(txtTWOGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOGTOTAL.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (Convert.ToInt32(txtTWOTROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTROUNDOFF.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", (Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_DR", (Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0.00m));
                                // The credit is replaced by settamountTWO, not added to the stored
                                // value.
                                cmd.Parameters.AddWithValue("@TH_CR", (settamountTWO));
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-CASH");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                cmd.Parameters.AddWithValue("@TH_ModifyDate", DateTime.Today);
                                cmd.Parameters.AddWithValue("@TH_MUid", buid);
                                cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtTWOINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                cmd.ExecuteNonQuery();
                            }
                            else
                            {
                                string datasarrb = "insert into TELRONO_TRIPHISTORY" +
                                "(TH_Prefix,TH_No,TH_ARRECEIPTNO,TH_Date,TH_BillToId,TH_BillToName,TH_ROUNDOFF,TH_TDSPER," +
                                "TH_TDSAMT,TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF,TH_AMOUNT,TH_DR,TH_CR,TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_UId," +
                                "Session,SubFirm,Firm)" +
                                "values(@TH_Prefix,@TH_No,@TH_ARRECEIPTNO,@TH_Date,@TH_BillToId,@TH_BillToName,@TH_ROUNDOFF,@TH_TDSPER," +
                                "@TH_TDSAMT,@TH_GROSSAMOUNTDISC,@TH_TDSROUNDOFF,@TH_AMOUNT,@TH_DR,@TH_CR,@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_UId," +
                                "@Session,@SubFirm,@Firm)";
                                // Runs only when no cash receivable row was found, inside the same
                                // transaction. It is the same insert as in cash new mode.
                                cmd = new SqlCommand(datasarrb, con, tran);
                                cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixtwo);
                                cmd.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtTWOINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(dateTwoBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtTWOBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtTWOBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (Convert.ToInt32(txtTWOGROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOGROUNDOFF.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSPER", (Convert.ToInt32(txtTWOTDSPER.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTDSPER.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", (Convert.ToInt32(txtTWOTDSAMT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTDSAMT.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (Convert.ToInt32(txtTWOGTOTAL.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOGTOTAL.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (Convert.ToInt32(txtTWOTROUNDOFF.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTROUNDOFF.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", (Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_DR", (Convert.ToInt32(txtTWOTAMOUNT.Text.Trim().Length) > 0 ? Convert.ToDecimal(txtTWOTAMOUNT.Text.Trim()) : 0.00m));
                                cmd.Parameters.AddWithValue("@TH_CR", (settamountTWO));
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-CASH");
                                cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                cmd.Parameters.AddWithValue("@TH_AddDate", DateTime.Today);
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                cmd.ExecuteNonQuery();
                            }

                            // The commit comes after the receivable row; until then, nothing
                            // written since BeginTransaction is permanent.
                            tran.Commit();
                            con.Close();
                            // Shown only after a successful commit.
                            MessageBox.Show("BILL UPDATED SUCCESSFULLY");
                            if (MessageBox.Show("DO YOU WANT TO PRINT ? PRESS YES", "PRINT INFO", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                GETTWOPRINT();
                            }
                            dgvTwoBillToList.DataSource = null;
                            dgvTwoBillToList.Visible = false;
                            dgvTwoMaterialList.DataSource = null;
                            dgvTwoMaterialList.Visible = false;
                            dgvTwoFromLocation.DataSource = null;
                            dgvTwoFromLocation.Visible = false;
                            dgvTwoToLocation.DataSource = null;
                            dgvTwoToLocation.Visible = false;
                            // The cash grid may be bound when editing, so it is unbound before
                            // Rows.Clear.
                            dgvIFFCOCASH.DataSource = null;
                            dgvIFFCOCASH.Rows.Clear();
                            // The cash modify reset empties the same boxes as cash new mode but
                            // does not rebind the series.
                            txtTWOBILLTOID.Text = "";
                            txtTWOBILLTONAME.Text = "";
                            txtTWOEXTRALABEL1.Text = "";
                            txtTWOOTHCHG.Text = "";
                            txtTWOGROUNDOFF.Text = "";
                            txtTWOGTOTAL.Text = "";
                            txtTWOTDSPER.Text = "";
                            txtTWOTDSAMT.Text = "";
                            txtTWOTROUNDOFF.Text = "";
                            txtTWOTAMOUNT.Text = "";
                            txtTWOTOTCHALLAN.Text = "";
                            txtTWOTOTBAG.Text = "";
                            txtTWOTOTWEIGHT.Text = "";
                            txtTWOSOURCE.Text = "";
                            txtTWODESTINATION.Text = "";
                            txtTWOTOTAMOUNT.Text = "";
                            getroundvalueTWO = 0.00;
                            txtTWOINVOICENO.Text = "";
                            cmbTWOFIRM.Focus();
                        }
                    }
                }



            }
            catch (SqlException ex)
            {
                // Shows the full exception text. Rows already written before the failure stay in
                // the table, except in modify mode, whose transaction is rolled back.
                MessageBox.Show(ex.ToString());
            }

            catch (Exception ex)
            {
                // Catches everything else, such as a FormatException from a date or decimal parse.
                // Like the SqlException catch, it shows the full text and changes no form field.
                MessageBox.Show(ex.ToString());
            }
            finally { con.Close(); }
        }
    }
}
