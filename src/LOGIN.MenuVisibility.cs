/*
 * Drives the main window's logged-in behaviour: which menu items and buttons a user sees, keyboard
 * shortcuts, logout, and opening child forms. MENUVISIBLEINVISIBLE reads one Active flag per
 * module from the local active-feature table, and CONFIGFEATURES rebuilds that table from the
 * mscon database, so a feature sync changes what non-admin users see the next time visibility is
 * applied. Logging out with Alt+L clears the session's user id, strips shortcuts through KEYNONE
 * and restores the default window title. That title check then disables F11 and Alt+L until the
 * title changes again. Most child forms are kept in fields and reused while not disposed, opened
 * through OpenChildForm and followed by UpdateOpenFormsMenu.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.Management;
using TRANSPORTMANAGEMENTSOFTWARE.CLASS;
using TRANSPORTMANAGEMENTSOFTWARE.REPORT;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class LOGIN : Form
    {      
        /// <summary>
        /// Applies per-module visibility for the user level held in gettype. Non-admins get each
        /// module's menu item and button set from one row of the active-feature table, while admins
        /// get every listed control forced visible. Each query goes through SqlDataAdapter.Fill,
        /// which opens and closes con itself when it starts closed. Any exception, including a
        /// FormatException from an Active value that is not true or false, shows its message and
        /// stops processing of the remaining modules.
        /// </summary>
        public void MENUVISIBLEINVISIBLE()
        {
            try
            {
                // Any value other than exactly "Admin" (case-sensitive) takes the per-module path,
                // so a level spelled differently is treated as restricted.
                if (gettype != "Admin")
                {
                    // Only the first matching row is read, so if several rows share a Module_Name
                    // the later ones are ignored. The query is not filtered by Firm.
                    string query = "select Active from TELRONO_ACTIVEFEATURE where Module_Name='PCF/IFFCO/FCI Entry'";
                    da = new SqlDataAdapter(query, con);
                    ds = new DataSet();
                    da.Fill(ds, "TELRONO_ACTIVEFEATURE");

                    if (ds.Tables["TELRONO_ACTIVEFEATURE"].Rows.Count > 0)
                    {
                        // Active is lowercased before Convert.ToBoolean. For example, a stored
                        // "True" becomes "true" and yields true, which shows both the menu item
                        // and the toolbar button. A value such as "1" or "yes" throws
                        // FormatException, which the generic catch below handles.
                        string b = ds.Tables["TELRONO_ACTIVEFEATURE"].Rows[0]["Active"].ToString().ToLower();
                        pCFIFFOCFICENTRYToolStripMenuItem.Visible = Convert.ToBoolean(b);
                        btnPCFIFFCOFCIENTRY.Visible = Convert.ToBoolean(b);
                    }
                    else
                    {                       
                        // A module with no row is treated as disabled, and its shortcut is cleared
                        // as well as hiding its controls.
                        pCFIFFOCFICENTRYToolStripMenuItem.ShortcutKeys = Keys.None;
                        pCFIFFOCFICENTRYToolStripMenuItem.Visible = false;
                        btnPCFIFFCOFCIENTRY.Visible = false;
                    }

                    string query1 = "select Active from TELRONO_ACTIVEFEATURE where Module_Name='RR Entry'";
                    da = new SqlDataAdapter(query1, con);
                    ds = new DataSet();
                    da.Fill(ds, "TELRONO_ACTIVEFEATURE");

                    if (ds.Tables["TELRONO_ACTIVEFEATURE"].Rows.Count > 0)
                    {
                        string b = ds.Tables["TELRONO_ACTIVEFEATURE"].Rows[0]["Active"].ToString().ToLower();
                        rRENTRYToolStripMenuItem.Visible = Convert.ToBoolean(b);
                        btnRRENTRY.Visible = Convert.ToBoolean(b);
                    }
                    else
                    {
                        rRENTRYToolStripMenuItem.ShortcutKeys = Keys.None;
                        rRENTRYToolStripMenuItem.Visible = false;
                        btnRRENTRY.Visible = false;
                    }

                    // Unlike the two modules above, the Generate Bill and Vehicle Detail branches
                    // never touch ShortcutKeys, so those items keep whatever shortcut they already
                    // have.
                    string query2 = "select Active from TELRONO_ACTIVEFEATURE where Module_Name='Generate Bill'";
                    da = new SqlDataAdapter(query2, con);
                    ds = new DataSet();
                    da.Fill(ds, "TELRONO_ACTIVEFEATURE");

                    if (ds.Tables["TELRONO_ACTIVEFEATURE"].Rows.Count > 0)
                    {
                        string b = ds.Tables["TELRONO_ACTIVEFEATURE"].Rows[0]["Active"].ToString().ToLower();
                        gENERATEBILLPCFToolStripMenuItem.Visible = Convert.ToBoolean(b);
                        btnGENERATEBILLPCF.Visible = Convert.ToBoolean(b);
                    }
                    else
                    {
                        gENERATEBILLPCFToolStripMenuItem.Visible = false;
                        btnGENERATEBILLPCF.Visible = false;
                    }

                    string query3 = "select Active from TELRONO_ACTIVEFEATURE where Module_Name='Vehicle Detail'";
                    da = new SqlDataAdapter(query3, con);
                    ds = new DataSet();
                    da.Fill(ds, "TELRONO_ACTIVEFEATURE");

                    if (ds.Tables["TELRONO_ACTIVEFEATURE"].Rows.Count > 0)
                    {
                        string b = ds.Tables["TELRONO_ACTIVEFEATURE"].Rows[0]["Active"].ToString().ToLower();
                        vEHICLEDETAILToolStripMenuItem.Visible = Convert.ToBoolean(b);
                        btnVEHICLEDETAIL.Visible = Convert.ToBoolean(b);
                    }
                    else
                    {
                        vEHICLEDETAILToolStripMenuItem.Visible = false;
                        btnVEHICLEDETAIL.Visible = false;
                    }

                    string query4 = "select Active from TELRONO_ACTIVEFEATURE where Module_Name='Create Firm'";
                    da = new SqlDataAdapter(query4, con);
                    ds = new DataSet();
                    da.Fill(ds, "TELRONO_ACTIVEFEATURE");

                    if (ds.Tables["TELRONO_ACTIVEFEATURE"].Rows.Count > 0)
                    {
                        string b = ds.Tables["TELRONO_ACTIVEFEATURE"].Rows[0]["Active"].ToString().ToLower();
                        cREATEFIRMToolStripMenuItem.Visible = Convert.ToBoolean(b);
                        // b is already lowercase, so this compares against "false": an active
                        // module gets Alt+F and an inactive one has its shortcut cleared. For
                        // Create Firm, only the menu item is toggled here and no button.
                        cREATEFIRMToolStripMenuItem.ShortcutKeys = b.ToLower().Equals("false") ? Keys.None : Keys.Alt | Keys.F;
                    }
                    else
                    {
                        cREATEFIRMToolStripMenuItem.ShortcutKeys = Keys.None;
                        cREATEFIRMToolStripMenuItem.Visible = false;
                    }

                    // Create Session controls only a button, btnSESSION; no menu item is tied to
                    // this module here.
                    string query5 = "select Active from TELRONO_ACTIVEFEATURE where Module_Name='Create Session'";
                    da = new SqlDataAdapter(query5, con);
                    ds = new DataSet();
                    da.Fill(ds, "TELRONO_ACTIVEFEATURE");

                    if (ds.Tables["TELRONO_ACTIVEFEATURE"].Rows.Count > 0)
                    {
                        string b = ds.Tables["TELRONO_ACTIVEFEATURE"].Rows[0]["Active"].ToString().ToLower();
                        btnSESSION.Visible = Convert.ToBoolean(b);
                    }
                    else
                    {
                        btnSESSION.Visible = false;
                    }

                    string query6 = "select Active from TELRONO_ACTIVEFEATURE where Module_Name='Reference Setup'";
                    da = new SqlDataAdapter(query6, con);
                    ds = new DataSet();
                    da.Fill(ds, "TELRONO_ACTIVEFEATURE");

                    if (ds.Tables["TELRONO_ACTIVEFEATURE"].Rows.Count > 0)
                    {
                        string b = ds.Tables["TELRONO_ACTIVEFEATURE"].Rows[0]["Active"].ToString().ToLower();
                        rEFERENCESETUPToolStripMenuItem.Visible = Convert.ToBoolean(b);
                        btnREFSETUP.Visible = Convert.ToBoolean(b);
                        // Same pattern as Create Firm, restoring Alt+R when active; this reassigns
                        // a shortcut that KEYNONE clears at logout.
                        rEFERENCESETUPToolStripMenuItem.ShortcutKeys = b.ToLower().Equals("false") ? Keys.None : Keys.Alt | Keys.R;
                    }
                    else
                    {
                        rEFERENCESETUPToolStripMenuItem.ShortcutKeys = Keys.None;
                        rEFERENCESETUPToolStripMenuItem.Visible = false;
                        btnREFSETUP.Visible = false;
                    }

                    // Transfer Balance likewise maps to a single button.
                    string query7 = "select Active from TELRONO_ACTIVEFEATURE where Module_Name='Transfer Balance'";
                    da = new SqlDataAdapter(query7, con);
                    ds = new DataSet();
                    da.Fill(ds, "TELRONO_ACTIVEFEATURE");

                    if (ds.Tables["TELRONO_ACTIVEFEATURE"].Rows.Count > 0)
                    {
                        string b = ds.Tables["TELRONO_ACTIVEFEATURE"].Rows[0]["Active"].ToString().ToLower();
                        btnTRANSFERBAL.Visible = Convert.ToBoolean(b);
                    }
                    else
                    {
                        btnTRANSFERBAL.Visible = false;
                    }

                    // The allowed-firm menu is hidden for every non-admin level, regardless of the
                    // table contents.
                    aLLOWEDFIRMToolStripMenuItem.Visible = false;
                }

                // Admins skip all feature-table lookups and every control here is forced visible.
                // That includes btnRECEIPTENTRY and btnPAYMENTENTRY, which the non-admin branch
                // never changes, so non-admins keep those two at whatever visibility they already
                // had. Shortcut keys are not restored on this path.
                if (gettype.Equals("Admin"))
                {
                    aLLOWEDFIRMToolStripMenuItem.Visible = true;
                    btnRECEIPTENTRY.Visible = true;
                    btnPAYMENTENTRY.Visible = true;
                    pCFIFFOCFICENTRYToolStripMenuItem.Visible = true;
                    btnPCFIFFCOFCIENTRY.Visible = true;
                    rRENTRYToolStripMenuItem.Visible = true;
                    btnRRENTRY.Visible = true;
                    gENERATEBILLPCFToolStripMenuItem.Visible = true;
                    btnGENERATEBILLPCF.Visible = true;
                    vEHICLEDETAILToolStripMenuItem.Visible = true;
                    btnVEHICLEDETAIL.Visible = true;
                    cREATEFIRMToolStripMenuItem.Visible = true;
                    btnSESSION.Visible = true;
                    rEFERENCESETUPToolStripMenuItem.Visible = true;
                    btnREFSETUP.Visible = true;
                    btnTRANSFERBAL.Visible = true;
                }
                
            }
            catch (SqlException e)
            {
                MessageBox.Show(e.Message);
            }
            catch (Exception a)
            {
                MessageBox.Show(a.Message);
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Sets ShortcutKeys to None on twenty menu items, including the feature-controlled ones.
        /// After logout none of these respond to a key combination until something reassigns it.
        /// MENUVISIBLEINVISIBLE reassigns only the Create Firm and Reference Setup shortcuts, and
        /// only for non-admins with an active row.
        /// </summary>
        private void KEYNONE()
        {
            cOMPANYMODIFICATIONToolStripMenuItem.ShortcutKeys = Keys.None;
            cREATEFIRMToolStripMenuItem.ShortcutKeys = Keys.None;
            cREATEUSERToolStripMenuItem.ShortcutKeys = Keys.None;
            uSERPERMISSIONToolStripMenuItem.ShortcutKeys = Keys.None;
            cHANGEPASSWORDToolStripMenuItem.ShortcutKeys = Keys.None;
            dATABASEBACKUPToolStripMenuItem.ShortcutKeys = Keys.None;
            dEFAULTFORMToolStripMenuItem.ShortcutKeys = Keys.None;
            rEFERENCESETUPToolStripMenuItem.ShortcutKeys = Keys.None;
            cREATEPARTICULARLOCATIONToolStripMenuItem.ShortcutKeys = Keys.None;
            cREATEPRODUCTToolStripMenuItem.ShortcutKeys = Keys.None;
            cREATEROUTEToolStripMenuItem.ShortcutKeys = Keys.None;
            gROUPMASTERoolStripMenuItem.ShortcutKeys = Keys.None;
            pERMITSUBPERMITMASTERToolStripMenuItem.ShortcutKeys = Keys.None;
            sETHEADERFOOTERToolStripMenuItem.ShortcutKeys = Keys.None;
            vEHICLEMASTERToolStripMenuItem.ShortcutKeys = Keys.None;
            pARTYMASTERToolStripMenuItem.ShortcutKeys = Keys.None;
            eMPLOYEEMASTERToolStripMenuItem.ShortcutKeys = Keys.None;
            pCFIFFOCFICENTRYToolStripMenuItem.ShortcutKeys = Keys.None;
            rRENTRYToolStripMenuItem.ShortcutKeys = Keys.None;
            gENERATEBILLPCFToolStripMenuItem.ShortcutKeys = Keys.None;
        }
         
        /// <summary>
        /// Each click creates and shows a new vehicle expired-document form, without checking for
        /// one already open and without setting an owner.
        /// </summary>
        private void lblWarning_Click(object sender, EventArgs e)
        {
            VEHICLEEXPIREDDOCUMENTFORM vEHICLEEXPIREDDOCUMENTFORM = new VEHICLEEXPIREDDOCUMENTFORM();
            vEHICLEEXPIREDDOCUMENTFORM.Show();
        }

        /// <summary>
        /// Clears both credential boxes and returns focus to the user id box for a fresh entry.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            txtUID.Text = "";
            txtPWD.Text = "";
            txtUID.Focus();
        }       

        /// <summary>
        /// Handles form-level keys. Under standard WinForms rules, keys pressed inside child
        /// controls reach this handler only when the form's KeyPreview is enabled.
        /// </summary>
        private void LOGIN_KeyDown(object sender, KeyEventArgs e)
        {
            // Makes Enter act like Tab. SuppressKeyPress stops the key reaching the focused
            // control, and SelectNextControl moves forward through tab-stop controls, into nested
            // containers, and wraps at the end.
            if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;
                SelectNextControl(ActiveControl, true, true, true, true);
            }

            if(e.KeyCode == Keys.F11)
            {
                // The default logged-out title acts as the session flag: while the window still
                // carries it, F11 and Alt+L do nothing. Logout below sets the title back to that
                // value.
                if (!this.Text.Equals("Sutra TMS-TELRONO TECH"))
                {
                    // F11 also needs a non-empty user id. It closes every open child form and then
                    // offers the firm chooser with the current level and user id.
                    if (!string.IsNullOrEmpty(textuid))
                    {
                        closeAllActiveForm();
                        // The chooser is built and given its data before the open-form check. If
                        // one is already open, that existing instance is raised and the new one is
                        // never shown.
                        CHOOSEFIRM cHOOSEFIRM = new CHOOSEFIRM();
                        cHOOSEFIRM.SLVLDATA(gettype, textuid);
                        Form fa = IsFormAlreadyOpen(typeof(CHOOSEFIRM));
                        if (fa == null)
                        {
                            cHOOSEFIRM.Owner = this;
                            cHOOSEFIRM.Show();
                        }
                        else
                        {
                            fa.BringToFront();
                            fa.Focus();
                        }
                    }
                }
            }

            if (e.Alt && e.KeyCode == Keys.L)
            {
                if (!this.Text.Equals("Sutra TMS-TELRONO TECH"))
                {
                    // Confirmation is asked only when askclosemain is "Y" and a user id is held.
                    // Otherwise the else branch logs out straight away, even when textuid is
                    // empty.
                    if (askclosemain.Equals("Y") && !string.IsNullOrEmpty(textuid))
                    {
                        if (MessageBox.Show("Do you want to logout application...if yes save data to avoid loss  ?", "Exit Application", MessageBoxButtons.YesNo, MessageBoxIcon.Stop) == DialogResult.Yes)
                        {
                            // Logged is reset for rows whose User_Id equals either the plain user
                            // id or its EDPassword.Encrypt form, so the flag is cleared however
                            // the id was stored. textuid must still hold the id at this point; it
                            // is blanked only after the update.
                            string qry = "update TELRONO_LOGIN set Logged='0' where User_Id=@User_Id or User_Id=@UID";
                            cmd = new SqlCommand(qry, con);
                            cmd.Parameters.AddWithValue("@User_Id", textuid);
                            cmd.Parameters.AddWithValue("@UID", EDPassword.Encrypt(textuid));
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();

                            // After the database update the UI returns to the login state: child
                            // forms closed, login panel shown, both boxes masked, both reveal
                            // toggles off, and shortcuts stripped by KEYNONE.
                            textuid = "";
                            closeAllActiveForm();
                            panel2.Visible = false;
                            panel1.Visible = true;
                            txtUID.UseSystemPasswordChar = true;
                            txtPWD.UseSystemPasswordChar = true;
                            ceLearningToggleUserId.IsOn = false;
                            ceLearningTogglePassword.IsOn = false;
                            KEYNONE();
                            // The vehicle-expiry timer and sw are stopped only when the alert
                            // feature is enabled. sw may be null, hence the null-conditional call.
                            if (vedocalertshow.Equals("Y"))
                            {
                                vehicleexpiretimer.Stop();
                                sw?.Stop();
                            }
                            // Restoring the default title re-arms the guard at the top of the F11
                            // and Alt+L branches, so both stay blocked until the title changes.
                            Text = "Sutra TMS-TELRONO TECH";
                            txtUID.Focus();
                        }
                    }
                    else
                    {
                        // Same logout steps as the confirmed path above, run without asking.
                        string qry = "update TELRONO_LOGIN set Logged='0' where User_Id=@User_Id or User_Id=@UID";
                        cmd = new SqlCommand(qry, con);
                        cmd.Parameters.AddWithValue("@User_Id", textuid);
                        cmd.Parameters.AddWithValue("@UID", EDPassword.Encrypt(textuid));
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();

                        textuid = "";
                        closeAllActiveForm();
                        panel2.Visible = false;
                        panel1.Visible = true;
                        txtUID.UseSystemPasswordChar = true;
                        txtPWD.UseSystemPasswordChar = true;
                        ceLearningToggleUserId.IsOn = false;
                        ceLearningTogglePassword.IsOn = false;
                        KEYNONE();
                        if (vedocalertshow.Equals("Y"))
                        {
                            vehicleexpiretimer.Stop();
                            sw?.Stop();
                        }
                        Text = "Sutra TMS-TELRONO TECH";
                        txtUID.Focus();
                    }
                }
            }
        }
                                   
        /// <summary>
        /// The child form is kept in a field and reused. A new one is created only when none exists
        /// or the previous one has been disposed (closed); otherwise the live one is brought to the
        /// front. Each new form goes through OpenChildForm and is followed by an
        /// UpdateOpenFormsMenu call.
        /// </summary>
        private void cOMPANYMODIFICATIONToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (cOMPANYMODIFICATION == null || cOMPANYMODIFICATION.IsDisposed)
            {
                cOMPANYMODIFICATION = new COMPANYMODIFICATION();
                cOMPANYMODIFICATION.Owner = this;
                OpenChildForm(cOMPANYMODIFICATION);
                UpdateOpenFormsMenu();
            }
            else
                BringFormToFront(cOMPANYMODIFICATION);
        }
        
        /// <summary>
        /// Yes opens the database configuration form, or raises one that is already open. No does
        /// not cancel; it runs CONFIGFEATURES, which pulls feature and admin settings from the
        /// mscon database.
        /// </summary>
        private void btnCONFIGURE_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do you want to  configure database?", "Database", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                CONFIGUREDATABASE cONFIGUREDATABASE = new CONFIGUREDATABASE();
                Form fa = IsFormAlreadyOpen(typeof(CONFIGUREDATABASE));
                if (fa == null)
                {
                    cONFIGUREDATABASE.Owner = this;
                    cONFIGUREDATABASE.Show();
                }
                else
                {
                    // The instance created above is not shown in this branch; instead the already
                    // open form is raised and focused.
                    IsFormAlreadyOpen(typeof(CONFIGUREDATABASE)).BringToFront();
                    IsFormAlreadyOpen(typeof(CONFIGUREDATABASE)).Focus();
                }
            }
            else
            {
                CONFIGFEATURES();
            }
        }

        /// <summary>
        /// Syncs local settings from the mscon database for this machine, location and firm. It
        /// first reads this installation's enrolment row through con to learn which steps are
        /// enabled. When features are enabled, it replaces the local active-feature table and
        /// records the access in LICENSE_ACTIVE over oconn. When info is enabled, it copies the
        /// admin contact data and password into the local organization and login tables. Nothing
        /// runs without an internet connection.
        /// </summary>
        private void CONFIGFEATURES()
        {
            try
            {
                if (CheckInternetConnection())
                {
                    string qry = "select ActiveFeatures,ActiveAttributes,ActiveInfo,ActiveDbConfig,ActiveFTPInfo,ActiveSeries,ActiveReferenceSetup from AUTOENROLL where Machine_Name=@Machine_Name and Location=@Location and Firm=@Firm";
                    da = new SqlDataAdapter(qry, con);
                    da.SelectCommand.Parameters.AddWithValue("@Machine_Name", mname);
                    da.SelectCommand.Parameters.AddWithValue("@Location", comlocation);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", firm);
                    ds = new DataSet();
                    da.Fill(ds, "AUTOENROLL");
                    // With no enrolment row the flags are not reassigned and keep whatever values
                    // they held before, so flags from an earlier sync still govern the steps
                    // below.
                    if (ds.Tables["AUTOENROLL"].Rows.Count > 0)
                    {
                        // Each flag is decrypted with EDIActive and compared below to the exact
                        // string "True"; any other result, including "true", skips that step.
                        lactivefeatures = EDIActive.Decrypt(ds.Tables["AUTOENROLL"].Rows[0]["ActiveFeatures"].ToString());
                        lactiveinfo = EDIActive.Decrypt(ds.Tables["AUTOENROLL"].Rows[0]["ActiveInfo"].ToString());
                        lactiveftpinfo = EDIActive.Decrypt(ds.Tables["AUTOENROLL"].Rows[0]["ActiveFTPInfo"].ToString());
                    }

                    if (lactivefeatures == "True")
                    {
                        // Fetched into msdt from mscon. The local table is changed only if this
                        // returns rows, so an empty result leaves the current features in place
                        // and shows "OOPS".
                        string qrym = "select Module_Name,Active from TELRONO_ACTIVEFEATURE where SoftwareType=@SoftwareType and LicenseNo=@LicenseNo and Location=@Location and Firm=@Firm";
                        msda = new SqlDataAdapter(qrym, mscon);
                        msda.SelectCommand.Parameters.AddWithValue("@SoftwareType", "Transport-GOV");
                        msda.SelectCommand.Parameters.AddWithValue("@LicenseNo", llicenseno);
                        msda.SelectCommand.Parameters.AddWithValue("@Location", comlocation);
                        msda.SelectCommand.Parameters.AddWithValue("@Firm", firm);
                        msdt = new DataTable();
                        msda.Fill(msdt);
                        if (msdt.Rows.Count > 0)
                        {
                            // The delete has no filter, so every local feature row is removed, not
                            // only this firm's, before the fetched rows are inserted with the
                            // current firm. If an insert fails part way, the catch below runs and
                            // the local table holds only the rows inserted so far.
                            string qrydel = "delete from TELRONO_ACTIVEFEATURE";
                            cmd = new SqlCommand(qrydel, con);
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();

                            // Each row is inserted with its own command, opening and closing con
                            // per row; for example, 8 fetched modules mean 8 separate inserts.
                            foreach (DataRow dr in msdt.AsEnumerable())
                            {
                                string qryinsert = "insert into TELRONO_ACTIVEFEATURE(Module_Name,Active,Firm)values(@Module_Name,@Active,@Firm)";
                                cmd = new SqlCommand(qryinsert, con);
                                cmd.Parameters.AddWithValue("@Module_Name", dr["Module_Name"].ToString());
                                cmd.Parameters.AddWithValue("@Active", dr["Active"].ToString());
                                cmd.Parameters.AddWithValue("@Firm", firm);
                                con.Open();
                                cmd.ExecuteNonQuery();
                                con.Close();
                            }
                            MessageBox.Show("FEATURES SET SUCCESSFULLY");
                        }
                        else
                        {
                            MessageBox.Show("OOPS");
                        }
                        // Runs whenever features are enabled, even when no feature rows were
                        // found. It stamps the licence row with the access time and "Config
                        // Features" as the accessing form.
                        string qryfirmset = "update LICENSE_ACTIVE set LastRunningDate=@LastRunningDate,LastAccessTime=@LastAccessTime,AccessForm=@AccessForm where SoftwareType=@SoftwareType and LicenseNo=@LicenseNo and MachineName=@MachineName and Location=@Location and Firm=@Firm";
                        gcmd = new SqlCommand(qryfirmset, oconn);
                        // Today's date is formatted as day, full month name and year, then parsed
                        // back with the current culture, which gives today at midnight.
                        // LastAccessTime is stored as a 12-hour string such as "03:07:09 PM".
                        gcmd.Parameters.AddWithValue("@LastRunningDate", System.Convert.ToDateTime(DateTime.Now.ToString("dd MMMM yyyy")));
                        gcmd.Parameters.AddWithValue("@LastAccessTime", DateTime.Now.ToString("hh:mm:ss tt"));
                        gcmd.Parameters.AddWithValue("@AccessForm", "Config Features");
                        gcmd.Parameters.AddWithValue("@SoftwareType", "Transport-GOV");
                        gcmd.Parameters.AddWithValue("@LicenseNo", llicenseno);
                        gcmd.Parameters.AddWithValue("@MachineName", mname);
                        gcmd.Parameters.AddWithValue("@Location", comlocation);
                        gcmd.Parameters.AddWithValue("@Firm", firm);
                        oconn.Open();
                        gcmd.ExecuteNonQuery();
                        oconn.Close();
                    }


                    // Independent of the feature step: it runs whenever the info flag decrypts to
                    // "True", even if features were not synced.
                    if (lactiveinfo == "True")
                    {                       
                        string qryinfo = "select AdminPwd,Office_PhoneNo,Residence_PhoneNo,PrintText from TELRONO_ADMINNO where SoftwareType=@SoftwareType and LicenseNo=@LicenseNo and Location=@Location and Firm=@Firm";
                        msda = new SqlDataAdapter(qryinfo, mscon);
                        msda.SelectCommand.Parameters.AddWithValue("@SoftwareType", "Transport-GOV");
                        msda.SelectCommand.Parameters.AddWithValue("@LicenseNo", llicenseno);
                        msda.SelectCommand.Parameters.AddWithValue("@Location", comlocation);
                        msda.SelectCommand.Parameters.AddWithValue("@Firm", firm);
                        msdt = new DataTable();
                        msda.Fill(msdt);
                        if (msdt.Rows.Count > 0)
                        {
                            // Both updates run once per fetched row. With several rows each one
                            // overwrites the same targets, so the last row's values remain.
                            foreach (DataRow dr in msdt.AsEnumerable())
                            {
                                // Targets every organization row whose User_Level is 'Admin'. The
                                // admin password is stored encrypted with EDPassword, the same
                                // scheme applied to user ids at logout.
                                string qryupdate = "update TELRONO_ORGANIZATION set Phone_No=@Office_PhoneNo,Mobile_No=@Residence_PhoneNo,Supervisor_PWD=@Supervisor_Password,CPrintText=@CPrintText where User_Level='Admin'";
                                cmd = new SqlCommand(qryupdate, con);
                                cmd.Parameters.AddWithValue("@Office_PhoneNo", dr["Office_PhoneNo"].ToString());
                                cmd.Parameters.AddWithValue("@Residence_PhoneNo", dr["Residence_PhoneNo"].ToString());
                                cmd.Parameters.AddWithValue("@Supervisor_Password", EDPassword.Encrypt(dr["AdminPwd"].ToString()));
                                cmd.Parameters.AddWithValue("@CPrintText", dr["PrintText"].ToString());
                                con.Open();
                                cmd.ExecuteNonQuery();
                                con.Close();

                                // The same encrypted password is written to the Admin-type login
                                // row whose User_Id equals the fixed literal passed below. That
                                // literal is compared as given, without being encrypted first.
                                string qryupdateuserid = "update TELRONO_LOGIN set Password=@User_Password where Type=@User_Level and User_Id=@User_Id";
                                cmd = new SqlCommand(qryupdateuserid, con);
                                cmd.Parameters.AddWithValue("@User_Level", "Admin");
                                cmd.Parameters.AddWithValue("@User_Id", "By7dKMRcQhE+qUmzYVqsELy7cMa64s+lanWg0VmbtP8=");
                                cmd.Parameters.AddWithValue("@User_Password", EDPassword.Encrypt(dr["AdminPwd"].ToString()));
                                con.Open();
                                cmd.ExecuteNonQuery();
                                con.Close();
                            }
                            MessageBox.Show("INFO SET SUCCESSFULLY");
                        }
                        else
                        {
                            MessageBox.Show("OOPS");
                        }                        
                    }                   
                }
            }
            catch (SqlException exo)
            {
                // Both SQL and other failures are shown under the same "No Updates Available"
                // caption. The finally closes mscon, which Fill already opens and closes on its
                // own when it starts closed.
                MessageBox.Show(exo.Message, "No Updates Available");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "No Updates Available");
            }
            finally
            {
                mscon.Close();
            }
        }

        /// <summary>
        /// Same reuse pattern as the company modification form, kept in cREATEROUTE.
        /// </summary>
        private void btnCROUTE_Click(object sender, EventArgs e)
        {
            if (cREATEROUTE == null || cREATEROUTE.IsDisposed)
            {
                cREATEROUTE = new CREATEROUTE();
                cREATEROUTE.Owner = this;
                OpenChildForm(cREATEROUTE);
                UpdateOpenFormsMenu();
            }
            else
                BringFormToFront(cREATEROUTE);
        }
             
        /// <summary>
        /// btnCP and the particular-location menu item share the cREATEMATERIAL field, so either
        /// one raises the instance the other opened.
        /// </summary>
        private void btnCP_Click(object sender, EventArgs e)
        {
            if (cREATEMATERIAL == null || cREATEMATERIAL.IsDisposed)
            {
                cREATEMATERIAL = new CREATEMATERIALLOCATION();
                cREATEMATERIAL.Owner = this;
                OpenChildForm(cREATEMATERIAL);
                UpdateOpenFormsMenu();
            }
            else
                BringFormToFront(cREATEMATERIAL);
        }
        
        private void cREATEPARTICULARLOCATIONToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (cREATEMATERIAL == null || cREATEMATERIAL.IsDisposed)
            {
                cREATEMATERIAL = new CREATEMATERIALLOCATION();
                cREATEMATERIAL.Owner = this;
                OpenChildForm(cREATEMATERIAL);
                UpdateOpenFormsMenu();
            }
            else
                BringFormToFront(cREATEMATERIAL);
        }

        /// <summary>
        /// Same reuse pattern; no user data is passed to the vehicle master.
        /// </summary>
        private void vEHICLEMASTERToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (vEHICLEMASTER == null || vEHICLEMASTER.IsDisposed)
            {
                vEHICLEMASTER = new VEHICLEMASTER();
                vEHICLEMASTER.Owner = this;
                OpenChildForm(vEHICLEMASTER);
                UpdateOpenFormsMenu();
            }
            else
                BringFormToFront(vEHICLEMASTER);
        }
        
        /// <summary>
        /// The employee master receives the current user id, password and level through DATA before
        /// it is opened. The menu item and btnEMPLOYEEMASTER share the same field.
        /// </summary>
        private void eMPLOYEEMASTERToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (eMPLOYEEMASTER == null || eMPLOYEEMASTER.IsDisposed)
            {
                eMPLOYEEMASTER = new EMPLOYEEMASTER();
                eMPLOYEEMASTER.DATA(passuid, pwd, gettype);
                eMPLOYEEMASTER.Owner = this;
                OpenChildForm(eMPLOYEEMASTER);
                UpdateOpenFormsMenu();
            }
            else
                BringFormToFront(eMPLOYEEMASTER);
        }
        
        /// <summary>
        /// Create Firm is reachable through this menu item and, for non-admins with an active row,
        /// through the Alt+F shortcut that MENUVISIBLEINVISIBLE assigns.
        /// </summary>
        private void cREATEFIRMToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(cREATEFIRM == null || cREATEFIRM.IsDisposed)
            {
                cREATEFIRM = new CREATEFIRM();
                cREATEFIRM.Owner = this;
                OpenChildForm(cREATEFIRM);
                UpdateOpenFormsMenu();
            }
            else
                BringFormToFront(cREATEFIRM);
        }
        
        /// <summary>
        /// Reference setup opens the TRANSACTIONTYPE form, kept in tRANSACTIONTYPE; Alt+R reaches
        /// it when MENUVISIBLEINVISIBLE assigns that shortcut.
        /// </summary>
        private void rEFERENCESETUPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(tRANSACTIONTYPE == null || tRANSACTIONTYPE.IsDisposed)
            {
                tRANSACTIONTYPE = new TRANSACTIONTYPE();
                tRANSACTIONTYPE.Owner = this;
                OpenChildForm(tRANSACTIONTYPE);
                UpdateOpenFormsMenu();
            }
            else
                BringFormToFront(tRANSACTIONTYPE);
        }
               
        private void btnEMPLOYEEMASTER_Click(object sender, EventArgs e)
        {
            if (eMPLOYEEMASTER == null || eMPLOYEEMASTER.IsDisposed)
            {
                eMPLOYEEMASTER = new EMPLOYEEMASTER();
                eMPLOYEEMASTER.DATA(passuid, pwd, gettype);
                eMPLOYEEMASTER.Owner = this;
                OpenChildForm(eMPLOYEEMASTER);
                UpdateOpenFormsMenu();
            }
            else
                BringFormToFront(eMPLOYEEMASTER);
        }
                 
        /// <summary>
        /// Shares pARTICULARMASTER with cREATEPRODUCTToolStripMenuItem_Click, so the button and the
        /// menu item reuse one instance.
        /// </summary>
        private void btnCREATEPRODUCT_Click(object sender, EventArgs e)
        {
            if(pARTICULARMASTER == null || pARTICULARMASTER.IsDisposed)
            {
                pARTICULARMASTER = new PARTICULARMASTER();
                pARTICULARMASTER.Owner = this;
                OpenChildForm(pARTICULARMASTER);
                UpdateOpenFormsMenu();
            }
            else
                BringFormToFront(pARTICULARMASTER);
        }

        /// <summary>
        /// Change password gets the current credentials and level through DATA only when a new
        /// instance is made. A reused form keeps the values it was given when it was created.
        /// </summary>
        private void cHANGEPASSWORDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (cHANGEPASSWORD == null || cHANGEPASSWORD.IsDisposed)
            {
                cHANGEPASSWORD = new CHANGEPASSWORD();
                cHANGEPASSWORD.DATA(passuid, pwd, gettype);
                cHANGEPASSWORD.Owner = this;
                OpenChildForm(cHANGEPASSWORD);
                UpdateOpenFormsMenu();
            }
            else
                BringFormToFront(cHANGEPASSWORD);
        }

        private void btnEXPORTCHALLAN_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Create user opens without any credentials passed, unlike the employee master and
        /// change-password forms.
        /// </summary>
        private void cREATEUSERToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (cREATEUSER == null || cREATEUSER.IsDisposed)
            {
                cREATEUSER = new CREATEUSER();
                cREATEUSER.Owner = this;
                OpenChildForm(cREATEUSER);
                UpdateOpenFormsMenu();
            }
            else
                BringFormToFront(cREATEUSER);
        }

        /// <summary>
        /// Transfer balance is not kept in a field. A new instance is built and given credentials
        /// on every click, but it is shown only if IsFormAlreadyOpen finds no form of that type;
        /// otherwise the existing one is raised and focused.
        /// </summary>
        private void btnTRANSFERBAL_Click(object sender, EventArgs e)
        {
            TRANSFEROPNBALANCE tRANSFEROPNBALANCE = new TRANSFEROPNBALANCE();
            tRANSFEROPNBALANCE.DATA(passuid, pwd, gettype);
            Form fa = IsFormAlreadyOpen(typeof(TRANSFEROPNBALANCE));
            if (fa == null)
            {
                tRANSFEROPNBALANCE.Owner = this;
                tRANSFEROPNBALANCE.Show();
            }
            else
            {
                IsFormAlreadyOpen(typeof(TRANSFEROPNBALANCE)).BringToFront();
                IsFormAlreadyOpen(typeof(TRANSFEROPNBALANCE)).Focus();
            }
        }

        /// <summary>
        /// Same shared-field reuse as btnCREATEPRODUCT_Click.
        /// </summary>
        private void cREATEPRODUCTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pARTICULARMASTER == null || pARTICULARMASTER.IsDisposed)
            {
                pARTICULARMASTER = new PARTICULARMASTER();
                pARTICULARMASTER.Owner = this;
                OpenChildForm(pARTICULARMASTER);
                UpdateOpenFormsMenu();
            }
            else
                BringFormToFront(pARTICULARMASTER);
        }
    }
}
