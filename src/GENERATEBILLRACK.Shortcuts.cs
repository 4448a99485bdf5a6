/*
 * Handles keyboard shortcuts for a billing form with three tabs, PCF, SAMITI and IFFCO, each with
 * its own parallel set of controls. A single KeyDown handler first picks the branch for the
 * selected tab, then acts only while that tab's bill-to and material grids are both hidden. Each
 * branch applies the same rules to its own controls: Enter moves focus, Escape asks before
 * closing, F1 to F3 open a search form, a print form or a print routine in modify mode, F4 and F6
 * to F8 move focus or tabs, and Alt or Ctrl combinations are passed to an owning LOGIN form.
 */
using System;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Speech;
using System.Diagnostics.Eventing.Reader;
using Guna.UI2.WinForms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLRACK : Form
    {
        #region KEYDOWN EVENTS

        /// <summary>
        /// Chooses one of three branches by comparing SelectedTab with the PCF and SAMITI pages;
        /// anything else, including a null selection, is handled as IFFCO. Each plain key test
        /// reads KeyCode, which ignores modifiers, so a test for F1, F4 or F6 to F8 also fires when
        /// Alt or Ctrl is held, on top of the forwarding further down. This form-level handler sees
        /// keys typed into child controls only when the form's KeyPreview is on.
        /// </summary>
        private void GENERATEBILLRACK_KeyDown(object sender, KeyEventArgs e)
        {
            //===============PCF
            if (gunaTCRACK.SelectedTab == tbpPCFRACK)
            {
                // Both picker grids must be hidden. While either one is showing, this handler acts
                // on no key on the PCF tab, not even Escape or Enter.
                if (!dgvOneBillToList.Visible && !dgvOneMaterialList.Visible)
                {

                    //NEXTCONTROLS
                    if (e.KeyCode == Keys.Return)
                    {
                        // The challan number box is the one control with a special Enter rule. A
                        // blank challan skips straight to cmbONEOTHCHGAL instead of stepping
                        // through the controls in between.
                        if (this.txtONECHALLANNO.Focused)
                        {
                            // Trim makes whitespace count as blank. For example, "   " trims to ""
                            // and takes the skip path, while " 12 " is not blank and advances
                            // normally. On the skip path SuppressKeyPress stays false, so the
                            // Enter keystroke still reaches the text box.
                            if (string.IsNullOrEmpty(txtONECHALLANNO.Text.Trim()))
                            {
                                cmbONEOTHCHGAL.Focus();
                            }
                            else
                            {
                                // Suppressing the key press keeps Enter from reaching the text box
                                // as a character, which in WinForms would otherwise beep in a
                                // single-line box or insert a newline in a multiline one.
                                e.SuppressKeyPress = true;
                                // The arguments mean forward, tab stops only, include nested
                                // controls, and wrap from the last control back to the first.
                                // Because of the wrap, focus never stalls at the end of the tab
                                // order.
                                this.SelectNextControl(this.ActiveControl, true, true, true, true);
                            }
                        }
                        else
                        {
                            e.SuppressKeyPress = true;
                            // Any other focused control advances one tab stop under the same
                            // rules, and Enter is swallowed there too.
                            this.SelectNextControl(this.ActiveControl, true, true, true, true);
                        }
                    }

                    // Escape asks for confirmation before closing. With OKCancel the box returns
                    // only OK or Cancel, and dismissing it by its close button or by Escape counts
                    // as Cancel, so the form stays open.
                    if (e.KeyCode == Keys.Escape)
                    {
                        DialogResult dr = MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                        if (dr == DialogResult.OK)
                        {
                            // Close ends the whole form, not just the PCF tab. None of the later
                            // tests match Escape, so no other shortcut runs after this.
                            this.Close();

                        }
                        else if (dr == DialogResult.Cancel)
                        {
                            // Returning leaves the handler early. Every remaining test checks a
                            // different key, so the effect is the same as falling through.
                            return;
                        }
                    }

                    // F1 works only while the modify radio button is checked; in any other mode
                    // this key is ignored here. The helptext field is overwritten on each press
                    // and keeps the PCF heading until another tab's F1 replaces it.
                    if (e.KeyCode == Keys.F1 && rbtnONEMODIFY.Checked)
                    {
                        helptext = @"Billing History Profile PCF-RACK";
                        // The search form gets this form as its constructor argument. It is filled
                        // through the delegate before Show, so its data is in place by the time it
                        // appears.
                        SEARCHFORM rm = new SEARCHFORM(this);
                        delPassPGBSUBFM passMSGPGBSUBFM = new delPassPGBSUBFM(rm.TXTPGBTYPESUBFMDATA);
                        // The arguments, in order, are the heading text, the rack type label for
                        // this tab, the session field, the firm combo box itself rather than its
                        // text, and the organization field.
                        passMSGPGBSUBFM(helptext, "PCF-RACK", session, cmbONEFIRM, organization);
                        // Setting Owner keeps the non-modal search window above this form and
                        // closes it when this form closes.
                        rm.Owner = this;
                        rm.Show();
                    }

                    // F2, again only in modify mode, creates a new print form on each press, so
                    // pressing it repeatedly opens separate windows.
                    if (e.KeyCode == Keys.F2 && rbtnONEMODIFY.Checked)
                    {
                        REPORT.BILLPRINTFORM rp = new REPORT.BILLPRINTFORM();
                        // The invoice, bill-to and type controls are passed as control objects,
                        // not copies of their text. They are followed by the PCF-RACK label, the
                        // billformat and session fields, the firm combo and the organization
                        // field.
                        delPASSDATA passARR = new delPASSDATA(rp.TRIPCFTDATA);
                        passARR(txtONEINVOICENO, txtONEBILLTOID, txtONEBILLTONAME, cmbONEENTRYTYPE, cmbONETRIPTYPE, cmbONETYPE, "PCF-RACK", billformat, session, cmbONEFIRM, organization);
                        rp.Show();
                    }

                    if (e.KeyCode == Keys.F3 && rbtnONEMODIFY.Checked)
                    {
                        // In modify mode F3 hands off to the PCF print routine. This handler opens
                        // no window of its own for it.
                        GETONEPRINT();
                    }

                    // F4 returns to the challan box in any mode. Alt+F4 and Ctrl+F4 also pass this
                    // test, so they focus the challan box as well as being forwarded below.
                    if (e.KeyCode == Keys.F4)
                    {
                        txtONECHALLANNO.Focus();
                    }

                    // F6, F7 and F8 select the PCF, SAMITI and IFFCO pages. Choosing the page that
                    // is already selected changes nothing, and a switch affects only later
                    // keystrokes, because this call has already entered the PCF branch.
                    if (e.KeyCode == Keys.F6)
                    {
                        gunaTCRACK.SelectedTab = tbpPCFRACK;
                    }

                    if (e.KeyCode == Keys.F7)
                    {
                        gunaTCRACK.SelectedTab = tbpSAMITIRACK;
                    }

                    if (e.KeyCode == Keys.F8)
                    {
                        gunaTCRACK.SelectedTab = tbpIFFCORACK;
                    }

                    //ALT KEYS
                    if (e.Alt && e.KeyCode == Keys.M)
                    {
                        // Alt combinations are passed on whole: KeyData carries the Alt flag plus
                        // the key, so the LOGIN form receives Alt+M rather than M alone. The type
                        // pattern fails when Owner is null or not a LOGIN, and then the key is
                        // dropped without any message.
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.U)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.N)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.P)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.B)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.D)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.R)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    // Alt with F1 to F9 is forwarded too. e.Alt is also true when Ctrl and Alt are
                    // held together, so Ctrl+Alt+F1 matches both this group and the Ctrl group
                    // below, and ExecuteMainShortcut runs twice with the same KeyData.
                    if (e.Alt && e.KeyCode == Keys.F1)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F2)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F3)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F4)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F5)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F6)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F7)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F8)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F9)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }

                    //CONTROL KEYS
                    if (e.Control && e.KeyCode == Keys.F1)
                    {
                        // Ctrl with F1 to F9 is forwarded on the same terms as the Alt group, and
                        // KeyData carries the Control flag.
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F2)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F3)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F4)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F5)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F6)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F7)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F8)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F9)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    // D1 to D9 are the digit keys on the main row. Keypad digits have separate
                    // NumPad key codes and are not forwarded.
                    if (e.Control && e.KeyCode == Keys.D1)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D2)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D3)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D4)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D5)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D6)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D7)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D8)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D9)
                    {
                        // Ctrl+9 is the last forwarded combination. Any Alt or Ctrl pairing not
                        // listed, such as Ctrl+0 or Alt+A, gets no action from this handler.
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                }
            }
            //===============SAMITI
            else if (gunaTCRACK.SelectedTab == tbpSAMITIRACK)
            {
                // The SAMITI branch repeats the PCF rules against its own TWO controls and is
                // gated on its own two grids in the same way.
                if (!dgvTwoBillToList.Visible && !dgvTwoMaterialList.Visible)
                {

                    //NEXTCONTROLS
                    if (e.KeyCode == Keys.Return)
                    {
                        // A blank or whitespace-only txtTWOCHALLANNO jumps to cmbTWOOTHCHGAL
                        // without suppressing Enter; any other text advances one tab stop.
                        if (this.txtTWOCHALLANNO.Focused)
                        {
                            if (string.IsNullOrEmpty(txtTWOCHALLANNO.Text.Trim()))
                            {
                                cmbTWOOTHCHGAL.Focus();
                            }
                            else
                            {
                                // A filled challan number advances focus with the Enter swallowed,
                                // exactly as on the PCF tab.
                                e.SuppressKeyPress = true;
                                this.SelectNextControl(this.ActiveControl, true, true, true, true);
                            }
                        }
                        else
                        {
                            e.SuppressKeyPress = true;
                            // Every other focused control on this tab moves forward one tab stop,
                            // wrapping at the end.
                            this.SelectNextControl(this.ActiveControl, true, true, true, true);
                        }
                    }

                    if (e.KeyCode == Keys.Escape)
                    {
                        // This is the same close confirmation as on the PCF tab. OK closes the
                        // whole form, including the other two tabs' unsaved input.
                        DialogResult dr = MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                        if (dr == DialogResult.OK)
                        {
                            this.Close();

                        }
                        else if (dr == DialogResult.Cancel)
                        {
                            return;
                        }
                    }

                    // The SAMITI search needs rbtnTWOMODIFY checked. It replaces helptext with the
                    // SAMITI heading and sends the SAMITI-RACK label with cmbTWOFIRM.
                    if (e.KeyCode == Keys.F1 && rbtnTWOMODIFY.Checked)
                    {
                        helptext = @"Billing History Profile SAMITI-RACK";
                        SEARCHFORM tm = new SEARCHFORM(this);
                        delPassPGBSUBFM passMSGPGBSUBFM = new delPassPGBSUBFM(tm.TXTPGBTYPESUBFMDATA);
                        passMSGPGBSUBFM(helptext, "SAMITI-RACK", session, cmbTWOFIRM, organization);
                        // Owner is set before Show, so the search window is owned from the moment
                        // it appears.
                        tm.Owner = this;
                        tm.Show();
                    }

                    if (e.KeyCode == Keys.F2 && rbtnTWOMODIFY.Checked)
                    {
                        // The SAMITI print form uses the same argument order as the PCF one, with
                        // the TWO controls and the SAMITI-RACK label in place of the ONE set.
                        REPORT.BILLPRINTFORM rp = new REPORT.BILLPRINTFORM();
                        delPASSDATA passARR = new delPASSDATA(rp.TRIPCFTDATA);
                        passARR(txtTWOINVOICENO, txtTWOBILLTOID, txtTWOBILLTONAME, cmbTWOENTRYTYPE, cmbTWOTRIPTYPE, cmbTWOTYPE, "SAMITI-RACK", billformat, session, cmbTWOFIRM, organization);
                        rp.Show();
                    }

                    if (e.KeyCode == Keys.F3 && rbtnTWOMODIFY.Checked)
                    {
                        // The SAMITI print routine runs only in modify mode.
                        GETTWOPRINT();
                    }

                    if (e.KeyCode == Keys.F4)
                    {
                        // F4 focuses txtTWOCHALLANNO in any mode, including when Alt or Ctrl is
                        // also held.
                        txtTWOCHALLANNO.Focus();
                    }

                    if (e.KeyCode == Keys.F6)
                    {
                        gunaTCRACK.SelectedTab = tbpPCFRACK;
                    }

                    if (e.KeyCode == Keys.F7)
                    {
                        // F7 on this tab reselects the current SAMITI page and so has no visible
                        // effect; F6 and F8 leave for the other pages.
                        gunaTCRACK.SelectedTab = tbpSAMITIRACK;
                    }

                    if (e.KeyCode == Keys.F8)
                    {
                        gunaTCRACK.SelectedTab = tbpIFFCORACK;
                    }

                    //ALT KEYS
                    if (e.Alt && e.KeyCode == Keys.M)
                    {
                        // The Alt and Ctrl forwarding below matches the PCF list key for key. A
                        // shortcut added to one tab's list reaches the LOGIN form only from tabs
                        // whose lists include it.
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.U)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.N)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.P)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.B)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.D)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.R)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    // Alt with F1 also satisfies the modify-mode F1 test above, so in modify mode
                    // it opens the SAMITI search and is forwarded as well.
                    if (e.Alt && e.KeyCode == Keys.F1)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F2)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F3)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F4)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F5)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F6)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F7)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F8)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F9)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }

                    //CONTROL KEYS
                    if (e.Control && e.KeyCode == Keys.F1)
                    {
                        // Each Ctrl forward repeats the Owner check, so when this form has no
                        // LOGIN owner every one of these keys is ignored.
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F2)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F3)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F4)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F5)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F6)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F7)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F8)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F9)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    // Ctrl with a main-row digit is forwarded with the Control flag still set in
                    // KeyData.
                    if (e.Control && e.KeyCode == Keys.D1)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D2)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D3)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D4)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D5)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D6)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D7)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D8)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D9)
                    {
                        // This is the last SAMITI forward; unlisted combinations on this tab get
                        // no action here.
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                }
            }
            //===============IFFCO
            else
            {
                // This branch is reached for the IFFCO page and for any selection that is neither
                // PCF nor SAMITI. It uses the THREE controls and gates on the THREE grids.
                if (!dgvThreeBillToList.Visible && !dgvThreeMaterialList.Visible)
                {

                    //NEXTCONTROLS
                    if (e.KeyCode == Keys.Return)
                    {
                        // A blank txtTHREECHALLANNO, after Trim, sends focus to cmbTHREEOTHCHGAL
                        // with Enter not suppressed. Any other text moves one tab stop forward.
                        if (this.txtTHREECHALLANNO.Focused)
                        {
                            if (string.IsNullOrEmpty(txtTHREECHALLANNO.Text.Trim()))
                            {
                                cmbTHREEOTHCHGAL.Focus();
                            }
                            else
                            {
                                e.SuppressKeyPress = true;
                                this.SelectNextControl(this.ActiveControl, true, true, true, true);
                            }
                        }
                        else
                        {
                            e.SuppressKeyPress = true;
                            // Other focused controls on the IFFCO tab advance with wrap-around,
                            // and Enter is swallowed.
                            this.SelectNextControl(this.ActiveControl, true, true, true, true);
                        }
                    }

                    if (e.KeyCode == Keys.Escape)
                    {
                        // This is the same OK/Cancel confirmation used on the other tabs. Only OK
                        // closes the form.
                        DialogResult dr = MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                        if (dr == DialogResult.OK)
                        {
                            this.Close();

                        }
                        else if (dr == DialogResult.Cancel)
                        {
                            return;
                        }
                    }

                    // The IFFCO search needs rbtnTHREEMODIFY checked. It sets helptext to the
                    // IFFCO heading and passes the IFFCO-RACK label with cmbTHREEFIRM.
                    if (e.KeyCode == Keys.F1 && rbtnTHREEMODIFY.Checked)
                    {
                        helptext = @"Billing History Profile IFFCO-RACK";
                        SEARCHFORM jm = new SEARCHFORM(this);
                        delPassPGBSUBFM passMSGPGBSUBFM = new delPassPGBSUBFM(jm.TXTPGBTYPESUBFMDATA);
                        passMSGPGBSUBFM(helptext, "IFFCO-RACK", session, cmbTHREEFIRM, organization);
                        // The search window is owned by this form, so it stays above it and closes
                        // with it.
                        jm.Owner = this;
                        jm.Show();
                    }

                    if (e.KeyCode == Keys.F2 && rbtnTHREEMODIFY.Checked)
                    {
                        REPORT.BILLPRINTFORM rp = new REPORT.BILLPRINTFORM();
                        delPASSDATA passARR = new delPASSDATA(rp.TRIPCFTDATA);
                        // The controls are passed in the same order as on the other tabs, with the
                        // IFFCO-RACK label and the THREE controls.
                        passARR(txtTHREEINVOICENO, txtTHREEBILLTOID, txtTHREEBILLTONAME, cmbTHREEENTRYTYPE, cmbTHREETRIPTYPE, cmbTHREETYPE, "IFFCO-RACK", billformat, session, cmbTHREEFIRM, organization);
                        rp.Show();
                    }

                    if (e.KeyCode == Keys.F3 && rbtnTHREEMODIFY.Checked)
                    {
                        // F3 hands off to the IFFCO print routine, and only in modify mode.
                        GETTHREEPRINT();
                    }

                    if (e.KeyCode == Keys.F4)
                    {
                        // F4 focuses txtTHREECHALLANNO in any mode.
                        txtTHREECHALLANNO.Focus();
                    }

                    if (e.KeyCode == Keys.F6)
                    {
                        gunaTCRACK.SelectedTab = tbpPCFRACK;
                    }

                    if (e.KeyCode == Keys.F7)
                    {
                        gunaTCRACK.SelectedTab = tbpSAMITIRACK;
                    }

                    if (e.KeyCode == Keys.F8)
                    {
                        // F8 on this tab reselects the IFFCO page. If the selected page was
                        // something other than the three known ones, this moves it onto IFFCO.
                        gunaTCRACK.SelectedTab = tbpIFFCORACK;
                    }

                    //ALT KEYS
                    if (e.Alt && e.KeyCode == Keys.M)
                    {
                        // Alt forwarding for IFFCO sends the full KeyData, modifier included, to
                        // the owning LOGIN form when there is one.
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.U)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.N)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.P)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.B)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.D)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.R)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F1)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F2)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F3)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F4)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F5)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F6)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F7)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F8)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Alt && e.KeyCode == Keys.F9)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }

                    //CONTROL KEYS
                    if (e.Control && e.KeyCode == Keys.F1)
                    {
                        // Ctrl with F1 to F9 is forwarded; Ctrl+F4 and Ctrl+F6 to F8 also trigger
                        // the focus and tab tests above.
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F2)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F3)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F4)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F5)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F6)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F7)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F8)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.F9)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    // Only main-row digits 1 to 9 are forwarded with Ctrl; keypad digits are not.
                    if (e.Control && e.KeyCode == Keys.D1)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D2)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D3)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D4)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D5)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D6)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D7)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D8)
                    {
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                    if (e.Control && e.KeyCode == Keys.D9)
                    {
                        // This is the last IFFCO forward. Keys that reach the end without matching
                        // any test leave the focused control to handle them as usual.
                        if (this.Owner is LOGIN login) login.ExecuteMainShortcut(e.KeyData);
                    }
                }
            }
        }

        #endregion
    }
}
