/*
 * Handles the route form's actions. It deletes a route row for whichever of the four tabs is
 * selected, closes and resets the form, looks up stored values as the user types, forwards
 * keyboard shortcuts, and builds, exports and imports an Excel sheet of group routes. All database
 * work shares the form's con, cmd, reader, da and ds fields, so each handler opens con just before
 * a query and closes it afterwards or in finally. Delete runs a select with the same keys first
 * and deletes only when that select returns rows, then resets the tab. Export copies
 * BlankFormat.xlsx to Import.xlsx and fills it, so BlankFormat.xlsx must already exist in the
 * folder named by txtPATH; import treats txtPATH as the workbook file itself.
 */
using Guna.UI2.WinForms;
using OfficeOpenXml;
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class CREATEROUTE : System.Windows.Forms.Form
    {
        #region DELETE BUTTON CLICK EVENT

        /// <summary>
        /// Checks the selected tab's key fields in order and stops at the first blank one, showing
        /// a tooltip and focusing it. Once every field is filled, it checks for a matching row and
        /// deletes it. The four tab blocks are separate ifs rather than else-ifs, but SelectedTab
        /// holds one tab, so only one block runs. Any exception is shown as its message, and
        /// finally closes con, so a failure between Open and Close does not leave the connection
        /// open.
        /// </summary>
        private void btnDELETE_Click(object sender, EventArgs e)
        {
            try
            {
                // Each tab maps to one TYPE value in TELRONO_ROUTE (KMGROUP, KMRATE, KMLOCATION,
                // FRLOCATION), so every query on a tab filters by that TYPE to keep the four kinds
                // of row apart.
                if (tbCtrlKM.SelectedTab == tbKMGroup)
                {
                    // Trim makes a box holding only spaces count as empty; for example, "   "
                    // stops here with the tooltip, just as "" does.
                    if (string.IsNullOrEmpty(txtGROUPID.Text.Trim()))
                    {
                        tooltip.ToolTipTitle = "EMPTY";
                        tooltip.Show("GROUP ID SHOULDN'T EMPTY", this.txtGROUPID);
                        txtGROUPID.Focus();
                    }
                    else if (string.IsNullOrEmpty(txtGN.Text.Trim()))
                    {
                        tooltip.ToolTipTitle = "EMPTY";
                        tooltip.Show("GROUP NO. SHOULDN'T EMPTY", this.txtGN);
                        txtGN.Focus();
                    }
                    else if (string.IsNullOrEmpty(txtGROUPCENTRELOCATION.Text.Trim()))
                    {
                        tooltip.ToolTipTitle = "EMPTY";
                        tooltip.Show("CENTRE LOCATION SHOULDN'T EMPTY", this.txtGROUPCENTRELOCATION);
                        txtGROUPCENTRELOCATION.Focus();
                    }
                    else if (string.IsNullOrEmpty(txtGROUPFROMLOCATION.Text.Trim()))
                    {
                        tooltip.ToolTipTitle = "EMPTY";
                        tooltip.Show("FROM LOCATION SHOULDN'T EMPTY", this.txtGROUPFROMLOCATION);
                        txtGROUPFROMLOCATION.Focus();
                    }
                    else if (string.IsNullOrEmpty(txtGROUPTOLOCATION.Text.Trim()))
                    {
                        tooltip.ToolTipTitle = "EMPTY";
                        tooltip.Show("TO LOCATION SHOULDN'T EMPTY", this.txtGROUPTOLOCATION);
                        txtGROUPTOLOCATION.Focus();
                    }
                    else
                    {
                        // Only HasRows is used from this query, so the selected DISTANCE column
                        // just has to exist. The six parameters match the delete below, so a row
                        // found here is one the delete will remove.
                        con.Open();
                        string qry = "select DISTANCE from TELRONO_ROUTE where GROUPID=@GROUPID and GROUPNO=@GROUPNO and CENTRELOCATION=@CENTRELOCATION and FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE";
                        cmd = new SqlCommand(qry, con);
                        cmd.Parameters.AddWithValue("@GROUPID", txtGROUPID.Text.Trim());
                        cmd.Parameters.AddWithValue("@GROUPNO", txtGN.Text.Trim());
                        cmd.Parameters.AddWithValue("@CENTRELOCATION", txtGROUPCENTRELOCATION.Text.Trim());
                        cmd.Parameters.AddWithValue("@FROMLOCATION", txtGROUPFROMLOCATION.Text.Trim());
                        cmd.Parameters.AddWithValue("@TOLOCATION", txtGROUPTOLOCATION.Text.Trim());
                        cmd.Parameters.AddWithValue("@TYPE", "KMGROUP");
                        reader = cmd.ExecuteReader();
                        // HasRows is read before con.Close() because the reader depends on the
                        // open connection and cannot be queried once it closes.
                        bool iscount = (reader != null) && (reader.HasRows);
                        con.Close();

                        if (iscount)
                        {
                            // The delete matches on all six values, so if several rows share these
                            // keys, all of them are removed.
                            string qry1 = "delete from TELRONO_ROUTE where GROUPID=@GROUPID and GROUPNO=@GROUPNO and CENTRELOCATION=@CENTRELOCATION and FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE";
                            cmd = new SqlCommand(qry1, con);
                            cmd.Parameters.AddWithValue("@GROUPID", txtGROUPID.Text.Trim());
                            cmd.Parameters.AddWithValue("@GROUPNO", txtGN.Text.Trim());
                            cmd.Parameters.AddWithValue("@CENTRELOCATION", txtGROUPCENTRELOCATION.Text.Trim());
                            cmd.Parameters.AddWithValue("@FROMLOCATION", txtGROUPFROMLOCATION.Text.Trim());
                            cmd.Parameters.AddWithValue("@TOLOCATION", txtGROUPTOLOCATION.Text.Trim());
                            cmd.Parameters.AddWithValue("@TYPE", "KMGROUP");
                            // con is reopened here because the existence check closed it; the new
                            // command is bound to the same connection object.
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
                            MessageBox.Show("GROUP ROUTE DELETED SUCCESSFULLY");
                            // The tab is reset on both outcomes, so the boxes are cleared whether
                            // or not a row was removed.
                            GETKMGROUPRESET();
                        }
                        else 
                        {
                            MessageBox.Show("GROUP ROUTE DOESN'T EXIST");
                            GETKMGROUPRESET();
                        }
                    }
                }

                // Rate rows are keyed by trip type and distance only. cmbTYPE is not checked for
                // blank, so an empty trip type is sent as an empty string and matches only rows
                // stored that way.
                if (tbCtrlKM.SelectedTab == tbKMRate)
                {
                    if (string.IsNullOrEmpty(txtRATEKM.Text.Trim()))
                    {
                        tooltip.ToolTipTitle = "EMPTY";
                        tooltip.Show("DISTANCE(KM) SHOULDN'T EMPTY", this.txtRATEKM);
                        txtRATEKM.Focus();
                    }
                    else
                    {
                        con.Open();
                        string qry = "select FAIR from TELRONO_ROUTE where TRIPTYPE=@TRIPTYPE and DISTANCE=@DISTANCE and TYPE=@TYPE";
                        cmd = new SqlCommand(qry, con);
                        cmd.Parameters.AddWithValue("@TRIPTYPE", cmbTYPE.Text.Trim());
                        // The distance goes in as trimmed text, not a parsed number, so any
                        // conversion against the DISTANCE column is left to the database.
                        cmd.Parameters.AddWithValue("@DISTANCE", txtRATEKM.Text.Trim());
                        cmd.Parameters.AddWithValue("@TYPE", "KMRATE");
                        reader = cmd.ExecuteReader();
                        bool iscount = (reader != null) && (reader.HasRows);
                        con.Close();

                        if (iscount)
                        {
                            string qry1 = "delete from TELRONO_ROUTE where TRIPTYPE=@TRIPTYPE and DISTANCE=@DISTANCE and TYPE=@TYPE";
                            cmd = new SqlCommand(qry1, con);
                            cmd.Parameters.AddWithValue("@TRIPTYPE", cmbTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@DISTANCE", txtRATEKM.Text.Trim());
                            cmd.Parameters.AddWithValue("@TYPE", "KMRATE");
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
                            MessageBox.Show("DISTANCE(KM) DELETED SUCCESSFULLY");
                            GETKMRATERESET();
                        }
                        else
                        {
                            MessageBox.Show("DISTANCE(KM) DOESN'T EXIST");
                            GETKMRATERESET();
                        }
                    }
                }

                // Location rows are keyed by from and to only, under TYPE KMLOCATION, so the same
                // pair can also exist separately as a KMGROUP or FRLOCATION row.
                if (tbCtrlKM.SelectedTab == tbKMLocation)
                {
                    if (string.IsNullOrEmpty(txtFROMLOCATION.Text.Trim()))
                    {
                        tooltip.ToolTipTitle = "EMPTY";
                        tooltip.Show("FROM LOCATION SHOULDN'T EMPTY", this.txtFROMLOCATION);
                        txtFROMLOCATION.Focus();
                    }
                    else if (string.IsNullOrEmpty(txtTOLOCATION.Text.Trim()))
                    {
                        tooltip.ToolTipTitle = "EMPTY";
                        tooltip.Show("TO LOCATION SHOULDN'T EMPTY", this.txtTOLOCATION);
                        txtTOLOCATION.Focus();
                    }
                    else
                    {
                        con.Open();
                        string qry = "select FAIR from TELRONO_ROUTE where FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE";
                        cmd = new SqlCommand(qry, con);
                        cmd.Parameters.AddWithValue("@FROMLOCATION", txtFROMLOCATION.Text.Trim());
                        cmd.Parameters.AddWithValue("@TOLOCATION", txtTOLOCATION.Text.Trim());
                        cmd.Parameters.AddWithValue("@TYPE", "KMLOCATION");
                        reader = cmd.ExecuteReader();
                        bool iscount = (reader != null) && (reader.HasRows);
                        con.Close();

                        if (iscount)
                        {
                            string qry1 = "delete from TELRONO_ROUTE where FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE";
                            cmd = new SqlCommand(qry1, con);
                            cmd.Parameters.AddWithValue("@FROMLOCATION", txtFROMLOCATION.Text.Trim());
                            cmd.Parameters.AddWithValue("@TOLOCATION", txtTOLOCATION.Text.Trim());
                            cmd.Parameters.AddWithValue("@TYPE", "KMLOCATION");
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
                            MessageBox.Show("DISTANCE(KM) LOCATION DELETED SUCCESSFULLY");
                            GETKMLOCATIONRESET();
                        }
                        else
                        {
                            MessageBox.Show("DISTANCE(KM) LOCATION DOESN'T EXIST");
                            GETKMLOCATIONRESET();
                        }
                    }
                }

                // The freight tab uses the same from/to keys as the location tab but with TYPE
                // FRLOCATION, so the two tabs never delete each other's rows.
                if (tbCtrlKM.SelectedTab == tbFRLocation)
                {
                    if (string.IsNullOrEmpty(txtFRFROMLOCATION.Text.Trim()))
                    {
                        tooltip.ToolTipTitle = "EMPTY";
                        tooltip.Show("FROM LOCATION SHOULDN'T EMPTY", this.txtFRFROMLOCATION);
                        txtFRFROMLOCATION.Focus();
                    }
                    else if (string.IsNullOrEmpty(txtFRTOLOCATION.Text.Trim()))
                    {
                        tooltip.ToolTipTitle = "EMPTY";
                        tooltip.Show("TO LOCATION SHOULDN'T EMPTY", this.txtFRTOLOCATION);
                        txtFRTOLOCATION.Focus();
                    }
                    else
                    {
                        con.Open();
                        cmd = new SqlCommand("select FAIR from TELRONO_ROUTE where FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE", con);
                        cmd.Parameters.AddWithValue("@FROMLOCATION", txtFRFROMLOCATION.Text.Trim());
                        cmd.Parameters.AddWithValue("@TOLOCATION", txtFRTOLOCATION.Text.Trim());
                        cmd.Parameters.AddWithValue("@TYPE", "FRLOCATION");
                        reader = cmd.ExecuteReader();
                        bool iscount = (reader != null) && (reader.HasRows);
                        con.Close();

                        if (iscount)
                        {
                            cmd = new SqlCommand("delete from TELRONO_ROUTE where FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE", con);
                            cmd.Parameters.AddWithValue("@FROMLOCATION", txtFRFROMLOCATION.Text.Trim());
                            cmd.Parameters.AddWithValue("@TOLOCATION", txtFRTOLOCATION.Text.Trim());
                            cmd.Parameters.AddWithValue("@TYPE", "FRLOCATION");
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
                            MessageBox.Show("FREIGHT RATE(LOCATION) DELETED SUCCESSFULLY");
                        }
                        else
                        {
                            MessageBox.Show("FREIGHT RATE(LOCATION) DOESN'T EXIST");
                        }
                        // Unlike the other three tabs, the reset sits after the if/else, so it
                        // runs once on either outcome.
                        GETFREIGHTLOCATIONRESET();
                    }
                }
            }
            catch (SqlException ex)
            {
                // A SqlException is caught before the general handler, but both show only the
                // message text.
                MessageBox.Show(ex.Message.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            finally
            {
                // Closing a SqlConnection that is already closed does not throw, so this line is
                // harmless on the paths that closed con already.
                con.Close();
            }
        }
        #endregion

        #region CLOSE BUTTON CLICK EVENT
        /// <summary>
        /// Closes the form only when OK is chosen; Cancel, or dismissing the dialog, leaves it
        /// open.
        /// </summary>
        private void btnCLOSE_Click(object sender, EventArgs e)
        {
            DialogResult rst = System.Windows.Forms.MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
            if (rst == DialogResult.OK)
            {
                this.Close();
            }
        }
        #endregion

        #region CLOSE TOOLSTRIP

        /// <summary>
        /// Uses the same confirmation as the Close button, so both ways of closing behave alike.
        /// </summary>
        private void toolStripClose_Click(object sender, EventArgs e)
        {
            DialogResult rst = MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
            if (rst == DialogResult.OK)
            {
                this.Close();
            }
        }
        #endregion

        #region NEW TOOLSTRIP

        /// <summary>
        /// Resets the selected tab, as the Reset button does.
        /// </summary>
        private void toolStripNew_Click(object sender, EventArgs e)
        {
            // SelectedTab holds a single tab, so at most one of these four resets runs.
            if (tbCtrlKM.SelectedTab == tbKMGroup)
            {
                GETKMGROUPRESET();
            }
            if (tbCtrlKM.SelectedTab == tbKMRate)
            {
                GETKMRATERESET();
            }
            if (tbCtrlKM.SelectedTab == tbKMLocation)
            {
                GETKMLOCATIONRESET();
            }
            if (tbCtrlKM.SelectedTab == tbFRLocation)
            {
                GETFREIGHTLOCATIONRESET();
            }
        }
        #endregion

        #region TEXTCHANGED EVENT - KM GROUP

        /// <summary>
        /// Every edit of any of the five key fields runs a fresh database lookup, so the stored
        /// values (distance, unloading, vehicle type, trip rates) follow each keystroke.
        /// </summary>
        private void txtGROUPID_TextChanged(object sender, EventArgs e)
        {
            KMGROUPINFO();
        }

        /// <summary>
        /// The group number, centre, from and to boxes all share the lookup, so editing any one key
        /// refreshes the stored values.
        /// </summary>
        private void txtGN_TextChanged(object sender, EventArgs e)
        {
            KMGROUPINFO();
        }

        private void txtGROUPCENTRELOCATION_TextChanged(object sender, EventArgs e)
        {
            KMGROUPINFO();
        }

        private void txtGROUPFROMLOCATION_TextChanged(object sender, EventArgs e)
        {
            KMGROUPINFO();
        }

        private void txtGROUPTOLOCATION_TextChanged(object sender, EventArgs e)
        {
            KMGROUPINFO();
        }

        /// <summary>
        /// Fills the six stored-value boxes from the first KMGROUP row that matches all five key
        /// boxes exactly. SqlDataAdapter.Fill opens a closed connection and closes it again itself,
        /// and finally also calls Close. Because this runs on every keystroke, a partly typed key
        /// such as "A" on the way to "AB" matches only a row that stores "A", and otherwise clears
        /// the boxes.
        /// </summary>
        private void KMGROUPINFO()
        {
            try
            {
                string qur = "select DISTANCE,UNLOADING,VEHICLETYPE,TRVP,TRFP,TRTP from TELRONO_ROUTE where GROUPID=@GROUPID and GROUPNO=@GROUPNO and CENTRELOCATION=@CENTRELOCATION and FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE";
                // da and ds are form fields shared with the rate lookup and the export, so each
                // call replaces the previous adapter and data set.
                da = new SqlDataAdapter(qur, con);
                da.SelectCommand.Parameters.AddWithValue("@GROUPID", txtGROUPID.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@GROUPNO", txtGN.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@CENTRELOCATION", txtGROUPCENTRELOCATION.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@FROMLOCATION", txtGROUPFROMLOCATION.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TOLOCATION", txtGROUPTOLOCATION.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TYPE", "KMGROUP");
                ds = new DataSet();
                // The table is named here so the code below can fetch it by that same name.
                da.Fill(ds, "TELRONO_ROUTE");

                // Only the first matching row is shown. With no match, the stored-value boxes are
                // cleared so stale values don't remain.
                if (ds.Tables["TELRONO_ROUTE"].Rows.Count > 0)
                {
                    // DBNull.ToString() returns an empty string, so a null column shows as a blank
                    // box instead of throwing.
                    txtGROUPKM.Text = ds.Tables["TELRONO_ROUTE"].Rows[0]["DISTANCE"].ToString();
                    txtUNLOADINGRATE.Text = ds.Tables["TELRONO_ROUTE"].Rows[0]["UNLOADING"].ToString();
                    cmbVEHICLETYPE.Text = ds.Tables["TELRONO_ROUTE"].Rows[0]["VEHICLETYPE"].ToString();
                    txtTRIPRATEVP.Text = ds.Tables["TELRONO_ROUTE"].Rows[0]["TRVP"].ToString();
                    txtTRIPRATEFP.Text = ds.Tables["TELRONO_ROUTE"].Rows[0]["TRFP"].ToString();
                    txtTRIPRATETP.Text = ds.Tables["TELRONO_ROUTE"].Rows[0]["TRTP"].ToString();
                }
                else
                {
                    txtGROUPKM.Text = "";
                    txtUNLOADINGRATE.Text = "";
                    cmbVEHICLETYPE.Text = "";
                    txtTRIPRATEVP.Text = "";
                    txtTRIPRATEFP.Text = "";
                    txtTRIPRATETP.Text = "";
                }
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            finally
            {
                con.Close();
            }
        }
        #endregion

        #region TEXTCHANGED EVENT - KM RATE

        private void cmbTYPE_TextChanged(object sender, EventArgs e)
        {
            KMRATEFAIR();
        }

        private void txtRATEKM_TextChanged(object sender, EventArgs e)
        {
            KMRATEFAIR();
        }

        /// <summary>
        /// Shows the stored FAIR for the current trip type and distance in txtFAIR, taking the
        /// first matching KMRATE row, or clears the box when no row matches. It runs on each edit
        /// of either key, so changing the trip type with a distance already entered refreshes the
        /// fare at once.
        /// </summary>
        private void KMRATEFAIR()
        {
            try
            {
                string qur = "select FAIR from TELRONO_ROUTE where TRIPTYPE=@TRIPTYPE and DISTANCE=@DISTANCE and TYPE=@TYPE";
                da = new SqlDataAdapter(qur, con);
                da.SelectCommand.Parameters.AddWithValue("@TRIPTYPE", cmbTYPE.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@DISTANCE", txtRATEKM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TYPE", "KMRATE");
                ds = new DataSet();
                da.Fill(ds, "TELRONO_ROUTE");

                if (ds.Tables["TELRONO_ROUTE"].Rows.Count > 0)
                {
                    txtFAIR.Text = ds.Tables["TELRONO_ROUTE"].Rows[0]["FAIR"].ToString();
                }
                else
                {
                    txtFAIR.Text = "";
                }
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            finally
            {
                con.Close();
            }
        }
        #endregion

        #region PREVIEW KEY DOWN EVENTS

        /// <summary>
        /// Form-level keys act only while none of the seven lookup grids is visible, so Return and
        /// Escape are left alone while a list is shown. Return moves focus onward and Escape asks
        /// to close. The listed Alt and Ctrl combinations are passed to the owner form when it is a
        /// LOGIN.
        /// </summary>
        private void CREATEROUTE_KeyDown(object sender, KeyEventArgs e)
        {
            // DATAGRIDVIEW EVENTS
            if (!dgvGroupCenter.Visible && !dgvGroupFromLocation.Visible && !dgvGroupToLocation.Visible
                && !dgvFromLocation.Visible && !dgvToLocation.Visible && !dgvFRFromLocation.Visible
                && !dgvFRToLocation.Visible)
            {
                if (e.KeyCode == Keys.Return)
                {
                    // SuppressKeyPress keeps the Return from reaching the focused control.
                    // SelectNextControl then moves forward, to tab stops only, into nested
                    // containers, and wraps from the last control back to the first.
                    e.SuppressKeyPress = true;
                    this.SelectNextControl(this.ActiveControl, true, true, true, true);
                }

                if (e.KeyCode == Keys.Escape)
                {
                    DialogResult result = System.Windows.Forms.MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                    if (result == DialogResult.OK)
                    {
                        this.Close();
                    }
                    if (result == DialogResult.Cancel)
                    {
                        return;
                    }
                }

                // Alt+M, F, U, N, P, B, D, R and Alt+F1 to F9 are forwarded whole as e.KeyData,
                // which carries the modifier, so the owner receives Alt+M rather than just M.
                if (e.Alt && e.KeyCode == Keys.M)
                {
                    // The pattern match fails when the form has no owner or its owner is another
                    // type, and then the key does nothing.
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Alt && e.KeyCode == Keys.F)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Alt && e.KeyCode == Keys.U)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Alt && e.KeyCode == Keys.N)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Alt && e.KeyCode == Keys.P)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }

                if (e.Alt && e.KeyCode == Keys.B)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Alt && e.KeyCode == Keys.D)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Alt && e.KeyCode == Keys.R)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Alt && e.KeyCode == Keys.F1)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Alt && e.KeyCode == Keys.F2)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Alt && e.KeyCode == Keys.F3)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Alt && e.KeyCode == Keys.F4)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Alt && e.KeyCode == Keys.F5)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Alt && e.KeyCode == Keys.F6)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Alt && e.KeyCode == Keys.F7)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Alt && e.KeyCode == Keys.F8)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Alt && e.KeyCode == Keys.F9)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }

                // Ctrl+F1 to F9 are forwarded the same way as the Alt keys, with Control in
                // e.KeyData.
                if (e.Control && e.KeyCode == Keys.F1)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Control && e.KeyCode == Keys.F2)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Control && e.KeyCode == Keys.F3)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Control && e.KeyCode == Keys.F4)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Control && e.KeyCode == Keys.F5)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Control && e.KeyCode == Keys.F6)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Control && e.KeyCode == Keys.F7)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Control && e.KeyCode == Keys.F8)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Control && e.KeyCode == Keys.F9)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }

                // D1 to D9 are the top-row digit keys, not the keypad, so Ctrl+1 to Ctrl+9 are
                // forwarded only from the main number row.
                if (e.Control && e.KeyCode == Keys.D1)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Control && e.KeyCode == Keys.D2)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Control && e.KeyCode == Keys.D3)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Control && e.KeyCode == Keys.D4)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Control && e.KeyCode == Keys.D5)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Control && e.KeyCode == Keys.D6)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Control && e.KeyCode == Keys.D7)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Control && e.KeyCode == Keys.D8)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
                if (e.Control && e.KeyCode == Keys.D9)
                {
                    if (this.Owner is LOGIN mainForm)
                        mainForm.ExecuteMainShortcut(e.KeyData);
                }
            }
        }
        #endregion

        #region EVENTS

        /// <summary>
        /// Cell indexes follow the grid's column order: 0 is the group number, 1 the group id, 2
        /// the centre, 3 the from location and 4 the to location. Each of the first four
        /// assignments also fires its TextChanged and runs a lookup with a mix of old and new keys,
        /// and each of those results is overwritten by the next lookup.
        /// </summary>
        private void dgvKMGROUP_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The row's five keys are copied into their boxes, the group id last. Setting Text fires
            // txtGROUPID_TextChanged, which runs KMGROUPINFO with the row's keys.
            this.txtGN.Text = this.dgvKMGROUP.Rows[e.RowIndex].Cells[0].FormattedValue.ToString();
            this.txtGROUPCENTRELOCATION.Text = this.dgvKMGROUP.Rows[e.RowIndex].Cells[2].FormattedValue.ToString();
            this.txtGROUPFROMLOCATION.Text = this.dgvKMGROUP.Rows[e.RowIndex].Cells[3].FormattedValue.ToString();
            this.txtGROUPTOLOCATION.Text = this.dgvKMGROUP.Rows[e.RowIndex].Cells[4].FormattedValue.ToString();
            this.txtGROUPID.Text = this.dgvKMGROUP.Rows[e.RowIndex].Cells[1].FormattedValue.ToString();
            this.txtGROUPID.Focus();
        }

        /// <summary>
        /// Puts the chosen file's full path into txtPATH; cancelling leaves the box unchanged. No
        /// filter is set, so any file can be picked.
        /// </summary>
        private void btnBROWSE_Click(object sender, EventArgs e)
        {
            OpenFileDialog File = new OpenFileDialog()
            {

            };

            if (File.ShowDialog() == DialogResult.OK)
            {
                this.txtPATH.Text = File.FileName.ToString();
            }
        }

        /// <summary>
        /// Treats txtPATH as a folder, creating it if needed, and writes BlankFormat.xlsx there.
        /// The file has one ROUTE sheet whose bold, shaded first row names the four columns that
        /// export fills and import reads.
        /// </summary>
        private void btnBFORMAT_Click(object sender, EventArgs e)
        {
            try
            {
                // CreateDirectory does nothing when the folder already exists. An empty or invalid
                // path makes it throw, which lands in the general catch and shows its message.
                Directory.CreateDirectory(txtPATH.Text.Trim());
                DirectoryInfo sFilePath;
                sFilePath = new DirectoryInfo(txtPATH.Text.Trim());

                // The message is shown, but the method carries on and tries to build the file
                // either way.
                if (!sFilePath.Exists)
                {
                    MessageBox.Show("Output Directory doesn't Exist.Please Create Directory on this location");
                }

                FileInfo fil;
                fil = new FileInfo(sFilePath.FullName + @"\" + "BlankFormat.xlsx");
                if (fil.Exists)
                {
                    // An existing file is deleted first because EPPlus opens an existing file
                    // rather than starting an empty workbook.
                    fil.Delete();
                    // A new FileInfo is created because FileInfo caches Exists, and the old object
                    // would still report the deleted file as present.
                    fil = new FileInfo(sFilePath.FullName + @"\" + "BlankFormat.xlsx");
                }

                using (ExcelPackage package = new ExcelPackage(fil))
                {
                    ExcelWorksheet worksheet;
                    worksheet = package.Workbook.Worksheets.Add("ROUTE");
                    // Columns 1 to 4 follow the SELECT order in the export and the reader
                    // positions 0 to 3 in the import.
                    worksheet.Cells[1, 1].Value = "GROUP NO.";
                    worksheet.Cells[1, 2].Value = "FROM LOCATION";
                    worksheet.Cells[1, 3].Value = "TO LOCATION";
                    worksheet.Cells[1, 4].Value = "DIST.(K.M.)";

                    // The range is row 1, columns 1 to 4, so only the header cells get the bold
                    // font and the fill.
                    using (ExcelRange r = worksheet.Cells[1, 1, 1, 4])
                    {
                        r.Style.Font.Bold = true;
                        r.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                        r.Style.Fill.BackgroundColor.SetColor(Color.Azure);
                        r.Style.Font.Color.SetColor(Color.Black);
                    }

                    // These are Excel header and footer codes: &24 sets 24-point text and &U
                    // underlines. In the footer, &P and &N are the page number and page count, &A
                    // is the sheet name, and &Z&F gives the path and file name.
                    worksheet.HeaderFooter.OddHeader.CenteredText = "&24&U&\"Arial,Regular Bold\" Menu Items";
                    worksheet.HeaderFooter.OddFooter.RightAlignedText = string.Format("Page {0} of {1}", "&P", "&N");
                    worksheet.HeaderFooter.OddFooter.CenteredText = "&A";
                    worksheet.HeaderFooter.OddFooter.LeftAlignedText = "&Z&F";
                    package.Workbook.Properties.Title = "ROUTE";
                    package.Workbook.Properties.Author = "Example Author";
                    package.Workbook.Properties.Comments = "This excel sheet for ROUTE";
                    package.Workbook.Properties.Company = "TELRONO";

                    package.Save();
                    MessageBox.Show("BLANK FORMAT CREATED SUCCESSFULLY");
                }
            }
            catch (SqlException ex)
            {
                ex.ToString();
            }
            catch (Exception ex)
            {
                // Any other failure, such as the file being locked by Excel so that Delete or Save
                // fails, shows this one fixed message, and the exception detail is not displayed.
                MessageBox.Show("Excel Sheet might be open");
                ex.ToString();
            }
        }

        /// <summary>
        /// Reads the four columns of every KMGROUP row and writes them to Import.xlsx in the
        /// txtPATH folder, using BlankFormat.xlsx as the template. The query runs before the folder
        /// check, so a database error appears before any path message.
        /// </summary>
        private void btnEXPORT_Click(object sender, EventArgs e)
        {
            try
            {
                // Only group routes fit the ROUTE sheet, the rows its import writes back.
                string qur = "select GROUPNO,FROMLOCATION,TOLOCATION,DISTANCE FROM TELRONO_ROUTE where TYPE=@TYPE";
                da = new SqlDataAdapter(qur, con);
                da.SelectCommand.Parameters.AddWithValue("@TYPE", "KMGROUP");
                ds = new DataSet();
                da.Fill(ds);

                DirectoryInfo sFilePath;
                sFilePath = new DirectoryInfo(txtPATH.Text.Trim());

                if (!sFilePath.Exists)
                {
                    MessageBox.Show("FIRST CLICK ON BLANK FORMAT THE EXPORT ROUTE");
                    return;
                }
                FileInfo fil, fil1;
                fil = new FileInfo(sFilePath.FullName + @"\BlankFormat.xlsx");
                fil1 = new FileInfo(sFilePath.FullName + @"\Import.xlsx");
                // A leftover Import.xlsx is deleted and its FileInfo rebuilt, so the package is
                // created fresh from the template and not opened from the old output.
                if (fil1.Exists)
                {
                    fil1.Delete();
                    fil1 = new FileInfo(sFilePath.FullName + @"\Import.xlsx");
                }
                // The (new file, template) constructor starts from a copy of the template and
                // saves it as Import.xlsx, leaving BlankFormat.xlsx unchanged. A missing template
                // throws into the catch, which asks for the blank format.
                using (ExcelPackage package = new ExcelPackage(fil1, fil))
                {
                    ExcelWorksheet worksheet;
                    // Rows are written to the sheet at index 1, which relies on that being the
                    // template's ROUTE sheet.
                    worksheet = package.Workbook.Worksheets[1];

                    // i, j and data are form fields. Table row i goes to sheet row i+2 because row
                    // 1 holds the headers, and column j goes to j+1 because sheet columns start at
                    // 1. For example, the first record's DISTANCE (i=0, j=3) lands in D2. Every
                    // value is written as text, and a DBNull becomes an empty cell.
                    for (i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
                    {
                        for (j = 0; j <= ds.Tables[0].Columns.Count - 1; j++)
                        {
                            data = ds.Tables[0].Rows[i].ItemArray[j].ToString();
                            worksheet.Cells[i + 2, j + 1].Value = data;
                        }
                    }

                    worksheet.View.PageLayoutView = false;
                    package.Save();
                    MessageBox.Show("ROUTE EXPORTED SUCCESSFULLY");
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                MessageBox.Show("PLEASE FIRST CREATE BLANK FORMAT");
            }
        }

        /// <summary>
        /// Returns column stval of the reader's current row as text, or "0" when that cell is
        /// DBNull, so a blank sheet cell comes through as "0" rather than an empty string.
        /// </summary>
        protected string valid(OleDbDataReader myreader, int stval)
        {
            object val = myreader[stval];
            if (val != System.DBNull.Value)
                return val.ToString();
            else
                return System.Convert.ToString(0);
        }

        /// <summary>
        /// Opens the workbook named in txtPATH through the ACE OLE DB 12.0 provider and reads every
        /// row of its ROUTE sheet. Under the provider's default header setting, the first row
        /// supplies column names, so data starts at row 2. Each row's four values go to
        /// insertdataintoroute, and any failure shows the same "not a valid file" message.
        /// </summary>
        private void btnIMPORT_Click(object sender, EventArgs e)
        {
            // The connection is created outside the try so finally can close it on every path,
            // including a failed Open.
            OleDbConnection selcon = new OleDbConnection();
            try
            {
                selcon.ConnectionString = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + Path.GetFullPath(this.txtPATH.Text.Trim()) + ";Extended Properties=Excel 12.0";
                // [ROUTE$] names the whole worksheet called ROUTE, the name the blank format gives
                // it; a workbook without that sheet throws on execution and lands in the catch.
                OleDbCommand sel = new OleDbCommand("select * from [ROUTE$]", selcon);

                selcon.Open();


                OleDbDataReader myReader;

                myReader = sel.ExecuteReader();

                String GROUPNO = "";
                String FROMLOCATION = "";
                String TOLOCATION = "";
                String DISTANCE = "";


                while (myReader.Read())
                {
                    // Columns are read by position, not header text, so the sheet must keep the
                    // order group number, from, to, distance. The three text keys are upper-cased
                    // and the distance is kept as it stands.
                    GROUPNO = valid(myReader, 0).ToUpper();
                    FROMLOCATION = valid(myReader, 1).ToUpper();
                    TOLOCATION = valid(myReader, 2).ToUpper();
                    DISTANCE = valid(myReader, 3);

                    if (DISTANCE == "0")
                        DISTANCE = "0";
                    else
                        DISTANCE = valid(myReader, 3);

                    // insertdataintoroute runs once per sheet row in read order, and
                    // BINDKMGROUPDGV follows inside the loop, so the grid is rebound after every
                    // row rather than once at the end.
                    insertdataintoroute(GROUPNO, FROMLOCATION, TOLOCATION, DISTANCE);
                    BINDKMGROUPDGV();
                }

                // Close is called here and again in finally; closing an OleDbConnection that is
                // already closed does not throw.
                selcon.Close();
                MessageBox.Show("ROUTE IMPPORTED SUCCESSFULLY");
            }
            catch (DataException ex)
            {
                ex.Message.ToString();
                MessageBox.Show("NOT A VALID FILE OR FORMAT");
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                MessageBox.Show("NOT A VALID FILE OR FORMAT");
            }
            finally
            {
                selcon.Close();
            }
        }
        #endregion
    }
}
