/*
 * Writes a cash bill from either of the form's two tabs into PCSNP_TRIPHISTORY when the save
 * button is clicked. The selected tab and its New or Modify radio pick the branch, and header
 * checks run first in a fixed order; only a form that passes them reaches the database. Each
 * branch inserts one BILL row per grid row and then one ARBILL summary row, and the challan tab
 * also sets or clears the billed flag on the challans it lists. All branches share the connection
 * field con, the command field cmd and the fields session, organization and buid. Each ends by
 * offering a print and clearing the tab.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Speech.Recognition;
using System.Windows.Forms;
using ClosedXML.Excel;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Guna.UI2.AnimatorNS;
using Guna.UI2.WinForms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.qrcode;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using Microsoft.Win32;
namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLCASH : System.Windows.Forms.Form
    {
        #region SAVE-AND-UPDATE-&-PRINT-BUTTON

        /// <summary>
        /// Handles the save button for both tabs. The branch taken depends on the selected tab page
        /// and on which of that tab's New and Modify radios is checked. If the form is valid but
        /// neither radio is checked, the handler writes nothing and shows nothing. Everything runs
        /// on the UI thread, so the form does not respond until the last command and message box
        /// have returned.
        /// </summary>
        private void btnSAVE_Click(object sender, EventArgs e)
        {
            // One try wraps both tabs. Any exception, whether from parsing a date or amount, from
            // a query or from a print routine, skips the rest of the branch. That includes the
            // success message and the clearing; control goes to the catch blocks and then to
            // finally.
            try
            {
                #region BILLFROMCHALLAN

                // Only one tab can be selected, so at most one of the two branches below runs per
                // click, even though the second is a separate if rather than an else-if.
                if (gunaTCCASH.SelectedTab == tbpCASHRENT)//GENERATEBILLFROMCHALLAN
                {
                    #region VALIDATION

                    // In New mode the number the bill takes is fetched before the checks, so the
                    // duplicate check tests the number that is saved. The prefix is reset first,
                    // so a prefix left over from an earlier save is never written.
                    if (rbtnONENEW.Checked == true) { this.seriesprefixone = ""; this.GETCURRBILLSERIESBINDONE(); }
                    // The checks form an else-if chain, so only the first failing rule is reported
                    // and nothing is written to the database until every check passes.
                    if (string.IsNullOrEmpty(txtONEINVOICENO.Text.Trim()))
                    {
                        // The shared toolTip gets its title set before each Show. One instance
                        // serves every message on both tabs and would otherwise keep the title of
                        // the last message shown.
                        toolTip.ToolTipTitle = "EMPTY";
                        // Show anchors the balloon to the invoice box, so the message appears
                        // beside the field that failed rather than in a dialog the user must
                        // dismiss.
                        toolTip.Show("INVOICE NO. SHOULDN'T EMPTY", txtONEINVOICENO);
                        // Focus goes to the failing field so the user can type at once. The chain
                        // stops here, and none of the later checks run on this click.
                        txtONEINVOICENO.Focus();
                    }
                    else if (rbtnONENEW.Checked == true && !INVOICEEXISTONE().Equals("Does Not Exist"))
                    {
                        toolTip.ToolTipTitle = "EMPTY";
                        // The duplicate check runs only in New mode. In Modify mode the number
                        // must already exist, because the bill is rewritten under it. Any text
                        // INVOICEEXISTONE returns other than exactly 'Does Not Exist' is treated
                        // as a duplicate.
                        toolTip.Show("INVOICE NO. ALREADY EXIST", txtONEINVOICENO);
                        // Focus returns to the invoice box so a different number can be entered.
                        txtONEINVOICENO.Focus();
                    }
                    else if (string.IsNullOrEmpty(txtONEBILLTOID.Text.Trim()))
                    {
                        toolTip.ToolTipTitle = "EMPTY";
                        // An empty bill-to id is reported before the lookup below, so
                        // BILLTOEXISTONE is never asked about blank text.
                        toolTip.Show("BILL TO SHOULDN'T EMPTY", txtONEBILLTOID);
                        txtONEBILLTOID.Focus();
                    }
                    else if (!BILLTOEXISTONE().Equals("Exist"))
                    {
                        toolTip.ToolTipTitle = "WRONG INPUT";
                        // Only the exact text 'Exist' passes. Any other return value from
                        // BILLTOEXISTONE, including the same word in other casing, counts as an
                        // unknown bill-to party.
                        toolTip.Show("BILL TO DOESN'T EXIST", txtONEBILLTOID);
                        dgvOneBillToList.DataSource = null;
                        // The lookup grid is emptied and hidden, and the wrong id is selected so
                        // the user can type over it in one go.
                        dgvOneBillToList.Visible = false; txtONEBILLTOID.Focus(); txtONEBILLTOID.Select(0, txtONEBILLTOID.Text.Trim().ToString().Length);
                    }
                    else if (dgvCASHRENT.Rows.Count <= 0)
                    {
                        // This check is reached only after all header checks pass. A message box
                        // is used instead of a tooltip, since no single field is at fault. With
                        // Rows.Count at 0 the save stops and the form keeps its entries.
                        System.Windows.Forms.MessageBox.Show("MUST BE ONE CHALLAN IN AN INVOICE");
                    }
                    else
                    {
                        #endregion VALIDATION

                        #region NEW

                        // New mode writes the bill under the number in the invoice box, which
                        // validation has just checked as unused. The Modify block below is a
                        // separate if and rewrites an existing bill under the number in the box.
                        if (rbtnONENEW.Checked == true)//NEW
                        {
                            #region INSERTPARTIAL

                            // Each grid row becomes one BILL line and then marks its source
                            // challan as billed. Every command runs on one open connection
                            // inside a transaction that is committed after the ARBILL row. If row
                            // n fails, nothing of this bill stays in the database.
                            con.Open();
                            // The transaction belongs to con. While it is open, SqlClient refuses
                            // to run a command on this connection unless the command carries the
                            // same transaction, so every command down to the commit is created
                            // with tranone.
                            SqlTransaction tranone = con.BeginTransaction();
                            // For a grid of 3 rows this loop runs 6 commands, an insert and a
                            // challan update per row. The ARBILL insert after it makes 7, all in
                            // one transaction.
                            for (int i = 0; i < dgvCASHRENT.Rows.Count; i++)
                            {
                                // A BILL line repeats the invoice-level totals (extra charges,
                                // round-off, TDS, net amount) on every row. Totals computed across
                                // lines must therefore not sum these columns, or a three-row bill
                                // would count its net amount three times.
                                string insertpartial = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_Date,TH_BillToId,TH_BillToName,TH_PType," +
                                       "TH_Month,TH_Year,TH_FromWP,TH_ToWP,TH_BiltyDate,TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FPartyId,TH_FPartyName," +
                                       "TH_TPartyId,TH_TPartyName,TH_FLocation,TH_TLocation,TH_TMaterial,TH_BAGKG," +
                                       "TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount,TH_GROSSAMOUNT," +
                                       "TH_EXTRAAL,TH_EXTRALABEL3,TH_EXTRA,TH_ROUNDOFF,TH_GROSSAMOUNTDISC,TH_TDSPER,TH_TDSAMT,TH_TDSROUNDOFF,TH_AMOUNT," +
                                       "TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type," +
                                       "TH_THStatus,TH_AddDate,TH_Uid,Session,SubFirm,Firm)values(@TH_Prefix,@TH_No,@TH_Date,@TH_BillToId,@TH_BillToName," +
                                       "@TH_PType,@TH_Month,@TH_Year,@TH_FromWP,@TH_ToWP,@TH_BiltyDate,@TH_BiltyNo,@TH_VehicleNo,@TH_VehicleType,@TH_FPartyId,@TH_FPartyName,@TH_TPartyId,@TH_TPartyName,@TH_FLocation,@TH_TLocation,@TH_TMaterial,@TH_BAGKG,@TH_BAG,@TH_Weight,@TH_KMDIST,@TH_KattRate,@TH_KattAmt,@TH_LoadingRate,@TH_LoadingAmount,@TH_UnLoadingRate,@TH_UnLoadingAmount,@TH_GROSSAMOUNT,@TH_EXTRAAL,@TH_EXTRALABEL3,@TH_EXTRA,@TH_ROUNDOFF,@TH_GROSSAMOUNTDISC,@TH_TDSPER,@TH_TDSAMT,@TH_TDSROUNDOFF,@TH_AMOUNT," +
                                       "@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid,@Session,@SubFirm,@Firm)";
                                // A new SqlCommand is built for each row and stored in the shared
                                // cmd field, so the parameters of the previous row never carry
                                // over.
                                cmd = new SqlCommand(insertpartial, con, tranone);
                                // seriesprefixone was set to empty before validation called
                                // GETCURRBILLSERIESBINDONE. Every line and the ARBILL row are
                                // therefore written with whatever prefix that call left in the
                                // field.
                                cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixone);
                                // The trimmed invoice number goes into TH_No on each line, and the
                                // flag update below stores the same trimmed text in the challan's
                                // TH_CTBNO.
                                cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                                // Convert.ToDateTime parses the picker text with the current
                                // culture. A format change in the picker must stay parseable under
                                // that culture, or the save throws before anything is written.
                                cmd.Parameters.AddWithValue("@TH_Date", System.Convert.ToDateTime(dateOneBill.Text));
                                // The bill-to id is stored trimmed, as typed; it passed the
                                // BILLTOEXISTONE check just before.
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtONEBILLTOID.Text.Trim());
                                // The bill-to name is taken from its box as shown; only the id was
                                // checked against the lookup.
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtONEBILLTONAME.Text.Trim());
                                // TH_PType is written as an empty string rather than NULL, on
                                // every line of both tabs.
                                cmd.Parameters.AddWithValue("@TH_PType", "");
                                // Month and year are stored as the combo's text, not as numbers,
                                // so the value is whatever the combo shows at the moment of
                                // saving.
                                cmd.Parameters.AddWithValue("@TH_Month", cmbONEMONTH.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Year", cmbONEYEAR.Text.Trim());
                                // Both TH_FromWP and TH_ToWP are stored as NULL on every line
                                // written by this handler.
                                cmd.Parameters.AddWithValue("@TH_FromWP", DBNull.Value);
                                cmd.Parameters.AddWithValue("@TH_ToWP", DBNull.Value);
                                // Grid cells are read by column position. Columns 2 to 19 must
                                // keep this order, because moving a column in the designer
                                // silently shifts values into the wrong fields.
                                cmd.Parameters.AddWithValue("@TH_BiltyDate", System.Convert.ToDateTime(dgvCASHRENT.Rows[i].Cells[2].FormattedValue.ToString()));
                                // Cell 3 holds the challan number. It is stored as TH_BiltyNo
                                // here, and the flag update below and the modify-mode unflag
                                // subquery both match on it.
                                cmd.Parameters.AddWithValue("@TH_BiltyNo", dgvCASHRENT.Rows[i].Cells[3].FormattedValue.ToString());//challanno
                                // FormattedValue gives the cell's display text, not its underlying
                                // value, so the vehicle number is stored exactly as the grid shows
                                // it.
                                cmd.Parameters.AddWithValue("@TH_VehicleNo", dgvCASHRENT.Rows[i].Cells[4].FormattedValue.ToString());//lorryno
                                cmd.Parameters.AddWithValue("@TH_VehicleType", dgvCASHRENT.Rows[i].Cells[5].FormattedValue.ToString());//vehicletype
                                // Party ids are written empty and only the typed names are kept,
                                // because cash bills take free-text from and to names instead of
                                // master records.
                                cmd.Parameters.AddWithValue("@TH_FPartyId", "");
                                // The typed from and to names come from the header boxes, so every
                                // line of one bill carries the same pair.
                                cmd.Parameters.AddWithValue("@TH_FPartyName", txtONEFROM.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_TPartyName", txtONETO.Text.Trim());
                                // Cells 6 and 7 hold each row's own from and to locations, which
                                // can differ from line to line, unlike the header names above.
                                cmd.Parameters.AddWithValue("@TH_FLocation", dgvCASHRENT.Rows[i].Cells[6].FormattedValue.ToString());//from
                                cmd.Parameters.AddWithValue("@TH_TLocation", dgvCASHRENT.Rows[i].Cells[7].FormattedValue.ToString());//to
                                cmd.Parameters.AddWithValue("@TH_TMaterial", dgvCASHRENT.Rows[i].Cells[8].FormattedValue.ToString());//material
                                // Numeric cells are passed as their formatted strings, so SQL
                                // Server converts them to the column types. A display format with
                                // thousands separators or a currency sign can make that conversion
                                // fail.
                                cmd.Parameters.AddWithValue("@TH_BAGKG", dgvCASHRENT.Rows[i].Cells[9].FormattedValue.ToString());//bagkg
                                cmd.Parameters.AddWithValue("@TH_BAG", dgvCASHRENT.Rows[i].Cells[10].FormattedValue.ToString());//default1
                                cmd.Parameters.AddWithValue("@TH_Weight", dgvCASHRENT.Rows[i].Cells[11].FormattedValue.ToString());//weight
                                cmd.Parameters.AddWithValue("@TH_KMDIST", dgvCASHRENT.Rows[i].Cells[12].FormattedValue.ToString());//km
                                cmd.Parameters.AddWithValue("@TH_KattRate", dgvCASHRENT.Rows[i].Cells[13].FormattedValue.ToString());//katrate
                                cmd.Parameters.AddWithValue("@TH_KattAmt", dgvCASHRENT.Rows[i].Cells[14].FormattedValue.ToString());//kattamount
                                cmd.Parameters.AddWithValue("@TH_LoadingRate", dgvCASHRENT.Rows[i].Cells[15].FormattedValue.ToString());//loadingrate
                                cmd.Parameters.AddWithValue("@TH_LoadingAmount", dgvCASHRENT.Rows[i].Cells[16].FormattedValue.ToString());//loadingamount
                                cmd.Parameters.AddWithValue("@TH_UnLoadingRate", dgvCASHRENT.Rows[i].Cells[17].FormattedValue.ToString());//unloadingrate
                                cmd.Parameters.AddWithValue("@TH_UnLoadingAmount", dgvCASHRENT.Rows[i].Cells[18].FormattedValue.ToString());//unloadingamount
                                // Cell 19 is the line's own amount and goes into TH_GROSSAMOUNT.
                                // The header amounts below are per invoice and repeat on each
                                // line.
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNT", dgvCASHRENT.Rows[i].Cells[19].FormattedValue.ToString());//freight
                                // The label picked for other charges is stored as text alongside
                                // the amounts and copied to every line.
                                cmd.Parameters.AddWithValue("@TH_EXTRAAL", cmbONEOTHCHGAL.Text.Trim());//EXTRAAL
                                // An empty box is stored as 0. Text that is not a number throws a
                                // FormatException, which stops the save at this row. The length
                                // check only tells empty from non-empty; it does not validate the
                                // text.
                                cmd.Parameters.AddWithValue("@TH_EXTRALABEL3", (System.Convert.ToInt32(txtONEEXTRALABEL1.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONEEXTRALABEL1.Text.Trim()) : 0);
                                // Example: with '150.50' in the box the parameter is the decimal
                                // 150.50, and with the box blank it is 0. The integer 0 converts
                                // to decimal, so both branches give a decimal parameter. Every
                                // header amount below follows this pattern.
                                cmd.Parameters.AddWithValue("@TH_EXTRA", (System.Convert.ToInt32(txtONEOTHCHG.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONEOTHCHG.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (System.Convert.ToInt32(txtONEGROUNDOFF.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONEGROUNDOFF.Text.Trim()) : 0);
                                // TH_GROSSAMOUNTDISC takes the grand-total box, not a sum over the
                                // grid. The save relies on the figures already shown in the boxes.
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (System.Convert.ToInt32(txtONEGTOTAL.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONEGTOTAL.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSPER", (System.Convert.ToInt32(txtONETDSPER.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETDSPER.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", (System.Convert.ToInt32(txtONETDSAMT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETDSAMT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (System.Convert.ToInt32(txtONETROUNDOFF.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETROUNDOFF.Text.Trim()) : 0);
                                // TH_AMOUNT takes the net amount box. The ARBILL row below stores
                                // the same figure twice, as TH_AMOUNT and as TH_DR.
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", (System.Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0);
                                // Entry type and trip type come from the combos and are also the
                                // keys that the challan update and the modify queries match on.
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                // The modify delete finds old lines by TH_GenType. They are found
                                // again only while the type combo shows the same text it had when
                                // they were saved.
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());//GENTYPE
                                // "CASH RENT-BILL" tells these lines apart from "CASH-BILL" lines
                                // written by the second tab. The modify-mode delete and unflag
                                // match on this exact text, so the literals must stay identical
                                // everywhere.
                                cmd.Parameters.AddWithValue("@TH_BillType", "CASH RENT-BILL");//BILLENTRY
                                // TH_Type 'BILL' marks a line row; the one summary row per invoice
                                // uses 'ARBILL'. The modify delete removes only 'BILL' rows, so
                                // the summary row is kept.
                                cmd.Parameters.AddWithValue("@TH_Type", "BILL");//TYPE
                                // Every line is written with status "C", both on first save and on
                                // re-save in modify mode.
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                // Taking the date part removes the time of day. No text is
                                // parsed, so the current culture cannot change the date.
                                cmd.Parameters.AddWithValue("@TH_AddDate", System.DateTime.Now.Date);//ADDDATE
                                // buid goes into TH_Uid on each line. On a modify, the ARBILL row
                                // keeps its first TH_Uid and takes buid in TH_MUid instead.
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                // Every select, update and delete in this handler also filters on
                                // Session, so only rows of the current session are read or
                                // changed.
                                cmd.Parameters.AddWithValue("@Session", session);
                                // SubFirm on bill rows is the firm chosen in the combo. Challan
                                // rows are matched below with SubFirm set to the organization
                                // instead.
                                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                                // Firm is the organization field on every row and in every filter
                                // of both tabs; only SubFirm varies.
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                // The insert runs inside tranone. If it throws, the loop stops at
                                // this row and control goes to the catch blocks without reaching
                                // the commit.
                                cmd.ExecuteNonQuery();

                                #region MODIFYCHALLANONEFLAG

                                // The challan is marked billed (TH_CTB = "Y") and linked to this
                                // invoice number and bill date. Other screens can then tell
                                // whether the challan is already billed and which invoice it went
                                // on.
                                string modifychallanoneflag = "update PCSNP_TRIPHISTORY set TH_CTB=@TH_CTB,TH_CTBNO=@TH_CTBNO,TH_CTBDate=@TH_CTBDate where TH_ChallanNo=@TH_ChallanNo" +
                                 " and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                                // cmd now refers to the flag update; the line insert for this row
                                // has already run.
                                cmd = new SqlCommand(modifychallanoneflag, con, tranone);
                                // 'Y' marks the challan as billed. Modify clears the mark to an
                                // empty string, not NULL, so a challan that was billed and later
                                // dropped from a bill holds an empty string here.
                                cmd.Parameters.AddWithValue("@TH_CTB", "Y");
                                cmd.Parameters.AddWithValue("@TH_CTBNO", txtONEINVOICENO.Text.Trim());
                                // TH_CTBDate is the bill date, parsed the same way as on the line,
                                // so the challan shows the date printed on the bill.
                                cmd.Parameters.AddWithValue("@TH_CTBDate", System.Convert.ToDateTime(dateOneBill.Text));
                                // Cell 3 of the same row is the value just stored as TH_BiltyNo.
                                // The challan is matched by its TH_ChallanNo.
                                cmd.Parameters.AddWithValue("@TH_ChallanNo", dgvCASHRENT.Rows[i].Cells[3].FormattedValue.ToString());
                                // Entry type and trip type must equal the challan's own values. An
                                // update that matches no row is not an error, so a mismatch leaves
                                // the challan unflagged with no message.
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                // The challan's TH_Type is matched against the GenType combo, not
                                // the literal "BILL". Challan records carry the generation type in
                                // TH_Type, and the unflag query in modify mode relies on the same
                                // mapping.
                                cmd.Parameters.AddWithValue("@TH_Type", cmbONETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                // Challan rows are looked up with both SubFirm and Firm set to the
                                // organization. The sub-firm chosen on the bill is not used to
                                // find challans.
                                cmd.Parameters.AddWithValue("@SubFirm", organization);
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                // The number of rows changed is not read, so a challan number that
                                // matches no record, one record or several is accepted alike.
                                cmd.ExecuteNonQuery();

                                #endregion MODIFYCHALLANONEFLAG
                            }

                            #endregion INSERTPARTIAL

                            #region INSERTFULL

                            // A single ARBILL row holds the receivable for the whole invoice, with
                            // its own number repeated in TH_ARReceiptNo. This row is written once
                            // per bill, after all lines, and modify mode finds it by that receipt
                            // number.
                            string insertfull = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_ARRECEIPTNO,TH_Date,TH_BillToId,TH_BillToName," +
                                "TH_ROUNDOFF,TH_TDSPER,TH_TDSAMT,TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF,TH_AMOUNT,TH_DR,TH_CR," +
                                 "TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_UId,Session,SubFirm,Firm)values(@TH_Prefix,@TH_No,@TH_ARRECEIPTNO,@TH_Date,@TH_BillToId,@TH_BillToName," +
                                "@TH_ROUNDOFF,@TH_TDSPER,@TH_TDSAMT,@TH_GROSSAMOUNTDISC,@TH_TDSROUNDOFF,@TH_AMOUNT,@TH_DR,@TH_CR," +
                                 "@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid,@Session,@SubFirm,@Firm)";
                            // The ARBILL insert joins tranone, so it is committed together with
                            // all lines and flags, or not at all.
                            cmd = new SqlCommand(insertfull, con, tranone);
                            // The summary row takes the same prefix as its lines, which keeps them
                            // in one series.
                            cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixone);
                            cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                            // SQL Server matches parameter names without regard to case, so
                            // @TH_ARReceiptNo binds to @TH_ARRECEIPTNO in the statement text. The
                            // same applies to @TH_Uid and TH_UId.
                            cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtONEINVOICENO.Text.Trim());
                            // The bill date is parsed again for this row. It equals the lines'
                            // date as long as the picker does not change during the save.
                            cmd.Parameters.AddWithValue("@TH_Date", System.Convert.ToDateTime(dateOneBill.Text));
                            cmd.Parameters.AddWithValue("@TH_BillToId", txtONEBILLTOID.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillToName", txtONEBILLTONAME.Text.Trim());
                            // These header amounts repeat the values given to each line above, so
                            // the ARBILL row and every line of the bill hold equal totals.
                            cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (System.Convert.ToInt32(txtONEGROUNDOFF.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONEGROUNDOFF.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TH_TDSPER", (System.Convert.ToInt32(txtONETDSPER.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETDSPER.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TH_TDSAMT", (System.Convert.ToInt32(txtONETDSAMT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETDSAMT.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (System.Convert.ToInt32(txtONEGTOTAL.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONEGTOTAL.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (System.Convert.ToInt32(txtONETROUNDOFF.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETROUNDOFF.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TH_AMOUNT", (System.Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0);
                            // The debit holds the same net amount as TH_AMOUNT. The credit takes
                            // the settled amount held in the form field.
                            cmd.Parameters.AddWithValue("@TH_DR", (System.Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0);
                            // settamountONE is the net amount, set with it by CALCULATETDSROUNDOFFONE.
                            cmd.Parameters.AddWithValue("@TH_CR", settamountONE);
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());//GENTYPE
                            cmd.Parameters.AddWithValue("@TH_BillType", "CASH RENT-BILL");//BILLENTRY
                            // 'ARBILL' sets the summary row apart from the lines. The modify
                            // select and update find it by this type together with TH_ARReceiptNo
                            // and 'CASH RENT-BILL'.
                            cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");//TYPE
                            cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                            // A later modify updates this row without touching TH_AddDate, so the
                            // date written here stays the add date of the summary row.
                            cmd.Parameters.AddWithValue("@TH_AddDate", System.DateTime.Now.Date);//ADDDATE
                            cmd.Parameters.AddWithValue("@TH_Uid", buid);
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            // The rows written so far are not permanent until the commit on the
                            // next line.
                            cmd.ExecuteNonQuery();
                            // Commit makes all lines, challan flags and the ARBILL row permanent
                            // at once. Any exception before this point leaves them uncommitted.
                            tranone.Commit();
                            // The connection is closed before the message boxes, so it is not held
                            // open while the user answers them.
                            con.Close();

                            #endregion INSERTFULL

                            #region MESSAGEONEPRINT

                            // The success message appears only after every line and the ARBILL row
                            // have been written. Any earlier exception skips it and goes straight
                            // to the catch.
                            MessageBox.Show("BILL SAVED SUCCESSFULLY");

                            // Printing is offered before the form is cleared, because the print
                            // routine can still read the saved invoice number and fields at this
                            // point.
                            if (System.Windows.Forms.MessageBox.Show("DO YOU WANT TO PRINT ? PRESS YES", "PRINT INFO", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                            {
                                // GETONEPRINT runs while the form still shows the saved bill. An
                                // exception from it goes to the catch blocks, and the clearing
                                // below is then skipped even though the bill is already committed.
                                this.GETONEPRINT();
                            }

                            #endregion MESSAGEONEPRINT

                            #region CLEAR

                            // The clearing below runs only after a successful save. After a
                            // failure the user's entries stay on screen to be corrected.
                            dgvOneBillToList.DataSource = null;
                            // Lookup grids are hidden as well as unbound, so no empty grid is left
                            // drawn over the form.
                            dgvOneBillToList.Visible = false;
                            dgvOneMaterialList.DataSource = null;
                            dgvOneMaterialList.Visible = false;

                            // In new mode the grid is cleared without first unbinding. This works
                            // only while it holds unbound rows. A bound grid throws on Rows.Clear,
                            // which the modify path avoids by setting DataSource to null first.
                            dgvCASHRENT.Rows.Clear();
                            // Header boxes are set to empty strings. An amount box left empty is
                            // later saved as 0 by the length check.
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
                            // The total boxes for challans, bags, weight, rent and amount are
                            // cleared as well, although this handler never reads them.
                            txtONETOTCHALLAN.Text = "";
                            txtONETOTBAG.Text = "";
                            txtONETOTWEIGHT.Text = "";
                            txtONETOTRENT.Text = "";
                            txtONETOTAMOUNT.Text = "";
                            // The rounding value is reset so it cannot carry into the next bill's
                            // total.
                            this.getroundvalueONE = 0.00;
                            this.txtONEINVOICENO.Text = "";
                            // A fresh series number is fetched only after a new save. After a
                            // modify, the invoice box is simply left empty.
                            this.GETBILLSERIESBINDONE();
                            // Focus moves to the firm combo to start the next bill.
                            this.cmbONEFIRM.Focus();

                            #endregion CLEAR
                        }

                        #endregion NEW

                        #region MODIFY

                        // Modify rebuilds the bill. It unflags the old challans, deletes the old
                        // BILL lines, inserts the current grid rows, flags their challans again,
                        // and then updates or creates the ARBILL row. All of it runs inside one
                        // transaction, so a failure partway leaves the bill as it was.
                        if (rbtnONEMODIFY.Checked == true)//MODIFY
                        {
                            // Modify opens the connection once, and every command down to the
                            // commit runs on it under tranone.
                            con.Open();
                            // This tranone is a separate local from the one in the New branch; the
                            // two blocks do not share a transaction.
                            SqlTransaction tranone = con.BeginTransaction();

                            #region MODIFYCHALLANONEFALSE

                            // This must run before the delete below. The subquery reads the
                            // challan numbers from the bill's existing BILL lines, and once those
                            // lines are deleted there is nothing left to find the old challans by.
                            string modifychallanonefalse = "UPDATE PCSNP_TRIPHISTORY SET TH_CTB=@TH_CTB,TH_CTBNo=@TH_CTBNo,TH_CTBDate=@TH_CTBDate WHERE TH_ChallanNo IN (SELECT TH_BiltyNo FROM PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm)" +
                                " and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_Type=@TH_ChallanType and Session=@Session and SubFirm=@ChallanSubFirm and Firm=@Firm";
                            // Two SubFirm values are needed. @SubFirm finds the bill's lines in
                            // the subquery, and @ChallanSubFirm finds the challans, matching how
                            // the New path wrote each.
                            cmd = new SqlCommand(modifychallanonefalse, con, tranone);
                            // The billed flag and the invoice number are cleared to empty strings,
                            // while the billed date is set to NULL.
                            cmd.Parameters.AddWithValue("@TH_CTB", "");
                            cmd.Parameters.AddWithValue("@TH_CTBNO", "");
                            // DBNull.Value is passed rather than null. A null parameter value is
                            // not sent at all and makes the command fail.
                            cmd.Parameters.AddWithValue("@TH_CTBDate", DBNull.Value);
                            // The old lines are found by the number in the invoice box, so it must
                            // still be the number the bill was saved under.
                            cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                            // The subquery also matches lines on the type combo. Lines saved under
                            // another type would not supply their challan numbers.
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "CASH RENT-BILL");
                            cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            // @TH_ChallanType carries the same combo text as @TH_GenType but is
                            // matched against the challan's TH_Type, as in the flag update on the
                            // New path.
                            cmd.Parameters.AddWithValue("@TH_ChallanType", cmbONETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                            // @ChallanSubFirm is the organization, because challans were flagged
                            // with SubFirm set to it.
                            cmd.Parameters.AddWithValue("@ChallanSubFirm", organization);
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            // Example: the old bill lists challans 11 and 12, and the grid now
                            // lists 12 and 13. This step clears 11 and 12, and the loop below
                            // flags 12 and 13. Challan 11 ends unbilled, 12 keeps its mark with
                            // the current bill date, and 13 is newly billed.
                            cmd.ExecuteNonQuery();

                            #endregion MODIFYCHALLANONEFALSE

                            #region DELETEONE

                            // Only rows of type "BILL" for this invoice are deleted. The ARBILL
                            // row survives, so it keeps its identity and is updated in place
                            // further down.
                            string modifydel = "delete from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            // The delete runs after the unflag and inside the same transaction, so
                            // both are undone together if a later step fails.
                            cmd = new SqlCommand(modifydel, con, tranone);
                            cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "CASH RENT-BILL");
                            cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            // @SubFirm here is the firm combo, the value the lines were written
                            // with.
                            cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            // All old lines of this invoice are removed, however many there were.
                            // A bill saved with 5 lines and now showing 3 grid rows ends with 3.
                            cmd.ExecuteNonQuery();

                            #endregion DELETEONE

                            #region MODIFYPARTIALINSERT

                            // This loop repeats the new-bill line insert and challan flagging for
                            // the edited grid contents.
                            for (int i = 0; i < dgvCASHRENT.Rows.Count; i++)
                            {
                                string modifyinsertpartial = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_Date,TH_BillToId,TH_BillToName,TH_PType," +
                                       "TH_Month,TH_Year,TH_FromWP,TH_ToWP,TH_BiltyDate,TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FPartyId,TH_FPartyName," +
                                       "TH_TPartyId,TH_TPartyName,TH_FLocation,TH_TLocation,TH_TMaterial,TH_BAGKG," +
                                       "TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount,TH_GROSSAMOUNT," +
                                       "TH_EXTRAAL,TH_EXTRALABEL3,TH_EXTRA,TH_ROUNDOFF,TH_GROSSAMOUNTDISC,TH_TDSPER,TH_TDSAMT,TH_TDSROUNDOFF,TH_AMOUNT," +
                                       "TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type," +
                                       "TH_THStatus,TH_AddDate,TH_Uid,Session,SubFirm,Firm)values(@TH_Prefix,@TH_No,@TH_Date,@TH_BillToId,@TH_BillToName," +
                                       "@TH_PType,@TH_Month,@TH_Year,@TH_FromWP,@TH_ToWP,@TH_BiltyDate,@TH_BiltyNo,@TH_VehicleNo,@TH_VehicleType,@TH_FPartyId,@TH_FPartyName,@TH_TPartyId,@TH_TPartyName,@TH_FLocation,@TH_TLocation,@TH_TMaterial,@TH_BAGKG,@TH_BAG,@TH_Weight,@TH_KMDIST,@TH_KattRate,@TH_KattAmt,@TH_LoadingRate,@TH_LoadingAmount,@TH_UnLoadingRate,@TH_UnLoadingAmount,@TH_GROSSAMOUNT,@TH_EXTRAAL,@TH_EXTRALABEL3,@TH_EXTRA,@TH_ROUNDOFF,@TH_GROSSAMOUNTDISC,@TH_TDSPER,@TH_TDSAMT,@TH_TDSROUNDOFF,@TH_AMOUNT," +
                                       "@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid,@Session,@SubFirm,@Firm)";
                                // Each row again gets a new command bound to tranone.
                                cmd = new SqlCommand(modifyinsertpartial, con, tranone);
                                // seriesprefixone is not refreshed in modify mode. The prefix
                                // written is whatever the field holds at this moment.
                                cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixone);
                                cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                                // The bill date may have changed since the first save. Lines,
                                // challan flags and the ARBILL row all take the date now in the
                                // picker.
                                cmd.Parameters.AddWithValue("@TH_Date", System.Convert.ToDateTime(dateOneBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtONEBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtONEBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_PType", "");
                                cmd.Parameters.AddWithValue("@TH_Month", cmbONEMONTH.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Year", cmbONEYEAR.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_FromWP", DBNull.Value);
                                cmd.Parameters.AddWithValue("@TH_ToWP", DBNull.Value);
                                // Cells are read at the same positions as in the New loop, so a
                                // change to the grid layout has to be made in both loops.
                                cmd.Parameters.AddWithValue("@TH_BiltyDate", System.Convert.ToDateTime(dgvCASHRENT.Rows[i].Cells[2].FormattedValue.ToString()));
                                cmd.Parameters.AddWithValue("@TH_BiltyNo", dgvCASHRENT.Rows[i].Cells[3].FormattedValue.ToString());//challanno
                                cmd.Parameters.AddWithValue("@TH_VehicleNo", dgvCASHRENT.Rows[i].Cells[4].FormattedValue.ToString());//lorryno
                                cmd.Parameters.AddWithValue("@TH_VehicleType", dgvCASHRENT.Rows[i].Cells[5].FormattedValue.ToString());//vehicletype
                                cmd.Parameters.AddWithValue("@TH_FPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_FPartyName", txtONEFROM.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TPartyId", "");
                                cmd.Parameters.AddWithValue("@TH_TPartyName", txtONETO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_FLocation", dgvCASHRENT.Rows[i].Cells[6].FormattedValue.ToString());//from
                                cmd.Parameters.AddWithValue("@TH_TLocation", dgvCASHRENT.Rows[i].Cells[7].FormattedValue.ToString());//to
                                cmd.Parameters.AddWithValue("@TH_TMaterial", dgvCASHRENT.Rows[i].Cells[8].FormattedValue.ToString());//material
                                cmd.Parameters.AddWithValue("@TH_BAGKG", dgvCASHRENT.Rows[i].Cells[9].FormattedValue.ToString());//bagkg
                                cmd.Parameters.AddWithValue("@TH_BAG", dgvCASHRENT.Rows[i].Cells[10].FormattedValue.ToString());//default1
                                cmd.Parameters.AddWithValue("@TH_Weight", dgvCASHRENT.Rows[i].Cells[11].FormattedValue.ToString());//weight
                                cmd.Parameters.AddWithValue("@TH_KMDIST", dgvCASHRENT.Rows[i].Cells[12].FormattedValue.ToString());//km
                                cmd.Parameters.AddWithValue("@TH_KattRate", dgvCASHRENT.Rows[i].Cells[13].FormattedValue.ToString());//katrate
                                cmd.Parameters.AddWithValue("@TH_KattAmt", dgvCASHRENT.Rows[i].Cells[14].FormattedValue.ToString());//kattamount
                                cmd.Parameters.AddWithValue("@TH_LoadingRate", dgvCASHRENT.Rows[i].Cells[15].FormattedValue.ToString());//loadingrate
                                cmd.Parameters.AddWithValue("@TH_LoadingAmount", dgvCASHRENT.Rows[i].Cells[16].FormattedValue.ToString());//loadingamount
                                cmd.Parameters.AddWithValue("@TH_UnLoadingRate", dgvCASHRENT.Rows[i].Cells[17].FormattedValue.ToString());//unloadingrate
                                cmd.Parameters.AddWithValue("@TH_UnLoadingAmount", dgvCASHRENT.Rows[i].Cells[18].FormattedValue.ToString());//unloadingamount
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNT", dgvCASHRENT.Rows[i].Cells[19].FormattedValue.ToString());//freight
                                cmd.Parameters.AddWithValue("@TH_EXTRAAL", cmbONEOTHCHGAL.Text.Trim());//EXTRAAL
                                // Header amounts are copied onto each line again, as in the New
                                // loop, so they reflect the boxes at the time of this save.
                                cmd.Parameters.AddWithValue("@TH_EXTRALABEL3", (System.Convert.ToInt32(txtONEEXTRALABEL1.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONEEXTRALABEL1.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_EXTRA", (System.Convert.ToInt32(txtONEOTHCHG.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONEOTHCHG.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (System.Convert.ToInt32(txtONEGROUNDOFF.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONEGROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (System.Convert.ToInt32(txtONEGTOTAL.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONEGTOTAL.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSPER", (System.Convert.ToInt32(txtONETDSPER.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETDSPER.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", (System.Convert.ToInt32(txtONETDSAMT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETDSAMT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (System.Convert.ToInt32(txtONETROUNDOFF.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", (System.Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());//GENTYPE
                                cmd.Parameters.AddWithValue("@TH_BillType", "CASH RENT-BILL");//BILLENTRY
                                cmd.Parameters.AddWithValue("@TH_Type", "BILL");//TYPE
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                // The lines are deleted and inserted again, so TH_AddDate takes
                                // the date of the modification. The first save date is not kept on
                                // the lines.
                                cmd.Parameters.AddWithValue("@TH_AddDate", System.DateTime.Now.Date);//ADDDATE
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                // After the commit, only the rows inserted by this loop remain as
                                // the bill's lines.
                                cmd.ExecuteNonQuery();

                                #region MODIFYCHALLANONETRUE

                                string modifychallanonetrue = "update PCSNP_TRIPHISTORY set TH_CTB=@TH_CTB,TH_CTBNO=@TH_CTBNO,TH_CTBDate=@TH_CTBDate where TH_ChallanNo=@TH_ChallanNo" +
                                " and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                                // This flag update matches the one on the New path field for
                                // field.
                                cmd = new SqlCommand(modifychallanonetrue, con, tranone);
                                cmd.Parameters.AddWithValue("@TH_CTB", "Y");
                                cmd.Parameters.AddWithValue("@TH_CTBNO", txtONEINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_CTBDate", System.Convert.ToDateTime(dateOneBill.Text));
                                // A challan added to the grid during the edit is flagged here for
                                // the first time.
                                cmd.Parameters.AddWithValue("@TH_ChallanNo", dgvCASHRENT.Rows[i].Cells[3].FormattedValue.ToString());
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Type", cmbONETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", organization);
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                // Insert and flag alternate row by row. If row 2's update throws,
                                // the work of row 1 and the earlier unflag and delete are all
                                // undone with it.
                                cmd.ExecuteNonQuery();

                                #endregion MODIFYCHALLANONETRUE
                            }

                            #endregion MODIFYPARTIALINSERT

                            #region MODIFYFULLINSERT

                            // The connection is already open inside the transaction, so the
                            // reader can run immediately.
                            string modifyselect = "select TH_ARReceiptNo from PCSNP_TRIPHISTORY where TH_ARReceiptNo=@TH_ARReceiptNo and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm and TH_BillType=@TH_BillType";
                            // The select looks for this invoice's ARBILL row by receipt number,
                            // type, session, sub-firm, firm and the bill type 'CASH RENT-BILL'.
                            cmd = new SqlCommand(modifyselect, con, tranone);
                            cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtONEINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                            cmd.Parameters.AddWithValue("@TH_BillType", "CASH RENT-BILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            // Only whether a row exists matters here; no column of it is read.
                            SqlDataReader dr1 = cmd.ExecuteReader();
                            // HasRows must be read before the reader closes, after which HasRows
                            // can no longer be read. The reader is closed before the next command
                            // runs on the connection.
                            bool verify1 = (dr1 == null) ? false : dr1.HasRows;
                            dr1.Close();

                            // The ARBILL row is updated if it exists and inserted otherwise. This
                            // keeps exactly one receivable row for the invoice, even when the
                            // first save failed before creating one.
                            if (verify1 == true)
                            {
                                // The update sets TH_ModifyDate and TH_MUid and leaves TH_AddDate
                                // and TH_Prefix unchanged. It finds the row by receipt number, the
                                // fixed type "ARBILL", session, sub-firm and firm.
                                string modifyupdate = "update PCSNP_TRIPHISTORY set TH_No=@TH_No,TH_Date=@TH_Date,TH_BillToId=@TH_BillToId,TH_BillToName=@TH_BillToName," +
                                 "TH_ROUNDOFF=@TH_ROUNDOFF,TH_TDSPER=@TH_TDSPER,TH_TDSAMT=@TH_TDSAMT,TH_GROSSAMOUNTDISC=@TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF=@TH_TDSROUNDOFF,TH_AMOUNT=@TH_AMOUNT,TH_DR=@TH_DR,TH_CR=@TH_CR," +
                                "TH_EntryType=@TH_EntryType,TH_TripType=@TH_TripType,TH_GenType=@TH_GenType,TH_BillType=@TH_BillType,TH_Type=@TH_Type,TH_THStatus=@TH_THStatus,TH_ModifyDate=@TH_ModifyDate,TH_MUid=@TH_MUid where TH_ARReceiptNo=@TH_ARReceiptNo" +
                                " and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm and TH_BillType=@TH_BillType";
                                // Where the names match, the update uses one parameter for both
                                // SET and WHERE, so each value is added only once.
                                cmd = new SqlCommand(modifyupdate, con, tranone);
                                cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                                // TH_Date and the bill-to fields of the ARBILL row are overwritten
                                // with the values now on the form.
                                cmd.Parameters.AddWithValue("@TH_Date", System.Convert.ToDateTime(dateOneBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtONEBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtONEBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (System.Convert.ToInt32(txtONEGROUNDOFF.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONEGROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSPER", (System.Convert.ToInt32(txtONETDSPER.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETDSPER.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", (System.Convert.ToInt32(txtONETDSAMT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETDSAMT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (System.Convert.ToInt32(txtONEGTOTAL.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONEGTOTAL.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (System.Convert.ToInt32(txtONETROUNDOFF.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", (System.Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0);
                                // TH_DR is refreshed to the new net amount, the same figure as
                                // TH_AMOUNT.
                                cmd.Parameters.AddWithValue("@TH_DR", (System.Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_CR", settamountONE);
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());//GENTYPE
                                cmd.Parameters.AddWithValue("@TH_BillType", "CASH RENT-BILL");//BILLENTRY
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                // TH_ModifyDate takes today's date without the time.
                                cmd.Parameters.AddWithValue("@TH_ModifyDate", System.DateTime.Now.Date);
                                // buid is written to TH_MUid, and TH_Uid from the first save stays
                                // unchanged.
                                cmd.Parameters.AddWithValue("@TH_MUid", buid);
                                cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtONEINVOICENO.Text.Trim());
                                // This one @TH_Type parameter is used both in SET and in WHERE, so
                                // the row keeps the type "ARBILL".
                                cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                // HasRows only proves that at least one row exists; the update
                                // changes every row that matches the same filter.
                                cmd.ExecuteNonQuery();
                            }
                            else
                            {
                                // This is the fallback insert. It is the same as the new-bill
                                // ARBILL insert and uses the prefix currently held in the field.
                                string modifyisnert = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_ARRECEIPTNO,TH_Date,TH_BillToId,TH_BillToName," +
                                 "TH_ROUNDOFF,TH_TDSPER,TH_TDSAMT,TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF,TH_AMOUNT,TH_DR,TH_CR," +
                                 "TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_UId,Session,SubFirm,Firm)values(@TH_Prefix,@TH_No,@TH_ARRECEIPTNO,@TH_Date,@TH_BillToId,@TH_BillToName," +
                                 "@TH_ROUNDOFF,@TH_TDSPER,@TH_TDSAMT,@TH_GROSSAMOUNTDISC,@TH_TDSROUNDOFF,@TH_AMOUNT,@TH_DR,@TH_CR," +
                                 "@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid,@Session,@SubFirm,@Firm)";
                                // The fallback insert is created with tranone, like every other
                                // command in this branch.
                                cmd = new SqlCommand(modifyisnert, con, tranone);
                                cmd.Parameters.AddWithValue("@TH_Prefix", seriesprefixone);
                                cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ARReceiptNo", txtONEINVOICENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_Date", System.Convert.ToDateTime(dateOneBill.Text));
                                cmd.Parameters.AddWithValue("@TH_BillToId", txtONEBILLTOID.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillToName", txtONEBILLTONAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (System.Convert.ToInt32(txtONEGROUNDOFF.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONEGROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSPER", (System.Convert.ToInt32(txtONETDSPER.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETDSPER.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSAMT", (System.Convert.ToInt32(txtONETDSAMT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETDSAMT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (System.Convert.ToInt32(txtONEGTOTAL.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONEGTOTAL.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (System.Convert.ToInt32(txtONETROUNDOFF.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETROUNDOFF.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_AMOUNT", (System.Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_DR", (System.Convert.ToInt32(txtONETAMOUNT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(txtONETAMOUNT.Text.Trim()) : 0);
                                cmd.Parameters.AddWithValue("@TH_CR", settamountONE);
                                cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@TH_BillType", "CASH RENT-BILL");
                                cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                // Because this row is created during a modify, its TH_AddDate is
                                // today rather than the date of the first save.
                                cmd.Parameters.AddWithValue("@TH_AddDate", System.DateTime.Now.Date);
                                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                                cmd.Parameters.AddWithValue("@Firm", organization);
                                cmd.ExecuteNonQuery();
                            }
                            // Commit makes the unflag, the delete, the new lines, the new flags
                            // and the ARBILL change permanent together.
                            tranone.Commit();
                            // The connection is closed before the message boxes, as in New.
                            con.Close();

                            #endregion MODIFYFULLINSERT

                            #region MODIFYMESSAGEONEPRINT

                            // The update message shows only after a successful commit.
                            MessageBox.Show("BILL UPDATED SUCCESSFULLY");

                            if (System.Windows.Forms.MessageBox.Show("DO YOU WANT TO PRINT ? PRESS YES", "PRINT INFO", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                            {
                                // GETONEPRINT runs before the clearing, so it can still read the
                                // fields of the updated bill.
                                this.GETONEPRINT();
                            }

                            #endregion MODIFYMESSAGEONEPRINT

                            #region MODIFYCLEAR

                            dgvOneBillToList.DataSource = null;
                            dgvOneBillToList.Visible = false;
                            dgvOneMaterialList.DataSource = null;
                            dgvOneMaterialList.Visible = false;

                            // Unbinding comes before Rows.Clear, because clearing the rows of a
                            // bound grid throws an InvalidOperationException.
                            dgvCASHRENT.DataSource = null;
                            dgvCASHRENT.Rows.Clear();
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
                            this.getroundvalueONE = 0.00;
                            this.txtONEINVOICENO.Text = "";
                            // Focus returns to the firm combo for the next bill.
                            this.cmbONEFIRM.Focus();

                            #endregion MODIFYCLEAR
                        }

                        #endregion MODIFY
                    }
                }

                #endregion BILLFROMCHALLAN

                #region BILLNOCHALLAN

                // This tab bills freely entered trips. Its lines are never linked to challan
                // records, so no challan flags are set or cleared.
                if (this.gunaTCCASH.SelectedTab == this.tbpCASHBILL)//GENERATEBILLNOCHALLAN
                {
                    #region VALIDATION

                    // The validation rules and their order are the same as on the challan tab,
                    // applied to the second tab's controls.
                    if (this.rbtnTWONEW.Checked == true) { this.seriesprefixtwo = ""; this.GETCURRBILLSERIESBINDTWO(); }
                    // The second tab repeats the first tab's check chain with its own controls and
                    // lookup methods.
                    if (string.IsNullOrEmpty(this.txtTWOINVOICENO.Text.Trim()))
                    {
                        this.toolTip.ToolTipTitle = "EMPTY";
                        // Messages and titles are the same as on the first tab.
                        this.toolTip.Show("INVOICE NO. SHOULDN'T EMPTY", this.txtTWOINVOICENO);
                        this.txtTWOINVOICENO.Focus();
                    }
                    else if (this.rbtnTWONEW.Checked == true && !this.INVOICEEXISTTWO().Equals("Does Not Exist"))
                    {
                        this.toolTip.ToolTipTitle = "EMPTY";
                        this.toolTip.Show("INVOICE NO. ALREADY EXIST", this.txtTWOINVOICENO);
                        this.txtTWOINVOICENO.Focus();
                    }
                    else if (string.IsNullOrEmpty(this.txtTWOBILLTOID.Text.Trim()))
                    {
                        this.toolTip.ToolTipTitle = "EMPTY";
                        this.toolTip.Show("BILL TO SHOULDN'T EMPTY", this.txtTWOBILLTOID);
                        this.txtTWOBILLTOID.Focus();
                    }
                    else if (!this.BILLTOEXISTTWO().Equals("Exist"))
                    {
                        this.toolTip.ToolTipTitle = "WRONG INPUT";
                        this.toolTip.Show("BILL TO DOESN'T EXIST", this.txtTWOBILLTOID);
                        // The second tab's bill-to lookup grid is unbound and hidden, as on the
                        // first tab.
                        this.dgvTwoBillToList.DataSource = null;
                        this.dgvTwoBillToList.Visible = false; this.txtTWOBILLTOID.Focus(); this.txtTWOBILLTOID.Select(0, this.txtTWOBILLTOID.Text.Trim().ToString().Length);
                    }
                    else if (this.dgvCASH.Rows.Count <= 0)
                    {
                        System.Windows.Forms.MessageBox.Show("MUST BE ONE CHALLAN IN AN INVOICE");
                    }
                    else
                    {
                        #endregion VALIDATION

                        #region NEW

                        // New mode on this tab has no transaction: each insert opens the
                        // connection, runs and closes it again.
                        if (this.rbtnTWONEW.Checked == true)//NEW
                        {
                            #region INSERTPARTIAL

                            // No challan flag update is made here. Cell 3 is stored only as the
                            // bilty number of the entered trip.
                            for (int i = 0; i < this.dgvCASH.Rows.Count; i++)
                            {
                                string insertpartial = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_Date,TH_BillToId,TH_BillToName,TH_PType," +
                                 "TH_Month,TH_Year,TH_FromWP,TH_ToWP,TH_BiltyDate,TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FPartyId,TH_FPartyName," +
                                 "TH_TPartyId,TH_TPartyName,TH_FLocation,TH_TLocation,TH_TMaterial,TH_BAGKG," +
                                 "TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount,TH_GROSSAMOUNT," +
                                 "TH_EXTRAAL,TH_EXTRALABEL3,TH_EXTRA,TH_ROUNDOFF,TH_GROSSAMOUNTDISC,TH_TDSPER,TH_TDSAMT,TH_TDSROUNDOFF,TH_AMOUNT," +
                                 "TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type," +
                                 "TH_THStatus,TH_AddDate,TH_Uid,Session,SubFirm,Firm)values(@TH_Prefix,@TH_No,@TH_Date,@TH_BillToId,@TH_BillToName," +
                                 "@TH_PType,@TH_Month,@TH_Year,@TH_FromWP,@TH_ToWP,@TH_BiltyDate,@TH_BiltyNo,@TH_VehicleNo,@TH_VehicleType,@TH_FPartyId,@TH_FPartyName,@TH_TPartyId,@TH_TPartyName,@TH_FLocation,@TH_TLocation,@TH_TMaterial,@TH_BAGKG,@TH_BAG,@TH_Weight,@TH_KMDIST,@TH_KattRate,@TH_KattAmt,@TH_LoadingRate,@TH_LoadingAmount,@TH_UnLoadingRate,@TH_UnLoadingAmount,@TH_GROSSAMOUNT,@TH_EXTRAAL,@TH_EXTRALABEL3,@TH_EXTRA,@TH_ROUNDOFF,@TH_GROSSAMOUNTDISC,@TH_TDSPER,@TH_TDSAMT,@TH_TDSROUNDOFF,@TH_AMOUNT," +
                                 "@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid,@Session,@SubFirm,@Firm)";
                                // The command is created without a transaction, since the
                                // connection is opened and closed around this one insert.
                                this.cmd = new SqlCommand(insertpartial, this.con);
                                // seriesprefixtwo was reset, and GETCURRBILLSERIESBINDTWO called,
                                // during validation, as on the first tab.
                                this.cmd.Parameters.AddWithValue("@TH_Prefix", this.seriesprefixtwo);
                                this.cmd.Parameters.AddWithValue("@TH_No", this.txtTWOINVOICENO.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_Date", System.Convert.ToDateTime(this.dateTwoBill.Text));
                                this.cmd.Parameters.AddWithValue("@TH_BillToId", this.txtTWOBILLTOID.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_BillToName", this.txtTWOBILLTONAME.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_PType", "");
                                this.cmd.Parameters.AddWithValue("@TH_Month", this.cmbTWOMONTH.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_Year", this.cmbTWOYEAR.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_FromWP", DBNull.Value);
                                this.cmd.Parameters.AddWithValue("@TH_ToWP", DBNull.Value);
                                // dgvCASH is read at the same cell positions, into the same
                                // fields, as dgvCASHRENT, so this code expects both grids to keep
                                // the same column order.
                                this.cmd.Parameters.AddWithValue("@TH_BiltyDate", System.Convert.ToDateTime(this.dgvCASH.Rows[i].Cells[2].FormattedValue.ToString()));
                                this.cmd.Parameters.AddWithValue("@TH_BiltyNo", this.dgvCASH.Rows[i].Cells[3].FormattedValue.ToString());//challanno
                                this.cmd.Parameters.AddWithValue("@TH_VehicleNo", this.dgvCASH.Rows[i].Cells[4].FormattedValue.ToString());//lorryno
                                this.cmd.Parameters.AddWithValue("@TH_VehicleType", this.dgvCASH.Rows[i].Cells[5].FormattedValue.ToString());//vehicletype
                                this.cmd.Parameters.AddWithValue("@TH_FPartyId", "");
                                // From and to names come from this tab's header boxes and repeat
                                // on every line.
                                this.cmd.Parameters.AddWithValue("@TH_FPartyName", this.txtTWOFROM.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_TPartyId", "");
                                this.cmd.Parameters.AddWithValue("@TH_TPartyName", this.txtTWOTO.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_FLocation", this.dgvCASH.Rows[i].Cells[6].FormattedValue.ToString());//from
                                this.cmd.Parameters.AddWithValue("@TH_TLocation", this.dgvCASH.Rows[i].Cells[7].FormattedValue.ToString());//to
                                this.cmd.Parameters.AddWithValue("@TH_TMaterial", this.dgvCASH.Rows[i].Cells[8].FormattedValue.ToString());//material
                                this.cmd.Parameters.AddWithValue("@TH_BAGKG", this.dgvCASH.Rows[i].Cells[9].FormattedValue.ToString());//bagkg
                                this.cmd.Parameters.AddWithValue("@TH_BAG", this.dgvCASH.Rows[i].Cells[10].FormattedValue.ToString());//default1
                                this.cmd.Parameters.AddWithValue("@TH_Weight", this.dgvCASH.Rows[i].Cells[11].FormattedValue.ToString());//weight
                                this.cmd.Parameters.AddWithValue("@TH_KMDIST", this.dgvCASH.Rows[i].Cells[12].FormattedValue.ToString());//km
                                this.cmd.Parameters.AddWithValue("@TH_KattRate", this.dgvCASH.Rows[i].Cells[13].FormattedValue.ToString());//katrate
                                this.cmd.Parameters.AddWithValue("@TH_KattAmt", this.dgvCASH.Rows[i].Cells[14].FormattedValue.ToString());//kattamount
                                this.cmd.Parameters.AddWithValue("@TH_LoadingRate", this.dgvCASH.Rows[i].Cells[15].FormattedValue.ToString());//loadingrate
                                this.cmd.Parameters.AddWithValue("@TH_LoadingAmount", this.dgvCASH.Rows[i].Cells[16].FormattedValue.ToString());//loadingamount
                                this.cmd.Parameters.AddWithValue("@TH_UnLoadingRate", this.dgvCASH.Rows[i].Cells[17].FormattedValue.ToString());//unloadingrate
                                this.cmd.Parameters.AddWithValue("@TH_UnLoadingAmount", this.dgvCASH.Rows[i].Cells[18].FormattedValue.ToString());//unloadingamount
                                this.cmd.Parameters.AddWithValue("@TH_GROSSAMOUNT", this.dgvCASH.Rows[i].Cells[19].FormattedValue.ToString());//freight
                                // The other-charges label and the amounts follow the same rule as
                                // on the first tab, where an empty box is saved as 0.
                                this.cmd.Parameters.AddWithValue("@TH_EXTRAAL", this.cmbTWOOTHCHGAL.Text.Trim());//EXTRAAL
                                this.cmd.Parameters.AddWithValue("@TH_EXTRALABEL3", (System.Convert.ToInt32(this.txtTWOEXTRALABEL1.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOEXTRALABEL1.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_EXTRA", (System.Convert.ToInt32(this.txtTWOOTHCHG.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOOTHCHG.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (System.Convert.ToInt32(this.txtTWOGROUNDOFF.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOGROUNDOFF.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (System.Convert.ToInt32(this.txtTWOGTOTAL.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOGTOTAL.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_TDSPER", (System.Convert.ToInt32(this.txtTWOTDSPER.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTDSPER.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_TDSAMT", (System.Convert.ToInt32(this.txtTWOTDSAMT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTDSAMT.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (System.Convert.ToInt32(this.txtTWOTROUNDOFF.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTROUNDOFF.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_AMOUNT", (System.Convert.ToInt32(this.txtTWOTAMOUNT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTAMOUNT.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_EntryType", this.cmbTWOENTRYTYPE.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_TripType", this.cmbTWOTRIPTYPE.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_GenType", this.cmbTWOTYPE.Text.Trim());//GENTYPE
                                // "CASH-BILL" keeps these lines separate from challan-based bills
                                // that share the same invoice number. Every delete and insert on
                                // this tab must use the same literal.
                                this.cmd.Parameters.AddWithValue("@TH_BillType", "CASH-BILL");//BILLENTRY
                                this.cmd.Parameters.AddWithValue("@TH_Type", "BILL");//TYPE
                                this.cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                this.cmd.Parameters.AddWithValue("@TH_AddDate", System.DateTime.Now.Date);//ADDDATE
                                this.cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                this.cmd.Parameters.AddWithValue("@Session", session);
                                this.cmd.Parameters.AddWithValue("@SubFirm", this.cmbTWOFIRM.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@Firm", organization);
                                // The connection opens just before the insert and closes right
                                // after, once per row. A 3-row bill opens and closes it three
                                // times before the ARBILL row.
                                this.con.Open();
                                // With no transaction attached, each insert becomes permanent as
                                // soon as it runs.
                                this.cmd.ExecuteNonQuery();
                                this.con.Close();
                            }

                            #endregion INSERTPARTIAL

                            #region INSERTFULL

                            // One ARBILL receivable row is written per bill, after all trip lines,
                            // as on the first tab.
                            string insertfull = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_ARRECEIPTNO,TH_Date,TH_BillToId,TH_BillToName," +
                             "TH_ROUNDOFF,TH_TDSPER,TH_TDSAMT,TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF,TH_AMOUNT,TH_DR,TH_CR," +
                             "TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_UId,Session,SubFirm,Firm)values(@TH_Prefix,@TH_No,@TH_ARRECEIPTNO,@TH_Date,@TH_BillToId,@TH_BillToName," +
                             "@TH_ROUNDOFF,@TH_TDSPER,@TH_TDSAMT,@TH_GROSSAMOUNTDISC,@TH_TDSROUNDOFF,@TH_AMOUNT,@TH_DR,@TH_CR," +
                             "@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid,@Session,@SubFirm,@Firm)";
                            // The ARBILL command is also created without a transaction and runs
                            // after every line has been written.
                            this.cmd = new SqlCommand(insertfull, this.con);
                            this.cmd.Parameters.AddWithValue("@TH_Prefix", this.seriesprefixtwo);
                            this.cmd.Parameters.AddWithValue("@TH_No", this.txtTWOINVOICENO.Text.Trim());
                            // TH_ARReceiptNo repeats the invoice number; the modify select on this
                            // tab finds the row by it.
                            this.cmd.Parameters.AddWithValue("@TH_ARReceiptNo", this.txtTWOINVOICENO.Text.Trim());
                            this.cmd.Parameters.AddWithValue("@TH_Date", System.Convert.ToDateTime(this.dateTwoBill.Text));
                            this.cmd.Parameters.AddWithValue("@TH_BillToId", this.txtTWOBILLTOID.Text.Trim());
                            this.cmd.Parameters.AddWithValue("@TH_BillToName", this.txtTWOBILLTONAME.Text.Trim());
                            this.cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (System.Convert.ToInt32(this.txtTWOGROUNDOFF.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOGROUNDOFF.Text.Trim()) : 0);
                            this.cmd.Parameters.AddWithValue("@TH_TDSPER", (System.Convert.ToInt32(this.txtTWOTDSPER.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTDSPER.Text.Trim()) : 0);
                            this.cmd.Parameters.AddWithValue("@TH_TDSAMT", (System.Convert.ToInt32(this.txtTWOTDSAMT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTDSAMT.Text.Trim()) : 0);
                            this.cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (System.Convert.ToInt32(this.txtTWOGTOTAL.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOGTOTAL.Text.Trim()) : 0);
                            this.cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (System.Convert.ToInt32(this.txtTWOTROUNDOFF.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTROUNDOFF.Text.Trim()) : 0);
                            this.cmd.Parameters.AddWithValue("@TH_AMOUNT", (System.Convert.ToInt32(this.txtTWOTAMOUNT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTAMOUNT.Text.Trim()) : 0);
                            this.cmd.Parameters.AddWithValue("@TH_DR", (System.Convert.ToInt32(this.txtTWOTAMOUNT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTAMOUNT.Text.Trim()) : 0);
                            // settamountTWO is written as it stands. This handler neither resets
                            // nor recomputes it.
                            this.cmd.Parameters.AddWithValue("@TH_CR", this.settamountTWO);
                            this.cmd.Parameters.AddWithValue("@TH_EntryType", this.cmbTWOENTRYTYPE.Text.Trim());
                            this.cmd.Parameters.AddWithValue("@TH_TripType", this.cmbTWOTRIPTYPE.Text.Trim());
                            this.cmd.Parameters.AddWithValue("@TH_GenType", this.cmbTWOTYPE.Text.Trim());//GENTYPE
                            // 'CASH-BILL' is used again, so the modify select on this tab finds
                            // this row and not a summary row from the other tab.
                            this.cmd.Parameters.AddWithValue("@TH_BillType", "CASH-BILL");//BILLENTRY
                            this.cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");//TYPE
                            this.cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                            this.cmd.Parameters.AddWithValue("@TH_AddDate", System.DateTime.Now.Date);//ADDDATE
                            this.cmd.Parameters.AddWithValue("@TH_Uid", buid);
                            this.cmd.Parameters.AddWithValue("@Session", session);
                            this.cmd.Parameters.AddWithValue("@SubFirm", this.cmbTWOFIRM.Text.Trim());
                            this.cmd.Parameters.AddWithValue("@Firm", organization);
                            // The connection is opened, used and closed again for the summary row,
                            // as for each line.
                            this.con.Open();
                            this.cmd.ExecuteNonQuery();
                            this.con.Close();

                            #endregion INSERTFULL

                            #region MESSAGETWOPRINT

                            // The message appears only after the summary row is written.
                            System.Windows.Forms.MessageBox.Show("BILL SAVED SUCCESSFULLY");

                            if (System.Windows.Forms.MessageBox.Show("DO YOU WANT TO PRINT ? PRESS YES", "PRINT INFO", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                            {
                                // GETTWOPRINT runs before the tab is cleared, so it can read the
                                // saved bill. An exception from it skips the clearing.
                                this.GETTWOPRINT();
                            }

                            #endregion MESSAGETWOPRINT

                            #region CLEAR

                            // The second tab also has vehicle-owner and location lookup grids. All
                            // of them are emptied and hidden so that stale suggestions do not show
                            // on the next bill.
                            this.dgvTwoBillToList.DataSource = null;
                            this.dgvTwoBillToList.Visible = false;
                            this.dgvTwoMaterialList.DataSource = null;
                            this.dgvTwoMaterialList.Visible = false;
                            this.dgvTwoVehOwnerList.DataSource = null;
                            this.dgvTwoVehOwnerList.Visible = false;
                            this.dgvTwoFromLocation.DataSource = null;
                            this.dgvTwoFromLocation.Visible = false;
                            this.dgvTwoToLocation.DataSource = null;
                            this.dgvTwoToLocation.Visible = false;

                            // dgvCASH is cleared without unbinding, the same approach as the New
                            // branch on the first tab.
                            this.dgvCASH.Rows.Clear();
                            this.txtTWOBILLTOID.Text = "";
                            this.txtTWOBILLTONAME.Text = "";
                            this.txtTWOFROM.Text = "";
                            this.txtTWOTO.Text = "";
                            this.txtTWOEXTRALABEL1.Text = "";
                            this.txtTWOOTHCHG.Text = "";
                            this.txtTWOGROUNDOFF.Text = "";
                            this.txtTWOGTOTAL.Text = "";
                            this.txtTWOTDSPER.Text = "";
                            this.txtTWOTDSAMT.Text = "";
                            this.txtTWOTROUNDOFF.Text = "";
                            this.txtTWOTAMOUNT.Text = "";
                            this.txtTWOTOTCHALLAN.Text = "";
                            this.txtTWOTOTBAG.Text = "";
                            this.txtTWOTOTWEIGHT.Text = "";
                            this.txtTWOTOTRENT.Text = "";
                            this.txtTWOTOTAMOUNT.Text = "";
                            // getroundvalueTWO is reset to 0.00, like its first-tab counterpart.
                            this.getroundvalueTWO = 0.00;
                            this.txtTWOINVOICENO.Text = "";
                            // As on the first tab, the next series number is fetched only after a
                            // new save.
                            this.GETBILLSERIESBINDTWO();
                            // Focus moves to this tab's firm combo.
                            this.cmbTWOFIRM.Focus();

                            #endregion CLEAR
                        }

                        #endregion NEW

                        #region MODIFY

                        // There are no challans to unflag on this tab, so modify starts directly
                        // with the delete. Its order is delete lines, insert current rows, then
                        // update or create the ARBILL row, all in one transaction.
                        if (this.rbtnTWOMODIFY.Checked == true)//MODIFY
                        {
                            #region MODIFYDELETE

                            // Only "BILL" rows with bill type "CASH-BILL" are removed. The ARBILL
                            // row is kept and updated in place below.
                            string modifydel = "delete from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            // Modify on this tab opens one connection and starts a transaction
                            // before the delete, unlike New on this tab.
                            this.con.Open();
                            // Every command down to the commit is created with trantwo.
                            SqlTransaction trantwo = this.con.BeginTransaction();
                            this.cmd = new SqlCommand(modifydel, this.con, trantwo);
                            this.cmd.Parameters.AddWithValue("@TH_No", this.txtTWOINVOICENO.Text.Trim());
                            this.cmd.Parameters.AddWithValue("@TH_EntryType", this.cmbTWOENTRYTYPE.Text.Trim());
                            this.cmd.Parameters.AddWithValue("@TH_TripType", this.cmbTWOTRIPTYPE.Text.Trim());
                            this.cmd.Parameters.AddWithValue("@TH_GenType", this.cmbTWOTYPE.Text.Trim());
                            // 'CASH-BILL' limits the delete to this tab's lines, so lines of a
                            // cash rent bill with the same number are left alone.
                            this.cmd.Parameters.AddWithValue("@TH_BillType", "CASH-BILL");
                            this.cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            this.cmd.Parameters.AddWithValue("@Session", session);
                            // SubFirm is the firm combo, the value the lines were saved with.
                            this.cmd.Parameters.AddWithValue("@SubFirm", this.cmbTWOFIRM.Text.Trim());
                            this.cmd.Parameters.AddWithValue("@Firm", organization);
                            // Example: a bill saved with 4 lines and now showing 2 grid rows loses
                            // all 4 here and gets 2 back in the loop below.
                            this.cmd.ExecuteNonQuery();

                            #endregion MODIFYDELETE

                            #region MODIFYPARTIALINSERT

                            // The loop runs one insert per row. No challan update follows, since
                            // these lines are not tied to challans.
                            for (int i = 0; i < this.dgvCASH.Rows.Count; i++)
                            {
                                string insertpartial = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_Date,TH_BillToId,TH_BillToName,TH_PType," +
                                  "TH_Month,TH_Year,TH_FromWP,TH_ToWP,TH_BiltyDate,TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FPartyId,TH_FPartyName," +
                                  "TH_TPartyId,TH_TPartyName,TH_FLocation,TH_TLocation,TH_TMaterial,TH_BAGKG," +
                                  "TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount,TH_GROSSAMOUNT," +
                                  "TH_EXTRAAL,TH_EXTRALABEL3,TH_EXTRA,TH_ROUNDOFF,TH_GROSSAMOUNTDISC,TH_TDSPER,TH_TDSAMT,TH_TDSROUNDOFF,TH_AMOUNT," +
                                  "TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type," +
                                  "TH_THStatus,TH_AddDate,TH_Uid,Session,SubFirm,Firm)values(@TH_Prefix,@TH_No,@TH_Date,@TH_BillToId,@TH_BillToName," +
                                  "@TH_PType,@TH_Month,@TH_Year,@TH_FromWP,@TH_ToWP,@TH_BiltyDate,@TH_BiltyNo,@TH_VehicleNo,@TH_VehicleType,@TH_FPartyId,@TH_FPartyName,@TH_TPartyId,@TH_TPartyName,@TH_FLocation,@TH_TLocation,@TH_TMaterial,@TH_BAGKG,@TH_BAG,@TH_Weight,@TH_KMDIST,@TH_KattRate,@TH_KattAmt,@TH_LoadingRate,@TH_LoadingAmount,@TH_UnLoadingRate,@TH_UnLoadingAmount,@TH_GROSSAMOUNT,@TH_EXTRAAL,@TH_EXTRALABEL3,@TH_EXTRA,@TH_ROUNDOFF,@TH_GROSSAMOUNTDISC,@TH_TDSPER,@TH_TDSAMT,@TH_TDSROUNDOFF,@TH_AMOUNT," +
                                  "@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid,@Session,@SubFirm,@Firm)";
                                // Each line command carries trantwo, so the inserts are undone
                                // together with the delete if anything fails before the commit.
                                this.cmd = new SqlCommand(insertpartial, this.con, trantwo);
                                // seriesprefixtwo is used as it stands; this branch does not fetch
                                // it again.
                                this.cmd.Parameters.AddWithValue("@TH_Prefix", this.seriesprefixtwo);
                                this.cmd.Parameters.AddWithValue("@TH_No", this.txtTWOINVOICENO.Text.Trim());
                                // The bill date now in the picker replaces the one the lines had
                                // before.
                                this.cmd.Parameters.AddWithValue("@TH_Date", System.Convert.ToDateTime(this.dateTwoBill.Text));
                                this.cmd.Parameters.AddWithValue("@TH_BillToId", this.txtTWOBILLTOID.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_BillToName", this.txtTWOBILLTONAME.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_PType", "");
                                this.cmd.Parameters.AddWithValue("@TH_Month", this.cmbTWOMONTH.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_Year", this.cmbTWOYEAR.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_FromWP", DBNull.Value);
                                this.cmd.Parameters.AddWithValue("@TH_ToWP", DBNull.Value);
                                this.cmd.Parameters.AddWithValue("@TH_BiltyDate", System.Convert.ToDateTime(this.dgvCASH.Rows[i].Cells[2].FormattedValue.ToString()));
                                this.cmd.Parameters.AddWithValue("@TH_BiltyNo", this.dgvCASH.Rows[i].Cells[3].FormattedValue.ToString());//challanno
                                this.cmd.Parameters.AddWithValue("@TH_VehicleNo", this.dgvCASH.Rows[i].Cells[4].FormattedValue.ToString());//lorryno
                                this.cmd.Parameters.AddWithValue("@TH_VehicleType", this.dgvCASH.Rows[i].Cells[5].FormattedValue.ToString());//vehicletype
                                this.cmd.Parameters.AddWithValue("@TH_FPartyId", "");
                                this.cmd.Parameters.AddWithValue("@TH_FPartyName", this.txtTWOFROM.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_TPartyId", "");
                                this.cmd.Parameters.AddWithValue("@TH_TPartyName", this.txtTWOTO.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_FLocation", this.dgvCASH.Rows[i].Cells[6].FormattedValue.ToString());//from
                                this.cmd.Parameters.AddWithValue("@TH_TLocation", this.dgvCASH.Rows[i].Cells[7].FormattedValue.ToString());//to
                                this.cmd.Parameters.AddWithValue("@TH_TMaterial", this.dgvCASH.Rows[i].Cells[8].FormattedValue.ToString());//material
                                this.cmd.Parameters.AddWithValue("@TH_BAGKG", this.dgvCASH.Rows[i].Cells[9].FormattedValue.ToString());//bagkg
                                this.cmd.Parameters.AddWithValue("@TH_BAG", this.dgvCASH.Rows[i].Cells[10].FormattedValue.ToString());//default1
                                this.cmd.Parameters.AddWithValue("@TH_Weight", this.dgvCASH.Rows[i].Cells[11].FormattedValue.ToString());//weight
                                this.cmd.Parameters.AddWithValue("@TH_KMDIST", this.dgvCASH.Rows[i].Cells[12].FormattedValue.ToString());//km
                                this.cmd.Parameters.AddWithValue("@TH_KattRate", this.dgvCASH.Rows[i].Cells[13].FormattedValue.ToString());//katrate
                                this.cmd.Parameters.AddWithValue("@TH_KattAmt", this.dgvCASH.Rows[i].Cells[14].FormattedValue.ToString());//kattamount
                                this.cmd.Parameters.AddWithValue("@TH_LoadingRate", this.dgvCASH.Rows[i].Cells[15].FormattedValue.ToString());//loadingrate
                                this.cmd.Parameters.AddWithValue("@TH_LoadingAmount", this.dgvCASH.Rows[i].Cells[16].FormattedValue.ToString());//loadingamount
                                this.cmd.Parameters.AddWithValue("@TH_UnLoadingRate", this.dgvCASH.Rows[i].Cells[17].FormattedValue.ToString());//unloadingrate
                                this.cmd.Parameters.AddWithValue("@TH_UnLoadingAmount", this.dgvCASH.Rows[i].Cells[18].FormattedValue.ToString());//unloadingamount
                                this.cmd.Parameters.AddWithValue("@TH_GROSSAMOUNT", this.dgvCASH.Rows[i].Cells[19].FormattedValue.ToString());//freight
                                this.cmd.Parameters.AddWithValue("@TH_EXTRAAL", this.cmbTWOOTHCHGAL.Text.Trim());//EXTRAAL
                                this.cmd.Parameters.AddWithValue("@TH_EXTRALABEL3", (System.Convert.ToInt32(this.txtTWOEXTRALABEL1.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOEXTRALABEL1.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_EXTRA", (System.Convert.ToInt32(this.txtTWOOTHCHG.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOOTHCHG.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (System.Convert.ToInt32(this.txtTWOGROUNDOFF.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOGROUNDOFF.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (System.Convert.ToInt32(this.txtTWOGTOTAL.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOGTOTAL.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_TDSPER", (System.Convert.ToInt32(this.txtTWOTDSPER.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTDSPER.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_TDSAMT", (System.Convert.ToInt32(this.txtTWOTDSAMT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTDSAMT.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (System.Convert.ToInt32(this.txtTWOTROUNDOFF.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTROUNDOFF.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_AMOUNT", (System.Convert.ToInt32(this.txtTWOTAMOUNT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTAMOUNT.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_EntryType", this.cmbTWOENTRYTYPE.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_TripType", this.cmbTWOTRIPTYPE.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_GenType", this.cmbTWOTYPE.Text.Trim());//GENTYPE
                                this.cmd.Parameters.AddWithValue("@TH_BillType", "CASH-BILL");//BILLENTRY
                                this.cmd.Parameters.AddWithValue("@TH_Type", "BILL");//TYPE
                                this.cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                // TH_AddDate takes today's date again because the lines are
                                // recreated.
                                this.cmd.Parameters.AddWithValue("@TH_AddDate", System.DateTime.Now.Date);//ADDDATE
                                this.cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                this.cmd.Parameters.AddWithValue("@Session", session);
                                this.cmd.Parameters.AddWithValue("@SubFirm", this.cmbTWOFIRM.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@Firm", organization);
                                // The row count of each insert is not checked; an exception is the
                                // only way a failure shows.
                                this.cmd.ExecuteNonQuery();
                            }

                            #endregion MODIFYPARTIALINSERT

                            #region MODIFYFULLINSERT

                            // HasRows is captured before the reader is closed.
                            string modifyselect = "select TH_ARReceiptNo from PCSNP_TRIPHISTORY where TH_ARReceiptNo=@TH_ARReceiptNo and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm and TH_BillType=@TH_BillType";
                            // The select finds this invoice's ARBILL row by receipt number, type,
                            // session, sub-firm, firm and 'CASH-BILL'.
                            this.cmd = new SqlCommand(modifyselect, this.con, trantwo);
                            this.cmd.Parameters.AddWithValue("@TH_ARReceiptNo", this.txtTWOINVOICENO.Text.Trim());
                            this.cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                            this.cmd.Parameters.AddWithValue("@TH_BillType", "CASH-BILL");
                            this.cmd.Parameters.AddWithValue("@Session", session);
                            this.cmd.Parameters.AddWithValue("@SubFirm", this.cmbTWOFIRM.Text.Trim());
                            this.cmd.Parameters.AddWithValue("@Firm", organization);
                            // cmd is the same field as this.cmd, which holds the select just
                            // built.
                            SqlDataReader dr2 = cmd.ExecuteReader();
                            bool verify2 = (dr2 == null) ? false : dr2.HasRows;
                            // SqlClient refuses another command on this connection while the
                            // reader is open, unless the connection enables multiple active result
                            // sets.
                            dr2.Close();

                            // Update or insert keeps a single ARBILL row for the invoice.
                            if (verify2 == true)
                            {
                                // The update sets the modify date and the modifying user, and
                                // leaves TH_Prefix, TH_AddDate and TH_Uid as they were.
                                string modifyupdate = "update PCSNP_TRIPHISTORY set TH_No=@TH_No,TH_Date=@TH_Date,TH_BillToId=@TH_BillToId,TH_BillToName=@TH_BillToName," +
                                 "TH_ROUNDOFF=@TH_ROUNDOFF,TH_TDSPER=@TH_TDSPER,TH_TDSAMT=@TH_TDSAMT,TH_GROSSAMOUNTDISC=@TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF=@TH_TDSROUNDOFF,TH_AMOUNT=@TH_AMOUNT,TH_DR=@TH_DR,TH_CR=@TH_CR," +
                                "TH_EntryType=@TH_EntryType,TH_TripType=@TH_TripType,TH_GenType=@TH_GenType,TH_BillType=@TH_BillType,TH_Type=@TH_Type,TH_THStatus=@TH_THStatus,TH_ModifyDate=@TH_ModifyDate,TH_MUid=@TH_MUid where TH_ARReceiptNo=@TH_ARReceiptNo" +
                                " and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm and TH_BillType=@TH_BillType";
                                this.cmd = new SqlCommand(modifyupdate, this.con, trantwo);
                                this.cmd.Parameters.AddWithValue("@TH_No", this.txtTWOINVOICENO.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_Date", System.Convert.ToDateTime(this.dateTwoBill.Text));
                                this.cmd.Parameters.AddWithValue("@TH_BillToId", this.txtTWOBILLTOID.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_BillToName", this.txtTWOBILLTONAME.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (System.Convert.ToInt32(this.txtTWOGROUNDOFF.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOGROUNDOFF.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_TDSPER", (System.Convert.ToInt32(this.txtTWOTDSPER.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTDSPER.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_TDSAMT", (System.Convert.ToInt32(this.txtTWOTDSAMT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTDSAMT.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (System.Convert.ToInt32(this.txtTWOGTOTAL.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOGTOTAL.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (System.Convert.ToInt32(this.txtTWOTROUNDOFF.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTROUNDOFF.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_AMOUNT", (System.Convert.ToInt32(this.txtTWOTAMOUNT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTAMOUNT.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_DR", (System.Convert.ToInt32(this.txtTWOTAMOUNT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTAMOUNT.Text.Trim()) : 0);
                                // settamountTWO is written as it stands, as in the other writes on
                                // this tab.
                                this.cmd.Parameters.AddWithValue("@TH_CR", this.settamountTWO);
                                this.cmd.Parameters.AddWithValue("@TH_EntryType", this.cmbTWOENTRYTYPE.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_TripType", this.cmbTWOTRIPTYPE.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_GenType", this.cmbTWOTYPE.Text.Trim());//GENTYPE
                                this.cmd.Parameters.AddWithValue("@TH_BillType", "CASH-BILL");//BILLENTRY
                                this.cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                // TH_ModifyDate is today's date without the time.
                                this.cmd.Parameters.AddWithValue("@TH_ModifyDate", System.DateTime.Now.Date);
                                this.cmd.Parameters.AddWithValue("@TH_MUid", buid);
                                this.cmd.Parameters.AddWithValue("@TH_ARReceiptNo", this.txtTWOINVOICENO.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                                this.cmd.Parameters.AddWithValue("@Session", session);
                                this.cmd.Parameters.AddWithValue("@SubFirm", this.cmbTWOFIRM.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@Firm", organization);
                                // The update applies to every row matching the filter; the select
                                // only proved that at least one exists.
                                this.cmd.ExecuteNonQuery();
                            }
                            else
                            {
                                // When no ARBILL row matched, a new one is inserted, so the
                                // invoice still has its summary row.
                                string modifyisnert = "insert into PCSNP_TRIPHISTORY(TH_Prefix,TH_No,TH_ARRECEIPTNO,TH_Date,TH_BillToId,TH_BillToName," +
                                "TH_ROUNDOFF,TH_TDSPER,TH_TDSAMT,TH_GROSSAMOUNTDISC,TH_TDSROUNDOFF,TH_AMOUNT,TH_DR,TH_CR," +
                                "TH_EntryType,TH_TripType,TH_GenType,TH_BillType,TH_Type,TH_THStatus,TH_AddDate,TH_UId,Session,SubFirm,Firm)values(@TH_Prefix,@TH_No,@TH_ARRECEIPTNO,@TH_Date,@TH_BillToId,@TH_BillToName," +
                                "@TH_ROUNDOFF,@TH_TDSPER,@TH_TDSAMT,@TH_GROSSAMOUNTDISC,@TH_TDSROUNDOFF,@TH_AMOUNT,@TH_DR,@TH_CR," +
                                "@TH_EntryType,@TH_TripType,@TH_GenType,@TH_BillType,@TH_Type,@TH_THStatus,@TH_AddDate,@TH_Uid,@Session,@SubFirm,@Firm)";
                                this.cmd = new SqlCommand(modifyisnert, this.con, trantwo);
                                // The prefix is whatever seriesprefixtwo holds at this point.
                                this.cmd.Parameters.AddWithValue("@TH_Prefix", this.seriesprefixtwo);
                                this.cmd.Parameters.AddWithValue("@TH_No", this.txtTWOINVOICENO.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_ARReceiptNo", this.txtTWOINVOICENO.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_Date", System.Convert.ToDateTime(this.dateTwoBill.Text));
                                this.cmd.Parameters.AddWithValue("@TH_BillToId", this.txtTWOBILLTOID.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_BillToName", this.txtTWOBILLTONAME.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_ROUNDOFF", (System.Convert.ToInt32(this.txtTWOGROUNDOFF.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOGROUNDOFF.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_TDSPER", (System.Convert.ToInt32(this.txtTWOTDSPER.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTDSPER.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_TDSAMT", (System.Convert.ToInt32(this.txtTWOTDSAMT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTDSAMT.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_GROSSAMOUNTDISC", (System.Convert.ToInt32(this.txtTWOGTOTAL.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOGTOTAL.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_TDSROUNDOFF", (System.Convert.ToInt32(this.txtTWOTROUNDOFF.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTROUNDOFF.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_AMOUNT", (System.Convert.ToInt32(this.txtTWOTAMOUNT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTAMOUNT.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_DR", (System.Convert.ToInt32(this.txtTWOTAMOUNT.Text.Trim().Length)) > 0 ? System.Convert.ToDecimal(this.txtTWOTAMOUNT.Text.Trim()) : 0);
                                this.cmd.Parameters.AddWithValue("@TH_CR", this.settamountTWO);
                                this.cmd.Parameters.AddWithValue("@TH_EntryType", this.cmbTWOENTRYTYPE.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_TripType", this.cmbTWOTRIPTYPE.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_GenType", this.cmbTWOTYPE.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@TH_BillType", "CASH-BILL");
                                this.cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                                this.cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                                // This row's TH_AddDate is today because it is created during the
                                // modify.
                                this.cmd.Parameters.AddWithValue("@TH_AddDate", System.DateTime.Now.Date);
                                this.cmd.Parameters.AddWithValue("@TH_Uid", buid);
                                this.cmd.Parameters.AddWithValue("@Session", session);
                                this.cmd.Parameters.AddWithValue("@SubFirm", this.cmbTWOFIRM.Text.Trim());
                                this.cmd.Parameters.AddWithValue("@Firm", organization);
                                // The insert runs inside trantwo, like the rest of the branch.
                                this.cmd.ExecuteNonQuery();
                            }
                            // Commit makes the delete, the new lines and the ARBILL change
                            // permanent together.
                            trantwo.Commit();
                            // The connection is closed before the message boxes.
                            this.con.Close();

                            #endregion MODIFYFULLINSERT

                            #region MODIFYMESSAGETWOBILL

                            // The update message shows only after the commit.
                            System.Windows.Forms.MessageBox.Show("BILL UPDATED SUCCESSFULLY");

                            if (System.Windows.Forms.MessageBox.Show("DO YOU WANT TO PRINT ? PRESS YES", "PRINT INFO", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                            {
                                // GETTWOPRINT runs before the clearing, as in New.
                                this.GETTWOPRINT();
                            }

                            #endregion MODIFYMESSAGETWOBILL

                            #region MODIFYCLEAR

                            // All five lookup grids of this tab are emptied and hidden again.
                            this.dgvTwoBillToList.DataSource = null;
                            this.dgvTwoBillToList.Visible = false;
                            this.dgvTwoMaterialList.DataSource = null;
                            this.dgvTwoMaterialList.Visible = false;
                            this.dgvTwoVehOwnerList.DataSource = null;
                            this.dgvTwoVehOwnerList.Visible = false;
                            this.dgvTwoFromLocation.DataSource = null;
                            this.dgvTwoFromLocation.Visible = false;
                            this.dgvTwoToLocation.DataSource = null;
                            this.dgvTwoToLocation.Visible = false;

                            // Unbinding must come before Rows.Clear, as on the first tab.
                            this.dgvCASH.DataSource = null;
                            this.dgvCASH.Rows.Clear();
                            this.txtTWOBILLTOID.Text = "";
                            this.txtTWOBILLTONAME.Text = "";
                            this.txtTWOFROM.Text = "";
                            this.txtTWOTO.Text = "";
                            this.txtTWOEXTRALABEL1.Text = "";
                            this.txtTWOOTHCHG.Text = "";
                            this.txtTWOGROUNDOFF.Text = "";
                            this.txtTWOGTOTAL.Text = "";
                            this.txtTWOTDSPER.Text = "";
                            this.txtTWOTDSAMT.Text = "";
                            this.txtTWOTROUNDOFF.Text = "";
                            this.txtTWOTAMOUNT.Text = "";
                            this.txtTWOTOTCHALLAN.Text = "";
                            this.txtTWOTOTBAG.Text = "";
                            this.txtTWOTOTWEIGHT.Text = "";
                            this.txtTWOTOTRENT.Text = "";
                            this.txtTWOTOTAMOUNT.Text = "";
                            // getroundvalueTWO is reset so it does not carry into the next bill.
                            this.getroundvalueTWO = 0.00;
                            // The invoice box stays empty, and no new series number is fetched
                            // after a modify.
                            this.txtTWOINVOICENO.Text = "";
                            // Focus returns to this tab's firm combo.
                            this.cmbTWOFIRM.Focus();

                            #endregion MODIFYCLEAR
                        }

                        #endregion MODIFY
                    }
                }

                #endregion BILLNOCHALLAN
            }
            catch (SqlException show)
            {
                // A SqlException is caught first so that database errors are reported. Both
                // handlers show the full exception text, including its stack trace. Closing the
                // connection rolls back an uncommitted transaction; a new bill on the cash tab
                // keeps what it already wrote.
                System.Windows.Forms.MessageBox.Show(show.ToString());
            }
            catch (Exception show)
            {
                // Any other exception, such as a FormatException from Convert.ToDecimal or
                // Convert.ToDateTime or an error from a print routine, shows its full text the
                // same way.
                System.Windows.Forms.MessageBox.Show(show.ToString());
            }
            finally
            {
                // This closes a connection left open when an exception was thrown between an Open
                // and its Close. Closing a connection that is already closed does nothing.
                con.Close();
            }
        }

        #endregion SAVE-AND-UPDATE-&-PRINT-BUTTON

    }
}
