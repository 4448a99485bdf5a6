/*
 * Runs the login form's startup. It reads feature switches from a settings file, builds a machine
 * identifier from hardware values and checks the local AUTOENROLL record before the user can log
 * in. Depending on that record it opens the registration or database-configuration form, or shows
 * an expiry reminder. It may also call UACTIVE, which refreshes the local license fields from a
 * remote LICENSE_ACTIVE table when a web address is reachable, and then calls LOGINLOAD to fill
 * the session list. The shared fields da, ds, cmd, con and oconn are reused by every method, so
 * each step replaces the adapter and dataset the previous one left behind.
 */
using Guna.UI2.WinForms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Security.Cryptography;
using System.Speech.Synthesis;
using System.Threading.Tasks;
using System.Windows.Forms;
using TRANSPORTMANAGEMENTSOFTWARE.CLASS;
using System.Data.SqlClient;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class LOGIN : Form
    {
        /// <summary>
        /// Every step sits in one try, so a failure at any point is routed by exception type. SQL
        /// errors open CONFIGUREDATABASE, cryptographic and format errors open REGISTRATION, and
        /// anything else shows the full exception followed by a generic hint. Because the first
        /// failing step ends the load, nothing after it runs.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                // The second panel starts hidden and the five labels start empty; nothing in this
                // load fills them again.
                this.panel2.Hide();
                this.label9.Text = "";
                this.label10.Text = "";
                this.label11.Text = "";
                this.label12.Text = "";
                this.label13.Text = "";
                // Both images come from the same fixed folder as SETTING.ini. A missing file makes
                // the Bitmap constructor throw, and the general handler then reports it.
                this.BackgroundImage = new Bitmap("C:\\TMSSOFTWAREREPORTS\\transport.jpg");
                this.panel2.BackgroundImage = new Bitmap("C:\\TMSSOFTWAREREPORTS\\ISE.jpg");
                UpdateOpenFormsMenu();
                // Each switch read here is later compared with the exact, case-sensitive string
                // "Y", so any other value turns that feature off.
                IniFile iniFile = new IniFile("C:\\TMSSOFTWAREREPORTS\\SETTING.ini");
                this.checkpid = iniFile.IniReadValue("SP", "PROCID");
                this.checkhdid = iniFile.IniReadValue("SP", "HARDID");
                this.generatemachineuid = iniFile.IniReadValue("SP", "GENERATEMCHNUID");
                this.playvoice = iniFile.IniReadValue("SP", "PLAYVOICE");
                this.vedocalertshow = iniFile.IniReadValue("SP", "VEDOCALERTSHOW");
                this.vedocalertotshow = iniFile.IniReadValue("SP", "VEDOCALERTOTSHOW");
                this.askclosemain = iniFile.IniReadValue("SP", "ASKCLOSEMAIN");
                this.mfctrlexec = iniFile.IniReadValue("SP", "MFCTRLEXEC");
                this.pbACTBLINKER.Visible = (this.vedocalertotshow.Equals("Y") ? true : false);
                // SpeakAsync returns at once, so the rest of the load continues while the greeting
                // plays. A voice-selection failure inside Play is caught by this method's general
                // handler.
                if (this.playvoice == "Y")
                    this.Play("Welcome User Please Enjoy TELRONO and make your business more effective and responsive");
                // The machine name is one of the match keys in every AUTOENROLL and LICENSE_ACTIVE
                // query and update below.
                this.mname = Environment.MachineName;
                if (this.checkpid == "Y")
                    this.pid = HardwareInfo.GetProcessorId();
                if (this.checkhdid == "Y")
                    this.hdid = HardwareInfo.GetHDDSerialNo();
                // Reads the product UUID through WMI on the local machine. If the query returns
                // several objects the last one wins. If it returns none, machineuid keeps its
                // value and the built enrolment key is used as the identifier instead.
                if (this.generatemachineuid.Equals("Y"))
                {
                    string host = "localhost";
                    System.Management.ManagementScope management = new System.Management.ManagementScope(string.Format("\\\\{0}\\root\\CIMV2", (object)host), (System.Management.ConnectionOptions)null);
                    management.Connect();
                    System.Management.ObjectQuery query = new System.Management.ObjectQuery("SELECT UUID FROM Win32_ComputerSystemProduct");
                    System.Management.ManagementObjectSearcher managementObjectSearcher = new System.Management.ManagementObjectSearcher(management, query);
                    foreach (System.Management.ManagementObject managementObject in managementObjectSearcher.Get())
                    {
                        this.machineuid = managementObject["UUID"].ToString();

                    }
                }
                // Builds the fallback machine key from substrings taken with Substring(start,
                // length). With both switches on, it takes 7 characters of the processor ID from
                // index 3 and 5 characters of the disk serial from index 2. The processor-only
                // branch needs an ID of at least 15 characters, and the disk-only branch a serial
                // of at least 12. A shorter value throws ArgumentOutOfRangeException, which the
                // general handler reports. With neither switch on, a fixed key is used.
                if (this.checkpid == "Y")
                {
                    if (this.checkhdid == "Y")
                        this.enrolllic = "AUTO" + this.pid.Substring(3, 7) + "TELRONO" + this.hdid.Substring(2, 5) + "2015POS";
                    else
                        this.enrolllic = "AUTO" + this.pid.Substring(3, 7) + "TELRONO" + this.pid.Substring(6, 9) + "2015POS";
                }
                else if (this.checkhdid == "Y")
                    this.enrolllic = "AUTO" + this.hdid.Substring(4, 8) + "TELRONO" + this.hdid.Substring(2, 5) + "2015POS";
                else
                    this.enrolllic = "AUTOBFBFF00TELRONO4567892015POS";
                    // Only the first organisation row is used. With no rows, firm and comlocation
                    // keep their earlier values, and the AUTOENROLL lookup below matches on those.
                    string checkForRows = "select Organization_Name,Location from TELRONO_ORGANIZATION";
                    this.da = new SqlDataAdapter(checkForRows, this.con);
                    this.ds = new DataSet();
                    this.da.Fill(this.ds, "TELRONO_ORGANIZATION");
                    if (this.ds.Tables["TELRONO_ORGANIZATION"].Rows.Count > 0)
                    {
                        this.firm = this.ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["Organization_Name"].ToString();
                        this.comlocation = this.ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["Location"].ToString();
                    }
                    // The enrolment row is matched on the encrypted machine identifier, preferring
                    // the WMI UUID and falling back to the built key, together with machine name,
                    // location and firm. Every later query and update makes the same choice of
                    // identifier so that they all address this row.
                    string checkForRows1 = "select Status,MachineUId,MachineUIdBckUp,Enroll_No,ExpiryDate,BegDays,ActiveFlash,Message,BalAmount,UActive,ActiveAdminLicF,ActiveExpMsg from AUTOENROLL where MachineUId=@MachineUId and Machine_Name=@Machine_Name and Location=@Location and Firm=@Firm";
                    this.da = new SqlDataAdapter(checkForRows1, this.con);
                    this.da.SelectCommand.Parameters.AddWithValue("@MachineUId", string.IsNullOrEmpty(this.machineuid) ? (object)EDMachineUId.Encrypt(this.enrolllic) : (object)EDMachineUId.Encrypt(this.machineuid));
                    this.da.SelectCommand.Parameters.AddWithValue("@Machine_Name", (object)this.mname);
                    this.da.SelectCommand.Parameters.AddWithValue("@Location", (object)this.comlocation);
                    this.da.SelectCommand.Parameters.AddWithValue("@Firm", (object)this.firm);
                    this.ds = new DataSet();
                    this.da.Fill(this.ds, "AUTOENROLL");
                    if (this.ds.Tables["AUTOENROLL"].Rows.Count > 0)
                    {
                        // A decryption failure that raises CryptographicException sends the user
                        // to registration, the same as a FormatException from parsing the expiry
                        // or BegDays.
                        this.llicenseno = EDLicense.Decrypt(this.ds.Tables["AUTOENROLL"].Rows[0]["Enroll_No"].ToString());
                        this.lexpdate = EDDate.Decrypt(this.ds.Tables["AUTOENROLL"].Rows[0]["ExpiryDate"].ToString());
                        this.luactive = EDIActive.Decrypt(this.ds.Tables["AUTOENROLL"].Rows[0]["UActive"].ToString());
                        this.lactiveadminlicf = EDIActive.Decrypt(this.ds.Tables["AUTOENROLL"].Rows[0]["ActiveAdminLicF"].ToString());
                        this.lactiveexpmsg = EDIActive.Decrypt(this.ds.Tables["AUTOENROLL"].Rows[0]["ActiveExpMsg"].ToString());
                        // Registration is required when the decrypted Status is "False", when the
                        // stored enrolment number is empty, or when the stored MachineUId differs
                        // from the freshly encrypted identifier. The last test compares stored
                        // ciphertext directly with new ciphertext.
                        if (EDIActive.Decrypt(this.ds.Tables["AUTOENROLL"].Rows[0]["Status"].ToString()).Equals(false.ToString()) || string.IsNullOrEmpty(this.ds.Tables["AUTOENROLL"].Rows[0]["Enroll_No"].ToString()) || (!this.ds.Tables["AUTOENROLL"].Rows[0]["MachineUId"].ToString().Equals(string.IsNullOrEmpty(this.machineuid) ? (object)EDMachineUId.Encrypt(this.enrolllic) : (object)EDMachineUId.Encrypt(this.machineuid))))
                        {
                            REGISTRATION registration = new REGISTRATION();
                            // A new REGISTRATION instance is created either way but is shown only
                            // when none is open; otherwise the open one is brought forward and
                            // focused.
                            if (LOGIN.IsFormAlreadyOpen(typeof(REGISTRATION)) == null)
                            {
                                registration.Owner = (Form)this;
                                registration.Show();
                            }
                            else
                            {
                                IsFormAlreadyOpen(typeof(REGISTRATION)).BringToFront();
                                IsFormAlreadyOpen(typeof(REGISTRATION)).Focus();
                            }
                        }
                        else if (EDIActive.Decrypt(this.ds.Tables["AUTOENROLL"].Rows[0]["ActiveFlash"].ToString()).Equals(true.ToString()))
                        {
                            // With ActiveFlash on, the reminder appears when the days left,
                            // counted from today's date with the time removed, are at most
                            // BegDays. For example, an expiry 5 days ahead with BegDays 7 gives 5
                            // ≤ 7 and shows the panel. An expiry already past gives a negative
                            // count, which also shows it. Both dates are parsed with the current
                            // culture.
                            if (Convert.ToDateTime(this.lexpdate).Subtract(Convert.ToDateTime(DateTime.Now.ToString("dd/MM/yyyy"))).TotalDays <= Convert.ToDouble(this.ds.Tables["AUTOENROLL"].Rows[0]["BegDays"].ToString()))
                            {
                                this.pnlReminder.Visible = true;
                                // The days-left text is blank when ActiveExpMsg decrypts to
                                // "False". Otherwise it prints TotalDays, which is whole here
                                // because both dates fall at midnight.
                                this.lbllicenseexp.Text = !this.lactiveexpmsg.Equals(false.ToString()) ? Convert.ToDateTime(this.lexpdate).Subtract(Convert.ToDateTime(DateTime.Now.ToString("dd/MM/yyyy"))).TotalDays.ToString() + " Days to go to expire license." : "";
                                this.lblMessage.Text = this.ds.Tables["AUTOENROLL"].Rows[0]["Message"].ToString();
                                // These reminder labels are set before LOGINLOAD replaces the
                                // shared ds. UACTIVE runs only when UActive decrypts to "True",
                                // and it rewrites the stored row rather than this in-memory copy,
                                // so its changes are read on the next load.
                                if (this.luactive == true.ToString())
                                    this.UACTIVE();
                                this.LOGINLOAD();
                                this.txtUID.Focus();
                            }
                            else
                            {
                                if (this.luactive == true.ToString())
                                    this.UACTIVE();
                                this.LOGINLOAD();
                                this.txtUID.Focus();
                            }
                        }
                        else
                        {
                            // Without ActiveFlash no reminder is checked, and the login is
                            // prepared the same way as in the branches above.
                            if (this.luactive == true.ToString())
                                this.UACTIVE();
                            this.LOGINLOAD();
                            this.txtUID.Focus();
                        }
                    }
                    else
                    {
                        // No enrolment row for this machine, firm and location leads to database
                        // configuration, the same form a SqlException opens.
                        CONFIGUREDATABASE configuredatabase = new CONFIGUREDATABASE();
                        if (LOGIN.IsFormAlreadyOpen(typeof(CONFIGUREDATABASE)) == null)
                        {
                            configuredatabase.Owner = (Form)this;
                            configuredatabase.Show();
                        }
                        else
                        {
                            IsFormAlreadyOpen(typeof(CONFIGUREDATABASE)).BringToFront();
                            IsFormAlreadyOpen(typeof(CONFIGUREDATABASE)).Focus();
                        }
                    }
            }
            catch (SqlException ex)
            {
                // Any SQL failure, such as an unreachable server, is treated as an unconfigured
                // database.
                CONFIGUREDATABASE configuredatabase = new CONFIGUREDATABASE();
                if (LOGIN.IsFormAlreadyOpen(typeof(CONFIGUREDATABASE)) == null)
                {
                    configuredatabase.Owner = (Form)this;
                    configuredatabase.Show();
                }
                else
                {
                    IsFormAlreadyOpen(typeof(CONFIGUREDATABASE)).BringToFront();
                    IsFormAlreadyOpen(typeof(CONFIGUREDATABASE)).Focus();
                }
            }
            catch (CryptographicException ex)
            {
                // A decryption failure is treated as a missing or invalid registration.
                REGISTRATION registration = new REGISTRATION();
                if (LOGIN.IsFormAlreadyOpen(typeof(REGISTRATION)) == null)
                {
                    registration.Owner = (Form)this;
                    registration.Show();
                }
                else
                {
                    IsFormAlreadyOpen(typeof(REGISTRATION)).BringToFront();
                    IsFormAlreadyOpen(typeof(REGISTRATION)).Focus();
                }
            }
            catch (FormatException ex)
            {
                // A FormatException, for example from an expiry date or BegDays that cannot be
                // parsed, also leads to registration.
                REGISTRATION registration = new REGISTRATION();
                if (LOGIN.IsFormAlreadyOpen(typeof(REGISTRATION)) == null)
                {
                    registration.Owner = (Form)this;
                    registration.Show();
                }
                else
                {
                    IsFormAlreadyOpen(typeof(REGISTRATION)).BringToFront();
                    IsFormAlreadyOpen(typeof(REGISTRATION)).Focus();
                }
            }
            catch (Exception ex)
            {
                // Other failures show the full exception text first, then a hint about
                // administrator rights or the connection.
                MessageBox.Show(ex.ToString());
                MessageBox.Show("Please Run Software as an Administrator or Please Check Connection");
            }
            finally
            {
                // Fill opens and closes con by itself when it finds it closed, so this close is a
                // last guard for anything left open.
                con.Close();
            }
        }

        /// <summary>
        /// Fills the session combo box from TELRONO_SESSION and preselects the active session. It
        /// runs on con and overwrites the shared da and ds, so callers must finish reading ds
        /// before calling it.
        /// </summary>
        private void LOGINLOAD()
        {
            try
            {
                // All sessions are bound with no item selected. With no rows, the combo keeps
                // whatever data source it already had.
                string checkForRows1 = "select Session from TELRONO_SESSION";
                this.da = new SqlDataAdapter(checkForRows1, this.con);
                this.ds = new DataSet();
                this.da.Fill(this.ds, "TELRONO_SESSION");
                if (this.ds.Tables["TELRONO_SESSION"].Rows.Count > 0)
                {
                    this.cmbSession.DataSource = (object)this.ds.Tables["TELRONO_SESSION"];
                    this.cmbSession.DisplayMember = "Session";
                    this.cmbSession.SelectedIndex = -1;
                }
                // A fresh DataSet is used so that the table bound above stays intact. Setting Text
                // to the first session whose Status is 'True' picks that session in the combo. If
                // several are marked, the first one returned wins; with none, nothing is
                // preselected.
                string checkForRows2 = "select Session from TELRONO_SESSION where Status='True'";
                this.da = new SqlDataAdapter(checkForRows2, this.con);
                this.ds = new DataSet();
                this.da.Fill(this.ds, "TELRONO_SESSION");
                if (this.ds.Tables["TELRONO_SESSION"].Rows.Count > 0)
                    this.cmbSession.Text = this.ds.Tables["TELRONO_SESSION"].Rows[0]["Session"].ToString();
            }
            catch (SqlException ex)
            {
                // Errors are shown by message only, and the caller continues afterwards.
                MessageBox.Show(ex.Message.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            finally
            {
                this.con.Close();
            }
        }

        /// <summary>
        /// Synchronises the local enrolment with the remote license table on oconn. When a remote
        /// row matches, it copies the remote flags into AUTOENROLL re-encrypted, records this login
        /// on the remote row, writes the expiry into TELRONO_ORGANIZATION and sets account status.
        /// When none matches, it marks the local enrolment inactive. If the connectivity check
        /// fails, it does nothing.
        /// </summary>
        private void UACTIVE()
        {
            try
            {
                if (LOGIN.CheckInternetConnection())
                {
                    // The remote row is matched on the plain license number and plain machine
                    // identifier, not the encrypted forms that AUTOENROLL holds, and on the fixed
                    // software type "Transport-GOV".
                    string checkForRows6 = "select ExpiryDate,BegDays,TotalAmount,PayAmount,BalAmount,Active,ActiveFlash,ActiveSms,UActive,LFTLIC,Message,ActiveInfo,ActiveFTPInfo,ActiveAdminLicF,ActiveExpMsg from LICENSE_ACTIVE where Firm=@Firm and Location=@Location and MachineName=@MachineName and LicenseNo=@LicenseNo and MachineUId=@MachineUId and SoftwareType=@SoftwareType";
                    this.da = new SqlDataAdapter(checkForRows6, this.oconn);
                    this.da.SelectCommand.Parameters.AddWithValue("@Firm", (object)this.firm);
                    this.da.SelectCommand.Parameters.AddWithValue("@Location", (object)this.comlocation);
                    this.da.SelectCommand.Parameters.AddWithValue("@MachineName", (object)this.mname);
                    this.da.SelectCommand.Parameters.AddWithValue("@LicenseNo", (object)this.llicenseno);
                    this.da.SelectCommand.Parameters.AddWithValue("@MachineUId", (object)(string.IsNullOrEmpty(this.machineuid) ? this.enrolllic : this.machineuid));
                    this.da.SelectCommand.Parameters.AddWithValue("@SoftwareType", (object)"Transport-GOV");
                    this.dsOLICENSE = new DataSet();
                    this.da.Fill(this.dsOLICENSE, "LICENSE_ACTIVE");
                    if (this.dsOLICENSE.Tables["LICENSE_ACTIVE"].Rows.Count > 0)
                    {
                        this.lactive = this.dsOLICENSE.Tables["LICENSE_ACTIVE"].Rows[0]["Active"].ToString();
                        // The local update matches on the encrypted identifier and license number,
                        // the same values Form1_Load used to find the row. The expiry is
                        // normalised to dd/MM/yyyy before encryption so Form1_Load can parse it
                        // back. BegDays must be an integer, or Convert.ToInt32 throws before any
                        // write is made.
                        string cmdText = "update AUTOENROLL set ExpiryDate=@ExpiryDate,BegDays=@BegDays,Message=@Message,BalAmount=@BalAmount,Status=@Status,ActiveFlash=@ActiveFlash,ActiveSms=@ActiveSms,UActive=@UActive,LFTLIC=@LFTLIC,ActiveInfo=@ActiveInfo,ActiveFTPInfo=@ActiveFTPInfo,ActiveAdminLicF=@ActiveAdminLicF,ActiveExpMsg=@ActiveExpMsg where Machine_Name=@Machine_Name and MachineUId=@MachineUId and Enroll_No=@Enroll_No and Firm=@Firm";
                        this.cmd = new SqlCommand(cmdText, this.con);
                        this.cmd.Parameters.AddWithValue("@ExpiryDate", (object)EDDate.Encrypt(Convert.ToDateTime(this.dsOLICENSE.Tables["LICENSE_ACTIVE"].Rows[0]["ExpiryDate"].ToString()).ToString("dd/MM/yyyy")));
                        this.cmd.Parameters.AddWithValue("@BegDays", (object)Convert.ToInt32(this.dsOLICENSE.Tables["LICENSE_ACTIVE"].Rows[0]["BegDays"].ToString()));
                        this.cmd.Parameters.AddWithValue("@Message", (object)this.dsOLICENSE.Tables["LICENSE_ACTIVE"].Rows[0]["Message"].ToString());
                        this.cmd.Parameters.AddWithValue("@BalAmount", (object)this.dsOLICENSE.Tables["LICENSE_ACTIVE"].Rows[0]["BalAmount"].ToString());
                        this.cmd.Parameters.AddWithValue("@Status", (object)EDIActive.Encrypt(this.dsOLICENSE.Tables["LICENSE_ACTIVE"].Rows[0]["Active"].ToString()));
                        this.cmd.Parameters.AddWithValue("@ActiveFlash", (object)EDIActive.Encrypt(this.dsOLICENSE.Tables["LICENSE_ACTIVE"].Rows[0]["ActiveFlash"].ToString()));
                        this.cmd.Parameters.AddWithValue("@ActiveSms", (object)EDIActive.Encrypt(this.dsOLICENSE.Tables["LICENSE_ACTIVE"].Rows[0]["ActiveSms"].ToString()));
                        this.cmd.Parameters.AddWithValue("@UActive", (object)EDIActive.Encrypt(this.dsOLICENSE.Tables["LICENSE_ACTIVE"].Rows[0]["UActive"].ToString()));
                        this.cmd.Parameters.AddWithValue("@LFTLIC", (object)EDIActive.Encrypt(this.dsOLICENSE.Tables["LICENSE_ACTIVE"].Rows[0]["LFTLIC"].ToString()));
                        this.cmd.Parameters.AddWithValue("@ActiveInfo", (object)EDIActive.Encrypt(this.dsOLICENSE.Tables["LICENSE_ACTIVE"].Rows[0]["ActiveInfo"].ToString()));
                        this.cmd.Parameters.AddWithValue("@ActiveFTPInfo", (object)EDIActive.Encrypt(this.dsOLICENSE.Tables["LICENSE_ACTIVE"].Rows[0]["ActiveFTPInfo"].ToString()));
                        this.cmd.Parameters.AddWithValue("@ActiveAdminLicF", (object)EDIActive.Encrypt(this.dsOLICENSE.Tables["LICENSE_ACTIVE"].Rows[0]["ActiveAdminLicF"].ToString()));
                        this.cmd.Parameters.AddWithValue("@ActiveExpMsg", (object)EDIActive.Encrypt(this.dsOLICENSE.Tables["LICENSE_ACTIVE"].Rows[0]["ActiveExpMsg"].ToString()));
                        this.cmd.Parameters.AddWithValue("@Machine_Name", (object)this.mname);
                        this.cmd.Parameters.AddWithValue("@MachineUId", string.IsNullOrEmpty(this.machineuid) ? (object)EDMachineUId.Encrypt(this.enrolllic) : (object)EDMachineUId.Encrypt(this.machineuid));
                        this.cmd.Parameters.AddWithValue("@Enroll_No", (object)EDLicense.Encrypt(this.llicenseno));
                        this.cmd.Parameters.AddWithValue("@Firm", (object)this.firm);
                        // Each command opens its shared connection just before executing and
                        // closes it straight after. The finally closes con again if an update
                        // throws.
                        this.con.Open();
                        this.cmd.ExecuteNonQuery();
                        this.con.Close();
                        string cmdText1 = "update LICENSE_ACTIVE set LastRunningDate=@LastRunningDate, LastAccessTime=@LastAccessTime, AccessForm=@AccessForm where SoftwareType=@SoftwareType and LicenseNo=@LicenseNo and MachineName=@MachineName and Location=@Location and Firm=@Firm";
                        this.gcmd = new SqlCommand(cmdText1, this.oconn);
                        // The last-run date is stored as a date without a time, and the access
                        // time is stored separately as 12-hour text.
                        this.gcmd.Parameters.AddWithValue("@LastRunningDate", (object)Convert.ToDateTime(DateTime.Now.ToString("dd MMMM yyyy")));
                        this.gcmd.Parameters.AddWithValue("@LastAccessTime", (object)DateTime.Now.ToString("hh:mm:ss tt"));
                        this.gcmd.Parameters.AddWithValue("@AccessForm", (object)"Login");
                        this.gcmd.Parameters.AddWithValue("@SoftwareType", (object)"Transport-GOV");
                        this.gcmd.Parameters.AddWithValue("@LicenseNo", (object)this.llicenseno);
                        this.gcmd.Parameters.AddWithValue("@MachineName", (object)this.mname);
                        this.gcmd.Parameters.AddWithValue("@Location", (object)this.comlocation);
                        this.gcmd.Parameters.AddWithValue("@Firm", (object)this.firm);
                        this.oconn.Open();
                        this.gcmd.ExecuteNonQuery();
                        this.oconn.Close();
                        // This update has no WHERE clause, so every organisation row receives the
                        // new encrypted expiry.
                        string cmdText2 = "update TELRONO_ORGANIZATION set Expiry_Date=@Expiry_Date";
                        this.cmd = new SqlCommand(cmdText2, this.con);
                        this.cmd.Parameters.AddWithValue("@Expiry_Date", (object)EDDate.Encrypt(Convert.ToDateTime(this.dsOLICENSE.Tables["LICENSE_ACTIVE"].Rows[0]["ExpiryDate"].ToString()).ToString("dd/MM/yyyy")));
                        this.con.Open();
                        this.cmd.ExecuteNonQuery();
                        this.con.Close();
                        // When the remote Active value is "True", every login of type 'T' is
                        // enabled. Otherwise every login except type 'Admin' is disabled, and the
                        // enabling branch restores only type 'T'.
                        if (this.lactive == true.ToString())
                        {
                            string cmdText3 = "update TELRONO_LOGIN set Status='Active' where Type='T'";
                            this.cmd = new SqlCommand(cmdText3, this.con);
                            this.con.Open();
                            this.cmd.ExecuteNonQuery();
                            this.con.Close();
                        }
                        else
                        {
                            string cmdText3 = "update TELRONO_LOGIN set Status='InActive' where Type<>'Admin'";
                            this.cmd = new SqlCommand(cmdText3, this.con);
                            this.con.Open();
                            this.cmd.ExecuteNonQuery();
                            this.con.Close();
                        }
                    }
                    else
                    {
                        // With no remote match, only Status is rewritten, as encrypted "False",
                        // and the other local fields stay as they are. The next Form1_Load then
                        // sends the user to registration.
                        string cmdText = "update AUTOENROLL set Status=@Status where MachineUId=@MachineUId and Machine_Name=@Machine_Name and Enroll_No=@Enroll_No and Firm=@Firm";
                        this.cmd = new SqlCommand(cmdText, this.con);
                        this.cmd.Parameters.AddWithValue("@Status", (object)EDIActive.Encrypt(false.ToString()));
                        this.cmd.Parameters.AddWithValue("@MachineUId", string.IsNullOrEmpty(this.machineuid) ? (object)EDMachineUId.Encrypt(this.enrolllic) : (object)EDMachineUId.Encrypt(this.machineuid));
                        this.cmd.Parameters.AddWithValue("@Machine_Name", (object)this.mname);
                        this.cmd.Parameters.AddWithValue("@Enroll_No", (object)EDLicense.Encrypt(this.llicenseno));
                        this.cmd.Parameters.AddWithValue("@Firm", (object)this.firm);
                        this.con.Open();
                        this.cmd.ExecuteNonQuery();
                        this.con.Close();
                    }
                }
            }
            catch (SqlException ex)
            {
                // Errors are shown and swallowed, so Form1_Load goes on to LOGINLOAD.
                MessageBox.Show(ex.Message.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            finally
            {
                this.con.Close();
            }
        }

        /// <summary>
        /// Reports connectivity by opening a fixed web address with WebClient; any exception,
        /// including a timeout or name-resolution failure, returns false. The call blocks its
        /// caller, which here is the UI thread during load, until the request ends.
        /// </summary>
        public static bool CheckInternetConnection()
        {
            try
            {
                using (WebClient webClient = new WebClient())
                {
                    using (webClient.OpenRead("http://www.google.com"))
                        return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// SelectVoice needs an installed voice matching voicename. SpeakAsync then queues the text
        /// and returns immediately.
        /// </summary>
        private void Play(string words)
        {
            this.speaker.SelectVoice(this.voicename);
            this.speaker.SpeakAsync(words);
        }

        /// <summary>
        /// OpenForms is copied to a list first because closing a form removes it from that
        /// collection, which would break a direct enumeration. Forms are kept by Name, so every
        /// form named "LOGIN" stays open.
        /// </summary>
        private void closeAllActiveForm()
        {
            List<Form> formList = new List<Form>();
            foreach (Form openForm in Application.OpenForms)
                formList.Add(openForm);
            foreach (Form form in formList)
            {
                if (form.Name != "LOGIN")
                    form.Close();
            }
        }

        /// <summary>
        /// Returns the first open form whose runtime type equals FormType exactly; a subclass does
        /// not match. Returns null when none is open, which callers use to choose between showing a
        /// new form and focusing the existing one.
        /// </summary>
        public static Form IsFormAlreadyOpen(Type FormType)
        {
            foreach (Form openForm in Application.OpenForms)
            {
                if (openForm.GetType() == FormType)
                    return openForm;
            }
            return (Form)null;
        }



        /// <summary>
        /// Fades a control's back or fore colour between c1 and c2, once per CycleTime_ms, and
        /// starts only when applicationval is "act". The loop never ends on its own and runs on the
        /// UI thread between awaits. Any exception ends it silently. Each call replaces the shared
        /// stopwatch, so every running loop then follows the newest one.
        /// </summary>
        private async void SoftBlink(Control ctrl, Color c1, Color c2, short CycleTime_ms, bool BkClr)
        {
            try
            {
                this.sw = new Stopwatch();
                this.sw.Start();
                // For example, a 1000 ms cycle gives a halfCycle of 500. A CycleTime_ms of 0 makes
                // the modulo below throw DivideByZeroException, which the empty catch swallows.
                short halfCycle = (short)Math.Round((double)CycleTime_ms * 0.5);
                if (!(this.applicationval == "act"))
                    return;
                while (true)
                {
                    // Task.Delay(1) yields to the message loop on each pass; the real spacing
                    // depends on the system timer resolution.
                    await Task.Delay(1);
                    Color color;
                    // num1 is a triangle wave running from 1 down to 0 and back. With a 1000 ms
                    // cycle, 0 ms gives |0-500|/500 = 1 (colour c2), 250 ms gives 0.5 (midway) and
                    // 500 ms gives 0 (colour c1).
                    double num1 = (double)Math.Abs(this.sw.ElapsedMilliseconds % (long)CycleTime_ms - (long)halfCycle) / (double)halfCycle;
                    // Each channel moves from c1 toward c2 in proportion to num1; for example, red
                    // going from 0 to 200 at num1 0.5 gives 100. Alpha is always 255 because
                    // FromArgb receives only three values.
                    int num2 = (int)Math.Round((double)(c2.R - c1.R) * num1) + (int)c1.R;
                    int num3 = (int)Math.Round((double)(c2.G - c1.G) * num1) + (int)c1.G;
                    int num4 = (int)Math.Round((double)(c2.B - c1.B) * num1) + (int)c1.B;
                    color = Color.FromArgb(num2, num3, num4);
                    if (BkClr)
                        ctrl.BackColor = color;
                    else
                        ctrl.ForeColor = color;
                }
            }
            catch
            {
            }
        }


    }
}
