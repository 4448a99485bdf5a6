/*
 * Handles the rack bill tab: it checks and loads a challan, works out weight and freight amount,
 * totals the grid, and applies the percentage adjustment, round-off and TDS. Control runs as a
 * chain of events. Bags and bag-kg set the weight, weight and rate set the amount, and a distance
 * change looks up a rate. GETTOTALTHREE sums the grid and then calls the four calculation methods
 * in a fixed order, because each one reads what the previous one wrote (gtotalTHREE, then
 * txtTHREEGTOTAL, then tamountTHREE). The form's shared con, da, ds, cmd and reader fields are
 * reused by every query here. Both round-off methods write the same valuesTHREE, subtotalTHREE and
 * getroundvalueTHREE fields.
 */
using Guna.UI2.WinForms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using System.Management;
using System.Speech.Synthesis;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TRANSPORTMANAGEMENTSOFTWARE.HELPER_CLASS;
using TRANSPORTMANAGEMENTSOFTWARE.Resources;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    #region MAIN CLASS
    public partial class GENERATEBILLRACK : Form
    {
        /// <summary>
        /// When focus leaves the challan box, an empty challan clears the detail fields, and a
        /// filled challan needs an invoice number first. A challan already billed or claimed as a
        /// completed history row in this session and firm loads only when that row's TH_No equals
        /// the typed invoice number. Any other invoice number is reported as a conflict. A challan
        /// not yet billed loads only from rows whose TH_CTB is null or empty.
        /// </summary>
        private void txtTHREECHALLANNO_Leave(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtTHREECHALLANNO.Text.Trim()))
                {
                    if (string.IsNullOrEmpty(txtTHREEINVOICENO.Text.Trim()))
                    {
                        toolTip.ToolTipTitle = "EMPTY";
                        toolTip.Show("INVOICE NO. SHOULD NOT EMPTY", txtTHREEINVOICENO);
                        txtTHREEINVOICENO.Focus();
                    }
                    else
                    {
                        // The connection is opened by hand only for the DataReader; the adapters
                        // below open and close it themselves when they find it closed.
                        con.Open();

                        // Looks for this challan as the bilty number of a completed BILL or CLAIM
                        // history row, matched on the tab's entry type, trip type and generation
                        // type.
                        string qrychrcnt = "select TH_No from PCSNP_TRIPHISTORY where TH_BiltyNo=@TH_BiltyNo and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and (TH_Type=@TH_Type or TH_Type=@TH_Type1) and TH_THStatus=@TH_THStatus and Session=@Session and Firm=@Firm";
                        cmd = new SqlCommand(qrychrcnt, con);
                        cmd.Parameters.AddWithValue("@TH_BiltyNo", txtTHREECHALLANNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@TH_ENTRYTYPE", cmbTHREEENTRYTYPE.Text.Trim());
                        cmd.Parameters.AddWithValue("@TH_TripType", cmbTHREETRIPTYPE.Text.Trim());
                        cmd.Parameters.AddWithValue("@TH_GenType", cmbTHREETYPE.Text.Trim());
                        cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                        cmd.Parameters.AddWithValue("@TH_Type1", "CLAIM");
                        cmd.Parameters.AddWithValue("@TH_THStatus", "C");
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", organization);

                        reader = cmd.ExecuteReader();

                        // Only the presence of rows is used; the values are read again through the
                        // adapter below.
                        Boolean readExists = (reader != null) && reader.HasRows;

                        // Closing here, before any Fill, hands the adapters below a closed
                        // connection, so each Fill opens and closes it on its own.
                        con.Close();

                        if (readExists)
                        {
                            // Fetches the bill number and sub-firm of the matching row so they can
                            // be compared with the invoice box or shown in the conflict message.
                            string qry = "select TH_No,SubFirm from PCSNP_TRIPHISTORY where TH_BiltyNo=@TH_BiltyNo and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and (TH_Type=@TH_Type or TH_Type=@TH_Type1) and TH_THStatus=@TH_THStatus and Session=@Session and Firm=@Firm";
                            da = new SqlDataAdapter(qry, con);
                            da.SelectCommand.Parameters.AddWithValue("@TH_BiltyNo", txtTHREECHALLANNO.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_ENTRYTYPE", cmbTHREEENTRYTYPE.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_TripType", cmbTHREETRIPTYPE.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_GenType", cmbTHREETYPE.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
                            da.SelectCommand.Parameters.AddWithValue("@TH_Type1", "CLAIM");
                            da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                            da.SelectCommand.Parameters.AddWithValue("@Session", session);
                            da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                            ds = new DataSet();
                            da.Fill(ds, "PCSNP_TRIPHISTORY");
                            if (ds.Tables["PCSNP_TRIPHISTORY"].Rows.Count > 0)
                            {
                                gbillno = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_No"].ToString();
                                gsubfirm = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0]["SubFirm"].ToString();
                                // A match means the challan belongs to the invoice being edited,
                                // so its details may be shown again; no TH_CTB filter is applied
                                // in this branch.
                                if (gbillno.Equals(txtTHREEINVOICENO.Text.Trim()))
                                {
                                    // The CASE expressions turn whole numbers into plain integers
                                    // and other values into two-decimal STR text, for example
                                    // 50.00 becomes "50" and 50.5 becomes "50.50", so the text
                                    // boxes show no needless ".00". Both SubFirm and Firm are
                                    // bound to organization below, so only rows whose sub-firm
                                    // equals the firm match.
                                    string qryhead = @"select TH_Date,TH_VehicleNo,TH_VehicleType,TH_FLocation,TH_TLocation,TH_TMaterial,
                            CASE WHEN TH_BAGKG = FLOOR(TH_BAGKG) THEN CAST(CAST(TH_BAGKG AS INT) AS VARCHAR) ELSE CAST(STR(TH_BAGKG, 15, 2) AS VARCHAR) END AS TH_BAGKG,
                            CASE WHEN TH_BAG = FLOOR(TH_BAG) THEN CAST(CAST(TH_BAG AS INT) AS VARCHAR) ELSE CAST(STR(TH_BAG, 15, 2) AS VARCHAR) END AS TH_BAG,TH_WEIGHT,
                            CASE WHEN TH_ACTKM = FLOOR(TH_ACTKM) THEN CAST(CAST(TH_ACTKM AS INT) AS VARCHAR) ELSE CAST(STR(TH_ACTKM, 15, 2) AS VARCHAR) END AS TH_ACTKM from PCSNP_TRIPHISTORY where TH_ChallanNo=@TH_ChallanNo and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                                    da = new SqlDataAdapter(qryhead, con);
                                    da.SelectCommand.Parameters.AddWithValue("@TH_ChallanNo", txtTHREECHALLANNO.Text.Trim());
                                    da.SelectCommand.Parameters.AddWithValue("@TH_ENTRYTYPE", cmbTHREEENTRYTYPE.Text.Trim());
                                    da.SelectCommand.Parameters.AddWithValue("@TH_TripType", cmbTHREETRIPTYPE.Text.Trim());
                                    da.SelectCommand.Parameters.AddWithValue("@TH_Type", cmbTHREETYPE.Text.Trim());
                                    da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                                    da.SelectCommand.Parameters.AddWithValue("@SubFirm", organization);
                                    da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                                    ds = new DataSet();
                                    da.Fill(ds, "PCSNP_TRIPHISTORY");
                                    if (ds.Tables["PCSNP_TRIPHISTORY"].Rows.Count > 0)
                                    {
                                        // Only the first matching row fills the fields, even if
                                        // several match.
                                        dateThreeBilty.Text = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Date"].ToString();
                                        txtTHREEVEHICLENO.Text = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_VehicleNo"].ToString();
                                        txtTHREEVEHICLETYPE.Text = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_VehicleType"].ToString();
                                        txtTHREEFROMLOCATION.Text = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_FLocation"].ToString();
                                        txtTHREETOLOCATION.Text = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_TLocation"].ToString();
                                        txtTHREEMATERIAL.Text = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_TMaterial"].ToString();
                                        txtTHREEBAGKG.Text = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_BAGKG"].ToString();
                                        txtTHREEBAGS.Text = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_BAG"].ToString();
                                        txtTHREEWEIGHT.Text = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_WEIGHT"].ToString();
                                        txtTHREEDISTKM.Text = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_ACTKM"].ToString();
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("CHALLAN NO. ALREADY EXIST IN AN INVOICE NO.  -- " + gbillno + " ON FIRM " + gsubfirm);
                                    txtTHREECHALLANNO.Focus();
                                    txtTHREECHALLANNO.SelectAll();
                                }
                            }
                        }
                        else
                        {
                            // Same detail query as above, with one extra condition: TH_CTB is
                            // treated as empty when null, and only rows where it is empty qualify.
                            string qryhead = @"select TH_Date,TH_VehicleNo,TH_VehicleType,TH_FLocation,TH_TLocation,TH_TMaterial,
                            CASE WHEN TH_BAGKG = FLOOR(TH_BAGKG) THEN CAST(CAST(TH_BAGKG AS INT) AS VARCHAR) ELSE CAST(STR(TH_BAGKG, 15, 2) AS VARCHAR) END AS TH_BAGKG,
                            CASE WHEN TH_BAG = FLOOR(TH_BAG) THEN CAST(CAST(TH_BAG AS INT) AS VARCHAR) ELSE CAST(STR(TH_BAG, 15, 2) AS VARCHAR) END AS TH_BAG,TH_WEIGHT,
                            CASE WHEN TH_ACTKM = FLOOR(TH_ACTKM) THEN CAST(CAST(TH_ACTKM AS INT) AS VARCHAR) ELSE CAST(STR(TH_ACTKM, 15, 2) AS VARCHAR) END AS TH_ACTKM from PCSNP_TRIPHISTORY where TH_ChallanNo=@TH_ChallanNo and isNULL(TH_CTB,'')='' and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            da = new SqlDataAdapter(qryhead, con);
                            da.SelectCommand.Parameters.AddWithValue("@TH_ChallanNo", txtTHREECHALLANNO.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_ENTRYTYPE", cmbTHREEENTRYTYPE.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_TripType", cmbTHREETRIPTYPE.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_Type", cmbTHREETYPE.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                            da.SelectCommand.Parameters.AddWithValue("@Session", session);
                            da.SelectCommand.Parameters.AddWithValue("@SubFirm", organization);
                            da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                            ds = new DataSet();
                            da.Fill(ds, "PCSNP_TRIPHISTORY");
                            if (ds.Tables["PCSNP_TRIPHISTORY"].Rows.Count > 0)
                            {
                                dateThreeBilty.Text = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_Date"].ToString();
                                txtTHREEVEHICLENO.Text = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_VehicleNo"].ToString();
                                txtTHREEVEHICLETYPE.Text = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_VehicleType"].ToString();
                                txtTHREEFROMLOCATION.Text = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_FLocation"].ToString();
                                txtTHREETOLOCATION.Text = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_TLocation"].ToString();
                                txtTHREEMATERIAL.Text = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_TMaterial"].ToString();
                                txtTHREEBAGKG.Text = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_BAGKG"].ToString();
                                txtTHREEBAGS.Text = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_BAG"].ToString();
                                txtTHREEWEIGHT.Text = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_WEIGHT"].ToString();
                                txtTHREEDISTKM.Text = ds.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_ACTKM"].ToString();
                            }
                            else
                            {
                                toolTip.ToolTipTitle = "EMPTY";
                                toolTip.Show("CHALLAN NO. NOT FOUND OR YOU CAN'T CLAIM THIS CHALLAN NO.", txtTHREECHALLANNO);
                                // Clears any details left from an earlier challan, so no stale
                                // vehicle or amount stays beside a rejected number.
                                GETCHALLANVALUERESETTHREE();
                                txtTHREECHALLANNO.Focus();
                                txtTHREECHALLANNO.SelectAll();
                            }
                        }
                    }
                }
                else
                {
                    GETCHALLANVALUERESETTHREE();
                }
            }
            catch (SqlException sqlex)
            {
                // Shows the full exception text, stack trace included.
                MessageBox.Show(sqlex.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                // Runs on every path. Calling Close on a SqlConnection that is already closed does
                // not throw, so the earlier Close above is harmless.
                con.Close();
            }
        }
        /// <summary>
        /// Clears the loaded trip fields and amounts but keeps the challan number, unlike
        /// GETDRESETTHREE. If the TextChanged handlers below are attached, clearing bags, weight
        /// and rate writes "0" into the amount boxes, so the two amount boxes are cleared last to
        /// end up empty.
        /// </summary>
        private void GETCHALLANVALUERESETTHREE()
        {
            txtTHREEVEHICLENO.Text = "";
            txtTHREEVEHICLETYPE.Text = "";
            txtTHREEFROMLOCATION.Text = "";
            txtTHREETOLOCATION.Text = "";
            txtTHREEMATERIAL.Text = "";
            txtTHREEBAGKG.Text = "";
            txtTHREEBAGS.Text = "";
            txtTHREEWEIGHT.Text = "";
            txtTHREEDISTKM.Text = "";
            txtTHREEPMTFAIR.Text = "";
            txtTHREEPMTAMOUNT.Text = "";
            txtTHREEGAMOUNT.Text = "";
        }

        /// <summary>
        /// Lets through only digits and control keys such as Backspace, so bag weight is typed as a
        /// whole number.
        /// </summary>
        private void txtTHREEBAGKG_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Weight is bags times kilograms per bag divided by 1000, kept to two decimals, for
        /// example 400 bags at 50 kg gives 20000 / 1000 = "20.00". Either box empty gives "0". A
        /// parse failure is swallowed and leaves the weight as it was.
        /// </summary>
        private void txtTHREEBAGKG_TextChanged(object sender, EventArgs e)
        {
            try
            {
                txtTHREEWEIGHT.Text = (string.IsNullOrEmpty(txtTHREEBAGS.Text.Trim()) ? "0" : (string.IsNullOrEmpty(txtTHREEBAGKG.Text.Trim()) ? "0" : ((Convert.ToDouble(txtTHREEBAGS.Text.Trim()) * Convert.ToDouble(txtTHREEBAGKG.Text.Trim())) / 1000).ToString("0.00")));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same digit-only filter as the bag-kg box, and it also hides any tooltip left on this
        /// box.
        /// </summary>
        private void txtTHREEBAGS_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtTHREEBAGS);
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Repeats the bag-kg formula so the weight follows whichever of the two boxes changes.
        /// </summary>
        private void txtTHREEBAGS_TextChanged(object sender, EventArgs e)
        {
            try
            {
                txtTHREEWEIGHT.Text = (string.IsNullOrEmpty(txtTHREEBAGS.Text.Trim()) ? "0" : (string.IsNullOrEmpty(txtTHREEBAGKG.Text.Trim()) ? "0" : ((Convert.ToDouble(txtTHREEBAGS.Text.Trim()) * Convert.ToDouble(txtTHREEBAGKG.Text.Trim())) / 1000).ToString("0.00")));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Allows digits, one dot, and at most three digits after the dot while the caret is past
        /// the dot. For example, with "12.345" a further digit typed after the dot is refused, but
        /// digits before the dot are still accepted.
        /// </summary>
        private void txtTHREEWEIGHT_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtTHREEWEIGHT);
            TextBox textBox = sender as TextBox;

            if (char.IsControl(e.KeyChar))
            {
                return;
            }

            if (!char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
                return;
            }

            if (e.KeyChar == '.' && textBox.Text.Contains('.'))
            {
                e.Handled = true;
                return;
            }

            if (textBox.Text.Contains('.'))
            {
                int dotIndex = textBox.Text.IndexOf('.');
                string decimalPart = textBox.Text.Substring(dotIndex + 1);

                if (textBox.SelectionStart > dotIndex && decimalPart.Length >= 3)
                {
                    e.Handled = true;
                    return;
                }
            }
        }

        private void txtTHREEWEIGHT_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Freight amount is weight times the per-unit rate, for example 20.00 × 150 = "3000.00".
        /// GAMOUNT copies it. Either input empty gives "0", and an unparsable value leaves both
        /// boxes unchanged.
        /// </summary>
        private void txtTHREEWEIGHT_TextChanged(object sender, EventArgs e)
        {
            try
            {
                txtTHREEPMTAMOUNT.Text = string.IsNullOrEmpty(txtTHREEWEIGHT.Text.Trim()) ? "0" : (string.IsNullOrEmpty(txtTHREEPMTFAIR.Text.Trim()) ? "0" : (Convert.ToDouble(txtTHREEWEIGHT.Text.Trim()) * Convert.ToDouble(txtTHREEPMTFAIR.Text.Trim())).ToString("0.00"));
                txtTHREEGAMOUNT.Text = string.IsNullOrEmpty(txtTHREEPMTAMOUNT.Text.Trim()) ? "0" : txtTHREEPMTAMOUNT.Text.Trim();
            }
            catch
            {
            }
        }

        private void txtTHREEDISTKM_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Each change of distance looks up the KMRATE rate in PCSNP_ROUTE for this exact distance
        /// text and trip type. If no route matches, the rate box keeps its old value. Only
        /// SqlException is caught here, so other exceptions reach the caller.
        /// </summary>
        private void txtTHREEDISTKM_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string qryKMFAIR = "select FAIR from PCSNP_ROUTE where DISTANCE=@DISTANCE and TRIPTYPE=@TRIPTYPE and TYPE=@TYPE";
                da = new SqlDataAdapter(qryKMFAIR, con);
                da.SelectCommand.Parameters.AddWithValue("@DISTANCE", txtTHREEDISTKM.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TRIPTYPE", cmbTHREETRIPTYPE.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TYPE", "KMRATE");
                dsKMFAIR = new DataSet();
                da.Fill(dsKMFAIR, "PCSNP_ROUTE");
                if (dsKMFAIR.Tables["PCSNP_ROUTE"].Rows.Count > 0)
                {
                    // Setting the rate text triggers the rate box's own recalculation of the
                    // amount, when that handler is attached.
                    txtTHREEPMTFAIR.Text = dsKMFAIR.Tables["PCSNP_ROUTE"].Rows[0]["FAIR"].ToString();
                }
            }
            catch (SqlException)
            {
            }
        }

        /// <summary>
        /// Accepts digits, control keys and a single dot; a second dot is refused.
        /// </summary>
        private void txtTHREEPMTFAIR_KeyPress(object sender, KeyPressEventArgs e)
        {
            toolTip.Hide(txtTHREEPMTFAIR);
            if (e.KeyChar == '.')
            {
                if (txtTHREEPMTFAIR.Text.Trim().Contains("."))
                {
                    e.Handled = true;
                }
            }
            else if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Rejects a lone dot or a number ending in a dot, such as "12.", and puts focus back so
        /// the user completes the value.
        /// </summary>
        private void txtTHREEPMTFAIR_Leave(object sender, EventArgs e)
        {
            if (txtTHREEPMTFAIR.Text.Trim().Equals("."))
            {
                toolTip.ToolTipTitle = "WRONG INPUT";
                toolTip.Show("ONLY DOT IS NOT ALLOWED", txtTHREEPMTFAIR);
                txtTHREEPMTFAIR.Focus();
                txtTHREEPMTFAIR.SelectAll();
            }
            else if (Regex.IsMatch(txtTHREEPMTFAIR.Text.Trim(), @"^\d+\.$"))
            {
                toolTip.ToolTipTitle = "WRONG INPUT";
                toolTip.Show("PLEASE ENTER A VALUE AFTER THE DECIMAL POINT", txtTHREEPMTFAIR);
                txtTHREEPMTFAIR.Focus();
                txtTHREEPMTFAIR.SelectAll();
            }
        }
        /// <summary>
        /// Same amount formula as the weight handler, so the amount tracks both weight and rate.
        /// </summary>
        private void txtTHREEPMTFAIR_TextChanged(object sender, EventArgs e)
        {
            try
            {
                txtTHREEPMTAMOUNT.Text = string.IsNullOrEmpty(txtTHREEWEIGHT.Text.Trim()) ? "0" : (string.IsNullOrEmpty(txtTHREEPMTFAIR.Text.Trim()) ? "0" : (Convert.ToDouble(txtTHREEWEIGHT.Text.Trim()) * Convert.ToDouble(txtTHREEPMTFAIR.Text.Trim())).ToString("0.00"));
                txtTHREEGAMOUNT.Text = string.IsNullOrEmpty(txtTHREEPMTAMOUNT.Text.Trim()) ? "0" : txtTHREEPMTAMOUNT.Text.Trim();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Marks the Delete key as handled so the sign box is not cleared from the keyboard.
        /// </summary>
        private void cmbTHREEOTHCHGAL_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Every typed character is marked handled, so the sign can only change through list
        /// selection.
        /// </summary>
        private void cmbTHREEOTHCHGAL_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }
        /// <summary>
        /// The sign flips the adjustment between adding and subtracting, so the whole chain reruns
        /// in dependency order.
        /// </summary>
        private void cmbTHREEOTHCHGAL_TextChanged(object sender, EventArgs e)
        {
            CALCULATEBELOWABOVETHREE();
            CALCULATEBELOWABOVEROUNDOFFTHREE();
            CALCULATETDSTHREE();
            CALCULATETDSROUNDOFFTHREE();
        }
        /// <summary>
        /// Same single-dot numeric filter as the rate box, for the adjustment percentage.
        /// </summary>
        private void txtTHREEEXTRALABEL1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                if (txtTHREEEXTRALABEL1.Text.Trim().Contains("."))
                {
                    e.Handled = true;
                }
            }
            else if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// A new percentage changes the adjusted total, so round-off and TDS must follow it in
        /// order.
        /// </summary>
        private void txtTHREEEXTRALABEL1_TextChanged(object sender, EventArgs e)
        {
            CALCULATEBELOWABOVETHREE();
            CALCULATEBELOWABOVEROUNDOFFTHREE();
            CALCULATETDSTHREE();
            CALCULATETDSROUNDOFFTHREE();
        }
        /// <summary>
        /// Same single-dot numeric filter, for the TDS percentage.
        /// </summary>
        private void txtTHREETDSPER_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                if (txtTHREETDSPER.Text.Trim().Contains("."))
                {
                    e.Handled = true;
                }
            }
            else if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Only the TDS steps rerun, since the grand total does not depend on the TDS rate.
        /// </summary>
        private void txtTHREETDSPER_TextChanged(object sender, EventArgs e)
        {
            CALCULATETDSTHREE();
            CALCULATETDSROUNDOFFTHREE();
        }
        /// <summary>
        /// Sums the grid by fixed column positions: bags (10, whole numbers), weight (11), rent
        /// (14), loading (16) and amount (19). An empty grid gives all zeros. The loading sum is
        /// kept only in its field. gamountTHREE feeds the adjustment step, so the recalculation
        /// chain must run after the loop.
        /// </summary>
        private void GETTOTALTHREE()
        {
            try
            {
                gbagTHREE = 0;
                gweightTHREE = 0.0;
                grentTHREE = 0.0;
                gloadingTHREE = 0.0;
                gamountTHREE = 0.0;
                // A cell that cannot be parsed ends the loop through the catch, which reports it.
                // The totals are then left partly summed and are not written out.
                for (int i = 0; i < dgvIFFCORACK.Rows.Count; i++)
                {
                    gbagTHREE = gbagTHREE + Convert.ToInt32(dgvIFFCORACK.Rows[i].Cells[10].FormattedValue.ToString());
                    gweightTHREE = gweightTHREE + Convert.ToDouble(dgvIFFCORACK.Rows[i].Cells[11].FormattedValue.ToString());
                    grentTHREE = grentTHREE + Convert.ToDouble(dgvIFFCORACK.Rows[i].Cells[14].FormattedValue.ToString());
                    gloadingTHREE = gloadingTHREE + Convert.ToDouble(dgvIFFCORACK.Rows[i].Cells[16].FormattedValue.ToString());
                    gamountTHREE = gamountTHREE + Convert.ToDouble(dgvIFFCORACK.Rows[i].Cells[19].FormattedValue.ToString());
                }
                // Bag, weight, rent and amount totals use default number formatting, so 20.5 shows
                // as "20.5", not "20.50".
                txtTHREETOTBAG.Text = gbagTHREE.ToString();
                txtTHREETOTWEIGHT.Text = gweightTHREE.ToString();
                txtTHREETOTRENT.Text = grentTHREE.ToString();
                txtTHREETOTAMOUNT.Text = gamountTHREE.ToString();
                // This two-decimal grand total is a fallback; the round-off step below replaces it
                // when it succeeds.
                txtTHREEGTOTAL.Text = gamountTHREE.ToString("0.00");
                CALCULATEBELOWABOVETHREE();
                CALCULATEBELOWABOVEROUNDOFFTHREE();
                CALCULATETDSTHREE();
                CALCULATETDSROUNDOFFTHREE();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "TOTAL", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Counts distinct challan numbers in column 3, so repeated rows for one challan count
        /// once; for example, rows for A, A and B give 2. Any non-null formatted value is added, an
        /// empty string included.
        /// </summary>
        private void GETGTCOUNTTHREE()
        {
            if (dgvIFFCORACK.Rows.Count > 0)
            {
                HashSet<string> challans = new HashSet<string>();
                foreach (DataGridViewRow row in dgvIFFCORACK.Rows)
                {
                    if (row.Cells[3].FormattedValue != null)
                    {
                        challans.Add(row.Cells[3].FormattedValue.ToString());
                    }
                }
                txtTHREETOTCHALLAN.Text = challans.Count.ToString();
            }
            else
            {
                txtTHREETOTCHALLAN.Text = "0";
            }
        }
        /// <summary>
        /// Selects the last row, makes its first cell current and scrolls the view down one row
        /// when there is more than one row.
        /// </summary>
        private void GETGSELECTTHREE()
        {
            if (dgvIFFCORACK.Rows.Count > 0)
            {
                int lastRowIndex = dgvIFFCORACK.Rows.Count - 1;
                dgvIFFCORACK.Rows[lastRowIndex].Selected = true;
                dgvIFFCORACK.CurrentCell = dgvIFFCORACK.Rows[lastRowIndex].Cells[0];
                if (dgvIFFCORACK.Rows.Count > 1)
                {
                    dgvIFFCORACK.FirstDisplayedScrollingRowIndex = dgvIFFCORACK.FirstDisplayedScrollingRowIndex + 1;
                }
            }
        }
        /// <summary>
        /// Unlike GETCHALLANVALUERESETTHREE, it also clears the challan number and sets
        /// rowindexTHREE back to -1, then returns focus to the challan box for the next entry.
        /// </summary>
        private void GETDRESETTHREE()
        {
            txtTHREECHALLANNO.Text = "";
            txtTHREEVEHICLENO.Text = "";
            txtTHREEVEHICLETYPE.Text = "";
            txtTHREEFROMLOCATION.Text = "";
            txtTHREETOLOCATION.Text = "";
            txtTHREEMATERIAL.Text = "";
            txtTHREEBAGKG.Text = "";
            txtTHREEBAGS.Text = "";
            txtTHREEWEIGHT.Text = "";
            txtTHREEDISTKM.Text = "";
            txtTHREEPMTFAIR.Text = "";
            txtTHREEPMTAMOUNT.Text = "";
            txtTHREEGAMOUNT.Text = "";
            rowindexTHREE = -1;
            txtTHREECHALLANNO.Focus();
            txtTHREECHALLANNO.SelectAll();
        }
        /// <summary>
        /// Applies the adjustment percentage to gamountTHREE. For example, 3000 at 5 percent gives
        /// OTHCHG "150.00", and gtotalTHREE is 3150 when the sign is "+" and 2850 for any other
        /// sign, an empty one included. An empty percentage gives OTHCHG "0" and leaves gtotalTHREE
        /// equal to gamountTHREE. A double's ToString is never empty, so the result depends only on
        /// the percentage box and the sign. A parse failure leaves gtotalTHREE at its previous
        /// value.
        /// </summary>
        private void CALCULATEBELOWABOVETHREE()
        {
            try
            {
                txtTHREEOTHCHG.Text = string.IsNullOrEmpty(txtTHREEEXTRALABEL1.Text.Trim()) ? "0" : (string.IsNullOrEmpty(gamountTHREE.ToString()) ? "0" : ((gamountTHREE * Convert.ToDouble(txtTHREEEXTRALABEL1.Text.Trim())) / 100).ToString("0.00"));
                gtotalTHREE = string.IsNullOrEmpty(txtTHREEEXTRALABEL1.Text.Trim()) ? (string.IsNullOrEmpty(gamountTHREE.ToString()) ? 0.0 : gamountTHREE) : (string.IsNullOrEmpty(gamountTHREE.ToString()) ? 0.0 : (cmbTHREEOTHCHGAL.Text.Trim() == "+" ? gamountTHREE + (gamountTHREE * Convert.ToDouble(txtTHREEEXTRALABEL1.Text.Trim())) / 100 : gamountTHREE - (gamountTHREE * Convert.ToDouble(txtTHREEEXTRALABEL1.Text.Trim())) / 100));
            }
            catch
            {
            }
        }
        /// <summary>
        /// Splits the two-decimal total into whole part and hundredths, so 2850.37 gives
        /// valuesTHREE 37. The roundvalue threshold and the valuetype rule come from form fields.
        /// This assumes the current culture formats the decimal separator as a dot; otherwise the
        /// missing second part throws and the catch leaves both boxes unchanged.
        /// </summary>
        private void CALCULATEBELOWABOVEROUNDOFFTHREE()
        {
            try
            {
                string[] getval = gtotalTHREE.ToString("0.00").Split('.');
                valuesTHREE = Convert.ToDouble(getval[1]);
                // A zero fraction needs no rounding, so the whole part is used and the round-off
                // is zero.
                if (valuesTHREE == 0)
                {
                    subtotalTHREE = Convert.ToDouble(getval[0]);
                    getroundvalueTHREE = 0;
                }
                else if (valuetype == "Low")
                {
                    if (valuesTHREE < roundvalue)
                    {
                        subtotalTHREE = Math.Floor(gtotalTHREE);
                        getroundvalueTHREE = (-(valuesTHREE)) / 100;
                    }
                    else
                    {
                        subtotalTHREE = gtotalTHREE;
                        getroundvalueTHREE = 0;
                    }
                }
                else if (valuetype == "Both")
                {
                    if (valuesTHREE < roundvalue)
                    {
                        subtotalTHREE = Math.Floor(gtotalTHREE);
                        getroundvalueTHREE = (-(valuesTHREE)) / 100;
                    }
                    else
                    {
                        subtotalTHREE = Math.Ceiling(gtotalTHREE);
                        getroundvalueTHREE = (100 - valuesTHREE) / 100;
                    }
                }
                else if (valuetype == "High")
                {
                    if (valuesTHREE >= roundvalue)
                    {
                        subtotalTHREE = Math.Ceiling(gtotalTHREE);
                        getroundvalueTHREE = (100 - valuesTHREE) / 100;
                    }
                    else
                    {
                        subtotalTHREE = gtotalTHREE;
                        getroundvalueTHREE = 0;
                    }
                }
                else
                {
                    subtotalTHREE = gtotalTHREE;
                    getroundvalueTHREE = 0;
                }
                txtTHREEGROUNDOFF.Text = getroundvalueTHREE.ToString("0.00");
                txtTHREEGTOTAL.Text = subtotalTHREE.ToString("0.00");
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// TDS is taken from the rounded grand total text, so it must run after the round-off step.
        /// For example, GTOTAL 2851 at 2 percent gives TDSAMT "57.02" and tamountTHREE 2793.98. An
        /// empty percentage gives "0" and a net equal to GTOTAL, and an empty GTOTAL gives a net of
        /// 0.
        /// </summary>
        private void CALCULATETDSTHREE()
        {
            try
            {
                txtTHREETDSAMT.Text = string.IsNullOrEmpty(txtTHREETDSPER.Text.Trim()) ? "0" : (string.IsNullOrEmpty(txtTHREEGTOTAL.Text.Trim()) ? "0" : ((Convert.ToDouble(txtTHREEGTOTAL.Text.Trim()) * Convert.ToDouble(txtTHREETDSPER.Text.Trim())) / 100).ToString("0.00"));
                tamountTHREE = string.IsNullOrEmpty(txtTHREETDSPER.Text.Trim()) ? (string.IsNullOrEmpty(txtTHREEGTOTAL.Text.Trim()) ? 0.0 : Convert.ToDouble(txtTHREEGTOTAL.Text.Trim())) : (string.IsNullOrEmpty(txtTHREEGTOTAL.Text.Trim()) ? 0.0 : Convert.ToDouble(txtTHREEGTOTAL.Text.Trim()) - (Convert.ToDouble(txtTHREEGTOTAL.Text.Trim()) * Convert.ToDouble(txtTHREETDSPER.Text.Trim())) / 100);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Rounds the net after TDS by the same rule as the grand total.
        /// </summary>
        private void CALCULATETDSROUNDOFFTHREE()
        {
            // The down and up flags condense the Low/Both/High branches of
            // CALCULATEBELOWABOVEROUNDOFFTHREE. A zero fraction sets neither flag, so the amount
            // passes unchanged. For example, with roundvalue 50 and "Both", 2793.98 rounds up to
            // 2794.00 with round-off 0.02. It overwrites the shared round-off fields, so after the
            // chain they hold the TDS values.
            try
            {
                valuesTHREE = Convert.ToDouble(tamountTHREE.ToString("0.00").Split('.')[1]);
                bool down = valuesTHREE > 0 && valuesTHREE < roundvalue && (valuetype == "Low" || valuetype == "Both");
                bool up = valuesTHREE > 0 && valuesTHREE >= roundvalue && (valuetype == "High" || valuetype == "Both");
                subtotalTHREE = down ? Math.Floor(tamountTHREE) : up ? Math.Ceiling(tamountTHREE) : tamountTHREE;
                getroundvalueTHREE = down ? -valuesTHREE / 100 : up ? (100 - valuesTHREE) / 100 : 0;
                txtTHREETROUNDOFF.Text = getroundvalueTHREE.ToString("0.00");
                txtTHREETAMOUNT.Text = subtotalTHREE.ToString("0.00");
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Clicking content in column 0 of a data row removes that row; negative row indexes (the
        /// header) are ignored. The totals and the distinct challan count are then recomputed so
        /// the summary boxes match the remaining rows.
        /// </summary>
        private void dgvIFFCORACK_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.RowIndex >= 0)
            {
                dgvIFFCORACK.Rows.RemoveAt(e.RowIndex);
                GETTOTALTHREE();
                GETGTCOUNTTHREE();
            }
        }
    }
    #endregion
}
