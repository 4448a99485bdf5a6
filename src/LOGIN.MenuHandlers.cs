/*
 * Click handlers on the LOGIN form that open the application's working screens, or bring one
 * forward if it is already open. Most handlers keep one instance per screen in a LOGIN field. When
 * that field is null or its form has been disposed, the handler builds a new form and may pass it
 * passuid, pwd and gettype through its DATA method via a delPASSCP delegate. It then sets LOGIN as
 * owner, opens the form with OpenChildForm and refreshes the list with UpdateOpenFormsMenu;
 * otherwise BringFormToFront raises the existing form. A few handlers search by type with
 * IsFormAlreadyOpen and show a free-standing window, and the purchase-entry handler first reads
 * from the database which of two screens to open.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class LOGIN : Form
    {
        /// <summary>
        /// Shares the rECEIPTVOUCHERONE field with rECEIPTENTRYToolStripMenuItem_Click, so the
        /// button and the menu item reach the same single receipt voucher window. The IsDisposed
        /// test is needed because once the form has been closed and disposed, the field still holds
        /// the old object; without the test the else branch would try to raise a disposed form
        /// instead of building a new one.
        /// </summary>
        private void btnRECEIPTENTRY_Click(object sender, EventArgs e)
        {
            if (rECEIPTVOUCHERONE == null || rECEIPTVOUCHERONE.IsDisposed)
            {
                rECEIPTVOUCHERONE = new RECEIPTVOUCHERONE();
                // The delegate is bound to the new form's DATA method and invoked at once, so the
                // user id, password and gettype values reach the form before OpenChildForm opens
                // it.
                delPASSCP passpgone = rECEIPTVOUCHERONE.DATA;
                passpgone(passuid, pwd, gettype);
                // Owner is set before opening so the form is owned by LOGIN from its first
                // display; owned forms stay above their owner and are minimized and closed along
                // with it.
                rECEIPTVOUCHERONE.Owner = this;
                OpenChildForm(rECEIPTVOUCHERONE);
                // The refresh runs only on the branch that adds a window; raising an existing one
                // leaves the set of open forms unchanged, so the else branch skips it.
                UpdateOpenFormsMenu();
            }
            else
            {
                BringFormToFront(rECEIPTVOUCHERONE);
            }

        }

        /// <summary>
        /// Same steps as btnRECEIPTENTRY_Click. A change to how receipt vouchers open has to be
        /// made in both handlers to keep the button and the menu item consistent.
        /// </summary>
        private void rECEIPTENTRYToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (rECEIPTVOUCHERONE == null || rECEIPTVOUCHERONE.IsDisposed)
            {
                rECEIPTVOUCHERONE = new RECEIPTVOUCHERONE();
                delPASSCP passpgone = rECEIPTVOUCHERONE.DATA;
                passpgone(passuid, pwd, gettype);
                rECEIPTVOUCHERONE.Owner = this;
                OpenChildForm(rECEIPTVOUCHERONE);
                UpdateOpenFormsMenu();
            }
            else
            {
                BringFormToFront(rECEIPTVOUCHERONE);
            }

        }

        /// <summary>
        /// The backup screen opens without credentials being handed over, unlike the receipt
        /// handlers; otherwise it follows the same field-guarded single-instance steps.
        /// </summary>
        private void dATABASEBACKUPToolStripMenuItem_Click(object sender, EventArgs e)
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

        /// <summary>
        /// Unlike the field-based handlers, this one builds a fresh CREATEDELETESESSION and passes
        /// credentials to it on every click, and only then decides by type whether to show it. When
        /// a form of that type is already open, the new instance is not shown and the open one is
        /// raised instead.
        /// </summary>
        private void btnSESSION_Click(object sender, EventArgs e)
        {
            CREATEDELETESESSION cactnwse = new CREATEDELETESESSION();
            delPASSCP passpgone = cactnwse.DATA;
            passpgone(passuid, pwd, gettype);
            // A null result means no open form of this type was found, and only in that case is
            // the newly built form displayed.
            if (IsFormAlreadyOpen(typeof(CREATEDELETESESSION)) == null)
            {
                cactnwse.Owner = this;
                // Show opens a separate owned window rather than a child through OpenChildForm,
                // and UpdateOpenFormsMenu is not called, so this handler does not add the screen
                // to the open-forms list.
                cactnwse.Show();
            }
            else
            {
                // Each of these lines repeats the type lookup. BringToFront raises the found
                // window in z-order and Focus then moves keyboard input to it.
                IsFormAlreadyOpen(typeof(CREATEDELETESESSION)).BringToFront();
                IsFormAlreadyOpen(typeof(CREATEDELETESESSION)).Focus();
            }

        }

        private void uSERPERMISSIONToolStripMenuItem_Click(object sender, EventArgs e)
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

        /// <summary>
        /// Uses the same type-lookup steps as btnSESSION_Click but passes no credentials; the tax
        /// code screen opens as a free-standing owned window.
        /// </summary>
        private void tAXCODESETUPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TAXCODESETUP taxcodesetup = new TAXCODESETUP();

            if (IsFormAlreadyOpen(typeof(TAXCODESETUP)) == null)
            {
                taxcodesetup.Owner = this;
                taxcodesetup.Show();
            }
            else
            {
                IsFormAlreadyOpen(typeof(TAXCODESETUP)).BringToFront();
                IsFormAlreadyOpen(typeof(TAXCODESETUP)).Focus();
            }
        }

        /// <summary>
        /// Only one tax structure window is shown at a time, because display depends on the type
        /// lookup rather than on a field holding an instance.
        /// </summary>
        private void tAXSTRUCTUREToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TAXSTRUCTURE tAXSTRUCTURE = new TAXSTRUCTURE();

            // Check if the form is already open
            if (IsFormAlreadyOpen(typeof(TAXSTRUCTURE)) == null)
            {
                tAXSTRUCTURE.Owner = this;
                tAXSTRUCTURE.Show();
            }
            else
            {
                IsFormAlreadyOpen(typeof(TAXSTRUCTURE)).BringToFront();
                IsFormAlreadyOpen(typeof(TAXSTRUCTURE)).Focus();
            }
        }

        /// <summary>
        /// The pARTYMASTER field is shared with btnPARTYMASTER_Click, so the menu item and the
        /// button reach one party master window, and both hand over credentials before opening it.
        /// </summary>
        private void pARTYMASTERToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pARTYMASTER == null || pARTYMASTER.IsDisposed)
            {
                pARTYMASTER = new PARTYMASTER();


                delPASSCP passpgone = pARTYMASTER.DATA;
                passpgone(passuid, pwd, gettype);
                pARTYMASTER.Owner = this;
                OpenChildForm(pARTYMASTER);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(pARTYMASTER);
            }
        }

        /// <summary>
        /// Vehicle master opens without credentials. Its field keeps the one instance until that
        /// form is closed and disposed, after which the next click builds a new one.
        /// </summary>
        private void btnVEHICLEMASTER_Click(object sender, EventArgs e)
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

        /// <summary>
        /// Permit master uses the same field-guarded steps, with no credentials handed over.
        /// </summary>
        private void btnPERMITMASTER_Click(object sender, EventArgs e)
        {
            if (pERMITMASTER == null || pERMITMASTER.IsDisposed)
            {
                pERMITMASTER = new PERMITMASTER();

                pERMITMASTER.Owner = this;
                OpenChildForm(pERMITMASTER);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(pERMITMASTER);
            }
        }

        /// <summary>
        /// Route creation follows the same single-instance steps without credentials; its window is
        /// raised rather than duplicated on repeated clicks.
        /// </summary>
        private void cREATEROUTEToolStripMenuItem_Click(object sender, EventArgs e)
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

        /// <summary>
        /// Duplicates the party master menu handler. The two must stay identical so that either
        /// entry point opens the form with the same setup.
        /// </summary>
        private void btnPARTYMASTER_Click(object sender, EventArgs e)
        {
            if (pARTYMASTER == null || pARTYMASTER.IsDisposed)
            {
                pARTYMASTER = new PARTYMASTER();


                delPASSCP passpgone = pARTYMASTER.DATA;
                passpgone(passuid, pwd, gettype);
                pARTYMASTER.Owner = this;
                OpenChildForm(pARTYMASTER);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(pARTYMASTER);
            }
        }

        /// <summary>
        /// Setting Handled on every key press discards each typed character, so the combo box
        /// cannot take typed text. Selection by mouse still works, and so do the arrow keys, which
        /// do not raise KeyPress.
        /// </summary>
        private void cmbSession_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Opens the display form master by type lookup. The local variable has the same name as
        /// the class, but inside typeof the name still means the class.
        /// </summary>
        private void dISPLAYFORMToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DISPLAYFORMMASTER DISPLAYFORMMASTER = new DISPLAYFORMMASTER();

            // Check if the form is already open
            if (IsFormAlreadyOpen(typeof(DISPLAYFORMMASTER)) == null)
            {
                DISPLAYFORMMASTER.Owner = this;
                DISPLAYFORMMASTER.Show();
            }
            else
            {
                IsFormAlreadyOpen(typeof(DISPLAYFORMMASTER)).BringToFront();
                IsFormAlreadyOpen(typeof(DISPLAYFORMMASTER)).Focus();
            }
        }

        /// <summary>
        /// PCF bill generation receives credentials before opening and is kept as one child
        /// instance in gENERATEBILLPCF.
        /// </summary>
        private void gENERATEBILLPCFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (gENERATEBILLPCF == null || gENERATEBILLPCF.IsDisposed)
            {
                gENERATEBILLPCF = new GENERATEBILLPCF();
                delPASSCP passpgone = gENERATEBILLPCF.DATA;
                passpgone(passuid, pwd, gettype);
                gENERATEBILLPCF.Owner = this;
                OpenChildForm(gENERATEBILLPCF);
                UpdateOpenFormsMenu();
            }
            else
            {
                BringFormToFront(gENERATEBILLPCF);
            }
        }

        /// <summary>
        /// The menu item's name says settlement master, but it opens SETTLEMENTMODEMASTER held in
        /// the sETTLEMENTMODEMASTER field, without credentials.
        /// </summary>
        private void sETTLEMENTMASTERToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (sETTLEMENTMODEMASTER == null || sETTLEMENTMODEMASTER.IsDisposed)
            {
                sETTLEMENTMODEMASTER = new SETTLEMENTMODEMASTER();

                sETTLEMENTMODEMASTER.Owner = this;
                OpenChildForm(sETTLEMENTMODEMASTER);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(sETTLEMENTMODEMASTER);
            }
        }

        /// <summary>
        /// Shares dAYBOOKMANAGEMENT with the day book management menu handler below; both pass
        /// credentials, so either path gives the form the same values.
        /// </summary>
        private void btnDAYBOOKMANAGEMENT_Click(object sender, EventArgs e)
        {
            if (dAYBOOKMANAGEMENT == null || dAYBOOKMANAGEMENT.IsDisposed)
            {
                dAYBOOKMANAGEMENT = new DAYBOOKMANAGEMENT();


                delPASSCP passpgmmas = dAYBOOKMANAGEMENT.DATA;
                passpgmmas(passuid, pwd, gettype);
                dAYBOOKMANAGEMENT.Owner = this;
                OpenChildForm(dAYBOOKMANAGEMENT);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(dAYBOOKMANAGEMENT);
            }
        }

        /// <summary>
        /// Same as btnDAYBOOKMANAGEMENT_Click, so both entry points lead to the one day book
        /// management window.
        /// </summary>
        private void dAYBOOKMANAGEMENTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dAYBOOKMANAGEMENT == null || dAYBOOKMANAGEMENT.IsDisposed)
            {
                dAYBOOKMANAGEMENT = new DAYBOOKMANAGEMENT();


                delPASSCP passpgmmas = dAYBOOKMANAGEMENT.DATA;
                passpgmmas(passuid, pwd, gettype);
                dAYBOOKMANAGEMENT.Owner = this;
                OpenChildForm(dAYBOOKMANAGEMENT);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(dAYBOOKMANAGEMENT);
            }
        }

        /// <summary>
        /// Chooses between two purchase entry screens using a setting stored in PCSNP_DEFAULTFORM,
        /// then applies the single-instance steps to the chosen screen. Neither screen is given
        /// credentials. Any exception in the block, whether from the query or from opening a form,
        /// is shown in a message box, and the handler then ends without opening anything further.
        /// </summary>
        private void pURCHASEENTRYToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The form type is sent as a parameter rather than written into the SQL text, so
                // the value is matched as data.
                string query0 = "select FormName from PCSNP_DEFAULTFORM where FormType=@FormType";


                // da and dsDEFFORM are LOGIN fields and are replaced on every call. Fill opens con
                // itself if it is closed and closes it again afterwards.
                da = new System.Data.SqlClient.SqlDataAdapter(query0, con);

                da.SelectCommand.Parameters.AddWithValue("@FormType", "PURCHASE ENTRY");

                dsDEFFORM = new DataSet();
                da.Fill(dsDEFFORM, "PCSNP_DEFAULTFORM");

                // Only the first row is read, so if several rows share this FormType, the order in
                // which the server returns them decides the choice. With no rows at all, the
                // default is PURCHASEENTRYONE.
                if (dsDEFFORM.Tables["PCSNP_DEFAULTFORM"].Rows.Count > 0)
                {
                    defformname = dsDEFFORM.Tables["PCSNP_DEFAULTFORM"].Rows[0]["FormName"].ToString();
                }
                else
                {
                    defformname = "PURCHASEENTRYONE";
                }


                // Equals is an exact, case-sensitive match. A stored value of PURCHASEENTRYTWO
                // selects the second screen. Anything else goes to the first, such as
                // purchaseentrytwo, PURCHASEENTRYONE, or an empty string from a null column.
                if (defformname.Equals("PURCHASEENTRYTWO"))
                {
                    // Each screen has its own field. If the setting changes while one screen is
                    // open, the next click can open the other one, leaving both open at once.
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
            catch (System.Data.SqlClient.SqlException se)
            {
                // SQL errors, such as a failed connection or a missing table, are caught here
                // before the general handler; both handlers only display the message.
                MessageBox.Show(se.Message);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
            finally
            {
                // Runs on every path. Close on a connection that is already closed does not throw,
                // so this is fine after Fill has closed it; if other code had left con open, it is
                // closed here as well.
                con.Close();
            }
        }

        /// <summary>
        /// The detail viewer held in sHOWPCFIFFCOFCIDATA is reached from both this menu item and
        /// btnPCFIFFCOFCIDETAIL_Click. Each passes credentials before opening it.
        /// </summary>
        private void pCFIFFCOFCIDETAILToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (sHOWPCFIFFCOFCIDATA == null || sHOWPCFIFFCOFCIDATA.IsDisposed)
            {
                sHOWPCFIFFCOFCIDATA = new SHOWPCFIFFCOFCIDATA();


                delPASSCP passrrdetail = sHOWPCFIFFCOFCIDATA.DATA;
                passrrdetail(passuid, pwd, gettype);
                sHOWPCFIFFCOFCIDATA.Owner = this;
                OpenChildForm(sHOWPCFIFFCOFCIDATA);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(sHOWPCFIFFCOFCIDATA);
            }
        }

        /// <summary>
        /// Mirrors the menu handler above step for step, so the button and the menu item stay
        /// interchangeable.
        /// </summary>
        private void btnPCFIFFCOFCIDETAIL_Click(object sender, EventArgs e)
        {
            if (sHOWPCFIFFCOFCIDATA == null || sHOWPCFIFFCOFCIDATA.IsDisposed)
            {
                sHOWPCFIFFCOFCIDATA = new SHOWPCFIFFCOFCIDATA();


                delPASSCP passrrdetail = sHOWPCFIFFCOFCIDATA.DATA;
                passrrdetail(passuid, pwd, gettype);
                sHOWPCFIFFCOFCIDATA.Owner = this;
                OpenChildForm(sHOWPCFIFFCOFCIDATA);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(sHOWPCFIFFCOFCIDATA);
            }
        }

        /// <summary>
        /// The issue purchase report is shared with btnISSUEPURCHASEREPORT_Click through
        /// iSSUEPURCHASEREPORT and opens without credentials.
        /// </summary>
        private void iSSUEPURCHASEREPORTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (iSSUEPURCHASEREPORT == null || iSSUEPURCHASEREPORT.IsDisposed)
            {
                iSSUEPURCHASEREPORT = new ISSUEPURCHASEREPORT();

                iSSUEPURCHASEREPORT.Owner = this;
                OpenChildForm(iSSUEPURCHASEREPORT);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(iSSUEPURCHASEREPORT);
            }
        }

        /// <summary>
        /// Same as the menu handler above; either entry point raises the existing report window
        /// rather than building a second one.
        /// </summary>
        private void btnISSUEPURCHASEREPORT_Click(object sender, EventArgs e)
        {
            if (iSSUEPURCHASEREPORT == null || iSSUEPURCHASEREPORT.IsDisposed)
            {
                iSSUEPURCHASEREPORT = new ISSUEPURCHASEREPORT();

                iSSUEPURCHASEREPORT.Owner = this;
                OpenChildForm(iSSUEPURCHASEREPORT);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(iSSUEPURCHASEREPORT);
            }
        }

        /// <summary>
        /// Material offtake distribution opens without credentials, guarded by its own field.
        /// </summary>
        private void mATERIALOFFTAKEDISTRIBUTIONToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mATERIALOFFTAKEDISTRIBUTION == null || mATERIALOFFTAKEDISTRIBUTION.IsDisposed)
            {
                mATERIALOFFTAKEDISTRIBUTION = new MATERIALOFFTAKEDISTRIBUTION();

                mATERIALOFFTAKEDISTRIBUTION.Owner = this;
                OpenChildForm(mATERIALOFFTAKEDISTRIBUTION);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(mATERIALOFFTAKEDISTRIBUTION);
            }
        }

        /// <summary>
        /// The day book, receipt voucher and payment voucher reports below each open without
        /// credentials, each guarded by its own field.
        /// </summary>
        private void dAYBOOKREPORTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dAYBOOKREPORT == null || dAYBOOKREPORT.IsDisposed)
            {
                dAYBOOKREPORT = new DAYBOOKREPORT();

                dAYBOOKREPORT.Owner = this;
                OpenChildForm(dAYBOOKREPORT);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(dAYBOOKREPORT);
            }
        }

        private void rECEIPTVOUCHERREPORTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (rECEIPTVOUCHERREPORT == null || rECEIPTVOUCHERREPORT.IsDisposed)
            {
                rECEIPTVOUCHERREPORT = new RECEIPTVOUCHERREPORT();

                rECEIPTVOUCHERREPORT.Owner = this;
                OpenChildForm(rECEIPTVOUCHERREPORT);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(rECEIPTVOUCHERREPORT);
            }
        }

        private void pAYMENTVOUCHERREPORTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pAYMENTVOUCHERREPORT == null || pAYMENTVOUCHERREPORT.IsDisposed)
            {
                pAYMENTVOUCHERREPORT = new PAYMENTVOUCHERREPORT();

                pAYMENTVOUCHERREPORT.Owner = this;
                OpenChildForm(pAYMENTVOUCHERREPORT);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(pAYMENTVOUCHERREPORT);
            }
        }

        /// <summary>
        /// RR entry receives credentials through its DATA method before it is opened as a child.
        /// </summary>
        private void btnRRENTRY_Click(object sender, EventArgs e)
        {

            if (rRENTRY == null || rRENTRY.IsDisposed)
            {
                rRENTRY = new RRENTRY();


                delPASSCP passrr = rRENTRY.DATA;
                passrr(passuid, pwd, gettype);
                rRENTRY.Owner = this;
                OpenChildForm(rRENTRY);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(rRENTRY);
            }

        }

        /// <summary>
        /// The form class and field are named RRGODOWNDIRECTOTHERENTRY, and they are shared with
        /// rRGODOWNDIRECTENTRYToolStripMenuItem_Click, so both reach one window.
        /// </summary>
        private void btnRRGODOWNDIRECTENTRY_Click(object sender, EventArgs e)
        {

            if (rRGODOWNDIRECTOTHERENTRY == null || rRGODOWNDIRECTOTHERENTRY.IsDisposed)
            {
                rRGODOWNDIRECTOTHERENTRY = new RRGODOWNDIRECTOTHERENTRY();


                delPASSCP passrr = rRGODOWNDIRECTOTHERENTRY.DATA;
                passrr(passuid, pwd, gettype);
                rRGODOWNDIRECTOTHERENTRY.Owner = this;
                OpenChildForm(rRGODOWNDIRECTOTHERENTRY);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(rRGODOWNDIRECTOTHERENTRY);
            }

        }

        /// <summary>
        /// Same steps as btnRRGODOWNDIRECTENTRY_Click, including the credential hand-over.
        /// </summary>
        private void rRGODOWNDIRECTENTRYToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (rRGODOWNDIRECTOTHERENTRY == null || rRGODOWNDIRECTOTHERENTRY.IsDisposed)
            {
                rRGODOWNDIRECTOTHERENTRY = new RRGODOWNDIRECTOTHERENTRY();


                delPASSCP passrr = rRGODOWNDIRECTOTHERENTRY.DATA;
                passrr(passuid, pwd, gettype);
                rRGODOWNDIRECTOTHERENTRY.Owner = this;
                OpenChildForm(rRGODOWNDIRECTOTHERENTRY);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(rRGODOWNDIRECTOTHERENTRY);
            }

        }

        /// <summary>
        /// The RR data viewer is shared with btnRRDETAIL_Click through sHOWRRDATA, and both paths
        /// pass credentials.
        /// </summary>
        private void rRDETAILToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (sHOWRRDATA == null || sHOWRRDATA.IsDisposed)
            {
                sHOWRRDATA = new SHOWRRDATA();


                delPASSCP passrrdetail = sHOWRRDATA.DATA;
                passrrdetail(passuid, pwd, gettype);
                sHOWRRDATA.Owner = this;
                OpenChildForm(sHOWRRDATA);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(sHOWRRDATA);
            }

        }

        private void btnRRDETAIL_Click(object sender, EventArgs e)
        {
            if (sHOWRRDATA == null || sHOWRRDATA.IsDisposed)
            {
                sHOWRRDATA = new SHOWRRDATA();


                delPASSCP passrrdetail = sHOWRRDATA.DATA;
                passrrdetail(passuid, pwd, gettype);
                sHOWRRDATA.Owner = this;
                OpenChildForm(sHOWRRDATA);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(sHOWRRDATA);
            }
        }

        /// <summary>
        /// The issue entry menu item opens ISSUEINVOICEONE and passes it credentials before
        /// display.
        /// </summary>
        private void iSSUEENTRYToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (iSSUEINVOICEONE == null || iSSUEINVOICEONE.IsDisposed)
            {
                iSSUEINVOICEONE = new ISSUEINVOICEONE();


                delPASSCP passissue = iSSUEINVOICEONE.DATA;
                passissue(passuid, pwd, gettype);
                iSSUEINVOICEONE.Owner = this;
                OpenChildForm(iSSUEINVOICEONE);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(iSSUEINVOICEONE);
            }
        }

        /// <summary>
        /// The vehicle-wise fuel average detail screen receives credentials before opening and is
        /// kept as one child instance.
        /// </summary>
        private void vEHICLEWISEFUELAVGDETAILToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (vEHICLEWISEFUELAVGDETAIL == null || vEHICLEWISEFUELAVGDETAIL.IsDisposed)
            {
                vEHICLEWISEFUELAVGDETAIL = new VEHICLEWISEFUELAVGDETAIL();

                delPASSCP passvlfl = vEHICLEWISEFUELAVGDETAIL.DATA;
                passvlfl(passuid, pwd, gettype);
                vEHICLEWISEFUELAVGDETAIL.Owner = this;
                OpenChildForm(vEHICLEWISEFUELAVGDETAIL);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(vEHICLEWISEFUELAVGDETAIL);
            }
        }

        /// <summary>
        /// RR expenses is shared between this button and rREXPENSESENTRYToolStripMenuItem_Click
        /// through the rREXPENSES field.
        /// </summary>
        private void btnRREXPENSESENTRY_Click(object sender, EventArgs e)
        {

            if (rREXPENSES == null || rREXPENSES.IsDisposed)
            {
                rREXPENSES = new RREXPENSES();


                delPASSCP passrr = rREXPENSES.DATA;
                passrr(passuid, pwd, gettype);
                rREXPENSES.Owner = this;
                OpenChildForm(rREXPENSES);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(rREXPENSES);
            }

        }

        private void rREXPENSESENTRYToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (rREXPENSES == null || rREXPENSES.IsDisposed)
            {
                rREXPENSES = new RREXPENSES();

                delPASSCP passrr = rREXPENSES.DATA;
                passrr(passuid, pwd, gettype);
                rREXPENSES.Owner = this;
                OpenChildForm(rREXPENSES);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(rREXPENSES);
            }

        }

        /// <summary>
        /// Rack bill generation receives credentials, and its field is shared with
        /// btnGENERATEBILLRACK_Click.
        /// </summary>
        private void gENERATEBILLRACKToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (gENERATEBILLRACK == null || gENERATEBILLRACK.IsDisposed)
            {
                gENERATEBILLRACK = new GENERATEBILLRACK();

                delPASSCP passbrack = gENERATEBILLRACK.DATA;
                passbrack(passuid, pwd, gettype);
                gENERATEBILLRACK.Owner = this;
                OpenChildForm(gENERATEBILLRACK);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(gENERATEBILLRACK);
            }
        }

        private void btnGENERATEBILLRACK_Click(object sender, EventArgs e)
        {
            if (gENERATEBILLRACK == null || gENERATEBILLRACK.IsDisposed)
            {
                gENERATEBILLRACK = new GENERATEBILLRACK();


                delPASSCP passbrack = gENERATEBILLRACK.DATA;
                passbrack(passuid, pwd, gettype);
                gENERATEBILLRACK.Owner = this;
                OpenChildForm(gENERATEBILLRACK);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(gENERATEBILLRACK);
            }
        }

        /// <summary>
        /// IFFCO bill generation is shared with btnGENERATEBILLIFFCO_Click through
        /// gENERATEBILLIFFCO; the delegate's local name differs between the two handlers, but the
        /// call is the same.
        /// </summary>
        private void gENERATEBILLIFFCOToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (gENERATEBILLIFFCO == null || gENERATEBILLIFFCO.IsDisposed)
            {
                gENERATEBILLIFFCO = new GENERATEBILLIFFCO();

                delPASSCP passbifc = gENERATEBILLIFFCO.DATA;
                passbifc(passuid, pwd, gettype);
                gENERATEBILLIFFCO.Owner = this;
                OpenChildForm(gENERATEBILLIFFCO);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(gENERATEBILLIFFCO);
            }
        }

        private void btnGENERATEBILLIFFCO_Click(object sender, EventArgs e)
        {
            if (gENERATEBILLIFFCO == null || gENERATEBILLIFFCO.IsDisposed)
            {
                gENERATEBILLIFFCO = new GENERATEBILLIFFCO();


                delPASSCP passbrack = gENERATEBILLIFFCO.DATA;
                passbrack(passuid, pwd, gettype);
                gENERATEBILLIFFCO.Owner = this;
                OpenChildForm(gENERATEBILLIFFCO);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(gENERATEBILLIFFCO);
            }
        }

        /// <summary>
        /// FCI bill generation is shared with btnGENERATEBILLFCI_Click and passes credentials on
        /// both paths.
        /// </summary>
        private void gENERATEBILLFCIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (gENERATEBILLFCI == null || gENERATEBILLFCI.IsDisposed)
            {
                gENERATEBILLFCI = new GENERATEBILLFCI();

                delPASSCP passbfci = gENERATEBILLFCI.DATA;
                passbfci(passuid, pwd, gettype);
                gENERATEBILLFCI.Owner = this;
                OpenChildForm(gENERATEBILLFCI);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(gENERATEBILLFCI);
            }
        }

        private void btnGENERATEBILLFCI_Click(object sender, EventArgs e)
        {
            if (gENERATEBILLFCI == null || gENERATEBILLFCI.IsDisposed)
            {
                gENERATEBILLFCI = new GENERATEBILLFCI();


                delPASSCP passbfci = gENERATEBILLFCI.DATA;
                passbfci(passuid, pwd, gettype);
                gENERATEBILLFCI.Owner = this;
                OpenChildForm(gENERATEBILLFCI);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(gENERATEBILLFCI);
            }
        }

        /// <summary>
        /// Cash bill generation is reached only through this menu handler here; it passes
        /// credentials before opening.
        /// </summary>
        private void gENERATEBILLCASHToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (gENERATEBILLCASH == null || gENERATEBILLCASH.IsDisposed)
            {
                gENERATEBILLCASH = new GENERATEBILLCASH();

                delPASSCP passbcash = gENERATEBILLCASH.DATA;
                passbcash(passuid, pwd, gettype);
                gENERATEBILLCASH.Owner = this;
                OpenChildForm(gENERATEBILLCASH);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(gENERATEBILLCASH);
            }
        }

        /// <summary>
        /// General entry receives credentials before it is opened as a single child instance.
        /// </summary>
        private void gENERALENTRYToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (gENERALENTRY == null || gENERALENTRY.IsDisposed)
            {
                gENERALENTRY = new GENERALENTRY();


                delPASSCP passgeneral = gENERALENTRY.DATA;
                passgeneral(passuid, pwd, gettype);
                gENERALENTRY.Owner = this;
                OpenChildForm(gENERALENTRY);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(gENERALENTRY);
            }
        }

        /// <summary>
        /// Vehicle payment entry for rack work passes credentials and is kept in
        /// vEHICLEPAYMENTENTRYRACK.
        /// </summary>
        private void vEHICLEPAYMENTENTRYRACKToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (vEHICLEPAYMENTENTRYRACK == null || vEHICLEPAYMENTENTRYRACK.IsDisposed)
            {
                vEHICLEPAYMENTENTRYRACK = new VEHICLEPAYMENTENTRYRACK();

                delPASSCP passvehicle = vEHICLEPAYMENTENTRYRACK.DATA;
                passvehicle(passuid, pwd, gettype);
                vEHICLEPAYMENTENTRYRACK.Owner = this;
                OpenChildForm(vEHICLEPAYMENTENTRYRACK);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(vEHICLEPAYMENTENTRYRACK);
            }
        }

        /// <summary>
        /// Employee advance entry opens without credentials.
        /// </summary>
        private void eMPLOYEEADVANCEENTRYToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (eMPLOYEEADVANCEENTRY == null || eMPLOYEEADVANCEENTRY.IsDisposed)
            {
                eMPLOYEEADVANCEENTRY = new EMPLOYEEADVANCEENTRY();

                eMPLOYEEADVANCEENTRY.Owner = this;
                OpenChildForm(eMPLOYEEADVANCEENTRY);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(eMPLOYEEADVANCEENTRY);
            }
        }

        /// <summary>
        /// The menu item named for generating employee salary opens EMPLOYEESALARYENTRY, without
        /// credentials.
        /// </summary>
        private void gENERATEEMPLOYEESALARYToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (eMPLOYEESALARYENTRY == null || eMPLOYEESALARYENTRY.IsDisposed)
            {
                eMPLOYEESALARYENTRY = new EMPLOYEESALARYENTRY();

                eMPLOYEESALARYENTRY.Owner = this;
                OpenChildForm(eMPLOYEESALARYENTRY);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(eMPLOYEESALARYENTRY);
            }
        }

        /// <summary>
        /// The cash book report opens without credentials, guarded by its own field.
        /// </summary>
        private void cASHBOOKREPORTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (cASHBOOKREPORT == null || cASHBOOKREPORT.IsDisposed)
            {
                cASHBOOKREPORT = new CASHBOOKREPORT();

                cASHBOOKREPORT.Owner = this;
                OpenChildForm(cASHBOOKREPORT);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(cASHBOOKREPORT);
            }
        }

        /// <summary>
        /// Shares dEBTORCREDITOROUTSTANDINGFORM with btnCDOUTSTANDING_Click, so the menu item and
        /// the button raise the same outstanding report window.
        /// </summary>
        private void cDOUTSTANDINGREPORTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dEBTORCREDITOROUTSTANDINGFORM == null || dEBTORCREDITOROUTSTANDINGFORM.IsDisposed)
            {
                dEBTORCREDITOROUTSTANDINGFORM = new DEBTORCREDITOROUTSTANDINGFORM();

                dEBTORCREDITOROUTSTANDINGFORM.Owner = this;
                OpenChildForm(dEBTORCREDITOROUTSTANDINGFORM);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(dEBTORCREDITOROUTSTANDINGFORM);
            }
        }

        private void btnCDOUTSTANDING_Click(object sender, EventArgs e)
        {
            if (dEBTORCREDITOROUTSTANDINGFORM == null || dEBTORCREDITOROUTSTANDINGFORM.IsDisposed)
            {
                dEBTORCREDITOROUTSTANDINGFORM = new DEBTORCREDITOROUTSTANDINGFORM();

                dEBTORCREDITOROUTSTANDINGFORM.Owner = this;
                OpenChildForm(dEBTORCREDITOROUTSTANDINGFORM);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(dEBTORCREDITOROUTSTANDINGFORM);
            }
        }

        /// <summary>
        /// The party outstanding report opens without credentials and is kept as one instance in
        /// pARTYOUTSTANDINGFORM.
        /// </summary>
        private void pARTYOUTSTANDINGREPORTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pARTYOUTSTANDINGFORM == null || pARTYOUTSTANDINGFORM.IsDisposed)
            {
                pARTYOUTSTANDINGFORM = new PARTYOUTSTANDINGFORM();

                pARTYOUTSTANDINGFORM.Owner = this;
                OpenChildForm(pARTYOUTSTANDINGFORM);

                UpdateOpenFormsMenu();

            }

            else

            {
                BringFormToFront(pARTYOUTSTANDINGFORM);
            }
        }
    }
}
