/*
 * Drives a two-tab Windows Forms screen for preparing bills. Each tab has its own firm, entry-type
 * and trip-type pickers and its own invoice number field. On load the form reads the login context
 * from its owner form and the round-off settings. It then fills both tabs' pickers and asks the
 * GETBILLSERIES stored procedure for the first tab's next bill number. All methods share the
 * connection, adapter, command and query fields and close the connection in finally, so each call
 * stands alone. Load must run first, because session and organization feed every later query.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using System.Speech;
using System.Speech.Synthesis;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Management;
using TRANSPORTMANAGEMENTSOFTWARE.CLASS;
using System.Media;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLIFFCO : Form
    {
        /// <summary>
        /// Reloads a saved IFFCO-CASH bill, whose number is p, into the second tab. The SubFirm
        /// filter reads cmbTWOFIRM, so the firm must be selected before calling. Lines fill the
        /// grid and the first header row fills the fields; then GETTOTALTWO and GETGTCOUNTTWO run
        /// on the refreshed data.
        /// </summary>
        public void PassTwoBillNo(string p)
        {
            try
            {
                // DataSource is cleared before Rows.Clear because a bound DataGridView rejects
                // Rows.Clear with an InvalidOperationException.
                dgvIFFCOCASH.DataSource = null;
                dgvIFFCOCASH.Rows.Clear();

                txtTWOEXTRALABEL1.Text = "";
                txtTWOTDSPER.Text = "";
                // obuid is reset up front so that a bill with no header row does not keep the
                // previous bill's uid.
                obuid = "";
                txtTWOINVOICENO.Text = p;

                // This first query returns one row per trip line on the bill. The same filters
                // are repeated in the header query below, so both queries must change together or
                // the lines and header can come from different bills.
                query = "select TH_ID,TH_BiltyDate,TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FLocation,TH_TLocation,TH_TMaterial,CAST(TH_BAGKG as Int) as TH_BAGKG,CAST(TH_BAG as Int) as TH_BAG,TH_Weight,CAST(TH_KMDIST as Int) as TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount,TH_GROSSAMOUNT from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and TH_THStatus='C' and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                // The adapter opens and closes the connection itself when it finds it closed. No
                // explicit Open is needed for the Fill calls.
                da = new SqlDataAdapter(query, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "IFFCO-CASH");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                // The SubFirm value comes from the second tab's firm combo. The same bill number
                // under another firm gives no rows.
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                dtBILLDETAIL = new DataTable();
                da.Fill(dtBILLDETAIL);

                if (dtBILLDETAIL.Rows.Count > 0)
                {
                    // With auto-generation off, only the designer columns bound below show data.
                    // Column 0 keeps no DataPropertyName and stays unbound.
                    dgvIFFCOCASH.AutoGenerateColumns = false;

                    // Column indexes 1 to 11 are tied to designer column order. Reordering the
                    // grid's columns in the designer silently shifts which field each column
                    // shows.
                    dgvIFFCOCASH.Columns[1].Name = "TH_ID";
                    dgvIFFCOCASH.Columns[1].DataPropertyName = "TH_ID";

                    dgvIFFCOCASH.Columns[2].Name = "TH_FLocation";
                    dgvIFFCOCASH.Columns[2].DataPropertyName = "TH_FLocation";

                    dgvIFFCOCASH.Columns[3].Name = "TH_TLocation";
                    dgvIFFCOCASH.Columns[3].DataPropertyName = "TH_TLocation";

                    dgvIFFCOCASH.Columns[4].Name = "TH_TMaterial";
                    dgvIFFCOCASH.Columns[4].DataPropertyName = "TH_TMaterial";

                    dgvIFFCOCASH.Columns[5].Name = "TH_BAGKG";
                    dgvIFFCOCASH.Columns[5].DataPropertyName = "TH_BAGKG";

                    dgvIFFCOCASH.Columns[6].Name = "TH_BAG";
                    dgvIFFCOCASH.Columns[6].DataPropertyName = "TH_BAG";

                    dgvIFFCOCASH.Columns[7].Name = "TH_Weight";
                    dgvIFFCOCASH.Columns[7].DataPropertyName = "TH_Weight";

                    dgvIFFCOCASH.Columns[8].Name = "TH_KMDIST";
                    dgvIFFCOCASH.Columns[8].DataPropertyName = "TH_KMDIST";

                    dgvIFFCOCASH.Columns[9].Name = "TH_KattRate";
                    dgvIFFCOCASH.Columns[9].DataPropertyName = "TH_KattRate";

                    dgvIFFCOCASH.Columns[10].Name = "TH_KattAmt";
                    dgvIFFCOCASH.Columns[10].DataPropertyName = "TH_KattAmt";

                    dgvIFFCOCASH.Columns[11].Name = "TH_GROSSAMOUNT";
                    dgvIFFCOCASH.Columns[11].DataPropertyName = "TH_GROSSAMOUNT";

                    // Binding happens only when lines exist, so an unknown bill number leaves the
                    // grid empty rather than bound to an empty table.
                    dgvIFFCOCASH.DataSource = dtBILLDETAIL;
                }

                // DISTINCT collapses the header fields repeated on every line row. If lines
                // disagree on any selected field, more than one row returns and only row 0 is
                // used.
                query = "select distinct TH_Prefix,TH_Date,TH_Month,TH_Year,TH_FromWP,TH_ToWP,TH_FPartyName,TH_TPartyName,TH_BillToId,TH_BillToName,TH_Uid,TH_EntryType,TH_TripType,TH_GenType,TH_TDSPER,TH_TDSAMT,TH_EXTRALABEL1,TH_EXPENSESAL,TH_EXPENSES,TH_EXTRALABEL2,TH_HAULTINGAL,TH_HAULTING,TH_EXTRALABEL3,TH_EXTRAAL,TH_EXTRA,TH_AMOUNT,TH_TDSROUNDOFF from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and TH_THStatus='C' and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                da = new SqlDataAdapter(query, con);
                da.SelectCommand.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "IFFCO-CASH");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                dsBILLINFO = new DataSet();
                da.Fill(dsBILLINFO, "PCSNP_TRIPHISTORY");

                // With no header row, only the label, TDS percent and uid keep the blanks set
                // above. The other header fields keep whatever the previous bill left.
                if (dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows.Count > 0)
                {
                    // The stored prefix goes to seriesprefixtwo, while the invoice text keeps
                    // exactly the number passed in.
                    seriesprefixtwo = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Prefix"].ToString();
                    dateTwoBill.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Date"].ToString();

                    txtTWOBILLTOID.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_BillToId"].ToString();
                    txtTWOBILLTONAME.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_BillToName"].ToString();
                    cmbTWOENTRYTYPE.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_EntryType"].ToString();
                    cmbTWOTRIPTYPE.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_TripType"].ToString();
                    cmbTWOTYPE.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_GenType"].ToString();
                    cmbTWOMONTH.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Month"].ToString();
                    cmbTWOYEAR.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Year"].ToString();
                    dateTWOFROMWP.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_FromWP"].ToString();
                    dateTWOTOWP.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_ToWP"].ToString();
                    // The other-charge combo takes TH_EXTRAAL, and the label field that follows
                    // takes TH_EXTRALABEL3.
                    cmbTWOOTHCHGAL.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_EXTRAAL"].ToString();

                    txtTWOEXTRALABEL1.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_EXTRALABEL3"].ToString();
                    txtTWOTDSPER.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_TDSPER"].ToString();
                    obuid = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Uid"].ToString();
                }

                // The totals run after both the grid and the header fields are refilled, so they
                // see the loaded bill rather than the cleared state.
                GETTOTALTWO();
                GETGTCOUNTTWO();
                dateTwoBill.Focus();
            }
            catch (SqlException sqlEx)
            {
                MessageBox.Show(sqlEx.ToString(), "ERROR 146", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 150", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The connection is closed even after an error, so the next method can open it
                // freshly.
                con.Close();
            }
        }
        
        #region LOAD

        /// <summary>
        /// Reads context from the LOGIN owner, so the form must be shown with that form as its
        /// Owner. Otherwise the cast throws and the error box appears.
        /// </summary>
        private void GENERATEBILLIFFCO_Load(object sender, EventArgs e)
        {
            try
            {
                // Date, user level, session and uid are copied from LOGIN labels once, and later
                // methods reuse these copies.
                LOGIN lg = (LOGIN)Owner;
                date = lg.label9.Text;
                userlevel = lg.lbluserlevel.Text;
                // Takes the text after the first "->" in the owner's title. For "Main->Firm A"
                // that is "Firm A". Without "->", IndexOf gives -1 and the title from its second
                // character is used.
                organization = lg.Text.Substring(lg.Text.IndexOf("->") + 2);
                session = lg.label13.Text;
                buid = lg.lbluid.Text;
                mname = Environment.MachineName;

                // From is everything before the last hyphen and To is everything after the first.
                // For "A-B" that gives "A" and "B". For "A-B-C" it gives "A-B" and "B-C".
                string From = session.Substring(0, session.LastIndexOf("-"));
                string To = session.Substring(session.IndexOf("-") + 1);

                // Both year pickers get the two session years as choices, with no year
                // preselected.
                cmbONEYEAR.Items.Add(From);
                cmbONEYEAR.Items.Add(To);
                cmbONEYEAR.Text = "";

                cmbTWOYEAR.Items.Add(From);
                cmbTWOYEAR.Items.Add(To);
                cmbTWOYEAR.Text = "";

                // The bill format is read from a fixed path on drive C. If the file or key is
                // absent, billformat depends on what IniReadValue returns.
                CLASS.IniFile setting = new CLASS.IniFile("C:\\TMSSOFTWAREREPORTS\\SETTING.ini");
                billformat = setting.IniReadValue("SP", "BILLFORMAT");
                query = "select RoundOffTax,RoundOffValue,Tax_Type,Value_Type from PCSNP_ROUNDOFF";
                da = new SqlDataAdapter(query, con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_ROUNDOFF");
                if (ds.Tables["PCSNP_ROUNDOFF"].Rows.Count > 0)
                {
                    roundtax = Convert.ToDouble(ds.Tables["PCSNP_ROUNDOFF"].Rows[0]["RoundOffTax"].ToString());
                    roundvalue = Convert.ToDouble(ds.Tables["PCSNP_ROUNDOFF"].Rows[0]["RoundOffValue"].ToString());
                    taxtype = ds.Tables["PCSNP_ROUNDOFF"].Rows[0]["Tax_Type"].ToString();
                    valuetype = ds.Tables["PCSNP_ROUNDOFF"].Rows[0]["Value_Type"].ToString();
                }

                // The firm list is bound with no selection, and the firm of user level 'T' is then
                // written into the combo's text. With no such row, the combo stays blank.
                BINDCOMPANYONE();
                query = "select Organization_Name from PCSNP_ORGANIZATION where User_Level='T'";
                da = new SqlDataAdapter(query, con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_ORGANIZATION");
                if (ds.Tables["PCSNP_ORGANIZATION"].Rows.Count > 0)
                {
                    cmbONEFIRM.Text = ds.Tables["PCSNP_ORGANIZATION"].Rows[0]["Organization_Name"].ToString();
                }

                // Repeats the same firm binding and default lookup for the second tab's combo.
                BINDCOMPANYTWO();
                query = "select Organization_Name from PCSNP_ORGANIZATION where User_Level='T'";
                da = new SqlDataAdapter(query, con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_ORGANIZATION");
                if (ds.Tables["PCSNP_ORGANIZATION"].Rows.Count > 0)
                {
                    cmbTWOFIRM.Text = ds.Tables["PCSNP_ORGANIZATION"].Rows[0]["Organization_Name"].ToString();
                }

                // Each tab gets its own entry-type and trip-type lists. Every bind call creates a
                // fresh table, so the combos do not share one data source.
                TRIPENTRYTYPEBINDONE();
                TRIPTYPEBINDONE();

                TRIPENTRYTYPEBINDTWO();
                TRIPTYPEBINDTWO();

                // This runs after the first tab's firm is set, because the stored procedure is
                // keyed by that firm. The second tab's number is fetched only when its tab is
                // selected.
                GETBILLSERIESBINDONE();

                // Both bill-to lists get the same size and position, and the material and location
                // lists are set to fixed rectangles. These sizes are applied at runtime, so
                // designer changes to these lists are overridden.
                dgvOneBillToList.Size = new Size(1077, 460);
                dgvOneBillToList.Location = new Point(142, 117);
                dgvTwoBillToList.Size = new Size(1077, 460);
                dgvTwoBillToList.Location = new Point(142, 117);

                dgvTwoMaterialList.Size = new Size(267, 344);
                dgvTwoMaterialList.Location = new Point(950, 229);
                dgvTwoFromLocation.Size = new Size(267, 402);
                dgvTwoFromLocation.Location = new Point(950, 173);
                dgvTwoToLocation.Size = new Size(267, 374);
                dgvTwoToLocation.Location = new Point(950, 201);

                // Focus starts on the first tab's firm picker.
                this.ActiveControl = cmbONEFIRM;
            }
            catch (SqlException sqlEx)
            {
                MessageBox.Show(sqlEx.ToString(), "ERROR 731", MessageBoxButtons.OK, MessageBoxIcon.Error);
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

        #endregion

        /// <summary>
        /// On each tab switch, a fresh bill number is fetched only when that tab is in New mode. In
        /// Modify mode the number already loaded is kept.
        /// </summary>
        private void gunaTCIFFCO_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (gunaTCIFFCO.SelectedTab == tbpIFFCO)
            {
                // Only when New is checked does the first tab get a freshly fetched number.
                if (rbtnONENEW.Checked == true)
                {
                    GETBILLSERIESBINDONE();
                }
                dateOneBill.Focus();
            }

            if (gunaTCIFFCO.SelectedTab == tbpIFFCOCASH)
            {
                if (rbtnTWONEW.Checked == true)
                {
                    GETBILLSERIESBINDTWO();
                }
                dateTwoBill.Focus();
            }
        }
        #region COMBOBINDINGMETHODS

        /// <summary>
        /// Fills the first tab's firm combo from PCSNP_FIRM and leaves it unselected. An empty
        /// table leaves the combo unbound.
        /// </summary>
        private void BINDCOMPANYONE()
        {
            try
            {
                query = "select Organization_Name from PCSNP_FIRM";
                da = new SqlDataAdapter(query, con);
                dsCMPINFO = new DataSet();
                da.Fill(dsCMPINFO, "PCSNP_FIRM");
                if (dsCMPINFO.Tables["PCSNP_FIRM"].Rows.Count > 0)
                {
                    cmbONEFIRM.DataSource = dsCMPINFO.Tables["PCSNP_FIRM"];
                    cmbONEFIRM.DisplayMember = "Organization_Name";
                    // SelectedIndex -1 leaves the choice to the default-firm lookup in Load or to
                    // the user.
                    cmbONEFIRM.SelectedIndex = -1;
                }
            }
            catch (SqlException sqlEx)
            {
                MessageBox.Show(sqlEx.ToString(), "ERROR 944", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// Loads the "TRIP ENTRY" type names into the first tab's entry-type combo and selects the
        /// first one. An empty result leaves the combo as it was.
        /// </summary>
        private void TRIPENTRYTYPEBINDONE()
        {
            try
            {
                query = "select TYPENAME from PCSNP_TYPEID WHERE TYPE=@TYPE";
                da = new SqlDataAdapter(query, con);
                da.SelectCommand.Parameters.AddWithValue("@TYPE", "TRIP ENTRY");
                // dtTTYPE is reassigned to a new table on every call. A combo bound earlier keeps
                // the table it was given.
                dtTTYPE = new DataTable();
                da.Fill(dtTTYPE);
                if (dtTTYPE.Rows.Count > 0)
                {
                    cmbONEENTRYTYPE.DataSource = dtTTYPE;
                    cmbONEENTRYTYPE.DisplayMember = "TYPENAME";
                    cmbONEENTRYTYPE.SelectedIndex = 0;
                }
            }
            catch (SqlException sqlEx)
            {
                // These bind methods show only the bare message, without a caption or icon.
                MessageBox.Show(sqlEx.Message.ToString());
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
        /// Same as the entry-type bind, but for "TRIP" type names and the first tab's trip-type
        /// combo.
        /// </summary>
        private void TRIPTYPEBINDONE()
        {
            try
            {
                query = "select TYPENAME from PCSNP_TYPEID WHERE TYPE=@TYPE";
                da = new SqlDataAdapter(query, con);
                da.SelectCommand.Parameters.AddWithValue("@TYPE", "TRIP");
                dtTTYPE = new DataTable();
                da.Fill(dtTTYPE);
                if (dtTTYPE.Rows.Count > 0)
                {
                    cmbONETRIPTYPE.DataSource = dtTTYPE;
                    cmbONETRIPTYPE.DisplayMember = "TYPENAME";
                    cmbONETRIPTYPE.SelectedIndex = 0;
                }
            }
            catch (SqlException sqlEx)
            {
                MessageBox.Show(sqlEx.Message.ToString());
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

        private void GETBILLSERIESBINDONE()
        {
            try
            {
                cmd = new SqlCommand("GETBILLSERIES", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Transaction_Description", "Bill");
                cmd.Parameters.AddWithValue("@Session", session);
                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                cmd.Parameters.AddWithValue("@Firm", organization);
                // Both outputs are VarChar(30). The stored procedure's values are cut to 30
                // characters when read back.
                cmd.Parameters.Add("@CurrPrefix", SqlDbType.VarChar, 30);
                cmd.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);
                cmd.Parameters["@CurrPrefix"].Direction = ParameterDirection.Output;
                cmd.Parameters["@CurrNo"].Direction = ParameterDirection.Output;
                // The output parameter values can be read only after ExecuteNonQuery finishes. The
                // extra Close in finally is harmless on a closed connection.
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
                // Unlike GETCURRBILLSERIESBINDONE, no prefix is kept here. With prefix "A/" and
                // number "15", the box shows "15".
                seriesprefixone = "";
                txtONEINVOICENO.Text = cmd.Parameters["@CurrNo"].Value.ToString();
            }
            catch (SqlException sqlEx)
            {
                MessageBox.Show(sqlEx.ToString(), "ERROR 1069", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// Same call shape as GETBILLSERIESBINDONE, but it uses GETCURRBILLSERIES and keeps the
        /// prefix. Prefix "A/" and number "15" give seriesprefixone "A/" and the box "A/15".
        /// </summary>
        private void GETCURRBILLSERIESBINDONE()
        {
            try
            {
                cmd = new SqlCommand("GETCURRBILLSERIES", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Transaction_Description", "Bill");
                cmd.Parameters.AddWithValue("@Session", session);
                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                cmd.Parameters.AddWithValue("@Firm", organization);
                cmd.Parameters.Add("@CurrPrefix", SqlDbType.VarChar, 30);
                cmd.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);
                cmd.Parameters["@CurrPrefix"].Direction = ParameterDirection.Output;
                cmd.Parameters["@CurrNo"].Direction = ParameterDirection.Output;
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
                seriesprefixone = cmd.Parameters["@CurrPrefix"].Value.ToString();
                txtONEINVOICENO.Text = cmd.Parameters["@CurrPrefix"].Value.ToString() + cmd.Parameters["@CurrNo"].Value.ToString();
            }
            catch (SqlException sqlEx)
            {
                MessageBox.Show(sqlEx.ToString(), "ERROR 3033", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// Second-tab copy of BINDCOMPANYONE. It shares dsCMPINFO, so after it runs the field holds
        /// this tab's set.
        /// </summary>
        private void BINDCOMPANYTWO()
        {
            try
            {
                query = "select Organization_Name from PCSNP_FIRM";
                da = new SqlDataAdapter(query, con);
                dsCMPINFO = new DataSet();
                da.Fill(dsCMPINFO, "PCSNP_FIRM");
                if (dsCMPINFO.Tables["PCSNP_FIRM"].Rows.Count > 0)
                {
                    cmbTWOFIRM.DataSource = dsCMPINFO.Tables["PCSNP_FIRM"];
                    cmbTWOFIRM.DisplayMember = "Organization_Name";
                    cmbTWOFIRM.SelectedIndex = -1;
                }
            }
            catch (SqlException sqlEx)
            {
                MessageBox.Show(sqlEx.ToString(), "ERROR 944", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// Second-tab copy of TRIPENTRYTYPEBINDONE, bound to cmbTWOENTRYTYPE.
        /// </summary>
        private void TRIPENTRYTYPEBINDTWO()
        {
            try
            {
                query = "select TYPENAME from PCSNP_TYPEID WHERE TYPE=@TYPE";
                da = new SqlDataAdapter(query, con);
                da.SelectCommand.Parameters.AddWithValue("@TYPE", "TRIP ENTRY");
                dtTTYPE = new DataTable();
                da.Fill(dtTTYPE);
                if (dtTTYPE.Rows.Count > 0)
                {
                    cmbTWOENTRYTYPE.DataSource = dtTTYPE;
                    cmbTWOENTRYTYPE.DisplayMember = "TYPENAME";
                    cmbTWOENTRYTYPE.SelectedIndex = 0;
                }
            }
            catch (SqlException sqlEx)
            {
                MessageBox.Show(sqlEx.Message.ToString());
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
        /// Second-tab copy of TRIPTYPEBINDONE, bound to cmbTWOTRIPTYPE.
        /// </summary>
        private void TRIPTYPEBINDTWO()
        {
            try
            {
                query = "select TYPENAME from PCSNP_TYPEID WHERE TYPE=@TYPE";
                da = new SqlDataAdapter(query, con);
                da.SelectCommand.Parameters.AddWithValue("@TYPE", "TRIP");
                dtTTYPE = new DataTable();
                da.Fill(dtTTYPE);
                if (dtTTYPE.Rows.Count > 0)
                {
                    cmbTWOTRIPTYPE.DataSource = dtTTYPE;
                    cmbTWOTRIPTYPE.DisplayMember = "TYPENAME";
                    cmbTWOTRIPTYPE.SelectedIndex = 0;
                }
            }
            catch (SqlException sqlEx)
            {
                MessageBox.Show(sqlEx.Message.ToString());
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
        
        private void GETBILLSERIESBINDTWO()
        {
            try
            {
                cmd = new SqlCommand("GETBILLSERIES", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Transaction_Description", "Bill");
                cmd.Parameters.AddWithValue("@Session", session);
                cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                cmd.Parameters.AddWithValue("@Firm", organization);
                cmd.Parameters.Add("@CurrPrefix", SqlDbType.VarChar, 30);
                cmd.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);
                cmd.Parameters["@CurrPrefix"].Direction = ParameterDirection.Output;
                cmd.Parameters["@CurrNo"].Direction = ParameterDirection.Output;
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
                // The prefix is cleared, so a number fetched here carries no prefix in
                // seriesprefixtwo.
                seriesprefixtwo = "";
                txtTWOINVOICENO.Text = cmd.Parameters["@CurrNo"].Value.ToString();
            }
            catch (SqlException sqlEx)
            {
                MessageBox.Show(sqlEx.ToString(), "ERROR 1069", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// Second-tab copy of GETCURRBILLSERIESBINDONE. It stores the prefix in seriesprefixtwo and
        /// writes prefix plus number into txtTWOINVOICENO.
        /// </summary>
        private void GETCURRBILLSERIESBINDTWO()
        {
            try
            {
                cmd = new SqlCommand("GETCURRBILLSERIES", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Transaction_Description", "Bill");
                cmd.Parameters.AddWithValue("@Session", session);
                cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                cmd.Parameters.AddWithValue("@Firm", organization);
                cmd.Parameters.Add("@CurrPrefix", SqlDbType.VarChar, 30);
                cmd.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);
                cmd.Parameters["@CurrPrefix"].Direction = ParameterDirection.Output;
                cmd.Parameters["@CurrNo"].Direction = ParameterDirection.Output;
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
                seriesprefixtwo = cmd.Parameters["@CurrPrefix"].Value.ToString();
                txtTWOINVOICENO.Text = cmd.Parameters["@CurrPrefix"].Value.ToString() + cmd.Parameters["@CurrNo"].Value.ToString();
            }
            catch (SqlException sqlEx)
            {
                MessageBox.Show(sqlEx.ToString(), "ERROR 3033", MessageBoxButtons.OK, MessageBoxIcon.Error);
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

        #endregion
        /// <summary>
        /// CheckedChanged fires on both check and uncheck. The guard makes only the newly checked
        /// button reset the first tab.
        /// </summary>
        private void rbtnONENEW_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnONENEW.Checked == true)
            {
                dgvOneBillToList.DataSource = null;
                dgvOneBillToList.Visible = false;
                dgvIFFCOPCF.DataSource = null;
                dgvIFFCOPCF.Rows.Clear();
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
                GETTOTALONE();
                GETGTCOUNTONE();
                // New mode unlocks the type pickers that Modify mode locks.
                cmbONEENTRYTYPE.Enabled = true;
                cmbONETRIPTYPE.Enabled = true;
                // The invoice box is not cleared here because this call overwrites it with the
                // next number.
                GETBILLSERIESBINDONE();
                cmbONEFIRM.Focus();
            }
        }

        /// <summary>
        /// Modify mode clears the invoice number instead of fetching one and leaves the user to
        /// supply the bill to load.
        /// </summary>
        private void rbtnONEMODIFY_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnONEMODIFY.Checked == true)
            {
                dgvOneBillToList.DataSource = null;
                dgvOneBillToList.Visible = false;
                dgvIFFCOPCF.DataSource = null;
                dgvIFFCOPCF.Rows.Clear();
                // The number is blanked here because, unlike New mode, no series call refills it.
                txtONEINVOICENO.Text = "";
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
                GETTOTALONE();
                GETGTCOUNTONE();
                // Entry type and trip type stay locked while modifying.
                cmbONEENTRYTYPE.Enabled = false;
                cmbONETRIPTYPE.Enabled = false;
                cmbONEFIRM.Focus();
            }
        }

        /// <summary>
        /// Delete produces no KeyPress, so it has to be suppressed on KeyDown to keep the firm text
        /// from being erased.
        /// </summary>
        private void cmbONEFIRM_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// All typed characters are swallowed, so a firm can only be chosen from the list.
        /// </summary>
        private void cmbONEFIRM_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Bill numbers and bills are scoped by SubFirm. Any change of firm text drops the loaded
        /// bill, grid, uid, period and TDS fields of the first tab.
        /// </summary>
        private void cmbONEFIRM_TextChanged(object sender, EventArgs e)
        {
            dgvOneBillToList.DataSource = null;
            dgvOneBillToList.Visible = false;
            dgvIFFCOPCF.DataSource = null;
            dgvIFFCOPCF.Rows.Clear();
            txtONEINVOICENO.Text = "";
            txtONEBILLTOID.Text = "";
            txtONEBILLTONAME.Text = "";
            // obuid is cleared so that a bill loaded under the old firm does not carry its uid
            // into work under the new one.
            obuid = "";
            GETGTCOUNTONE();
            GETTOTALONE();
            cmbONEMONTH.Text = "";
            cmbONEYEAR.Text = "";
            txtONEFROM.Text = "";
            txtONETO.Text = "";
            txtONETDSPER.Text = "";
            txtONETDSAMT.Text = "";
            // A new number for the newly chosen firm is fetched only in New mode. In Modify mode
            // the invoice box stays blank.
            if (rbtnONENEW.Checked == true)
            { 
                GETBILLSERIESBINDONE();
            }

        }
    }
}
