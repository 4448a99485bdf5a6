/*
 * Handles closing of the LOGIN form and a few of its small UI events. When the user closes the
 * form, it clears the Logged flag in TELRONO_LOGIN for the current user ID, stops the vehicle
 * alert timer if alerts are on, closes the other open forms and exits the application. The shared
 * connection con is opened and closed around each update, and a finally block closes it again
 * after any error. The remaining handlers toggle password masking, make the contact box
 * uneditable, open the support page in the browser, and keep the window list and child form focus
 * up to date.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Media;
using System.Speech.Synthesis;
using System.Web;
using System.Windows.Forms;
using ClosedXML.Excel;
using ExcelDataReader;
using TRANSPORTMANAGEMENTSOFTWARE.CLASS;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class LOGIN : Form
    {
        private void LOGIN_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Only a close started by the user runs the logout; any other CloseReason skips
                // the whole block, so the Logged flag is left as it is.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    // There are three paths: ask first when askclosemain is "Y" and textuid is
                    // set, log out without asking when only textuid is set, or fall back to the ID
                    // typed in txtUID when textuid is empty.
                    if (askclosemain.Equals("Y") && !string.IsNullOrEmpty(textuid))
                    {


                        DialogResult dialogResult = MessageBox.Show("Do you want to exit application...if yes save data to avoid loss  ?", "Exit Application", MessageBoxButtons.YesNo, MessageBoxIcon.Hand);
                        if (dialogResult == DialogResult.Yes)
                        {
                            // The row is matched on either the plain ID or its EDPassword.Encrypt
                            // form, so the flag is cleared whichever form the table stores.
                            string squery = @"update TELRONO_LOGIN set Logged='0' where User_Id=@User_Id or User_Id=@UID";
                            cmd = new SqlCommand(squery, con);
                            cmd.Parameters.AddWithValue("@User_Id", textuid);
                            cmd.Parameters.AddWithValue("@UID", EDPassword.Encrypt(textuid));
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();

                            // The timer and sw only need stopping when vehicle alerts are enabled,
                            // and sw may be null, hence the null-conditional call.
                            if (vedocalertshow.Equals("Y"))
                            {
                                this.vehicleexpiretimer.Stop();
                                this.sw?.Stop();
                            }

                            // The flag is set before closeAllActiveForm and Application.Exit are
                            // called.
                            applicationval = "deact";
                            closeAllActiveForm();
                            Application.Exit();
                        }
                        else
                        {
                            // Cancelling the event keeps the form open when the user answers No.
                            e.Cancel = true;
                        }
                    }
                    else if (!string.IsNullOrEmpty(textuid))
                    {
                        string squery = @"update TELRONO_LOGIN set Logged='0' where User_Id=@User_Id or User_Id=@UID";
                        cmd = new SqlCommand(squery, con);
                        cmd.Parameters.AddWithValue("@User_Id", textuid);
                        cmd.Parameters.AddWithValue("@UID", EDPassword.Encrypt(textuid));
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();

                        if (vedocalertshow.Equals("Y"))
                        {
                            this.vehicleexpiretimer.Stop();
                            this.sw?.Stop();
                        }

                        applicationval = "deact";
                        closeAllActiveForm();
                        Application.Exit();
                    }
                    else
                    {
                        string squery = @"update TELRONO_LOGIN set Logged='0' where User_Id=@User_Id or User_Id=@UID";
                        cmd = new SqlCommand(squery, con);
                        cmd.Parameters.AddWithValue("@User_Id", txtUID.Text.Trim());
                        cmd.Parameters.AddWithValue("@UID", EDPassword.Encrypt(txtUID.Text.Trim()));
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();

                        if (vedocalertshow.Equals("Y"))
                        {
                            this.vehicleexpiretimer.Stop();
                            this.sw?.Stop();
                        }

                        applicationval = "deact";
                        closeAllActiveForm();
                        Application.Exit();
                    }

                }



            }
            catch (SqlException sqlex)
            {
                // Any failure is shown to the user and then swallowed, so the form still closes
                // unless Cancel was set earlier.
                MessageBox.Show(sqlex.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // A failure between Open and Close would leave the connection open; calling Close
                // on an already closed SqlConnection does nothing.
                con.Close();
            }
        }

        private void eXITToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Marking every key press as handled stops characters from being typed into
        /// txtContactInfo.
        /// </summary>
        private void txtContactInfo_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }


        private void txtContactInfo_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete does not produce a KeyPress, so it has to be blocked here in KeyDown.
            if (e.KeyCode == Keys.Delete)
                e.Handled = true;
        }

        private void btnSUBMITISSUETICKET_Click(object sender, EventArgs e)
        {
            String strUrl = @"https://support.example/Ticket/TransportSoftwareTicket";
            try
            {
                System.Diagnostics.Process.Start(strUrl);
            }
            catch (System.ComponentModel.Win32Exception noBrowser)
            {
                // With no braces, the if governs only the next MessageBox call, so a
                // Win32Exception with any other error code is silently ignored.
                if (noBrowser.ErrorCode == -2147467259)

                    MessageBox.Show(noBrowser.Message);
            }
            catch (Exception other)
            {
                MessageBox.Show(other.Message);
            }
        }

        private void ceLearningToggleUserId_Click(object sender, EventArgs e)
        {
            // When the toggle is on, the user ID is shown as plain text; when it is off, it is
            // masked again.
            if (ceLearningToggleUserId.IsOn == true)
            {
                txtUID.UseSystemPasswordChar = false;
            }
            else
            {
                txtUID.UseSystemPasswordChar = true;
            }
        }

        private void ceLearningTogglePassword_Click(object sender, EventArgs e)
        {
            if (ceLearningTogglePassword.IsOn == true)
            {
                txtPWD.UseSystemPasswordChar = false;
            }
            else
            {
                txtPWD.UseSystemPasswordChar = true;
            }
        }

        private void pbCLOSE_Click(object sender, EventArgs e)
        {
            this.pnlReminder.Visible = false;
        }

        /// <summary>
        /// The menu is a snapshot of Application.OpenForms at the time of the call, so it must be
        /// rebuilt after forms open or close.
        /// </summary>
        public void UpdateOpenFormsMenu()
        {
            // Clear the existing "Windows" menu items
            windowsToolStripMenuItem.DropDownItems.Clear();

            // Iterate through all open forms
            foreach (Form form in Application.OpenForms)
            {
                // Exclude this form
                if (form != this)
                {
                    // Create a new menu item for the form
                    ToolStripMenuItem item = new ToolStripMenuItem(form.Text);

                    // Add a click event handler to activate the form when the menu item is clicked
                    item.Click += (sender, e) => BringFormToFront(form);

                    // Add the menu item to the "Windows" menu
                    windowsToolStripMenuItem.DropDownItems.Add(item);
                }
            }
        }


        /// <summary>
        /// Shows the child form without a modal loop and, once it has closed, returns focus to the
        /// most recently listed visible form.
        /// </summary>
        private void OpenChildForm(Form child)
        {
            child.Show();

            child.FormClosed += (sender, e) =>
            {
                // BeginInvoke queues the lookup to run after the FormClosed handler returns,
                // rather than running it in the middle of the close.
                this.BeginInvoke(new Action(() =>
                {
                    // Find the last visible form other than the closed one
                    var lastFocused = Application.OpenForms.Cast<Form>()
                                              .Where(f => f != child && f.Visible)
                                              .LastOrDefault();
                    // If no other form is visible, nothing is activated.
                    if (lastFocused != null)
                    {
                        lastFocused.BringToFront();
                        lastFocused.Activate();
                    }
                }));
            };
        }
    }
}
