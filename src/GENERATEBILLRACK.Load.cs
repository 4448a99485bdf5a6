/*
 * Sets up a billing form with three parallel tabs, each with its own firm, entry-type and
 * trip-type combos, bill-number box and grids. On load it reads the user's date, level,
 * organization and session from the owning LOGIN form and fills year combos from the session. It
 * reads the bill format from an ini file and loads round-off settings, then binds each tab's lists
 * and fetches the first tab's next bill number. All methods share the `con` connection and the
 * `da`, `ds`, `dsCMPINFO`, `dtTTYPE` and `cmd` fields, and each method closes `con` when it
 * finishes. Changing the tab, the New/Modify radio buttons or the firm re-fetches or clears the
 * bill number.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Speech.Synthesis;
using System.Web;
using System.Windows.Forms;
using ExcelDataReader;
using Guna.UI2.WinForms;
using SmoDatabase = Microsoft.SqlServer.Management.Smo.Database;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLRACK : Form
    {
        /// <summary>
        /// Load must run before any other method here: `session` and `organization` are set here
        /// and feed every bill-series call. Any failure skips the rest of setup, so later combos
        /// stay unbound.
        /// </summary>
        private void GENERATEBILLRACK_Load(object sender, EventArgs e)
        {
            try
            {
                // The cast assumes the form was shown with a LOGIN form as its Owner. With no
                // owner or another form type, this throws, the general catch shows ERROR 735, and
                // nothing below runs.
                LOGIN F = (LOGIN)this.Owner;
                date = F.label9.Text;
                userlevel = F.lbluserlevel.Text;
                // Keeps everything after the first "->" in the login form's caption, so
                // "MAIN->ALPHA" gives "ALPHA". If "->" is missing, IndexOf returns -1 and the
                // substring starts at index 1, dropping only the first character.
                organization = F.Text.Substring(F.Text.IndexOf("->") + 2);
                session = F.label13.Text;
                buid = F.lbluid.Text;
                mname = System.Environment.MachineName;

                string year1, year2;
                // `year1` is the text before the last hyphen and `year2` the text after the first.
                // For a session "A-B" they are "A" and "B". A session with no hyphen makes
                // Substring(0, -1) throw, which is reported as ERROR 735.
                year1 = session.Substring(0, session.LastIndexOf("-"));
                cmbONEYEAR.Items.Add(year1);
                cmbTWOYEAR.Items.Add(year1);
                cmbTHREEYEAR.Items.Add(year1);
                year2 = session.Substring(session.IndexOf("-") + 1);
                cmbONEYEAR.Items.Add(year2);
                cmbTWOYEAR.Items.Add(year2);
                cmbTHREEYEAR.Items.Add(year2);
                // Clearing the text after adding the items leaves the year combos with no visible
                // choice, so the user must pick a year on each tab.
                cmbONEYEAR.Text = "";
                cmbTWOYEAR.Text = "";
                cmbTHREEYEAR.Text = "";

                CLASS.IniFile ini = new CLASS.IniFile("C:\\TMSSOFTWAREREPORTS\\SETTING.ini");
                billformat = ini.IniReadValue("SP", "BILLFORMAT");

                string roundoutq = "select RoundOffTax,RoundOffValue,Tax_Type,Value_Type from PCSNP_ROUNDOFF";
                da = new SqlDataAdapter(roundoutq, con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_ROUNDOFF");
                if (ds.Tables["PCSNP_ROUNDOFF"].Rows.Count > 0)
                {
                    roundtax = Convert.ToDouble(ds.Tables["PCSNP_ROUNDOFF"].Rows[0]["RoundOffTax"].ToString());
                    roundvalue = Convert.ToDouble(ds.Tables["PCSNP_ROUNDOFF"].Rows[0]["RoundOffValue"].ToString());
                    taxtype = ds.Tables["PCSNP_ROUNDOFF"].Rows[0]["Tax_Type"].ToString();
                    valuetype = ds.Tables["PCSNP_ROUNDOFF"].Rows[0]["Value_Type"].ToString();
                }

                // BINDCOMPANYONE fills the list from PCSNP_FIRM with nothing selected. The query
                // below then sets the combo text to the first organization with User_Level 'T'.
                // Setting the text can raise cmbONEFIRM_TextChanged, which clears the tab and, in
                // New mode, fetches a bill number.
                BINDCOMPANYONE();
                string COMPANYONE = @"select Organization_Name from PCSNP_ORGANIZATION where User_Level='T'";
                da = new SqlDataAdapter(COMPANYONE, con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_ORGANIZATION");
                if (ds.Tables["PCSNP_ORGANIZATION"].Rows.Count > 0)
                {
                    cmbONEFIRM.Text = ds.Tables["PCSNP_ORGANIZATION"].Rows[0]["Organization_Name"].ToString();
                }

                // Same query as the first tab, so all three tabs start with the same default firm.
                BINDCOMPANYTWO();
                string COMPANYONETWO = @"select Organization_Name from PCSNP_ORGANIZATION where User_Level='T'";
                da = new SqlDataAdapter(COMPANYONETWO, con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_ORGANIZATION");
                if (ds.Tables["PCSNP_ORGANIZATION"].Rows.Count > 0)
                {
                    cmbTWOFIRM.Text = ds.Tables["PCSNP_ORGANIZATION"].Rows[0]["Organization_Name"].ToString();
                }

                BINDCOMPANYTHREE();
                string COMPANYTWO = @"select Organization_Name from PCSNP_ORGANIZATION where User_Level='T'";
                da = new SqlDataAdapter(COMPANYTWO, con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_ORGANIZATION");
                if (ds.Tables["PCSNP_ORGANIZATION"].Rows.Count > 0)
                {
                    cmbTHREEFIRM.Text = ds.Tables["PCSNP_ORGANIZATION"].Rows[0]["Organization_Name"].ToString();
                }

                // Each tab gets its own entry-type and trip-type lists. Every bind selects index
                // 0, so the first type in each list is preselected.
                TRIPENTRYTYPEBINDONE();
                TRIPTYPEBINDONE();

                TRIPENTRYTYPEBINDTWO();
                TRIPTYPEBINDTWO();

                TRIPENTRYTYPEBINDTHREE();
                TRIPTYPEBINDTHREE();

                // Only the first tab's number is fetched here, after its firm text is set, so
                // @SubFirm carries the default firm. The other two tabs fetch theirs when selected
                // in New mode.
                GETBILLSERIESBINDONE();
                // All three tabs use the same fixed sizes and positions for their pop-up bill-to
                // list and material list.
                dgvOneBillToList.Size = new Size(1077, 460);
                dgvOneBillToList.Location = new Point(142, 117);
                dgvOneMaterialList.Size = new Size(271, 405);
                dgvOneMaterialList.Location = new Point(950, 172);

                dgvTwoBillToList.Size = new Size(1077, 460);
                dgvTwoBillToList.Location = new Point(142, 117);
                dgvTwoMaterialList.Size = new Size(271, 405);
                dgvTwoMaterialList.Location = new Point(950, 172);

                dgvThreeBillToList.Size = new Size(1077, 460);
                dgvThreeBillToList.Location = new Point(142, 117);
                dgvThreeMaterialList.Size = new Size(271, 405);
                dgvThreeMaterialList.Location = new Point(950, 172);

                this.ActiveControl = cmbONEFIRM;
            }
            catch (SqlException SQLERROR)
            {
                // The SqlException catch has to come before the general Exception catch, or the
                // specific handler could never be reached.
                MessageBox.Show(SQLERROR.ToString(), "ERROR 731", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "ERROR 735", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Closing here means later handlers always find `con` closed, which the
                // bill-series methods need because they call Open themselves.
                con.Close();
            }
        }

        /// <summary>
        /// Runs for each tab switch. A new bill number is fetched only when that tab is in New
        /// mode, so a bill number already loaded under Modify is not overwritten. Focus then moves
        /// to that tab's bill date.
        /// </summary>
        private void gunaTCRACK_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (gunaTCRACK.SelectedTab == tbpPCFRACK)
            {
                if (rbtnONENEW.Checked)
                {
                    GETBILLSERIESBINDONE();
                }
                dateOneBill.Focus();
            }
            if (gunaTCRACK.SelectedTab == tbpSAMITIRACK)
            {
                if (rbtnTWONEW.Checked)
                {
                    GETBILLSERIESBINDTWO();
                }
                dateTwoBill.Focus();
            }
            if (gunaTCRACK.SelectedTab == tbpIFFCORACK)
            {
                if (rbtnTHREENEW.Checked)
                {
                    GETBILLSERIESBINDTHREE();
                }
                dateThreeBill.Focus();
            }
        }

        /// <summary>
        /// ---------------------------------------------------------------------- PCF-RACK ---------------------------------------------------
        /// </summary>

        private void BINDCOMPANYONE()
        {
            try
            {
                // The firm list always comes from PCSNP_FIRM. With no rows, the combo keeps any
                // earlier binding.
                string BINDCOMPANYONE = @"select Organization_Name from PCSNP_FIRM";
                da = new SqlDataAdapter(BINDCOMPANYONE, con);
                // `dsCMPINFO` is replaced on every call, but each combo keeps a reference to its
                // own table. After Load the field points at the third tab's firm data.
                dsCMPINFO = new DataSet();
                da.Fill(dsCMPINFO, "PCSNP_FIRM");
                if (dsCMPINFO.Tables["PCSNP_FIRM"].Rows.Count > 0)
                {
                    cmbONEFIRM.DataSource = dsCMPINFO.Tables["PCSNP_FIRM"];
                    cmbONEFIRM.DisplayMember = "Organization_Name";
                    // Index -1 shows no firm, so the caller's later Text assignment decides the
                    // visible firm.
                    cmbONEFIRM.SelectedIndex = -1;
                }
            }
            catch (SqlException SQLERROR)
            {
                MessageBox.Show(SQLERROR.ToString(), "ERROR 944", MessageBoxButtons.OK, MessageBoxIcon.Error);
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

        private void TRIPENTRYTYPEBINDONE()
        {
            try
            {
                // The type is passed as a parameter, "TRIP ENTRY" here and "TRIP" in
                // TRIPTYPEBINDONE. Both read the same PCSNP_TYPEID table.
                string ETYPE = @"select TYPENAME from PCSNP_TYPEID WHERE TYPE=@TYPE";
                da = new SqlDataAdapter(ETYPE, con);
                da.SelectCommand.Parameters.AddWithValue("@TYPE", "TRIP ENTRY");
                // A fresh DataTable is needed because the combo stays bound to it. Reusing one
                // table would make every type combo show the last list loaded.
                dtTTYPE = new DataTable();
                da.Fill(dtTTYPE);
                if (dtTTYPE.Rows.Count > 0)
                {
                    cmbONEENTRYTYPE.DataSource = dtTTYPE;
                    cmbONEENTRYTYPE.DisplayMember = "TYPENAME";
                    cmbONEENTRYTYPE.SelectedIndex = 0;
                }
            }
            catch (SqlException SQLERROR)
            {
                // Unlike the firm and series methods, errors here show only the message text, with
                // no caption or code.
                MessageBox.Show(SQLERROR.Message.ToString());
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

        private void TRIPTYPEBINDONE()
        {
            try
            {
                string TRIPTYPE = @"select TYPENAME from PCSNP_TYPEID WHERE TYPE=@TYPE";
                da = new SqlDataAdapter(TRIPTYPE, con);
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
            catch (SqlException SQLERROR)
            {
                MessageBox.Show(SQLERROR.Message.ToString());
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
        /// Asks the GETBILLSERIES procedure for the next bill number for this firm, organization
        /// and session, and puts it in the first tab's invoice box. The returned prefix is dropped
        /// and `seriesprefixone` is emptied, so in New mode only the bare number appears.
        /// </summary>
        private void GETBILLSERIESBINDONE()
        {
            try
            {
                // Output parameters are declared as varchar(30) and can only be read after the
                // command has executed.
                cmd = new SqlCommand("GETBILLSERIES", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Transaction_Description", "Bill");
                cmd.Parameters.AddWithValue("@Session", session);
                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                cmd.Parameters.AddWithValue("@Firm", organization);
                cmd.Parameters.Add("@CurrPrefix", SqlDbType.VarChar, 30);
                cmd.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);
                cmd.Parameters["@CurrPrefix"].Direction = ParameterDirection.Output;
                cmd.Parameters["@CurrNo"].Direction = ParameterDirection.Output;
                // ExecuteNonQuery needs an open connection, unlike the adapter fills, which open
                // and close it themselves. Closing right after keeps the shared connection free
                // for the next call.
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
                seriesprefixone = "";
                // A NULL output comes back as DBNull, whose ToString is empty, leaving the invoice
                // box blank.
                txtONEINVOICENO.Text = cmd.Parameters["@CurrNo"].Value.ToString();
            }
            catch (SqlException SQLERROR)
            {
                MessageBox.Show(SQLERROR.ToString(), "ERROR 1069", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// Same inputs and outputs as GETBILLSERIESBINDONE but calls GETCURRBILLSERIES. It keeps
        /// the prefix and shows prefix plus number: prefix "PR/" and number "15" give "PR/15".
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
                // The prefix is stored separately so other code can tell it apart from the number
                // in the combined text.
                seriesprefixone = cmd.Parameters["@CurrPrefix"].Value.ToString();
                txtONEINVOICENO.Text = cmd.Parameters["@CurrPrefix"].Value.ToString() + cmd.Parameters["@CurrNo"].Value.ToString();
            }
            catch (SqlException SQLERROR)
            {
                // These error codes are reused by the matching methods of the other two tabs, so a
                // code alone does not say which tab failed.
                MessageBox.Show(SQLERROR.ToString(), "ERROR 3033", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// ---------------------------------------------------------------------- SAMITI-RACK ---------------------------------------------------
        /// </summary>

        private void BINDCOMPANYTWO()
        {
            try
            {
                string BINDCOMPANYTWO = @"select Organization_Name from PCSNP_FIRM";
                da = new SqlDataAdapter(BINDCOMPANYTWO, con);
                dsCMPINFO = new DataSet();
                da.Fill(dsCMPINFO, "PCSNP_FIRM");
                if (dsCMPINFO.Tables["PCSNP_FIRM"].Rows.Count > 0)
                {
                    cmbTWOFIRM.DataSource = dsCMPINFO.Tables["PCSNP_FIRM"];
                    cmbTWOFIRM.DisplayMember = "Organization_Name";
                    cmbTWOFIRM.SelectedIndex = -1;
                }
            }
            catch (SqlException SQLERROR)
            {
                MessageBox.Show(SQLERROR.ToString(), "ERROR 944", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// Mirrors TRIPENTRYTYPEBINDONE for the second tab, binding a separate DataTable to its
        /// entry-type combo.
        /// </summary>
        private void TRIPENTRYTYPEBINDTWO()
        {
            try
            {
                string ETYPE = @"select TYPENAME from PCSNP_TYPEID WHERE TYPE=@TYPE";
                da = new SqlDataAdapter(ETYPE, con);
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
            catch (SqlException SQLERROR)
            {
                MessageBox.Show(SQLERROR.Message.ToString());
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
        /// Mirrors TRIPTYPEBINDONE for the second tab, reading the "TRIP" rows into its own table.
        /// </summary>
        private void TRIPTYPEBINDTWO()
        {
            try
            {
                string TRIPTYPE = @"select TYPENAME from PCSNP_TYPEID WHERE TYPE=@TYPE";
                da = new SqlDataAdapter(TRIPTYPE, con);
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
            catch (SqlException SQLERROR)
            {
                MessageBox.Show(SQLERROR.Message.ToString());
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
        /// Second-tab version of GETBILLSERIESBINDONE: the sub firm comes from cmbTWOFIRM and the
        /// number goes to txtTWOINVOICENO with the prefix cleared. It runs when this tab is
        /// selected in New mode.
        /// </summary>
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
                seriesprefixtwo = "";
                txtTWOINVOICENO.Text = cmd.Parameters["@CurrNo"].Value.ToString();
            }
            catch (SqlException SQLERROR)
            {
                MessageBox.Show(SQLERROR.ToString(), "ERROR 1069", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// Second-tab version of GETCURRBILLSERIESBINDONE: it keeps the prefix in `seriesprefixtwo`
        /// and shows prefix plus number.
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
            catch (SqlException SQLERROR)
            {
                MessageBox.Show(SQLERROR.ToString(), "ERROR 3033", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// ---------------------------------------------------------------------- IFFCO-RACK ---------------------------------------------------
        /// </summary>

        private void BINDCOMPANYTHREE()
        {
            try
            {
                string BINDCOMPANYONE = @"select Organization_Name from PCSNP_FIRM";
                da = new SqlDataAdapter(BINDCOMPANYONE, con);
                dsCMPINFO = new DataSet();
                da.Fill(dsCMPINFO, "PCSNP_FIRM");
                if (dsCMPINFO.Tables["PCSNP_FIRM"].Rows.Count > 0)
                {
                    cmbTHREEFIRM.DataSource = dsCMPINFO.Tables["PCSNP_FIRM"];
                    cmbTHREEFIRM.DisplayMember = "Organization_Name";
                    cmbTHREEFIRM.SelectedIndex = -1;
                }
            }
            catch (SqlException SQLERROR)
            {
                MessageBox.Show(SQLERROR.ToString(), "ERROR 944", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// Mirrors TRIPENTRYTYPEBINDONE for the third tab's entry-type combo.
        /// </summary>
        private void TRIPENTRYTYPEBINDTHREE()
        {
            try
            {
                string ETYPE = @"select TYPENAME from PCSNP_TYPEID WHERE TYPE=@TYPE";
                da = new SqlDataAdapter(ETYPE, con);
                da.SelectCommand.Parameters.AddWithValue("@TYPE", "TRIP ENTRY");
                dtTTYPE = new DataTable();
                da.Fill(dtTTYPE);
                if (dtTTYPE.Rows.Count > 0)
                {
                    cmbTHREEENTRYTYPE.DataSource = dtTTYPE;
                    cmbTHREEENTRYTYPE.DisplayMember = "TYPENAME";
                    cmbTHREEENTRYTYPE.SelectedIndex = 0;
                }
            }
            catch (SqlException SQLERROR)
            {
                MessageBox.Show(SQLERROR.Message.ToString());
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
        /// Mirrors TRIPTYPEBINDONE for the third tab. As the last type bind at load, it leaves
        /// `dtTTYPE` pointing at this table.
        /// </summary>
        private void TRIPTYPEBINDTHREE()
        {
            try
            {
                string TRIPTYPE = @"select TYPENAME from PCSNP_TYPEID WHERE TYPE=@TYPE";
                da = new SqlDataAdapter(TRIPTYPE, con);
                da.SelectCommand.Parameters.AddWithValue("@TYPE", "TRIP");
                dtTTYPE = new DataTable();
                da.Fill(dtTTYPE);
                if (dtTTYPE.Rows.Count > 0)
                {
                    cmbTHREETRIPTYPE.DataSource = dtTTYPE;
                    cmbTHREETRIPTYPE.DisplayMember = "TYPENAME";
                    cmbTHREETRIPTYPE.SelectedIndex = 0;
                }
            }
            catch (SqlException SQLERROR)
            {
                MessageBox.Show(SQLERROR.Message.ToString());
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
        /// Third-tab version of GETBILLSERIESBINDONE, driven by cmbTHREEFIRM and writing to
        /// txtTHREEINVOICENO with `seriesprefixthree` cleared.
        /// </summary>
        private void GETBILLSERIESBINDTHREE()
        {
            try
            {
                cmd = new SqlCommand("GETBILLSERIES", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Transaction_Description", "Bill");
                cmd.Parameters.AddWithValue("@Session", session);
                cmd.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                cmd.Parameters.AddWithValue("@Firm", organization);
                cmd.Parameters.Add("@CurrPrefix", SqlDbType.VarChar, 30);
                cmd.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);
                cmd.Parameters["@CurrPrefix"].Direction = ParameterDirection.Output;
                cmd.Parameters["@CurrNo"].Direction = ParameterDirection.Output;
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
                seriesprefixthree = "";
                txtTHREEINVOICENO.Text = cmd.Parameters["@CurrNo"].Value.ToString();
            }
            catch (SqlException SQLERROR)
            {
                MessageBox.Show(SQLERROR.ToString(), "ERROR 1069", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// Third-tab version of GETCURRBILLSERIESBINDONE, keeping the prefix in
        /// `seriesprefixthree`.
        /// </summary>
        private void GETCURRBILLSERIESBINDTHREE()
        {
            try
            {
                cmd = new SqlCommand("GETCURRBILLSERIES", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Transaction_Description", "Bill");
                cmd.Parameters.AddWithValue("@Session", session);
                cmd.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                cmd.Parameters.AddWithValue("@Firm", organization);
                cmd.Parameters.Add("@CurrPrefix", SqlDbType.VarChar, 30);
                cmd.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);
                cmd.Parameters["@CurrPrefix"].Direction = ParameterDirection.Output;
                cmd.Parameters["@CurrNo"].Direction = ParameterDirection.Output;
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
                seriesprefixthree = cmd.Parameters["@CurrPrefix"].Value.ToString();
                txtTHREEINVOICENO.Text = cmd.Parameters["@CurrPrefix"].Value.ToString() + cmd.Parameters["@CurrNo"].Value.ToString();
            }
            catch (SqlException SQLERROR)
            {
                MessageBox.Show(SQLERROR.ToString(), "ERROR 3033", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// CheckedChanged fires for both checking and unchecking, so the guard limits the reset to
        /// the moment New becomes selected.
        /// </summary>
        private void rbtnONENEW_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnONENEW.Checked)
            {
                // Clears the grids and amount fields left by a previous bill. The invoice box is
                // not cleared here because GETBILLSERIESBINDONE below overwrites it.
                dgvOneBillToList.DataSource = null;
                dgvOneBillToList.Visible = false;
                dgvOneMaterialList.DataSource = null;
                dgvOneMaterialList.Visible = false;
                dgvPCFRACK.DataSource = null;
                dgvPCFRACK.Rows.Clear();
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
                // The totals and count helpers run after the grid and fields are cleared, so they
                // work from the emptied state.
                GETTOTALONE();
                GETGTCOUNTONE();
                // Entry and trip types can be chosen only for a new bill. Modify disables them.
                cmbONEENTRYTYPE.Enabled = true;
                cmbONETRIPTYPE.Enabled = true;
                GETBILLSERIESBINDONE();
                cmbONEFIRM.Focus();
            }
        }

        /// <summary>
        /// Modify clears the invoice number as well and fetches no new series, because the bill is
        /// meant to be picked through the help search.
        /// </summary>
        private void rbtnONEMODIFY_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnONEMODIFY.Checked)
            {
                dgvOneBillToList.DataSource = null;
                dgvOneBillToList.Visible = false;
                dgvOneMaterialList.DataSource = null;
                dgvOneMaterialList.Visible = false;
                dgvPCFRACK.DataSource = null;
                dgvPCFRACK.Rows.Clear();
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
                cmbONEENTRYTYPE.Enabled = false;
                cmbONETRIPTYPE.Enabled = false;
                cmbONEFIRM.Focus();
            }
        }

        /// <summary>
        /// Marking Delete as handled stops that key from reaching the firm combo.
        /// </summary>
        private void cmbONEFIRM_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Every typed character is swallowed, so the firm can only be changed by picking from the
        /// list.
        /// </summary>
        private void cmbONEFIRM_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Any change of firm text, including the one set during Load, clears everything tied to
        /// the previous firm, including the `obuid` value.
        /// </summary>
        private void cmbONEFIRM_TextChanged(object sender, EventArgs e)
        {
            dgvOneBillToList.DataSource = null;
            dgvOneBillToList.Visible = false;
            dgvOneMaterialList.DataSource = null;
            dgvOneMaterialList.Visible = false;
            dgvPCFRACK.DataSource = null;
            dgvPCFRACK.Rows.Clear();
            txtONEINVOICENO.Text = "";
            txtONEBILLTOID.Text = "";
            txtONEBILLTONAME.Text = "";
            obuid = "";
            GETGTCOUNTONE();
            GETTOTALONE();
            cmbONEMONTH.Text = "";
            cmbONEYEAR.Text = "";
            txtONEFROM.Text = "";
            txtONETO.Text = "";
            txtONETDSPER.Text = "";
            txtONETDSAMT.Text = "";
            // In New mode the number is fetched again because @SubFirm comes from this combo's
            // text. In Modify mode the invoice box stays empty.
            if (rbtnONENEW.Checked)
            {
                GETBILLSERIESBINDONE();
            }
        }

        /// <summary>
        /// The search form opens only in Modify mode. Clicking in New mode does nothing.
        /// </summary>
        private void pbONEBILLHELP_Click(object sender, EventArgs e)
        {
            if (rbtnONEMODIFY.Checked)
            {
                helptext = "Billing History Profile PCF-RACK";
                // The search form receives this form and the delegate passes it the help caption,
                // "PCF-RACK", the session, the firm combo and the organization through
                // TXTPGBTYPESUBFMDATA before it is shown. It opens modeless with this form as its
                // Owner.
                SEARCHFORM SF = new SEARCHFORM(this);
                delPassPGBSUBFM del = new delPassPGBSUBFM(SF.TXTPGBTYPESUBFMDATA);
                del(helptext, "PCF-RACK", session, cmbONEFIRM, organization);
                SF.Owner = this;
                SF.Show();
            }
        }
    }
}
