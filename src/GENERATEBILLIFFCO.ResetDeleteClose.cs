/*
 * Handles the Delete and Close buttons of a two-tab billing form and releases its designer
 * components. Delete acts only on the selected tab: the tbpIFFCO tab works with IFFCO-SOCIETY
 * bills and the tbpIFFCOCASH tab with IFFCO-CASH bills. Both run parallel updates against
 * PCSNP_TRIPHISTORY, filtered by the shared session and organization plus that tab's own invoice
 * number, firm, entry type, trip type and type combo text. Every statement reuses the shared con
 * and cmd fields, opening the connection just before it runs and closing it right after. Whether a
 * delete succeeds or the tab is not in modify mode, the tab's grids, text boxes and running
 * amounts are cleared.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLIFFCO : Form
    {
        /// <summary>
        /// Shared connection, opened and closed around each statement instead of being held open;
        /// the finally block in btnDELETE_Click closes it again on any exception.
        /// </summary>
        SqlConnection con;
        /// <summary>
        /// Replaced with a new SqlCommand for every statement, so parameters from one statement
        /// never carry over to the next.
        /// </summary>
        SqlCommand cmd;
        string organization;
        string session;
        /// <summary>
        /// Written to TH_CUid on every row that Delete marks with status "D".
        /// </summary>
        string buid;
        /// <summary>
        /// The ONE pair belongs to the society tab and the TWO pair to the cash tab; each pair is
        /// set to 0 whenever its tab is cleared.
        /// </summary>
        double getroundvalueONE;
        double settamountONE;
        double getroundvalueTWO;
        double settamountTWO;
        private IContainer components;
        /// <summary>
        /// The tab that is selected here decides which branch of btnDELETE_Click runs.
        /// </summary>
        private Guna.UI2.WinForms.Guna2TabControl gunaTCIFFCO;
        private TabPage tbpIFFCO;
        public DateTimePicker dateOneBill;
        private RadioButton rbtnONENEW;
        private RadioButton rbtnONEMODIFY;
        /// <summary>
        /// Its trimmed text is the TH_No key for every delete statement on the society tab.
        /// </summary>
        public TextBox txtONEINVOICENO;
        public TextBox txtONEBILLTONAME;
        protected TextBox txtONEBILLTOID;
        /// <summary>
        /// Its trimmed text is the SubFirm filter for the bill rows on the society tab.
        /// </summary>
        private ComboBox cmbONEFIRM;
        public ComboBox cmbONEENTRYTYPE;
        /// <summary>
        /// This text is used both as TH_GenType for bill rows and as TH_Type for the linked challan
        /// rows.
        /// </summary>
        public ComboBox cmbONETYPE;
        public ComboBox cmbONETRIPTYPE;
        private TabPage tbpIFFCOCASH;
        protected TextBox txtONETO;
        protected TextBox txtONEFROM;
        /// <summary>
        /// Unbound and emptied after a society-tab delete or clear.
        /// </summary>
        private DataGridView dgvIFFCOPCF;
        private DataGridView dgvIFFCOCASH;
        protected TextBox txtTWODESTINATION;
        protected TextBox txtTWOSOURCE;
        public DateTimePicker dateTwoBill;
        private RadioButton rbtnTWONEW;
        private RadioButton rbtnTWOMODIFY;
        public TextBox txtTWOINVOICENO;
        public TextBox txtTWOBILLTONAME;
        protected TextBox txtTWOBILLTOID;
        private ComboBox cmbTWOFIRM;
        public ComboBox cmbTWOENTRYTYPE;
        public ComboBox cmbTWOTYPE;
        public ComboBox cmbTWOTRIPTYPE;
        private TextBox txtONETROUNDOFF;
        private TextBox txtONEGROUNDOFF;
        private TextBox txtONEEXTRALABEL1;
        private TextBox txtONETAMOUNT;
        private TextBox txtONEOTHCHG;
        private TextBox txtONEGTOTAL;
        private TextBox txtONETDSAMT;
        private TextBox txtONETDSPER;
        private TextBox txtTWOTROUNDOFF;
        private TextBox txtTWOGROUNDOFF;
        private TextBox txtTWOEXTRALABEL1;
        private TextBox txtTWOTAMOUNT;
        private TextBox txtTWOOTHCHG;
        private TextBox txtTWOGTOTAL;
        private TextBox txtTWOTDSAMT;
        private TextBox txtTWOTDSPER;
        private DataGridView dgvTwoToLocation;
        private DataGridView dgvTwoFromLocation;
        private DataGridView dgvTwoMaterialList;
        private DataGridView dgvOneBillToList;
        private DataGridView dgvTwoBillToList;
        /// <summary>
        /// Shared tooltip that flags an empty invoice number on either tab.
        /// </summary>
        private ToolTip toolTip;

        #region FUNCTION
        private void btnRESET_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Soft-deletes the bill shown on the selected tab and then clears that tab; when the tab
        /// is not in modify mode it only clears the tab.
        /// </summary>
        private void btnDELETE_Click(object sender, EventArgs e)
        {
            try
            {
                // The two tab checks are separate ifs, but only one tab can be selected, so at
                // most one branch runs.
                if (gunaTCIFFCO.SelectedTab == tbpIFFCO)
                {
                    // Rows are deleted only in modify mode; in any other mode the else branch just
                    // resets the tab.
                    if (rbtnONEMODIFY.Checked == true)
                    {
                        // The text is trimmed first, so a number made only of spaces counts as
                        // empty; the tooltip is shown and nothing is written.
                        if (string.IsNullOrEmpty(txtONEINVOICENO.Text.Trim()))
                        {
                            toolTip.ToolTipTitle = "EMPTY";
                            toolTip.Show("BILL NO. SHOULDN'T EMPTY", txtONEINVOICENO);
                            txtONEINVOICENO.Focus();
                        }
                        else
                        {
                            // Unlinks challans from the bill: it blanks TH_CTB and TH_CTBNo and
                            // nulls TH_CTBDate on rows whose TH_ChallanNo appears in the
                            // TH_BiltyNo column of this bill's BILL rows. For example, if bill 15
                            // has rows with TH_BiltyNo 101 and 102, the challan rows numbered 101
                            // and 102 lose their link. The inner bill lookup filters SubFirm by
                            // the firm combo, while the outer challan filter uses organization as
                            // SubFirm.
                            string UPDTURLBILLPOD = "UPDATE PCSNP_TRIPHISTORY SET TH_CTB=@TH_CTB,TH_CTBNo=@TH_CTBNo,TH_CTBDate=@TH_CTBDate WHERE TH_ChallanNo IN (SELECT TH_BiltyNo FROM PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm) and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_Type=@TH_ChallanType and Session=@Session and SubFirm=@ChallanSubFirm and Firm=@Firm";
                            cmd = new SqlCommand(UPDTURLBILLPOD, con);
                            cmd.Parameters.AddWithValue("@TH_CTB", "");
                            cmd.Parameters.AddWithValue("@TH_CTBNO", "");
                            // DBNull.Value writes SQL NULL; a plain C# null would leave the
                            // parameter with no value.
                            cmd.Parameters.AddWithValue("@TH_CTBDate", DBNull.Value);
                            cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-SOCIETY");
                            cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            // The challan rows are matched by TH_Type equal to the same combo text
                            // that the bill rows use as TH_GenType.
                            cmd.Parameters.AddWithValue("@TH_ChallanType", cmbONETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                            // Challan rows are scoped to the organization as their SubFirm, not to
                            // the firm chosen in the combo.
                            cmd.Parameters.AddWithValue("@ChallanSubFirm", organization);
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            // No transaction wraps the three statements, so if a later statement
                            // throws, the updates already run stay committed.
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
                            // Rows are kept; TH_THStatus is set to "D" and TH_CUid records buid,
                            // matching only this bill's rows of type BILL.
                            string DLTCHLN = "update PCSNP_TRIPHISTORY set TH_THStatus=@TH_THStatus,TH_CUid=@TH_CUid where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            cmd = new SqlCommand(DLTCHLN, con);
                            cmd.Parameters.AddWithValue("@TH_THStatus", "D");
                            cmd.Parameters.AddWithValue("@TH_CUid", buid);
                            cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-SOCIETY");
                            cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
                            // Same statement text as above, but with TH_Type "ARBILL", so the
                            // bill's ARBILL rows with the same number are marked as well.
                            string DLTBLL = "update PCSNP_TRIPHISTORY set TH_THStatus=@TH_THStatus,TH_CUid=@TH_CUid where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            cmd = new SqlCommand(DLTBLL, con);
                            cmd.Parameters.AddWithValue("@TH_THStatus", "D");
                            cmd.Parameters.AddWithValue("@TH_CUid", buid);
                            cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-SOCIETY");
                            cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
                            // The row counts from ExecuteNonQuery are ignored, so this message
                            // appears even when no row matched.
                            MessageBox.Show("BILL DELETED SUCCESSFULLY");
                            // Each grid's DataSource is set to null before Rows.Clear, because
                            // DataGridView refuses to clear rows on a data-bound grid.
                            dgvOneBillToList.DataSource = null;
                            dgvOneBillToList.Visible = false;
                            dgvIFFCOPCF.DataSource = null;
                            dgvIFFCOPCF.Rows.Clear();
                            txtONEBILLTOID.Text = "";
                            txtONEBILLTONAME.Text = "";
                            txtONEFROM.Text = "";
                            txtONETO.Text = "";
                            txtONEGTOTAL.Text = "";
                            txtONEEXTRALABEL1.Text = "";
                            txtONEOTHCHG.Text = "";
                            txtONEGROUNDOFF.Text = "";
                            txtONEGTOTAL.Text = "";
                            txtONETDSPER.Text = "";
                            txtONETDSAMT.Text = "";
                            txtONETROUNDOFF.Text = "";
                            txtONETAMOUNT.Text = "";
                            // Zeroes the society tab's running values so the next bill starts from
                            // nothing.
                            getroundvalueONE = 0;
                            settamountONE = 0;
                            // The invoice number is cleared only after all statements have run,
                            // since each of them reads it.
                            txtONEINVOICENO.Text = "";
                            dateOneBill.Focus();
                        }
                    }
                    else
                    {
                        // Not in modify mode: shows this message and then clears the same fields
                        // as after a successful delete.
                        MessageBox.Show("OOPS!!!");
                        dgvOneBillToList.DataSource = null;
                        dgvOneBillToList.Visible = false;
                        dgvIFFCOPCF.DataSource = null;
                        dgvIFFCOPCF.Rows.Clear();
                        txtONEBILLTOID.Text = "";
                        txtONEBILLTONAME.Text = "";
                        txtONEFROM.Text = "";
                        txtONETO.Text = "";
                        txtONEGTOTAL.Text = "";
                        txtONEEXTRALABEL1.Text = "";
                        txtONEOTHCHG.Text = "";
                        txtONEGROUNDOFF.Text = "";
                        txtONEGTOTAL.Text = "";
                        txtONETDSPER.Text = "";
                        txtONETDSAMT.Text = "";
                        txtONETROUNDOFF.Text = "";
                        txtONETAMOUNT.Text = "";
                        getroundvalueONE = 0;
                        settamountONE = 0;
                        txtONEINVOICENO.Text = "";
                        // When New is selected, GETBILLSERIESBINDONE is called again after the
                        // fields are cleared.
                        if (rbtnONENEW.Checked == true)
                        {
                            GETBILLSERIESBINDONE();
                        }
                        dateOneBill.Focus();
                    }
                }
                if (gunaTCIFFCO.SelectedTab == tbpIFFCOCASH)
                {
                    // Cash tab: same mode check and empty-number guard as the society tab, with
                    // the TWO controls.
                    if (rbtnTWOMODIFY.Checked == true)
                    {
                        if (string.IsNullOrEmpty(txtTWOINVOICENO.Text.Trim()))
                        {
                            toolTip.ToolTipTitle = "EMPTY";
                            toolTip.Show("BILL NO. SHOULDN'T EMPTY", txtTWOINVOICENO);
                            txtTWOINVOICENO.Focus();
                        }
                        else
                        {
                            // Unlike the society tab, this branch has no challan-unlink update; it
                            // only marks the bill's BILL rows, then its ARBILL rows, with the
                            // IFFCO-CASH bill type.
                            string DLTCHLN = "update PCSNP_TRIPHISTORY set TH_THStatus=@TH_THStatus,TH_CUid=@TH_CUid where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            cmd = new SqlCommand(DLTCHLN, con);
                            cmd.Parameters.AddWithValue("@TH_THStatus", "D");
                            cmd.Parameters.AddWithValue("@TH_CUid", buid);
                            cmd.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-CASH");
                            cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
                            string DLTBLL = "update PCSNP_TRIPHISTORY set TH_THStatus=@TH_THStatus,TH_CUid=@TH_CUid where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            cmd = new SqlCommand(DLTBLL, con);
                            cmd.Parameters.AddWithValue("@TH_THStatus", "D");
                            cmd.Parameters.AddWithValue("@TH_CUid", buid);
                            cmd.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "IFFCO-CASH");
                            // TH_Type "ARBILL" makes this second statement mark the companion rows
                            // of the same cash bill.
                            cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
                            // Shown after both updates, whether or not any rows matched.
                            MessageBox.Show("BILL DELETED SUCCESSFULLY");
                            // The cash tab also has three lookup grids (material, from and to
                            // location), each unbound and hidden along with the bill-to list.
                            dgvTwoBillToList.DataSource = null;
                            dgvTwoBillToList.Visible = false;
                            dgvTwoMaterialList.DataSource = null;
                            dgvTwoMaterialList.Visible = false;
                            dgvTwoFromLocation.DataSource = null;
                            dgvTwoFromLocation.Visible = false;
                            dgvTwoToLocation.DataSource = null;
                            dgvTwoToLocation.Visible = false;
                            dgvIFFCOCASH.DataSource = null;
                            dgvIFFCOCASH.Rows.Clear();
                            txtTWOBILLTOID.Text = "";
                            txtTWOBILLTONAME.Text = "";
                            txtTWOSOURCE.Text = "";
                            txtTWODESTINATION.Text = "";
                            txtTWOGTOTAL.Text = "";
                            txtTWOEXTRALABEL1.Text = "";
                            txtTWOOTHCHG.Text = "";
                            txtTWOGROUNDOFF.Text = "";
                            txtTWOGTOTAL.Text = "";
                            txtTWOTDSPER.Text = "";
                            txtTWOTDSAMT.Text = "";
                            txtTWOTROUNDOFF.Text = "";
                            txtTWOTAMOUNT.Text = "";
                            // Zeroes the cash tab's running values.
                            getroundvalueTWO = 0;
                            settamountTWO = 0;
                            txtTWOINVOICENO.Text = "";
                            dateTwoBill.Focus();
                        }
                    }
                    else
                    {
                        // Not in modify mode on the cash tab: shows this message and clears every
                        // cash field without touching the database.
                        MessageBox.Show("OOPS!!!");
                        dgvTwoBillToList.DataSource = null;
                        dgvTwoBillToList.Visible = false;
                        dgvTwoMaterialList.DataSource = null;
                        dgvTwoMaterialList.Visible = false;
                        dgvTwoFromLocation.DataSource = null;
                        dgvTwoFromLocation.Visible = false;
                        dgvTwoToLocation.DataSource = null;
                        dgvTwoToLocation.Visible = false;
                        dgvIFFCOCASH.DataSource = null;
                        dgvIFFCOCASH.Rows.Clear();
                        txtTWOBILLTOID.Text = "";
                        txtTWOBILLTONAME.Text = "";
                        txtTWOSOURCE.Text = "";
                        txtTWODESTINATION.Text = "";
                        txtTWOGTOTAL.Text = "";
                        txtTWOEXTRALABEL1.Text = "";
                        txtTWOOTHCHG.Text = "";
                        txtTWOGROUNDOFF.Text = "";
                        txtTWOGTOTAL.Text = "";
                        txtTWOTDSPER.Text = "";
                        txtTWOTDSAMT.Text = "";
                        txtTWOTROUNDOFF.Text = "";
                        txtTWOTAMOUNT.Text = "";
                        getroundvalueTWO = 0;
                        settamountTWO = 0;
                        txtTWOINVOICENO.Text = "";
                        // When New is selected, GETBILLSERIESBINDTWO is called again after the
                        // fields are cleared.
                        if (rbtnTWONEW.Checked == true)
                        {
                            GETBILLSERIESBINDTWO();
                        }
                        dateTwoBill.Focus();
                    }
                }
            }
            catch (SqlException Sqlerr)
            {
                // SqlException is caught before the general handler; both show the full exception
                // text, stack trace included.
                MessageBox.Show(Sqlerr.ToString());
            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
            }
            finally
            {
                // Runs on success and on failure; Close has no effect on a connection that is
                // already closed.
                con.Close();
            }
        }

        /// <summary>
        /// Closes the form only if the user confirms with OK; Cancel leaves it open.
        /// </summary>
        private void btnCLOSE_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
            {
                Close();
            }
        }
        #endregion
        /// <summary>
        /// Disposes the designer's component container when disposing is true, then lets the base
        /// Form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
