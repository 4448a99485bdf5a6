/*
 * A data-entry form for single trip records. Load reads the date, user id, session and firm from
 * the owning LOGIN form, fills the two type combos, places the look-up grids and resets to a new
 * entry with the next free number. Save checks required fields and rejects a challan number
 * already held by another current trip, then inserts a row or rewrites the loaded one. Delete
 * marks a row with status "D", and PASSENTRYNO loads a row and switches to modify mode. Load must
 * succeed first, because every query filters on the session and firm it sets.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class PCFIFFCOFCIENTRY : Form
    {
        /// <summary>
        /// Shared by every adapter and command in the form. Fill opens and closes it on its own
        /// when it is closed, while the Save and Delete commands open it explicitly, and each
        /// finally block closes it again as a fallback.
        /// </summary>
        private SqlConnection con;
        private SqlCommand cmd;
        private SqlDataAdapter da;
        private DataTable dt;
        private DataSet ds;
        /// <summary>
        /// CreateConnection must run on this instance before its SqlCon is read in the constructor.
        /// </summary>
        private DataLAccess dlac = new DataLAccess();
        /// <summary>
        /// Filled only in Load from the owner's controls. Until then they are null, and any query
        /// that passes them would bind null parameters.
        /// </summary>
        private string userlevel, buid, date, session, organization;
        /// <summary>
        /// Set through DATA before the form is shown.
        /// </summary>
        private string passuid, pwd, gettype;

        public PCFIFFCOFCIENTRY()
        {
            dlac.CreateConnection();
            // The form keeps its own SqlConnection built from the same connection string, so
            // opening and closing it does not affect the connection held by dlac.
            con = new SqlConnection(dlac.SqlCon.ConnectionString);
            components = new Container();
            // The tooltip is placed in the components container that is created just above, before
            // InitializeComponent runs.
            toolTipTitle = new ToolTip(components);
            InitializeComponent();
        }

        /// <summary>
        /// LOGIN hands over the user before Show; the session, firm and date are read from the
        /// owner in Load.
        /// </summary>
        public void DATA(string uid, string pwd, string type)
        {
            passuid = uid;
            this.pwd = pwd;
            gettype = type;
        }

        private void PCFIFFOCFCIENTRY_Load(object sender, EventArgs e)
        {
            try
            {
                // The cast throws if the owner is missing or is not a LOGIN. The general handler
                // then shows the error and the session and firm fields stay null.
                LOGIN objLogin = (LOGIN)this.Owner;
                date = objLogin.label9.Text;
                userlevel = objLogin.lbluserlevel.Text;
                // The firm is the title text after "->". For the title "TMS -> ABC", IndexOf gives
                // 4, so the text from index 6 is kept, including the leading space before "ABC".
                // Without "->" the -1 becomes 1 and only the first character is dropped.
                organization = objLogin.Text.Substring(objLogin.Text.IndexOf("->") + 2);
                session = objLogin.label13.Text;
                buid = objLogin.lbluid.Text;
                // Both halves of a hyphenated session become year choices: the text before the
                // last hyphen and the text after the first one. A session with no hyphen makes
                // Substring(0, -1) throw here.
                cmbYear.Items.Add(session.Substring(0, session.LastIndexOf("-")));
                cmbYear.Items.Add(session.Substring(session.IndexOf("-") + 1));
                // The combos are bound before RESETENTRY, so it can select their first item.
                BINDTYPE(cmbENTRYTYPE, "TRIP ENTRY");
                BINDTYPE(cmbTYPE, "TRIP");
                // The look-up lists open over the form below their boxes.
                SETLIST(dgvBillToList, txtPARTYNAME, 454);
                // The last argument is the list width in pixels, and the list is placed directly
                // under its box.
                SETLIST(dgvVehOwnerList, txtVEHICLENO, 312);
                SETLIST(dgvCenter, txtCENTER, 224);
                SETLIST(dgvFromLocation, txtFROMLOCATION, 224);
                SETLIST(dgvToLocation, txtTOLOCATION, 224);
                SETLIST(dgvMaterialList, txtMATERIAL, 312);
                SETLIST(dgvDriverList, txtDRIVERNAME, 454);
                SETLIST(dgvPumpList, txtPUMPNAME, 454);
                // This needs the date read above, because RESETENTRY parses it and derives the
                // month and year from it.
                RESETENTRY();
            }
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.ToString(), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception expe)
            {
                MessageBox.Show(expe.ToString(), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                con.Close();
            }
        }

        private void SETLIST(DataGridView list, TextBox box, int width)
        {
            list.Location = new System.Drawing.Point(box.Left, box.Bottom);
            // The height is capped at 300, or at the room left below the box minus a 4-pixel
            // margin. With ClientSize.Height 600 and box.Bottom 400 this gives Math.Min(300, 196)
            // = 196.
            list.Size = new System.Drawing.Size(width, Math.Min(300, ClientSize.Height - box.Bottom - 4));
            list.BringToFront();
        }

        /// <summary>
        /// Fills a combo with the PCSNP_TYPEID names of one type ("TRIP ENTRY" = TH_EntryType,
        /// "TRIP" = TH_TripType), as the bill screens do, and selects the first.
        /// </summary>
        private void BINDTYPE(ComboBox cmb, string type)
        {
            // This reuses the shared da field, so any later query replaces this adapter.
            da = new SqlDataAdapter("select TYPENAME from PCSNP_TYPEID WHERE TYPE=@TYPE", con);
            da.SelectCommand.Parameters.AddWithValue("@TYPE", type);
            DataTable dtTYPE = new DataTable();
            da.Fill(dtTYPE);
            // With no rows the combo is left unbound and RESETENTRY finds no items to select.
            if (dtTYPE.Rows.Count > 0)
            {
                cmb.DataSource = dtTYPE;
                cmb.DisplayMember = "TYPENAME";
                cmb.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The next entry number: one above the highest trip entry of this session and firm.
        /// </summary>
        private void GETENTRYNO()
        {
            // The next number is one above the highest one. With no rows, ISNULL turns the null
            // MAX into 0 and the result is 1. Rows of every TH_THStatus are counted, so numbers of
            // deleted trips are not handed out again. Every TH_No must be numeric, or the CAST
            // fails in SQL.
            da = new SqlDataAdapter("select ISNULL(MAX(CAST(TH_No AS INT)),0)+1 as TH_No from PCSNP_TRIPHISTORY where TH_Type=@TH_Type and Session=@Session and Firm=@Firm", con);
            da.SelectCommand.Parameters.AddWithValue("@TH_Type", "Trip");
            da.SelectCommand.Parameters.AddWithValue("@Session", session);
            da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
            DataTable dtNO = new DataTable();
            da.Fill(dtNO);
            // An aggregate query always returns one row, so Rows[0] exists even when the table is
            // empty.
            txtENTRYNO.Text = Convert.ToInt32(dtNO.Rows[0][0]).ToString();
        }

        /// <summary>
        /// Empties the entry for a new trip: next number, today's date and its month and year.
        /// </summary>
        private void RESETENTRY()
        {
            // Only direct children of the form are visited. Text boxes and grids inside a panel or
            // group box are neither cleared nor hidden here.
            foreach (Control c in Controls)
            {
                if (c is TextBox)
                    c.Text = "";
                if (c is DataGridView)
                {
                    ((DataGridView)c).DataSource = null;
                    c.Visible = false;
                }
            }
            cmbTRIP.SelectedIndex = -1;
            cmbMATCH.SelectedIndex = -1;
            if (cmbENTRYTYPE.Items.Count > 0)
                cmbENTRYTYPE.SelectedIndex = 0;
            if (cmbTYPE.Items.Count > 0)
                cmbTYPE.SelectedIndex = 0;
            // The date text is parsed with the current culture. Text that does not parse throws a
            // FormatException, which the callers' handlers show.
            maskedTBGRDate.Text = date;
            DateTime today = Convert.ToDateTime(date);
            // The month is 1 to 12 and the index is 0-based, so a March date selects index 2.
            cmbMonth.SelectedIndex = today.Month - 1;
            // Setting Text selects the year item with matching text when one of the two session
            // years matches.
            cmbYear.Text = today.Year.ToString();
            rbtnNEW.Checked = true;
            // This runs after the text boxes are cleared, because the loop above also empties
            // txtENTRYNO.
            GETENTRYNO();
            ActiveControl = maskedTBGRDate;
        }

        /// <summary>
        /// This is the reset path for both the button and the New toolbar item. The finally block
        /// closes con in case GETENTRYNO failed partway.
        /// </summary>
        private void btnRESET_Click(object sender, EventArgs e)
        {
            try
            {
                RESETENTRY();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                con.Close();
            }
        }

        private void toolStripNew_Click(object sender, EventArgs e)
        {
            btnRESET_Click(sender, e);
        }

        private void btnCLOSE_Click(object sender, EventArgs e)
        {
            toolStripClose_Click(sender, e);
        }

        private void toolStripClose_Click(object sender, EventArgs e)
        {
            // OK closes the form and Cancel leaves it open with its data.
            DialogResult res = MessageBox.Show("DO YOU WANT TO CLOSE ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
            if (res == DialogResult.OK)
            {
                this.Close();
            }
        }

        /// <summary>
        /// A form's KeyDown sees keys pressed in child controls only when KeyPreview is set on the
        /// form.
        /// </summary>
        private void PCFIFFCOFCIENTRY_KeyDown(object sender, KeyEventArgs e)
        {
            // While a look-up list is open its own keys apply.
            if (dgvBillToList.Visible || dgvVehOwnerList.Visible || dgvCenter.Visible || dgvFromLocation.Visible || dgvToLocation.Visible || dgvMaterialList.Visible || dgvDriverList.Visible || dgvPumpList.Visible)
                return;
            if (e.KeyCode == Keys.Return)
            {
                // Suppressing the key press stops Enter reaching the focused box. Focus then moves
                // forward in tab order, through nested controls, wrapping to the first control
                // after the last.
                e.SuppressKeyPress = true;
                SelectNextControl(ActiveControl, true, true, true, true);
            }
            if (e.KeyCode == Keys.Escape)
            {
                toolStripClose_Click(sender, e);
            }
            // Only plain F1 opens the search. Shift+F1 or Ctrl+F1 do nothing here.
            if (e.KeyCode == Keys.F1 && e.Modifiers == Keys.None)
            {
                pbFINDENTRY_Click(sender, e);
            }
        }

        /// <summary>
        /// Checks the required fields and shows the first one missing beside its box.
        /// </summary>
        private bool CHECKENTRY()
        {
            // The checks run in order and only the first missing field is reported. MaskFull
            // proves only that every required mask position is filled, not that it holds a real
            // date, so an impossible date passes here and fails later in Convert.ToDateTime during
            // save.
            Control empty = null;
            string text = "";
            if (!maskedTBGRDate.MaskFull) { empty = maskedTBGRDate; text = "DATE SHOULD NOT EMPTY"; }
            else if (string.IsNullOrEmpty(txtPARTYID.Text.Trim())) { empty = txtPARTYNAME; text = "PARTY SHOULD NOT EMPTY"; }
            else if (string.IsNullOrEmpty(txtVEHICLENO.Text.Trim())) { empty = txtVEHICLENO; text = "VEHICLE NO. SHOULD NOT EMPTY"; }
            else if (string.IsNullOrEmpty(txtFROMLOCATION.Text.Trim())) { empty = txtFROMLOCATION; text = "LOADING POINT SHOULD NOT EMPTY"; }
            else if (string.IsNullOrEmpty(txtTOLOCATION.Text.Trim())) { empty = txtTOLOCATION; text = "UNLOADING POINT SHOULD NOT EMPTY"; }
            else if (string.IsNullOrEmpty(txtGRNO.Text.Trim())) { empty = txtGRNO; text = "CHALLAN/GR NO. SHOULD NOT EMPTY"; }
            if (empty == null)
                return true;
            MessageBox.Show(text, "EMPTY", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            empty.Focus();
            return false;
        }

        /// <summary>
        /// True when another trip of this entry type, type, session and firm holds the challan
        /// number, which the bill screens would then find twice.
        /// </summary>
        private bool CHALLANEXIST()
        {
            // TH_No<>@TH_No excludes the trip being edited, so saving a modified trip with its own
            // challan number does not clash. Only status "C" rows count, so a deleted trip frees
            // its challan number.
            da = new SqlDataAdapter("select TH_No from PCSNP_TRIPHISTORY where TH_ChallanNo=@TH_ChallanNo and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and TH_No<>@TH_No and Session=@Session and Firm=@Firm", con);
            da.SelectCommand.Parameters.AddWithValue("@TH_ChallanNo", txtGRNO.Text.Trim());
            da.SelectCommand.Parameters.AddWithValue("@TH_EntryType", cmbENTRYTYPE.Text.Trim());
            da.SelectCommand.Parameters.AddWithValue("@TH_TripType", cmbTYPE.Text.Trim());
            da.SelectCommand.Parameters.AddWithValue("@TH_Type", "Trip");
            da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
            da.SelectCommand.Parameters.AddWithValue("@TH_No", txtENTRYNO.Text.Trim());
            da.SelectCommand.Parameters.AddWithValue("@Session", session);
            da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
            DataTable dtCHALLAN = new DataTable();
            da.Fill(dtCHALLAN);
            return dtCHALLAN.Rows.Count > 0;
        }

        private static object NUM(TextBox box)
        {
            // Both branches of the conditional are typed decimal, so a blank box yields a boxed
            // decimal 0. Text that is not a number throws a FormatException, which Save's general
            // handler shows.
            return string.IsNullOrEmpty(box.Text.Trim()) ? 0 : Convert.ToDecimal(box.Text.Trim());
        }

        /// <summary>
        /// Saves the trip as one row of PCSNP_TRIPHISTORY (TH_Type "Trip", status "C", SubFirm and
        /// Firm the login firm): the row the bill screens' challan look-ups and the trip list read.
        /// In modify the row of the entry number is rewritten.
        /// </summary>
        private void btnSAVE_Click(object sender, EventArgs e)
        {
            try
            {
                // Validation and the duplicate check both run before any write, so a failed save
                // changes nothing.
                if (!CHECKENTRY())
                    return;
                if (CHALLANEXIST())
                {
                    MessageBox.Show("CHALLAN NO. ALREADY EXIST", "EXIST", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtGRNO.Focus();
                    return;
                }
                if (rbtnNEW.Checked)
                {
                    // The number is read again just before the insert, so it reflects rows added
                    // since the form was reset.
                    GETENTRYNO();
                    cmd = new SqlCommand("insert into PCSNP_TRIPHISTORY(TH_No,TH_Date,TH_Month,TH_Year,TH_EntryType,TH_BillToId,TH_BillToName,TH_VehicleNo,TH_VehicleType,TH_CLocation,TH_FLocation,TH_TLocation,TH_TMaterial,TH_BAGKG,TH_ChallanNo,TH_PosId,TH_BAG,TH_Weight,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount,TH_Trip,TH_Match,TH_DriverId,TH_DriverName,TH_DriverTripAmt,TH_Fooding,TH_Chabeni,TH_Dala,TH_GN,TH_ACTKM,TH_KMDIST,TH_OtherCharge,TH_ERTripRemark,TH_TripType,TH_Type,TH_THStatus,TH_AddDate,TH_Uid,Session,SubFirm,Firm) values(@TH_No,@TH_Date,@TH_Month,@TH_Year,@TH_EntryType,@TH_BillToId,@TH_BillToName,@TH_VehicleNo,@TH_VehicleType,@TH_CLocation,@TH_FLocation,@TH_TLocation,@TH_TMaterial,@TH_BAGKG,@TH_ChallanNo,@TH_PosId,@TH_BAG,@TH_Weight,@TH_LoadingRate,@TH_LoadingAmount,@TH_UnLoadingRate,@TH_UnLoadingAmount,@TH_Trip,@TH_Match,@TH_DriverId,@TH_DriverName,@TH_DriverTripAmt,@TH_Fooding,@TH_Chabeni,@TH_Dala,@TH_GN,@TH_ACTKM,@TH_KMDIST,@TH_OtherCharge,@TH_ERTripRemark,@TH_TripType,@TH_Type,@TH_THStatus,@TH_Date2,@TH_Uid,@Session,@SubFirm,@Firm)", con);
                }
                else
                {
                    // Only a current ("C") row of this number, session and firm is rewritten.
                    // TH_AddDate is left alone, and TH_ModifyDate and TH_MUid get the values the
                    // insert would put into TH_AddDate and TH_Uid.
                    cmd = new SqlCommand("update PCSNP_TRIPHISTORY set TH_Date=@TH_Date,TH_Month=@TH_Month,TH_Year=@TH_Year,TH_EntryType=@TH_EntryType,TH_BillToId=@TH_BillToId,TH_BillToName=@TH_BillToName,TH_VehicleNo=@TH_VehicleNo,TH_VehicleType=@TH_VehicleType,TH_CLocation=@TH_CLocation,TH_FLocation=@TH_FLocation,TH_TLocation=@TH_TLocation,TH_TMaterial=@TH_TMaterial,TH_BAGKG=@TH_BAGKG,TH_ChallanNo=@TH_ChallanNo,TH_PosId=@TH_PosId,TH_BAG=@TH_BAG,TH_Weight=@TH_Weight,TH_LoadingRate=@TH_LoadingRate,TH_LoadingAmount=@TH_LoadingAmount,TH_UnLoadingRate=@TH_UnLoadingRate,TH_UnLoadingAmount=@TH_UnLoadingAmount,TH_Trip=@TH_Trip,TH_Match=@TH_Match,TH_DriverId=@TH_DriverId,TH_DriverName=@TH_DriverName,TH_DriverTripAmt=@TH_DriverTripAmt,TH_Fooding=@TH_Fooding,TH_Chabeni=@TH_Chabeni,TH_Dala=@TH_Dala,TH_GN=@TH_GN,TH_ACTKM=@TH_ACTKM,TH_KMDIST=@TH_KMDIST,TH_OtherCharge=@TH_OtherCharge,TH_ERTripRemark=@TH_ERTripRemark,TH_TripType=@TH_TripType,TH_ModifyDate=@TH_Date2,TH_MUid=@TH_Uid where TH_No=@TH_No and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm", con);
                }
                // Both statements use the same parameter names, so this single list serves either
                // command.
                cmd.Parameters.AddWithValue("@TH_No", txtENTRYNO.Text.Trim());
                // The masked date is parsed with the current culture, the same way as in
                // RESETENTRY.
                cmd.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(maskedTBGRDate.Text));
                cmd.Parameters.AddWithValue("@TH_Month", cmbMonth.Text.Trim());
                cmd.Parameters.AddWithValue("@TH_Year", cmbYear.Text.Trim());
                cmd.Parameters.AddWithValue("@TH_EntryType", cmbENTRYTYPE.Text.Trim());
                cmd.Parameters.AddWithValue("@TH_BillToId", txtPARTYID.Text.Trim());
                cmd.Parameters.AddWithValue("@TH_BillToName", txtPARTYNAME.Text.Trim());
                cmd.Parameters.AddWithValue("@TH_VehicleNo", txtVEHICLENO.Text.Trim());
                cmd.Parameters.AddWithValue("@TH_VehicleType", txtVEHICLETYPE.Text.Trim());
                cmd.Parameters.AddWithValue("@TH_CLocation", txtCENTER.Text.Trim());
                cmd.Parameters.AddWithValue("@TH_FLocation", txtFROMLOCATION.Text.Trim());
                cmd.Parameters.AddWithValue("@TH_TLocation", txtTOLOCATION.Text.Trim());
                cmd.Parameters.AddWithValue("@TH_TMaterial", txtMATERIAL.Text.Trim());
                cmd.Parameters.AddWithValue("@TH_BAGKG", NUM(txtBAGKG));
                cmd.Parameters.AddWithValue("@TH_ChallanNo", txtGRNO.Text.Trim());
                cmd.Parameters.AddWithValue("@TH_PosId", txtGROUPID.Text.Trim());
                cmd.Parameters.AddWithValue("@TH_BAG", NUM(txtBAGS));
                cmd.Parameters.AddWithValue("@TH_Weight", NUM(txtWEIGHT));
                cmd.Parameters.AddWithValue("@TH_LoadingRate", NUM(txtLOADRATE));
                cmd.Parameters.AddWithValue("@TH_LoadingAmount", NUM(txtLOADAMOUNT));
                cmd.Parameters.AddWithValue("@TH_UnLoadingRate", NUM(txtUNLOADRATE));
                cmd.Parameters.AddWithValue("@TH_UnLoadingAmount", NUM(txtUNLOADAMOUNT));
                // The trip list reads "Y" as set and an empty value as not set.
                cmd.Parameters.AddWithValue("@TH_Trip", cmbTRIP.Text.Trim() == "Y" ? "Y" : "");
                cmd.Parameters.AddWithValue("@TH_Match", cmbMATCH.Text.Trim() == "Y" ? "Y" : "");
                cmd.Parameters.AddWithValue("@TH_DriverId", txtDRIVERID.Text.Trim());
                cmd.Parameters.AddWithValue("@TH_DriverName", txtDRIVERNAME.Text.Trim());
                cmd.Parameters.AddWithValue("@TH_DriverTripAmt", NUM(txtDRIVERAMOUNT));
                cmd.Parameters.AddWithValue("@TH_Fooding", NUM(txtFOODING));
                cmd.Parameters.AddWithValue("@TH_Chabeni", NUM(txtCHABENI));
                cmd.Parameters.AddWithValue("@TH_Dala", NUM(txtDALA));
                cmd.Parameters.AddWithValue("@TH_GN", txtGN.Text.Trim());
                cmd.Parameters.AddWithValue("@TH_ACTKM", NUM(txtACTKM));
                cmd.Parameters.AddWithValue("@TH_KMDIST", NUM(txtDISTKM));
                cmd.Parameters.AddWithValue("@TH_OtherCharge", NUM(txtOTHEREXPENSES));
                cmd.Parameters.AddWithValue("@TH_ERTripRemark", txtTripRemark.Text.Trim());
                cmd.Parameters.AddWithValue("@TH_TripType", cmbTYPE.Text.Trim());
                cmd.Parameters.AddWithValue("@TH_Type", "Trip");
                cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                // Today's date with the time set to midnight. It is stored as the add date for a
                // new row and as the modify date on update.
                cmd.Parameters.AddWithValue("@TH_Date2", DateTime.Today);
                cmd.Parameters.AddWithValue("@TH_Uid", buid);
                cmd.Parameters.AddWithValue("@Session", session);
                // SubFirm and Firm both get the login firm, and the update, delete and load
                // queries match on both.
                cmd.Parameters.AddWithValue("@SubFirm", organization);
                cmd.Parameters.AddWithValue("@Firm", organization);
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
                // rbtnNEW is read before RESETENTRY switches back to new mode, so the message
                // matches the action that was just taken.
                MessageBox.Show(rbtnNEW.Checked ? "ENTRY SAVED SUCCESSFULLY" : "ENTRY UPDATED SUCCESSFULLY", "SAVE", MessageBoxButtons.OK, MessageBoxIcon.Information);
                RESETENTRY();
            }
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.ToString(), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception expe)
            {
                MessageBox.Show(expe.ToString(), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Deletes the loaded entry (modify only) after confirmation.
        /// </summary>
        private void btnDELETE_Click(object sender, EventArgs e)
        {
            try
            {
                // Modify mode is set only by PASSENTRYNO, so a delete always targets an entry that
                // was loaded.
                if (!rbtnMODIFY.Checked)
                {
                    MessageBox.Show("FIND AN ENTRY TO DELETE (F1)", "DELETE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Only an explicit Yes continues. Closing the dialog counts as No.
                if (MessageBox.Show("DO YOU WANT TO DELETE ENTRY NO. " + txtENTRYNO.Text.Trim() + " ?", "DELETE", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                // As on the bill screens, a deleted row stays with status "D" and the user who deleted it.
                cmd = new SqlCommand("update PCSNP_TRIPHISTORY set TH_THStatus=@TH_THStatus,TH_CUid=@TH_CUid where TH_No=@TH_No and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm", con);
                // The delete does not filter on status, so running it again on the same number
                // leaves the row as "D" and records the latest user.
                cmd.Parameters.AddWithValue("@TH_THStatus", "D");
                cmd.Parameters.AddWithValue("@TH_CUid", buid);
                cmd.Parameters.AddWithValue("@TH_No", txtENTRYNO.Text.Trim());
                cmd.Parameters.AddWithValue("@TH_Type", "Trip");
                cmd.Parameters.AddWithValue("@Session", session);
                cmd.Parameters.AddWithValue("@SubFirm", organization);
                cmd.Parameters.AddWithValue("@Firm", organization);
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
                MessageBox.Show("ENTRY DELETED SUCCESSFULLY", "DELETE", MessageBoxButtons.OK, MessageBoxIcon.Information);
                RESETENTRY();
            }
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.ToString(), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception expe)
            {
                MessageBox.Show(expe.ToString(), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Called by FINDPCFIFFCOFCIENTRY with the picked entry number: loads the trip for modify.
        /// </summary>
        public void PASSENTRYNO(string entryno)
        {
            try
            {
                // Only current rows are found. A deleted number or one from another session
                // returns no rows and leaves the form unchanged without a message.
                da = new SqlDataAdapter("select * from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm", con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", entryno);
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "Trip");
                da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", organization);
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_TRIPHISTORY");
                if (ds.Tables["PCSNP_TRIPHISTORY"].Rows.Count <= 0)
                    return;
                DataRow r = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0];
                txtENTRYNO.Text = r["TH_No"].ToString();
                // The date is written as day/month/year for the masked box, the same text form
                // that save and reset parse back.
                maskedTBGRDate.Text = Convert.ToDateTime(r["TH_Date"]).ToString("dd/MM/yyyy");
                cmbMonth.Text = r["TH_Month"].ToString();
                cmbYear.Text = r["TH_Year"].ToString();
                cmbENTRYTYPE.Text = r["TH_EntryType"].ToString();
                txtPARTYID.Text = r["TH_BillToId"].ToString();
                txtPARTYNAME.Text = r["TH_BillToName"].ToString();
                txtVEHICLENO.Text = r["TH_VehicleNo"].ToString();
                txtVEHICLETYPE.Text = r["TH_VehicleType"].ToString();
                txtCENTER.Text = r["TH_CLocation"].ToString();
                txtFROMLOCATION.Text = r["TH_FLocation"].ToString();
                txtTOLOCATION.Text = r["TH_TLocation"].ToString();
                txtMATERIAL.Text = r["TH_TMaterial"].ToString();
                txtGROUPID.Text = r["TH_PosId"].ToString();
                txtBAGKG.Text = NUMTEXT(r["TH_BAGKG"]);
                txtGRNO.Text = r["TH_ChallanNo"].ToString();
                txtBAGS.Text = NUMTEXT(r["TH_BAG"]);
                txtWEIGHT.Text = NUMTEXT(r["TH_Weight"]);
                txtLOADRATE.Text = NUMTEXT(r["TH_LoadingRate"]);
                txtLOADAMOUNT.Text = NUMTEXT(r["TH_LoadingAmount"]);
                txtUNLOADRATE.Text = NUMTEXT(r["TH_UnLoadingRate"]);
                txtUNLOADAMOUNT.Text = NUMTEXT(r["TH_UnLoadingAmount"]);
                // Anything other than "Y", including the empty string that save stores, shows as
                // "N".
                cmbTRIP.Text = r["TH_Trip"].ToString() == "Y" ? "Y" : "N";
                cmbMATCH.Text = r["TH_Match"].ToString() == "Y" ? "Y" : "N";
                txtDRIVERID.Text = r["TH_DriverId"].ToString();
                txtDRIVERNAME.Text = r["TH_DriverName"].ToString();
                txtDRIVERAMOUNT.Text = NUMTEXT(r["TH_DriverTripAmt"]);
                txtFOODING.Text = NUMTEXT(r["TH_Fooding"]);
                txtCHABENI.Text = NUMTEXT(r["TH_Chabeni"]);
                txtDALA.Text = NUMTEXT(r["TH_Dala"]);
                txtGN.Text = r["TH_GN"].ToString();
                txtACTKM.Text = NUMTEXT(r["TH_ACTKM"]);
                txtDISTKM.Text = NUMTEXT(r["TH_KMDIST"]);
                txtOTHEREXPENSES.Text = NUMTEXT(r["TH_OtherCharge"]);
                txtTripRemark.Text = r["TH_ERTripRemark"].ToString();
                cmbTYPE.Text = r["TH_TripType"].ToString();
                // The mode is switched after the fields are filled, so the next save runs the
                // update for this number.
                rbtnMODIFY.Checked = true;
                // Hides any look-up list left visible, so the form's key handling works again.
                foreach (Control c in Controls)
                    if (c is DataGridView)
                        c.Visible = false;
            }
            catch (Exception expe)
            {
                MessageBox.Show(expe.ToString(), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                con.Close();
            }
        }

        private static string NUMTEXT(object v)
        {
            // A database null becomes an empty box, which NUM turns back into 0 on save.
            if (v == DBNull.Value)
                return "";
            decimal d = Convert.ToDecimal(v);
            // Truncate also drops the stored scale, so 12.000 shows as "12" rather than "12.000".
            // A fractional value such as 12.5 shows as "12.50".
            return d == decimal.Truncate(d) ? decimal.Truncate(d).ToString() : d.ToString("0.00");
        }
    }
}
