/*
 * Saves and resets four kinds of route record in the single PCSNP_ROUTE table, each tagged by a
 * TYPE value (KMGROUP, KMRATE, KMLOCATION, FRLOCATION) and edited on its own tab of tbCtrlKM. The
 * save handler picks a branch from the selected tab and checks that tab's required text boxes in
 * order, stopping at the first empty one. It then runs a select on the key columns to choose
 * between an update and an insert. Every command goes through the form-level con and cmd, and the
 * connection is opened and closed around each statement. After a successful write, the tab's reset
 * method clears its inputs, unbinds and hides all seven lookup grids, rebinds that tab's grid and
 * moves focus.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class CREATEROUTE : Form
    {
        #region KMGROUP BUTTON--------------------------------------
        /// <summary>
        /// Saves the record shown on the selected tab. The four tab checks are separate ifs, but
        /// only one tab can be selected at a time, so at most one branch runs per click. Any
        /// exception is shown in a message box and the rest of the branch is skipped, including the
        /// reset, so the user's entries stay on screen for correction.
        /// </summary>
        private void btnSAVE_Click(object sender, EventArgs e)
        {
            try
            {
                // Group routes are keyed by five fields: group id, group no, centre, from and to
                // locations. Vehicle type, the three trip rates, km and unloading rate are
                // optional.
                if (tbCtrlKM.SelectedTab == tbKMGroup)
                {
                    // The checks run in order and only the first empty field gets a tooltip and
                    // focus. For example, if both group id and group no are blank, only the group
                    // id message appears. Trim makes whitespace-only text count as empty.
                    if (string.IsNullOrEmpty(txtGROUPID.Text.Trim()))
                    {
                        tooltip.ToolTipTitle = "EMPTY";
                        tooltip.Show("GROUP ID SHOULDN'T EMPTY", txtGROUPID);
                        txtGROUPID.Focus();
                    }
                    else if (string.IsNullOrEmpty(txtGN.Text.Trim()))
                    {
                        tooltip.ToolTipTitle = "EMPTY";
                        tooltip.Show("GROUP NO. SHOULDN'T EMPTY", txtGN);
                        txtGN.Focus();
                    }
                    else if (string.IsNullOrEmpty(txtGROUPCENTRELOCATION.Text.Trim()))
                    {
                        tooltip.ToolTipTitle = "EMPTY";
                        tooltip.Show("CENTRE LOCATION SHOULDN'T EMPTY", txtGROUPCENTRELOCATION);
                        txtGROUPCENTRELOCATION.Focus();
                    }
                    else if (string.IsNullOrEmpty(txtGROUPFROMLOCATION.Text.Trim()))
                    {
                        tooltip.ToolTipTitle = "EMPTY";
                        tooltip.Show("FROM LOCATION SHOULDN'T EMPTY", txtGROUPFROMLOCATION);
                        txtGROUPFROMLOCATION.Focus();
                    }
                    else if (string.IsNullOrEmpty(txtGROUPTOLOCATION.Text.Trim()))
                    {
                        tooltip.ToolTipTitle = "EMPTY";
                        tooltip.Show("TO LOCATION SHOULDN'T EMPTY", txtGROUPTOLOCATION);
                        txtGROUPTOLOCATION.Focus();
                    }
                    else
                    {
                        // This is the existence check. It matches the five trimmed keys plus the
                        // fixed TYPE "KMGROUP". Only whether any row comes back matters; the
                        // DISTANCE value it selects is never read.
                        con.Open();
                        string qry = "select DISTANCE from PCSNP_ROUTE where GROUPID=@GROUPID and GROUPNO=@GROUPNO and CENTRELOCATION=@CENTRELOCATION and FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE";
                        cmd = new SqlCommand(qry, con);
                        cmd.Parameters.AddWithValue("@GROUPID", txtGROUPID.Text.Trim());
                        cmd.Parameters.AddWithValue("@GROUPNO", txtGN.Text.Trim());
                        cmd.Parameters.AddWithValue("@CENTRELOCATION", txtGROUPCENTRELOCATION.Text.Trim());
                        cmd.Parameters.AddWithValue("@FROMLOCATION", txtGROUPFROMLOCATION.Text.Trim());
                        cmd.Parameters.AddWithValue("@TOLOCATION", txtGROUPTOLOCATION.Text.Trim());
                        cmd.Parameters.AddWithValue("@TYPE", "KMGROUP");
                        reader = cmd.ExecuteReader();
                        // isFound is captured before con.Close, so the update-or-insert choice
                        // below does not touch the reader after the connection is closed.
                        bool isFound = reader != null && reader.HasRows;
                        con.Close();

                        //UPDATE
                        if (isFound)
                        {
                            // Key columns appear only in the WHERE clause, so an update never
                            // changes them. Only vehicle type, unloading, the three trip rates and
                            // distance are overwritten. If several rows share the same keys, all
                            // of them are updated.
                            string qry2 = "update PCSNP_ROUTE set VEHICLETYPE=@VEHICLETYPE,UNLOADING=@UNLOADING,TRVP=@TRVP,TRFP=@TRFP,TRTP=@TRTP,DISTANCE=@DISTANCE where GROUPID=@GROUPID and GROUPNO=@GROUPNO and CENTRELOCATION=@CENTRELOCATION and FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE";
                            // A new command replaces cmd on the same connection. con is closed at
                            // this point and is reopened just before ExecuteNonQuery.
                            cmd = new SqlCommand(qry2, con);
                            cmd.Parameters.AddWithValue("@GROUPID", txtGROUPID.Text.Trim());
                            cmd.Parameters.AddWithValue("@TYPE", "KMGROUP");
                            cmd.Parameters.AddWithValue("@GROUPNO", txtGN.Text.Trim());
                            cmd.Parameters.AddWithValue("@VEHICLETYPE", cmbVEHICLETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@CENTRELOCATION", txtGROUPCENTRELOCATION.Text.Trim());
                            cmd.Parameters.AddWithValue("@FROMLOCATION", txtGROUPFROMLOCATION.Text.Trim());
                            cmd.Parameters.AddWithValue("@TOLOCATION", txtGROUPTOLOCATION.Text.Trim());
                            // Trip rates are converted to decimal here: empty text becomes 0, and
                            // "12.5" becomes 12.5m, parsed with the current culture. Non-numeric
                            // text throws FormatException before any write reaches the database,
                            // and the outer catch reports it.
                            cmd.Parameters.AddWithValue("@TRVP", !string.IsNullOrEmpty(txtTRIPRATEVP.Text.Trim()) ? Convert.ToDecimal(txtTRIPRATEVP.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TRFP", !string.IsNullOrEmpty(txtTRIPRATEFP.Text.Trim()) ? Convert.ToDecimal(txtTRIPRATEFP.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TRTP", !string.IsNullOrEmpty(txtTRIPRATETP.Text.Trim()) ? Convert.ToDecimal(txtTRIPRATETP.Text.Trim()) : 0);
                            // Distance and unloading are sent as text rather than converted. An
                            // empty distance is replaced by "0", and an empty unloading rate is
                            // sent as an empty string.
                            cmd.Parameters.AddWithValue("@DISTANCE", !string.IsNullOrEmpty(txtGROUPKM.Text.Trim()) ? txtGROUPKM.Text.Trim() : "0");
                            cmd.Parameters.AddWithValue("@UNLOADING", !string.IsNullOrEmpty(txtUNLOADINGRATE.Text.Trim()) ? txtUNLOADINGRATE.Text.Trim() : "");
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
                            MessageBox.Show("GROUP ROUTE UPDATED SUCCESSFULLY");
                            // Runs only after ExecuteNonQuery returns, so a failed update leaves
                            // the form as the user typed it.
                            GETKMGROUPRESET();
                        }
                        else
                        {
                            // The insert writes all twelve columns, keys included, with TYPE
                            // tagged "KMGROUP". Value conversions and defaults match the update
                            // branch, so a record looks the same whichever path created it.
                            string qry2 = "insert into PCSNP_ROUTE(GROUPID,GROUPNO,VEHICLETYPE,CENTRELOCATION,FROMLOCATION,TOLOCATION,TRVP,TRFP,TRTP,DISTANCE,UNLOADING,TYPE)" +
                                    "values(@GROUPID,@GROUPNO,@VEHICLETYPE,@CENTRELOCATION,@FROMLOCATION,@TOLOCATION,@TRVP,@TRFP,@TRTP,@DISTANCE,@UNLOADING,@TYPE)";
                            cmd = new SqlCommand(qry2, con);
                            cmd.Parameters.AddWithValue("@GROUPID", txtGROUPID.Text.Trim());
                            cmd.Parameters.AddWithValue("@GROUPNO", txtGN.Text.Trim());
                            cmd.Parameters.AddWithValue("@VEHICLETYPE", cmbVEHICLETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@CENTRELOCATION", txtGROUPCENTRELOCATION.Text.Trim());
                            cmd.Parameters.AddWithValue("@FROMLOCATION", txtGROUPFROMLOCATION.Text.Trim());
                            cmd.Parameters.AddWithValue("@TOLOCATION", txtGROUPTOLOCATION.Text.Trim());
                            cmd.Parameters.AddWithValue("@TRVP", !string.IsNullOrEmpty(txtTRIPRATEVP.Text.Trim()) ? Convert.ToDecimal(txtTRIPRATEVP.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TRFP", !string.IsNullOrEmpty(txtTRIPRATEFP.Text.Trim()) ? Convert.ToDecimal(txtTRIPRATEFP.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@TRTP", !string.IsNullOrEmpty(txtTRIPRATETP.Text.Trim()) ? Convert.ToDecimal(txtTRIPRATETP.Text.Trim()) : 0);
                            cmd.Parameters.AddWithValue("@DISTANCE", !string.IsNullOrEmpty(txtGROUPKM.Text.Trim()) ? txtGROUPKM.Text.Trim() : "0");
                            cmd.Parameters.AddWithValue("@UNLOADING", !string.IsNullOrEmpty(txtUNLOADINGRATE.Text.Trim()) ? txtUNLOADINGRATE.Text.Trim() : "");
                            cmd.Parameters.AddWithValue("@TYPE", "KMGROUP");
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
                            MessageBox.Show("GROUP ROUTE SAVED SUCCESSFULLY");
                            GETKMGROUPRESET();
                        }
                    }
                }

                #region BUTTON------------------------------
                // Km-rate records are keyed by trip type (cmbTYPE text) and distance, and store a
                // single fair value. Only distance and fair are required. An empty cmbTYPE is used
                // as an empty-string key.
                if (tbCtrlKM.SelectedTab == tbKMRate)
                {
                    if (string.IsNullOrEmpty(txtRATEKM.Text.Trim()))
                    {
                        tooltip.ToolTipTitle = "EMPTY";
                        tooltip.Show("DISTANCE(KM) SHOULDN'T EMPTY", txtRATEKM);
                        txtRATEKM.Focus();
                    }
                    else if (string.IsNullOrEmpty(txtFAIR.Text.Trim()))
                    {
                        tooltip.ToolTipTitle = "EMPTY";
                        tooltip.Show("FAIR SHOULDN'T EMPTY", txtFAIR);
                        txtFAIR.Focus();
                    }
                    else
                    {
                        con.Open();
                        // Distance is matched as the trimmed text from txtRATEKM, so the lookup
                        // uses exactly what the user typed.
                        string qry = "select FAIR from PCSNP_ROUTE where TRIPTYPE=@TRIPTYPE and DISTANCE=@DISTANCE and TYPE=@TYPE";
                        cmd = new SqlCommand(qry, con);
                        cmd.Parameters.AddWithValue("@TRIPTYPE", cmbTYPE.Text.Trim());
                        cmd.Parameters.AddWithValue("@DISTANCE", txtRATEKM.Text.Trim());
                        cmd.Parameters.AddWithValue("@TYPE", "KMRATE");
                        reader = cmd.ExecuteReader();
                        bool isFound = reader != null && reader.HasRows;
                        con.Close();

                        //UPDATE
                        if (isFound)
                        {
                            // Only FAIR changes. Trip type, distance and TYPE identify the row and
                            // stay as they are.
                            string qry2 = "update PCSNP_ROUTE set FAIR=@FAIR where TRIPTYPE=@TRIPTYPE and DISTANCE=@DISTANCE and TYPE=@TYPE";
                            cmd = new SqlCommand(qry2, con);
                            cmd.Parameters.AddWithValue("@FAIR", !string.IsNullOrEmpty(txtFAIR.Text.Trim()) ? txtFAIR.Text.Trim() : "0");
                            cmd.Parameters.AddWithValue("@TRIPTYPE", cmbTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@DISTANCE", !string.IsNullOrEmpty(txtRATEKM.Text.Trim()) ? txtRATEKM.Text.Trim() : "0");
                            cmd.Parameters.AddWithValue("@TYPE", "KMRATE");
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
                            MessageBox.Show("DISTANCE(KM) FAIR UPDATED SUCCESSFULLY");
                            GETKMRATERESET();
                        }
                        else
                        {
                            // The insert fills only distance, fair, trip type and the "KMRATE"
                            // tag, leaving the group and location columns unset on this row.
                            string qry2 = "insert into PCSNP_ROUTE(DISTANCE,FAIR,TRIPTYPE,TYPE)values(@DISTANCE,@FAIR,@TRIPTYPE,@TYPE)";
                            cmd = new SqlCommand(qry2, con);
                            cmd.Parameters.AddWithValue("@DISTANCE", !string.IsNullOrEmpty(txtRATEKM.Text.Trim()) ? txtRATEKM.Text.Trim() : "0");
                            cmd.Parameters.AddWithValue("@FAIR", !string.IsNullOrEmpty(txtFAIR.Text.Trim()) ? txtFAIR.Text.Trim() : "0");
                            cmd.Parameters.AddWithValue("@TRIPTYPE", cmbTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TYPE", "KMRATE");
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
                            MessageBox.Show("DISTANCE(KM) FAIR SAVED SUCCESSFULLY");
                            GETKMRATERESET();
                        }
                    }
                }

                // Location-distance records are keyed by from and to locations. The km box is
                // optional and defaults to "0".
                if (tbCtrlKM.SelectedTab == tbKMLocation)
                {
                    if (string.IsNullOrEmpty(txtFROMLOCATION.Text.Trim()))
                    {
                        tooltip.ToolTipTitle = "EMPTY";
                        tooltip.Show("FROM LOCATION SHOULDN'T EMPTY", txtFROMLOCATION);
                        txtFROMLOCATION.Focus();
                    }
                    else if (string.IsNullOrEmpty(txtTOLOCATION.Text.Trim()))
                    {
                        tooltip.ToolTipTitle = "EMPTY";
                        tooltip.Show("TO LOCATION SHOULDN'T EMPTY", txtTOLOCATION);
                        txtTOLOCATION.Focus();
                    }
                    else
                    {
                        con.Open();
                        // FAIR is selected, but only the presence of rows is used to choose update
                        // or insert.
                        string qry = "select FAIR from PCSNP_ROUTE where FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE";
                        cmd = new SqlCommand(qry, con);
                        cmd.Parameters.AddWithValue("@FROMLOCATION", txtFROMLOCATION.Text.Trim());
                        cmd.Parameters.AddWithValue("@TOLOCATION", txtTOLOCATION.Text.Trim());
                        cmd.Parameters.AddWithValue("@TYPE", "KMLOCATION");
                        reader = cmd.ExecuteReader();
                        bool isFound = reader != null && reader.HasRows;
                        con.Close();

                        //UPDATE
                        if (isFound)
                        {
                            // An existing pair gets only its DISTANCE replaced. The from and to
                            // locations and TYPE stay as keys.
                            string qry2 = "update PCSNP_ROUTE set DISTANCE=@DISTANCE where FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE";
                            cmd = new SqlCommand(qry2, con);
                            cmd.Parameters.AddWithValue("@DISTANCE", !string.IsNullOrEmpty(txtKMLOCATION.Text.Trim()) ? txtKMLOCATION.Text.Trim() : "0");
                            cmd.Parameters.AddWithValue("@FROMLOCATION", txtFROMLOCATION.Text.Trim());
                            cmd.Parameters.AddWithValue("@TOLOCATION", txtTOLOCATION.Text.Trim());
                            cmd.Parameters.AddWithValue("@TYPE", "KMLOCATION");
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
                            MessageBox.Show("DISTANCE(KM) LOCATION UPDATED SUCCESSFULLY");
                            GETKMLOCATIONRESET();
                        }
                        else
                        {
                            // A new pair is stored with its distance under the "KMLOCATION" tag,
                            // leaving other columns unset.
                            string qry2 = "insert into PCSNP_ROUTE(FROMLOCATION,TOLOCATION,DISTANCE,TYPE)values(@FROMLOCATION,@TOLOCATION,@DISTANCE,@TYPE)";
                            cmd = new SqlCommand(qry2, con);
                            cmd.Parameters.AddWithValue("@FROMLOCATION", txtFROMLOCATION.Text.Trim());
                            cmd.Parameters.AddWithValue("@TOLOCATION", txtTOLOCATION.Text.Trim());
                            cmd.Parameters.AddWithValue("@DISTANCE", !string.IsNullOrEmpty(txtKMLOCATION.Text.Trim()) ? txtKMLOCATION.Text.Trim() : "0");
                            cmd.Parameters.AddWithValue("@TYPE", "KMLOCATION");
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
                            MessageBox.Show("DISTANCE(KM) LOCATION SAVED SUCCESSFULLY");
                            GETKMLOCATIONRESET();
                        }
                    }
                }

                // Freight-rate records use the same from/to key shape as the location-distance tab
                // but a separate TYPE, "FRLOCATION". The same location pair can therefore hold
                // both a distance row and a freight row without one overwriting the other.
                if (tbCtrlKM.SelectedTab == tbFRLocation)
                {
                    if (string.IsNullOrEmpty(txtFRFROMLOCATION.Text.Trim()))
                    {
                        tooltip.ToolTipTitle = "EMPTY";
                        tooltip.Show("FROM LOCATION SHOULDN'T EMPTY", txtFRFROMLOCATION);
                        txtFRFROMLOCATION.Focus();
                    }
                    else if (string.IsNullOrEmpty(txtFRTOLOCATION.Text.Trim()))
                    {
                        tooltip.ToolTipTitle = "EMPTY";
                        tooltip.Show("TO LOCATION SHOULDN'T EMPTY", txtFRTOLOCATION);
                        txtFRTOLOCATION.Focus();
                    }
                    else
                    {
                        con.Open();
                        // Same key query as the location-distance branch, told apart only by the
                        // TYPE value bound below.
                        string qry = "select FAIR from PCSNP_ROUTE where FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE";
                        cmd = new SqlCommand(qry, con);
                        cmd.Parameters.AddWithValue("@FROMLOCATION", txtFRFROMLOCATION.Text.Trim());
                        cmd.Parameters.AddWithValue("@TOLOCATION", txtFRTOLOCATION.Text.Trim());
                        cmd.Parameters.AddWithValue("@TYPE", "FRLOCATION");
                        reader = cmd.ExecuteReader();
                        bool isFound = reader != null && reader.HasRows;
                        con.Close();

                        //UPDATE
                        if (isFound)
                        {
                            // The freight rate is stored in the FAIR column. Empty text is saved
                            // as "0".
                            string qry2 = "update PCSNP_ROUTE set FAIR=@FAIR where FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE";
                            cmd = new SqlCommand(qry2, con);
                            cmd.Parameters.AddWithValue("@FAIR", !string.IsNullOrEmpty(txtFREIGHTRATE.Text.Trim()) ? txtFREIGHTRATE.Text.Trim() : "0");
                            cmd.Parameters.AddWithValue("@FROMLOCATION", txtFRFROMLOCATION.Text.Trim());
                            cmd.Parameters.AddWithValue("@TOLOCATION", txtFRTOLOCATION.Text.Trim());
                            cmd.Parameters.AddWithValue("@TYPE", "FRLOCATION");
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
                            MessageBox.Show("FREIGHT RATE(LOCATION) UPDATED SUCCESSFULLY");
                            GETFREIGHTLOCATIONRESET();
                        }
                        else
                        {
                            // The insert writes the pair, the rate and the "FRLOCATION" tag only.
                            string qry2 = "insert into PCSNP_ROUTE(FROMLOCATION,TOLOCATION,FAIR,TYPE)values(@FROMLOCATION,@TOLOCATION,@FAIR,@TYPE)";
                            cmd = new SqlCommand(qry2, con);
                            cmd.Parameters.AddWithValue("@FROMLOCATION", txtFRFROMLOCATION.Text.Trim());
                            cmd.Parameters.AddWithValue("@TOLOCATION", txtFRTOLOCATION.Text.Trim());
                            cmd.Parameters.AddWithValue("@FAIR", !string.IsNullOrEmpty(txtFREIGHTRATE.Text.Trim()) ? txtFREIGHTRATE.Text.Trim() : "0");
                            cmd.Parameters.AddWithValue("@TYPE", "FRLOCATION");
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
                            MessageBox.Show("FREIGHT RATE(LOCATION) SAVED SUCCESSFULLY");
                            GETFREIGHTLOCATIONRESET();
                        }
                    }
                }
                #endregion
            }
            catch (SqlException sqlSaveEx)
            {
                // SQL errors show the server message, for example a type conversion failure on a
                // text distance. No rollback is needed, because each branch issues a single write
                // statement.
                MessageBox.Show(sqlSaveEx.Message);
            }
            catch (Exception eSave)
            {
                // Covers non-SQL failures such as FormatException from Convert.ToDecimal on a
                // trip-rate box.
                MessageBox.Show(eSave.Message);
            }
            finally
            {
                // Closes the connection on every path, including when an exception left it open
                // after an Open call. Calling Close on an already closed SqlConnection has no
                // effect, so the earlier explicit closes do not clash with this one.
                con.Close();
            }
        }
        /// <summary>
        /// Resets only the selected tab without saving anything. Dispatch follows the same tab
        /// order as the save handler.
        /// </summary>
        private void btnRESET_Click(object sender, EventArgs e)
        {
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




        /// <summary>
        /// Clears the group tab. All seven lookup grids on every tab are unbound and hidden, not
        /// just this tab's, so no lookup grid stays visible whichever tab is shown next. Then all
        /// eleven group inputs are emptied, including the vehicle type combo text.
        /// </summary>
        private void GETKMGROUPRESET()
        {
            dgvGroupCenter.DataSource = null;
            dgvGroupCenter.Visible = false;
            dgvGroupFromLocation.DataSource = null;
            dgvGroupFromLocation.Visible = false;
            dgvGroupToLocation.DataSource = null;
            dgvGroupToLocation.Visible = false;
            dgvFromLocation.DataSource = null;
            dgvFromLocation.Visible = false;
            dgvToLocation.DataSource = null;
            dgvToLocation.Visible = false;
            dgvFRFromLocation.DataSource = null;
            dgvFRFromLocation.Visible = false;
            dgvFRToLocation.DataSource = null;
            dgvFRToLocation.Visible = false;
            txtGROUPID.Text = "";
            txtGN.Text = "";
            cmbVEHICLETYPE.Text = "";
            txtGROUPCENTRELOCATION.Text = "";
            txtGROUPFROMLOCATION.Text = "";
            txtGROUPTOLOCATION.Text = "";
            txtTRIPRATEVP.Text = "";
            txtTRIPRATEFP.Text = "";
            txtTRIPRATETP.Text = "";
            txtGROUPKM.Text = "";
            txtUNLOADINGRATE.Text = "";
            // Rebinds only after the inputs are cleared, so the grid is refreshed with the
            // just-saved row. Focus then goes to group id, the first field save validates.
            BINDKMGROUPDGV();
            txtGROUPID.Focus();
        }

        /// <summary>
        /// Clears the km-rate tab and the shared grids. The trip type list is rebound before the
        /// rate grid, and cmbTYPE gets focus because it holds the first key of this record.
        /// </summary>
        private void GETKMRATERESET()
        {
            dgvGroupCenter.DataSource = null;
            dgvGroupCenter.Visible = false;
            dgvGroupFromLocation.DataSource = null;
            dgvGroupFromLocation.Visible = false;
            dgvGroupToLocation.DataSource = null;
            dgvGroupToLocation.Visible = false;
            dgvFromLocation.DataSource = null;
            dgvFromLocation.Visible = false;
            dgvToLocation.DataSource = null;
            dgvToLocation.Visible = false;
            dgvFRFromLocation.DataSource = null;
            dgvFRFromLocation.Visible = false;
            dgvFRToLocation.DataSource = null;
            dgvFRToLocation.Visible = false;
            txtRATEKM.Text = "";
            txtFAIR.Text = "";
            // cmbTYPE text is not cleared directly here; the trip type list is bound again
            // instead.
            BINDKMRATETRIPTYPE();
            BINDKMRATEDGV();
            cmbTYPE.Focus();
        }

        /// <summary>
        /// Clears the location-distance tab and the shared grids, rebinds its grid, and puts focus
        /// on the from location, the first required field.
        /// </summary>
        private void GETKMLOCATIONRESET()
        {
            dgvGroupCenter.DataSource = null;
            dgvGroupCenter.Visible = false;
            dgvGroupFromLocation.DataSource = null;
            dgvGroupFromLocation.Visible = false;
            dgvGroupToLocation.DataSource = null;
            dgvGroupToLocation.Visible = false;
            dgvFromLocation.DataSource = null;
            dgvFromLocation.Visible = false;
            dgvToLocation.DataSource = null;
            dgvToLocation.Visible = false;
            dgvFRFromLocation.DataSource = null;
            dgvFRFromLocation.Visible = false;
            dgvFRToLocation.DataSource = null;
            dgvFRToLocation.Visible = false;
            txtFROMLOCATION.Text = "";
            txtTOLOCATION.Text = "";
            txtKMLOCATION.Text = "";
            BINDKMLOCATIONDGV();
            txtFROMLOCATION.Focus();
        }

        /// <summary>
        /// Clears the freight-rate tab and the shared grids, rebinds its grid, and puts focus on
        /// the freight from location, the first field checked on save.
        /// </summary>
        private void GETFREIGHTLOCATIONRESET()
        {
            dgvGroupCenter.DataSource = null;
            dgvGroupCenter.Visible = false;
            dgvGroupFromLocation.DataSource = null;
            dgvGroupFromLocation.Visible = false;
            dgvGroupToLocation.DataSource = null;
            dgvGroupToLocation.Visible = false;
            dgvFromLocation.DataSource = null;
            dgvFromLocation.Visible = false;
            dgvToLocation.DataSource = null;
            dgvToLocation.Visible = false;
            dgvFRFromLocation.DataSource = null;
            dgvFRFromLocation.Visible = false;
            dgvFRToLocation.DataSource = null;
            dgvFRToLocation.Visible = false;
            txtFRFROMLOCATION.Text = "";
            txtFRTOLOCATION.Text = "";
            txtFREIGHTRATE.Text = "";
            BINDFREIGHTLOCATIONDGV();
            txtFRFROMLOCATION.Focus();
        }
    }
}
