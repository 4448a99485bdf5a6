/*
 * Handles key presses on the GENERATEBILLFCI form and chooses one of three branches by the tab
 * selected in gunaTCFCI: the MDM tab, the FORMA tab, and every other tab, which is the SALE tab.
 * Within a branch, Enter moves focus through the tab order, Escape asks before closing, F1 to F4
 * open a search form, open a bill print form, run a print routine or move focus, and F6 to F8
 * switch tabs. Alt and Ctrl combinations are passed to the owning LOGIN form. The tab is read once
 * at the top, so a tab switch made by F6 to F8 only changes the branch on the next key press. The
 * first and third branches do nothing while any of their lookup grids is visible.
 */
using System;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLFCI : Form
    {
/// <summary>
/// Runs for each KeyDown on the form. The checks are separate if statements, not an else chain, so
/// one key can match several of them. For example, with rbtnONEMODIFY checked, Alt+F1 on the first
/// tab opens the search form, because the F1 test ignores modifiers, and is also forwarded to the
/// owner.
/// </summary>
private void GENERATEBILLFCI_KeyDown(object sender, KeyEventArgs e)
{
    // This is the MDM tab branch. The else-if below covers FORMA, and the final else takes
    // whatever tab is left.
    if (gunaTCFCI.SelectedTab == tbpFCIMDM)
    {
        // While any of these three grids is shown, no key is handled on this tab. For example,
        // with dgvOneMaterialList visible, Escape does not offer to close the form.
        if (dgvOneBillToList.Visible == false && dgvOneMaterialList.Visible == false && dgvOneDistrict.Visible == false)
        {
            // Enter acts like Tab here. Focus moves forward through tab-stop controls, goes into
            // nested containers, and wraps from the last control back to the first.
            if (e.KeyCode == Keys.Return)
            {
                // txtONECHALLANNO is the only field where Enter behaves differently. Focused is
                // true only when this textbox itself holds the focus.
                if (txtONECHALLANNO.Focused == true)
                {
                    // Trim makes a blank-only entry count as empty. For example, "   " trims to ""
                    // and takes the jump to the save button.
                    if (string.IsNullOrEmpty(txtONECHALLANNO.Text.Trim()))
                    {
                        // An empty challan number skips the rest of the tab order and puts focus
                        // on btnSAVE. The key press is not suppressed on this path.
                        btnSAVE.Focus();
                    }
                    else
                    {
                        // Suppressing the key press stops the matching KeyPress from being raised,
                        // so the Enter character is not passed to the control that had focus.
                        e.SuppressKeyPress = true;
                        // The arguments are forward, tab stops only, nested controls included, and
                        // wrap around. ActiveControl is the starting point, so focus lands on the
                        // control after the current one.
                        this.SelectNextControl(base.ActiveControl, true, true, true, true);
                    }
                }
                else
                {
                    // Every other focused control on this tab gets the same Enter-as-Tab
                    // behaviour.
                    e.SuppressKeyPress = true;
                    this.SelectNextControl(base.ActiveControl, true, true, true, true);
                }
            }
            if (e.KeyCode == Keys.Escape)
            {
                // With OKCancel buttons, closing the dialog from its title bar returns Cancel, so
                // only an explicit OK reaches Close.
                DialogResult dialogResult = MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                if (dialogResult == DialogResult.OK)
                {
                    // Close begins closing the form, but the handler keeps running. The remaining
                    // tests are for other keys, so none of them match Escape.
                    base.Close();
                }
                if (dialogResult == DialogResult.Cancel)
                {
                    // Cancel leaves the handler at once and the form stays open.
                    return;
                }
            }
            // On this tab F1 works only in modify mode. On the other two tabs F1 opens the search
            // form whatever the radio button state.
            if (e.KeyCode == Keys.F1 && rbtnONEMODIFY.Checked == true)
            {
                // helptext is a form field, not a local, so the label written here stays after the
                // handler ends and is shared by all three tabs.
                helptext = "Billing History Profile FCI MDM-CLAIM";
                // The search form gets this form in its constructor, and Owner is also set before
                // it is shown.
                SEARCHFORM sEARCHFORM = new SEARCHFORM(this);
                // The delPassPGBSUBFM delegate, bound to the search form's TXTPGBTYPESUBFMDATA,
                // passes the label, the tab name, session, this tab's firm combo and organization.
                // It runs before Show, so the data is already in place when the form appears.
                new delPassPGBSUBFM(sEARCHFORM.TXTPGBTYPESUBFMDATA).Invoke(helptext, "FCI MDM-CLAIM", session, cmbONEFIRM, organization);
                sEARCHFORM.Owner = this;
                // Show is non-modal, so the handler returns immediately, and each F1 press creates
                // a new search form instance.
                sEARCHFORM.Show();
            }
            // In modify mode, F2 opens the bill print form for the record shown on this tab.
            if (e.KeyCode == Keys.F2 && rbtnONEMODIFY.Checked == true)
            {
                // A new print form is built on every press, and no reference to it is kept here.
                REPORT.BILLPRINTFORM bILLPRINTFORM = new REPORT.BILLPRINTFORM();
                // delPASSDATA, bound to TRIPCFTDATA, passes the claim number box, the bill-to id
                // and name boxes, and the entry type, trip type and type combos as control
                // objects, not their text. It also passes the tab name, billformat, session, the
                // firm combo and organization.
                new delPASSDATA(bILLPRINTFORM.TRIPCFTDATA).Invoke(txtONECLAIMNO, txtONEBILLTOID, txtONEBILLTONAME, cmbONEENTRYTYPE, cmbONETRIPTYPE, cmbONETYPE, "FCI MDM-CLAIM", billformat, session, cmbONEFIRM, organization);
                // The form is shown non-modally after its data has been passed.
                bILLPRINTFORM.Show();
            }
            // In modify mode, F3 calls this tab's own print routine instead of opening a form from
            // here.
            if (e.KeyCode == Keys.F3 && rbtnONEMODIFY.Checked == true)
            {
                GETONEPRINT();
            }
            // F4 moves focus to the challan number field. This test ignores modifiers, so Alt+F4
            // and Ctrl+F4 also move focus here before they are forwarded below.
            if (e.KeyCode == Keys.F4)
            {
                txtONECHALLANNO.Focus();
            }
            // F6, F7 and F8 select the MDM, FORMA and SALE tabs. F6 on this tab selects the tab
            // already shown, so nothing changes.
            if (e.KeyCode == Keys.F6)
            {
                gunaTCFCI.SelectedTab = tbpFCIMDM;
            }
            // Changing the tab does not change the branch of this call. The rest of the tests
            // still run in the MDM branch.
            if (e.KeyCode == Keys.F7)
            {
                gunaTCFCI.SelectedTab = tbpFCIFORMA;
            }
            // After F8, later key presses go to the final else branch, which handles the SALE tab.
            if (e.KeyCode == Keys.F8)
            {
                gunaTCFCI.SelectedTab = tbpFCISALE;
            }
            // From here to the Ctrl+D9 block, the form does not act on the shortcuts itself but
            // hands them to the owning LOGIN form.
            if (e.Alt && e.KeyCode == Keys.M)
            {
                LOGIN lOGIN;
                // Owner is tested with as. If the form has no owner, or the owner is not a LOGIN,
                // the result is null and the shortcut is ignored.
                if ((lOGIN = base.Owner as LOGIN) != null)
                {
                    // KeyData holds the key together with its modifiers. For example, Alt+M
                    // arrives as Keys.M | Keys.Alt, so the LOGIN form can tell Alt+M apart from
                    // Ctrl+M or a plain M.
                    lOGIN.ExecuteMainShortcut(e.KeyData);
                }
            }
            // This is the letter F with Alt. It is a different key from the F1 to F9 function keys
            // tested further down.
            if (e.Alt && e.KeyCode == Keys.F)
            {
                LOGIN lOGIN2;
                if ((lOGIN2 = base.Owner as LOGIN) != null)
                {
                    lOGIN2.ExecuteMainShortcut(e.KeyData);
                }
            }
            // Each combination has its own block and its own local variable. The blocks differ
            // only in the key they test.
            if (e.Alt && e.KeyCode == Keys.U)
            {
                LOGIN lOGIN3;
                if ((lOGIN3 = base.Owner as LOGIN) != null)
                {
                    lOGIN3.ExecuteMainShortcut(e.KeyData);
                }
            }
            // e.Alt is true whenever Alt is held, even with other modifiers. So Ctrl+Alt+N also
            // passes this test and is forwarded with both modifiers in KeyData.
            if (e.Alt && e.KeyCode == Keys.N)
            {
                LOGIN lOGIN4;
                if ((lOGIN4 = base.Owner as LOGIN) != null)
                {
                    lOGIN4.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Alt && e.KeyCode == Keys.P)
            {
                LOGIN lOGIN5;
                if ((lOGIN5 = base.Owner as LOGIN) != null)
                {
                    lOGIN5.ExecuteMainShortcut(e.KeyData);
                }
            }
            // Tests compare KeyCode, which has the modifiers removed, and check the Alt flag
            // separately. So Shift+Alt+B also matches this block.
            if (e.Alt && e.KeyCode == Keys.B)
            {
                LOGIN lOGIN6;
                if ((lOGIN6 = base.Owner as LOGIN) != null)
                {
                    lOGIN6.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Alt && e.KeyCode == Keys.D)
            {
                LOGIN lOGIN7;
                if ((lOGIN7 = base.Owner as LOGIN) != null)
                {
                    lOGIN7.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Alt && e.KeyCode == Keys.R)
            {
                LOGIN lOGIN8;
                if ((lOGIN8 = base.Owner as LOGIN) != null)
                {
                    lOGIN8.ExecuteMainShortcut(e.KeyData);
                }
            }
            // Alt+F1 to Alt+F9 are forwarded. With rbtnONEMODIFY checked, Alt+F1 to Alt+F3 also
            // trigger the plain F1 to F3 actions above, because those tests do not check
            // modifiers.
            if (e.Alt && e.KeyCode == Keys.F1)
            {
                LOGIN lOGIN9;
                if ((lOGIN9 = base.Owner as LOGIN) != null)
                {
                    lOGIN9.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Alt && e.KeyCode == Keys.F2)
            {
                LOGIN lOGIN10;
                if ((lOGIN10 = base.Owner as LOGIN) != null)
                {
                    lOGIN10.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Alt && e.KeyCode == Keys.F3)
            {
                LOGIN lOGIN11;
                if ((lOGIN11 = base.Owner as LOGIN) != null)
                {
                    lOGIN11.ExecuteMainShortcut(e.KeyData);
                }
            }
            // By the time Alt+F4 is forwarded, the plain F4 test above has already moved focus to
            // txtONECHALLANNO.
            if (e.Alt && e.KeyCode == Keys.F4)
            {
                LOGIN lOGIN12;
                if ((lOGIN12 = base.Owner as LOGIN) != null)
                {
                    lOGIN12.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Alt && e.KeyCode == Keys.F5)
            {
                LOGIN lOGIN13;
                if ((lOGIN13 = base.Owner as LOGIN) != null)
                {
                    lOGIN13.ExecuteMainShortcut(e.KeyData);
                }
            }
            // Alt+F6 to Alt+F8 change this form's tab through the plain tests above and are then
            // forwarded as well.
            if (e.Alt && e.KeyCode == Keys.F6)
            {
                LOGIN lOGIN14;
                if ((lOGIN14 = base.Owner as LOGIN) != null)
                {
                    lOGIN14.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Alt && e.KeyCode == Keys.F7)
            {
                LOGIN lOGIN15;
                if ((lOGIN15 = base.Owner as LOGIN) != null)
                {
                    lOGIN15.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Alt && e.KeyCode == Keys.F8)
            {
                LOGIN lOGIN16;
                if ((lOGIN16 = base.Owner as LOGIN) != null)
                {
                    lOGIN16.ExecuteMainShortcut(e.KeyData);
                }
            }
            // This form has no plain F9 action, so Alt+F9 is only forwarded.
            if (e.Alt && e.KeyCode == Keys.F9)
            {
                LOGIN lOGIN17;
                if ((lOGIN17 = base.Owner as LOGIN) != null)
                {
                    lOGIN17.ExecuteMainShortcut(e.KeyData);
                }
            }
            // Ctrl+F1 to Ctrl+F9 follow the same pattern, testing e.Control instead of e.Alt.
            if (e.Control && e.KeyCode == Keys.F1)
            {
                LOGIN lOGIN18;
                if ((lOGIN18 = base.Owner as LOGIN) != null)
                {
                    lOGIN18.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.F2)
            {
                LOGIN lOGIN19;
                if ((lOGIN19 = base.Owner as LOGIN) != null)
                {
                    lOGIN19.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.F3)
            {
                LOGIN lOGIN20;
                if ((lOGIN20 = base.Owner as LOGIN) != null)
                {
                    lOGIN20.ExecuteMainShortcut(e.KeyData);
                }
            }
            // Ctrl+F4 also moves focus to txtONECHALLANNO before it is forwarded, through the
            // plain F4 test.
            if (e.Control && e.KeyCode == Keys.F4)
            {
                LOGIN lOGIN21;
                if ((lOGIN21 = base.Owner as LOGIN) != null)
                {
                    lOGIN21.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.F5)
            {
                LOGIN lOGIN22;
                if ((lOGIN22 = base.Owner as LOGIN) != null)
                {
                    lOGIN22.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.F6)
            {
                LOGIN lOGIN23;
                if ((lOGIN23 = base.Owner as LOGIN) != null)
                {
                    lOGIN23.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.F7)
            {
                LOGIN lOGIN24;
                if ((lOGIN24 = base.Owner as LOGIN) != null)
                {
                    lOGIN24.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.F8)
            {
                LOGIN lOGIN25;
                if ((lOGIN25 = base.Owner as LOGIN) != null)
                {
                    lOGIN25.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.F9)
            {
                LOGIN lOGIN26;
                if ((lOGIN26 = base.Owner as LOGIN) != null)
                {
                    lOGIN26.ExecuteMainShortcut(e.KeyData);
                }
            }
            // Ctrl with the top-row digits 1 to 9 (Keys.D1 to Keys.D9) is forwarded. Numeric
            // keypad digits have different key codes and do not match.
            if (e.Control && e.KeyCode == Keys.D1)
            {
                LOGIN lOGIN27;
                if ((lOGIN27 = base.Owner as LOGIN) != null)
                {
                    lOGIN27.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.D2)
            {
                LOGIN lOGIN28;
                if ((lOGIN28 = base.Owner as LOGIN) != null)
                {
                    lOGIN28.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.D3)
            {
                LOGIN lOGIN29;
                if ((lOGIN29 = base.Owner as LOGIN) != null)
                {
                    lOGIN29.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.D4)
            {
                LOGIN lOGIN30;
                if ((lOGIN30 = base.Owner as LOGIN) != null)
                {
                    lOGIN30.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.D5)
            {
                LOGIN lOGIN31;
                if ((lOGIN31 = base.Owner as LOGIN) != null)
                {
                    lOGIN31.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.D6)
            {
                LOGIN lOGIN32;
                if ((lOGIN32 = base.Owner as LOGIN) != null)
                {
                    lOGIN32.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.D7)
            {
                LOGIN lOGIN33;
                if ((lOGIN33 = base.Owner as LOGIN) != null)
                {
                    lOGIN33.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.D8)
            {
                LOGIN lOGIN34;
                if ((lOGIN34 = base.Owner as LOGIN) != null)
                {
                    lOGIN34.ExecuteMainShortcut(e.KeyData);
                }
            }
            // Ctrl+D9 is the last shortcut checked for this tab. Ctrl+D0 is not forwarded.
            if (e.Control && e.KeyCode == Keys.D9)
            {
                LOGIN lOGIN35;
                if ((lOGIN35 = base.Owner as LOGIN) != null)
                {
                    lOGIN35.ExecuteMainShortcut(e.KeyData);
                }
            }
        }
    }
    else if (gunaTCFCI.SelectedTab == tbpFCIFORMA)
    {
        // The FORMA tab has no lookup-grid check, so its keys are always handled.
        if (e.KeyCode == Keys.Return)
        {
            // On this tab the Enter exception belongs to txtTWOCLAIMNO.
            if (txtTWOCLAIMNO.Focused == true)
            {
                // A blank or whitespace-only claim number sends focus straight to cmbTWOOTHCHGAL
                // instead of to the next tab stop.
                if (string.IsNullOrEmpty(txtTWOCLAIMNO.Text.Trim()))
                {
                    cmbTWOOTHCHGAL.Focus();
                }
                else
                {
                    e.SuppressKeyPress = true;
                    // When the claim number has text, Enter moves forward through the tab order in
                    // the same way as on the MDM tab.
                    this.SelectNextControl(base.ActiveControl, true, true, true, true);
                }
            }
            else
            {
                e.SuppressKeyPress = true;
                this.SelectNextControl(base.ActiveControl, true, true, true, true);
            }
        }
        if (e.KeyCode == Keys.Escape)
        {
            // This is the same close confirmation as the MDM tab. It runs whenever Escape is
            // pressed, because this tab has no grid check.
            DialogResult dialogResult2 = MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
            if (dialogResult2 == DialogResult.OK)
            {
                base.Close();
            }
            if (dialogResult2 == DialogResult.Cancel)
            {
                // Cancel returns at once, so no later test in this branch runs.
                return;
            }
        }
        // On this tab F1 opens the search form whether or not rbtnTWOMODIFY is checked.
        if (e.KeyCode == Keys.F1)
        {
            helptext = "Billing History Profile FCI CLAIM-FORMA";
            SEARCHFORM sEARCHFORM2 = new SEARCHFORM(this);
            // The FORMA tab name and cmbTWOFIRM are passed in place of the MDM values.
            new delPassPGBSUBFM(sEARCHFORM2.TXTPGBTYPESUBFMDATA).Invoke(helptext, "FCI CLAIM-FORMA", session, cmbTWOFIRM, organization);
            sEARCHFORM2.Owner = this;
            sEARCHFORM2.Show();
        }
        // On this tab F2 and F3 still require modify mode.
        if (e.KeyCode == Keys.F2 && rbtnTWOMODIFY.Checked == true)
        {
            REPORT.BILLPRINTFORM bILLPRINTFORM2 = new REPORT.BILLPRINTFORM();
            // The bill print form gets this tab's controls, starting with txtTWOCLAIMNO.
            new delPASSDATA(bILLPRINTFORM2.TRIPCFTDATA).Invoke(txtTWOCLAIMNO, txtTWOBILLTOID, txtTWOBILLTONAME, cmbTWOENTRYTYPE, cmbTWOTRIPTYPE, cmbTWOTYPE, "FCI CLAIM-FORMA", billformat, session, cmbTWOFIRM, organization);
            bILLPRINTFORM2.Show();
        }
        if (e.KeyCode == Keys.F3 && rbtnTWOMODIFY.Checked == true)
        {
            // GETTWOPRINT is this tab's print routine.
            GETTWOPRINT();
        }
        // This tab has no plain F4 action, so the tab switches follow directly.
        if (e.KeyCode == Keys.F6)
        {
            gunaTCFCI.SelectedTab = tbpFCIMDM;
        }
        if (e.KeyCode == Keys.F7)
        {
            gunaTCFCI.SelectedTab = tbpFCIFORMA;
        }
        if (e.KeyCode == Keys.F8)
        {
            gunaTCFCI.SelectedTab = tbpFCISALE;
        }
        // This tab forwards the same shortcuts as the MDM tab: Alt with M, F, U, N, P, B, D, R and
        // F1 to F9, and Ctrl with F1 to F9 and D1 to D9.
        if (e.Alt && e.KeyCode == Keys.M)
        {
            LOGIN lOGIN36;
            // Without a LOGIN owner, each of these blocks does nothing.
            if ((lOGIN36 = base.Owner as LOGIN) != null)
            {
                lOGIN36.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Alt && e.KeyCode == Keys.F)
        {
            LOGIN lOGIN37;
            if ((lOGIN37 = base.Owner as LOGIN) != null)
            {
                lOGIN37.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Alt && e.KeyCode == Keys.U)
        {
            LOGIN lOGIN38;
            if ((lOGIN38 = base.Owner as LOGIN) != null)
            {
                lOGIN38.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Alt && e.KeyCode == Keys.N)
        {
            LOGIN lOGIN39;
            if ((lOGIN39 = base.Owner as LOGIN) != null)
            {
                lOGIN39.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Alt && e.KeyCode == Keys.P)
        {
            LOGIN lOGIN40;
            if ((lOGIN40 = base.Owner as LOGIN) != null)
            {
                lOGIN40.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Alt && e.KeyCode == Keys.B)
        {
            LOGIN lOGIN41;
            if ((lOGIN41 = base.Owner as LOGIN) != null)
            {
                lOGIN41.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Alt && e.KeyCode == Keys.D)
        {
            LOGIN lOGIN42;
            if ((lOGIN42 = base.Owner as LOGIN) != null)
            {
                lOGIN42.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Alt && e.KeyCode == Keys.R)
        {
            LOGIN lOGIN43;
            if ((lOGIN43 = base.Owner as LOGIN) != null)
            {
                lOGIN43.ExecuteMainShortcut(e.KeyData);
            }
        }
        // Alt+F1 here opens the FORMA search form and is also forwarded, because plain F1 has no
        // modify check on this tab.
        if (e.Alt && e.KeyCode == Keys.F1)
        {
            LOGIN lOGIN44;
            if ((lOGIN44 = base.Owner as LOGIN) != null)
            {
                lOGIN44.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Alt && e.KeyCode == Keys.F2)
        {
            LOGIN lOGIN45;
            if ((lOGIN45 = base.Owner as LOGIN) != null)
            {
                lOGIN45.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Alt && e.KeyCode == Keys.F3)
        {
            LOGIN lOGIN46;
            if ((lOGIN46 = base.Owner as LOGIN) != null)
            {
                lOGIN46.ExecuteMainShortcut(e.KeyData);
            }
        }
        // On this tab Alt+F4 is only forwarded, since there is no plain F4 handler.
        if (e.Alt && e.KeyCode == Keys.F4)
        {
            LOGIN lOGIN47;
            if ((lOGIN47 = base.Owner as LOGIN) != null)
            {
                lOGIN47.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Alt && e.KeyCode == Keys.F5)
        {
            LOGIN lOGIN48;
            if ((lOGIN48 = base.Owner as LOGIN) != null)
            {
                lOGIN48.ExecuteMainShortcut(e.KeyData);
            }
        }
        // Alt+F6 to Alt+F8 switch the tab through the plain tests above before being forwarded.
        if (e.Alt && e.KeyCode == Keys.F6)
        {
            LOGIN lOGIN49;
            if ((lOGIN49 = base.Owner as LOGIN) != null)
            {
                lOGIN49.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Alt && e.KeyCode == Keys.F7)
        {
            LOGIN lOGIN50;
            if ((lOGIN50 = base.Owner as LOGIN) != null)
            {
                lOGIN50.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Alt && e.KeyCode == Keys.F8)
        {
            LOGIN lOGIN51;
            if ((lOGIN51 = base.Owner as LOGIN) != null)
            {
                lOGIN51.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Alt && e.KeyCode == Keys.F9)
        {
            LOGIN lOGIN52;
            if ((lOGIN52 = base.Owner as LOGIN) != null)
            {
                lOGIN52.ExecuteMainShortcut(e.KeyData);
            }
        }
        // Ctrl+F1 also opens the search form and is then forwarded.
        if (e.Control && e.KeyCode == Keys.F1)
        {
            LOGIN lOGIN53;
            if ((lOGIN53 = base.Owner as LOGIN) != null)
            {
                lOGIN53.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Control && e.KeyCode == Keys.F2)
        {
            LOGIN lOGIN54;
            if ((lOGIN54 = base.Owner as LOGIN) != null)
            {
                lOGIN54.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Control && e.KeyCode == Keys.F3)
        {
            LOGIN lOGIN55;
            if ((lOGIN55 = base.Owner as LOGIN) != null)
            {
                lOGIN55.ExecuteMainShortcut(e.KeyData);
            }
        }
        // On this tab Ctrl+F4 only reaches the owner.
        if (e.Control && e.KeyCode == Keys.F4)
        {
            LOGIN lOGIN56;
            if ((lOGIN56 = base.Owner as LOGIN) != null)
            {
                lOGIN56.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Control && e.KeyCode == Keys.F5)
        {
            LOGIN lOGIN57;
            if ((lOGIN57 = base.Owner as LOGIN) != null)
            {
                lOGIN57.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Control && e.KeyCode == Keys.F6)
        {
            LOGIN lOGIN58;
            if ((lOGIN58 = base.Owner as LOGIN) != null)
            {
                lOGIN58.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Control && e.KeyCode == Keys.F7)
        {
            LOGIN lOGIN59;
            if ((lOGIN59 = base.Owner as LOGIN) != null)
            {
                lOGIN59.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Control && e.KeyCode == Keys.F8)
        {
            LOGIN lOGIN60;
            if ((lOGIN60 = base.Owner as LOGIN) != null)
            {
                lOGIN60.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Control && e.KeyCode == Keys.F9)
        {
            LOGIN lOGIN61;
            if ((lOGIN61 = base.Owner as LOGIN) != null)
            {
                lOGIN61.ExecuteMainShortcut(e.KeyData);
            }
        }
        // Ctrl+D1 to Ctrl+D9 complete this tab's list of forwarded shortcuts.
        if (e.Control && e.KeyCode == Keys.D1)
        {
            LOGIN lOGIN62;
            if ((lOGIN62 = base.Owner as LOGIN) != null)
            {
                lOGIN62.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Control && e.KeyCode == Keys.D2)
        {
            LOGIN lOGIN63;
            if ((lOGIN63 = base.Owner as LOGIN) != null)
            {
                lOGIN63.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Control && e.KeyCode == Keys.D3)
        {
            LOGIN lOGIN64;
            if ((lOGIN64 = base.Owner as LOGIN) != null)
            {
                lOGIN64.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Control && e.KeyCode == Keys.D4)
        {
            LOGIN lOGIN65;
            if ((lOGIN65 = base.Owner as LOGIN) != null)
            {
                lOGIN65.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Control && e.KeyCode == Keys.D5)
        {
            LOGIN lOGIN66;
            if ((lOGIN66 = base.Owner as LOGIN) != null)
            {
                lOGIN66.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Control && e.KeyCode == Keys.D6)
        {
            LOGIN lOGIN67;
            if ((lOGIN67 = base.Owner as LOGIN) != null)
            {
                lOGIN67.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Control && e.KeyCode == Keys.D7)
        {
            LOGIN lOGIN68;
            if ((lOGIN68 = base.Owner as LOGIN) != null)
            {
                lOGIN68.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Control && e.KeyCode == Keys.D8)
        {
            LOGIN lOGIN69;
            if ((lOGIN69 = base.Owner as LOGIN) != null)
            {
                lOGIN69.ExecuteMainShortcut(e.KeyData);
            }
        }
        if (e.Control && e.KeyCode == Keys.D9)
        {
            LOGIN lOGIN70;
            if ((lOGIN70 = base.Owner as LOGIN) != null)
            {
                lOGIN70.ExecuteMainShortcut(e.KeyData);
            }
        }
    }
    else//FOR TAB PAGE THREE
    {
        // The SALE branch ignores every key while any of its four lookup grids is visible.
        if (dgvThreeBillToList.Visible == false && dgvThreeCenter.Visible == false && dgvThreeMaterialList.Visible == false && dgvThreeDepot.Visible == false)
        {
            if (e.KeyCode == Keys.Return)
            {
                // On this tab the Enter exception belongs to txtTHREEDEPOTNAME.
                if (txtTHREEDEPOTNAME.Focused == true)
                {
                    if (string.IsNullOrEmpty(txtTHREEDEPOTNAME.Text.Trim()))
                    {
                        // A blank depot name sends focus straight to cmbTHREEOTHCHGAL, and the key
                        // press is not suppressed.
                        cmbTHREEOTHCHGAL.Focus();
                    }
                    else
                    {
                        e.SuppressKeyPress = true;
                        this.SelectNextControl(base.ActiveControl, true, true, true, true);
                    }
                }
                else
                {
                    e.SuppressKeyPress = true;
                    // Every other control on this tab uses the same Enter-as-Tab step.
                    this.SelectNextControl(base.ActiveControl, true, true, true, true);
                }
            }
            if (e.KeyCode == Keys.Escape)
            {
                // This tab also asks for confirmation before closing. As on the MDM tab, it only
                // does so while no lookup grid is shown.
                DialogResult dialogResult3 = MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                if (dialogResult3 == DialogResult.OK)
                {
                    base.Close();
                }
                if (dialogResult3 == DialogResult.Cancel)
                {
                    return;
                }
            }
            // As on the FORMA tab, F1 ignores the modify radio button here.
            if (e.KeyCode == Keys.F1)
            {
                helptext = "Billing History Profile FCI SALE-ENTRY";
                SEARCHFORM sEARCHFORM3 = new SEARCHFORM(this);
                // The SALE tab name and cmbTHREEFIRM are passed to the search form.
                new delPassPGBSUBFM(sEARCHFORM3.TXTPGBTYPESUBFMDATA).Invoke(helptext, "FCI SALE-ENTRY", session, cmbTHREEFIRM, organization);
                sEARCHFORM3.Owner = this;
                sEARCHFORM3.Show();
            }
            if (e.KeyCode == Keys.F2 && rbtnTHREEMODIFY.Checked == true)
            {
                REPORT.BILLPRINTFORM bILLPRINTFORM3 = new REPORT.BILLPRINTFORM();
                // This tab passes txtTHREEBILLNO as the first argument, where the other tabs pass
                // a claim number box.
                new delPASSDATA(bILLPRINTFORM3.TRIPCFTDATA).Invoke(txtTHREEBILLNO, txtTHREEBILLTOID, txtTHREEBILLTONAME, cmbTHREEENTRYTYPE, cmbTHREETRIPTYPE, cmbTHREETYPE, "FCI SALE-ENTRY", billformat, session, cmbTHREEFIRM, organization);
                bILLPRINTFORM3.Show();
            }
            if (e.KeyCode == Keys.F3 && rbtnTHREEMODIFY.Checked == true)
            {
                // GETTHREEPRINT is the SALE tab's print routine and is reached only in modify
                // mode.
                GETTHREEPRINT();
            }
            if (e.KeyCode == Keys.F4)
            {
                // F4 puts focus back on the depot name field, the same field that has the Enter
                // exception on this tab.
                txtTHREEDEPOTNAME.Focus();
            }
            // This branch is the final else. After F6 or F7 here, later key presses go to the
            // first or second branch.
            if (e.KeyCode == Keys.F6)
            {
                gunaTCFCI.SelectedTab = tbpFCIMDM;
            }
            if (e.KeyCode == Keys.F7)
            {
                gunaTCFCI.SelectedTab = tbpFCIFORMA;
            }
            if (e.KeyCode == Keys.F8)
            {
                gunaTCFCI.SelectedTab = tbpFCISALE;
            }
            // Forwarding works the same as on the other tabs. The blocks below differ only in the
            // key tested and the local variable name.
            if (e.Alt && e.KeyCode == Keys.M)
            {
                LOGIN lOGIN71;
                if ((lOGIN71 = base.Owner as LOGIN) != null)
                {
                    lOGIN71.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Alt && e.KeyCode == Keys.F)
            {
                LOGIN lOGIN72;
                if ((lOGIN72 = base.Owner as LOGIN) != null)
                {
                    lOGIN72.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Alt && e.KeyCode == Keys.U)
            {
                LOGIN lOGIN73;
                if ((lOGIN73 = base.Owner as LOGIN) != null)
                {
                    lOGIN73.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Alt && e.KeyCode == Keys.N)
            {
                LOGIN lOGIN74;
                if ((lOGIN74 = base.Owner as LOGIN) != null)
                {
                    lOGIN74.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Alt && e.KeyCode == Keys.P)
            {
                LOGIN lOGIN75;
                if ((lOGIN75 = base.Owner as LOGIN) != null)
                {
                    lOGIN75.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Alt && e.KeyCode == Keys.B)
            {
                LOGIN lOGIN76;
                if ((lOGIN76 = base.Owner as LOGIN) != null)
                {
                    lOGIN76.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Alt && e.KeyCode == Keys.D)
            {
                LOGIN lOGIN77;
                if ((lOGIN77 = base.Owner as LOGIN) != null)
                {
                    lOGIN77.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Alt && e.KeyCode == Keys.R)
            {
                LOGIN lOGIN78;
                if ((lOGIN78 = base.Owner as LOGIN) != null)
                {
                    lOGIN78.ExecuteMainShortcut(e.KeyData);
                }
            }
            // Alt+F1 is forwarded and also opens the SALE search form, because plain F1 has no
            // modify check here.
            if (e.Alt && e.KeyCode == Keys.F1)
            {
                LOGIN lOGIN79;
                if ((lOGIN79 = base.Owner as LOGIN) != null)
                {
                    lOGIN79.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Alt && e.KeyCode == Keys.F2)
            {
                LOGIN lOGIN80;
                if ((lOGIN80 = base.Owner as LOGIN) != null)
                {
                    lOGIN80.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Alt && e.KeyCode == Keys.F3)
            {
                LOGIN lOGIN81;
                if ((lOGIN81 = base.Owner as LOGIN) != null)
                {
                    lOGIN81.ExecuteMainShortcut(e.KeyData);
                }
            }
            // Through the plain F4 test, Alt+F4 also puts focus back on txtTHREEDEPOTNAME.
            if (e.Alt && e.KeyCode == Keys.F4)
            {
                LOGIN lOGIN82;
                if ((lOGIN82 = base.Owner as LOGIN) != null)
                {
                    lOGIN82.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Alt && e.KeyCode == Keys.F5)
            {
                LOGIN lOGIN83;
                if ((lOGIN83 = base.Owner as LOGIN) != null)
                {
                    lOGIN83.ExecuteMainShortcut(e.KeyData);
                }
            }
            // Alt+F6 and Alt+F7 also change the tab for the next key press, because the plain F6
            // and F7 tests run first.
            if (e.Alt && e.KeyCode == Keys.F6)
            {
                LOGIN lOGIN84;
                if ((lOGIN84 = base.Owner as LOGIN) != null)
                {
                    lOGIN84.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Alt && e.KeyCode == Keys.F7)
            {
                LOGIN lOGIN85;
                if ((lOGIN85 = base.Owner as LOGIN) != null)
                {
                    lOGIN85.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Alt && e.KeyCode == Keys.F8)
            {
                LOGIN lOGIN86;
                if ((lOGIN86 = base.Owner as LOGIN) != null)
                {
                    lOGIN86.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Alt && e.KeyCode == Keys.F9)
            {
                LOGIN lOGIN87;
                if ((lOGIN87 = base.Owner as LOGIN) != null)
                {
                    lOGIN87.ExecuteMainShortcut(e.KeyData);
                }
            }
            // The Ctrl function-key blocks test e.Control. So Ctrl+Alt+F1 matches both this block
            // and the Alt+F1 block and is forwarded twice.
            if (e.Control && e.KeyCode == Keys.F1)
            {
                LOGIN lOGIN88;
                if ((lOGIN88 = base.Owner as LOGIN) != null)
                {
                    lOGIN88.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.F2)
            {
                LOGIN lOGIN89;
                if ((lOGIN89 = base.Owner as LOGIN) != null)
                {
                    lOGIN89.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.F3)
            {
                LOGIN lOGIN90;
                if ((lOGIN90 = base.Owner as LOGIN) != null)
                {
                    lOGIN90.ExecuteMainShortcut(e.KeyData);
                }
            }
            // Ctrl+F4 also refocuses the depot name field before it is forwarded.
            if (e.Control && e.KeyCode == Keys.F4)
            {
                LOGIN lOGIN91;
                if ((lOGIN91 = base.Owner as LOGIN) != null)
                {
                    lOGIN91.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.F5)
            {
                LOGIN lOGIN92;
                if ((lOGIN92 = base.Owner as LOGIN) != null)
                {
                    lOGIN92.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.F6)
            {
                LOGIN lOGIN93;
                if ((lOGIN93 = base.Owner as LOGIN) != null)
                {
                    lOGIN93.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.F7)
            {
                LOGIN lOGIN94;
                if ((lOGIN94 = base.Owner as LOGIN) != null)
                {
                    lOGIN94.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.F8)
            {
                LOGIN lOGIN95;
                if ((lOGIN95 = base.Owner as LOGIN) != null)
                {
                    lOGIN95.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.F9)
            {
                LOGIN lOGIN96;
                if ((lOGIN96 = base.Owner as LOGIN) != null)
                {
                    lOGIN96.ExecuteMainShortcut(e.KeyData);
                }
            }
            // Ctrl with the top-row digits is forwarded on this tab too.
            if (e.Control && e.KeyCode == Keys.D1)
            {
                LOGIN lOGIN97;
                if ((lOGIN97 = base.Owner as LOGIN) != null)
                {
                    lOGIN97.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.D2)
            {
                LOGIN lOGIN98;
                if ((lOGIN98 = base.Owner as LOGIN) != null)
                {
                    lOGIN98.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.D3)
            {
                LOGIN lOGIN99;
                if ((lOGIN99 = base.Owner as LOGIN) != null)
                {
                    lOGIN99.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.D4)
            {
                LOGIN lOGIN100;
                if ((lOGIN100 = base.Owner as LOGIN) != null)
                {
                    lOGIN100.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.D5)
            {
                LOGIN lOGIN101;
                if ((lOGIN101 = base.Owner as LOGIN) != null)
                {
                    lOGIN101.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.D6)
            {
                LOGIN lOGIN102;
                if ((lOGIN102 = base.Owner as LOGIN) != null)
                {
                    lOGIN102.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.D7)
            {
                LOGIN lOGIN103;
                if ((lOGIN103 = base.Owner as LOGIN) != null)
                {
                    lOGIN103.ExecuteMainShortcut(e.KeyData);
                }
            }
            if (e.Control && e.KeyCode == Keys.D8)
            {
                LOGIN lOGIN104;
                if ((lOGIN104 = base.Owner as LOGIN) != null)
                {
                    lOGIN104.ExecuteMainShortcut(e.KeyData);
                }
            }
            // Ctrl+D9 is the last check in the handler. The event is left unhandled unless the
            // Enter path set SuppressKeyPress, which also sets Handled.
            if (e.Control && e.KeyCode == Keys.D9)
            {
                LOGIN lOGIN105;
                if ((lOGIN105 = base.Owner as LOGIN) != null)
                {
                    lOGIN105.ExecuteMainShortcut(e.KeyData);
                }
            }
        }
    }
}
    }
}
