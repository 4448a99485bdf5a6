/*
 * Loads the permission rows for the id typed into txtUID from PCSNP_USERPERMISSION and turns them
 * into Enabled states and keyboard shortcuts on the form's menu items and toolbar buttons. The
 * query runs through the form-level adapter da over the shared connection con. Its rows land in
 * the form-level table dtMENU, which still holds them after the method returns. Each row is then
 * tested against a fixed chain of MenuName strings. A match parses IsTrue and writes it to a menu
 * item, a button or both, sometimes with a fixed shortcut. Before the call, con must already be a
 * usable connection and txtUID must hold the id, and con is closed on the way out whether or not
 * an error occurred.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class LOGIN : Form
    {
        #region MENU ENABLE/DISABLE SETTING
        /// <summary>
        /// Applies the signed-in user's permission rows to the main menu and the shortcut buttons.
        /// Each row is matched to a control only by an exact MenuName, so a control with no
        /// matching row keeps whatever Enabled state and shortcut it already had.
        /// </summary>
        public void MENUENABLEDDISABLED()
        {
            // Any failure, whether a query error or an unparsable IsTrue value, stops the loop at
            // that row. Controls handled by earlier rows keep their new state, and the rest keep
            // their old state.
            try
            {
                // The user id is passed as a parameter rather than joined into the SQL text. Only
                // MenuName and IsTrue are read further down.
                string selectquery = "select MenuName,IsActive,IsTrue from PCSNP_USERPERMISSION where " +
                " UserId=@UserId";
                // The adapter is kept in the form field da and replaced on every call, so it
                // carries only the query and parameter of the latest run. It uses con without
                // owning it, which is why the finally block closes the connection itself.
                da = new System.Data.SqlClient.SqlDataAdapter(selectquery, con);
                // Trim means an id typed with stray spaces still matches the stored UserId.
                // Changing this would stop such sign-ins from finding their permissions.
                da.SelectCommand.Parameters.AddWithValue("@UserId", txtUID.Text.Trim());
                // A fresh table is used on each call, so rows from a previous user or run are
                // never reapplied.
                dtMENU = new System.Data.DataTable();
                // Fill opens the connection itself if it is closed and returns it to that state.
                // The finally block closes it in either case.
                da.Fill(dtMENU);
                // If the user has no permission rows, nothing is changed and the designer defaults
                // stay in force.
                if (dtMENU.Rows.Count > 0)
                {
                    // Rows are applied in the order the query returns them. If two rows drive the
                    // same control, the later row decides its Enabled value and shortcut.
                    foreach (DataRow dr in dtMENU.AsEnumerable())
                    {
                        // string.Equals is an ordinal, case-sensitive comparison. A stored name
                        // that differs in case, spacing or punctuation matches nothing and is
                        // silently ignored.
                        if (dr["MenuName"].ToString().Equals("COMPANY MODIFICATION"))
                        {
                            // bool.Parse accepts only "True" or "False", ignoring case and
                            // surrounding whitespace. A bit column converts to exactly these, but
                            // a NULL becomes an empty string and throws a FormatException.
                            cOMPANYMODIFICATIONToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            // The shortcut is assigned even when the item is disabled. A disabled
                            // menu item does not respond to its shortcut, so the permission still
                            // governs access from the keyboard.
                            cOMPANYMODIFICATIONToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.M)));
                        }
                        // Each name has its own if, not else-if, so a row is compared with every
                        // remaining name even after it has matched. Because all the names in this
                        // chain differ, at most one block runs per row. For example, a row with
                        // MenuName CREATE FIRM and IsTrue stored as bit 0 reaches this block.
                        // bool.Parse("False") gives false, so the item is disabled, and it still
                        // receives Alt+F.
                        if (dr["MenuName"].ToString().Equals("CREATE FIRM"))
                        {
                            // With IsTrue stored as bit 1, ToString yields "True", bool.Parse
                            // returns true and the item becomes usable. A MenuName that is NULL
                            // turns into an empty string and falls through every test in the chain
                            // without raising an error.
                            cREATEFIRMToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            // Keys is a flags enumeration, so Alt | F merges the modifier bit and
                            // the key code into one value. The menu item listens for that value
                            // and, by default, shows it beside its text.
                            cREATEFIRMToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F)));
                        }
                        // CREATE USER follows the same pattern with Alt+U. A user whose rows lack
                        // this name gets neither the Enabled change nor the shortcut from this
                        // method.
                        if (dr["MenuName"].ToString().Equals("CREATE USER"))
                        {
                            cREATEUSERToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            cREATEUSERToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.U)));
                        }
                        // USER PERMISSION takes Alt+N rather than the first letter of its name.
                        // Alt+U is already held by CREATE USER just above, and reusing it would
                        // give two items the same shortcut.
                        if (dr["MenuName"].ToString().Equals("USER PERMISSION"))
                        {
                            uSERPERMISSIONToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            uSERPERMISSIONToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.N)));
                        }
                        // CHANGE PASSWORD uses Alt+P and changes only its menu item. No toolbar
                        // button is tied to this key.
                        if (dr["MenuName"].ToString().Equals("CHANGE PASSWORD"))
                        {
                            cHANGEPASSWORDToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            cHANGEPASSWORDToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.P)));
                        }
                        if (dr["MenuName"].ToString().Equals("DATABASE BACKUP"))
                        {
                            // DATABASE BACKUP uses Alt+B. Like the entries above it, this block
                            // touches only its menu item.
                            dATABASEBACKUPToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            dATABASEBACKUPToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.B)));
                        }
                        if (dr["MenuName"].ToString().Equals("REFERENCE SETUP"))
                        {
                            // Here the menu item and its toolbar button follow the same
                            // permission, so both routes to the screen are opened or closed
                            // together.
                            rEFERENCESETUPToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            // REFERENCE SETUP closes the Alt+letter group. The letters now taken
                            // are M, F, U, N, P, B and R, and a new Alt+letter entry must avoid
                            // all of them.
                            rEFERENCESETUPToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.R)));
                            // Setting the button after the shortcut has no effect on the outcome,
                            // because each assignment is independent of the others.
                            btnREFSETUP.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        // The stored key CREATE MATERIAL/LOCATION drives controls whose names say
                        // PARTICULARLOCATION and CP. A search for the control name will therefore
                        // not find this string, so when either side is renamed, look up both the
                        // key and the controls.
                        if (dr["MenuName"].ToString().Equals("CREATE MATERIAL/LOCATION"))
                        {
                            cREATEPARTICULARLOCATIONToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            // The button parses IsTrue a second time instead of reusing the first
                            // result. Both calls read the same cell, so the menu item and the
                            // button always end with the same value.
                            btnCP.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            // Alt+F1 to Alt+F9 are used for the master screens, after the
                            // Alt+letter keys above. A new entry must pick a combination not
                            // already assigned here, or two items would claim the same keys.
                            cREATEPARTICULARLOCATIONToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F1)));
                        }
                        // Alt+F2 continues the function-key sequence begun by Alt+F1 above, with
                        // one key per master screen in the order the blocks appear.
                        if (dr["MenuName"].ToString().Equals("CREATE PRODUCT"))
                        {
                            cREATEPRODUCTToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            btnCREATEPRODUCT.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            cREATEPRODUCTToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F2)));
                        }
                        // CREATE ROUTE takes Alt+F3 and also drives btnCROUTE from the same IsTrue
                        // cell.
                        if (dr["MenuName"].ToString().Equals("CREATE ROUTE"))
                        {
                            cREATEROUTEToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            btnCROUTE.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            cREATEROUTEToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F3)));
                        }
                        // VEHICLE MASTER takes Alt+F4 and sets both its menu item and
                        // btnVEHICLEMASTER.
                        if (dr["MenuName"].ToString().Equals("VEHICLE MASTER"))
                        {
                            vEHICLEMASTERToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            btnVEHICLEMASTER.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            vEHICLEMASTERToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
                        }
                        // PARTY MASTER takes Alt+F5, with btnPARTYMASTER following the same
                        // permission.
                        if (dr["MenuName"].ToString().Equals("PARTY MASTER"))
                        {
                            pARTYMASTERToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            btnPARTYMASTER.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            pARTYMASTERToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F5)));
                        }
                        // EMPLOYEE MASTER sets its button after the shortcut. If IsTrue cannot be
                        // parsed, the first bool.Parse throws before anything is assigned, so the
                        // item, its shortcut and the button all keep their earlier state.
                        if (dr["MenuName"].ToString().Equals("EMPLOYEE MASTER"))
                        {
                            eMPLOYEEMASTERToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            eMPLOYEEMASTERToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F6)));
                            btnEMPLOYEEMASTER.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("BANK MASTER"))
                        {
                            bANKMASTERToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            bANKMASTERToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F7)));
                            btnBANKMASTER.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        // DAYBOOK HEAD MASTER has Alt+F8 and no toolbar button, so only the menu
                        // item reflects the permission.
                        if (dr["MenuName"].ToString().Equals("DAYBOOK HEAD MASTER"))
                        {
                            dAYBOOKHEADMASTERToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            dAYBOOKHEADMASTERToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F8)));
                        }
                        // OTHER MASTER takes Alt+F9, the last function key used with Alt in this
                        // method. A further master entry would need a combination that does not
                        // appear anywhere in this chain.
                        if (dr["MenuName"].ToString().Equals("OTHER MASTER"))
                        {
                            oTHERMASTERToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            oTHERMASTERToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F9)));
                        }

                        // Entries from here down to the next group get only an Enabled value and
                        // no shortcut. Any shortcut they show comes from elsewhere.
                        if (dr["MenuName"].ToString().Equals("GROUP/SUBGROUP MASTER"))
                        {
                            // The control gROUPMASTERoolStripMenuItem is used under that exact
                            // name. The row key GROUP/SUBGROUP MASTER is the only link between it
                            // and the table.
                            gROUPMASTERoolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("PERMIT/SUBPERMIT MASTER"))
                        {
                            pERMITSUBPERMITMASTERToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        // SET HEADER & FOOTER contains an ampersand. Equals treats it as a plain
                        // character, so the stored text must hold the & with its spaces exactly as
                        // written here.
                        if (dr["MenuName"].ToString().Equals("SET HEADER & FOOTER"))
                        {
                            sETHEADERFOOTERToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("TAX CODE SETUP"))
                        {
                            tAXCODESETUPToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("TAX STRUCTURE"))
                        {
                            tAXSTRUCTUREToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("SETTLEMENT MASTER"))
                        {
                            sETTLEMENTMASTERToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }

                        // MATERIAL ALLOTMENT opens the Control-based group. It has no button, so
                        // only the menu item and its Control+F1 shortcut change.
                        if (dr["MenuName"].ToString().Equals("MATERIAL ALLOTMENT"))
                        {
                            mATERIALALLOTMENTToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            // Transaction screens use Control with F1 to F9, then Control with the
                            // top-row digit keys D1 to D9, keeping them apart from the Alt-based
                            // master shortcuts.
                            mATERIALALLOTMENTToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1)));
                        }
                        // The row key PCF/IFFCO/FCI ENTRY and the control name pCFIFFOCFICENTRY do
                        // not match letter for letter, so each must be found and renamed on its
                        // own terms.
                        if (dr["MenuName"].ToString().Equals("PCF/IFFCO/FCI ENTRY"))
                        {
                            pCFIFFOCFICENTRYToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            pCFIFFOCFICENTRYToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F2)));
                            btnPCFIFFCOFCIENTRY.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        // RR ENTRY takes Control+F3 and sets btnRRENTRY after the shortcut, from
                        // the same parsed value.
                        if (dr["MenuName"].ToString().Equals("RR ENTRY"))
                        {
                            rRENTRYToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            rRENTRYToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F3)));
                            btnRRENTRY.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        // RR GODOWN/DIRECT ENTRY is a different key from RR ENTRY. Because Equals
                        // compares whole strings, a row for one never touches the other's
                        // controls.
                        if (dr["MenuName"].ToString().Equals("RR GODOWN/DIRECT ENTRY"))
                        {
                            rRGODOWNDIRECTENTRYToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            rRGODOWNDIRECTENTRYToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F4)));
                            btnRRGODOWNDIRECTENTRY.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        // The key RR EXPENSES has no ENTRY suffix, while the item and button names
                        // do. The stored row must use the shorter form.
                        if (dr["MenuName"].ToString().Equals("RR EXPENSES"))
                        {
                            rREXPENSESENTRYToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            rREXPENSESENTRYToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F5)));
                            btnRREXPENSESENTRY.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        // SUBMIT CHALLAN takes Control+F6 and has no toolbar button.
                        if (dr["MenuName"].ToString().Equals("SUBMIT CHALLAN"))
                        {
                            sUBMITCHALLANToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            sUBMITCHALLANToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F6)));
                        }
                        // The GENERATE BILL keys with a bracketed suffix are all distinct strings,
                        // so RACK, PCF, IFFCO, FCI and CASH each need their own row. A plain
                        // GENERATE BILL row would match none of them.
                        if (dr["MenuName"].ToString().Equals("GENERATE BILL(RACK)"))
                        {
                            gENERATEBILLRACKToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            gENERATEBILLRACKToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F7)));
                            btnGENERATEBILLRACK.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("GENERATE BILL(PCF)"))
                        {
                            gENERATEBILLPCFToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            gENERATEBILLPCFToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F8)));
                            btnGENERATEBILLPCF.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("GENERATE BILL(IFFCO)"))
                        {
                            gENERATEBILLIFFCOToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            // GENERATE BILL(IFFCO) takes Control+F9, which ends the
                            // Control+function group. The next entry moves on to the digit keys.
                            gENERATEBILLIFFCOToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F9)));
                            btnGENERATEBILLIFFCO.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("GENERATE BILL(FCI)"))
                        {
                            gENERATEBILLFCIToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            // Keys.D1 to D9 are the number keys on the main keyboard row, not the
                            // numeric keypad. Control+keypad digits would not trigger these items.
                            gENERATEBILLFCIToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D1)));
                            btnGENERATEBILLFCI.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("GENERATE BILL(CASH)"))
                        {
                            // GENERATE BILL(CASH) drives only its menu item, unlike the bill
                            // entries above it that also set a button. Its Control+D2 follows D1
                            // above.
                            gENERATEBILLCASHToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            gENERATEBILLCASHToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D2)));
                            gENERATEBILLCASHToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("GENERAL ENTRY"))
                        {
                            // GENERAL ENTRY takes Control+D3 and, like the cash bill entry,
                            // changes only its menu item.
                            gENERALENTRYToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            gENERALENTRYToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D3)));
                            gENERALENTRYToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }

                        // This menu entry and the ones after it have no matching toolbar button.
                        if (dr["MenuName"].ToString().Equals("VEHICLE MAINTENANCE"))
                        {
                            // VEHICLE MAINTENANCE takes Control+D4, continuing the digit sequence.
                            vEHICLEMAINTENANCEToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            vEHICLEMAINTENANCEToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D4)));
                        }
                        if (dr["MenuName"].ToString().Equals("VEHICLE PAYMENT ENTRY(RACK)"))
                        {
                            // VEHICLE PAYMENT ENTRY(RACK) takes Control+D5. The brackets are part
                            // of the key that the stored row must match.
                            vEHICLEPAYMENTENTRYRACKToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            vEHICLEPAYMENTENTRYRACKToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D5)));
                        }
                        if (dr["MenuName"].ToString().Equals("PURCHASE ENTRY"))
                        {
                            // PURCHASE ENTRY takes Control+D6.
                            pURCHASEENTRYToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            pURCHASEENTRYToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D6)));
                        }
                        if (dr["MenuName"].ToString().Equals("ISSUE ENTRY"))
                        {
                            // ISSUE ENTRY gets no shortcut, so the digit sequence jumps from
                            // Control+D6 on PURCHASE ENTRY to Control+D7 on DAYBOOK MANAGEMENT.
                            // This screen is reached only through the menu.
                            iSSUEENTRYToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("DAYBOOK MANAGEMENT"))
                        {
                            // DAYBOOK MANAGEMENT also has a toolbar button, btnDAYBOOKMANAGEMENT,
                            // which is set from the same parsed value as its menu item.
                            dAYBOOKMANAGEMENTToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            dAYBOOKMANAGEMENTToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D7)));
                            btnDAYBOOKMANAGEMENT.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }

                        if (dr["MenuName"].ToString().Equals("RECEIPT ENTRY"))
                        {
                            rECEIPTENTRYToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            rECEIPTENTRYToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D8)));
                            btnRECEIPTENTRY.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("PAYMENT ENTRY"))
                        {
                            pAYMENTENTRYToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            // Control+D9 is the last digit shortcut in this method. Every entry
                            // after PAYMENT ENTRY changes Enabled only.
                            pAYMENTENTRYToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D9)));
                            btnPAYMENTENTRY.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("INTER TRANSFER(BANK)"))
                        {
                            iNTERTRANSFERBANKToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("EMPLOYEE ADVANCE ENTRY"))
                        {
                            eMPLOYEEADVANCEENTRYToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("GENERATE EMPLOYEE SALARY"))
                        {
                            gENERATEEMPLOYEESALARYToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        // DAILY R/P REGISTER and DAILY R/P REGISTER REPORT further down are
                        // separate keys. The shorter string is not equal to the longer one, so
                        // each row reaches only its own item.
                        if (dr["MenuName"].ToString().Equals("DAILY R/P REGISTER"))
                        {
                            dAILYRPREGISTERToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        // The report entries below only toggle Enabled and have no keyboard
                        // shortcuts.
                        if (dr["MenuName"].ToString().Equals("VEHICLE DETAIL"))
                        {
                            // VEHICLE DETAIL sets the button before the menu item. If IsTrue fails
                            // to parse, the throw happens before either assignment, so neither
                            // control changes.
                            btnVEHICLEDETAIL.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            vEHICLEDETAILToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("VEHICLE FUEL AVERAGE"))
                        {
                            // The key VEHICLE FUEL AVERAGE drives an item whose name speaks of a
                            // vehicle-wise fuel average detail. Only the key string takes part in
                            // the match.
                            vEHICLEWISEFUELAVGDETAILToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("PCF/IFFCO/FCI DETAIL"))
                        {
                            pCFIFFCOFCIDETAILToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            btnPCFIFFCOFCIDETAIL.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("RR DETAIL"))
                        {
                            rRDETAILToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            btnRRDETAIL.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        // The key must be stored exactly as MATERIAL-OFFTAKE DISTRIBUITION, with
                        // the hyphen and these letters, for this item to be reached. The control
                        // name plays no part in the match.
                        if (dr["MenuName"].ToString().Equals("MATERIAL-OFFTAKE DISTRIBUITION"))
                        {
                            mATERIALOFFTAKEDISTRIBUTIONToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("SALE REPORT"))
                        {
                            // SALE REPORT drives its menu item and btnSALEREPORT together.
                            sALEREPORTToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            btnSALEREPORT.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("BILL HISTORY REPORT"))
                        {
                            bILLHISTORYREPORTToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("ISSUE/PURCHASE REPORT"))
                        {
                            iSSUEPURCHASEREPORTToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            btnISSUEPURCHASEREPORT.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("DAYBOOK REPORT"))
                        {
                            dAYBOOKREPORTToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("DAYBOOK HEAD REPORT"))
                        {
                            dAYBOOKHEADREPORTToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("CASH BOOK REPORT"))
                        {
                            cASHBOOKREPORTToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("RECEIPT VOUCHER REPORT"))
                        {
                            rECEIPTVOUCHERREPORTToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("PAYMENT VOUCHER REPORT"))
                        {
                            pAYMENTVOUCHERREPORTToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("SETTLEMENT REPORT"))
                        {
                            sETTLEMENTREPORTToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("C/D OUTSTANDING REPORT"))
                        {
                            // C/D OUTSTANDING REPORT and the PARTY and BANK outstanding entries
                            // after it each pair a menu item with a toolbar button, so one row
                            // opens or closes both routes.
                            cDOUTSTANDINGREPORTToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            btnCDOUTSTANDING.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("PARTY OUTSTANDING REPORT"))
                        {
                            pARTYOUTSTANDINGREPORTToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            btnPARTYOUTSTANDING.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("BANK OUTSTANDING REPORT"))
                        {
                            bANKOUTSTANDINGREPORTToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            btnBANKOUTSTANDING.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("VIEW/EXPORT EMPLOYEE SALARY"))
                        {
                            vIEWEXPORTEMPLOYEESALARYToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("TRANSACTION HISTORY SUMMARY"))
                        {
                            // TRANSACTION HISTORY SUMMARY drives a button whose name speaks of
                            // trip history. The key and the button name differ, and only the key
                            // decides the match.
                            tRANSACTIONHISTORYSUMMARYToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                            btnTRIPHISTORYSUMMARY.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("TRIP RELATED REPORTS"))
                        {
                            tRIPRELATEDREPORTSToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("TRIP UNLOADING LABOUR"))
                        {
                            tRIPUNLOADINGLABOURToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("TRIP LOADING LABOUR"))
                        {
                            tRIPLOADINGLABOURToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("TRIP EXPENSES & BILLING"))
                        {
                            tRIPEXPENSESBILLINGToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("TRIP MATERIAL UNLOADING LABOUR REPORT"))
                        {
                            // This key ends with REPORT, but the item name does not. The stored
                            // row must include the full key.
                            tRIPMATERIALUNLOADINGLABOURToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("TRIP (N-CTB) PENDING"))
                        {
                            // TRIP (N-CTB) PENDING includes brackets and a hyphen, all of which
                            // must appear in the stored key.
                            tRIPNCTBPENDINGToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("VEHICLE TRIP BILLING EXPENSES"))
                        {
                            // The key VEHICLE TRIP BILLING EXPENSES drives an item named with
                            // VEHICLEWISE and REPORT, so the two names cannot be derived from each
                            // other.
                            vEHICLEWISETRIPBILLINGEXPENSESREPORTToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("PROFIT & LOSS REPORT"))
                        {
                            // PROFIT & LOSS REPORT has an ampersand that must be stored exactly,
                            // just like SET HEADER & FOOTER.
                            pROFITLOSSREPORTToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("DAILY R/P REGISTER REPORT"))
                        {
                            dAILYRPREGISTERREPORTToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("PRODUCT STOCK IN-OUT REPORT"))
                        {
                            pRODUCTSTOCKINOUTREPORTToolStripMenuItem.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        // These two rows control toolbar buttons only, with no menu item tied to
                        // them.
                        if (dr["MenuName"].ToString().Equals("TRANSFER BALANCE"))
                        {
                            btnTRANSFERBAL.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }
                        if (dr["MenuName"].ToString().Equals("SESSION"))
                        {
                            btnSESSION.Enabled = bool.Parse(dr["IsTrue"].ToString());
                        }                        
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ee)
            {
                // The message is shown and the method returns normally, so sign-in carries on with
                // the menu only partly updated.
                System.Windows.Forms.MessageBox.Show(ee.Message);
            }
            catch (Exception em)
            {
                // This branch also catches a FormatException from bool.Parse and any error raised
                // while setting the shortcut keys.
                System.Windows.Forms.MessageBox.Show(em.Message);
            }
            finally
            {
                // This runs on success and on failure. Closing a connection that is already closed
                // does nothing.
                con.Close();
            }
        }
        #endregion
    }
}
