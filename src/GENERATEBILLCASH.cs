/*
 * This Windows Forms screen prepares cash bills on two tabs: one tab uses the ONE controls and the
 * other uses the TWO controls, and each has its own firm list, entry and trip type lists and bill
 * number. On load it reads the logged-in context from the owning LOGIN form, builds the year
 * choices from the session text, reads the bill format and round-off settings, binds both tabs'
 * lists and fetches a first bill number for the ONE tab. PassTwoBillNo reloads a saved cash bill
 * from PCSNP_TRIPHISTORY into the TWO tab's grid and header fields. Every database step shares the
 * class-level con, da and cmd fields and closes con in its finally block, so the steps run one
 * after another and each starts with the connection closed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TRANSPORTMANAGEMENTSOFTWARE.CLASS;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLCASH : Form
    {
        //BIND SAVED DATA BY PASSDATA
        public void PassTwoBillNo(string p)
        {
            // Public entry point that reloads the saved cash bill numbered p into the TWO tab.
            // Before querying, it clears the grid, the TWO label, the TDS percent and obuid, so
            // those values are not left over from an earlier bill when the new query returns no
            // rows.
            try
            {              
              // The grid is unbound before Rows.Clear because a DataGridView throws if rows are
              // removed while DataSource is set.
              dgvCASH.DataSource = null;
              dgvCASH.Rows.Clear();
              txtTWOEXTRALABEL1.Text = "";
              txtTWOTDSPER.Text = "";
              obuid = "";
              // The bill number goes into the textbox first because both queries read their @TH_No
              // value back from this textbox, trimmed.
              txtTWOINVOICENO.Text = p;
              // The first query returns one row per trip line, with the bag weight, bag count and
              // distance as saved, fractions included. Deleted bills (status D) do not load.
              string selectinvoicetwo = "select TH_ID,TH_BiltyDate,TH_BiltyNo,TH_VehicleNo,TH_VehicleType,TH_FLocation,TH_TLocation,TH_TMaterial,TH_BAGKG,TH_BAG,TH_Weight,TH_KMDIST,TH_KattRate,TH_KattAmt,TH_LoadingRate,TH_LoadingAmount,TH_UnLoadingRate,TH_UnLoadingAmount,TH_GROSSAMOUNT from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
              da = new SqlDataAdapter(selectinvoicetwo, con);
              // Both queries filter on the same seven values: the bill number, CASH-BILL, BILL,
              // status C, the login session, the sub-firm text in cmbTWOFIRM and the organization.
              // A bill saved under another sub-firm does not load unless cmbTWOFIRM shows that
              // firm first.
              da.SelectCommand.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.ToString().Trim());
              da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "CASH-BILL");
              da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
              da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
              da.SelectCommand.Parameters.AddWithValue("@Session", session);
              da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.ToString().Trim());
              da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
              dtBILLDETAIL = new DataTable();
              da.Fill(dtBILLDETAIL);
              if (dtBILLDETAIL.Rows.Count > 0)
              {
                // With auto-generation off, only the designer columns show. Columns 1 to 19 are
                // bound by index to the query fields, and column 0 is not mapped here. The grid
                // needs at least 20 columns, or the indexing throws and the error is reported
                // under ERROR 150.
                dgvCASH.AutoGenerateColumns = false;
                dgvCASH.Columns[1].Name = "TH_ID";
                dgvCASH.Columns[1].DataPropertyName = "TH_ID";
                dgvCASH.Columns[2].Name = "TH_BiltyDate";
                dgvCASH.Columns[2].DataPropertyName = "TH_BiltyDate";
                dgvCASH.Columns[3].Name = "TH_BiltyNo";
                dgvCASH.Columns[3].DataPropertyName = "TH_BiltyNo";
                dgvCASH.Columns[4].Name = "TH_VehicleNo";
                dgvCASH.Columns[4].DataPropertyName = "TH_VehicleNo";
                dgvCASH.Columns[5].Name = "TH_VehicleType";
                dgvCASH.Columns[5].DataPropertyName = "TH_VehicleType";
                dgvCASH.Columns[6].Name = "TH_FLocation";
                dgvCASH.Columns[6].DataPropertyName = "TH_FLocation";
                dgvCASH.Columns[7].Name = "TH_TLocation";
                dgvCASH.Columns[7].DataPropertyName = "TH_TLocation";
                dgvCASH.Columns[8].Name = "TH_TMaterial";
                dgvCASH.Columns[8].DataPropertyName = "TH_TMaterial";
                dgvCASH.Columns[9].Name = "TH_BAGKG";
                dgvCASH.Columns[9].DataPropertyName = "TH_BAGKG";
                dgvCASH.Columns[10].Name = "TH_BAG";
                dgvCASH.Columns[10].DataPropertyName = "TH_BAG";
                dgvCASH.Columns[11].Name = "TH_Weight";
                dgvCASH.Columns[11].DataPropertyName = "TH_Weight";
                dgvCASH.Columns[12].Name = "TH_KMDIST";
                dgvCASH.Columns[12].DataPropertyName = "TH_KMDIST";
                dgvCASH.Columns[13].Name = "TH_KattRate";
                dgvCASH.Columns[13].DataPropertyName = "TH_KattRate";
                dgvCASH.Columns[14].Name = "TH_KattAmt";
                dgvCASH.Columns[14].DataPropertyName = "TH_KattAmt";
                dgvCASH.Columns[15].Name = "TH_LoadingRate";
                dgvCASH.Columns[15].DataPropertyName = "TH_LoadingRate";
                dgvCASH.Columns[16].Name = "TH_LoadingAmount";
                dgvCASH.Columns[16].DataPropertyName = "TH_LoadingAmount";
                dgvCASH.Columns[17].Name = "TH_UnLoadingRate";
                dgvCASH.Columns[17].DataPropertyName = "TH_UnLoadingRate";
                dgvCASH.Columns[18].Name = "TH_UnLoadingAmount";
                dgvCASH.Columns[18].DataPropertyName = "TH_UnLoadingAmount";
                dgvCASH.Columns[19].Name = "TH_GROSSAMOUNT";
                dgvCASH.Columns[19].DataPropertyName = "TH_GROSSAMOUNT";
                // The grid is bound only when trip lines exist, so a bill with no matching rows
                // leaves the grid empty after the earlier clear.
                dgvCASH.DataSource = dtBILLDETAIL;
              }
              // The second query reads the header fields that every trip line of a bill carries.
              // DISTINCT collapses identical lines to one row; if saved lines differ, several rows
              // come back and only row 0 is used below.
              string selectinvoiceinfotwo = "select distinct TH_Prefix,TH_Date,TH_Month,TH_Year,TH_FPartyName,TH_TPartyName,TH_BillToId,TH_BillToName,TH_Uid,TH_EntryType,TH_TripType,TH_GenType,TH_TDSPER,TH_TDSAMT,TH_EXTRALABEL1,TH_EXPENSESAL,TH_EXPENSES,TH_EXTRALABEL2,TH_HAULTINGAL,TH_HAULTING,TH_EXTRALABEL3,TH_EXTRAAL,TH_EXTRA,TH_AMOUNT,TH_TDSROUNDOFF from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
              da = new SqlDataAdapter(selectinvoiceinfotwo, con);
              da.SelectCommand.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.ToString().Trim());
              da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "CASH-BILL");
              da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
              da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
              da.SelectCommand.Parameters.AddWithValue("@Session", session);
              da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.ToString().Trim());
              da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
              dsBILLINFO = new DataSet();
              da.Fill(dsBILLINFO, "PCSNP_TRIPHISTORY");
              if (dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows.Count > 0)
              {
                // The saved prefix is kept in seriesprefixtwo, so the reloaded bill keeps its own
                // number format rather than the one a fresh series fetch would give.
                seriesprefixtwo = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Prefix"].ToString();
                dateTwoBill.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Date"].ToString();
                txtTWOBILLTOID.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_BillToId"].ToString();
                txtTWOBILLTONAME.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_BillToName"].ToString();
                cmbTWOENTRYTYPE.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_EntryType"].ToString();
                cmbTWOTRIPTYPE.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_TripType"].ToString();
                cmbTWOTYPE.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_GenType"].ToString();
                cmbTWOMONTH.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Month"].ToString();
                cmbTWOYEAR.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Year"].ToString();
                txtTWOFROM.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_FPartyName"].ToString();
                txtTWOTO.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_TPartyName"].ToString();
                // The other-charge combo is filled from TH_EXTRAAL, and txtTWOEXTRALABEL1 below is
                // filled from TH_EXTRALABEL3. The first two label and amount pairs selected above
                // are not copied into any control here.
                cmbTWOOTHCHGAL.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_EXTRAAL"].ToString();
                txtTWOEXTRALABEL1.Text= dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_EXTRALABEL3"].ToString();
                txtTWOTDSPER.Text = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_TDSPER"].ToString();
                // obuid keeps the TH_Uid of the loaded bill. It was reset to empty at the top, so
                // it stays empty when no header row matches.
                obuid = dsBILLINFO.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Uid"].ToString();
              }
              // Totals are computed only after both queries have filled the grid and header
              // fields, so these calls must stay after the binding above.
              GETTOTALTWO();
              GETGTCOUNTTWO();

              dateTwoBill.Focus();
            }
            catch (SqlException sqle)
            {
                // SqlException is caught before Exception because it derives from Exception; in
                // the reverse order the general catch would take every error. Both handlers show
                // the full exception text, including the stack trace.
                MessageBox.Show(sqle.ToString(), "ERROR 146", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception expe)
            {
                MessageBox.Show(expe.ToString(), "ERROR 150", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // Fill opens and closes a closed connection by itself. This Close keeps con closed
                // for the next caller even when an error interrupts the method.
                con.Close();
            }
        }

        /// <summary>
        /// Load handler that gathers the login context, then runs in order: year lists, settings,
        /// firm lists, type lists and the first bill number. Any exception stops the remaining
        /// steps and is shown as ERROR 731 or ERROR 735.
        /// </summary>
        private void GENERATEBILLCASH_Load(object sender, EventArgs e)
        {
            try
            {
                // The form must be shown with a LOGIN form as its Owner. With no owner, the cast
                // yields null and the next line throws; with another owner type, the cast itself
                // throws.
                LOGIN objLogin = (LOGIN)this.Owner;
                date = objLogin.label9.Text;
                userlevel = objLogin.lbluserlevel.Text;
                // The organization is the login window title after the first "->". For example,
                // "ABC->XYZ" gives IndexOf 3, plus 2 is 5, so the result is "XYZ". If the title
                // has no "->", IndexOf returns -1 and only the first character is dropped.
                organization = objLogin.Text.Substring(objLogin.Text.IndexOf("->") + 2);
                session = objLogin.label13.Text;
                buid = objLogin.lbluid.Text;
                mname = System.Environment.MachineName;
                // Get Year 
                //From Year
                string firstyear = session.Substring(0, session.LastIndexOf("-"));
                //To Year
                string secondyear = session.Substring(session.IndexOf("-") + 1);
                // The session text is split at its hyphens. For "aaaa-bbbb", LastIndexOf gives 4,
                // so firstyear is "aaaa", and IndexOf plus 1 gives 5, so secondyear is "bbbb". A
                // session with no hyphen makes Substring(0, -1) throw, which skips the rest of the
                // load.
                cmbONEYEAR.Items.Add(firstyear.ToString());
                cmbONEYEAR.Items.Add(secondyear.ToString());
                // Both year combos get the two session years as items but start with no year
                // shown.
                cmbONEYEAR.Text = "";

                cmbTWOYEAR.Items.Add(firstyear.ToString());
                cmbTWOYEAR.Items.Add(secondyear.ToString());
                cmbTWOYEAR.Text = "";
                //Load Setting.ini file
                IniFile INI = new IniFile(@"C:\TMSSOFTWAREREPORTS\SETTING.ini");
                /*Read Bill Format*/
                billformat = INI.IniReadValue("SP", "BILLFORMAT");
                /*RoundOff Tax*/
                string selectroundoff = "select RoundOffTax,RoundOffValue,Tax_Type,Value_Type from PCSNP_ROUNDOFF";
                da = new SqlDataAdapter(selectroundoff, con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_ROUNDOFF");
                if (ds.Tables["PCSNP_ROUNDOFF"].Rows.Count > 0)
                {
                    roundtax = Convert.ToDouble(ds.Tables["PCSNP_ROUNDOFF"].Rows[0]["RoundOffTax"].ToString());
                    roundvalue = Convert.ToDouble(ds.Tables["PCSNP_ROUNDOFF"].Rows[0]["RoundOffValue"].ToString());
                    taxtype = ds.Tables["PCSNP_ROUNDOFF"].Rows[0]["Tax_Type"].ToString();
                    valuetype = ds.Tables["PCSNP_ROUNDOFF"].Rows[0]["Value_Type"].ToString();
                }
                /*Load Company*/
                BINDCOMPANYONE();
                // BINDCOMPANYONE must run first, because binding the list and setting
                // SelectedIndex to -1 would otherwise wipe this text. The firm whose User_Level is
                // 'T' then becomes the shown firm; if several match, only the first row is used.
                string maincompanyone = "select Organization_Name from PCSNP_ORGANIZATION where User_Level='T'";
                da = new SqlDataAdapter(maincompanyone, con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_ORGANIZATION");
                if (ds.Tables["PCSNP_ORGANIZATION"].Rows.Count > 0)
                {
                    cmbONEFIRM.Text = ds.Tables["PCSNP_ORGANIZATION"].Rows[0]["Organization_Name"].ToString();
                }
                // The TWO tab repeats the same bind-then-default sequence with its own query, so
                // both tabs start on the same main firm.
                BINDCOMPANYTWO();
                //Get Main Company Name
                string maincompanytwo = "select Organization_Name from PCSNP_ORGANIZATION where User_Level='T'";
                da = new SqlDataAdapter(maincompanytwo, con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_ORGANIZATION");
                if (ds.Tables["PCSNP_ORGANIZATION"].Rows.Count > 0)
                {
                    cmbTWOFIRM.Text = ds.Tables["PCSNP_ORGANIZATION"].Rows[0]["Organization_Name"].ToString();
                }
                // Trip Type Bind
                TRIPENTRYTYPEBINDONE(); // Bind ENTRY Type
                // Each bind method assigns a new DataTable to the shared dtTTYPE field. Each combo
                // keeps the table it was given, so later binds do not change the lists bound
                // earlier.
                TRIPTYPEBINDONE();  // Bind Type
                TRIPENTRYTYPEBINDTWO(); // Bind ENTRY Type
                TRIPTYPEBINDTWO();  // Bind Type
                // Only the ONE tab gets a bill number at load. It uses the firm text set above, so
                // this call must stay after the firm defaults. The TWO tab gets its number when
                // its tab is selected in New mode.
                GETBILLSERIESBINDONE(); //Bind Bill Series
                //
                dgvOneBillToList.Size = new System.Drawing.Size(1077, 460);
                // The lookup grids are sized and placed in code at fixed pixel positions. The two
                // bill-to lists share a large area at 142,117, and the other lists sit at x 950,
                // each starting lower and ending near the same bottom edge.
                dgvOneBillToList.Location = new System.Drawing.Point(142, 117);
                dgvOneMaterialList.Size = new System.Drawing.Size(271, 405);
                dgvOneMaterialList.Location = new System.Drawing.Point(950, 172);
                //
                dgvTwoBillToList.Size = new System.Drawing.Size(1077, 460);
                dgvTwoBillToList.Location = new System.Drawing.Point(142, 117);
                dgvTwoVehOwnerList.Size = new System.Drawing.Size(268, 487);
                dgvTwoVehOwnerList.Location = new System.Drawing.Point(950, 88);
                dgvTwoFromLocation.Size = new System.Drawing.Size(268, 457);
                dgvTwoFromLocation.Location = new System.Drawing.Point(950, 116);
                dgvTwoToLocation.Size = new System.Drawing.Size(268, 457);
                dgvTwoToLocation.Location = new System.Drawing.Point(950, 144);
                dgvTwoMaterialList.Size = new System.Drawing.Size(268, 430);
                dgvTwoMaterialList.Location = new System.Drawing.Point(950, 172);
                // Focus starts on the ONE firm combo, so keyboard entry begins with choosing the
                // firm.
                this.ActiveControl = cmbONEFIRM;
            }
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.ToString(), "ERROR 731", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception expe)
            {
                MessageBox.Show(expe.ToString(), "ERROR 735", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// On every switch to a tab, that tab's bill number is fetched again in New mode, so the
        /// number matches the series at the time the user switches. In Modify mode the number is
        /// left alone, so a bill loaded for editing keeps its number.
        /// </summary>
        private void gunaTCCASH_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.gunaTCCASH.SelectedTab == tbpCASHRENT)
            {
                if(rbtnONENEW.Checked)
                {
                    GETBILLSERIESBINDONE(); //Bind Bill Series
                }
                dateOneBill.Focus();
            }
            if (this.gunaTCCASH.SelectedTab == tbpCASHBILL)
            {
                if (rbtnTWONEW.Checked)
                {
                    GETBILLSERIESBINDTWO(); //Bind Bill Series
                }
                dateTwoBill.Focus();
            }
        }
        #region ONE BILL START
        //Bind Company Name
        private void BINDCOMPANYONE()
        {
            // Lists every firm in PCSNP_FIRM in the ONE firm combo with nothing selected. If the
            // table is empty, the combo is left as it was. dsCMPINFO is shared with BINDCOMPANYTWO
            // and replaced on each call, but each combo keeps its own bound table.
            try
            {
                string selectcompanyname = "select Organization_Name from PCSNP_FIRM";
                da = new SqlDataAdapter(selectcompanyname, con);
                dsCMPINFO = new DataSet();
                da.Fill(dsCMPINFO, "PCSNP_FIRM");
                if (dsCMPINFO.Tables["PCSNP_FIRM"].Rows.Count > 0)
                {
                    cmbONEFIRM.DataSource = dsCMPINFO.Tables["PCSNP_FIRM"];
                    cmbONEFIRM.DisplayMember = "Organization_Name";
                    cmbONEFIRM.SelectedIndex = -1;
                }
            }
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.ToString(), "ERROR 944", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception expe)
            {
                MessageBox.Show(expe.ToString(), "ERROR 948", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Fills the ONE entry type combo with the PCSNP_TYPEID names of type "TRIP ENTRY" and
        /// selects the first one. Its errors show only the message text, with no title or error
        /// number, unlike the bill-series methods.
        /// </summary>
        private void TRIPENTRYTYPEBINDONE()
        {
            try //BIND ENTRY TYPE
            {
                string bindtriptype = "select TYPENAME from PCSNP_TYPEID WHERE TYPE=@TYPE";
                da = new System.Data.SqlClient.SqlDataAdapter(bindtriptype, con);
                da.SelectCommand.Parameters.AddWithValue("@TYPE", "TRIP ENTRY");
                dtTTYPE = new DataTable();
                da.Fill(dtTTYPE);
                if (dtTTYPE.Rows.Count > 0)
                {
                    cmbONEENTRYTYPE.DataSource = dtTTYPE;
                    cmbONEENTRYTYPE.DisplayMember = "TYPENAME";
                    cmbONEENTRYTYPE.SelectedIndex = 0;
                }
            }
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.Message.ToString());
            }
            catch (Exception expe)
            {
                MessageBox.Show(expe.Message.ToString());
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Same as the entry type bind, but it reads names of type "TRIP" into the ONE trip type
        /// combo and preselects the first name.
        /// </summary>
        private void TRIPTYPEBINDONE()
        {
            try // BIND TYPE
            {
                string bindtriptype = "select TYPENAME from PCSNP_TYPEID WHERE TYPE=@TYPE";
                da = new System.Data.SqlClient.SqlDataAdapter(bindtriptype, con);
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
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.Message.ToString());
            }
            catch (Exception expe)
            {
                MessageBox.Show(expe.Message.ToString());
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
                cmd = new SqlCommand("GETBILLSERIES", con) { CommandType = CommandType.StoredProcedure };
                cmd.Parameters.AddWithValue("@Transaction_Description", "Bill");
                cmd.Parameters.AddWithValue("@Session", session);
                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.ToString().Trim());
                cmd.Parameters.AddWithValue("@Firm", organization);
                cmd.Parameters.Add("@CurrPrefix", SqlDbType.VarChar, 30);
                cmd.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);

                cmd.Parameters["@CurrPrefix"].Direction = System.Data.ParameterDirection.Output;
                cmd.Parameters["@CurrNo"].Direction = System.Data.ParameterDirection.Output;

                // Unlike Fill, ExecuteNonQuery needs an open connection, so con is opened here. It
                // is closed again at once, and the second Close in finally has no effect on a
                // closed connection.
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
                seriesprefixone = ""; /*Save No Format*/
                // Output parameter values are available only after the command has run, so this
                // read must follow ExecuteNonQuery.
                txtONEINVOICENO.Text = cmd.Parameters["@CurrNo"].Value.ToString();
            }
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.ToString(), "ERROR 1069", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception expe)
            {
                MessageBox.Show(expe.ToString(), "ERROR 1073", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                con.Close();
            }
        }
        /// <summary>
        /// Calls GETCURRBILLSERIES with the same inputs as the next-number call. It stores the
        /// returned prefix in seriesprefixone and shows the prefix joined to the number as the ONE
        /// bill number.
        /// </summary>
        private void GETCURRBILLSERIESBINDONE()
        {
            try
            {
                cmd = new SqlCommand("GETCURRBILLSERIES", con) { CommandType = CommandType.StoredProcedure };
                cmd.Parameters.AddWithValue("@Transaction_Description", "Bill");
                cmd.Parameters.AddWithValue("@Session", session);
                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.ToString().Trim());
                cmd.Parameters.AddWithValue("@Firm", organization);
                cmd.Parameters.Add("@CurrPrefix", SqlDbType.VarChar, 30);
                cmd.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);

                cmd.Parameters["@CurrPrefix"].Direction = ParameterDirection.Output;
                cmd.Parameters["@CurrNo"].Direction = ParameterDirection.Output;

                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
                seriesprefixone = cmd.Parameters["@CurrPrefix"].Value.ToString();  /*Save No Format*/
                txtONEINVOICENO.Text = cmd.Parameters["@CurrPrefix"].Value.ToString() + cmd.Parameters["@CurrNo"].Value.ToString();
            }
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.ToString(), "ERROR 3033", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception expe)
            {
                MessageBox.Show(expe.ToString(), "ERROR 3037", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                con.Close();
            }
        }
        #endregion ONE BILL
        #region TWO BILL START
        //Bind Company Name
        private void BINDCOMPANYTWO()
        {
            try
            {
                string selectcompanyname = "select Organization_Name from PCSNP_FIRM";
                da = new SqlDataAdapter(selectcompanyname, con);
                dsCMPINFO = new DataSet();
                da.Fill(dsCMPINFO, "PCSNP_FIRM");
                if (dsCMPINFO.Tables["PCSNP_FIRM"].Rows.Count > 0)
                {
                    cmbTWOFIRM.DataSource = dsCMPINFO.Tables["PCSNP_FIRM"];
                    cmbTWOFIRM.DisplayMember = "Organization_Name";
                    cmbTWOFIRM.SelectedIndex = -1;
                }
            }
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.ToString(), "ERROR 944", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception expe)
            {
                MessageBox.Show(expe.ToString(), "ERROR 948", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Fills the TWO entry type combo with the "TRIP ENTRY" type names and selects the first.
        /// The loaded bill in PassTwoBillNo later overrides this choice through the combo text.
        /// </summary>
        private void TRIPENTRYTYPEBINDTWO()
        {
            try //BIND ENTRY TYPE
            {
                string bindtriptype = "select TYPENAME from PCSNP_TYPEID WHERE TYPE=@TYPE";
                da = new System.Data.SqlClient.SqlDataAdapter(bindtriptype, con);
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
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.Message.ToString());
            }
            catch (Exception expe)
            {
                MessageBox.Show(expe.Message.ToString());
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Fills the TWO trip type combo with the "TRIP" type names and selects the first name.
        /// </summary>
        private void TRIPTYPEBINDTWO()
        {
            try // BIND TYPE
            {
                string bindtriptype = "select TYPENAME from PCSNP_TYPEID WHERE TYPE=@TYPE";
                da = new System.Data.SqlClient.SqlDataAdapter(bindtriptype, con);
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
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.Message.ToString());
            }
            catch (Exception expe)
            {
                MessageBox.Show(expe.Message.ToString());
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
                cmd = new SqlCommand("GETBILLSERIES", con) { CommandType = CommandType.StoredProcedure };
                cmd.Parameters.AddWithValue("@Transaction_Description", "Bill");
                cmd.Parameters.AddWithValue("@Session", session);
                cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.ToString().Trim());
                cmd.Parameters.AddWithValue("@Firm", organization);
                cmd.Parameters.Add("@CurrPrefix", SqlDbType.VarChar, 30);
                cmd.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);

                cmd.Parameters["@CurrPrefix"].Direction = System.Data.ParameterDirection.Output;
                cmd.Parameters["@CurrNo"].Direction = System.Data.ParameterDirection.Output;

                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
                seriesprefixtwo = ""; /*Save No Format*/
                txtTWOINVOICENO.Text = cmd.Parameters["@CurrNo"].Value.ToString();
            }
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.ToString(), "ERROR 1069", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception expe)
            {
                MessageBox.Show(expe.ToString(), "ERROR 1073", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                con.Close();
            }
        }
        /// <summary>
        /// Current-series call for the TWO tab. It stores the prefix in seriesprefixtwo and shows
        /// the prefix and number joined in txtTWOINVOICENO.
        /// </summary>
        private void GETCURRBILLSERIESBINDTWO()
        {
            try
            {
                cmd = new SqlCommand("GETCURRBILLSERIES", con) { CommandType = CommandType.StoredProcedure };
                cmd.Parameters.AddWithValue("@Transaction_Description", "Bill");
                cmd.Parameters.AddWithValue("@Session", session);
                cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.ToString().Trim());
                cmd.Parameters.AddWithValue("@Firm", organization);
                cmd.Parameters.Add("@CurrPrefix", SqlDbType.VarChar, 30);
                cmd.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);

                cmd.Parameters["@CurrPrefix"].Direction = ParameterDirection.Output;
                cmd.Parameters["@CurrNo"].Direction = ParameterDirection.Output;

                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
                seriesprefixtwo = cmd.Parameters["@CurrPrefix"].Value.ToString();  /*Save No Format*/
                txtTWOINVOICENO.Text = cmd.Parameters["@CurrPrefix"].Value.ToString() + cmd.Parameters["@CurrNo"].Value.ToString();
            }
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.ToString(), "ERROR 3033", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception expe)
            {
                MessageBox.Show(expe.ToString(), "ERROR 3037", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                con.Close();
            }
        }
        #endregion TWO BILL END

        /// <summary>
        /// CheckedChanged fires on both checking and unchecking, so the reset runs only when New
        /// becomes checked. The bill number is not blanked here because GETBILLSERIESBINDONE
        /// replaces it at the end. Totals are recomputed after the fields are emptied, and the type
        /// combos are enabled again.
        /// </summary>
        private void rbtnONENEW_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnONENEW.Checked)
            {
                // The lookup grids are unbound and hidden, and the bill grid is unbound before
                // Rows.Clear so clearing does not throw on a bound grid.
                dgvOneBillToList.DataSource = null;
                dgvOneBillToList.Visible = false; 
                dgvOneMaterialList.DataSource = null;
                dgvOneMaterialList.Visible = false;
                dgvCASHRENT.DataSource = null;
                dgvCASHRENT.Rows.Clear();
                txtONEBILLTOID.Text  = "";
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
                cmbONEENTRYTYPE.Enabled = true;
                cmbONETRIPTYPE.Enabled = true;
                GETBILLSERIESBINDONE(); //Bind Bill Series
                cmbONEFIRM.Focus();
            }
        }

        /// <summary>
        /// Same reset as New, but the bill number is blanked and no new number is fetched, leaving
        /// the field free for a saved number. The entry and trip type combos are disabled while
        /// modifying.
        /// </summary>
        private void rbtnONEMODIFY_CheckedChanged(object sender, EventArgs e)
        {       
            if (rbtnONEMODIFY.Checked)
            {
                dgvOneBillToList.DataSource = null;
                dgvOneBillToList.Visible = false;
                dgvOneMaterialList.DataSource = null;
                dgvOneMaterialList.Visible = false;
                dgvCASHRENT.DataSource = null;
                dgvCASHRENT.Rows.Clear();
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
        /// Only the Delete key is marked as handled in the ONE firm combo's KeyDown; every other
        /// key passes through unchanged.
        /// </summary>
        private void cmbONEFIRM_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }

    }
}
