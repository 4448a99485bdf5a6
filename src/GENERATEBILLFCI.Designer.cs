using System;
using System.Windows.Forms;
using System.ComponentModel;

using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using Guna.UI2.WinForms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLFCI : System.Windows.Forms.Form
    {
        SqlConnection con;
        SqlCommand cmd;
        SqlDataAdapter da;

        DataSet dsCLAIMHISTORY;

        string organization = "", session = "", buid = "";
        double getroundvalueONE = 0, getroundvalueTWO = 0, getroundvalueTHREE = 0;

        private IContainer components;
        private Guna2TabControl gunaTCFCI;
        private TabPage tbpFCIMDM;
        private ComboBox cmbONEFROMMONTH, cmbONEFIRM;
        public DateTimePicker dateOneBill;
        private RadioButton rbtnONENEW, rbtnONEMODIFY;
        public TextBox txtONECLAIMNO, txtONEBILLTONAME;
        protected TextBox txtONEBILLTOID;
        public ComboBox cmbONEENTRYTYPE, cmbONETYPE, cmbONETRIPTYPE;
        private TabPage tbpFCIFORMA;
        private ComboBox cmbONEFROMYEAR;
        private TabPage tbpFCISALE;
        private DataGridView dgvFCIMDMCLAIM;
        private ComboBox cmbONETOMONTH, cmbONETOYEAR;
        protected TextBox txtONEDISTRICT;
        private TextBox txtONETOTAMOUNT, txtONETOTRENT, txtONETOTWEIGHT, txtONETOTBAG, txtONETOTCHALLAN, txtONETROUNDOFF, txtONETAMOUNT;
        private ComboBox cmbTWOTOMONTH, cmbTWOTOYEAR;
        private ComboBox cmbTWOFROMMONTH;
        public TextBox txtTWOCLAIMNO, txtTWOBILLTONAME;
        protected TextBox txtTWOBILLTOID;
        private ComboBox cmbTWOFIRM;
        private ComboBox cmbTWOFROMYEAR;
        private TextBox txtTWOCENTER, txtTWOGAMOUNT;
        public TextBox txtTWOMATERIAL;
        private TextBox txtTWOFROMLOCATION;
        public TextBox txtTWOWEIGHT, txtTWOBAGS;
        private TextBox txtTWOTROUNDOFF, txtTWOTAMOUNT, txtTWOEXTRALABEL1, txtTWOOTHCHG;
        private RadioButton rbtnTHREENEW, rbtnTHREEMODIFY;
        private ComboBox cmbTHREEFIRM;
        public TextBox txtTHREEBILLNO;
        private ComboBox cmbTHREEMONTH;
        private ComboBox cmbTHREEYEAR;
        private TextBox txtTHREEEXTRALABEL1, txtTHREEOTHCHG, txtTHREETROUNDOFF, txtTHREETAMOUNT;
        private DataGridView dgvFCISALE;
        private TextBox txtTHREETOTAMOUNT;
        private DataGridView dgvOneDistrict; 
        private DataGridView dgvOneBillToList;
        private DataGridView dgvOneMaterialList;
        private DataGridView dgvThreeDepot;
        private DataGridView dgvThreeCenter;
        private DataGridView dgvThreeBillToList;
        private DataGridView dgvThreeMaterialList;
        private RadioButton rbtnTWONEW;
        private RadioButton rbtnTWOMODIFY;
        public ComboBox cmbTWOENTRYTYPE, cmbTWOTYPE, cmbTWOTRIPTYPE;
        public TextBox txtTHREEBILLTONAME;
        protected TextBox txtTHREEBILLTOID;
        public ComboBox cmbTHREEENTRYTYPE, cmbTHREETYPE, cmbTHREETRIPTYPE;
        private TextBox txtTHREETOTBAGREC;
        private TextBox txtTHREETOTQTYDES;
        private TextBox txtTHREETOTBAGDES;
        private TextBox txtTHREETOTENTRY;
        private TextBox txtTHREETOTQTYREC;
        private TextBox txtTHREEGROUNDOFF;
        private TextBox txtTHREEGTOTAL;
        private TextBox txtTHREETDSAMT;
        private TextBox txtTHREETDSPER;
        private ToolTip toolTip;

        private void btnRESET_Click(object sender, EventArgs e)
        {
            
        }

        //DELETE BUTTON
        private void btnDELETE_Click(object sender, EventArgs e)
        {
            try
            {
                //MDM - CLAIM
                if (gunaTCFCI.SelectedTab == tbpFCIMDM)
                {
                    if (rbtnONEMODIFY.Checked)
                    {
                        if (String.IsNullOrEmpty(txtONECLAIMNO.Text.Trim()))
                        {
                            toolTip.ToolTipTitle = "EMPTY";
                            toolTip.Show("CLAIM NO. SHOULDN'T EMPTY", txtONECLAIMNO);
                            txtONECLAIMNO.Focus();
                        }
                        else
                        {
                            //TO CHECK CLAIM IS CONVERTED ?

                            String selectHISTORYqry = "Select TH_CTB from PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            da = new SqlDataAdapter(selectHISTORYqry, con);
                            da.SelectCommand.Parameters.AddWithValue("@TH_No", txtONECLAIMNO.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "FCI MDM-CLAIM");
                            da.SelectCommand.Parameters.AddWithValue("@TH_Type", "CLAIM");
                            da.SelectCommand.Parameters.AddWithValue("@Session", session);
                            da.SelectCommand.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                            da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                            dsCLAIMHISTORY = new DataSet();
                            da.Fill(dsCLAIMHISTORY, "PCSNP_TRIPHISTORY");
                            if(dsCLAIMHISTORY.Tables["PCSNP_TRIPHISTORY"].Rows.Count > 0)
                            {
                                if (String.IsNullOrEmpty(dsCLAIMHISTORY.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_CTB"].ToString()) || dsCLAIMHISTORY.Tables["PCSNP_TRIPHISTORY"].Rows[0]["TH_CTB"].ToString().Equals("N"))
                                {
                                    //UPDATING DETAIL IN PCSNP_TRIPHISTORY
                                    String updateTRIPHISTORYqry = "UPDATE PCSNP_TRIPHISTORY SET TH_CTB=@TH_CTB,TH_CTBNo=@TH_CTBNo,TH_CTBDate=@TH_CTBDate WHERE TH_ChallanNo IN (SELECT TH_BiltyNo FROM PCSNP_TRIPHISTORY where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm) and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_Type=@TH_ChallanType and Session=@Session and SubFirm=@ChallanSubFirm and Firm=@Firm";
                                    cmd = new SqlCommand(updateTRIPHISTORYqry, con);
                                    cmd.Parameters.AddWithValue("@TH_CTB", "");
                                    cmd.Parameters.AddWithValue("@TH_CTBNO", "");
                                    cmd.Parameters.AddWithValue("@TH_CTBDate", DBNull.Value);
                                    cmd.Parameters.AddWithValue("@TH_No", txtONECLAIMNO.Text.Trim());
                                    cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                    cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                    cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                                    cmd.Parameters.AddWithValue("@TH_BillType", "FCI MDM-CLAIM");
                                    cmd.Parameters.AddWithValue("@TH_Type", "CLAIM");
                                    cmd.Parameters.AddWithValue("@TH_ChallanType", cmbONETYPE.Text.Trim());
                                    cmd.Parameters.AddWithValue("@Session", session);
                                    cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                                    cmd.Parameters.AddWithValue("@ChallanSubFirm", organization);
                                    cmd.Parameters.AddWithValue("@Firm", organization);
                                    con.Open();
                                    cmd.ExecuteNonQuery();
                                    con.Close();

                                    //UPDATING DETAIL IN PCSNP_TRIPHISTORY
                                    String updateqry = "update PCSNP_TRIPHISTORY set TH_THStatus=@TH_THStatus,TH_CUid=@TH_CUid where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                                    cmd = new SqlCommand(updateqry, con);
                                    cmd.Parameters.AddWithValue("@TH_THStatus", "D");
                                    cmd.Parameters.AddWithValue("@TH_CUid", buid);
                                    cmd.Parameters.AddWithValue("@TH_No", txtONECLAIMNO.Text.Trim());
                                    cmd.Parameters.AddWithValue("@TH_EntryType", cmbONEENTRYTYPE.Text.Trim());
                                    cmd.Parameters.AddWithValue("@TH_TripType", cmbONETRIPTYPE.Text.Trim());
                                    cmd.Parameters.AddWithValue("@TH_GenType", cmbONETYPE.Text.Trim());
                                    cmd.Parameters.AddWithValue("@TH_BillType", "FCI MDM-CLAIM");
                                    cmd.Parameters.AddWithValue("@TH_Type", "CLAIM");
                                    cmd.Parameters.AddWithValue("@Session", session);
                                    cmd.Parameters.AddWithValue("@SubFirm", cmbONEFIRM.Text.Trim());
                                    cmd.Parameters.AddWithValue("@Firm", organization);
                                    con.Open();
                                    cmd.ExecuteNonQuery();
                                    con.Close();

                                    MessageBox.Show("CLAIM DELETED SUCCESSFULLY");

                                    dgvOneBillToList.DataSource = null;
                                    dgvOneBillToList.Visible = false;
                                    dgvOneDistrict.DataSource = null;
                                    dgvOneDistrict.Visible = false;
                                    dgvOneMaterialList.DataSource = null;
                                    dgvOneMaterialList.Visible = false;
                                    dgvFCIMDMCLAIM.DataSource = null;
                                    dgvFCIMDMCLAIM.Rows.Clear();
                                    txtONEBILLTOID.Text = ""; txtONEBILLTONAME.Text = "";
                                    cmbONEFROMMONTH.Text = ""; cmbONEFROMYEAR.Text = "";
                                    cmbONETOMONTH.Text = ""; cmbONETOYEAR.Text = "";
                                    txtONEDISTRICT.Text = ""; txtONETROUNDOFF.Text = "";
                                    txtONETAMOUNT.Text = ""; txtONETOTCHALLAN.Text = "";
                                    txtONETOTBAG.Text = ""; txtONETOTWEIGHT.Text = "";
                                    txtONETOTRENT.Text = ""; txtONETOTAMOUNT.Text = "";
                                    getroundvalueONE = 0;
                                    txtONECLAIMNO.Text = "";
                                    cmbONEFIRM.Focus();
                                }
                                else
                                {
                                    MessageBox.Show("OOPS!!! YOU CAN'T DELETE THIS CLAIM BECAUSE IT'S CONVERTED TO BILL");
                                    dateOneBill.Focus();
                                }
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("OOPS!!!");
                        dgvOneBillToList.DataSource = null;
                        dgvOneBillToList.Visible = false;
                        dgvOneDistrict.DataSource = null;
                        dgvOneDistrict.Visible = false;
                        dgvOneMaterialList.DataSource = null;
                        dgvOneMaterialList.Visible = false;
                        dgvFCIMDMCLAIM.DataSource = null;
                        dgvFCIMDMCLAIM.Rows.Clear();
                        txtONEBILLTOID.Text = ""; txtONEBILLTONAME.Text = "";
                        cmbONEFROMMONTH.Text = ""; cmbONEFROMYEAR.Text = "";
                        cmbONETOMONTH.Text = ""; cmbONETOYEAR.Text = "";
                        txtONEDISTRICT.Text = ""; txtONETROUNDOFF.Text = "";
                        txtONETAMOUNT.Text = ""; txtONETOTCHALLAN.Text = "";
                        txtONETOTBAG.Text = ""; txtONETOTWEIGHT.Text = "";
                        txtONETOTRENT.Text = ""; txtONETOTAMOUNT.Text = "";
                        getroundvalueONE = 0;
                        txtONECLAIMNO.Text = "";
                        cmbONEFIRM.Focus();
                        if (rbtnONENEW.Checked)
                        {
                            GETCLAIMSERIESBINDONE();
                        }
                        
                        dateOneBill.Focus();
                    }
                }

                //Claim-FORMA
                if (gunaTCFCI.SelectedTab == tbpFCIFORMA)
                {
                    if (rbtnTWOMODIFY.Checked)
                    {
                        if (String.IsNullOrEmpty(txtTWOCLAIMNO.Text.Trim()))
                        {
                            toolTip.ToolTipTitle = "EMPTY";
                            toolTip.Show("CLAIM/BILL NO. SHOULDN'T EMPTY", txtTWOCLAIMNO);
                            txtTWOCLAIMNO.Focus();
                        }
                        else
                        {
                            //UPDATING DETAIL IN PCSNP_TRIPHISTORY
                            String updateqry = "update PCSNP_TRIPHISTORY set TH_THStatus=@TH_THStatus,TH_CUid=@TH_CUid where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            cmd = new SqlCommand(updateqry, con);
                            cmd.Parameters.AddWithValue("@TH_THStatus", "D");
                            cmd.Parameters.AddWithValue("@TH_CUid", buid);
                            cmd.Parameters.AddWithValue("@TH_No", txtTWOCLAIMNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "FCI CLAIM-FORMA");
                            cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();

                            //UPDATING DETAIL IN PCSNP_TRIPHISTORY
                            String updateqry1 = "update PCSNP_TRIPHISTORY set TH_THStatus=@TH_THStatus,TH_CUid=@TH_CUid where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            cmd = new SqlCommand(updateqry1, con);
                            cmd.Parameters.AddWithValue("@TH_THStatus", "D");
                            cmd.Parameters.AddWithValue("@TH_CUid", buid);
                            cmd.Parameters.AddWithValue("@TH_No", txtTWOCLAIMNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbTWOENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbTWOTRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbTWOTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "FCI CLAIM-FORMA");
                            cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();

                            //UPDATING DETAIL IN PCSNP_TRIPHISTORY
                            String updateCLAIMTRIPqry = "update PCSNP_TRIPHISTORY set TH_CTB=@TH_CTB where TH_No=@TH_No and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            cmd = new SqlCommand(updateCLAIMTRIPqry, con);
                            cmd.Parameters.AddWithValue("@TH_CTB", "N");
                            cmd.Parameters.AddWithValue("@TH_CTBDate", DBNull.Value);
                            cmd.Parameters.AddWithValue("@TH_No", txtTWOCLAIMNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "FCI MDM-CLAIM");
                            cmd.Parameters.AddWithValue("@TH_Type", "CLAIM");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTWOFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();

                            MessageBox.Show("CLAIM/BILL DELETED SUCCESSFULLY");

                            txtTWOBILLTOID.Text = ""; txtTWOBILLTONAME.Text = "";
                            cmbTWOFROMMONTH.Text = ""; cmbTWOFROMYEAR.Text = "";
                            cmbTWOTOMONTH.Text = ""; cmbTWOTOYEAR.Text = "";
                            txtTWOCENTER.Text = ""; txtTWOFROMLOCATION.Text = "";
                            txtTWOMATERIAL.Text = ""; txtTWOBAGS.Text = "";
                            txtTWOWEIGHT.Text = ""; txtTWOGAMOUNT.Text = "";
                            txtTWOEXTRALABEL1.Text = "";
                            txtTWOOTHCHG.Text = ""; txtTWOTROUNDOFF.Text = "";
                            txtTWOTAMOUNT.Text = "";
                            getroundvalueTWO = 0;
                            txtTWOCLAIMNO.Text = "";
                            rbtnTWONEW.Checked = true;
                            cmbTWOFIRM.Focus();
                        }
                    }
                    else
                    {
                        MessageBox.Show("OOPS!!!");
                        txtTWOBILLTOID.Text = ""; txtTWOBILLTONAME.Text = "";
                        cmbTWOFROMMONTH.Text = ""; cmbTWOFROMYEAR.Text = "";
                        cmbTWOTOMONTH.Text = ""; cmbTWOTOYEAR.Text = "";
                        txtTWOCENTER.Text = ""; txtTWOFROMLOCATION.Text = "";
                        txtTWOMATERIAL.Text = ""; txtTWOBAGS.Text = "";
                        txtTWOWEIGHT.Text = ""; txtTWOGAMOUNT.Text = "";
                        txtTWOEXTRALABEL1.Text = "";
                        txtTWOOTHCHG.Text = ""; txtTWOTROUNDOFF.Text = "";
                        txtTWOTAMOUNT.Text = "";
                        getroundvalueTWO = 0;
                        txtTWOCLAIMNO.Text = "";
                        rbtnTWONEW.Checked = true;
                        cmbTWOFIRM.Focus();
                    }
                }

                //FCI SALE-ENTRY
                if (gunaTCFCI.SelectedTab == tbpFCISALE)
                {
                    if (rbtnTHREEMODIFY.Checked)
                    {
                        if (String.IsNullOrEmpty(txtTHREEBILLNO.Text.Trim()))
                        {
                            toolTip.ToolTipTitle = "EMPTY";
                            toolTip.Show("BILL NO. SHOULDN'T EMPTY", txtTHREEBILLNO);
                            txtTHREEBILLNO.Focus();
                        }
                        else
                        {
                            //UPDATING DETAIL IN PCSNP_TRIPHISTORY
                            String updateqry = "update PCSNP_TRIPHISTORY set TH_THStatus=@TH_THStatus,TH_CUid=@TH_CUid where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            cmd = new SqlCommand(updateqry, con);
                            cmd.Parameters.AddWithValue("@TH_THStatus", "D");
                            cmd.Parameters.AddWithValue("@TH_CUid", buid);
                            cmd.Parameters.AddWithValue("@TH_No", txtTHREEBILLNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbTHREEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbTHREETRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbTHREETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "FCI SALE-ENTRY");
                            cmd.Parameters.AddWithValue("@TH_Type", "BILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();

                            //UPDATING DETAIL IN PCSNP_TRIPHISTORY
                            String updateqry1 = "update PCSNP_TRIPHISTORY set TH_THStatus=@TH_THStatus,TH_CUid=@TH_CUid where TH_No=@TH_No and TH_EntryType=@TH_EntryType and TH_TripType=@TH_TripType and TH_GenType=@TH_GenType and TH_BillType=@TH_BillType and TH_Type=@TH_Type and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                            cmd = new SqlCommand(updateqry1, con);
                            cmd.Parameters.AddWithValue("@TH_THStatus", "D");
                            cmd.Parameters.AddWithValue("@TH_CUid", buid);
                            cmd.Parameters.AddWithValue("@TH_No", txtTHREEBILLNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_EntryType", cmbTHREEENTRYTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_TripType", cmbTHREETRIPTYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_GenType", cmbTHREETYPE.Text.Trim());
                            cmd.Parameters.AddWithValue("@TH_BillType", "FCI SALE-ENTRY");
                            cmd.Parameters.AddWithValue("@TH_Type", "ARBILL");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@SubFirm", cmbTHREEFIRM.Text.Trim());
                            cmd.Parameters.AddWithValue("@Firm", organization);
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();

                           

                            MessageBox.Show("BILL DELETED SUCCESSFULLY");

                            dgvThreeBillToList.DataSource = null;
                            dgvThreeBillToList.Visible = false;
                            dgvThreeCenter.DataSource = null;
                            dgvThreeCenter.Visible = false;
                            dgvThreeMaterialList.DataSource = null;
                            dgvThreeMaterialList.Visible = false;
                            dgvThreeDepot.DataSource = null;
                            dgvThreeDepot.Visible = false;
                            dgvFCISALE.Rows.Clear();
                            txtTHREEBILLTOID.Text = ""; txtTHREEBILLTONAME.Text = "";
                            cmbTHREEMONTH.Text = ""; cmbTHREEYEAR.Text = "";
                            txtTHREEEXTRALABEL1.Text = ""; txtTHREEOTHCHG.Text = "";
                            txtTHREEGROUNDOFF.Text = ""; txtTHREEGTOTAL.Text = "";
                            txtTHREETDSPER.Text = ""; txtTHREETDSAMT.Text = "";
                            txtTHREETROUNDOFF.Text = ""; txtTHREETAMOUNT.Text = "";
                            txtTHREETOTENTRY.Text = ""; txtTHREETOTBAGDES.Text = "";
                            txtTHREETOTQTYDES.Text = ""; txtTHREETOTBAGREC.Text = "";
                            txtTHREETOTQTYREC.Text = "";
                            txtTHREETOTAMOUNT.Text = "";
                            getroundvalueTHREE = 0;
                            txtTHREEBILLNO.Text = "";
                            rbtnTHREENEW.Checked = true;
                            cmbTHREEFIRM.Focus();


                        }
                    }
                    else
                    {
                        MessageBox.Show("OOPS!!!");
                        dgvThreeBillToList.DataSource = null;
                        dgvThreeBillToList.Visible = false;
                        dgvThreeCenter.DataSource = null;
                        dgvThreeCenter.Visible = false;
                        dgvThreeMaterialList.DataSource = null;
                        dgvThreeMaterialList.Visible = false;
                        dgvThreeDepot.DataSource = null;
                        dgvThreeDepot.Visible = false;
                        dgvFCISALE.Rows.Clear();
                        txtTHREEBILLTOID.Text = ""; txtTHREEBILLTONAME.Text = "";
                        cmbTHREEMONTH.Text = ""; cmbTHREEYEAR.Text = "";
                        txtTHREEEXTRALABEL1.Text = ""; txtTHREEOTHCHG.Text = "";
                        txtTHREEGROUNDOFF.Text = ""; txtTHREEGTOTAL.Text = "";
                        txtTHREETDSPER.Text = ""; txtTHREETDSAMT.Text = "";
                        txtTHREETROUNDOFF.Text = ""; txtTHREETAMOUNT.Text = "";
                        txtTHREETOTENTRY.Text = ""; txtTHREETOTBAGDES.Text = "";
                        txtTHREETOTQTYDES.Text = ""; txtTHREETOTBAGREC.Text = "";
                        txtTHREETOTQTYREC.Text = "";
                        txtTHREETOTAMOUNT.Text = "";
                        getroundvalueTHREE = 0;
                        txtTHREEBILLNO.Text = "";
                        rbtnTHREENEW.Checked = true;
                        cmbTHREEFIRM.Focus();
                    }
                }
            }  
            catch (SqlException se)
            {
                MessageBox.Show(se.ToString());
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.ToString());
            }
            finally
            {
                con.Close();
            }
        }

        //CLOSE BUTTON
        private void btnCLOSE_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.OK)
            {
                this.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
