using System;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Data.SqlClient;
using TRANSPORTMANAGEMENTSOFTWARE.CLASS;
using TRANSPORTMANAGEMENTSOFTWARE.FORMS;
using Microsoft.CSharp;
using Guna.UI2.WinForms;
using TRANSPORTMANAGEMENTSOFTWARE.REPORT;
using Guna.UI2.AnimatorNS;
using System.Management;
using Guna.UI2.Native;
using System.Drawing.Printing;
using static TRANSPORTMANAGEMENTSOFTWARE.LOGIN;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class LOGIN : Form
    {
        /// <summary>
        /// Each screen is held in its own field so that only one instance exists at a time. A
        /// closed screen leaves a disposed object in the field, and the IsDisposed check treats
        /// that the same as null, so a fresh instance is created.
        /// </summary>
        private void btnPARTYOUTSTANDING_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (pARTYOUTSTANDINGFORM == null || pARTYOUTSTANDINGFORM.IsDisposed)
            {
                // Create a new instance of PARTYOUTSTANDINGFORM
                pARTYOUTSTANDINGFORM = new PARTYOUTSTANDINGFORM();

                // Set the owner of the form
                pARTYOUTSTANDINGFORM.Owner = this;

                // Open the PARTYOUTSTANDINGFORM child form
                OpenChildForm(pARTYOUTSTANDINGFORM);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(pARTYOUTSTANDINGFORM);
            }
        }

        /// <summary>
        /// This handler shares bANKOUTSTANDINGFORM with btnBANKOUTSTANDING_Click, so the menu item
        /// and the button both reach the same single instance.
        /// </summary>
        private void bANKOUTSTANDINGREPORTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (bANKOUTSTANDINGFORM == null || bANKOUTSTANDINGFORM.IsDisposed)
            {
                // Create a new instance of BANKOUTSTANDINGFORM
                bANKOUTSTANDINGFORM = new BANKOUTSTANDINGFORM();

                // Set the owner of the form
                bANKOUTSTANDINGFORM.Owner = this;

                // Open the BANKOUTSTANDINGFORM child form
                OpenChildForm(bANKOUTSTANDINGFORM);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(bANKOUTSTANDINGFORM);
            }
        }

        /// <summary>
        /// The body matches the menu handler above. Any change to how this screen opens must be
        /// made in both places, or the two entry points will behave differently.
        /// </summary>
        private void btnBANKOUTSTANDING_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (bANKOUTSTANDINGFORM == null || bANKOUTSTANDINGFORM.IsDisposed)
            {
                // Create a new instance of BANKOUTSTANDINGFORM
                bANKOUTSTANDINGFORM = new BANKOUTSTANDINGFORM();

                // Set the owner of the form
                bANKOUTSTANDINGFORM.Owner = this;

                // Open the BANKOUTSTANDINGFORM child form
                OpenChildForm(bANKOUTSTANDINGFORM);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(bANKOUTSTANDINGFORM);
            }
        }

        private void vIEWEXPORTEMPLOYEESALARYToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (vIEWEMPLOYEESALARY == null || vIEWEMPLOYEESALARY.IsDisposed)
            {
                // Create a new instance of VIEWEMPLOYEESALARY
                vIEWEMPLOYEESALARY = new VIEWEMPLOYEESALARY();

                // Set the owner of the form
                vIEWEMPLOYEESALARY.Owner = this;

                // Open the VIEWEMPLOYEESALARY child form
                OpenChildForm(vIEWEMPLOYEESALARY);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(vIEWEMPLOYEESALARY);
            }
        }

        /// <summary>
        /// DATA passes the logged-in user's details before OpenChildForm, so the screen has them
        /// from the moment it opens. When an existing instance is brought forward, DATA is not
        /// called again, and the screen keeps the details it got when it was created.
        /// </summary>
        private void vEHICLEMAINTENANCEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (vEHICLEMAINTENANCETWO == null || vEHICLEMAINTENANCETWO.IsDisposed)
            {
                // Create a new instance of VEHICLEMAINTENANCETWO
                vEHICLEMAINTENANCETWO = new VEHICLEMAINTENANCETWO();

                // Invoke DATA method
                vEHICLEMAINTENANCETWO.DATA(passuid, pwd, gettype);

                // Set the owner of the form
                vEHICLEMAINTENANCETWO.Owner = this;

                // Open the VEHICLEMAINTENANCETWO child form
                OpenChildForm(vEHICLEMAINTENANCETWO);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(vEHICLEMAINTENANCETWO);
            }
        }

        /// <summary>
        /// The user details are handed over only on creation, as in the vehicle maintenance
        /// handler.
        /// </summary>
        private void iNTERTRANSFERBANKToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (bANKINTERTRANSFER == null || bANKINTERTRANSFER.IsDisposed)
            {
                // Create a new instance of BANKINTERTRANSFER
                bANKINTERTRANSFER = new BANKINTERTRANSFER();

                // Invoke DATA method
                bANKINTERTRANSFER.DATA(passuid, pwd, gettype);

                // Set the owner of the form
                bANKINTERTRANSFER.Owner = this;

                // Open the BANKINTERTRANSFER child form
                OpenChildForm(bANKINTERTRANSFER);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(bANKINTERTRANSFER);
            }
        }
        /// <summary>
        /// This handler shares tHSFORMTWO with btnTRIPHISTORYSUMMARY_Click, so the menu item and
        /// the button open the same instance.
        /// </summary>
        private void tRANSACTIONHISTORYSUMMARYToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tHSFORMTWO == null || tHSFORMTWO.IsDisposed)
            {
                tHSFORMTWO = new THSFORMTWO();
                tHSFORMTWO.Owner = this;
                OpenChildForm(tHSFORMTWO);
                // The open-forms menu is refreshed only when a new screen is added. Bringing an
                // existing one forward does not change the set of open screens.
                UpdateOpenFormsMenu();
            }
            else
            {
                BringFormToFront(tHSFORMTWO);
            }
        }
        private void btnTRIPHISTORYSUMMARY_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (tHSFORMTWO == null || tHSFORMTWO.IsDisposed)
            {
                // Create a new instance of THSFORMTWO
                tHSFORMTWO = new THSFORMTWO();

                // Set the owner of the form
                tHSFORMTWO.Owner = this;

                // Open the THSFORMTWO child form
                OpenChildForm(tHSFORMTWO);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(tHSFORMTWO);
            }
        }

        private void sUBMITCHALLANToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (sUBMITCHALLAN == null || sUBMITCHALLAN.IsDisposed)
            {
                // Create a new instance of SUBMITCHALLAN
                sUBMITCHALLAN = new SUBMITCHALLAN();

                // Set the owner of the form
                sUBMITCHALLAN.Owner = this;

                // Open the SUBMITCHALLAN child form
                OpenChildForm(sUBMITCHALLAN);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(sUBMITCHALLAN);
            }
        }

        private void sALEREPORTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (sALEREPORT == null || sALEREPORT.IsDisposed)
            {
                // Create a new instance of SALEREPORT
                sALEREPORT = new SALEREPORT();

                // Set the owner of the form
                sALEREPORT.Owner = this;

                // Open the SALEREPORT child form
                OpenChildForm(sALEREPORT);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(sALEREPORT);
            }
        }

        private void btnSALEREPORT_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (sALEREPORT == null || sALEREPORT.IsDisposed)
            {
                // Create a new instance of SALEREPORT
                sALEREPORT = new SALEREPORT();

                // Set the owner of the form
                sALEREPORT.Owner = this;

                // Open the SALEREPORT child form
                OpenChildForm(sALEREPORT);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(sALEREPORT);
            }
        }

        private void sETTLEMENTREPORTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (sETTLEMENTREPORT == null || sETTLEMENTREPORT.IsDisposed)
            {
                // Create a new instance of SETTLEMENTREPORT
                sETTLEMENTREPORT = new SETTLEMENTREPORT();

                // Set the owner of the form
                sETTLEMENTREPORT.Owner = this;

                // Open the SETTLEMENTREPORT child form
                OpenChildForm(sETTLEMENTREPORT);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(sETTLEMENTREPORT);
            }
        }

        private void tRIPUNLOADINGLABOURToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (tRIPUNLOADINGLABOURREPORT == null || tRIPUNLOADINGLABOURREPORT.IsDisposed)
            {
                // Create a new instance of TRIPUNLOADINGLABOURREPORT
                tRIPUNLOADINGLABOURREPORT = new TRIPUNLOADINGLABOURREPORT();

                // Set the owner of the form
                tRIPUNLOADINGLABOURREPORT.Owner = this;

                // Open the TRIPUNLOADINGLABOURREPORT child form
                OpenChildForm(tRIPUNLOADINGLABOURREPORT);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(tRIPUNLOADINGLABOURREPORT);
            }
        }

        private void tRIPLOADINGLABOURToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (tRIPLOADINGLABOURREPORT == null || tRIPLOADINGLABOURREPORT.IsDisposed)
            {
                // Create a new instance of TRIPLOADINGLABOURREPORT
                tRIPLOADINGLABOURREPORT = new TRIPLOADINGLABOURREPORT();

                // Set the owner of the form
                tRIPLOADINGLABOURREPORT.Owner = this;

                // Open the TRIPLOADINGLABOURREPORT child form
                OpenChildForm(tRIPLOADINGLABOURREPORT);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(tRIPLOADINGLABOURREPORT);
            }
        }

        private void tRIPEXPENSESBILLINGToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (tRIPEXPENSESREPORT == null || tRIPEXPENSESREPORT.IsDisposed)
            {
                // Create a new instance of TRIPEXPENSESREPORT
                tRIPEXPENSESREPORT = new TRIPEXPENSESREPORT();

                // Set the owner of the form
                tRIPEXPENSESREPORT.Owner = this;

                // Open the TRIPEXPENSESREPORT child form
                OpenChildForm(tRIPEXPENSESREPORT);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(tRIPEXPENSESREPORT);
            }
        }

        private void tRIPMATERIALUNLOADINGLABOURToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (tRIPMATERIALUNLOADINGLABOURREPORT == null || tRIPMATERIALUNLOADINGLABOURREPORT.IsDisposed)
            {
                // Create a new instance of TRIPMATERIALUNLOADINGLABOURREPORT
                tRIPMATERIALUNLOADINGLABOURREPORT = new TRIPMATERIALUNLOADINGLABOURREPORT();

                // Set the owner of the form
                tRIPMATERIALUNLOADINGLABOURREPORT.Owner = this;

                // Open the TRIPMATERIALUNLOADINGLABOURREPORT child form
                OpenChildForm(tRIPMATERIALUNLOADINGLABOURREPORT);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(tRIPMATERIALUNLOADINGLABOURREPORT);
            }
        }
        private void pROFITLOSSREPORTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A disposed instance counts as closed, so reopening after the user closed this report
            // builds a new one.
            if (pROFITANDLOSSREPORT == null || pROFITANDLOSSREPORT.IsDisposed)
            {
                pROFITANDLOSSREPORT = new PROFITANDLOSSREPORT();
                pROFITANDLOSSREPORT.Owner = this;
                OpenChildForm(pROFITANDLOSSREPORT);
                UpdateOpenFormsMenu();
            }
            else
            {
                BringFormToFront(pROFITANDLOSSREPORT);
            }
        }

        private void dAYBOOKHEADREPORTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (dAYBOOKHEADREPORT == null || dAYBOOKHEADREPORT.IsDisposed)
            {
                // Create a new instance of DAYBOOKHEADREPORT
                dAYBOOKHEADREPORT = new DAYBOOKHEADREPORT();

                // Set the owner of the form
                dAYBOOKHEADREPORT.Owner = this;

                // Open the DAYBOOKHEADREPORT child form
                OpenChildForm(dAYBOOKHEADREPORT);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(dAYBOOKHEADREPORT);
            }
        }

        private void tRIPNCTBPENDINGToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (pENDINGTRIPNCTBREPORT == null || pENDINGTRIPNCTBREPORT.IsDisposed)
            {
                // Create a new instance of PENDINGTRIPNCTBREPORT
                pENDINGTRIPNCTBREPORT = new PENDINGTRIPNCTBREPORT();

                // Set the owner of the form
                pENDINGTRIPNCTBREPORT.Owner = this;

                // Open the PENDINGTRIPNCTBREPORT child form
                OpenChildForm(pENDINGTRIPNCTBREPORT);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(pENDINGTRIPNCTBREPORT);
            }
        }

        private void vEHICLEWISETRIPBILLINGEXPENSESREPORTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (vEHICLETRIPREPORT == null || vEHICLETRIPREPORT.IsDisposed)
            {
                // Create a new instance of VEHICLETRIPREPORT
                vEHICLETRIPREPORT = new VEHICLETRIPREPORT();

                // Set the owner of the form
                vEHICLETRIPREPORT.Owner = this;

                // Open the VEHICLETRIPREPORT child form
                OpenChildForm(vEHICLETRIPREPORT);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(vEHICLETRIPREPORT);
            }
        }

        private void iMPORTEXPORTMATERIALLOCATIONROUTEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (iMPORTEXPORTMLR == null || iMPORTEXPORTMLR.IsDisposed)
            {
                // Create a new instance of IMPORTEXPORTMLR
                iMPORTEXPORTMLR = new IMPORTEXPORTMLR();

                // Set the owner of the form
                iMPORTEXPORTMLR.Owner = this;

                // Open the IMPORTEXPORTMLR child form
                OpenChildForm(iMPORTEXPORTMLR);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(iMPORTEXPORTMLR);
            }
        }

        private void dAILYRPREGISTERToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (dAILYRPREGISTER == null || dAILYRPREGISTER.IsDisposed)
            {
                // Create a new instance of DAILYRPREGISTER
                dAILYRPREGISTER = new DAILYRPREGISTER();

                // Invoke DATA method
                dAILYRPREGISTER.DATA(passuid, pwd, gettype);

                // Set the owner of the form
                dAILYRPREGISTER.Owner = this;

                // Open the DAILYRPREGISTER child form
                OpenChildForm(dAILYRPREGISTER);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(dAILYRPREGISTER);
            }
        }

        private void dAILYRPREGISTERREPORTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (dAILYRPREGISTERREPORT == null || dAILYRPREGISTERREPORT.IsDisposed)
            {
                // Create a new instance of DAILYRPREGISTERREPORT
                dAILYRPREGISTERREPORT = new DAILYRPREGISTERREPORT();

                // Set the owner of the form
                dAILYRPREGISTERREPORT.Owner = this;

                // Open the DAILYRPREGISTERREPORT child form
                OpenChildForm(dAILYRPREGISTERREPORT);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(dAILYRPREGISTERREPORT);
            }
        }
        private void pRODUCTSTOCKINOUTREPORTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (pRODUCTSTOCKINOUTFORM == null || pRODUCTSTOCKINOUTFORM.IsDisposed)
            {
                // Create a new instance of PRODUCTSTOCKINOUTFORM
                pRODUCTSTOCKINOUTFORM = new PRODUCTSTOCKINOUTFORM();

                // Set the owner of the form
                pRODUCTSTOCKINOUTFORM.Owner = this;

                // Open the PRODUCTSTOCKINOUTFORM child form
                OpenChildForm(pRODUCTSTOCKINOUTFORM);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(pRODUCTSTOCKINOUTFORM);
            }
        }

        private void bILLHISTORYREPORTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (bILLHISTORY == null || bILLHISTORY.IsDisposed)
            {
                // Create a new instance of BILLHISTORY
                bILLHISTORY = new BILLHISTORY();

                // Set the owner of the form
                bILLHISTORY.Owner = this;

                // Open the BILLHISTORY child form
                OpenChildForm(bILLHISTORY);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(bILLHISTORY);
            }
        }

        private void oTHERMASTERToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (oTHERMASTER == null || oTHERMASTER.IsDisposed)
            {
                // Create a new instance of OTHERMASTER
                oTHERMASTER = new OTHERMASTER();

                // Invoke DATA method
                oTHERMASTER.DATA(passuid, pwd, gettype);

                // Set the owner of the form
                oTHERMASTER.Owner = this;

                // Open the OTHERMASTER child form
                OpenChildForm(oTHERMASTER);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(oTHERMASTER);
            }
        }

        private void btnGENERATEBILLCASH_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (gENERATEBILLCASH == null || gENERATEBILLCASH.IsDisposed)
            {
                // Create a new instance of GENERATEBILLCASH
                gENERATEBILLCASH = new GENERATEBILLCASH();

                // Invoke DATA method
                gENERATEBILLCASH.DATA(passuid, pwd, gettype);

                // Set the owner of the form
                gENERATEBILLCASH.Owner = this;

                // Open the GENERATEBILLCASH child form
                OpenChildForm(gENERATEBILLCASH);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(gENERATEBILLCASH);
            }
        }

        private void mATERIALALLOTMENTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (mATERIALALLOTMENT == null || mATERIALALLOTMENT.IsDisposed)
            {
                // Create a new instance of MATERIALALLOTMENT
                mATERIALALLOTMENT = new MATERIALALLOTMENT();

                // Invoke DATA method
                mATERIALALLOTMENT.DATA(passuid, pwd, gettype);

                // Set the owner of the form
                mATERIALALLOTMENT.Owner = this;

                // Open the MATERIALALLOTMENT child form
                OpenChildForm(mATERIALALLOTMENT);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(mATERIALALLOTMENT);
            }
        }

        private void btnGENERALENTRY_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (gENERALENTRY == null || gENERALENTRY.IsDisposed)
            {
                // Create a new instance of GENERALENTRY
                gENERALENTRY = new GENERALENTRY();

                // Invoke DATA method
                gENERALENTRY.DATA(passuid, pwd, gettype);

                // Set the owner of the form
                gENERALENTRY.Owner = this;

                // Open the GENERALENTRY child form
                OpenChildForm(gENERALENTRY);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(gENERALENTRY);
            }
        }
        private void dAYBOOKHEADMASTERToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (dAYBOOKHEADMASTER == null || dAYBOOKHEADMASTER.IsDisposed)
            {
                // Create a new instance of DAYBOOKHEADMASTER
                dAYBOOKHEADMASTER = new DAYBOOKHEADMASTER();

                // Invoke DATA method
                dAYBOOKHEADMASTER.DATA(passuid, pwd, gettype);

                // Set the owner of the form
                dAYBOOKHEADMASTER.Owner = this;

                // Open the DAYBOOKHEADMASTER child form
                OpenChildForm(dAYBOOKHEADMASTER);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(dAYBOOKHEADMASTER);
            }
        }
        /// <summary>
        /// This handler shares bANKMASTER with bANKMASTERToolStripMenuItem_Click. Both create the
        /// screen the same way and hand over the user details before opening.
        /// </summary>
        private void btnBANKMASTER_Click(object sender, EventArgs e)
        {
            if (bANKMASTER == null || bANKMASTER.IsDisposed)
            {
                bANKMASTER = new BANKMASTER();
                // The user details must be set before OpenChildForm so the screen has them when it
                // opens.
                bANKMASTER.DATA(passuid, pwd, gettype);
                bANKMASTER.Owner = this;
                OpenChildForm(bANKMASTER);
                UpdateOpenFormsMenu();
            }
            else
            {
                BringFormToFront(bANKMASTER);
            }
        }
        /// <summary>
        /// Same body as btnBANKMASTER_Click. Keep the two in step when changing how this screen
        /// opens.
        /// </summary>
        private void bANKMASTERToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (bANKMASTER == null || bANKMASTER.IsDisposed)
            {
                bANKMASTER = new BANKMASTER();
                bANKMASTER.DATA(passuid, pwd, gettype);
                bANKMASTER.Owner = this;
                OpenChildForm(bANKMASTER);
                UpdateOpenFormsMenu();
            }
            else
            {
                BringFormToFront(bANKMASTER);
            }
        }

        /// <summary>
        /// This handler shares pAYMENTVOUCHERONE with btnPAYMENTENTRY_Click, so the menu item and
        /// the button reach the same single voucher screen.
        /// </summary>
        private void pAYMENTENTRYToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pAYMENTVOUCHERONE == null || pAYMENTVOUCHERONE.IsDisposed)
            {
                pAYMENTVOUCHERONE = new PAYMENTVOUCHERONE();
                pAYMENTVOUCHERONE.DATA(passuid, pwd, gettype);
                pAYMENTVOUCHERONE.Owner = this;
                OpenChildForm(pAYMENTVOUCHERONE);
                UpdateOpenFormsMenu();
            }
            else
            {
                BringFormToFront(pAYMENTVOUCHERONE);
            }
        }

        private void eXPORTCHALLANToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Same body as the payment entry menu handler. Keep the two in step.
        /// </summary>
        private void btnPAYMENTENTRY_Click(object sender, EventArgs e)
        {
            if (pAYMENTVOUCHERONE == null || pAYMENTVOUCHERONE.IsDisposed)
            {
                pAYMENTVOUCHERONE = new PAYMENTVOUCHERONE();
                pAYMENTVOUCHERONE.DATA(passuid, pwd, gettype);
                pAYMENTVOUCHERONE.Owner = this;
                OpenChildForm(pAYMENTVOUCHERONE);
                UpdateOpenFormsMenu();
            }
            else
            {
                BringFormToFront(pAYMENTVOUCHERONE);
            }
        }

        /// <summary>
        /// This screen is not kept in a field and is not opened through OpenChildForm. It is shown
        /// as a separate window owned by the main form, and it is not part of the open-forms menu
        /// refresh.
        /// </summary>
        private void aLLOWEDFIRMToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ALLOWEDFIRM ALLOWEDFIRM = new ALLOWEDFIRM();
            // A null result from IsFormAlreadyOpen is taken to mean no ALLOWEDFIRM window is open.
            // Only in that case is the new instance given an owner and shown.
            if (IsFormAlreadyOpen(typeof(ALLOWEDFIRM)) == null)
            {
                // An owned window stays above its owner and is minimized and closed along with it.
                ALLOWEDFIRM.Owner = this;
                ALLOWEDFIRM.Show();
            }
            else
            {
                IsFormAlreadyOpen(typeof(ALLOWEDFIRM)).BringToFront();
                IsFormAlreadyOpen(typeof(ALLOWEDFIRM)).Focus();
            }
        }

        /// <summary>
        /// This handler shares pCFIFFCOFCIENTRY with btnPCFIFFCOFCIENTRY_Click. Both hand over the
        /// user details before opening.
        /// </summary>
        private void pCFIFFOCFICENTRYToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pCFIFFCOFCIENTRY == null || pCFIFFCOFCIENTRY.IsDisposed)
            {
                pCFIFFCOFCIENTRY = new PCFIFFCOFCIENTRY();
                pCFIFFCOFCIENTRY.DATA(passuid, pwd, gettype);
                pCFIFFCOFCIENTRY.Owner = this;
                OpenChildForm(pCFIFFCOFCIENTRY);
                UpdateOpenFormsMenu();
            }
            else
            {
                BringFormToFront(pCFIFFCOFCIENTRY);
            }
        }

        private void rRENTRYToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if the form is already open and not disposed
            if (rRENTRY == null || rRENTRY.IsDisposed)
            {
                // Create a new instance of RRENTRY
                rRENTRY = new RRENTRY();

                // Invoke DATA method
                rRENTRY.DATA(passuid, pwd, gettype);

                // Set the owner of the form
                rRENTRY.Owner = this;

                // Open the RRENTRY child form
                OpenChildForm(rRENTRY);

                // Update open forms menu
                UpdateOpenFormsMenu();
            }
            else
            {
                // Bring the existing form to the front
                BringFormToFront(rRENTRY);
            }
        }

        /// <summary>
        /// BringFormToFront does nothing for a null or disposed form, so a stale field can be
        /// passed without a check. It restores a minimized window first, because raising a
        /// minimized window alone would leave it on the taskbar.
        /// </summary>
        private void BringFormToFront(Form targetForm)
        {
            if (targetForm != null && !targetForm.IsDisposed)
            {
                if (targetForm.WindowState == FormWindowState.Minimized)
                {
                    targetForm.WindowState = FormWindowState.Normal; // Restore the window state
                }

                // BringToFront only reorders the window among its siblings, and Focus and Activate
                // act within this application. These three calls are followed by the native call
                // below.
                targetForm.BringToFront();
                targetForm.Focus();
                targetForm.Activate();

                // Call the native SetForegroundWindow function to bring the form to the front;
                // user32 exists on Windows only.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    SetForegroundWindow(targetForm.Handle);
            }
        }

        /// <summary>
        /// This works like the allowed-firm screen: a separate owned window, shown only when
        /// IsFormAlreadyOpen finds none of this type.
        /// </summary>
        private void bILLFORMATCONFIGURATIONToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BILLFORMATCONFIG BILLFORMATCONFIG = new BILLFORMATCONFIG();
            if (IsFormAlreadyOpen(typeof(BILLFORMATCONFIG)) == null)
            {
                BILLFORMATCONFIG.Owner = this;
                BILLFORMATCONFIG.Show();
            }
            else
            {
                IsFormAlreadyOpen(typeof(BILLFORMATCONFIG)).BringToFront();
                IsFormAlreadyOpen(typeof(BILLFORMATCONFIG)).Focus();
            }
        }
        private void pbACTBLINKER_Click(object sender, EventArgs e)
        {
            CHECKVEHICLEBLINK();
        }

        /// <summary>
        /// This handler keeps the chosen session in the combo box from being erased with the Delete
        /// key.
        /// </summary>
        private void cmbSession_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Handle the Delete key press
                e.Handled = true; // This prevents the default behavior (deleting the selected text)
            }
        }
        /// <summary>
        /// The default screen follows the same single-instance rule as the report screens and is
        /// listed in the open-forms menu once created.
        /// </summary>
        private void dEFAULTFORMToolStripMenuItem_Click(object sender, EventArgs e)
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
        /// <summary>
        /// PreTransactionType is shown as a separate owned window. It is not opened through
        /// OpenChildForm and is not tracked in a field.
        /// </summary>
        private void btnPRETRANTYPE_Click(object sender, EventArgs e)
        {
            PreTransactionType preTransactionType = new PreTransactionType();
            if (IsFormAlreadyOpen(typeof(PreTransactionType)) == null)
            {
                preTransactionType.Owner = this;
                preTransactionType.Show();
            }
            else
            {
                IsFormAlreadyOpen(typeof(PreTransactionType)).BringToFront();
                IsFormAlreadyOpen(typeof(PreTransactionType)).Focus();
            }
        }
        /// <summary>
        /// TRANSACTIONTYPE is shown as a separate owned window and is checked by type through
        /// IsFormAlreadyOpen.
        /// </summary>
        private void btnREFSETUP_Click(object sender, EventArgs e)
        {
            TRANSACTIONTYPE TRANSACTIONTYPE = new TRANSACTIONTYPE();
            if (IsFormAlreadyOpen(typeof(TRANSACTIONTYPE)) == null)
            {
                TRANSACTIONTYPE.Owner = this;
                TRANSACTIONTYPE.Show();
            }
            else
            {
                IsFormAlreadyOpen(typeof(TRANSACTIONTYPE)).BringToFront();
                IsFormAlreadyOpen(typeof(TRANSACTIONTYPE)).Focus();
            }
        }

        /// <summary>
        /// CREATEALTERQUERY is shown as a separate owned window and is checked by type through
        /// IsFormAlreadyOpen.
        /// </summary>
        private void btnCAQUERY_Click(object sender, EventArgs e)
        {
            CREATEALTERQUERY CREATEALTERQUERY = new CREATEALTERQUERY();
            if (IsFormAlreadyOpen(typeof(CREATEALTERQUERY)) == null)
            {
                CREATEALTERQUERY.Owner = this;
                CREATEALTERQUERY.Show();
            }
            else
            {
                IsFormAlreadyOpen(typeof(CREATEALTERQUERY)).BringToFront();
                IsFormAlreadyOpen(typeof(CREATEALTERQUERY)).Focus();
            }
        }

        /// <summary>
        /// ADDFORM is shown as a separate owned window and is checked by type through
        /// IsFormAlreadyOpen.
        /// </summary>
        private void btnADDFORM_Click(object sender, EventArgs e)
        {
            ADDFORM addFORM = new ADDFORM();
            if (IsFormAlreadyOpen(typeof(ADDFORM)) == null)
            {
                addFORM.Owner = this;
                addFORM.Show();
            }
            else
            {
                IsFormAlreadyOpen(typeof(ADDFORM)).BringToFront();
                IsFormAlreadyOpen(typeof(ADDFORM)).Focus();
            }
        }
        /// <summary>
        /// Same body as pCFIFFOFOCFICENTRYToolStripMenuItem_Click, sharing the pCFIFFCOFCIENTRY
        /// field. Keep the two in step.
        /// </summary>
        private void btnPCFIFFCOFCIENTRY_Click(object sender, EventArgs e)
        {
            if (pCFIFFCOFCIENTRY == null || pCFIFFCOFCIENTRY.IsDisposed)
            {
                pCFIFFCOFCIENTRY = new PCFIFFCOFCIENTRY();
                pCFIFFCOFCIENTRY.DATA(passuid, pwd, gettype);
                pCFIFFCOFCIENTRY.Owner = this;
                OpenChildForm(pCFIFFCOFCIENTRY);
                UpdateOpenFormsMenu();
            }
            else
            {
                BringFormToFront(pCFIFFCOFCIENTRY);
            }
        }
        /// <summary>
        /// The user details are handed over only when a new instance is created.
        /// </summary>
        private void btnGENERATEBILLPCF_Click(object sender, EventArgs e)
        {
            if (gENERATEBILLPCF == null || gENERATEBILLPCF.IsDisposed)
            {
                gENERATEBILLPCF = new GENERATEBILLPCF();
                gENERATEBILLPCF.DATA(passuid, pwd, gettype);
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
        /// This handler shares sETHEADERFOOTER with the menu handler below, so both entry points
        /// reach one instance.
        /// </summary>
        private void btnSETHEADERFOOTER_Click(object sender, EventArgs e)
        {
            if (sETHEADERFOOTER == null || sETHEADERFOOTER.IsDisposed)
            {
                sETHEADERFOOTER = new SETHEADERFOOTER();
                sETHEADERFOOTER.Owner = this;
                OpenChildForm(sETHEADERFOOTER);
                UpdateOpenFormsMenu();
            }
            else
            {
                BringFormToFront(sETHEADERFOOTER);
            }
        }

        /// <summary>
        /// Same body as btnSETHEADERFOOTER_Click. Keep the two in step.
        /// </summary>
        private void sETHEADERFOOTERToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (sETHEADERFOOTER == null || sETHEADERFOOTER.IsDisposed)
            {
                sETHEADERFOOTER = new SETHEADERFOOTER();
                sETHEADERFOOTER.Owner = this;
                OpenChildForm(sETHEADERFOOTER);
                UpdateOpenFormsMenu();
            }
            else
            {
                BringFormToFront(sETHEADERFOOTER);
            }
        }

        /// <summary>
        /// The group master screen opens without user details, unlike the master screens that call
        /// DATA.
        /// </summary>
        private void gROUPMASTERoolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (cREATEGROUP == null || cREATEGROUP.IsDisposed)
            {
                cREATEGROUP = new CREATEGROUP();
                cREATEGROUP.Owner = this;
                OpenChildForm(cREATEGROUP);
                UpdateOpenFormsMenu();
            }
            else
            {
                BringFormToFront(cREATEGROUP);
            }
        }

        /// <summary>
        /// The permit master screen opens without user details, unlike the master screens that call
        /// DATA.
        /// </summary>
        private void pERMITSUBPERMITMASTERToolStripMenuItem_Click(object sender, EventArgs e)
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
        /// This handler shares vEHICLEDETAIL with the menu handler below, so both entry points
        /// reach one instance.
        /// </summary>
        private void btnVEHICLEDETAIL_Click(object sender, EventArgs e)
        {
            if (vEHICLEDETAIL == null || vEHICLEDETAIL.IsDisposed)
            {
                vEHICLEDETAIL = new VEHICLEDETAIL();
                vEHICLEDETAIL.Owner = this;
                OpenChildForm(vEHICLEDETAIL);
                UpdateOpenFormsMenu();
            }
            else
            {
                BringFormToFront(vEHICLEDETAIL);
            }
        }

        /// <summary>
        /// Same body as btnVEHICLEDETAIL_Click. Keep the two in step.
        /// </summary>
        private void vEHICLEDETAILToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (vEHICLEDETAIL == null || vEHICLEDETAIL.IsDisposed)
            {
                vEHICLEDETAIL = new VEHICLEDETAIL();
                vEHICLEDETAIL.Owner = this;
                OpenChildForm(vEHICLEDETAIL);
                UpdateOpenFormsMenu();
            }
            else
            {
                BringFormToFront(vEHICLEDETAIL);
            }
        }

        /// <summary>
        /// Logging out clears the user's logged-in flag in the database, then closes every screen,
        /// resets the sign-in inputs and shows the sign-in panel again. btnLOGOUT_Click carries the
        /// same steps, so a change here must be copied there.
        /// </summary>
        private void lOGOUTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The row is matched on either the plain user id or its encrypted form, so one
                // statement clears the flag however the id is stored. Logged is written as the
                // text '0'.
                string Query = "update TELRONO_LOGIN set Logged='0' where User_Id=@User_Id or User_Id=@UID";
                // cmd and con are fields shared across the form. The connection is opened only for
                // this statement and closed straight after.
                cmd = new SqlCommand(Query, con);
                cmd.Parameters.AddWithValue("@User_Id", textuid);
                // The encrypted id is made from textuid, so this parameter must be built before
                // textuid is cleared below.
                cmd.Parameters.AddWithValue("@UID", TRANSPORTMANAGEMENTSOFTWARE.CLASS.EDPassword.Encrypt(textuid));
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
                // textuid is cleared only after the update has run. Clearing it earlier would send
                // empty values, and the update would miss the user's row.
                textuid = "";
                // Open screens are closed before the sign-in panel is shown, so no screen from the
                // previous session stays reachable behind it.
                closeAllActiveForm();
                panel2.Visible = false;
                panel1.Visible = true;
                // Both sign-in boxes go back to masked entry and their show toggles are switched
                // off. This way the next user's id and password start hidden.
                txtUID.UseSystemPasswordChar = true;
                txtPWD.UseSystemPasswordChar = true;
                ceLearningToggleUserId.IsOn = false;
                ceLearningTogglePassword.IsOn = false;
                KEYNONE();
                // The vehicle document timers run only when alerts are on. The value must equal
                // "Y" exactly, and any other value leaves the timers as they are.
                if (vedocalertshow.Equals("Y"))
                {
                    vehicleexpiretimer.Stop();
                    sw?.Stop();
                }
                // The window title goes back to its signed-out text, so it no longer carries
                // anything from the previous session.
                this.Text = "Sutra TMS-TELRONO TECH";
                txtUID.Focus();
            }
            catch (SqlException s)
            {
                // If opening the connection or running the update throws, none of the later steps
                // run. textuid keeps its value, the screens stay open, and the sign-in panel is
                // not shown.
                s.ToString();
            }
            catch (Exception s)
            {
                s.ToString();
            }
            finally
            {
                // The finally block closes the shared connection even when the statement throws,
                // so the next con.Open does not find it already open. Closing a connection that is
                // already closed raises no error.
                con.Close();
            }
        }

        /// <summary>
        /// This handler has the same body as lOGOUTToolStripMenuItem_Click, and the same order
        /// applies. The update runs with textuid before textuid is cleared, and the connection is
        /// closed in finally.
        /// </summary>
        private void btnLOGOUT_Click(object sender, EventArgs e)
        {
            try
            {
                string Query = "update TELRONO_LOGIN set Logged='0' where User_Id=@User_Id or User_Id=@UID";
                cmd = new SqlCommand(Query, con);
                cmd.Parameters.AddWithValue("@User_Id", textuid);
                // The encrypted id must be built from textuid before textuid is set to empty.
                cmd.Parameters.AddWithValue("@UID", TRANSPORTMANAGEMENTSOFTWARE.CLASS.EDPassword.Encrypt(textuid));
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
                // The timers are stopped only when alerts are on, which means the value equals "Y"
                // exactly.
                if (vedocalertshow.Equals("Y"))
                {
                    vehicleexpiretimer.Stop();
                    sw?.Stop();
                }
                this.Text = "Sutra TMS-TELRONO TECH";
                txtUID.Focus();
            }
            catch (SqlException s)
            {
                s.ToString();
            }
            catch (Exception s)
            {
                s.ToString();
            }
            finally
            {
                con.Close();
            }
        }
    }
}
