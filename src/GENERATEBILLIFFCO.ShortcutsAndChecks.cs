/*
 * Routes keyboard input for a two-tab billing form and checks invoice and ledger records through
 * stored procedures. The KeyDown handler first picks a branch by the selected tab, then acts only
 * while that tab's lookup grids are hidden. In that state, Return moves focus, Escape asks to
 * close, F1 and F2 open search and bill print forms in modify mode, F6 switches tabs, and Alt or
 * Ctrl combinations are passed to the owning LOGIN form. The four check methods share the form's
 * cmd and con fields and read a string from an output parameter. On failure they return a fixed
 * string instead of throwing: "Exist" for invoices and "Does Not Exist" for ledgers.
 */
using ExcelDataReader;
using Guna.UI2.WinForms;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLIFFCO : Form
    {
        //SHORTCUT KEYS FOR TAB SECTIONS
        private void GENERATEBILLIFFCO_KeyDown(object sender, KeyEventArgs e)
        {
            // Any tab other than tbpIFFCO falls to the else branch below, not only tbpIFFCOCASH,
            // so the second set of keys applies to every other tab.
            if (gunaTCIFFCO.SelectedTab == tbpIFFCO)
            {
                // While the bill-to list grid is visible, no key in this branch is handled at all.
                // Return, Escape and the function keys are then left to the focused control
                // instead of moving focus or closing the form.
                if (dgvOneBillToList.Visible == false)
                {
                    if (e.KeyCode == Keys.Return)
                    {
                        // Suppressing the key press keeps the focused control from also getting
                        // the Return as a KeyPress once focus has moved.
                        e.SuppressKeyPress = true;
                        // The arguments mean forward, tab stops only, nested containers included
                        // and wrap around. Return on the last tab stop therefore goes back to the
                        // first one, just as Tab would.
                        SelectNextControl(ActiveControl, true, true, true, true);
                    }
                    if (e.KeyCode == Keys.Escape)
                    {
                        // The box blocks until the user answers; OK closes the form, and Cancel
                        // leaves it open with nothing else done for this key.
                        DialogResult Dresult = MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                        if (Dresult == DialogResult.OK)
                        {
                            Close();
                        }
                        if (Dresult == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                    // The key test reads only KeyCode, which carries no modifier bits, so F1 with
                    // Alt or Ctrl held also matches here. With rbtnONEMODIFY unchecked, F1, F2 and
                    // F3 do nothing on this tab.
                    if (e.KeyCode == Keys.F1 && rbtnONEMODIFY.Checked == true)
                    {
                        // helptext is a form field set here just before it is passed on; the cash
                        // tab sets its own text under its F1.
                        helptext = "Billing History Profile IFFCO-SOCIETY";
                        SEARCHFORM searchform = new SEARCHFORM(this);
                        // The delegate is bound to the new search form's TXTPGBTYPESUBFMDATA.
                        // Calling it hands over the text, the "IFFCO-SOCIETY" label, session, the
                        // firm combo box itself (not its text) and organization before the form is
                        // shown.
                        delPassPGBSUBFM objPassPGB = new delPassPGBSUBFM(searchform.TXTPGBTYPESUBFMDATA);
                        objPassPGB(helptext, "IFFCO-SOCIETY", session, cmbONEFIRM, organization);
                        // Setting Owner keeps the search form in front of this one and minimises
                        // and closes it with this form. Show is modeless, so the handler returns
                        // at once and both forms stay usable.
                        searchform.Owner = this;
                        searchform.Show();
                    }
                    if (e.KeyCode == Keys.F2 && rbtnONEMODIFY.Checked == true)
                    {
                        // A new print form is built on every F2 press and nothing here keeps a
                        // reference to it, so pressing F2 twice opens two windows.
                        REPORT.BILLPRINTFORM billprintform = new REPORT.BILLPRINTFORM();
                        delPASSDATA objpassdata = new delPASSDATA(billprintform.TRIPCFTDATA);
                        // TRIPCFTDATA receives this tab's controls themselves rather than their
                        // values, plus the "IFFCO-SOCIETY" label, the billformat field, session,
                        // the firm combo box and organization.
                        objpassdata(txtONEINVOICENO, txtONEBILLTOID, txtONEBILLTONAME, cmbONEENTRYTYPE, cmbONETRIPTYPE, cmbONETYPE, "IFFCO-SOCIETY", billformat, session, cmbONEFIRM, organization);
                        billprintform.Show();
                    }
                    if (e.KeyCode == Keys.F3 && rbtnONEMODIFY.Checked == true)
                    {
                        // F3 runs GETONEPRINT only in modify mode, the same condition as F1 and
                        // F2.
                        GETONEPRINT();
                    }
                    if (e.KeyCode == Keys.F4)
                    {
                        // F4 needs no modify mode and moves focus to txtTWOSOURCE, the same target
                        // the cash-tab branch uses.
                        txtTWOSOURCE.Focus();
                    }
                    // Inside this branch the tab test is already true from the outer check, so F6
                    // here always switches to tbpIFFCOCASH. The next key press then runs the else
                    // branch.
                    if (e.KeyCode == Keys.F6 && gunaTCIFFCO.SelectedTab == tbpIFFCO)
                    {
                        gunaTCIFFCO.SelectedTab = tbpIFFCOCASH;
                    }
                    // Every Alt or Ctrl combination below is forwarded with e.KeyData, which holds
                    // the modifier bits as well as the key, so the owner can tell Alt+F from a
                    // plain F. When Owner is null or not a LOGIN form, the pattern fails and
                    // nothing is forwarded.
                    if (e.Alt && e.KeyCode == Keys.M)
                    {
                        // Each check sits inside its own braced block, so every block can declare
                        // its own frm without a name clash.
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    // Alt+F, Alt+U, Alt+N, Alt+P, Alt+B, Alt+D and Alt+R are forwarded the same
                    // way. What each one does is decided by LOGIN.ExecuteMainShortcut, not by this
                    // handler.
                    if (e.Alt && e.KeyCode == Keys.F)
                    {

                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.U)
                    {

                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.N)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.P)
                    {

                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.B)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.D)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.R)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    // Alt with F1 to F9 is forwarded from here. Because the plain-key tests above
                    // read only KeyCode, Alt+F4 and Alt+F6 also run the F4 focus and F6 tab
                    // switch. In modify mode, Alt+F1 to Alt+F3 also run the F1 to F3 actions.
                    if (e.Alt && e.KeyCode == Keys.F1)
                    {

                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F2)
                    {

                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F3)
                    {

                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F4)
                    {

                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F5)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F6)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F7)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F8)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F9)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    // Ctrl with F1 to F9 is forwarded the same way. Ctrl+F1 to Ctrl+F4 and Ctrl+F6
                    // also match the plain-key tests above, as the Alt forms do.
                    if (e.Control && e.KeyCode == Keys.F1)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F2)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F3)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F4)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F5)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F6)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F7)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F8)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F9)
                    {
                        // The as-cast with a null test performs the same check as the is-pattern
                        // used above: forwarding happens only when Owner is a LOGIN form.
                        LOGIN frm;
                        if ((frm = this.Owner as LOGIN) != null)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    // D1 to D9 are the digit keys on the main row. Keypad digits have their own
                    // Keys values, such as NumPad1, so Ctrl with a keypad digit is not forwarded.
                    if (e.Control && e.KeyCode == Keys.D1)
                    {
                        LOGIN frm;
                        if ((frm = this.Owner as LOGIN) != null)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D2)
                    {
                        LOGIN frm;
                        if ((frm = this.Owner as LOGIN) != null)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D3)
                    {
                        LOGIN frm;
                        if ((frm = this.Owner as LOGIN) != null)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D4)
                    {
                        LOGIN frm;
                        if ((frm = this.Owner as LOGIN) != null)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D5)
                    {
                        LOGIN frm;
                        if ((frm = this.Owner as LOGIN) != null)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D6)
                    {
                        LOGIN frm;
                        if ((frm = this.Owner as LOGIN) != null)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D7)
                    {
                        LOGIN frm;
                        if ((frm = this.Owner as LOGIN) != null)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D8)
                    {
                        LOGIN frm;
                        if ((frm = this.Owner as LOGIN) != null)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D9)
                    {
                        LOGIN frm;
                        if ((frm = this.Owner as LOGIN) != null)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                }
            }
            else
            {
                // This branch covers tbpIFFCOCASH and any other tab, and runs only while all four
                // lookup grids are hidden. If any one list is open, none of these keys are acted
                // on here.
                if (dgvTwoBillToList.Visible == false && dgvTwoMaterialList.Visible == false && dgvTwoFromLocation.Visible == false && dgvTwoToLocation.Visible == false)
                {
                    if (e.KeyCode == Keys.Return)
                    {
                        // Return in txtTWOSOURCE is the one special case: a blank box jumps
                        // straight to cmbTWOOTHCHGAL, skipping the tab stops in between.
                        if (txtTWOSOURCE.Focused)
                        {
                            // Trim makes whitespace count as blank. For example, "   " trims to ""
                            // and takes the jump, while "A" moves on to the next tab stop.
                            if (string.IsNullOrEmpty(txtTWOSOURCE.Text.Trim()))
                            {
                                // The Return key press is not suppressed on this path, unlike the
                                // two paths that call SelectNextControl.
                                cmbTWOOTHCHGAL.Focus();
                            }
                            else
                            {
                                e.SuppressKeyPress = true;
                                SelectNextControl(ActiveControl, true, true, true, true);
                            }
                        }
                        else
                        {
                            // Every other focused control gets the same move-forward behaviour as
                            // on the first tab.
                            e.SuppressKeyPress = true;
                            SelectNextControl(ActiveControl, true, true, true, true);
                        }
                    }
                    if (e.KeyCode == Keys.Escape)
                    {
                        DialogResult Dresult = MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                        if (Dresult == DialogResult.OK)
                        {
                            Close();
                        }
                        if (Dresult == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                    // This mirrors the first tab's F1 but tests rbtnTWOMODIFY, sends the
                    // "IFFCO-CASH" label and passes cmbTWOFIRM instead of cmbONEFIRM.
                    if (e.KeyCode == Keys.F1 && rbtnTWOMODIFY.Checked == true)
                    {
                        helptext = "Billing History Profile IFFCO-CASH";
                        SEARCHFORM searchform = new SEARCHFORM(this);
                        delPassPGBSUBFM objPassPGB = new delPassPGBSUBFM(searchform.TXTPGBTYPESUBFMDATA);
                        objPassPGB(helptext, "IFFCO-CASH", session, cmbTWOFIRM, organization);
                        searchform.Owner = this;
                        searchform.Show();
                    }
                    if (e.KeyCode == Keys.F2 && rbtnTWOMODIFY.Checked == true)
                    {
                        // The print form is built from the TWO controls and "IFFCO-CASH". The
                        // billformat, session and organization fields are the same values the
                        // first tab sends.
                        REPORT.BILLPRINTFORM billprintform = new REPORT.BILLPRINTFORM();
                        delPASSDATA objpassdata = new delPASSDATA(billprintform.TRIPCFTDATA);
                        objpassdata(txtTWOINVOICENO, txtTWOBILLTOID, txtTWOBILLTONAME, cmbTWOENTRYTYPE, cmbTWOTRIPTYPE, cmbTWOTYPE, "IFFCO-CASH", billformat, session, cmbTWOFIRM, organization);
                        billprintform.Show();
                    }
                    if (e.KeyCode == Keys.F3 && rbtnTWOMODIFY.Checked == true)
                    {
                        // F3 calls GETTWOPRINT only when rbtnTWOMODIFY is checked.
                        GETTWOPRINT();
                    }
                    if (e.KeyCode == Keys.F4)
                    {
                        // F4 returns focus to txtTWOSOURCE, where a blank Return skips ahead as
                        // handled above.
                        txtTWOSOURCE.Focus();
                    }
                    // Here the tab test is not implied by the outer check, because the else branch
                    // also covers other tabs. F6 switches back to tbpIFFCO only from tbpIFFCOCASH
                    // and does nothing on any other tab.
                    if (e.KeyCode == Keys.F6 && gunaTCIFFCO.SelectedTab == tbpIFFCOCASH)
                    {
                        gunaTCIFFCO.SelectedTab = tbpIFFCO;
                    }
                    // The Alt and Ctrl forwarding below repeats the first branch key for key. A
                    // new global shortcut has to be added in both branches to work on both tabs.
                    if (e.Alt && e.KeyCode == Keys.M)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F)
                    {

                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.U)
                    {

                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.N)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.P)
                    {

                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.B)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.D)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.R)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F1)
                    {

                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F2)
                    {

                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F3)
                    {

                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F4)
                    {

                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F5)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F6)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F7)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F8)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F9)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F1)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F2)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F3)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F4)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F5)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F6)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F7)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F8)
                    {
                        if (this.Owner is LOGIN frm)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F9)
                    {
                        LOGIN frm;
                        if ((frm = this.Owner as LOGIN) != null)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    // Ctrl with main-row digits is forwarded as in the first branch; keypad digits
                    // are not matched.
                    if (e.Control && e.KeyCode == Keys.D1)
                    {
                        LOGIN frm;
                        if ((frm = this.Owner as LOGIN) != null)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D2)
                    {
                        LOGIN frm;
                        if ((frm = this.Owner as LOGIN) != null)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D3)
                    {
                        LOGIN frm;
                        if ((frm = this.Owner as LOGIN) != null)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D4)
                    {
                        LOGIN frm;
                        if ((frm = this.Owner as LOGIN) != null)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D5)
                    {
                        LOGIN frm;
                        if ((frm = this.Owner as LOGIN) != null)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D6)
                    {
                        LOGIN frm;
                        if ((frm = this.Owner as LOGIN) != null)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D7)
                    {
                        LOGIN frm;
                        if ((frm = this.Owner as LOGIN) != null)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D8)
                    {
                        LOGIN frm;
                        if ((frm = this.Owner as LOGIN) != null)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D9)
                    {
                        LOGIN frm;
                        if ((frm = this.Owner as LOGIN) != null)
                        {
                            frm.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                }
            }
        }
        ////*********************TAB 1*********************

        ////CHECL INVOICE EXIST OR NOT
        private string INVOICEEXISTONE()
        {
            // Runs SP_INVOICEEXIST for the first tab's trimmed invoice number, along with session,
            // the firm combo text and organization. It returns the procedure's @result text
            // unchanged, so any comparison of the result depends on that exact wording.
            try
            {
                // cmd is a form field replaced on each call, and con is the form's shared
                // connection, which must be closed on entry. Open on an already open SqlConnection
                // throws InvalidOperationException, which the general catch below turns into
                // "Exist".
                cmd = new SqlCommand("SP_INVOICEEXIST", con);
                cmd.CommandType = CommandType.StoredProcedure;
                // @Action is sent as the string "1"; AddWithValue infers an NVarChar parameter
                // from the string, and the procedure decides what that value selects.
                cmd.Parameters.AddWithValue("@Action", "1");
                cmd.Parameters.AddWithValue("@TH_No", txtONEINVOICENO.Text.Trim());
                cmd.Parameters.AddWithValue("@Session", session);
                cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                cmd.Parameters.AddWithValue("@Firm", organization);
                // An output parameter needs an explicit type and size. With 50 characters, that is
                // the longest answer that can come back here, and longer text is cut off.
                cmd.Parameters.Add("@result", SqlDbType.VarChar, 50);
                cmd.Parameters["@result"].Direction = ParameterDirection.Output;
                // Output values are filled in once ExecuteNonQuery returns. They stay in the
                // parameter object after the connection is closed, which is why Close can come
                // before the read.
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
                // If the procedure leaves @result unset, Value is DBNull and ToString gives an
                // empty string rather than throwing.
                string result = cmd.Parameters["@result"].Value.ToString();
                return result;
            }
            catch (SqlException ex)
            {
                // SqlException is caught before the general Exception so database errors match
                // first; both catches show the message and return "Exist". For example, if the
                // server cannot be reached, Open throws, the user sees the error text and the
                // method returns "Exist".
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "Exist";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "Exist";
            }
            finally
            {
                // Close runs again after the Close inside the try; calling Close on a closed
                // SqlConnection raises no error. The finally also covers any exception thrown
                // between Open and that first Close.
                con.Close();
            }
        }

        ////CHECK BILLTO EXIST OR NOT
        private string BILLTOEXISTONE()
        {
            try
            {
                // The ledger check sends only @Action and the trimmed @LedgerId, with no session
                // or firm. The same bill-to id therefore gives the same answer whichever firm is
                // selected.
                cmd = new SqlCommand("SP_LEDGER_EXIST", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Action", "1");
                cmd.Parameters.AddWithValue("@LedgerId", txtONEBILLTOID.Text.Trim());
                cmd.Parameters.Add("@result", SqlDbType.VarChar, 50);
                cmd.Parameters["@result"].Direction = ParameterDirection.Output;
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
                string result = cmd.Parameters["@result"].Value.ToString();
                return result;
            }
            catch (SqlException)
            {
                // Unlike the invoice check, ledger failures show no message. Any error returns
                // "Does Not Exist", so an unreachable database looks the same as an unknown ledger
                // id.
                return "Does Not Exist";
            }
            catch (Exception)
            {
                return "Does Not Exist";
            }
            finally
            {
                con.Close();
            }
        }

        ////*********************TAB 2*********************

        ////CHECL INVOICE EXIST OR NOT
        private string INVOICEEXISTTWO()
        {
            try
            {
                // Works as INVOICEEXISTONE does but reads txtTWOINVOICENO and cmbTWOFIRM, so each
                // tab checks its own invoice number against its own firm. It shares the same cmd
                // field and con connection.
                cmd = new SqlCommand("SP_INVOICEEXIST", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Action", "1");
                cmd.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
                cmd.Parameters.AddWithValue("@Session", session);
                cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                cmd.Parameters.AddWithValue("@Firm", organization);
                cmd.Parameters.Add("@result", SqlDbType.VarChar, 50);
                // The size and direction must be set before execution, as on tab one, or no value
                // comes back in @result.
                cmd.Parameters["@result"].Direction = ParameterDirection.Output;
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
                string result = cmd.Parameters["@result"].Value.ToString();
                return result;
            }
            catch (SqlException ex)
            {
                // Any failure is shown and read as "Exist", as on tab one, so no save follows.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "Exist";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "Exist";
            }
            finally
            {
                con.Close();
            }
        }

        ////CHECK BILLTO EXIST OR NOT
        private string BILLTOEXISTTWO()
        {
            try
            {
                // The second tab's ledger check reads txtTWOBILLTOID and otherwise matches
                // BILLTOEXISTONE: the same procedure, the same unscoped parameters and the same
                // silent failure.
                cmd = new SqlCommand("SP_LEDGER_EXIST", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Action", "1");
                cmd.Parameters.AddWithValue("@LedgerId", txtTWOBILLTOID.Text.Trim());
                cmd.Parameters.Add("@result", SqlDbType.VarChar, 50);
                cmd.Parameters["@result"].Direction = ParameterDirection.Output;
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
                string result = cmd.Parameters["@result"].Value.ToString();
                return result;
            }
            catch (SqlException)
            {
                // Any database or other error becomes "Does Not Exist" without a message, as in
                // BILLTOEXISTONE.
                return "Does Not Exist";
            }
            catch (Exception)
            {
                return "Does Not Exist";
            }
            finally
            {
                // This second Close after the one in the try raises no error and ensures the
                // shared connection is closed before the next check opens it.
                con.Close();
            }
        }

    }
}
