/*
 * Applies one user's stored menu permissions to the form and keeps a vehicle-expiry warning label
 * up to date. CFMENUENABLEDDISABLED reads that user's permission rows and matches each row's
 * MenuName against fixed captions. For each match it sets the Enabled state of a menu item, and
 * for some captions a button as well, and assigns many items a keyboard shortcut.
 * CHECKVEHICLEBLINK runs a stored procedure and shows a red blinking warning when it returns rows,
 * or hides the label when it returns none; vehicleexpiretimer_Tick repeats that check on every
 * tick. Both methods reuse the form's con connection and reassign its da adapter field.
 */
using ClosedXML.Excel;
using CrystalDecisions.CrystalReports.Engine;
using Guna.UI2.WinForms;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class LOGIN : Form
    {
        #region MENU-VISIBLE/INVISIBLE

        /// <summary>
        /// Enables or disables controls for userid from its permission rows. Only controls whose
        /// caption appears in those rows are touched; an item with no row keeps whatever Enabled
        /// state it already had. So calling this for a second user without resetting controls can
        /// leave the first user's state on captions the second user has no row for. Errors are
        /// shown in a message box and not passed to the caller.
        /// </summary>
        public void CFMENUENABLEDDISABLED(string userid)
        {
            // Everything from the query to the last row runs in one try block, so a failure
            // anywhere stops the remaining rows and jumps to the handlers at the end.
            try
            {
                // The user id is supplied through the @UserId parameter; AddWithValue infers the
                // SQL type from the .NET string, so it is sent as nvarchar.
                string sqlquery = "select MenuName,IsActive,IsTrue from PCSNP_USERPERMISSION where UserId=@UserId";

                // da is a form-level field, so this replaces any adapter left by an earlier call,
                // including the one CHECKVEHICLEBLINK creates. Fill opens con itself if it is
                // closed.
                da = new SqlDataAdapter(sqlquery, con);
                da.SelectCommand.Parameters.AddWithValue("@UserId", userid);
                // dtMENU is recreated on each call so rows from an earlier user never mix with
                // this user's rows; the filled table stays on the form after the method returns.
                dtMENU = new DataTable();
                da.Fill(dtMENU);

                //  MANAGE SETUP-USER-SETTING-PERMISSION //
                if (dtMENU.Rows.Count > 0)
                {
                    // When the user has no rows the loop never runs and nothing changes. Each row
                    // is tested against every caption below, a row matching none is ignored, and
                    // if two rows share a caption the later one in result order decides the final
                    // state.
                    foreach (DataRow row in dtMENU.AsEnumerable())
                    {
                        // COMPANY MODIFICATION //
                        if (row["MenuName"].ToString().Equals("COMPANY MODIFICATION"))
                        {
                            // String.Equals compares ordinally and case-sensitively, so the stored
                            // MenuName must equal the literal exactly, spaces and punctuation
                            // included. bool.Parse accepts True or False in any case with
                            // surrounding white space, which is what a bit column's Boolean gives
                            // through ToString. A NULL IsTrue becomes an empty string, throws
                            // FormatException and ends the loop through the catch below.
                            cOMPANYMODIFICATIONToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            // The shortcut is assigned only when a row for this caption exists,
                            // whichever way IsTrue set the item; here it is Alt+M.
                            this.cOMPANYMODIFICATIONToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Alt)));
                        }

                        // CREATE FIRM //
                        if (row["MenuName"].ToString().Equals("CREATE FIRM"))
                        {
                            cREATEFIRMToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            // The setup entries use Alt plus a letter: F here, then U, N, P, B and
                            // R for the following items. The seven letters M, F, U, N, P, B and R
                            // are all different, so no two of these items share a key.
                            this.cREATEFIRMToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Alt)));
                        }

                        // CREATE USER //
                        if (row["MenuName"].ToString().Equals("CREATE USER"))
                        {
                            cREATEUSERToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            this.cREATEUSERToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Alt)));
                        }

                        // USER PERMISSION //
                        if (row["MenuName"].ToString().Equals("USER PERMISSION"))
                        {
                            uSERPERMISSIONToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            this.uSERPERMISSIONToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Alt)));
                        }

                        // CHANGE PASSWORD //
                        if (row["MenuName"].ToString().Equals("CHANGE PASSWORD"))
                        {
                            cHANGEPASSWORDToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            this.cHANGEPASSWORDToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Alt)));
                        }

                        // DATABASE BACKUP //
                        if (row["MenuName"].ToString().Equals("DATABASE BACKUP"))
                        {
                            dATABASEBACKUPToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            this.dATABASEBACKUPToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Alt)));
                        }

                        // REFERENCE SETUP //
                        if (row["MenuName"].ToString().Equals("REFERENCE SETUP"))
                        {
                            rEFERENCESETUPToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            this.rEFERENCESETUPToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Alt)));
                            // This caption also drives btnREFSETUP, so the menu item and the
                            // button end with the same state from the same row.
                            btnREFSETUP.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // CREATE MATERIAL & LOCATION //
                        if (row["MenuName"].ToString().Equals("CREATE MATERIAL/LOCATION"))
                        {
                            cREATEPARTICULARLOCATIONToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            btnCP.Enabled = bool.Parse(row["IsTrue"].ToString());
                            // From this caption the Alt shortcuts move to function keys, one per
                            // item: Alt+F1 here, continuing through Alt+F9 on OTHER MASTER.
                            this.cREATEPARTICULARLOCATIONToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F1 | System.Windows.Forms.Keys.Alt)));
                        }

                        // CREATE PRODUCT // 
                        if (row["MenuName"].ToString().Equals("CREATE PRODUCT"))
                        {
                            // From here many captions set a menu item and a button together;
                            // bool.Parse runs once per control on the same IsTrue text, so both
                            // get the same result.
                            cREATEPRODUCTToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            btnCREATEPRODUCT.Enabled = bool.Parse(row["IsTrue"].ToString());
                            this.cREATEPRODUCTToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F2 | System.Windows.Forms.Keys.Alt)));
                        }

                        // CREATE ROUTE //
                        if (row["MenuName"].ToString().Equals("CREATE ROUTE"))
                        {
                            cREATEROUTEToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            btnCROUTE.Enabled = bool.Parse(row["IsTrue"].ToString());
                            this.cREATEROUTEToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F3 | System.Windows.Forms.Keys.Alt)));
                        }

                        // VEHICLE MASTER //
                        if (row["MenuName"].ToString().Equals("VEHICLE MASTER"))
                        {
                            vEHICLEMASTERToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            btnVEHICLEMASTER.Enabled = bool.Parse(row["IsTrue"].ToString());
                            this.vEHICLEMASTERToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt)));
                        }

                        // PARTY MASTER //
                        if (row["MenuName"].ToString().Equals("PARTY MASTER"))
                        {
                            pARTYMASTERToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            btnPARTYMASTER.Enabled = bool.Parse(row["IsTrue"].ToString());
                            this.pARTYMASTERToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F5 | System.Windows.Forms.Keys.Alt)));
                        }

                        // EMPLOYEE MASTER // 
                        if (row["MenuName"].ToString().Equals("EMPLOYEE MASTER"))
                        {
                            eMPLOYEEMASTERToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            this.eMPLOYEEMASTERToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F6 | System.Windows.Forms.Keys.Alt)));
                            btnEMPLOYEEMASTER.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // BANK MASTER // 
                        if (row["MenuName"].ToString().Equals("BANK MASTER"))
                        {
                            bANKMASTERToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            this.bANKMASTERToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F7 | System.Windows.Forms.Keys.Alt)));
                            btnBANKMASTER.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // ACCOUNT HEAD MASTER // 
                        if (row["MenuName"].ToString().Equals("DAYBOOK HEAD MASTER"))
                        {
                            // The caption tested is DAYBOOK HEAD MASTER, so only a row stored with
                            // exactly that text changes this item and gives it Alt+F8.
                            dAYBOOKHEADMASTERToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            this.dAYBOOKHEADMASTERToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F8 | System.Windows.Forms.Keys.Alt)));
                        }

                        // OTHER MASTER //
                        if (row["MenuName"].ToString().Equals("OTHER MASTER"))
                        {
                            oTHERMASTERToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            this.oTHERMASTERToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F9 | System.Windows.Forms.Keys.Alt)));
                        }
                        // GROUP/SUBGROUP MASTER //
                        if (row["MenuName"].ToString().Equals("GROUP/SUBGROUP MASTER"))
                        {
                            // GROUP/SUBGROUP MASTER through SETTLEMENT MASTER only toggle a menu
                            // item and assign no shortcut, so those items keep whatever
                            // ShortcutKeys they already had.
                            gROUPMASTERoolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // PERMIT/SUBPERMIT MASTER //
                        if (row["MenuName"].ToString().Equals("PERMIT/SUBPERMIT MASTER"))
                        {
                            pERMITSUBPERMITMASTERToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }
                        //SET HEADER // 
                        if (row["MenuName"].ToString().Equals("SET HEADER & FOOTER"))
                        {
                            sETHEADERFOOTERToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // TAXCODE SETUP // 
                        if (row["MenuName"].ToString().Equals("TAX CODE SETUP"))
                        {
                            tAXCODESETUPToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // TAX STRUCTURE // 
                        if (row["MenuName"].ToString().Equals("TAX STRUCTURE"))
                        {
                            tAXSTRUCTUREToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // SETTLEMENT MASTER //
                        if (row["MenuName"].ToString().Equals("SETTLEMENT MASTER"))
                        {
                            sETTLEMENTMASTERToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // MATERIAL ALLOTMENT // 
                        if (row["MenuName"].ToString().Equals("MATERIAL ALLOTMENT"))
                        {
                            mATERIALALLOTMENTToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            // Transaction entries use Control instead of Alt: Ctrl+F1 here,
                            // through Ctrl+F9 on GENERATE BILL(IFFCO). Because the modifier
                            // differs, Ctrl+F1 does not collide with Alt+F1 on CREATE
                            // MATERIAL/LOCATION.
                            this.mATERIALALLOTMENTToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F1 | System.Windows.Forms.Keys.Control)));
                        }

                        // PCF/IIFCO/FCI ENTRY // 
                        if (row["MenuName"].ToString().Equals("PCF/IFFCO/FCI ENTRY"))
                        {
                            // The literal is PCF/IFFCO/FCI ENTRY and must match the stored text
                            // exactly; btnPCFIFFCOFCIENTRY follows the same flag.
                            pCFIFFOCFICENTRYToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            this.pCFIFFOCFICENTRYToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F2 | System.Windows.Forms.Keys.Control)));
                            btnPCFIFFCOFCIENTRY.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // RR ENTRY // 
                        if (row["MenuName"].ToString().Equals("RR ENTRY"))
                        {
                            rRENTRYToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            this.rRENTRYToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F3 | System.Windows.Forms.Keys.Control)));
                            btnRRENTRY.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // RR GODOWN/DIRECT ENTRY //
                        if (row["MenuName"].ToString().Equals("RR GODOWN/DIRECT ENTRY"))
                        {
                            rRGODOWNDIRECTENTRYToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            this.rRGODOWNDIRECTENTRYToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Control)));
                            btnRRGODOWNDIRECTENTRY.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // RR EXPENSES ENTRY // 
                        if (row["MenuName"].ToString().Equals("RR EXPENSES"))
                        {
                            // The caption is RR EXPENSES, without the word ENTRY, so only that
                            // stored text changes this item and btnRREXPENSESENTRY.
                            rREXPENSESENTRYToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            this.rREXPENSESENTRYToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F5 | System.Windows.Forms.Keys.Control)));
                            btnRREXPENSESENTRY.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // SUBMIT CHALLAN //
                        if (row["MenuName"].ToString().Equals("SUBMIT CHALLAN"))
                        {
                            sUBMITCHALLANToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            // SUBMIT CHALLAN gets Ctrl+F6 but has no button tied to it.
                            this.sUBMITCHALLANToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F6 | System.Windows.Forms.Keys.Control)));
                        }

                        // GENERATE BILL (RACK) // 
                        if (row["MenuName"].ToString().Equals("GENERATE BILL(RACK)"))
                        {
                            gENERATEBILLRACKToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            this.gENERATEBILLRACKToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F7 | System.Windows.Forms.Keys.Control)));
                            btnGENERATEBILLRACK.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // GENERATE BILL (PCF) // 
                        if (row["MenuName"].ToString().Equals("GENERATE BILL(PCF)"))
                        {
                            gENERATEBILLPCFToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            this.gENERATEBILLPCFToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F8 | System.Windows.Forms.Keys.Control)));
                            btnGENERATEBILLPCF.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // GENERATE BILL (IFFCO) // 
                        if (row["MenuName"].ToString().Equals("GENERATE BILL(IFFCO)"))
                        {
                            gENERATEBILLIFFCOToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            this.gENERATEBILLIFFCOToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F9 | System.Windows.Forms.Keys.Control)));
                            btnGENERATEBILLIFFCO.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // GENERATE BILL (FCI) //
                        if (row["MenuName"].ToString().Equals("GENERATE BILL(FCI)"))
                        {
                            gENERATEBILLFCIToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            // After the function keys, shortcuts continue as Ctrl plus a digit,
                            // written as OR-ed Keys flags. LButton (0x01), ShiftKey (0x10) and
                            // Space (0x20) combine to 0x31, the value of Keys.D1, so this is
                            // Ctrl+1.
                            this.gENERATEBILLFCIToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.ShiftKey)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control));
                            btnGENERATEBILLFCI.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }
                        // GENERATE BILL (CASH) //
                        if (row["MenuName"].ToString().Equals("GENERATE BILL(CASH)"))
                        {
                            gENERATEBILLCASHToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            // RButton is 0x02, so RButton | ShiftKey | Space is 0x32, Keys.D2,
                            // giving Ctrl+2.
                            this.gENERATEBILLCASHToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.ShiftKey)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control));
                            gENERATEBILLCASHToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // GENERAL ENTRY //
                        if (row["MenuName"].ToString().Equals("GENERAL ENTRY"))
                        {
                            gENERALENTRYToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            // LButton | RButton | ShiftKey | Space is 0x01 + 0x02 + 0x10 + 0x20 =
                            // 0x33, Keys.D3: Ctrl+3.
                            this.gENERALENTRYToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton)
                        | System.Windows.Forms.Keys.ShiftKey)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control));
                            gENERALENTRYToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // VEHICLE MAINTENANCE // 
                        if (row["MenuName"].ToString().Equals("VEHICLE MAINTENANCE"))
                        {
                            vEHICLEMAINTENANCEToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            // MButton is 0x04, so with ShiftKey and Space the value is 0x34,
                            // Keys.D4: Ctrl+4.
                            this.vEHICLEMAINTENANCEToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.ShiftKey)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control));
                        }

                        // VEHICLE PAYMENT (RACK) //
                        if (row["MenuName"].ToString().Equals("VEHICLE PAYMENT ENTRY(RACK)"))
                        {
                            vEHICLEPAYMENTENTRYRACKToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            // 0x01 + 0x04 + 0x10 + 0x20 = 0x35, Keys.D5: Ctrl+5.
                            this.vEHICLEPAYMENTENTRYRACKToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.ShiftKey)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control));
                        }

                        // PURCHASE ENTRY // 
                        if (row["MenuName"].ToString().Equals("PURCHASE ENTRY"))
                        {
                            pURCHASEENTRYToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            // 0x02 + 0x04 + 0x10 + 0x20 = 0x36, Keys.D6: Ctrl+6.
                            this.pURCHASEENTRYToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.ShiftKey)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control));
                        }

                        // GENERATE ISSUE ENTRY //
                        if (row["MenuName"].ToString().Equals("ISSUE ENTRY"))
                        {
                            // ISSUE ENTRY gets no shortcut; the digit sequence resumes with Ctrl+7
                            // on DAYBOOK MANAGEMENT.
                            iSSUEENTRYToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // DAYBOOK MANAGEMENT //
                        if (row["MenuName"].ToString().Equals("DAYBOOK MANAGEMENT"))
                        {
                            dAYBOOKMANAGEMENTToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            // 0x01 + 0x02 + 0x04 + 0x10 + 0x20 = 0x37, Keys.D7: Ctrl+7.
                            this.dAYBOOKMANAGEMENTToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton)
                        | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.ShiftKey)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control));
                            btnDAYBOOKMANAGEMENT.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // RECEIPT ENTRY //
                        if (row["MenuName"].ToString().Equals("RECEIPT ENTRY"))
                        {
                            rECEIPTENTRYToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            // Back is 0x08, so Back | ShiftKey | Space is 0x38, Keys.D8: Ctrl+8.
                            this.rECEIPTENTRYToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.ShiftKey)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control));
                            btnRECEIPTENTRY.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // PAYMENT ENTRY //
                        if (row["MenuName"].ToString().Equals("PAYMENT ENTRY"))
                        {
                            pAYMENTENTRYToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            // 0x01 + 0x08 + 0x10 + 0x20 = 0x39, Keys.D9: Ctrl+9, the last shortcut
                            // this method assigns.
                            this.pAYMENTENTRYToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.Back)
                        | System.Windows.Forms.Keys.ShiftKey)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control));
                            btnPAYMENTENTRY.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // INTER TRANSFER (BANK) //
                        if (row["MenuName"].ToString().Equals("INTER TRANSFER(BANK)"))
                        {
                            // From here to the end every block only sets Enabled; none of these
                            // items gets a shortcut from this method.
                            iNTERTRANSFERBANKToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // EMPLOYEE ADVANCE ENTRY //
                        if (row["MenuName"].ToString().Equals("EMPLOYEE ADVANCE ENTRY"))
                        {
                            eMPLOYEEADVANCEENTRYToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // GENERATE EMPLOYEE SALARY // 
                        if (row["MenuName"].ToString().Equals("GENERATE EMPLOYEE SALARY"))
                        {
                            gENERATEEMPLOYEESALARYToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // DAILY R/P REGISTER //
                        if (row["MenuName"].ToString().Equals("DAILY R/P REGISTER"))
                        {
                            dAILYRPREGISTERToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // VEHICEL DETAIL //
                        if (row["MenuName"].ToString().Equals("VEHICLE DETAIL"))
                        {
                            // The button is set before the menu item here; the order does not
                            // matter because both read the same IsTrue.
                            btnVEHICLEDETAIL.Enabled = bool.Parse(row["IsTrue"].ToString());
                            vEHICLEDETAILToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // VEHICLEWISE FUEL AVERAGE //
                        if (row["MenuName"].ToString().Equals("VEHICLE FUEL AVERAGE"))
                        {
                            vEHICLEWISEFUELAVGDETAILToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // PCF/IIFCO/FCI DETAIL //
                        if (row["MenuName"].ToString().Equals("PCF/IFFCO/FCI DETAIL"))
                        {
                            pCFIFFCOFCIDETAILToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            btnPCFIFFCOFCIDETAIL.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // RR DETAIL //
                        if (row["MenuName"].ToString().Equals("RR DETAIL"))
                        {
                            rRDETAILToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            btnRRDETAIL.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // MATERIAL-OFFTAKE DISTRIBUITION //
                        if (row["MenuName"].ToString().Equals("MATERIAL-OFFTAKE DISTRIBUITION"))
                        {
                            // The stored MenuName must equal this literal character for character;
                            // the control's own name is spelled differently and plays no part in
                            // the match.
                            mATERIALOFFTAKEDISTRIBUTIONToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // SALE REPORT //
                        if (row["MenuName"].ToString().Equals("SALE REPORT"))
                        {
                            sALEREPORTToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            btnSALEREPORT.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // BILL HISTORY REPORT // 
                        if (row["MenuName"].ToString().Equals("BILL HISTORY REPORT"))
                        {
                            bILLHISTORYREPORTToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // ISSUE/PURCHASE REPORT //
                        if (row["MenuName"].ToString().Equals("ISSUE/PURCHASE REPORT"))
                        {
                            iSSUEPURCHASEREPORTToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            btnISSUEPURCHASEREPORT.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // DAYBOOK REPORT // 
                        if (row["MenuName"].ToString().Equals("DAYBOOK REPORT"))
                        {
                            dAYBOOKREPORTToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // ACCOUNT HEAD REPORT // 
                        if (row["MenuName"].ToString().Equals("DAYBOOK HEAD REPORT"))
                        {
                            dAYBOOKHEADREPORTToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // CASHBOOK REPORT // 
                        if (row["MenuName"].ToString().Equals("CASH BOOK REPORT"))
                        {
                            cASHBOOKREPORTToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // RECEIPT REPORT // 
                        if (row["MenuName"].ToString().Equals("RECEIPT VOUCHER REPORT"))
                        {
                            rECEIPTVOUCHERREPORTToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // PAYMENT REPORT // 
                        if (row["MenuName"].ToString().Equals("PAYMENT VOUCHER REPORT"))
                        {
                            pAYMENTVOUCHERREPORTToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }



                        // SETTLEMENT REPORT // 
                        if (row["MenuName"].ToString().Equals("SETTLEMENT REPORT"))
                        {
                            sETTLEMENTREPORTToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // C/D OUTSTANDING //
                        if (row["MenuName"].ToString().Equals("C/D OUTSTANDING REPORT"))
                        {
                            cDOUTSTANDINGREPORTToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            // The three outstanding-report captions, C/D, PARTY and BANK, each
                            // drive a report menu item and its button together.
                            btnCDOUTSTANDING.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // PARTYWISE OUTSTANDING // 
                        if (row["MenuName"].ToString().Equals("PARTY OUTSTANDING REPORT"))
                        {
                            pARTYOUTSTANDINGREPORTToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            btnPARTYOUTSTANDING.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // BANK OUTSTANDING //
                        if (row["MenuName"].ToString().Equals("BANK OUTSTANDING REPORT"))
                        {
                            bANKOUTSTANDINGREPORTToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            btnBANKOUTSTANDING.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // VIEW EMPLOYEE SALARY //
                        if (row["MenuName"].ToString().Equals("VIEW/EXPORT EMPLOYEE SALARY"))
                        {
                            vIEWEXPORTEMPLOYEESALARYToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }


                        // TRIP HISTORY SUMMARY //
                        if (row["MenuName"].ToString().Equals("TRANSACTION HISTORY SUMMARY"))
                        {
                            tRANSACTIONHISTORYSUMMARYToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                            // One row captioned TRANSACTION HISTORY SUMMARY drives both
                            // tRANSACTIONHISTORYSUMMARYToolStripMenuItem and
                            // btnTRIPHISTORYSUMMARY.
                            btnTRIPHISTORYSUMMARY.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // TRIP-RELATED-REPORT //
                        if (row["MenuName"].ToString().Equals("TRIP RELATED REPORTS"))
                        {
                            tRIPRELATEDREPORTSToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // TRIP UNLOADING LABOUR //
                        if (row["MenuName"].ToString().Equals("TRIP UNLOADING LABOUR"))
                        {
                            tRIPUNLOADINGLABOURToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // TRIP LOADING LABOUR //
                        if (row["MenuName"].ToString().Equals("TRIP LOADING LABOUR"))
                        {
                            tRIPLOADINGLABOURToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // TRIP EXPENSES //
                        if (row["MenuName"].ToString().Equals("TRIP EXPENSES & BILLING"))
                        {
                            tRIPEXPENSESBILLINGToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // TRIP MATERIAL UNLOADING LABOUR //
                        if (row["MenuName"].ToString().Equals("TRIP MATERIAL UNLOADING LABOUR REPORT"))
                        {
                            tRIPMATERIALUNLOADINGLABOURToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // TRIP N-CTB PENDING //
                        if (row["MenuName"].ToString().Equals("TRIP (N-CTB) PENDING"))
                        {
                            tRIPNCTBPENDINGToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // VEHICLE TRIP EXPENSES & BILLING // 
                        if (row["MenuName"].ToString().Equals("VEHICLE TRIP BILLING EXPENSES"))
                        {
                            vEHICLEWISETRIPBILLINGEXPENSESREPORTToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // PROFIT & LOSS REPORT //
                        if (row["MenuName"].ToString().Equals("PROFIT & LOSS REPORT"))
                        {
                            pROFITLOSSREPORTToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // DAILY R/P REGISTER REPORT // 
                        if (row["MenuName"].ToString().Equals("DAILY R/P REGISTER REPORT"))
                        {
                            dAILYRPREGISTERREPORTToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // PRODUCT STOCK IN-OUT //
                        if (row["MenuName"].ToString().Equals("PRODUCT STOCK IN-OUT REPORT"))
                        {
                            pRODUCTSTOCKINOUTREPORTToolStripMenuItem.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // TRANSFER BALANCE // 
                        if (row["MenuName"].ToString().Equals("TRANSFER BALANCE"))
                        {
                            // TRANSFER BALANCE and SESSION control buttons only; no menu item in
                            // this method is tied to either caption.
                            btnTRANSFERBAL.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                        // SESSION //
                        if (row["MenuName"].ToString().Equals("SESSION"))
                        {
                            btnSESSION.Enabled = bool.Parse(row["IsTrue"].ToString());
                        }

                    }
                }
                //  END HERE //
                return;
            }
            catch (SqlException exsql)
            {
                // SQL errors, such as a failed connection or an unknown table, are shown to the
                // user and swallowed; controls keep whatever state the loop had reached.
                MessageBox.Show(exsql.Message);
            }
            catch (Exception ex)
            {
                // Any other failure, such as the FormatException from bool.Parse, is handled the
                // same way, and rows after the failing one are not applied.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Runs after the return as well as after either catch. Closing an already closed
                // SqlConnection raises no error, so this is harmless when Fill has closed it
                // already.
                con.Close();
            }
        }
        #endregion

        /// <summary>
        /// Runs SP_VEHICLEEXPIREINFO with no parameters and uses only whether it returned any rows.
        /// One or more rows show lblWarning and call SoftBlink toward red with true as the last
        /// argument. Zero rows call SoftBlink toward green with false and then hide the label. Any
        /// exception is swallowed, leaving the label as it was.
        /// </summary>
        private void CHECKVEHICLEBLINK()
        {
            try
            {
                // cmd, da and dt are form fields, so each check replaces the objects from the
                // previous check and the adapter from CFMENUENABLEDDISABLED.
                cmd = new SqlCommand("SP_VEHICLEEXPIREINFO", con);
                cmd.CommandType = CommandType.StoredProcedure;
                da = new SqlDataAdapter(cmd);
                dt = new DataTable();
                // Fill opens con when it is closed and closes it again afterwards; if con was
                // already open it stays open, and this method never closes it itself.
                da.Fill(dt);
                // Row contents are never read, so a single returned row is enough to raise the
                // warning.
                if (dt.Rows.Count > 0)
                {
                    // The label is made visible before SoftBlink is called, so it is already on
                    // screen when the red blink starts.
                    lblWarning.Visible = true;
                    SoftBlink(lblWarning, Color.FromArgb(30, 30, 30),
                                            Color.Red, 2000, true);
                }
                else
                {
                    // This call runs while the label may still be visible and passes the same
                    // first color and 2000 as the red branch; the label is hidden immediately
                    // afterwards.
                    SoftBlink(lblWarning, Color.FromArgb(30, 30, 30),
                                            Color.Green, 2000, false);
                    lblWarning.Visible = false;
                }
            }
            catch
            {

            }

        }
        /// <summary>
        /// Tick handler for the vehicle-expiry timer: each tick repeats the stored-procedure check,
        /// so the warning appears or disappears as the procedure's result changes between ticks.
        /// CHECKVEHICLEBLINK already catches every exception itself, so this outer catch adds no
        /// further handling.
        /// </summary>
        private void vehicleexpiretimer_Tick(object sender, EventArgs e)
        {
            try
            {
                CHECKVEHICLEBLINK();
            }
            catch
            {

            }
        }
    }
}
