/*
 * Handles keyboard input for a form with two tabs that carry parallel sets of controls, and runs
 * stored-procedure lookups on each tab's invoice number and billed-to id. GENERATEBILLCASH_KeyDown
 * picks a branch by the selected tab and ignores keys while that tab's lookup grids are showing.
 * Otherwise it maps Enter to focus movement, Escape to a close prompt, plain F1 to F6 to search,
 * print, focus and tab-switch actions, and Alt or Ctrl chords to the owning LOGIN form. The four
 * check methods share the form's con and cmd fields: each builds a new command on cmd, opens con,
 * runs it, closes con and returns the text of the @result output parameter. If con is already open
 * when a check starts, Open throws and the check answers ERROR.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data;
using TRANSPORTMANAGEMENTSOFTWARE.REPORT;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLCASH : Form
    {
        /// <summary>
        /// For a form's KeyDown to see keys aimed at its child controls, the form's KeyPreview must
        /// be true. Every test below is a separate if, not else-if, so one key press can match more
        /// than one block. Each block reads either e.KeyCode, the bare key, or e.KeyData, the key
        /// together with its modifier bits.
        /// </summary>
        private void GENERATEBILLCASH_KeyDown(object sender, KeyEventArgs e)
        {
            // The rent tab gets the first branch. Any other selected tab, not only the cash bill
            // tab, falls to the else branch that drives the TWO controls.
            if (this.gunaTCCASH.SelectedTab == this.tbpCASHRENT)
            {
                // While either lookup grid on the rent tab is visible, nothing is done here.
                // Control does not fall through to the else branch, because that else belongs to
                // the outer tab test, not to this one.
                if (!this.dgvOneBillToList.Visible && !this.dgvOneMaterialList.Visible)
                {
                    // KeyCode carries no modifiers, so Shift+Enter or Ctrl+Enter also moves focus.
                    if (e.KeyCode == Keys.Return)
                    {
                        if (this.txtONECHALLANNO.Focused)
                        {
                            // Trim makes an all-space challan number count as blank. For example,
                            // "   " trims to nothing, so focus jumps straight to cmbONEOTHCHGAL
                            // and skips the controls between them in tab order. In that case
                            // SuppressKeyPress is not set.
                            if (string.IsNullOrEmpty(this.txtONECHALLANNO.Text.Trim()))
                            {
                                this.cmbONEOTHCHGAL.Focus();
                            }
                            else
                            {
                                // Suppressing the key press keeps the Enter character from also
                                // reaching the control that had focus, since focus moves on in
                                // this same handler.
                                e.SuppressKeyPress = true;
                                // The arguments mean forward, tab-stop controls only, include
                                // controls inside nested containers, and wrap from the last
                                // control back to the first.
                                this.SelectNextControl(this.ActiveControl, true, true, true, true);
                            }
                        }
                        else
                        {
                            // Every other focused control advances the same way, so Enter acts
                            // like Tab across the rent tab.
                            e.SuppressKeyPress = true;
                            this.SelectNextControl(this.ActiveControl, true, true, true, true);
                        }
                    }
                    if (e.KeyCode == Keys.Escape)
                    {
                        // OK closes the form, and Cancel returns with the form left open. Closing
                        // does not end this handler, but none of the later tests match Escape.
                        DialogResult dialogResult = MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                        if (dialogResult == DialogResult.OK)
                        {
                            base.Close();
                        }
                        if (dialogResult == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                    // KeyData keeps the modifier bits, so Alt+F1 and Ctrl+F1 only reach the
                    // main-menu forwarding below. History search only makes sense for an existing
                    // bill, so it is limited to modify mode.
                    if (e.KeyData == Keys.F1 && this.rbtnONEMODIFY.Checked)
                    {
                        // The title is stored in the helptext field and then handed to the search
                        // form through the delegate. The bill kind string passed with it is what
                        // tells this tab apart from the cash bill tab, which sends "CASH-BILL".
                        this.helptext = "Billing History Profile CASH RENT-BILL";
                        SEARCHFORM searchform = new SEARCHFORM(this);
                        // The delegate wraps the new search form's TXTPGBTYPESUBFMDATA and is
                        // invoked at once, so the data arrives before the form is shown. The
                        // search form also receives this form in its constructor.
                        GENERATEBILLCASH.delPassPGBSUBFM callBack = new GENERATEBILLCASH.delPassPGBSUBFM(searchform.TXTPGBTYPESUBFMDATA);
                        // The firm combo box is passed as a control rather than as its text, along
                        // with the session and organization fields.
                        callBack(this.helptext, "CASH RENT-BILL", this.session, this.cmbONEFIRM, this.organization);
                        // Setting Owner before Show makes the search form an owned window. It
                        // stays above this form and is minimized and closed along with it.
                        searchform.Owner = this;
                        searchform.Show();
                    }
                    if (e.KeyData == Keys.F2 && this.rbtnONEMODIFY.Checked)
                    {
                        // The print form is filled through TRIPCFTDATA before Show. Unlike the
                        // search form, it is given no Owner, so it is not tied to this form as an
                        // owned window.
                        BILLPRINTFORM billprintform = new BILLPRINTFORM();
                        GENERATEBILLCASH.delPASSDATA callBack2 = new GENERATEBILLCASH.delPASSDATA(billprintform.TRIPCFTDATA);
                        // The invoice, billed-to id and billed-to name boxes are passed as
                        // controls. So are the entry type, trip type and type combos, with the
                        // literal "CASH RENT-BILL" and the billformat field.
                        callBack2(this.txtONEINVOICENO, this.txtONEBILLTOID, this.txtONEBILLTONAME, this.cmbONEENTRYTYPE, this.cmbONETRIPTYPE, this.cmbONETYPE, "CASH RENT-BILL", this.billformat, this.session, this.cmbONEFIRM, this.organization);
                        billprintform.Show();
                    }
                    if (e.KeyData == Keys.F3 && this.rbtnONEMODIFY.Checked)
                    {
                        // Plain F3 in modify mode calls GETONEPRINT. Like F1 and F2, it needs
                        // KeyData to be exactly F3, so Shift+F3 does nothing here.
                        this.GETONEPRINT();
                    }
                    if (e.KeyData == Keys.F4)
                    {
                        // F4 has no modify-mode test, so it refocuses the challan box whatever the
                        // radio button's state. Alt+F4 never lands here, because KeyData must
                        // equal F4 alone.
                        this.txtONECHALLANNO.Focus();
                    }
                    // Within this branch the rent tab is already selected, so F6 always switches
                    // to the cash bill tab. The next key press then takes the else branch.
                    if (e.KeyData == Keys.F6 && this.gunaTCCASH.SelectedTab == this.tbpCASHRENT)
                    {
                        this.gunaTCCASH.SelectedTab = this.tbpCASHBILL;
                    }
                    // From here on, chords are forwarded to the owner. e.Alt tests only the Alt
                    // bit and KeyCode the bare key, while the full KeyData is passed on. For
                    // example, Alt+M arrives as Keys.M | Keys.Alt, and Ctrl+Alt+M also matches
                    // this block and arrives with the Control bit set.
                    if (e.Alt && e.KeyCode == Keys.M)
                    {
                        LOGIN login;
                        // The owner is cast with as. When this form has no owner, or its owner is
                        // not a LOGIN form, the shortcut is dropped with no message. Every
                        // forwarding block below follows this same pattern.
                        if ((login = (base.Owner as LOGIN)) != null)
                        {
                            login.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F)
                    {
                        LOGIN login2;
                        if ((login2 = (base.Owner as LOGIN)) != null)
                        {
                            login2.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.U)
                    {
                        LOGIN login3;
                        if ((login3 = (base.Owner as LOGIN)) != null)
                        {
                            login3.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.N)
                    {
                        LOGIN login4;
                        if ((login4 = (base.Owner as LOGIN)) != null)
                        {
                            login4.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.P)
                    {
                        LOGIN login5;
                        if ((login5 = (base.Owner as LOGIN)) != null)
                        {
                            login5.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.B)
                    {
                        LOGIN login6;
                        if ((login6 = (base.Owner as LOGIN)) != null)
                        {
                            login6.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.D)
                    {
                        LOGIN login7;
                        if ((login7 = (base.Owner as LOGIN)) != null)
                        {
                            login7.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.R)
                    {
                        LOGIN login8;
                        if ((login8 = (base.Owner as LOGIN)) != null)
                        {
                            login8.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F1)
                    {
                        LOGIN login9;
                        if ((login9 = (base.Owner as LOGIN)) != null)
                        {
                            login9.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F2)
                    {
                        LOGIN login10;
                        if ((login10 = (base.Owner as LOGIN)) != null)
                        {
                            login10.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F3)
                    {
                        LOGIN login11;
                        if ((login11 = (base.Owner as LOGIN)) != null)
                        {
                            login11.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F4)
                    {
                        LOGIN login12;
                        if ((login12 = (base.Owner as LOGIN)) != null)
                        {
                            login12.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F5)
                    {
                        LOGIN login13;
                        if ((login13 = (base.Owner as LOGIN)) != null)
                        {
                            login13.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F6)
                    {
                        LOGIN login14;
                        if ((login14 = (base.Owner as LOGIN)) != null)
                        {
                            login14.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F7)
                    {
                        LOGIN login15;
                        if ((login15 = (base.Owner as LOGIN)) != null)
                        {
                            login15.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F8)
                    {
                        LOGIN login16;
                        if ((login16 = (base.Owner as LOGIN)) != null)
                        {
                            login16.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Alt && e.KeyCode == Keys.F9)
                    {
                        LOGIN login17;
                        if ((login17 = (base.Owner as LOGIN)) != null)
                        {
                            login17.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    // Ctrl chords with F1 to F9 follow. A chord that holds both Ctrl and Alt with
                    // one of these keys matches the Alt block above and this one too. It is then
                    // forwarded twice with the same KeyData.
                    if (e.Control && e.KeyCode == Keys.F1)
                    {
                        LOGIN login18;
                        if ((login18 = (base.Owner as LOGIN)) != null)
                        {
                            login18.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F2)
                    {
                        LOGIN login19;
                        if ((login19 = (base.Owner as LOGIN)) != null)
                        {
                            login19.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F3)
                    {
                        LOGIN login20;
                        if ((login20 = (base.Owner as LOGIN)) != null)
                        {
                            login20.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F4)
                    {
                        LOGIN login21;
                        if ((login21 = (base.Owner as LOGIN)) != null)
                        {
                            login21.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F5)
                    {
                        LOGIN login22;
                        if ((login22 = (base.Owner as LOGIN)) != null)
                        {
                            login22.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F6)
                    {
                        LOGIN login23;
                        if ((login23 = (base.Owner as LOGIN)) != null)
                        {
                            login23.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F7)
                    {
                        LOGIN login24;
                        if ((login24 = (base.Owner as LOGIN)) != null)
                        {
                            login24.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F8)
                    {
                        LOGIN login25;
                        if ((login25 = (base.Owner as LOGIN)) != null)
                        {
                            login25.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.F9)
                    {
                        LOGIN login26;
                        if ((login26 = (base.Owner as LOGIN)) != null)
                        {
                            login26.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    // Keys.D1 to Keys.D9 are the digit keys on the main row. Numeric keypad digits
                    // have their own key codes and are not forwarded.
                    if (e.Control && e.KeyCode == Keys.D1)
                    {
                        LOGIN login27;
                        if ((login27 = (base.Owner as LOGIN)) != null)
                        {
                            login27.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D2)
                    {
                        LOGIN login28;
                        if ((login28 = (base.Owner as LOGIN)) != null)
                        {
                            login28.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D3)
                    {
                        LOGIN login29;
                        if ((login29 = (base.Owner as LOGIN)) != null)
                        {
                            login29.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D4)
                    {
                        LOGIN login30;
                        if ((login30 = (base.Owner as LOGIN)) != null)
                        {
                            login30.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D5)
                    {
                        LOGIN login31;
                        if ((login31 = (base.Owner as LOGIN)) != null)
                        {
                            login31.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D6)
                    {
                        LOGIN login32;
                        if ((login32 = (base.Owner as LOGIN)) != null)
                        {
                            login32.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D7)
                    {
                        LOGIN login33;
                        if ((login33 = (base.Owner as LOGIN)) != null)
                        {
                            login33.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D8)
                    {
                        LOGIN login34;
                        if ((login34 = (base.Owner as LOGIN)) != null)
                        {
                            login34.ExecuteMainShortcut(e.KeyData);
                        }
                    }
                    if (e.Control && e.KeyCode == Keys.D9)
                    {
                        LOGIN login35;
                        if ((login35 = (this.Owner as LOGIN)) == null)
                        {
                            return;
                        }
                        login35.ExecuteMainShortcut(e.KeyData);
                        return;
                    }
                }
            }
            else if (!this.dgvTwoBillToList.Visible && !this.dgvTwoMaterialList.Visible && !this.dgvTwoVehOwnerList.Visible && !this.dgvTwoFromLocation.Visible && !this.dgvTwoToLocation.Visible)
            {
                // This branch serves any tab other than the rent tab, and it stays idle while any
                // of its five lookup grids is visible. Enter works as on the rent tab: KeyCode
                // ignores modifiers, and each press moves to the next tab-stop control, wrapping
                // at the end.
                if (e.KeyCode == Keys.Return)
                {
                    if (this.txtTWOCHALLANNO.Focused)
                    {
                        // A blank or all-space challan number sends focus to cmbTWOOTHCHGAL
                        // without suppressing the key press. A filled one moves on to the next
                        // control.
                        if (string.IsNullOrEmpty(this.txtTWOCHALLANNO.Text.Trim()))
                        {
                            this.cmbTWOOTHCHGAL.Focus();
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
                        this.SelectNextControl(this.ActiveControl, true, true, true, true);
                    }
                }
                // This is the same close prompt as on the rent tab, and Cancel returns at once.
                if (e.KeyCode == Keys.Escape)
                {
                    DialogResult dialogResult2 = MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                    if (dialogResult2 == DialogResult.OK)
                    {
                        base.Close();
                    }
                    if (dialogResult2 == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                // Plain F1 in cash bill modify mode opens the search form with this tab's title,
                // the "CASH-BILL" kind and cmbTWOFIRM. Shift, Ctrl or Alt with F1 makes KeyData
                // unequal to F1, so the search is skipped.
                if (e.KeyData == Keys.F1 && this.rbtnTWOMODIFY.Checked)
                {
                    this.helptext = "Billing History Profile CASH-BILL";
                    SEARCHFORM searchform2 = new SEARCHFORM(this);
                    GENERATEBILLCASH.delPassPGBSUBFM callBack3 = new GENERATEBILLCASH.delPassPGBSUBFM(searchform2.TXTPGBTYPESUBFMDATA);
                    callBack3(this.helptext, "CASH-BILL", this.session, this.cmbTWOFIRM, this.organization);
                    // The owner is set after the data is delivered and before Show, as on the rent
                    // tab.
                    searchform2.Owner = this;
                    searchform2.Show();
                }
                if (e.KeyData == Keys.F2 && this.rbtnTWOMODIFY.Checked)
                {
                    // The print form receives the TWO controls and the "CASH-BILL" kind. The
                    // billformat and session fields are shared by both tabs.
                    BILLPRINTFORM billprintform2 = new BILLPRINTFORM();
                    GENERATEBILLCASH.delPASSDATA callBack4 = new GENERATEBILLCASH.delPASSDATA(billprintform2.TRIPCFTDATA);
                    callBack4(this.txtTWOINVOICENO, this.txtTWOBILLTOID, this.txtTWOBILLTONAME, this.cmbTWOENTRYTYPE, this.cmbTWOTRIPTYPE, this.cmbTWOTYPE, "CASH-BILL", this.billformat, this.session, this.cmbTWOFIRM, this.organization);
                    billprintform2.Show();
                }
                if (e.KeyData == Keys.F3 && this.rbtnTWOMODIFY.Checked)
                {
                    // F3 calls GETTWOPRINT, and only in modify mode.
                    this.GETTWOPRINT();
                }
                if (e.KeyData == Keys.F4)
                {
                    // F4 refocuses txtTWOCHALLANNO regardless of the modify radio button.
                    this.txtTWOCHALLANNO.Focus();
                }
                // Here the tab test matters, because this branch also runs for any tab other than
                // the two named ones. F6 switches back to the rent tab only from the cash bill
                // tab; on any other tab it does nothing.
                if (e.KeyData == Keys.F6 && this.gunaTCCASH.SelectedTab == this.tbpCASHBILL)
                {
                    this.gunaTCCASH.SelectedTab = this.tbpCASHRENT;
                }
                // Alt chords are forwarded exactly as on the rent tab, so the owner's shortcuts
                // work from either tab as long as no lookup grid is open.
                if (e.Alt && e.KeyCode == Keys.M)
                {
                    LOGIN login36;
                    if ((login36 = (base.Owner as LOGIN)) != null)
                    {
                        login36.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.F)
                {
                    LOGIN login37;
                    if ((login37 = (base.Owner as LOGIN)) != null)
                    {
                        login37.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.U)
                {
                    LOGIN login38;
                    if ((login38 = (base.Owner as LOGIN)) != null)
                    {
                        login38.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.N)
                {
                    LOGIN login39;
                    if ((login39 = (base.Owner as LOGIN)) != null)
                    {
                        login39.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.P)
                {
                    LOGIN login40;
                    if ((login40 = (base.Owner as LOGIN)) != null)
                    {
                        login40.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.B)
                {
                    LOGIN login41;
                    if ((login41 = (base.Owner as LOGIN)) != null)
                    {
                        login41.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.D)
                {
                    LOGIN login42;
                    if ((login42 = (base.Owner as LOGIN)) != null)
                    {
                        login42.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.R)
                {
                    LOGIN login43;
                    if ((login43 = (base.Owner as LOGIN)) != null)
                    {
                        login43.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.F1)
                {
                    LOGIN login44;
                    if ((login44 = (base.Owner as LOGIN)) != null)
                    {
                        login44.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.F2)
                {
                    LOGIN login45;
                    if ((login45 = (base.Owner as LOGIN)) != null)
                    {
                        login45.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.F3)
                {
                    LOGIN login46;
                    if ((login46 = (base.Owner as LOGIN)) != null)
                    {
                        login46.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.F4)
                {
                    LOGIN login47;
                    if ((login47 = (base.Owner as LOGIN)) != null)
                    {
                        login47.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.F5)
                {
                    LOGIN login48;
                    if ((login48 = (base.Owner as LOGIN)) != null)
                    {
                        login48.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.F6)
                {
                    LOGIN login49;
                    if ((login49 = (base.Owner as LOGIN)) != null)
                    {
                        login49.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.F7)
                {
                    LOGIN login50;
                    if ((login50 = (base.Owner as LOGIN)) != null)
                    {
                        login50.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.F8)
                {
                    LOGIN login51;
                    if ((login51 = (base.Owner as LOGIN)) != null)
                    {
                        login51.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Alt && e.KeyCode == Keys.F9)
                {
                    LOGIN login52;
                    if ((login52 = (base.Owner as LOGIN)) != null)
                    {
                        login52.ExecuteMainShortcut(e.KeyData);
                    }
                }
                // Ctrl with F1 to F9 is forwarded the same way. A Ctrl+Alt chord reaches the owner
                // once from the Alt blocks and again from these.
                if (e.Control && e.KeyCode == Keys.F1)
                {
                    LOGIN login53;
                    if ((login53 = (base.Owner as LOGIN)) != null)
                    {
                        login53.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.F2)
                {
                    LOGIN login54;
                    if ((login54 = (base.Owner as LOGIN)) != null)
                    {
                        login54.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.F3)
                {
                    LOGIN login55;
                    if ((login55 = (base.Owner as LOGIN)) != null)
                    {
                        login55.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.F4)
                {
                    LOGIN login56;
                    if ((login56 = (base.Owner as LOGIN)) != null)
                    {
                        login56.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.F5)
                {
                    LOGIN login57;
                    if ((login57 = (base.Owner as LOGIN)) != null)
                    {
                        login57.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.F6)
                {
                    LOGIN login58;
                    if ((login58 = (base.Owner as LOGIN)) != null)
                    {
                        login58.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.F7)
                {
                    LOGIN login59;
                    if ((login59 = (base.Owner as LOGIN)) != null)
                    {
                        login59.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.F8)
                {
                    LOGIN login60;
                    if ((login60 = (base.Owner as LOGIN)) != null)
                    {
                        login60.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.F9)
                {
                    LOGIN login61;
                    if ((login61 = (base.Owner as LOGIN)) != null)
                    {
                        login61.ExecuteMainShortcut(e.KeyData);
                    }
                }
                // Main-row digits with Ctrl are forwarded too, but keypad digits are not.
                if (e.Control && e.KeyCode == Keys.D1)
                {
                    LOGIN login62;
                    if ((login62 = (base.Owner as LOGIN)) != null)
                    {
                        login62.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.D2)
                {
                    LOGIN login63;
                    if ((login63 = (base.Owner as LOGIN)) != null)
                    {
                        login63.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.D3)
                {
                    LOGIN login64;
                    if ((login64 = (base.Owner as LOGIN)) != null)
                    {
                        login64.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.D4)
                {
                    LOGIN login65;
                    if ((login65 = (base.Owner as LOGIN)) != null)
                    {
                        login65.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.D5)
                {
                    LOGIN login66;
                    if ((login66 = (base.Owner as LOGIN)) != null)
                    {
                        login66.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.D6)
                {
                    LOGIN login67;
                    if ((login67 = (base.Owner as LOGIN)) != null)
                    {
                        login67.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.D7)
                {
                    LOGIN login68;
                    if ((login68 = (base.Owner as LOGIN)) != null)
                    {
                        login68.ExecuteMainShortcut(e.KeyData);
                    }
                }
                if (e.Control && e.KeyCode == Keys.D8)
                {
                    LOGIN login69;
                    if ((login69 = (base.Owner as LOGIN)) != null)
                    {
                        login69.ExecuteMainShortcut(e.KeyData);
                    }
                }
                // The final block returns after forwarding. With no LOGIN owner, it leaves the
                // handler the same way by falling out of it.
                if (e.Control && e.KeyCode == Keys.D9)
                {
                    LOGIN login70;
                    if ((login70 = (this.Owner as LOGIN)) != null)
                    {
                        login70.ExecuteMainShortcut(e.KeyData);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// This checks whether the rent-tab invoice number is already used within the same session,
        /// sub-firm and firm. The check is scoped, so the same number may exist under another firm
        /// or session. A failure is shown and answered "ERROR", which the save takes as no free
        /// number.
        /// </summary>
        private string INVOICEEXISTONE()
        {
            try
            {
                // Each call replaces the shared cmd field with a new command bound to the shared
                // con, so parameters from an earlier check never carry over. After return, cmd
                // still holds this command.
                this.cmd = new SqlCommand("SP_INVOICEEXIST", this.con);
                this.cmd.CommandType = CommandType.StoredProcedure;
                // AddWithValue infers each parameter's type from its .NET value, so the action,
                // invoice number and sub-firm all go as strings. Trimming keeps leading and
                // trailing spaces out of the lookup.
                this.cmd.Parameters.AddWithValue("@Action", "1");
                this.cmd.Parameters.AddWithValue("@TH_No", this.txtONEINVOICENO.Text.Trim());
                this.cmd.Parameters.AddWithValue("@Session", this.session);
                this.cmd.Parameters.AddWithValue("@SubFirm", this.cmbONEFIRM.Text.Trim());
                this.cmd.Parameters.AddWithValue("@Firm", this.organization);
                // An output string parameter needs a size before it can be executed. Here 50
                // characters is the most the answer can carry back.
                this.cmd.Parameters.Add("@result", SqlDbType.VarChar, 50);
                this.cmd.Parameters["@result"].Direction = ParameterDirection.Output;
                // The connection is opened just for this query and closed straight after it.
                // Output parameters are filled once ExecuteNonQuery returns, so the value is still
                // there after Close.
                this.con.Open();
                this.cmd.ExecuteNonQuery();
                this.con.Close();
                // The caller gets the procedure's answer as text. The string "ERROR" from the
                // catch blocks is the only value this method produces itself.
                return this.cmd.Parameters["@result"].Value.ToString();
            }
            catch (SqlException ex)
            {
                // SqlException must be caught before Exception, as C# requires for the more
                // specific type. Both handlers show the full exception text, stack trace included,
                // and answer ERROR.
                MessageBox.Show(ex.ToString());
                return "ERROR";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return "ERROR";
            }
            finally
            {
                // The finally block closes con on every path, including after a failed Open or
                // ExecuteNonQuery. Close on an already closed SqlConnection does nothing, so
                // repeating it after the close in try raises no error.
                this.con.Close();
            }
        }

        /// <summary>
        /// This checks the billed-to ledger id by id alone, with no session or firm filter, unlike
        /// the invoice check. A failure is shown and answered "ERROR", which the save refuses.
        /// </summary>
        private string BILLTOEXISTONE()
        {
            try
            {
                // Like the invoice check, this one rebuilds cmd on the shared con, so the two
                // checks must not run at the same time.
                this.cmd = new SqlCommand("SP_LEDGER_EXIST", this.con);
                this.cmd.CommandType = CommandType.StoredProcedure;
                this.cmd.Parameters.AddWithValue("@Action", "1");
                // Only @Action and the trimmed id from txtONEBILLTOID are sent; the billed-to name
                // box is not read.
                this.cmd.Parameters.AddWithValue("@LedgerId", this.txtONEBILLTOID.Text.Trim());
                // The output parameter is sized as in the invoice check.
                this.cmd.Parameters.Add("@result", SqlDbType.VarChar, 50);
                this.cmd.Parameters["@result"].Direction = ParameterDirection.Output;
                this.con.Open();
                this.cmd.ExecuteNonQuery();
                this.con.Close();
                // The output value is read after Close, since it stays on the command object.
                return this.cmd.Parameters["@result"].Value.ToString();
            }
            catch (SqlException ex)
            {
                // Any exception, from SQL Server or from elsewhere, ends as a message box and the
                // string ERROR.
                MessageBox.Show(ex.ToString());
                return "ERROR";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return "ERROR";
            }
            finally
            {
                // Closing in finally covers the case where Open succeeded but the query threw.
                this.con.Close();
            }
        }

        private string INVOICEEXISTTWO()
        {
            try
            {
                // This replaces the shared cmd, as the other checks do.
                this.cmd = new SqlCommand("SP_INVOICEEXIST", this.con);
                this.cmd.CommandType = CommandType.StoredProcedure;
                this.cmd.Parameters.AddWithValue("@Action", "1");
                this.cmd.Parameters.AddWithValue("@TH_No", this.txtTWOINVOICENO.Text.Trim());
                this.cmd.Parameters.AddWithValue("@Session", this.session);
                // The sub-firm comes from this tab's own firm combo, so the two tabs can check
                // against different sub-firms under the same session.
                this.cmd.Parameters.AddWithValue("@SubFirm", this.cmbTWOFIRM.Text.Trim());
                this.cmd.Parameters.AddWithValue("@Firm", this.organization);
                this.cmd.Parameters.Add("@result", SqlDbType.VarChar, 50);
                this.cmd.Parameters["@result"].Direction = ParameterDirection.Output;
                this.con.Open();
                // Open, run and close wrap just this query, and the output is read afterwards.
                this.cmd.ExecuteNonQuery();
                this.con.Close();
                return this.cmd.Parameters["@result"].Value.ToString();
            }
            catch (SqlException ex)
            {
                // This gives the same error answer as the rent-tab check.
                MessageBox.Show(ex.ToString());
                return "ERROR";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return "ERROR";
            }
            finally
            {
                // The finally block closes con again, whatever happened above.
                this.con.Close();
            }
        }

        /// <summary>
        /// This is the ledger check for the cash bill tab. As on the rent tab, a failure is shown
        /// and answered "ERROR".
        /// </summary>
        private string BILLTOEXISTTWO()
        {
            try
            {
                // The command setup matches the rent-tab ledger check; only the id box differs.
                this.cmd = new SqlCommand("SP_LEDGER_EXIST", this.con);
                this.cmd.CommandType = CommandType.StoredProcedure;
                this.cmd.Parameters.AddWithValue("@Action", "1");
                // The trimmed txtTWOBILLTOID text is the only value sent besides @Action.
                this.cmd.Parameters.AddWithValue("@LedgerId", this.txtTWOBILLTOID.Text.Trim());
                this.cmd.Parameters.Add("@result", SqlDbType.VarChar, 50);
                this.cmd.Parameters["@result"].Direction = ParameterDirection.Output;
                this.con.Open();
                this.cmd.ExecuteNonQuery();
                this.con.Close();
                // Returns the procedure's output as text after the connection is closed.
                return this.cmd.Parameters["@result"].Value.ToString();
            }
            catch (SqlException ex)
            {
                // A database failure is shown and answered with ERROR, as in the other three
                // checks.
                MessageBox.Show(ex.ToString());
                return "ERROR";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return "ERROR";
            }
            finally
            {
                // The finally block runs after the return value in try has been computed, leaving
                // con closed for the next check.
                this.con.Close();
            }
        }
    }
}
