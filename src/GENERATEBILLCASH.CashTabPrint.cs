/*
 * Drives an entry panel of the cash-bill form: it filters keystrokes, checks challan numbers
 * against saved bills, derives weight and amount fields, sums the grid and prints a saved cash
 * bill through Crystal Reports. Values typed into the challan fields feed the weight and gross
 * amount boxes. GETTOTALTWO sums grid columns into gamountTWO and the total boxes, then runs the
 * charge and TDS chain, which the sign, percentage and TDS fields also rerun. All database work
 * shares the form's con, da, ds and dt fields, and each method that uses them closes con in its
 * finally block. Printing first gathers header and firm contact values, then the bill's trip rows,
 * and prints only when rows exist.
 */
using CrystalDecisions.CrystalReports.Engine;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
	public partial class GENERATEBILLCASH : Form
	{
		/// <summary>
		/// Prints one copy of the saved cash bill whose number is in txtTWOINVOICENO for the firm
		/// chosen in cmbTWOFIRM. It runs three queries in order: header/footer settings, the firm's
		/// contact details, then the bill's trip rows. Each of the first two falls back to blank
		/// values when no row matches, so a missing setup row still prints. When no trip rows
		/// match, nothing is printed and no message is shown.
		/// </summary>
		private void GETTWOPRINT()
		{
			try
			{
				// Fixed text that reaches the report as its SNO parameter.
				sno = "Developed by TELRONO - +00-0000000000";
				string cmdtxt = "select BILLHEADER,BILLFOOTER,OTHERINFO,IMAGEPATH,PRINTIMAGE from TELRONO_HEADERFOOTER where SUBFIRM=@SUBFIRM";
				da = new SqlDataAdapter(cmdtxt, con);
				da.SelectCommand.Parameters.AddWithValue("@SUBFIRM", cmbTWOFIRM.Text.Trim());
				ds = new DataSet();
				da.Fill(ds, "TELRONO_HEADERFOOTER");
				if (ds.Tables["TELRONO_HEADERFOOTER"].Rows.Count > 0)
				{
					// Only the first matching row is read, so a firm with several header rows uses
					// whichever the query returns first.
					bheader = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["BILLHEADER"].ToString();
					bfooter = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["BILLFOOTER"].ToString();
					otherinfo = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["OTHERINFO"].ToString();
					imagepath = ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["IMAGEPATH"].ToString();
					printimage = Convert.ToBoolean(ds.Tables["TELRONO_HEADERFOOTER"].Rows[0]["PRINTIMAGE"]);
				}
				else
				{
					bheader = "";
					bfooter = "";
					otherinfo = "";
					// With no header row, the logo path falls back to a fixed file in the reports
					// folder, but PRINTIMAGE is false, so the report is told not to show it.
					imagepath = "C:\\TMSSOFTWAREREPORTS\\LOGO.jpg";
					printimage = false;
				}
				// The firm's contact row is matched by Organization_Name, using the text of the
				// same firm combo as the header lookup.
				string cmdtxt1 = "select Phone_No,Mobile_No,Email_Id,TIN_No,CST_No,MSME_No,PAN_No from TELRONO_FIRM where Organization_Name=@Organization_Name";
				da = new SqlDataAdapter(cmdtxt1, con);
				da.SelectCommand.Parameters.AddWithValue("@Organization_Name", cmbTWOFIRM.Text.Trim());
				ds = new DataSet();
				da.Fill(ds, "TELRONO_ORGANIZATION");
				if (ds.Tables["TELRONO_ORGANIZATION"].Rows.Count > 0)
				{
					phno = ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["Phone_No"].ToString();
					mobno = ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["Mobile_No"].ToString();
					emailid = ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["Email_Id"].ToString();
					gstinno = ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["TIN_No"].ToString();
					cstno = ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["CST_No"].ToString();
					msmeno = ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["MSME_No"].ToString();
					panno = ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["PAN_No"].ToString();
				}
				else
				{
					// A chained assignment blanks all seven contact values when the firm has no
					// row.
					phno = mobno = emailid = gstinno = cstno = msmeno = panno = "";
				}
				// The rows are ordered by challan number, first by the text before the first digit
				// and then by that first run of digits read as a number. So "A9" prints before
				// "A10", which plain text ordering would not do. The appended 't' makes a trailing
				// digit run end on a non-digit. The appended '0' gives a challan number with no digit
				// its whole length for LEFT.
				string cmdtxt2 = "SELECT TELRONO_TRIPHISTORY.TH_ID,TELRONO_TRIPHISTORY.TH_No,TELRONO_TRIPHISTORY.TH_ARReceiptNo, TELRONO_TRIPHISTORY.TH_Date,TELRONO_TRIPHISTORY.TH_BiltyDate,TELRONO_TRIPHISTORY.TH_BiltyNo, TELRONO_TRIPHISTORY.TH_VehicleNo, TELRONO_TRIPHISTORY.TH_VehicleType, TELRONO_TRIPHISTORY.TH_FPartyId as MFPartyId, TELRONO_TRIPHISTORY.TH_FPartyName as MFPartyName,TELRONO_TRIPHISTORY.TH_TPartyId as MTPartyId, TELRONO_TRIPHISTORY.TH_TPartyName as MTPartyName, TELRONO_TRIPHISTORY.TH_HSNSAC,TELRONO_TRIPHISTORY.TH_Month,TELRONO_TRIPHISTORY.TH_Year,TELRONO_TRIPHISTORY.TH_FromWP,TELRONO_TRIPHISTORY.TH_ToWP,TELRONO_TRIPHISTORY.TH_FLocation,TELRONO_TRIPHISTORY.TH_TLocation,TELRONO_TRIPHISTORY.TH_TMaterial,CAST(TELRONO_TRIPHISTORY.TH_BAGKG as Int) as TH_BAGKG, TELRONO_TRIPHISTORY.TH_BAG,TELRONO_TRIPHISTORY.TH_Weight,TELRONO_TRIPHISTORY.TH_KMDIST,TELRONO_TRIPHISTORY.TH_KattRate,TELRONO_TRIPHISTORY.TH_KattAmt,TELRONO_TRIPHISTORY.TH_LoadingRate,TELRONO_TRIPHISTORY.TH_LoadingAmount,TELRONO_TRIPHISTORY.TH_UnLoadingRate,TELRONO_TRIPHISTORY.TH_UnLoadingAmount,TELRONO_TRIPHISTORY.TH_GROSSAMOUNT,TELRONO_TRIPHISTORY.TH_EXTRAAL,TELRONO_TRIPHISTORY.TH_EXTRALABEL3,TELRONO_TRIPHISTORY.TH_EXTRA,TELRONO_TRIPHISTORY.TH_ROUNDOFF,TELRONO_TRIPHISTORY.TH_GROSSAMOUNTDISC,TELRONO_TRIPHISTORY.TH_TDSPER,TELRONO_TRIPHISTORY.TH_TDSAMT,TELRONO_TRIPHISTORY.TH_TDSROUNDOFF,TELRONO_TRIPHISTORY.TH_AMOUNT,TELRONO_TRIPHISTORY.TH_EntryType,TELRONO_TRIPHISTORY.TH_TripType,TELRONO_TRIPHISTORY.TH_GenType,TELRONO_TRIPHISTORY.TH_BillType,TELRONO_TRIPHISTORY.TH_Type,TELRONO_PARTYMASTER.PartyName,TELRONO_PARTYMASTER.Address,TELRONO_PARTYMASTER.Area,TELRONO_PARTYMASTER.City,TELRONO_PARTYMASTER.State,TELRONO_PARTYMASTER.StateCode,TELRONO_PARTYMASTER.Pincode,TELRONO_PARTYMASTER.PanNo,TELRONO_PARTYMASTER.GSTIN,TELRONO_PARTYMASTER.CustomerType,TELRONO_HEADERFOOTER.PRINTIMAGE,TELRONO_HEADERFOOTER.LOGOIMAGE FROM TELRONO_TRIPHISTORY INNER JOIN TELRONO_PARTYMASTER ON TELRONO_TRIPHISTORY.TH_BillToId=TELRONO_PARTYMASTER.PartyId LEFT JOIN TELRONO_HEADERFOOTER ON TELRONO_TRIPHISTORY.SubFirm=TELRONO_HEADERFOOTER.SUBFIRM where TELRONO_TRIPHISTORY.TH_No=@TH_No and TELRONO_TRIPHISTORY.TH_BillType=@TH_BillType and TELRONO_TRIPHISTORY.TH_Type=@TH_Type and TELRONO_TRIPHISTORY.Session=@Session and TELRONO_TRIPHISTORY.SubFirm=@SubFirm and TELRONO_TRIPHISTORY.Firm=@Firm and TELRONO_TRIPHISTORY.TH_THStatus=@TH_THStatus order by LEFT(TELRONO_TRIPHISTORY.TH_BiltyNo,PATINDEX('%[0-9]%',TELRONO_TRIPHISTORY.TH_BiltyNo + '0')-1), CONVERT(INT,SUBSTRING(TELRONO_TRIPHISTORY.TH_BiltyNo, PATINDEX('%[0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo), PATINDEX('%[0-9][^0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo + 't') - PATINDEX('%[0-9]%', TELRONO_TRIPHISTORY.TH_BiltyNo) + 1))";
				da = new SqlDataAdapter(cmdtxt2, con);
				// Only completed ("C") cash-bill rows of type BILL are printed, and they must also
				// match the invoice number, session, firm and selected subfirm.
				da.SelectCommand.Parameters.AddWithValue("@TH_No", txtTWOINVOICENO.Text.Trim());
				da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "CASH-BILL");
				da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
				da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
				da.SelectCommand.Parameters.AddWithValue("@Session", session);
				da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
				da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
				dt = new DataTable();
				da.Fill(dt);
				if (dt.Rows.Count > 0)
				{
					ReportDocument reports = new ReportDocument();
					try
					{
						// The report file name joins billformat to "CASH-BILL.rpt", so billformat
						// picks which layout in the fixed reports folder is used.
						reports.Load("C:\\TMSSOFTWAREREPORTS\\" + billformat + "CASH-BILL.rpt");
						reports.SetDataSource(dt);
						reports.SetParameterValue("FIRM", organization);
						reports.SetParameterValue("SUBFIRM", cmbTWOFIRM.Text.Trim());
						reports.SetParameterValue("BILLHEADER", bheader);
						reports.SetParameterValue("BILLFOOTER", bfooter);
						reports.SetParameterValue("OTHERINFO", otherinfo);
						reports.SetParameterValue("IMAGEPATH", imagepath);
						reports.SetParameterValue("PRINTIMAGE", printimage);
						reports.SetParameterValue("PHONENO", phno);
						reports.SetParameterValue("MOBILENO", mobno);
						reports.SetParameterValue("EMAILID", emailid);
						reports.SetParameterValue("FGSTINNO", gstinno);
						reports.SetParameterValue("MSMENO", msmeno);
						reports.SetParameterValue("PANNO", panno);
						reports.SetParameterValue("SNO", sno);
						// A new PrintDocument's settings name the default printer, so the bill
						// goes to whatever printer is the default.
						PrintDocument pd = new PrintDocument();
						reports.PrintOptions.PrinterName = pd.PrinterSettings.PrinterName;
						// One collated copy; start and end pages of 0 make Crystal Reports print
						// every page.
						reports.PrintToPrinter(1, collate: true, 0, 0);
					}
					finally
					{
						// Close and Dispose sit in an inner finally, so the report is released
						// even when loading or printing throws.
						reports.Close();
						reports.Dispose();
					}
				}
			}
			catch (SqlException ex)
			{
				// Database errors and all other errors are shown in full with different titles,
				// which tells the two cases apart on screen.
				MessageBox.Show(ex.ToString(), "ERROR 4048", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			catch (Exception ex2)
			{
				MessageBox.Show(ex2.ToString(), "ERROR 4052", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				// The adapters open and close con themselves; this close covers any path that left
				// it open.
				con.Close();
			}
		}

		private void cmbTWOENTRYTYPE_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Each typed character is replaced by its upper-case form, so entry types are stored
			// in capitals.
			e.KeyChar = e.KeyChar.ToString().ToUpper()[0];
		}

		private void cmbTWOENTRYTYPE_TextChanged(object sender, EventArgs e)
		{
			if (rbtnTWONEW.Checked)
			{
				// DataSource is cleared first because a bound DataGridView does not allow
				// Rows.Clear.
				dgvCASH.DataSource = null;
				dgvCASH.Rows.Clear();
				// Emptying the grid and then recounting sets the totals, the challan count and the
				// charge chain back to zero.
				GETTOTALTWO();
				GETGTCOUNTTWO();
			}
		}

		private void cmbTWOTRIPTYPE_KeyDown(object sender, KeyEventArgs e)
		{
			// Together with the KeyPress handler below, this blocks every typed change, so the
			// value can only come from the drop-down list.
			if (e.KeyCode == Keys.Delete)
			{
				e.Handled = true;
			}
		}

		private void cmbTWOTRIPTYPE_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled = true;
		}

		private void cmbTWOTRIPTYPE_TextChanged(object sender, EventArgs e)
		{
			if (rbtnTWONEW.Checked)
			{
				dgvCASH.DataSource = null;
				dgvCASH.Rows.Clear();
				GETTOTALTWO();
				GETGTCOUNTTWO();
			}
		}

		private void cmbTWOTYPE_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				e.Handled = true;
			}
		}

		private void cmbTWOTYPE_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled = true;
		}

		private void cmbTWOTYPE_TextChanged(object sender, EventArgs e)
		{
		}

		private void cmbTWOYEAR_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				e.Handled = true;
			}
		}

		private void cmbTWOYEAR_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled = true;
		}

		private void txtTWOCHALLANNO_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Typing clears any warning tooltip left on the challan box.
			toolTip.Hide(txtTWOCHALLANNO);
		}

		/// <summary>
		/// When focus leaves a filled challan box, checks whether that challan number is already
		/// saved on a completed BILL or CLAIM in the same session and firm. The check runs only
		/// when an invoice number has been entered. An empty challan box instead clears the challan
		/// detail fields.
		/// </summary>
		private void txtTWOCHALLANNO_Leave(object sender, EventArgs e)
		{
			try
			{
				if (!string.IsNullOrEmpty(txtTWOCHALLANNO.Text.Trim()))
				{
					if (string.IsNullOrEmpty(txtTWOINVOICENO.Text.Trim()))
					{
						toolTip.ToolTipTitle = "EMPTY";
						toolTip.Show("INVOICE NO. SHOULD NOT EMPTY", txtTWOINVOICENO);
						txtTWOINVOICENO.Focus();
						return;
					}
					// con must be closed on entry, since Open on an open connection throws, and
					// that would end up in the generic catch.
					con.Open();
					string cmdtxt = "select TH_No from TELRONO_TRIPHISTORY where TH_BiltyNo=@TH_BiltyNo and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and (TH_Type=@TH_Type or TH_Type=@TH_Type1) and TH_THStatus=@TH_THStatus and Session=@Session and Firm=@Firm";
					cmd = new SqlCommand(cmdtxt, con);
					cmd.Parameters.AddWithValue("@TH_BiltyNo", txtTWOCHALLANNO.Text.Trim());
					cmd.Parameters.AddWithValue("@TH_ENTRYTYPE", cmbTWOENTRYTYPE.Text.Trim());
					cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
					cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
					cmd.Parameters.AddWithValue("@TH_Type", "BILL");
					cmd.Parameters.AddWithValue("@TH_Type1", "CLAIM");
					cmd.Parameters.AddWithValue("@TH_THStatus", "C");
					cmd.Parameters.AddWithValue("@Session", session);
					cmd.Parameters.AddWithValue("@Firm", organization);
					reader = cmd.ExecuteReader();
					// HasRows is read into a local before the connection is closed, so the result
					// survives after the reader stops being usable.
					bool hasrows = reader != null && reader.HasRows;
					con.Close();
					if (hasrows)
					{
						// The second query repeats the filter to fetch the bill number and subfirm
						// for the warning message.
						string cmdtxt2 = "select TH_No,SubFirm from TELRONO_TRIPHISTORY where TH_BiltyNo=@TH_BiltyNo and TH_ENTRYTYPE=@TH_ENTRYTYPE and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and (TH_Type=@TH_Type or TH_Type=@TH_Type1) and TH_THStatus=@TH_THStatus and Session=@Session and Firm=@Firm";
						da = new SqlDataAdapter(cmdtxt2, con);
						da.SelectCommand.Parameters.AddWithValue("@TH_BiltyNo", txtTWOCHALLANNO.Text.Trim());
						da.SelectCommand.Parameters.AddWithValue("@TH_ENTRYTYPE", cmbTWOENTRYTYPE.Text.Trim());
						da.SelectCommand.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
						da.SelectCommand.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
						da.SelectCommand.Parameters.AddWithValue("@TH_Type", "BILL");
						da.SelectCommand.Parameters.AddWithValue("@TH_Type1", "CLAIM");
						da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
						da.SelectCommand.Parameters.AddWithValue("@Session", session);
						da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
						ds = new DataSet();
						da.Fill(ds, "TELRONO_TRIPHISTORY");
						if (ds.Tables["TELRONO_TRIPHISTORY"].Rows.Count > 0)
						{
							gbillno = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["TH_No"].ToString();
							gsubfirm = ds.Tables["TELRONO_TRIPHISTORY"].Rows[0]["SubFirm"].ToString();
							// Only the first matching row is compared. For example, a challan
							// saved on invoice 15 while invoice 20 is being entered raises the
							// warning, and one already on invoice 20 passes without a message.
							if (!gbillno.Equals(txtTWOINVOICENO.Text.Trim()))
							{
								MessageBox.Show("CHALLAN NO. ALREADY EXIST IN AN INVOICE NO.  -- " + gbillno + " ON FIRM " + gsubfirm);
								txtTWOCHALLANNO.Focus();
								txtTWOCHALLANNO.SelectAll();
							}
						}
					}
				}
				else
				{
					// Clearing the challan number clears the fields that depend on it. The challan
					// box itself and the grid are left as they are.
					GETCHALLANVALUERESETTWO();
				}
			}
			catch (SqlException ex)
			{
				MessageBox.Show(ex.ToString());
			}
			catch (Exception ex2)
			{
				MessageBox.Show(ex2.ToString());
			}
			finally
			{
				con.Close();
			}
		}

		private void GETCHALLANVALUERESETTWO()
		{
			// Clears the challan detail fields but keeps the challan number, unlike GETDRESETTWO
			// below.
			txtTWOVEHICLENO.Text = "";
			txtTWOVEHICLETYPE.Text = "";
			txtTWOFROMLOCATION.Text = "";
			txtTWOTOLOCATION.Text = "";
			txtTWOMATERIAL.Text = "";
			txtTWOBAGKG.Text = "";
			txtTWOBAGS.Text = "";
			txtTWOWEIGHT.Text = "";
			txtTWODISTKM.Text = "";
			txtTWOPMTFAIR.Text = "";
			txtTWOPMTAMOUNT.Text = "";
			txtTWOGAMOUNT.Text = "";
		}

		private void txtTWOBAGKG_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only digits and control keys such as Backspace are accepted, so the box holds whole
			// kilograms per bag.
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
			{
				e.Handled = true;
			}
		}

		private void txtTWOBAGKG_TextChanged(object sender, EventArgs e)
		{
			try
			{
				// Weight is bags times kilograms per bag divided by 1000, with two decimals. For
				// example, 200 bags of 50 kg give 10000 / 1000 = "10.00". If either box is blank
				// the weight is "0". Pasted text that cannot be parsed throws, the empty catch
				// leaves the weight unchanged.
				txtTWOWEIGHT.Text = ((string.IsNullOrEmpty(txtTWOBAGS.Text.Trim()) || string.IsNullOrEmpty(txtTWOBAGKG.Text.Trim())) ? "0" : (Convert.ToDouble(txtTWOBAGS.Text.Trim()) * Convert.ToDouble(txtTWOBAGKG.Text.Trim()) / 1000.0).ToString("0.00"));
			}
			catch
			{
			}
		}

		private void txtTWOBAGS_KeyPress(object sender, KeyPressEventArgs e)
		{
			toolTip.Hide(txtTWOBAGS);
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
			{
				e.Handled = true;
			}
		}

		private void txtTWOBAGS_TextChanged(object sender, EventArgs e)
		{
			try
			{
				// Same formula as the bag-weight handler, so a change to either box updates the
				// weight.
				txtTWOWEIGHT.Text = ((string.IsNullOrEmpty(txtTWOBAGS.Text.Trim()) || string.IsNullOrEmpty(txtTWOBAGKG.Text.Trim())) ? "0" : (Convert.ToDouble(txtTWOBAGS.Text.Trim()) * Convert.ToDouble(txtTWOBAGKG.Text.Trim()) / 1000.0).ToString("0.00"));
			}
			catch
			{
			}
		}

		/// <summary>
		/// Limits the weight box to digits, one decimal point and at most three decimal places. For
		/// example, with "12.345" a digit typed after the point is refused, but a digit typed
		/// before the point is still accepted because the caret check fails.
		/// </summary>
		private void txtTWOWEIGHT_KeyPress(object sender, KeyPressEventArgs e)
		{
			toolTip.Hide(txtTWOWEIGHT);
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
				int index = textBox.Text.IndexOf('.');
				string decimalPart = textBox.Text.Substring(index + 1);
				// The limit applies only when the caret sits after the point, so the whole-number
				// part stays editable.
				if (textBox.SelectionStart > index && decimalPart.Length >= 3)
				{
					e.Handled = true;
				}
			}
		}

		private void txtTWOWEIGHT_TextChanged(object sender, EventArgs e)
		{
		}

		private void txtTWODISTKM_KeyPress(object sender, KeyPressEventArgs e)
		{
		}

		private void txtTWODISTKM_TextChanged(object sender, EventArgs e)
		{
		}

		private void txtTWOPMTFAIR_KeyPress(object sender, KeyPressEventArgs e)
		{
			toolTip.Hide(txtTWOPMTFAIR);
			// A point is refused only when one is already present. Any other key must be a digit
			// or a control key.
			if (e.KeyChar == '.')
			{
				if (txtTWOPMTFAIR.Text.Trim().Contains("."))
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
		/// KeyPress still lets "." or "12." through, so leaving the box rejects them and sends
		/// focus back. An empty box or ".5" passes this check.
		/// </summary>
		private void txtTWOPMTFAIR_Leave(object sender, EventArgs e)
		{
			// Focus() inside Leave keeps the user in the box until the value is fixed.
			if (txtTWOPMTFAIR.Text.Trim().Equals("."))
			{
				toolTip.ToolTipTitle = "WRONG INPUT";
				toolTip.Show("ONLY DOT IS NOT ALLOWED", txtTWOPMTFAIR);
				txtTWOPMTFAIR.Focus();
				txtTWOPMTFAIR.SelectAll();
			}
			else if (Regex.IsMatch(txtTWOPMTFAIR.Text.Trim(), "^\\d+\\.$"))
			{
				toolTip.ToolTipTitle = "WRONG INPUT";
				toolTip.Show("PLEASE ENTER A VALUE AFTER THE DECIMAL POINT", txtTWOPMTFAIR);
				txtTWOPMTFAIR.Focus();
				txtTWOPMTFAIR.SelectAll();
			}
		}

		private void txtTWOPMTFAIR_TextChanged(object sender, EventArgs e)
		{
		}

		private void txtTWOPMTAMOUNT_KeyPress(object sender, KeyPressEventArgs e)
		{
			toolTip.Hide(txtTWOPMTAMOUNT);
			if (e.KeyChar == '.')
			{
				if (txtTWOPMTAMOUNT.Text.Trim().Contains("."))
				{
					e.Handled = true;
				}
			}
			else if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && e.KeyChar != '.')
			{
				e.Handled = true;
			}
		}

		private void txtTWOPMTAMOUNT_Leave(object sender, EventArgs e)
		{
			if (txtTWOPMTAMOUNT.Text.Trim().Equals("."))
			{
				toolTip.ToolTipTitle = "WRONG INPUT";
				toolTip.Show("ONLY DOT IS NOT ALLOWED", txtTWOPMTAMOUNT);
				txtTWOPMTAMOUNT.Focus();
				txtTWOPMTAMOUNT.SelectAll();
			}
			else if (Regex.IsMatch(txtTWOPMTAMOUNT.Text.Trim(), "^\\d+\\.$"))
			{
				toolTip.ToolTipTitle = "WRONG INPUT";
				toolTip.Show("PLEASE ENTER A VALUE AFTER THE DECIMAL POINT", txtTWOPMTAMOUNT);
				txtTWOPMTAMOUNT.Focus();
				txtTWOPMTAMOUNT.SelectAll();
			}
		}

		private void txtTWOPMTAMOUNT_TextChanged(object sender, EventArgs e)
		{
			try
			{
				// The gross amount mirrors the amount box as typed, or "0" when it is empty, with
				// no parsing or rounding.
				txtTWOGAMOUNT.Text = (string.IsNullOrEmpty(txtTWOPMTAMOUNT.Text.Trim()) ? "0" : txtTWOPMTAMOUNT.Text.Trim());
			}
			catch
			{
			}
		}

		private void cmbTWOOTHCHGAL_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				e.Handled = true;
			}
		}

		private void cmbTWOOTHCHGAL_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled = true;
		}

		/// <summary>
		/// A change of sign reruns the whole chain: the other-charge amount and total, their
		/// round-off, then TDS and its round-off. The same order is used wherever the chain runs.
		/// </summary>
		private void cmbTWOOTHCHGAL_TextChanged(object sender, EventArgs e)
		{
			CALCULATEBELOWABOVETWO();
			CALCULATEBELOWABOVEROUNDOFFTWO();
			CALCULATETDSTWO();
			CALCULATETDSROUNDOFFTWO();
		}

		/// <summary>
		/// Same single-point, digits-only filter as the amount boxes.
		/// </summary>
		private void txtTWOEXTRALABEL1_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '.')
			{
				if (txtTWOEXTRALABEL1.Text.Trim().Contains("."))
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
		/// Changing the percentage reruns the whole chain, because the adjusted total feeds the TDS
		/// steps after it.
		/// </summary>
		private void txtTWOEXTRALABEL1_TextChanged(object sender, EventArgs e)
		{
			CALCULATEBELOWABOVETWO();
			CALCULATEBELOWABOVEROUNDOFFTWO();
			CALCULATETDSTWO();
			CALCULATETDSROUNDOFFTWO();
		}

		private void txtTWOTDSPER_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '.')
			{
				if (txtTWOTDSPER.Text.Trim().Contains("."))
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
		/// A TDS percentage change reruns only the two TDS steps and leaves the other-charge total
		/// as it is.
		/// </summary>
		private void txtTWOTDSPER_TextChanged(object sender, EventArgs e)
		{
			CALCULATETDSTWO();
			CALCULATETDSROUNDOFFTWO();
		}

		/// <summary>
		/// Rebuilds every grid total from zero, so rows that were removed or edited are never
		/// counted twice. It sums columns 10, 11, 14, 16, 18 and 19 through CellToDouble. It then
		/// writes bags, weight, rent and amount to their boxes and reruns the charge and TDS chain.
		/// Any exception is swallowed, so the boxes keep their last values.
		/// </summary>
		private void GETTOTALTWO()
		{
			try
			{
				gbagTWO = 0;
				gweightTWO = 0.0;
				grentTWO = 0.0;
				gloadingTWO = 0.0;
				gunloadingTWO = 0.0;
				gamountTWO = 0.0;
				for (int i = 0; i < dgvCASH.Rows.Count; i++)
				{
					// Bags may carry a fraction, as a loaded bill's 12.50 bags. A blank or non-numeric
					// cell counts as 0.
					gbagTWO += CellToDouble(dgvCASH.Rows[i].Cells[10].FormattedValue);
					gweightTWO += CellToDouble(dgvCASH.Rows[i].Cells[11].FormattedValue);
					grentTWO += CellToDouble(dgvCASH.Rows[i].Cells[14].FormattedValue);
					gloadingTWO += CellToDouble(dgvCASH.Rows[i].Cells[16].FormattedValue);
					gunloadingTWO += CellToDouble(dgvCASH.Rows[i].Cells[18].FormattedValue);
					gamountTWO += CellToDouble(dgvCASH.Rows[i].Cells[19].FormattedValue);
				}
				txtTWOTOTBAG.Text = gbagTWO.ToString();
				txtTWOTOTWEIGHT.Text = gweightTWO.ToString();
				txtTWOTOTRENT.Text = grentTWO.ToString();
				txtTWOTOTAMOUNT.Text = gamountTWO.ToString();
				// The grand total box gets two decimals, while the total amount box gets the
				// default double text. For example, 1500 shows as "1500" and "1500.00".
				txtTWOGTOTAL.Text = gamountTWO.ToString("0.00");
				CALCULATEBELOWABOVETWO();
				CALCULATEBELOWABOVEROUNDOFFTWO();
				CALCULATETDSTWO();
				CALCULATETDSROUNDOFFTWO();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Counts distinct formatted values in grid column 3, so repeated values count once. For
		/// example, rows A1, A1, A2 give "2". An empty cell adds "" as one distinct value.
		/// </summary>
		private void GETGTCOUNTTWO()
		{
			if (dgvCASH.Rows.Count > 0)
			{
				HashSet<string> uniqueValues = new HashSet<string>();
				foreach (DataGridViewRow row in dgvCASH.Rows)
				{
					if (row.Cells[3].FormattedValue != null)
					{
						uniqueValues.Add(row.Cells[3].FormattedValue.ToString());
					}
				}
				txtTWOTOTCHALLAN.Text = uniqueValues.Count.ToString();
			}
			else
			{
				txtTWOTOTCHALLAN.Text = "0";
			}
		}

		/// <summary>
		/// Selects the last grid row and makes its first cell current. When there is more than one
		/// row, the view scrolls down by one row.
		/// </summary>
		private void GETGSELECTTWO()
		{
			if (dgvCASH.Rows.Count > 0)
			{
				int rowlen = dgvCASH.Rows.Count - 1;
				dgvCASH.Rows[rowlen].Selected = true;
				dgvCASH.CurrentCell = dgvCASH.Rows[rowlen].Cells[0];
				if (dgvCASH.Rows.Count > 1)
				{
					dgvCASH.FirstDisplayedScrollingRowIndex++;
				}
			}
		}

		/// <summary>
		/// Clears every challan entry field, including the challan number, and sets rowindexTWO
		/// back to -1. Focus then returns to the challan box ready for the next entry.
		/// </summary>
		private void GETDRESETTWO()
		{
			txtTWOCHALLANNO.Text = "";
			txtTWOVEHICLENO.Text = "";
			txtTWOVEHICLETYPE.Text = "";
			txtTWOFROMLOCATION.Text = "";
			txtTWOTOLOCATION.Text = "";
			txtTWOMATERIAL.Text = "";
			txtTWOBAGKG.Text = "";
			txtTWOBAGS.Text = "";
			txtTWOWEIGHT.Text = "";
			txtTWODISTKM.Text = "";
			txtTWOPMTFAIR.Text = "";
			txtTWOPMTAMOUNT.Text = "";
			txtTWOGAMOUNT.Text = "";
			rowindexTWO = -1;
			txtTWOCHALLANNO.Focus();
			txtTWOCHALLANNO.SelectAll();
		}

		/// <summary>
		/// Derives the other-charge amount as gamountTWO times the percentage over 100, and
		/// gtotalTWO as gamountTWO raised or lowered by it. gamountTWO.ToString() is never empty,
		/// so only the percentage box decides the branch. With an empty percentage, txtTWOOTHCHG is
		/// "0" and gtotalTWO equals gamountTWO. For example, with 1000 at 5 the charge is "50.00",
		/// and gtotalTWO is 1050 when the combo reads "+" and 950 for any other text. A percentage
		/// that cannot be parsed, such as ".", throws and leaves both values unchanged.
		/// </summary>
		private void CALCULATEBELOWABOVETWO()
		{
			try
			{
				txtTWOOTHCHG.Text = ((string.IsNullOrEmpty(txtTWOEXTRALABEL1.Text.Trim()) || string.IsNullOrEmpty(gamountTWO.ToString())) ? "0" : (gamountTWO * Convert.ToDouble(txtTWOEXTRALABEL1.Text.Trim()) / 100.0).ToString("0.00"));
				gtotalTWO = ((string.IsNullOrEmpty(txtTWOEXTRALABEL1.Text.Trim()) || string.IsNullOrEmpty(gamountTWO.ToString())) ? ((!string.IsNullOrEmpty(txtTWOEXTRALABEL1.Text.Trim())) ? 0.0 : ((!string.IsNullOrEmpty(gamountTWO.ToString())) ? gamountTWO : 0.0)) : ((string.IsNullOrEmpty(gamountTWO.ToString())) ? 0.0 : ((!(cmbTWOOTHCHGAL.Text.Trim() == "+")) ? (gamountTWO - gamountTWO * Convert.ToDouble(txtTWOEXTRALABEL1.Text.Trim()) / 100.0) : (gamountTWO + gamountTWO * Convert.ToDouble(txtTWOEXTRALABEL1.Text.Trim()) / 100.0))));
			}
			catch
			{
			}
		}
	}
}
