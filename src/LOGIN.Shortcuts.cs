/*
 * Keyboard shortcuts for the main window: ExecuteMainShortcut turns an Alt or Ctrl key combination
 * into opening, or re-focusing, one child form owned by this LOGIN form. It acts only when the
 * field mfctrlexec holds "Y", and each combination also needs its matching menu item to have a
 * shortcut assigned. Each child form lives in a field of this class that is reused while it is
 * alive and recreated once it is null or disposed. Many forms first receive passuid, pwd and
 * gettype through their DATA method. Ctrl+6 reads PCSNP_DEFAULTFORM through da and con to choose
 * between two purchase entry forms.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class LOGIN : Form
    {
        /// <summary>
        /// Handles a key value that combines one key code with a modifier flag, such as Keys.M |
        /// Keys.Alt. The tests are separate ifs rather than an else-if chain, but every combination
        /// below is different, so at most one branch runs for a given key. A key with no matching
        /// branch, or a branch whose menu item has no shortcut, leaves every form as it was.
        /// </summary>
        public void ExecuteMainShortcut(Keys key)
        {
            // String.Equals is ordinal and case-sensitive here, so any value other than exactly
            // "Y", including "y", disables every shortcut below.
            if (mfctrlexec.Equals("Y"))
            {
                // Alt+M opens COMPANYMODIFICATION. The second condition checks only that the menu
                // item's ShortcutKeys is not Keys.None, not that it equals key. Setting a menu
                // item's ShortcutKeys to Keys.None therefore disables the matching keyboard path
                // here too. This pattern repeats for every branch.
                if (key == (Keys.M | Keys.Alt) && cOMPANYMODIFICATIONToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    // A form closed by the user is disposed but its field still holds the object,
                    // so IsDisposed is tested along with null before reuse. Without it,
                    // BringFormToFront would be handed a dead form.
                    if (cOMPANYMODIFICATION == null || cOMPANYMODIFICATION.IsDisposed)
                    {
                        cOMPANYMODIFICATION = new COMPANYMODIFICATION();
                        // Owner is set before OpenChildForm, so the new form is already tied to
                        // this window when it is shown.
                        cOMPANYMODIFICATION.Owner = this;
                        OpenChildForm(cOMPANYMODIFICATION);
                        // Called only after OpenChildForm, so the open-forms menu already includes
                        // the new instance. The re-focus path below leaves that menu unchanged
                        // because no form was added.
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        // The form is already alive, so no second instance is created. The
                        // existing one is only brought forward, and whatever the user typed into
                        // it is kept.
                        BringFormToFront(cOMPANYMODIFICATION);
                    }
                }

                // Alt+F opens CREATEFIRM. Like the previous branch, it passes no user data to the
                // form.
                if (key == (Keys.F | Keys.Alt) && cREATEFIRMToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (cREATEFIRM == null || cREATEFIRM.IsDisposed)
                    {
                        cREATEFIRM = new CREATEFIRM();
                        cREATEFIRM.Owner = this;
                        OpenChildForm(cREATEFIRM);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(cREATEFIRM);
                    }
                }
                // Alt+U opens CREATEUSER, stored in the cREATEUSER field.
                if (key == (Keys.U | Keys.Alt) && cREATEUSERToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (cREATEUSER == null || cREATEUSER.IsDisposed)
                    {
                        cREATEUSER = new CREATEUSER();
                        cREATEUSER.Owner = this;
                        OpenChildForm(cREATEUSER);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(cREATEUSER);
                    }
                }

                // Alt+N, gated by uSERPERMISSIONToolStripMenuItem, opens USERPERMISSION.
                if (key == (Keys.N | Keys.Alt) && uSERPERMISSIONToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (uSERPERMISSION == null || uSERPERMISSION.IsDisposed)
                    {
                        uSERPERMISSION = new USERPERMISSION();
                        uSERPERMISSION.Owner = this;
                        OpenChildForm(uSERPERMISSION);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(uSERPERMISSION);
                    }
                }
                // Alt+P opens CHANGEPASSWORD, the first branch here that hands the form passuid,
                // pwd and gettype.
                if (key == (Keys.P | Keys.Alt) && cHANGEPASSWORDToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (cHANGEPASSWORD == null || cHANGEPASSWORD.IsDisposed)
                    {
                        cHANGEPASSWORD = new CHANGEPASSWORD();
                        // A delPASSCP delegate is built over the new form's DATA method and
                        // invoked at once with the three values held by this form. This happens
                        // before Owner and OpenChildForm, so the form has the values before it is
                        // displayed. On the re-focus path DATA is not called again, so an existing
                        // form keeps the values it got at creation.
                        new delPASSCP(cHANGEPASSWORD.DATA)(passuid, pwd, gettype);
                        cHANGEPASSWORD.Owner = this;
                        OpenChildForm(cHANGEPASSWORD);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(cHANGEPASSWORD);
                    }
                }

                // Alt+B opens DATABASEBACKUP, which receives no user data.
                if (key == (Keys.B | Keys.Alt) && dATABASEBACKUPToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (dATABASEBACKUP == null || dATABASEBACKUP.IsDisposed)
                    {
                        dATABASEBACKUP = new DATABASEBACKUP();
                        dATABASEBACKUP.Owner = this;
                        OpenChildForm(dATABASEBACKUP);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(dATABASEBACKUP);
                    }
                }
                // Alt+D opens DEFAULTFORM.
                if (key == (Keys.D | Keys.Alt) && dEFAULTFORMToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (dEFAULTFORM == null || dEFAULTFORM.IsDisposed)
                    {
                        dEFAULTFORM = new DEFAULTFORM();
                        dEFAULTFORM.Owner = this;
                        OpenChildForm(dEFAULTFORM);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(dEFAULTFORM);
                    }
                }
                // Alt+R is gated by rEFERENCESETUPToolStripMenuItem but creates a TRANSACTIONTYPE
                // form stored in tRANSACTIONTYPE. The gating menu item and the form type differ,
                // so changing one does not change the other.
                if (key == (Keys.R | Keys.Alt) && rEFERENCESETUPToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (tRANSACTIONTYPE == null || tRANSACTIONTYPE.IsDisposed)
                    {
                        tRANSACTIONTYPE = new TRANSACTIONTYPE();
                        tRANSACTIONTYPE.Owner = this;
                        OpenChildForm(tRANSACTIONTYPE);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(tRANSACTIONTYPE);
                    }
                }

                // Alt+F1 is gated by cREATEPARTICULARLOCATIONToolStripMenuItem and creates a
                // CREATEMATERIALLOCATION instance held in the field cREATEMATERIAL.
                if (key == (Keys.F1 | Keys.Alt) && cREATEPARTICULARLOCATIONToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (cREATEMATERIAL == null || cREATEMATERIAL.IsDisposed)
                    {
                        cREATEMATERIAL = new CREATEMATERIALLOCATION();
                        cREATEMATERIAL.Owner = this;
                        OpenChildForm(cREATEMATERIAL);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(cREATEMATERIAL);
                    }
                }
                // Alt+F2 is gated by cREATEPRODUCTToolStripMenuItem and opens PARTICULARMASTER.
                if (key == (Keys.F2 | Keys.Alt) && cREATEPRODUCTToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (pARTICULARMASTER == null || pARTICULARMASTER.IsDisposed)
                    {
                        pARTICULARMASTER = new PARTICULARMASTER();
                        pARTICULARMASTER.Owner = this;
                        OpenChildForm(pARTICULARMASTER);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(pARTICULARMASTER);
                    }
                }
                // Alt+F3 opens CREATEROUTE.
                if (key == (Keys.F3 | Keys.Alt) && cREATEROUTEToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (cREATEROUTE == null || cREATEROUTE.IsDisposed)
                    {
                        cREATEROUTE = new CREATEROUTE();
                        cREATEROUTE.Owner = this;
                        OpenChildForm(cREATEROUTE);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(cREATEROUTE);
                    }
                }
                // Alt+F4 opens VEHICLEMASTER when its menu item has a shortcut. The form receives
                // no user data.
                if (key == (Keys.F4 | Keys.Alt) && vEHICLEMASTERToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (vEHICLEMASTER == null || vEHICLEMASTER.IsDisposed)
                    {
                        vEHICLEMASTER = new VEHICLEMASTER();
                        vEHICLEMASTER.Owner = this;
                        OpenChildForm(vEHICLEMASTER);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(vEHICLEMASTER);
                    }
                }
                // Alt+F5 opens PARTYMASTER. From this branch through Alt+F9, each new form gets
                // passuid, pwd and gettype through DATA first.
                if (key == (Keys.F5 | Keys.Alt) && pARTYMASTERToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (pARTYMASTER == null || pARTYMASTER.IsDisposed)
                    {
                        pARTYMASTER = new PARTYMASTER();
                        // Same hand-off as the password form: the values go in before the form is
                        // owned and shown.
                        new delPASSCP(pARTYMASTER.DATA)(passuid, pwd, gettype);
                        pARTYMASTER.Owner = this;
                        OpenChildForm(pARTYMASTER);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(pARTYMASTER);
                    }
                }
                // Alt+F6 opens EMPLOYEEMASTER with the user data passed in first.
                if (key == (Keys.F6 | Keys.Alt) && eMPLOYEEMASTERToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (eMPLOYEEMASTER == null || eMPLOYEEMASTER.IsDisposed)
                    {
                        eMPLOYEEMASTER = new EMPLOYEEMASTER();
                        new delPASSCP(eMPLOYEEMASTER.DATA)(passuid, pwd, gettype);
                        eMPLOYEEMASTER.Owner = this;
                        OpenChildForm(eMPLOYEEMASTER);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(eMPLOYEEMASTER);
                    }
                }
                // Alt+F7 opens BANKMASTER.
                if (key == (Keys.F7 | Keys.Alt) && bANKMASTERToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (bANKMASTER == null || bANKMASTER.IsDisposed)
                    {
                        bANKMASTER = new BANKMASTER();
                        new delPASSCP(bANKMASTER.DATA)(passuid, pwd, gettype);
                        bANKMASTER.Owner = this;
                        OpenChildForm(bANKMASTER);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(bANKMASTER);
                    }
                }
                // Alt+F8 opens DAYBOOKHEADMASTER.
                if (key == (Keys.F8 | Keys.Alt) && dAYBOOKHEADMASTERToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (dAYBOOKHEADMASTER == null || dAYBOOKHEADMASTER.IsDisposed)
                    {
                        dAYBOOKHEADMASTER = new DAYBOOKHEADMASTER();
                        new delPASSCP(dAYBOOKHEADMASTER.DATA)(passuid, pwd, gettype);
                        dAYBOOKHEADMASTER.Owner = this;
                        OpenChildForm(dAYBOOKHEADMASTER);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(dAYBOOKHEADMASTER);
                    }
                }
                // Alt+F9 opens OTHERMASTER, the last Alt-based shortcut. The Ctrl-based ones
                // follow.
                if (key == (Keys.F9 | Keys.Alt) && oTHERMASTERToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (oTHERMASTER == null || oTHERMASTER.IsDisposed)
                    {
                        oTHERMASTER = new OTHERMASTER();
                        new delPASSCP(oTHERMASTER.DATA)(passuid, pwd, gettype);
                        oTHERMASTER.Owner = this;
                        OpenChildForm(oTHERMASTER);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(oTHERMASTER);
                    }
                }



                // Ctrl+F1 opens MATERIALALLOTMENT. Ctrl+F1 and Alt+F1 are different Keys values
                // because the modifier flag is part of the comparison.
                if (key == (Keys.F1 | Keys.Control) && mATERIALALLOTMENTToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (mATERIALALLOTMENT == null || mATERIALALLOTMENT.IsDisposed)
                    {
                        mATERIALALLOTMENT = new MATERIALALLOTMENT();
                        new delPASSCP(mATERIALALLOTMENT.DATA)(passuid, pwd, gettype);
                        mATERIALALLOTMENT.Owner = this;
                        OpenChildForm(mATERIALALLOTMENT);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(mATERIALALLOTMENT);
                    }
                }
                // Ctrl+F2 is gated by pCFIFFOCFICENTRYToolStripMenuItem and opens
                // PCFIFFCOFCIENTRY. The two names are spelled differently and must be kept as they
                // stand.
                if (key == (Keys.F2 | Keys.Control) && pCFIFFOCFICENTRYToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (pCFIFFCOFCIENTRY == null || pCFIFFCOFCIENTRY.IsDisposed)
                    {
                        pCFIFFCOFCIENTRY = new PCFIFFCOFCIENTRY();
                        new delPASSCP(pCFIFFCOFCIENTRY.DATA)(passuid, pwd, gettype);
                        pCFIFFCOFCIENTRY.Owner = this;
                        OpenChildForm(pCFIFFCOFCIENTRY);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(pCFIFFCOFCIENTRY);
                    }
                }
                // Ctrl+F3 opens RRENTRY with user data.
                if (key == (Keys.F3 | Keys.Control) && rRENTRYToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (rRENTRY == null || rRENTRY.IsDisposed)
                    {
                        rRENTRY = new RRENTRY();
                        new delPASSCP(rRENTRY.DATA)(passuid, pwd, gettype);
                        rRENTRY.Owner = this;
                        OpenChildForm(rRENTRY);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(rRENTRY);
                    }
                }
                // Ctrl+F4 is gated by rRGODOWNDIRECTENTRYToolStripMenuItem and creates
                // RRGODOWNDIRECTOTHERENTRY.
                if (key == (Keys.F4 | Keys.Control) && rRGODOWNDIRECTENTRYToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (rRGODOWNDIRECTOTHERENTRY == null || rRGODOWNDIRECTOTHERENTRY.IsDisposed)
                    {
                        rRGODOWNDIRECTOTHERENTRY = new RRGODOWNDIRECTOTHERENTRY();
                        new delPASSCP(rRGODOWNDIRECTOTHERENTRY.DATA)(passuid, pwd, gettype);
                        rRGODOWNDIRECTOTHERENTRY.Owner = this;
                        OpenChildForm(rRGODOWNDIRECTOTHERENTRY);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(rRGODOWNDIRECTOTHERENTRY);
                    }
                }
                // Ctrl+F5 is gated by rREXPENSESENTRYToolStripMenuItem and opens RREXPENSES.
                if (key == (Keys.F5 | Keys.Control) && rREXPENSESENTRYToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (rREXPENSES == null || rREXPENSES.IsDisposed)
                    {
                        rREXPENSES = new RREXPENSES();
                        new delPASSCP(rREXPENSES.DATA)(passuid, pwd, gettype);
                        rREXPENSES.Owner = this;
                        OpenChildForm(rREXPENSES);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(rREXPENSES);
                    }
                }
                // Ctrl+F6 opens SUBMITCHALLAN, one of the Ctrl forms that is not given passuid,
                // pwd and gettype.
                if (key == (Keys.F6 | Keys.Control) && sUBMITCHALLANToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (sUBMITCHALLAN == null || sUBMITCHALLAN.IsDisposed)
                    {
                        sUBMITCHALLAN = new SUBMITCHALLAN();
                        sUBMITCHALLAN.Owner = this;
                        OpenChildForm(sUBMITCHALLAN);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(sUBMITCHALLAN);
                    }
                }
                // Ctrl+F7 opens GENERATEBILLRACK. The four bill forms from here through Ctrl+1
                // follow the same create-or-focus pattern with DATA.
                if (key == (Keys.F7 | Keys.Control) && gENERATEBILLRACKToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (gENERATEBILLRACK == null || gENERATEBILLRACK.IsDisposed)
                    {
                        gENERATEBILLRACK = new GENERATEBILLRACK();
                        new delPASSCP(gENERATEBILLRACK.DATA)(passuid, pwd, gettype);
                        gENERATEBILLRACK.Owner = this;
                        OpenChildForm(gENERATEBILLRACK);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(gENERATEBILLRACK);
                    }
                }
                // Ctrl+F8 opens GENERATEBILLPCF.
                if (key == (Keys.F8 | Keys.Control) && gENERATEBILLPCFToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (gENERATEBILLPCF == null || gENERATEBILLPCF.IsDisposed)
                    {
                        gENERATEBILLPCF = new GENERATEBILLPCF();
                        new delPASSCP(gENERATEBILLPCF.DATA)(passuid, pwd, gettype);
                        gENERATEBILLPCF.Owner = this;
                        OpenChildForm(gENERATEBILLPCF);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(gENERATEBILLPCF);
                    }
                }
                // Ctrl+F9 opens GENERATEBILLIFFCO.
                if (key == (Keys.F9 | Keys.Control) && gENERATEBILLIFFCOToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (gENERATEBILLIFFCO == null || gENERATEBILLIFFCO.IsDisposed)
                    {
                        gENERATEBILLIFFCO = new GENERATEBILLIFFCO();
                        new delPASSCP(gENERATEBILLIFFCO.DATA)(passuid, pwd, gettype);
                        gENERATEBILLIFFCO.Owner = this;
                        OpenChildForm(gENERATEBILLIFFCO);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(gENERATEBILLIFFCO);
                    }
                }
                // Keys.D1 through Keys.D9 are the digit keys on the main keyboard row, not the
                // numeric keypad. So Ctrl+1 opens GENERATEBILLFCI, while Ctrl with keypad 1
                // matches nothing.
                if (key == (Keys.D1 | Keys.Control) && gENERATEBILLFCIToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (gENERATEBILLFCI == null || gENERATEBILLFCI.IsDisposed)
                    {
                        gENERATEBILLFCI = new GENERATEBILLFCI();
                        new delPASSCP(gENERATEBILLFCI.DATA)(passuid, pwd, gettype);
                        gENERATEBILLFCI.Owner = this;
                        OpenChildForm(gENERATEBILLFCI);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(gENERATEBILLFCI);
                    }
                }
                // Ctrl+2 opens GENERATEBILLCASH.
                if (key == (Keys.D2 | Keys.Control) && gENERATEBILLCASHToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (gENERATEBILLCASH == null || gENERATEBILLCASH.IsDisposed)
                    {
                        gENERATEBILLCASH = new GENERATEBILLCASH();
                        new delPASSCP(gENERATEBILLCASH.DATA)(passuid, pwd, gettype);
                        gENERATEBILLCASH.Owner = this;
                        OpenChildForm(gENERATEBILLCASH);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(gENERATEBILLCASH);
                    }
                }
                // Ctrl+3 opens GENERALENTRY.
                if (key == (Keys.D3 | Keys.Control) && gENERALENTRYToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (gENERALENTRY == null || gENERALENTRY.IsDisposed)
                    {
                        gENERALENTRY = new GENERALENTRY();
                        new delPASSCP(gENERALENTRY.DATA)(passuid, pwd, gettype);
                        gENERALENTRY.Owner = this;
                        OpenChildForm(gENERALENTRY);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(gENERALENTRY);
                    }
                }
                // Ctrl+4 is gated by vEHICLEMAINTENANCEToolStripMenuItem and creates
                // VEHICLEMAINTENANCETWO.
                if (key == (Keys.D4 | Keys.Control) && vEHICLEMAINTENANCEToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (vEHICLEMAINTENANCETWO == null || vEHICLEMAINTENANCETWO.IsDisposed)
                    {
                        vEHICLEMAINTENANCETWO = new VEHICLEMAINTENANCETWO();
                        new delPASSCP(vEHICLEMAINTENANCETWO.DATA)(passuid, pwd, gettype);
                        vEHICLEMAINTENANCETWO.Owner = this;
                        OpenChildForm(vEHICLEMAINTENANCETWO);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(vEHICLEMAINTENANCETWO);
                    }
                }
                // Ctrl+5 opens VEHICLEPAYMENTENTRYRACK.
                if (key == (Keys.D5 | Keys.Control) && vEHICLEPAYMENTENTRYRACKToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (vEHICLEPAYMENTENTRYRACK == null || vEHICLEPAYMENTENTRYRACK.IsDisposed)
                    {
                        vEHICLEPAYMENTENTRYRACK = new VEHICLEPAYMENTENTRYRACK();
                        new delPASSCP(vEHICLEPAYMENTENTRYRACK.DATA)(passuid, pwd, gettype);
                        vEHICLEPAYMENTENTRYRACK.Owner = this;
                        OpenChildForm(vEHICLEPAYMENTENTRYRACK);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(vEHICLEPAYMENTENTRYRACK);
                    }
                }
                // Ctrl+6 is the only branch that queries the database before choosing which form
                // to open. The query runs on every press, even when a purchase form is already
                // open.
                if (key == (Keys.D6 | Keys.Control) && pURCHASEENTRYToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    // The form type is sent as a parameter rather than joined into the SQL text,
                    // so its value cannot change the statement.
                    string qr = "select FormName from PCSNP_DEFAULTFORM where FormType=@FormType";
                    // da and dsDEFFORM are fields of this class, and this branch replaces them on
                    // each press. Any other code reading them afterwards sees this query's result.
                    // SqlDataAdapter.Fill opens con itself if it is closed and returns it to that
                    // state afterwards.
                    da = new SqlDataAdapter(qr, con);
                    da.SelectCommand.Parameters.AddWithValue("@FormType", "PURCHASE ENTRY");
                    dsDEFFORM = new DataSet();
                    // Fill is not wrapped in a try block here, so a connection or query error
                    // passes up to whoever called ExecuteMainShortcut.
                    da.Fill(dsDEFFORM, "PCSNP_DEFAULTFORM");
                    // Zero rows means no default has been stored for "PURCHASE ENTRY". If several
                    // rows match, only the first is used.
                    if (dsDEFFORM.Tables["PCSNP_DEFAULTFORM"].Rows.Count > 0)
                    {
                        // A database NULL in FormName becomes an empty string through ToString.
                        // That does not equal "PURCHASEENTRYTWO", so the first form opens.
                        defformname = dsDEFFORM.Tables["PCSNP_DEFAULTFORM"].Rows[0]["FormName"].ToString();
                    }
                    else
                    {
                        // Without a stored default, PURCHASEENTRYONE is chosen.
                        defformname = "PURCHASEENTRYONE";
                    }
                    // The comparison is exact and case-sensitive, so every value except
                    // "PURCHASEENTRYTWO" falls to the else branch. For example, a stored value of
                    // "purchaseentrytwo" opens PURCHASEENTRYONE.
                    if(defformname== "PURCHASEENTRYTWO")
                    {                        
                        // Each purchase form has its own field, so the check covers only the
                        // chosen type. If PURCHASEENTRYONE is open and the stored default then
                        // changes to PURCHASEENTRYTWO, the next Ctrl+6 opens PURCHASEENTRYTWO
                        // beside it. Neither purchase form is passed user data through DATA.
                        if (pURCHASEENTRYTWO == null || pURCHASEENTRYTWO.IsDisposed)
                        {
                            pURCHASEENTRYTWO = new PURCHASEENTRYTWO();
                            pURCHASEENTRYTWO.Owner = this;
                            OpenChildForm(pURCHASEENTRYTWO);
                            UpdateOpenFormsMenu();
                        }
                        else
                        {
                            BringFormToFront(pURCHASEENTRYTWO);
                        }
                    }
                    else
                    {
                        // This is the fallback path for a missing row, an empty value, or any name
                        // other than the second form's.
                        if (pURCHASEENTRYONE == null || pURCHASEENTRYONE.IsDisposed)
                        {
                            pURCHASEENTRYONE = new PURCHASEENTRYONE();
                            pURCHASEENTRYONE.Owner = this;
                            OpenChildForm(pURCHASEENTRYONE);
                            UpdateOpenFormsMenu();
                        }
                        else
                        {
                            BringFormToFront(pURCHASEENTRYONE);
                        }
                    }
                }
                // Ctrl+7 opens DAYBOOKMANAGEMENT with the user data passed in first.
                if (key == (Keys.D7 | Keys.Control) && dAYBOOKMANAGEMENTToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (dAYBOOKMANAGEMENT == null || dAYBOOKMANAGEMENT.IsDisposed)
                    {
                        dAYBOOKMANAGEMENT = new DAYBOOKMANAGEMENT();
                        new delPASSCP(dAYBOOKMANAGEMENT.DATA)(passuid, pwd, gettype);
                        dAYBOOKMANAGEMENT.Owner = this;
                        OpenChildForm(dAYBOOKMANAGEMENT);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(dAYBOOKMANAGEMENT);
                    }
                }
                // Ctrl+8 is gated by rECEIPTENTRYToolStripMenuItem and creates RECEIPTVOUCHERONE.
                if (key == (Keys.D8 | Keys.Control) && rECEIPTENTRYToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (rECEIPTVOUCHERONE == null || rECEIPTVOUCHERONE.IsDisposed)
                    {
                        rECEIPTVOUCHERONE = new RECEIPTVOUCHERONE();
                        new delPASSCP(rECEIPTVOUCHERONE.DATA)(passuid, pwd, gettype);
                        rECEIPTVOUCHERONE.Owner = this;
                        OpenChildForm(rECEIPTVOUCHERONE);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(rECEIPTVOUCHERONE);
                    }
                }
                // Ctrl+9 is gated by pAYMENTENTRYToolStripMenuItem and creates PAYMENTVOUCHERONE,
                // the last shortcut handled here.
                if (key == (Keys.D9 | Keys.Control) && pAYMENTENTRYToolStripMenuItem.ShortcutKeys != Keys.None)
                {
                    if (pAYMENTVOUCHERONE == null || pAYMENTVOUCHERONE.IsDisposed)
                    {
                        pAYMENTVOUCHERONE = new PAYMENTVOUCHERONE();
                        new delPASSCP(pAYMENTVOUCHERONE.DATA)(passuid, pwd, gettype);
                        pAYMENTVOUCHERONE.Owner = this;
                        OpenChildForm(pAYMENTVOUCHERONE);
                        UpdateOpenFormsMenu();
                    }
                    else
                    {
                        BringFormToFront(pAYMENTVOUCHERONE);
                    }
                }


            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on the disposing path, when managed objects may still be
            // touched, and only if the container was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base Form disposal runs on both paths, whether or not components existed.
            base.Dispose(disposing);
        }

    }
}
