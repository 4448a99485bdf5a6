/*
 * Loads a saved bill of type FCI SALE-ENTRY into the third tab's grid and header fields, and sets
 * up the pickers, claim numbers and pop-up lists of the first tab. The Load handler has to run
 * first: it reads session, organization and user data from the owning LOGIN form, and every later
 * query uses those values as parameters. All methods share the fields con, da, ds and cmd,
 * building a new adapter or command over the same connection for each query and closing con in
 * their finally block, so no method depends on the connection staying open. The first tab's radio
 * buttons switch between new mode, which fetches a fresh claim number, and modify mode, which
 * enables search, show and print of an existing claim.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Media;
using System.Windows.Forms;
using TRANSPORTMANAGEMENTSOFTWARE.CLASS;
using TRANSPORTMANAGEMENTSOFTWARE.REPORT;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLFCI : Form
    {
        /// <summary>
        /// Takes a bill number p and writes it to txtTHREEBILLNO. Both queries then read it back
        /// trimmed, so leading or trailing spaces in p are not part of the lookup. The line-item
        /// query fills the grid and the header query fills the third tab's fields.
        /// </summary>
        public void PassOneBillNo(string p)
        {
            try
            {
                // The grid and obuid are cleared first so that a lookup that fails or finds
                // nothing leaves no rows or uid from an earlier bill. DataSource has to be set to
                // null before Rows.Clear, because a data-bound DataGridView throws when its rows
                // are cleared directly.
                dgvFCISALE.DataSource = null; dgvFCISALE.Rows.Clear(); obuid = "";
                txtTHREEBILLNO.Text = p;
                // CAST to Int truncates the fractional part of CFT and bag counts for display, so
                // 12.7 is shown as 12.
                string selectqry = "select TH_ID,TH_DropLocation,CAST(TH_CFT as Int) as TH_CFT,TH_QUANTITY,CAST(TH_BAG as Int) as TH_BAG,TH_Weight,TH_GROSSAMOUNT " +
                    "from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                da = new SqlDataAdapter(selectqry, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", txtTHREEBILLNO.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "FCI SALE-ENTRY");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                // The SubFirm filter comes from the third tab's firm picker text, so a bill is
                // found only when that picker already shows the firm the bill was saved under.
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                dtBILLDETAIL = new DataTable();
                da.Fill(dtBILLDETAIL);
                if (dtBILLDETAIL.Rows.Count > 0)
                {
                    // Columns are mapped by index onto columns defined in the designer, and index
                    // 0 is left unmapped. Because AutoGenerateColumns is false, binding adds no
                    // extra columns for the seven result fields. If the designer columns are
                    // reordered, fields will land in the wrong columns.
                    dgvFCISALE.AutoGenerateColumns = false; dgvFCISALE.Columns[1].Name = "TH_ID"; dgvFCISALE.Columns[1].DataPropertyName = "TH_ID";
                    dgvFCISALE.Columns[2].Name = "TH_DropLocation"; dgvFCISALE.Columns[2].DataPropertyName = "TH_DropLocation";
                    dgvFCISALE.Columns[3].Name = "TH_CFT"; dgvFCISALE.Columns[3].DataPropertyName = "TH_CFT";
                    dgvFCISALE.Columns[4].Name = "TH_QUANTITY"; dgvFCISALE.Columns[4].DataPropertyName = "TH_QUANTITY";
                    dgvFCISALE.Columns[5].Name = "TH_BAG"; dgvFCISALE.Columns[5].DataPropertyName = "TH_BAG";
                    dgvFCISALE.Columns[6].Name = "TH_Weight"; dgvFCISALE.Columns[6].DataPropertyName = "TH_Weight";
                    dgvFCISALE.Columns[7].Name = "TH_GROSSAMOUNT"; dgvFCISALE.Columns[7].DataPropertyName = "TH_GROSSAMOUNT";
                    dgvFCISALE.DataSource = dtBILLDETAIL;
                }

                // DISTINCT merges header values that repeat across the bill's rows. If those
                // values differ between rows, several rows come back. Only row 0 is read, and
                // without ORDER BY which row comes first is not fixed.
                string selectqry1 = "select distinct TH_Prefix,TH_Date,TH_Month,TH_Year,TH_CLocation,TH_TMaterial,TH_BillToId,TH_BillToName,TH_Uid,TH_EntryType,TH_TripType,TH_GenType,TH_TDSPER,TH_TDSAMT,TH_EXTRALABEL1,TH_EXPENSESAL,TH_EXPENSES,TH_EXTRALABEL2,TH_HAULTINGAL,TH_HAULTING,TH_EXTRALABEL3,TH_EXTRAAL,TH_EXTRA,TH_TDSPER,TH_AMOUNT,TH_TDSROUNDOFF " +
                    "from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                da = new SqlDataAdapter(selectqry1, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", txtTHREEBILLNO.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "FCI SALE-ENTRY");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                dsBILLINFO = new DataSet();
                da.Fill(dsBILLINFO, "PCSNP_TRIPHISTORY");
                if (dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows.Count > 0)
                {
                    // The prefix is kept in seriesprefixthree, separate from the number already
                    // shown in txtTHREEBILLNO.
                    seriesprefixthree = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Prefix"].ToString();
                    this.dateThreeBill.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Date"].ToString();
                    this.txtTHREEBILLTOID.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_BillToId"].ToString();
                    this.txtTHREEBILLTONAME.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_BillToName"].ToString();
                    this.cmbTHREEENTRYTYPE.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_EntryType"].ToString();
                    this.cmbTHREETRIPTYPE.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_TripType"].ToString();
                    this.cmbTHREETYPE.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_GenType"].ToString();
                    this.cmbTHREEMONTH.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Month"].ToString();
                    this.cmbTHREEYEAR.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Year"].ToString();
                    this.txtTHREECENTER.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_CLocation"].ToString();
                    this.txtTHREEMATERIAL.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_TMaterial"].ToString();
                    this.cmbTHREEOTHCHGAL.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_EXTRAAL"].ToString();
                    this.txtTHREEEXTRALABEL1.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_EXTRALABEL3"].ToString();
                    this.txtTHREETDSPER.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_TDSPER"].ToString();
                    // obuid is set only when a header row exists. Because it was cleared at the
                    // start, it stays empty when the bill is not found.
                    this.obuid = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Uid"].ToString();
                    // The third tab switches to modify mode only when a saved header was found.
                    rbtnTHREEMODIFY.Checked = true;
                }
                // Totals and counts are recomputed even when nothing matched, so they reflect the
                // cleared grid and not a previous bill.
                GETTOTALTHREE(); GETGTCOUNTTHREE(); this.dateThreeBill.Focus();
            }
            catch (SqlException ex)
            {
                // The numbered captions tell apart which handler caught the error, SQL or general.
                MessageBox.Show(ex.ToString(), "ERROR 256", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 260", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // SqlConnection.Close does nothing on a connection that is already closed. This
                // line is therefore harmless after the adapters, which open and close the
                // connection themselves.
                con.Close();
            }
        }
        /// <summary>
        /// Reads the login context, fills the year pickers, round-off settings and firm, type and
        /// claim pickers, and places the pop-up lists. Any exception skips everything after the
        /// failing step.
        /// </summary>
        private void GENERATEBILLFCI_Load(object sender, EventArgs e)
        {
            try
            {
                // Owner must be the LOGIN form. Any other owner makes the cast throw, and that
                // exception is caught by the general handler below.
                LOGIN Login = (LOGIN)Owner;
                // organization is the login form's title after the first "->". A title of "TMS ->
                // ABC" gives " ABC", with the leading space kept. With no "->", IndexOf returns
                // -1, so the text from index 1 onward is taken.
                date = Login.label9.Text; userlevel = Login.lbluserlevel.Text; organization = Login.Text.Substring(Login.Text.IndexOf("->") + 2);
                session = Login.label13.Text; buid = Login.lbluid.Text; mname = Environment.MachineName;
                // Splits the session at its dash, so "AAAA-BBBB" gives "AAAA" and "BBBB". With
                // more than one dash the halves overlap: "1-2-3" gives "1-2" and "2-3". With no
                // dash, Substring(0, -1) throws.
                string year1 = session.Substring(0, session.LastIndexOf("-")), year2 = session.Substring(session.IndexOf("-") + 1);
                // Text is blanked so that neither year is preselected in any of the three year
                // pickers.
                cmbONEFROMYEAR.Items.Add(year1); cmbONEFROMYEAR.Items.Add(year2); cmbONEFROMYEAR.Text = "";
                cmbONETOYEAR.Items.Add(year1); cmbONETOYEAR.Items.Add(year2); cmbONETOYEAR.Text = "";
                cmbTHREEYEAR.Items.Add(year1); cmbTHREEYEAR.Items.Add(year2); cmbTHREEYEAR.Text = "";
                // billformat is read from key BILLFORMAT in section SP and later passed to the
                // print form by pbONESHOW_Click.
                IniFile ini = new IniFile(@"C:\TMSSOFTWAREREPORTS\SETTING.ini"); billformat = ini.IniReadValue("SP", "BILLFORMAT");
                string roundoffqry = "select RoundOffTax,RoundOffValue,Tax_Type,Value_Type from PCSNP_ROUNDOFF";
                da = new SqlDataAdapter(roundoffqry, con); ds = new DataSet();
                da.Fill(ds, "PCSNP_ROUNDOFF");
                // Only the first round-off row is used. If the table is empty, the four round-off
                // fields keep whatever values they already held.
                if (ds.Tables["PCSNP_ROUNDOFF"].Rows.Count > 0)
                {
                    roundtax = Convert.ToDouble(ds.Tables["PCSNP_ROUNDOFF"].Rows[0]["RoundOffTax"].ToString());
                    roundvalue = Convert.ToDouble(ds.Tables["PCSNP_ROUNDOFF"].Rows[0]["RoundOffValue"].ToString());
                    taxtype = ds.Tables["PCSNP_ROUNDOFF"].Rows[0]["Tax_Type"].ToString();
                    valuetype = ds.Tables["PCSNP_ROUNDOFF"].Rows[0]["Value_Type"].ToString();
                }
                // Binding runs before the preselect because BINDCOMPANYONE leaves SelectedIndex at
                // -1. Setting Text afterwards picks the firm whose User_Level is 'T'. Binding
                // after the preselect would clear that choice.
                BINDCOMPANYONE();
                // The same 'T' query is repeated below for the second and third tabs, and only the
                // first matching name is used.
                string qrysltcmpone = "select Organization_Name from PCSNP_ORGANIZATION where User_Level='T'";
                da = new SqlDataAdapter(qrysltcmpone, con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_ORGANIZATION");
                if (ds.Tables["PCSNP_ORGANIZATION"].Rows.Count > 0)
                {
                    cmbONEFIRM.Text = ds.Tables["PCSNP_ORGANIZATION"].Rows[0]["Organization_Name"].ToString();
                }
                BINDCOMPANYTWO();
                string qrysltcmptwo = "select Organization_Name from PCSNP_ORGANIZATION where User_Level='T'";
                da = new SqlDataAdapter(qrysltcmptwo, con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_ORGANIZATION");
                if (ds.Tables["PCSNP_ORGANIZATION"].Rows.Count > 0)
                {
                    cmbTWOFIRM.Text = ds.Tables["PCSNP_ORGANIZATION"].Rows[0]["Organization_Name"].ToString();
                }
                BINDCOMPANYTHREE();
                string qrysltcmpthree = "select Organization_Name from PCSNP_ORGANIZATION where User_Level='T'";
                da = new SqlDataAdapter(qrysltcmpthree, con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_ORGANIZATION");
                if (ds.Tables["PCSNP_ORGANIZATION"].Rows.Count > 0)
                {
                    cmbTHREEFIRM.Text = ds.Tables["PCSNP_ORGANIZATION"].Rows[0]["Organization_Name"].ToString();
                }
                // The entry-type and trip-type lists are bound only for the first tab.
                TRIPENTRYTYPEBINDONE();
                TRIPTYPEBINDONE();
                // Runs after the firm preselect so that the claim number is fetched for that firm
                // and not for an empty SubFirm.
                GETCLAIMSERIESBINDONE();
                // The pop-up lists get fixed pixel sizes and positions on their tabs, so they open
                // at the same spot each time.
                dgvOneBillToList.Size = new Size(1077, 460);
                dgvOneBillToList.Location = new Point(142, 117);
                dgvOneDistrict.Size = new Size(374, 346);
                dgvOneDistrict.Location = new Point(438, 174);
                dgvOneMaterialList.Size = new Size(271, 376);
                dgvOneMaterialList.Location = new Point(950, 200);

                dgvThreeBillToList.Size = new Size(1077, 460);
                dgvThreeBillToList.Location = new Point(142, 117);
                dgvThreeCenter.Size = new Size(451, 339);
                dgvThreeCenter.Location = new Point(142, 174);
                dgvThreeMaterialList.Size = new Size(451, 311);
                dgvThreeMaterialList.Location = new Point(142, 202);
                dgvThreeDepot.Size = new Size(267, 544);
                dgvThreeDepot.Location = new Point(951, 34);
                // Starts keyboard focus on the first tab's firm picker.
                this.ActiveControl = cmbONEFIRM;
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 731", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 735", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                con.Close();
            }
        }
        /// <summary>
        /// When the first tab is entered in new mode, a fresh claim number is fetched. In modify
        /// mode the loaded number is left as it is.
        /// </summary>
        private void gunaTCFCI_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.gunaTCFCI.SelectedTab == tbpFCIMDM)
            {
                if (rbtnONENEW.Checked == true)
                {
                    GETCLAIMSERIESBINDONE();
                }
                this.dateOneBill.Focus();
            }
            if (this.gunaTCFCI.SelectedTab == tbpFCIFORMA)
            {
                this.txtTWOCLAIMNO.Focus();
            }
        }
        /// <summary>
        /// Fills the first tab's firm picker with every firm name. No session or firm filter is
        /// applied.
        /// </summary>
        private void BINDCOMPANYONE()
        {
            try
            {
                string selectqry = "select Organization_Name from PCSNP_FIRM";
                da = new SqlDataAdapter(selectqry, con);
                dsCMPINFO = new DataSet();
                da.Fill(dsCMPINFO, "PCSNP_FIRM");
                // With no rows, the picker is not rebound and keeps whatever items it had.
                if (dsCMPINFO.Tables["PCSNP_FIRM"].Rows.Count > 0)
                {
                    // The picker holds its own reference to this table. It stays bound even after
                    // dsCMPINFO is replaced by BINDCOMPANYTWO and BINDCOMPANYTHREE.
                    this.cmbONEFIRM.DataSource = dsCMPINFO.Tables["PCSNP_FIRM"];
                    this.cmbONEFIRM.DisplayMember = "Organization_Name";
                    // SelectedIndex -1 leaves no firm chosen, so the Load handler's preselect
                    // decides the starting firm.
                    this.cmbONEFIRM.SelectedIndex = -1;
                }
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 944", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 948", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                con.Close();
            }
        }
        /// <summary>
        /// Binds the first tab's entry-type picker to the TYPENAME rows tagged "TRIP ENTRY" and
        /// selects the first one.
        /// </summary>
        private void TRIPENTRYTYPEBINDONE()
        {
            try
            {
                string selectqry = "select TYPENAME from PCSNP_TYPEID WHERE TYPE=@TYPE";
                da = new SqlDataAdapter(selectqry, con);
                da.SelectCommand.Parameters.AddWithValue("@TYPE", "TRIP ENTRY");
                // dtTTYPE is replaced here and again in TRIPTYPEBINDONE. Each picker keeps the
                // table it was bound to, so both lists stay separate.
                dtTTYPE = new DataTable();
                da.Fill(dtTTYPE);
                if (dtTTYPE.Rows.Count > 0)
                {
                    this.cmbONEENTRYTYPE.DataSource = dtTTYPE;
                    this.cmbONEENTRYTYPE.DisplayMember = "TYPENAME";
                    this.cmbONEENTRYTYPE.SelectedIndex = 0;
                }
            }
            catch (SqlException ex)
            {
                // Only the message is shown here, without the stack trace and caption that other
                // methods display.
                MessageBox.Show(ex.Message.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            finally
            {
                con.Close();
            }
        }
        /// <summary>
        /// Same as TRIPENTRYTYPEBINDONE but for TYPE "TRIP", bound to the trip-type picker.
        /// </summary>
        private void TRIPTYPEBINDONE()
        {
            try
            {
                string selectqry = "select TYPENAME from PCSNP_TYPEID WHERE TYPE=@TYPE";
                da = new SqlDataAdapter(selectqry, con);
                da.SelectCommand.Parameters.AddWithValue("@TYPE", "TRIP");
                dtTTYPE = new DataTable();
                da.Fill(dtTTYPE);
                if (dtTTYPE.Rows.Count > 0)
                {
                    this.cmbONETRIPTYPE.DataSource = dtTTYPE;
                    this.cmbONETRIPTYPE.DisplayMember = "TYPENAME";
                    this.cmbONETRIPTYPE.SelectedIndex = 0;
                }
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            finally
            {
                con.Close();
            }
        }
        /// <summary>
        /// Calls GETCLAIMSERIES for the firm in cmbONEFIRM and writes the number it returns into
        /// txtONECLAIMNO for a new claim.
        /// </summary>
        private void GETCLAIMSERIESBINDONE()
        {
            try
            {
                cmd = new SqlCommand("GETCLAIMSERIES", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Transaction_Description", "Claim");
                cmd.Parameters.AddWithValue("@Session", session);
                // An empty firm picker sends an empty SubFirm, so the number returned depends on
                // which firm is shown when this runs.
                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                cmd.Parameters.AddWithValue("@Firm", organization);
                // Variable-length output parameters need an explicit size. Without the size of 30,
                // SqlClient rejects the command before it runs.
                cmd.Parameters.Add("@CurrPrefix", SqlDbType.VarChar, 30);
                cmd.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);
                cmd.Parameters["@CurrPrefix"].Direction = ParameterDirection.Output;
                cmd.Parameters["@CurrNo"].Direction = ParameterDirection.Output;
                // SqlCommand does not open the connection itself, so it is opened around the call.
                // Output values can still be read after Close.
                con.Open(); cmd.ExecuteNonQuery(); con.Close();
                // Only the number is shown and the prefix is dropped. With prefix "CL/" and number
                // "15", the box shows "15".
                seriesprefixone = ""; txtONECLAIMNO.Text = cmd.Parameters["@CurrNo"].Value.ToString();
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 1069", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 1073", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                con.Close();
            }
        }
        /// <summary>
        /// Like GETCLAIMSERIESBINDONE but calls GETCURRCLAIMSERIES and keeps the prefix. With "CL/"
        /// and "15", seriesprefixone becomes "CL/" and the box shows "CL/15".
        /// </summary>
        private void GETCURRCLAIMSERIESBINDONE()
        {
            try
            {
                cmd = new SqlCommand("GETCURRCLAIMSERIES", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Transaction_Description", "Claim");
                cmd.Parameters.AddWithValue("@Session", session);
                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                cmd.Parameters.AddWithValue("@Firm", organization);
                cmd.Parameters.Add("@CurrPrefix", SqlDbType.VarChar, 30);
                cmd.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);
                cmd.Parameters["@CurrPrefix"].Direction = ParameterDirection.Output;
                cmd.Parameters["@CurrNo"].Direction = ParameterDirection.Output;
                con.Open(); cmd.ExecuteNonQuery(); con.Close();
                seriesprefixone = cmd.Parameters["@CurrPrefix"].Value.ToString();
                txtONECLAIMNO.Text = cmd.Parameters["@CurrPrefix"].Value.ToString() + cmd.Parameters["@CurrNo"].Value.ToString();
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 3033", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 3037", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                con.Close();
            }
        }
        /// <summary>
        /// Fills the second tab's firm picker in the same way BINDCOMPANYONE fills the first.
        /// </summary>
        private void BINDCOMPANYTWO()
        {
            try
            {
                string selectqry = "select Organization_Name from PCSNP_FIRM";
                da = new SqlDataAdapter(selectqry, con);
                dsCMPINFO = new DataSet();
                da.Fill(dsCMPINFO, "PCSNP_FIRM");
                if (dsCMPINFO.Tables["PCSNP_FIRM"].Rows.Count > 0)
                {
                    this.cmbTWOFIRM.DataSource = dsCMPINFO.Tables["PCSNP_FIRM"];
                    this.cmbTWOFIRM.DisplayMember = "Organization_Name";
                    this.cmbTWOFIRM.SelectedIndex = -1;
                }
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 944", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 948", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                con.Close();
            }
        }
        /// <summary>
        /// Fills the third tab's firm picker. PassOneBillNo later uses its text as the SubFirm
        /// filter.
        /// </summary>
        private void BINDCOMPANYTHREE()
        {
            try
            {
                string selectqry = "select Organization_Name from PCSNP_FIRM";
                da = new SqlDataAdapter(selectqry, con);
                dsCMPINFO = new DataSet();
                da.Fill(dsCMPINFO, "PCSNP_FIRM");
                if (dsCMPINFO.Tables["PCSNP_FIRM"].Rows.Count > 0)
                {
                    this.cmbTHREEFIRM.DataSource = dsCMPINFO.Tables["PCSNP_FIRM"];
                    this.cmbTHREEFIRM.DisplayMember = "Organization_Name";
                    this.cmbTHREEFIRM.SelectedIndex = -1;
                }
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 944", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 948", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                con.Close();
            }
        }

        #region FCI MDM ONE 
        #region GUNA
        /// <summary>
        /// Entering new mode hides and unbinds the pop-up lists, empties the claim grid and inputs,
        /// and re-enables the type pickers. The claim number box is not cleared because
        /// GETCLAIMSERIESBINDONE overwrites it.
        /// </summary>
        private void rbtnONENEW_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnONENEW.Checked == true)
            {
                this.dgvOneBillToList.DataSource = null; this.dgvOneBillToList.Visible = false;
                this.dgvOneMaterialList.DataSource = null; this.dgvOneMaterialList.Visible = false;
                this.dgvOneDistrict.DataSource = null; this.dgvOneDistrict.Visible = false;
                this.dgvFCIMDMCLAIM.DataSource = null; this.dgvFCIMDMCLAIM.Rows.Clear();
                this.txtONEBILLTOID.Text = ""; this.txtONEBILLTONAME.Text = "";
                this.cmbONEFROMMONTH.Text = ""; this.cmbONEFROMYEAR.Text = ""; this.cmbONETOMONTH.Text = ""; this.cmbONETOYEAR.Text = ""; this.txtONEDISTRICT.Text = ""; this.txtONETROUNDOFF.Text = ""; this.txtONETAMOUNT.Text = "";
                // Totals and counts are recomputed so they match the emptied grid.
                GETTOTALONE(); GETGTCOUNTONE();
                this.cmbONEENTRYTYPE.Enabled = true; this.cmbONETRIPTYPE.Enabled = true;
                GETCLAIMSERIESBINDONE();
                this.cmbONEFIRM.Focus();
            }
        }

        /// <summary>
        /// Entering modify mode clears everything including the claim number, which is then filled
        /// by a search. The type pickers are disabled so they cannot be edited in this mode.
        /// </summary>
        private void rbtnONEMODIFY_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnONEMODIFY.Checked == true)
            {
                this.dgvOneBillToList.DataSource = null; this.dgvOneBillToList.Visible = false;
                this.dgvOneMaterialList.DataSource = null; this.dgvOneMaterialList.Visible = false;
                this.dgvOneDistrict.DataSource = null; this.dgvOneDistrict.Visible = false;
                this.dgvFCIMDMCLAIM.DataSource = null; this.dgvFCIMDMCLAIM.Rows.Clear();
                this.txtONECLAIMNO.Text = ""; this.txtONEBILLTOID.Text = ""; this.txtONEBILLTONAME.Text = "";
                this.cmbONEFROMMONTH.Text = ""; this.cmbONEFROMYEAR.Text = ""; this.cmbONETOMONTH.Text = ""; this.cmbONETOYEAR.Text = ""; this.txtONEDISTRICT.Text = ""; this.txtONETROUNDOFF.Text = ""; this.txtONETAMOUNT.Text = "";
                GETTOTALONE(); GETGTCOUNTONE();
                this.cmbONEENTRYTYPE.Enabled = false; this.cmbONETRIPTYPE.Enabled = false;
                this.cmbONEFIRM.Focus();
            }
        }

        /// <summary>
        /// Blocking Delete, together with the KeyPress handler, means the firm can only be changed
        /// by choosing from the list.
        /// </summary>
        private void cmbONEFIRM_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }

        private void cmbONEFIRM_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every typed character is discarded, including Backspace, which arrives as a KeyPress
            // character.
            e.Handled = true;
        }

        /// <summary>
        /// Any change of firm wipes the tab because claim series and bills are looked up per firm.
        /// obuid is reset so no uid from the previous firm's bill remains.
        /// </summary>
        private void cmbONEFIRM_TextChanged(object sender, EventArgs e)
        {
            this.dgvOneBillToList.DataSource = null; this.dgvOneBillToList.Visible = false;
            this.dgvOneMaterialList.DataSource = null; this.dgvOneMaterialList.Visible = false;
            this.dgvOneDistrict.DataSource = null; this.dgvOneDistrict.Visible = false;
            this.dgvFCIMDMCLAIM.DataSource = null; this.dgvFCIMDMCLAIM.Rows.Clear();
            this.txtONECLAIMNO.Text = ""; this.txtONEBILLTOID.Text = ""; this.txtONEBILLTONAME.Text = ""; obuid = "";
            GETGTCOUNTONE(); GETTOTALONE();
            this.cmbONEFROMMONTH.Text = ""; this.cmbONEFROMYEAR.Text = ""; this.cmbONETOMONTH.Text = ""; this.cmbONETOYEAR.Text = ""; this.txtONEDISTRICT.Text = "";
            // A new number is fetched only in new mode. In modify mode the box stays empty until a
            // search fills it.
            if (rbtnONENEW.Checked == true)
            {
                GETCLAIMSERIESBINDONE();
            }
        }
        #endregion
        #region HELPBUTTON
        /// <summary>
        /// Search is offered only in modify mode. The delegate over slf.TXTPGBTYPESUBFMDATA is
        /// invoked immediately, which hands over the title, bill type, session, the firm picker
        /// control itself and the organization before the form is shown.
        /// </summary>
        private void pbONEBILLHELP_Click(object sender, EventArgs e)
        {
            if (rbtnONEMODIFY.Checked == true)
            {
                helptext = "Billing History Profile FCI MDM-CLAIM";
                SEARCHFORM slf = new SEARCHFORM(this);
                GENERATEBILLFCI.delPassPGBSUBFM f = new GENERATEBILLFCI.delPassPGBSUBFM(slf.TXTPGBTYPESUBFMDATA); f(helptext, "FCI MDM-CLAIM", session, this.cmbONEFIRM, organization);
                // The search form is given this form as its Owner before it is shown.
                slf.Owner = this;
                slf.Show();
            }
        }
        #endregion
        #region DIRECT PRINT
        /// <summary>
        /// Opens the bill in BILLPRINTFORM, only in modify mode. The delegate passes the live
        /// controls rather than their text, together with the bill type, billformat, session and
        /// organization.
        /// </summary>
        private void pbONESHOW_Click(object sender, EventArgs e)
        {
            if (rbtnONEMODIFY.Checked == true)
            {
                BILLPRINTFORM PRINTfm = new BILLPRINTFORM();
                GENERATEBILLFCI.delPASSDATA cb = new GENERATEBILLFCI.delPASSDATA(PRINTfm.TRIPCFTDATA);
                cb(txtONECLAIMNO, txtONEBILLTOID, txtONEBILLTONAME, cmbONEENTRYTYPE, cmbONETRIPTYPE, cmbONETYPE, "FCI MDM-CLAIM", billformat, session, cmbONEFIRM, organization);
                PRINTfm.Show();
            }
        }
        /// <summary>
        /// Printing is allowed only in modify mode, so it is never run for a claim that has not
        /// been loaded.
        /// </summary>
        private void pbONEPRINT_Click(object sender, EventArgs e)
        {
            if (rbtnONEMODIFY.Checked == true)
            {
                GETONEPRINT();
            }
        }
        #endregion
        #endregion
    }
}
