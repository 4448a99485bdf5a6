/*
 * Lays out the entry form's fields, buttons and hidden read-only grids, and wires their key, text
 * and click handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class PCFIFFCOFCIENTRY : Form
    {
        /// <summary>
        /// Layout stays suspended while controls are created and styled, and resumes only after all
        /// are added.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle14 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle15 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle16 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle17 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle18 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle19 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle20 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle21 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle22 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle23 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle24 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle25 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle26 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle27 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle28 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle29 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle30 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle31 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle32 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle33 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle34 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle35 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle36 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle37 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle38 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle39 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle40 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PCFIFFCOFCIENTRY));
            toolStrip1 = new ToolStrip();
            toolStripClose = new ToolStripButton();
            toolStripNew = new ToolStripButton();
            toolStripAlert = new ToolStripButton();
            toolStripPrint = new ToolStripButton();
            maskedTBGRDate = new MaskedTextBox();
            label3 = new Label();
            label42 = new Label();
            txtENTRYNO = new TextBox();
            txtPARTYID = new TextBox();
            label7 = new Label();
            txtPARTYNAME = new TextBox();
            txtVEHICLENO = new TextBox();
            label5 = new Label();
            label1 = new Label();
            txtTOLOCATION = new TextBox();
            label4 = new Label();
            txtFROMLOCATION = new TextBox();
            txtMATERIAL = new TextBox();
            label12 = new Label();
            label2 = new Label();
            txtGRNO = new TextBox();
            label9 = new Label();
            cmbTRIP = new ComboBox();
            label8 = new Label();
            txtCENTER = new TextBox();
            rbtnMODIFY = new RadioButton();
            rbtnNEW = new RadioButton();
            label10 = new Label();
            txtBAGS = new TextBox();
            label11 = new Label();
            txtLOADRATE = new TextBox();
            label13 = new Label();
            txtLOADAMOUNT = new TextBox();
            label14 = new Label();
            txtUNLOADAMOUNT = new TextBox();
            label15 = new Label();
            txtUNLOADRATE = new TextBox();
            label16 = new Label();
            txtCHABENI = new TextBox();
            label17 = new Label();
            txtFOODING = new TextBox();
            label18 = new Label();
            txtDISTKM = new TextBox();
            label19 = new Label();
            txtDALA = new TextBox();
            txtPUMPID = new TextBox();
            label20 = new Label();
            txtPUMPNAME = new TextBox();
            label21 = new Label();
            txtFUELAMT = new TextBox();
            label22 = new Label();
            txtFUELRATE = new TextBox();
            label23 = new Label();
            txtWEIGHT = new TextBox();
            label24 = new Label();
            cmbMATCH = new ComboBox();
            label25 = new Label();
            txtDRIVERAMOUNT = new TextBox();
            label26 = new Label();
            txtGN = new TextBox();
            txtDRIVERID = new TextBox();
            label27 = new Label();
            txtDRIVERNAME = new TextBox();
            label28 = new Label();
            txtFUELQTY = new TextBox();
            txtACTKM = new TextBox();
            label6 = new Label();
            label29 = new Label();
            cmbTYPE = new ComboBox();
            cmbYear = new ComboBox();
            cmbMonth = new ComboBox();
            label30 = new Label();
            label31 = new Label();
            label32 = new Label();
            txtOTHEREXPENSES = new TextBox();
            label33 = new Label();
            txtTripRemark = new TextBox();
            label34 = new Label();
            txtBAGKG = new TextBox();
            label35 = new Label();
            txtGROUPID = new TextBox();
            btnDELETE = new Button();
            btnCLOSE = new Button();
            btnRESET = new Button();
            btnSAVE = new Button();
            pbFINDENTRY = new PictureBox();
            txtVEHICLETYPE = new TextBox();
            label36 = new Label();
            dgvBillToList = new DataGridView();
            dgvVehOwnerList = new DataGridView();
            dgvCenter = new DataGridView();
            dgvFromLocation = new DataGridView();
            dgvToLocation = new DataGridView();
            dgvMaterialList = new DataGridView();
            dgvDriverList = new DataGridView();
            dgvPumpList = new DataGridView();
            label37 = new Label();
            cmbENTRYTYPE = new ComboBox();
           
            toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pbFINDENTRY).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgvBillToList).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgvVehOwnerList).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgvCenter).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgvFromLocation).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgvToLocation).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgvMaterialList).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgvDriverList).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgvPumpList).BeginInit();
            SuspendLayout();
            // 
            // toolStrip1
            // 
            toolStrip1.BackColor = SystemColors.ActiveCaption;
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripClose, toolStripNew, toolStripAlert, toolStripPrint });
            toolStrip1.Location = new Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(782, 25);
            toolStrip1.TabIndex = 6;
            toolStrip1.Text = "toolStrip1";
            // 
            // toolStripClose
            // 
            toolStripClose.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripClose.Image = Properties.Resources.close_icon;
            toolStripClose.ImageTransparentColor = Color.Magenta;
            toolStripClose.Name = "toolStripClose";
            toolStripClose.Size = new Size(23, 22);
            toolStripClose.Text = "toolStripButton1";
            toolStripClose.ToolTipText = "Close";
            toolStripClose.Click += toolStripClose_Click;
            // 
            // toolStripNew
            // 
            toolStripNew.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripNew.Image = Properties.Resources.new_icon;
            toolStripNew.ImageTransparentColor = Color.Magenta;
            toolStripNew.Name = "toolStripNew";
            toolStripNew.Size = new Size(23, 22);
            toolStripNew.Text = "toolStripButton2";
            toolStripNew.ToolTipText = "New";
            toolStripNew.Click += toolStripNew_Click;
            // 
            // toolStripAlert
            // 
            toolStripAlert.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripAlert.Image = Properties.Resources.alert;
            toolStripAlert.ImageTransparentColor = Color.Magenta;
            toolStripAlert.Name = "toolStripAlert";
            toolStripAlert.Size = new Size(23, 22);
            toolStripAlert.Text = "toolStripButton3";
            toolStripAlert.ToolTipText = "Alert";
            toolStripAlert.Visible = false;
            // 
            // toolStripPrint
            // 
            toolStripPrint.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripPrint.Image = Properties.Resources.print;
            toolStripPrint.ImageTransparentColor = Color.Magenta;
            toolStripPrint.Name = "toolStripPrint";
            toolStripPrint.Size = new Size(23, 22);
            toolStripPrint.Text = "toolStripButton4";
            toolStripPrint.ToolTipText = "Print";
            toolStripPrint.Visible = false;
            // 
            // maskedTBGRDate
            // 
            maskedTBGRDate.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            maskedTBGRDate.Location = new Point(157, 83);
            maskedTBGRDate.Mask = "00/00/0000";
            maskedTBGRDate.Name = "maskedTBGRDate";
            maskedTBGRDate.Size = new Size(120, 26);
            maskedTBGRDate.TabIndex = 4;
            maskedTBGRDate.ValidatingType = typeof(DateTime);
            maskedTBGRDate.KeyPress += maskedTBGRDate_KeyPress;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Cambria", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label3.Location = new Point(102, 87);
            label3.Name = "label3";
            label3.Size = new Size(46, 17);
            label3.TabIndex = 416;
            label3.Text = "DATE";
            // 
            // label42
            // 
            label42.AutoSize = true;
            label42.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label42.Location = new Point(27, 58);
            label42.Name = "label42";
            label42.Size = new Size(121, 19);
            label42.TabIndex = 555;
            label42.Text = "ENTRY NO.(F1)";
            // 
            // txtENTRYNO
            // 
            txtENTRYNO.CharacterCasing = CharacterCasing.Upper;
            txtENTRYNO.Enabled = false;
            txtENTRYNO.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtENTRYNO.Location = new Point(157, 55);
            txtENTRYNO.MaxLength = 22;
            txtENTRYNO.Name = "txtENTRYNO";
            txtENTRYNO.Size = new Size(120, 26);
            txtENTRYNO.TabIndex = 3;
            // 
            // txtPARTYID
            // 
            txtPARTYID.Enabled = false;
            txtPARTYID.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtPARTYID.Location = new Point(613, 140);
            txtPARTYID.MaxLength = 15;
            txtPARTYID.Name = "txtPARTYID";
            txtPARTYID.Size = new Size(160, 26);
            txtPARTYID.TabIndex = 9;
            txtPARTYID.TabStop = false;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label7.Location = new Point(83, 143);
            label7.Name = "label7";
            label7.Size = new Size(65, 19);
            label7.TabIndex = 559;
            label7.Text = "PARTY*";
            // 
            // txtPARTYNAME
            // 
            txtPARTYNAME.BackColor = SystemColors.Info;
            txtPARTYNAME.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtPARTYNAME.Location = new Point(157, 140);
            txtPARTYNAME.MaxLength = 170;
            txtPARTYNAME.Name = "txtPARTYNAME";
            txtPARTYNAME.Size = new Size(454, 26);
            txtPARTYNAME.TabIndex = 8;
            txtPARTYNAME.KeyDown += txtPARTYNAME_KeyDown;
            txtPARTYNAME.KeyPress += txtPARTYNAME_KeyPress;
            txtPARTYNAME.KeyUp += txtPARTYNAME_KeyUp;
            txtPARTYNAME.Leave += txtPARTYNAME_Leave;
            txtPARTYNAME.PreviewKeyDown += txtPARTYNAME_PreviewKeyDown;
            // 
            // txtVEHICLENO
            // 
            txtVEHICLENO.CharacterCasing = CharacterCasing.Upper;
            txtVEHICLENO.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtVEHICLENO.Location = new Point(157, 168);
            txtVEHICLENO.MaxLength = 15;
            txtVEHICLENO.Name = "txtVEHICLENO";
            txtVEHICLENO.Size = new Size(120, 26);
            txtVEHICLENO.TabIndex = 10;
            txtVEHICLENO.KeyDown += txtVEHICLENO_KeyDown;
            txtVEHICLENO.KeyPress += txtVEHICLENO_KeyPress;
            txtVEHICLENO.KeyUp += txtVEHICLENO_KeyUp;
            txtVEHICLENO.Leave += txtVEHICLENO_Leave;
            txtVEHICLENO.PreviewKeyDown += txtVEHICLENO_PreviewKeyDown;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label5.Location = new Point(38, 171);
            label5.Name = "label5";
            label5.Size = new Size(110, 19);
            label5.TabIndex = 561;
            label5.Text = "VEHICLE NO.*";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.Location = new Point(386, 199);
            label1.Name = "label1";
            label1.Size = new Size(157, 19);
            label1.TabIndex = 565;
            label1.Text = "UNLOADING POINT*";
            // 
            // txtTOLOCATION
            // 
            txtTOLOCATION.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtTOLOCATION.Location = new Point(549, 196);
            txtTOLOCATION.MaxLength = 45;
            txtTOLOCATION.Name = "txtTOLOCATION";
            txtTOLOCATION.Size = new Size(224, 26);
            txtTOLOCATION.TabIndex = 14;
            txtTOLOCATION.TextChanged += txtTOLOCATION_TextChanged;
            txtTOLOCATION.KeyDown += txtTOLOCATION_KeyDown;
            txtTOLOCATION.KeyPress += txtTOLOCATION_KeyPress;
            txtTOLOCATION.KeyUp += txtTOLOCATION_KeyUp;
            txtTOLOCATION.Leave += txtTOLOCATION_Leave;
            txtTOLOCATION.PreviewKeyDown += txtTOLOCATION_PreviewKeyDown;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label4.Location = new Point(13, 199);
            label4.Name = "label4";
            label4.Size = new Size(135, 19);
            label4.TabIndex = 564;
            label4.Text = "LOADING POINT*";
            // 
            // txtFROMLOCATION
            // 
            txtFROMLOCATION.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtFROMLOCATION.Location = new Point(157, 196);
            txtFROMLOCATION.MaxLength = 45;
            txtFROMLOCATION.Name = "txtFROMLOCATION";
            txtFROMLOCATION.Size = new Size(224, 26);
            txtFROMLOCATION.TabIndex = 13;
            txtFROMLOCATION.TextChanged += txtFROMLOCATION_TextChanged;
            txtFROMLOCATION.KeyDown += txtFROMLOCATION_KeyDown;
            txtFROMLOCATION.KeyPress += txtFROMLOCATION_KeyPress;
            txtFROMLOCATION.KeyUp += txtFROMLOCATION_KeyUp;
            txtFROMLOCATION.Leave += txtFROMLOCATION_Leave;
            txtFROMLOCATION.PreviewKeyDown += txtFROMLOCATION_PreviewKeyDown;
            // 
            // txtMATERIAL
            // 
            txtMATERIAL.CharacterCasing = CharacterCasing.Upper;
            txtMATERIAL.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtMATERIAL.Location = new Point(157, 224);
            txtMATERIAL.MaxLength = 45;
            txtMATERIAL.Name = "txtMATERIAL";
            txtMATERIAL.Size = new Size(224, 26);
            txtMATERIAL.TabIndex = 15;
            txtMATERIAL.KeyDown += txtMATERIAL_KeyDown;
            txtMATERIAL.KeyPress += txtMATERIAL_KeyPress;
            txtMATERIAL.KeyUp += txtMATERIAL_KeyUp;
            txtMATERIAL.Leave += txtMATERIAL_Leave;
            txtMATERIAL.PreviewKeyDown += txtMATERIAL_PreviewKeyDown;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label12.Location = new Point(61, 226);
            label12.Name = "label12";
            label12.Size = new Size(87, 19);
            label12.TabIndex = 567;
            label12.Text = "MATERIAL";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label2.Location = new Point(10, 255);
            label2.Name = "label2";
            label2.Size = new Size(138, 19);
            label2.TabIndex = 569;
            label2.Text = "CHALLAN/GR NO.";
            // 
            // txtGRNO
            // 
            txtGRNO.CharacterCasing = CharacterCasing.Upper;
            txtGRNO.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtGRNO.Location = new Point(157, 252);
            txtGRNO.MaxLength = 22;
            txtGRNO.Name = "txtGRNO";
            txtGRNO.Size = new Size(120, 26);
            txtGRNO.TabIndex = 17;
            txtGRNO.Leave += txtGRNO_Leave;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label9.Location = new Point(102, 367);
            label9.Name = "label9";
            label9.Size = new Size(46, 19);
            label9.TabIndex = 571;
            label9.Text = "TRIP";
            // 
            // cmbTRIP
            // 
            cmbTRIP.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmbTRIP.FormattingEnabled = true;
            cmbTRIP.Items.AddRange(new object[] { "Y", "N" });
            cmbTRIP.Location = new Point(157, 364);
            cmbTRIP.Name = "cmbTRIP";
            cmbTRIP.Size = new Size(50, 27);
            cmbTRIP.TabIndex = 25;
            cmbTRIP.SelectedIndexChanged += cmbTRIP_SelectedIndexChanged;
            cmbTRIP.DropDownClosed += cmbTRIP_DropDownClosed;
            cmbTRIP.KeyDown += cmbTRIP_KeyDown;
            cmbTRIP.KeyPress += cmbTRIP_KeyPress;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label8.Location = new Point(475, 170);
            label8.Name = "label8";
            label8.Size = new Size(68, 19);
            label8.TabIndex = 575;
            label8.Text = "CENTER";
            // 
            // txtCENTER
            // 
            txtCENTER.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtCENTER.Location = new Point(549, 168);
            txtCENTER.MaxLength = 45;
            txtCENTER.Name = "txtCENTER";
            txtCENTER.Size = new Size(224, 26);
            txtCENTER.TabIndex = 12;
            txtCENTER.TextChanged += txtCENTER_TextChanged;
            txtCENTER.KeyDown += txtCENTER_KeyDown;
            txtCENTER.KeyPress += txtCENTER_KeyPress;
            txtCENTER.KeyUp += txtCENTER_KeyUp;
            txtCENTER.Leave += txtCENTER_Leave;
            txtCENTER.PreviewKeyDown += txtCENTER_PreviewKeyDown;
            // 
            // rbtnMODIFY
            // 
            rbtnMODIFY.AutoSize = true;
            rbtnMODIFY.BackColor = Color.Purple;
            rbtnMODIFY.Enabled = false;
            rbtnMODIFY.Font = new Font("Calibri", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            rbtnMODIFY.ForeColor = Color.Yellow;
            rbtnMODIFY.Location = new Point(255, 28);
            rbtnMODIFY.Name = "rbtnMODIFY";
            rbtnMODIFY.Size = new Size(77, 22);
            rbtnMODIFY.TabIndex = 2;
            rbtnMODIFY.Text = "MODIFY";
            rbtnMODIFY.UseVisualStyleBackColor = false;
            // 
            // rbtnNEW
            // 
            rbtnNEW.AutoSize = true;
            rbtnNEW.BackColor = Color.Purple;
            rbtnNEW.Checked = true;
            rbtnNEW.Enabled = false;
            rbtnNEW.Font = new Font("Calibri", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            rbtnNEW.ForeColor = Color.Yellow;
            rbtnNEW.Location = new Point(157, 28);
            rbtnNEW.Name = "rbtnNEW";
            rbtnNEW.Size = new Size(57, 22);
            rbtnNEW.TabIndex = 1;
            rbtnNEW.TabStop = true;
            rbtnNEW.Text = "NEW";
            rbtnNEW.UseVisualStyleBackColor = false;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label10.Location = new Point(101, 283);
            label10.Name = "label10";
            label10.Size = new Size(47, 19);
            label10.TabIndex = 579;
            label10.Text = "BAGS";
            // 
            // txtBAGS
            // 
            txtBAGS.CharacterCasing = CharacterCasing.Upper;
            txtBAGS.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtBAGS.Location = new Point(157, 280);
            txtBAGS.MaxLength = 13;
            txtBAGS.Name = "txtBAGS";
            txtBAGS.Size = new Size(95, 26);
            txtBAGS.TabIndex = 19;
            txtBAGS.TextAlign = HorizontalAlignment.Right;
            txtBAGS.TextChanged += txtBAGS_TextChanged;
            txtBAGS.KeyPress += txtBAGS_KeyPress;
            txtBAGS.Leave += txtBAGS_Leave;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label11.Location = new Point(29, 311);
            label11.Name = "label11";
            label11.Size = new Size(119, 19);
            label11.TabIndex = 581;
            label11.Text = "LOADING RATE";
            // 
            // txtLOADRATE
            // 
            txtLOADRATE.CharacterCasing = CharacterCasing.Upper;
            txtLOADRATE.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtLOADRATE.Location = new Point(157, 308);
            txtLOADRATE.MaxLength = 13;
            txtLOADRATE.Name = "txtLOADRATE";
            txtLOADRATE.Size = new Size(95, 26);
            txtLOADRATE.TabIndex = 21;
            txtLOADRATE.TextAlign = HorizontalAlignment.Right;
            txtLOADRATE.TextChanged += txtLOADRATE_TextChanged;
            txtLOADRATE.KeyPress += txtLOADRATE_KeyPress;
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label13.Location = new Point(396, 311);
            label13.Name = "label13";
            label13.Size = new Size(147, 19);
            label13.TabIndex = 583;
            label13.Text = "LOADING AMOUNT";
            // 
            // txtLOADAMOUNT
            // 
            txtLOADAMOUNT.CharacterCasing = CharacterCasing.Upper;
            txtLOADAMOUNT.Enabled = false;
            txtLOADAMOUNT.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtLOADAMOUNT.Location = new Point(549, 308);
            txtLOADAMOUNT.MaxLength = 13;
            txtLOADAMOUNT.Name = "txtLOADAMOUNT";
            txtLOADAMOUNT.Size = new Size(95, 26);
            txtLOADAMOUNT.TabIndex = 22;
            txtLOADAMOUNT.KeyPress += txtLOADAMOUNT_KeyPress;
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label14.Location = new Point(374, 339);
            label14.Name = "label14";
            label14.Size = new Size(169, 19);
            label14.TabIndex = 587;
            label14.Text = "UNLOADING AMOUNT";
            // 
            // txtUNLOADAMOUNT
            // 
            txtUNLOADAMOUNT.CharacterCasing = CharacterCasing.Upper;
            txtUNLOADAMOUNT.Enabled = false;
            txtUNLOADAMOUNT.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtUNLOADAMOUNT.Location = new Point(549, 336);
            txtUNLOADAMOUNT.MaxLength = 13;
            txtUNLOADAMOUNT.Name = "txtUNLOADAMOUNT";
            txtUNLOADAMOUNT.Size = new Size(95, 26);
            txtUNLOADAMOUNT.TabIndex = 24;
            txtUNLOADAMOUNT.KeyPress += txtUNLOADAMOUNT_KeyPress;
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label15.Location = new Point(7, 339);
            label15.Name = "label15";
            label15.Size = new Size(141, 19);
            label15.TabIndex = 585;
            label15.Text = "UNLOADING RATE";
            // 
            // txtUNLOADRATE
            // 
            txtUNLOADRATE.CharacterCasing = CharacterCasing.Upper;
            txtUNLOADRATE.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtUNLOADRATE.Location = new Point(157, 336);
            txtUNLOADRATE.MaxLength = 13;
            txtUNLOADRATE.Name = "txtUNLOADRATE";
            txtUNLOADRATE.Size = new Size(95, 26);
            txtUNLOADRATE.TabIndex = 23;
            txtUNLOADRATE.TextAlign = HorizontalAlignment.Right;
            txtUNLOADRATE.TextChanged += txtUNLOADRATE_TextChanged;
            txtUNLOADRATE.KeyPress += txtUNLOADRATE_KeyPress;
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label16.Location = new Point(598, 424);
            label16.Name = "label16";
            label16.Size = new Size(76, 19);
            label16.TabIndex = 591;
            label16.Text = "CHABENI";
            // 
            // txtCHABENI
            // 
            txtCHABENI.CharacterCasing = CharacterCasing.Upper;
            txtCHABENI.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtCHABENI.Location = new Point(678, 421);
            txtCHABENI.MaxLength = 13;
            txtCHABENI.Name = "txtCHABENI";
            txtCHABENI.Size = new Size(95, 26);
            txtCHABENI.TabIndex = 31;
            txtCHABENI.TextAlign = HorizontalAlignment.Right;
            txtCHABENI.KeyPress += txtCHABENI_KeyPress;
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label17.Location = new Point(321, 424);
            label17.Name = "label17";
            label17.Size = new Size(78, 19);
            label17.TabIndex = 589;
            label17.Text = "FOODING";
            // 
            // txtFOODING
            // 
            txtFOODING.CharacterCasing = CharacterCasing.Upper;
            txtFOODING.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtFOODING.Location = new Point(405, 421);
            txtFOODING.MaxLength = 13;
            txtFOODING.Name = "txtFOODING";
            txtFOODING.Size = new Size(95, 26);
            txtFOODING.TabIndex = 30;
            txtFOODING.TextAlign = HorizontalAlignment.Right;
            txtFOODING.KeyPress += txtFOODING_KeyPress;
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label18.Location = new Point(587, 453);
            label18.Name = "label18";
            label18.Size = new Size(87, 19);
            label18.TabIndex = 595;
            label18.Text = "K.M./DIST.";
            // 
            // txtDISTKM
            // 
            txtDISTKM.CharacterCasing = CharacterCasing.Upper;
            txtDISTKM.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtDISTKM.Location = new Point(678, 449);
            txtDISTKM.MaxLength = 13;
            txtDISTKM.Name = "txtDISTKM";
            txtDISTKM.Size = new Size(95, 26);
            txtDISTKM.TabIndex = 35;
            txtDISTKM.TextAlign = HorizontalAlignment.Right;
            txtDISTKM.KeyPress += txtDISTKM_KeyPress;
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label19.Location = new Point(100, 453);
            label19.Name = "label19";
            label19.Size = new Size(48, 19);
            label19.TabIndex = 593;
            label19.Text = "DALA";
            // 
            // txtDALA
            // 
            txtDALA.CharacterCasing = CharacterCasing.Upper;
            txtDALA.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtDALA.Location = new Point(157, 449);
            txtDALA.MaxLength = 13;
            txtDALA.Name = "txtDALA";
            txtDALA.Size = new Size(95, 26);
            txtDALA.TabIndex = 32;
            txtDALA.TextAlign = HorizontalAlignment.Right;
            txtDALA.KeyPress += txtDALA_KeyPress;
            // 
            // txtPUMPID
            // 
            txtPUMPID.Enabled = false;
            txtPUMPID.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtPUMPID.Location = new Point(613, 505);
            txtPUMPID.MaxLength = 15;
            txtPUMPID.Name = "txtPUMPID";
            txtPUMPID.Size = new Size(160, 26);
            txtPUMPID.TabIndex = 40;
            txtPUMPID.TabStop = false;
            txtPUMPID.Visible = false;
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label20.Location = new Point(46, 508);
            label20.Name = "label20";
            label20.Size = new Size(102, 19);
            label20.TabIndex = 598;
            label20.Text = "PUMP NAME";
            label20.Visible = false;
            // 
            // txtPUMPNAME
            // 
            txtPUMPNAME.BackColor = SystemColors.Info;
            txtPUMPNAME.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtPUMPNAME.Location = new Point(157, 505);
            txtPUMPNAME.MaxLength = 170;
            txtPUMPNAME.Name = "txtPUMPNAME";
            txtPUMPNAME.Size = new Size(453, 26);
            txtPUMPNAME.TabIndex = 39;
            txtPUMPNAME.TabStop = false;
            txtPUMPNAME.Visible = false;
            txtPUMPNAME.KeyDown += txtPUMPNAME_KeyDown;
            txtPUMPNAME.KeyPress += txtPUMPNAME_KeyPress;
            txtPUMPNAME.KeyUp += txtPUMPNAME_KeyUp;
            txtPUMPNAME.Leave += txtPUMPNAME_Leave;
            txtPUMPNAME.PreviewKeyDown += txtPUMPNAME_PreviewKeyDown;
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label21.Location = new Point(556, 536);
            label21.Name = "label21";
            label21.Size = new Size(118, 19);
            label21.TabIndex = 602;
            label21.Text = "FUEL AMOUNT";
            label21.Visible = false;
            // 
            // txtFUELAMT
            // 
            txtFUELAMT.CharacterCasing = CharacterCasing.Upper;
            txtFUELAMT.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtFUELAMT.Location = new Point(678, 533);
            txtFUELAMT.MaxLength = 13;
            txtFUELAMT.Name = "txtFUELAMT";
            txtFUELAMT.Size = new Size(95, 26);
            txtFUELAMT.TabIndex = 43;
            txtFUELAMT.TabStop = false;
            txtFUELAMT.TextAlign = HorizontalAlignment.Right;
            txtFUELAMT.Visible = false;
            txtFUELAMT.KeyPress += txtFUELAMT_KeyPress;
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label22.Location = new Point(58, 536);
            label22.Name = "label22";
            label22.Size = new Size(90, 19);
            label22.TabIndex = 600;
            label22.Text = "FUEL RATE";
            label22.Visible = false;
            // 
            // txtFUELRATE
            // 
            txtFUELRATE.CharacterCasing = CharacterCasing.Upper;
            txtFUELRATE.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtFUELRATE.Location = new Point(157, 533);
            txtFUELRATE.MaxLength = 13;
            txtFUELRATE.Name = "txtFUELRATE";
            txtFUELRATE.Size = new Size(94, 26);
            txtFUELRATE.TabIndex = 41;
            txtFUELRATE.TabStop = false;
            txtFUELRATE.TextAlign = HorizontalAlignment.Right;
            txtFUELRATE.Visible = false;
            txtFUELRATE.KeyPress += txtFUELRATE_KeyPress;
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label23.Location = new Point(434, 283);
            label23.Name = "label23";
            label23.Size = new Size(109, 19);
            label23.TabIndex = 604;
            label23.Text = "WEIGHT(MT)";
            // 
            // txtWEIGHT
            // 
            txtWEIGHT.CharacterCasing = CharacterCasing.Upper;
            txtWEIGHT.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtWEIGHT.Location = new Point(549, 280);
            txtWEIGHT.MaxLength = 13;
            txtWEIGHT.Name = "txtWEIGHT";
            txtWEIGHT.Size = new Size(95, 26);
            txtWEIGHT.TabIndex = 20;
            txtWEIGHT.TextAlign = HorizontalAlignment.Right;
            txtWEIGHT.TextChanged += txtWEIGHT_TextChanged;
            txtWEIGHT.KeyPress += txtWEIGHT_KeyPress;
            txtWEIGHT.Leave += txtWEIGHT_Leave;
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label24.Location = new Point(480, 367);
            label24.Name = "label24";
            label24.Size = new Size(63, 19);
            label24.TabIndex = 606;
            label24.Text = "MATCH";
            // 
            // cmbMATCH
            // 
            cmbMATCH.Enabled = false;
            cmbMATCH.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmbMATCH.FormattingEnabled = true;
            cmbMATCH.Items.AddRange(new object[] { "Y", "N" });
            cmbMATCH.Location = new Point(549, 364);
            cmbMATCH.Name = "cmbMATCH";
            cmbMATCH.Size = new Size(50, 27);
            cmbMATCH.TabIndex = 26;
            cmbMATCH.TabStop = false;
            cmbMATCH.KeyDown += cmbMATCH_KeyDown;
            cmbMATCH.KeyPress += cmbMATCH_KeyPress;
            // 
            // label25
            // 
            label25.AutoSize = true;
            label25.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label25.Location = new Point(81, 424);
            label25.Name = "label25";
            label25.Size = new Size(67, 19);
            label25.TabIndex = 608;
            label25.Text = "DRIVER";
            // 
            // txtDRIVERAMOUNT
            // 
            txtDRIVERAMOUNT.CharacterCasing = CharacterCasing.Upper;
            txtDRIVERAMOUNT.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtDRIVERAMOUNT.Location = new Point(157, 421);
            txtDRIVERAMOUNT.MaxLength = 13;
            txtDRIVERAMOUNT.Name = "txtDRIVERAMOUNT";
            txtDRIVERAMOUNT.Size = new Size(95, 26);
            txtDRIVERAMOUNT.TabIndex = 29;
            txtDRIVERAMOUNT.TextAlign = HorizontalAlignment.Right;
            txtDRIVERAMOUNT.KeyPress += txtDRIVERAMOUNT_KeyPress;
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label26.Location = new Point(361, 453);
            label26.Name = "label26";
            label26.Size = new Size(38, 19);
            label26.TabIndex = 610;
            label26.Text = "G.N.";
            // 
            // txtGN
            // 
            txtGN.CharacterCasing = CharacterCasing.Upper;
            txtGN.Enabled = false;
            txtGN.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtGN.Location = new Point(405, 449);
            txtGN.MaxLength = 8;
            txtGN.Name = "txtGN";
            txtGN.Size = new Size(95, 26);
            txtGN.TabIndex = 33;
            txtGN.TextChanged += txtGN_TextChanged;
            txtGN.KeyPress += txtGN_KeyPress;
            // 
            // txtDRIVERID
            // 
            txtDRIVERID.Enabled = false;
            txtDRIVERID.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtDRIVERID.Location = new Point(613, 393);
            txtDRIVERID.MaxLength = 15;
            txtDRIVERID.Name = "txtDRIVERID";
            txtDRIVERID.Size = new Size(160, 26);
            txtDRIVERID.TabIndex = 28;
            txtDRIVERID.TabStop = false;
            // 
            // label27
            // 
            label27.AutoSize = true;
            label27.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label27.Location = new Point(33, 395);
            label27.Name = "label27";
            label27.Size = new Size(115, 19);
            label27.TabIndex = 616;
            label27.Text = "DRIVER NAME";
            // 
            // txtDRIVERNAME
            // 
            txtDRIVERNAME.BackColor = SystemColors.Info;
            txtDRIVERNAME.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtDRIVERNAME.Location = new Point(157, 393);
            txtDRIVERNAME.MaxLength = 170;
            txtDRIVERNAME.Name = "txtDRIVERNAME";
            txtDRIVERNAME.Size = new Size(454, 26);
            txtDRIVERNAME.TabIndex = 27;
            txtDRIVERNAME.KeyDown += txtDRIVERNAME_KeyDown;
            txtDRIVERNAME.KeyPress += txtDRIVERNAME_KeyPress;
            txtDRIVERNAME.KeyUp += txtDRIVERNAME_KeyUp;
            txtDRIVERNAME.Leave += txtDRIVERNAME_Leave;
            txtDRIVERNAME.PreviewKeyDown += txtDRIVERNAME_PreviewKeyDown;
            // 
            // label28
            // 
            label28.AutoSize = true;
            label28.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label28.Location = new Point(258, 536);
            label28.Name = "label28";
            label28.Size = new Size(130, 19);
            label28.TabIndex = 618;
            label28.Text = "FUEL QTY.(LTR.)";
            label28.Visible = false;
            // 
            // txtFUELQTY
            // 
            txtFUELQTY.CharacterCasing = CharacterCasing.Upper;
            txtFUELQTY.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtFUELQTY.Location = new Point(405, 533);
            txtFUELQTY.MaxLength = 13;
            txtFUELQTY.Name = "txtFUELQTY";
            txtFUELQTY.Size = new Size(95, 26);
            txtFUELQTY.TabIndex = 42;
            txtFUELQTY.TabStop = false;
            txtFUELQTY.TextAlign = HorizontalAlignment.Right;
            txtFUELQTY.Visible = false;
            txtFUELQTY.KeyPress += txtFUELQTY_KeyPress;
            // 
            // txtACTKM
            // 
            txtACTKM.CharacterCasing = CharacterCasing.Upper;
            txtACTKM.Enabled = false;
            txtACTKM.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtACTKM.Location = new Point(502, 449);
            txtACTKM.MaxLength = 13;
            txtACTKM.Name = "txtACTKM";
            txtACTKM.Size = new Size(75, 26);
            txtACTKM.TabIndex = 34;
            txtACTKM.TabStop = false;
            txtACTKM.TextAlign = HorizontalAlignment.Right;
            txtACTKM.KeyPress += txtCHST_KeyPress;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label6.Location = new Point(501, 427);
            label6.Name = "label6";
            label6.Size = new Size(69, 19);
            label6.TabIndex = 573;
            label6.Text = "ACT. KM";
            // 
            // label29
            // 
            label29.AutoSize = true;
            label29.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label29.Location = new Point(626, 480);
            label29.Name = "label29";
            label29.Size = new Size(48, 19);
            label29.TabIndex = 628;
            label29.Text = "TYPE";
            // 
            // cmbTYPE
            // 
            cmbTYPE.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmbTYPE.FormattingEnabled = true;
            cmbTYPE.Location = new Point(678, 477);
            cmbTYPE.MaxLength = 45;
            cmbTYPE.Name = "cmbTYPE";
            cmbTYPE.Size = new Size(95, 27);
            cmbTYPE.TabIndex = 38;
            cmbTYPE.KeyDown += cmbTYPE_KeyDown;
            cmbTYPE.KeyPress += cmbTYPE_KeyPress;
            // 
            // cmbYear
            // 
            cmbYear.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            cmbYear.AutoCompleteSource = AutoCompleteSource.ListItems;
            cmbYear.DisplayMember = "City_Name";
            cmbYear.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmbYear.FormattingEnabled = true;
            cmbYear.Location = new Point(401, 111);
            cmbYear.Margin = new Padding(3, 4, 3, 4);
            cmbYear.MaxLength = 4;
            cmbYear.Name = "cmbYear";
            cmbYear.Size = new Size(92, 27);
            cmbYear.TabIndex = 7;
            cmbYear.ValueMember = "City_Name";
            // 
            // cmbMonth
            // 
            cmbMonth.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            cmbMonth.AutoCompleteSource = AutoCompleteSource.ListItems;
            cmbMonth.DisplayMember = "City_Name";
            cmbMonth.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmbMonth.FormattingEnabled = true;
            cmbMonth.Items.AddRange(new object[] { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" });
            cmbMonth.Location = new Point(157, 111);
            cmbMonth.Margin = new Padding(3, 4, 3, 4);
            cmbMonth.MaxLength = 11;
            cmbMonth.Name = "cmbMonth";
            cmbMonth.Size = new Size(120, 27);
            cmbMonth.TabIndex = 6;
            cmbMonth.ValueMember = "City_Name";
            // 
            // label30
            // 
            label30.AutoSize = true;
            label30.Font = new Font("Cambria", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label30.Location = new Point(342, 115);
            label30.Name = "label30";
            label30.Size = new Size(46, 17);
            label30.TabIndex = 632;
            label30.Text = "YEAR";
            // 
            // label31
            // 
            label31.AutoSize = true;
            label31.Font = new Font("Cambria", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label31.Location = new Point(90, 115);
            label31.Name = "label31";
            label31.Size = new Size(62, 17);
            label31.TabIndex = 631;
            label31.Text = "MONTH";
            // 
            // label32
            // 
            label32.AutoSize = true;
            label32.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label32.Location = new Point(8, 480);
            label32.Name = "label32";
            label32.Size = new Size(140, 19);
            label32.TabIndex = 634;
            label32.Text = "OTHER EXPENSES";
            // 
            // txtOTHEREXPENSES
            // 
            txtOTHEREXPENSES.CharacterCasing = CharacterCasing.Upper;
            txtOTHEREXPENSES.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtOTHEREXPENSES.Location = new Point(157, 477);
            txtOTHEREXPENSES.MaxLength = 13;
            txtOTHEREXPENSES.Name = "txtOTHEREXPENSES";
            txtOTHEREXPENSES.Size = new Size(95, 26);
            txtOTHEREXPENSES.TabIndex = 36;
            txtOTHEREXPENSES.TextAlign = HorizontalAlignment.Right;
            txtOTHEREXPENSES.KeyPress += txtOTHEREXPENSES_KeyPress;
            // 
            // label33
            // 
            label33.AutoSize = true;
            label33.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label33.Location = new Point(257, 481);
            label33.Name = "label33";
            label33.Size = new Size(75, 19);
            label33.TabIndex = 636;
            label33.Text = "REMARK";
            // 
            // txtTripRemark
            // 
            txtTripRemark.BackColor = SystemColors.Info;
            txtTripRemark.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtTripRemark.Location = new Point(335, 477);
            txtTripRemark.MaxLength = 110;
            txtTripRemark.Name = "txtTripRemark";
            txtTripRemark.Size = new Size(276, 26);
            txtTripRemark.TabIndex = 37;
            // 
            // label34
            // 
            label34.AutoSize = true;
            label34.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label34.Location = new Point(475, 226);
            label34.Name = "label34";
            label34.Size = new Size(68, 19);
            label34.TabIndex = 646;
            label34.Text = "BAG/KG";
            // 
            // txtBAGKG
            // 
            txtBAGKG.CharacterCasing = CharacterCasing.Upper;
            txtBAGKG.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtBAGKG.Location = new Point(549, 224);
            txtBAGKG.MaxLength = 13;
            txtBAGKG.Name = "txtBAGKG";
            txtBAGKG.Size = new Size(95, 26);
            txtBAGKG.TabIndex = 16;
            txtBAGKG.TextAlign = HorizontalAlignment.Right;
            txtBAGKG.TextChanged += txtBAGKG_TextChanged;
            txtBAGKG.KeyPress += txtBAGKG_KeyPress;
            // 
            // label35
            // 
            label35.AutoSize = true;
            label35.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label35.Location = new Point(460, 255);
            label35.Name = "label35";
            label35.Size = new Size(83, 19);
            label35.TabIndex = 648;
            label35.Text = "GROUP ID";
            // 
            // txtGROUPID
            // 
            txtGROUPID.CharacterCasing = CharacterCasing.Upper;
            txtGROUPID.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtGROUPID.Location = new Point(549, 252);
            txtGROUPID.MaxLength = 15;
            txtGROUPID.Name = "txtGROUPID";
            txtGROUPID.Size = new Size(142, 26);
            txtGROUPID.TabIndex = 18;
            txtGROUPID.TextChanged += txtGROUPID_TextChanged;
            // 
            // btnDELETE
            // 
            btnDELETE.BackColor = SystemColors.ButtonHighlight;
            btnDELETE.Font = new Font("Cambria", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnDELETE.Image = Properties.Resources.save;
            btnDELETE.ImageAlign = ContentAlignment.TopCenter;
            btnDELETE.Location = new Point(604, 568);
            btnDELETE.Name = "btnDELETE";
            btnDELETE.Size = new Size(85, 49);
            btnDELETE.TabIndex = 46;
            btnDELETE.Text = "&DELETE";
            btnDELETE.TextAlign = ContentAlignment.BottomCenter;
            btnDELETE.UseVisualStyleBackColor = false;
            btnDELETE.Click += btnDELETE_Click;
            // 
            // btnCLOSE
            // 
            btnCLOSE.BackColor = SystemColors.ButtonHighlight;
            btnCLOSE.Font = new Font("Cambria", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnCLOSE.Image = Properties.Resources.close_icon;
            btnCLOSE.ImageAlign = ContentAlignment.TopCenter;
            btnCLOSE.Location = new Point(688, 568);
            btnCLOSE.Name = "btnCLOSE";
            btnCLOSE.Size = new Size(85, 49);
            btnCLOSE.TabIndex = 47;
            btnCLOSE.Text = "&CLOSE";
            btnCLOSE.TextAlign = ContentAlignment.BottomCenter;
            btnCLOSE.UseVisualStyleBackColor = false;
            btnCLOSE.Click += btnCLOSE_Click;
            // 
            // btnRESET
            // 
            btnRESET.BackColor = SystemColors.ButtonHighlight;
            btnRESET.Font = new Font("Cambria", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnRESET.Image = Properties.Resources.refresh;
            btnRESET.ImageAlign = ContentAlignment.TopCenter;
            btnRESET.Location = new Point(520, 568);
            btnRESET.Name = "btnRESET";
            btnRESET.Size = new Size(85, 49);
            btnRESET.TabIndex = 45;
            btnRESET.Text = "&RESET";
            btnRESET.TextAlign = ContentAlignment.BottomCenter;
            btnRESET.UseVisualStyleBackColor = false;
            btnRESET.Click += btnRESET_Click;
            // 
            // btnSAVE
            // 
            btnSAVE.BackColor = SystemColors.ButtonHighlight;
            btnSAVE.Font = new Font("Cambria", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnSAVE.Image = Properties.Resources.save;
            btnSAVE.ImageAlign = ContentAlignment.TopCenter;
            btnSAVE.Location = new Point(436, 568);
            btnSAVE.Name = "btnSAVE";
            btnSAVE.Size = new Size(85, 49);
            btnSAVE.TabIndex = 44;
            btnSAVE.Text = "&SAVE";
            btnSAVE.TextAlign = ContentAlignment.BottomCenter;
            btnSAVE.UseVisualStyleBackColor = false;
            btnSAVE.Click += btnSAVE_Click;
            // 
            // pbFINDENTRY
            // 
            pbFINDENTRY.Image = Properties.Resources.search_icon;
            pbFINDENTRY.Location = new Point(279, 57);
            pbFINDENTRY.Name = "pbFINDENTRY";
            pbFINDENTRY.Size = new Size(21, 20);
            pbFINDENTRY.TabIndex = 556;
            pbFINDENTRY.TabStop = false;
            pbFINDENTRY.Click += pbFINDENTRY_Click;
            // 
            // txtVEHICLETYPE
            // 
            txtVEHICLETYPE.CharacterCasing = CharacterCasing.Upper;
            txtVEHICLETYPE.Enabled = false;
            txtVEHICLETYPE.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtVEHICLETYPE.Location = new Point(337, 168);
            txtVEHICLETYPE.MaxLength = 18;
            txtVEHICLETYPE.Name = "txtVEHICLETYPE";
            txtVEHICLETYPE.Size = new Size(132, 26);
            txtVEHICLETYPE.TabIndex = 11;
            // 
            // label36
            // 
            label36.AutoSize = true;
            label36.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label36.Location = new Point(283, 171);
            label36.Name = "label36";
            label36.Size = new Size(48, 19);
            label36.TabIndex = 650;
            label36.Text = "TYPE";
            // 
            // dgvBillToList
            // 
            dgvBillToList.AllowUserToAddRows = false;
            dgvBillToList.AllowUserToDeleteRows = false;
            dgvBillToList.AllowUserToResizeRows = false;
            dataGridViewCellStyle.BackColor = Color.AliceBlue;
            dataGridViewCellStyle.Font = new Font("Calibri", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle.SelectionBackColor = Color.Black;
            dataGridViewCellStyle.SelectionForeColor = Color.White;
            dataGridViewCellStyle.WrapMode = DataGridViewTriState.False;
            dgvBillToList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle;
            dgvBillToList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvBillToList.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dgvBillToList.BackgroundColor = Color.LightBlue;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.PaleTurquoise;
            dataGridViewCellStyle2.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(255, 255, 192);
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            dgvBillToList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            dgvBillToList.ColumnHeadersHeight = 30;
            dgvBillToList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = Color.Bisque;
            dataGridViewCellStyle3.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = Color.Black;
            dataGridViewCellStyle3.SelectionForeColor = Color.White;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            dgvBillToList.DefaultCellStyle = dataGridViewCellStyle3;
            dgvBillToList.EnableHeadersVisualStyles = false;
            dgvBillToList.Location = new Point(11, 569);
            dgvBillToList.Name = "dgvBillToList";
            dgvBillToList.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = SystemColors.Control;
            dataGridViewCellStyle4.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = Color.Black;
            dataGridViewCellStyle4.SelectionForeColor = Color.White;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            dgvBillToList.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            dgvBillToList.RowHeadersWidth = 20;
            dgvBillToList.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle5.BackColor = Color.Bisque;
            dataGridViewCellStyle5.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle5.SelectionBackColor = Color.Black;
            dataGridViewCellStyle5.SelectionForeColor = Color.White;
            dataGridViewCellStyle5.WrapMode = DataGridViewTriState.False;
            dgvBillToList.RowsDefaultCellStyle = dataGridViewCellStyle5;
            dgvBillToList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvBillToList.Size = new Size(137, 10);
            dgvBillToList.TabIndex = 651;
            dgvBillToList.Visible = false;
            dgvBillToList.DataBindingComplete += dgvBillToList_DataBindingComplete;
            dgvBillToList.KeyDown += dgvBillToList_KeyDown;
            // 
            // dgvVehOwnerList
            // 
            dgvVehOwnerList.AllowUserToAddRows = false;
            dgvVehOwnerList.AllowUserToDeleteRows = false;
            dgvVehOwnerList.AllowUserToResizeRows = false;
            dataGridViewCellStyle6.BackColor = Color.AliceBlue;
            dataGridViewCellStyle6.Font = new Font("Calibri", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle6.SelectionBackColor = Color.Black;
            dataGridViewCellStyle6.SelectionForeColor = Color.White;
            dataGridViewCellStyle6.WrapMode = DataGridViewTriState.False;
            dgvVehOwnerList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle6;
            dgvVehOwnerList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvVehOwnerList.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dgvVehOwnerList.BackgroundColor = Color.LavenderBlush;
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = Color.PaleTurquoise;
            dataGridViewCellStyle7.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle7.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = Color.FromArgb(255, 255, 192);
            dataGridViewCellStyle7.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle7.WrapMode = DataGridViewTriState.True;
            dgvVehOwnerList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            dgvVehOwnerList.ColumnHeadersHeight = 30;
            dgvVehOwnerList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = Color.Bisque;
            dataGridViewCellStyle8.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle8.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle8.SelectionBackColor = Color.Black;
            dataGridViewCellStyle8.SelectionForeColor = Color.White;
            dataGridViewCellStyle8.WrapMode = DataGridViewTriState.False;
            dgvVehOwnerList.DefaultCellStyle = dataGridViewCellStyle8;
            dgvVehOwnerList.EnableHeadersVisualStyles = false;
            dgvVehOwnerList.Location = new Point(11, 583);
            dgvVehOwnerList.Name = "dgvVehOwnerList";
            dgvVehOwnerList.ReadOnly = true;
            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = SystemColors.Control;
            dataGridViewCellStyle9.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle9.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = Color.Black;
            dataGridViewCellStyle9.SelectionForeColor = Color.White;
            dataGridViewCellStyle9.WrapMode = DataGridViewTriState.True;
            dgvVehOwnerList.RowHeadersDefaultCellStyle = dataGridViewCellStyle9;
            dgvVehOwnerList.RowHeadersWidth = 20;
            dgvVehOwnerList.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle10.BackColor = Color.Bisque;
            dataGridViewCellStyle10.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle10.SelectionBackColor = Color.Black;
            dataGridViewCellStyle10.SelectionForeColor = Color.White;
            dataGridViewCellStyle10.WrapMode = DataGridViewTriState.False;
            dgvVehOwnerList.RowsDefaultCellStyle = dataGridViewCellStyle10;
            dgvVehOwnerList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvVehOwnerList.Size = new Size(137, 10);
            dgvVehOwnerList.TabIndex = 652;
            dgvVehOwnerList.Visible = false;
            dgvVehOwnerList.DataBindingComplete += dgvVehOwnerList_DataBindingComplete;
            dgvVehOwnerList.KeyDown += dgvVehOwnerList_KeyDown;
            // 
            // dgvCenter
            // 
            dgvCenter.AllowUserToAddRows = false;
            dgvCenter.AllowUserToDeleteRows = false;
            dgvCenter.AllowUserToResizeRows = false;
            dataGridViewCellStyle11.BackColor = Color.AliceBlue;
            dataGridViewCellStyle11.Font = new Font("Calibri", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle11.SelectionBackColor = Color.Black;
            dataGridViewCellStyle11.SelectionForeColor = Color.White;
            dataGridViewCellStyle11.WrapMode = DataGridViewTriState.False;
            dgvCenter.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle11;
            dgvCenter.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvCenter.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dgvCenter.BackgroundColor = SystemColors.Info;
            dataGridViewCellStyle12.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = Color.PaleTurquoise;
            dataGridViewCellStyle12.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle12.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle12.SelectionBackColor = Color.FromArgb(255, 255, 192);
            dataGridViewCellStyle12.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle12.WrapMode = DataGridViewTriState.True;
            dgvCenter.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle12;
            dgvCenter.ColumnHeadersHeight = 30;
            dgvCenter.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle13.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle13.BackColor = Color.Bisque;
            dataGridViewCellStyle13.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle13.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle13.SelectionBackColor = Color.Black;
            dataGridViewCellStyle13.SelectionForeColor = Color.White;
            dataGridViewCellStyle13.WrapMode = DataGridViewTriState.False;
            dgvCenter.DefaultCellStyle = dataGridViewCellStyle13;
            dgvCenter.EnableHeadersVisualStyles = false;
            dgvCenter.Location = new Point(11, 597);
            dgvCenter.Name = "dgvCenter";
            dgvCenter.ReadOnly = true;
            dataGridViewCellStyle14.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle14.BackColor = SystemColors.Control;
            dataGridViewCellStyle14.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle14.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle14.SelectionBackColor = Color.Black;
            dataGridViewCellStyle14.SelectionForeColor = Color.White;
            dataGridViewCellStyle14.WrapMode = DataGridViewTriState.True;
            dgvCenter.RowHeadersDefaultCellStyle = dataGridViewCellStyle14;
            dgvCenter.RowHeadersWidth = 20;
            dgvCenter.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle15.BackColor = Color.Bisque;
            dataGridViewCellStyle15.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle15.SelectionBackColor = Color.Black;
            dataGridViewCellStyle15.SelectionForeColor = Color.White;
            dataGridViewCellStyle15.WrapMode = DataGridViewTriState.False;
            dgvCenter.RowsDefaultCellStyle = dataGridViewCellStyle15;
            dgvCenter.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvCenter.Size = new Size(137, 10);
            dgvCenter.TabIndex = 653;
            dgvCenter.Visible = false;
            dgvCenter.DataBindingComplete += dgvCenter_DataBindingComplete;
            dgvCenter.KeyDown += dgvCenter_KeyDown;
            // 
            // dgvFromLocation
            // 
            dgvFromLocation.AllowUserToAddRows = false;
            dgvFromLocation.AllowUserToDeleteRows = false;
            dgvFromLocation.AllowUserToResizeRows = false;
            dataGridViewCellStyle16.BackColor = Color.AliceBlue;
            dataGridViewCellStyle16.Font = new Font("Calibri", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle16.SelectionBackColor = Color.Black;
            dataGridViewCellStyle16.SelectionForeColor = Color.White;
            dataGridViewCellStyle16.WrapMode = DataGridViewTriState.False;
            dgvFromLocation.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle16;
            dgvFromLocation.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvFromLocation.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dgvFromLocation.BackgroundColor = Color.Ivory;
            dataGridViewCellStyle17.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle17.BackColor = Color.PaleTurquoise;
            dataGridViewCellStyle17.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle17.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle17.SelectionBackColor = Color.FromArgb(255, 255, 192);
            dataGridViewCellStyle17.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle17.WrapMode = DataGridViewTriState.True;
            dgvFromLocation.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle17;
            dgvFromLocation.ColumnHeadersHeight = 30;
            dgvFromLocation.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle18.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle18.BackColor = Color.Bisque;
            dataGridViewCellStyle18.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle18.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle18.SelectionBackColor = Color.Black;
            dataGridViewCellStyle18.SelectionForeColor = Color.White;
            dataGridViewCellStyle18.WrapMode = DataGridViewTriState.False;
            dgvFromLocation.DefaultCellStyle = dataGridViewCellStyle18;
            dgvFromLocation.EnableHeadersVisualStyles = false;
            dgvFromLocation.Location = new Point(367, 29);
            dgvFromLocation.Name = "dgvFromLocation";
            dgvFromLocation.ReadOnly = true;
            dataGridViewCellStyle19.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle19.BackColor = SystemColors.Control;
            dataGridViewCellStyle19.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle19.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle19.SelectionBackColor = Color.Black;
            dataGridViewCellStyle19.SelectionForeColor = Color.White;
            dataGridViewCellStyle19.WrapMode = DataGridViewTriState.True;
            dgvFromLocation.RowHeadersDefaultCellStyle = dataGridViewCellStyle19;
            dgvFromLocation.RowHeadersWidth = 20;
            dgvFromLocation.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle20.BackColor = Color.Bisque;
            dataGridViewCellStyle20.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle20.SelectionBackColor = Color.Black;
            dataGridViewCellStyle20.SelectionForeColor = Color.White;
            dataGridViewCellStyle20.WrapMode = DataGridViewTriState.False;
            dgvFromLocation.RowsDefaultCellStyle = dataGridViewCellStyle20;
            dgvFromLocation.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvFromLocation.Size = new Size(180, 11);
            dgvFromLocation.TabIndex = 654;
            dgvFromLocation.Visible = false;
            dgvFromLocation.DataBindingComplete += dgvFromLocation_DataBindingComplete;
            dgvFromLocation.KeyDown += dgvFromLocation_KeyDown;
            // 
            // dgvToLocation
            // 
            dgvToLocation.AllowUserToAddRows = false;
            dgvToLocation.AllowUserToDeleteRows = false;
            dgvToLocation.AllowUserToResizeRows = false;
            dataGridViewCellStyle21.BackColor = Color.AliceBlue;
            dataGridViewCellStyle21.Font = new Font("Calibri", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle21.SelectionBackColor = Color.Black;
            dataGridViewCellStyle21.SelectionForeColor = Color.White;
            dataGridViewCellStyle21.WrapMode = DataGridViewTriState.False;
            dgvToLocation.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle21;
            dgvToLocation.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvToLocation.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dgvToLocation.BackgroundColor = Color.MintCream;
            dataGridViewCellStyle22.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle22.BackColor = Color.PaleTurquoise;
            dataGridViewCellStyle22.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle22.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle22.SelectionBackColor = Color.FromArgb(255, 255, 192);
            dataGridViewCellStyle22.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle22.WrapMode = DataGridViewTriState.True;
            dgvToLocation.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle22;
            dgvToLocation.ColumnHeadersHeight = 30;
            dgvToLocation.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle23.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle23.BackColor = Color.Bisque;
            dataGridViewCellStyle23.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle23.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle23.SelectionBackColor = Color.Black;
            dataGridViewCellStyle23.SelectionForeColor = Color.White;
            dataGridViewCellStyle23.WrapMode = DataGridViewTriState.False;
            dgvToLocation.DefaultCellStyle = dataGridViewCellStyle23;
            dgvToLocation.EnableHeadersVisualStyles = false;
            dgvToLocation.Location = new Point(367, 44);
            dgvToLocation.Name = "dgvToLocation";
            dgvToLocation.ReadOnly = true;
            dataGridViewCellStyle24.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle24.BackColor = SystemColors.Control;
            dataGridViewCellStyle24.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle24.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle24.SelectionBackColor = Color.Black;
            dataGridViewCellStyle24.SelectionForeColor = Color.White;
            dataGridViewCellStyle24.WrapMode = DataGridViewTriState.True;
            dgvToLocation.RowHeadersDefaultCellStyle = dataGridViewCellStyle24;
            dgvToLocation.RowHeadersWidth = 20;
            dgvToLocation.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle25.BackColor = Color.Bisque;
            dataGridViewCellStyle25.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle25.SelectionBackColor = Color.Black;
            dataGridViewCellStyle25.SelectionForeColor = Color.White;
            dataGridViewCellStyle25.WrapMode = DataGridViewTriState.False;
            dgvToLocation.RowsDefaultCellStyle = dataGridViewCellStyle25;
            dgvToLocation.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvToLocation.Size = new Size(180, 10);
            dgvToLocation.TabIndex = 655;
            dgvToLocation.Visible = false;
            dgvToLocation.DataBindingComplete += dgvToLocation_DataBindingComplete;
            dgvToLocation.KeyDown += dgvToLocation_KeyDown;
            // 
            // dgvMaterialList
            // 
            dgvMaterialList.AllowUserToAddRows = false;
            dgvMaterialList.AllowUserToDeleteRows = false;
            dgvMaterialList.AllowUserToResizeRows = false;
            dataGridViewCellStyle26.BackColor = Color.AliceBlue;
            dataGridViewCellStyle26.Font = new Font("Calibri", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle26.SelectionBackColor = Color.Black;
            dataGridViewCellStyle26.SelectionForeColor = Color.White;
            dataGridViewCellStyle26.WrapMode = DataGridViewTriState.False;
            dgvMaterialList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle26;
            dgvMaterialList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvMaterialList.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dgvMaterialList.BackgroundColor = Color.Azure;
            dataGridViewCellStyle27.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle27.BackColor = Color.PaleTurquoise;
            dataGridViewCellStyle27.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle27.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle27.SelectionBackColor = Color.FromArgb(255, 255, 192);
            dataGridViewCellStyle27.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle27.WrapMode = DataGridViewTriState.True;
            dgvMaterialList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle27;
            dgvMaterialList.ColumnHeadersHeight = 30;
            dgvMaterialList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle28.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle28.BackColor = Color.Bisque;
            dataGridViewCellStyle28.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle28.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle28.SelectionBackColor = Color.Black;
            dataGridViewCellStyle28.SelectionForeColor = Color.White;
            dataGridViewCellStyle28.WrapMode = DataGridViewTriState.False;
            dgvMaterialList.DefaultCellStyle = dataGridViewCellStyle28;
            dgvMaterialList.EnableHeadersVisualStyles = false;
            dgvMaterialList.Location = new Point(576, 28);
            dgvMaterialList.Name = "dgvMaterialList";
            dgvMaterialList.ReadOnly = true;
            dataGridViewCellStyle29.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle29.BackColor = SystemColors.Control;
            dataGridViewCellStyle29.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle29.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle29.SelectionBackColor = Color.Black;
            dataGridViewCellStyle29.SelectionForeColor = Color.White;
            dataGridViewCellStyle29.WrapMode = DataGridViewTriState.True;
            dgvMaterialList.RowHeadersDefaultCellStyle = dataGridViewCellStyle29;
            dgvMaterialList.RowHeadersWidth = 20;
            dgvMaterialList.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle30.BackColor = Color.Bisque;
            dataGridViewCellStyle30.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle30.SelectionBackColor = Color.Black;
            dataGridViewCellStyle30.SelectionForeColor = Color.White;
            dataGridViewCellStyle30.WrapMode = DataGridViewTriState.False;
            dgvMaterialList.RowsDefaultCellStyle = dataGridViewCellStyle30;
            dgvMaterialList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvMaterialList.Size = new Size(190, 11);
            dgvMaterialList.TabIndex = 656;
            dgvMaterialList.Visible = false;
            dgvMaterialList.DataBindingComplete += dgvMaterialList_DataBindingComplete;
            dgvMaterialList.KeyDown += dgvMaterialList_KeyDown;
            // 
            // dgvDriverList
            // 
            dgvDriverList.AllowUserToAddRows = false;
            dgvDriverList.AllowUserToDeleteRows = false;
            dgvDriverList.AllowUserToResizeRows = false;
            dataGridViewCellStyle31.BackColor = Color.AliceBlue;
            dataGridViewCellStyle31.Font = new Font("Calibri", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle31.SelectionBackColor = Color.Black;
            dataGridViewCellStyle31.SelectionForeColor = Color.White;
            dataGridViewCellStyle31.WrapMode = DataGridViewTriState.False;
            dgvDriverList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle31;
            dgvDriverList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvDriverList.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dgvDriverList.BackgroundColor = Color.MintCream;
            dataGridViewCellStyle32.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle32.BackColor = Color.PaleTurquoise;
            dataGridViewCellStyle32.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle32.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle32.SelectionBackColor = Color.FromArgb(255, 255, 192);
            dataGridViewCellStyle32.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle32.WrapMode = DataGridViewTriState.True;
            dgvDriverList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle32;
            dgvDriverList.ColumnHeadersHeight = 30;
            dgvDriverList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle33.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle33.BackColor = Color.Bisque;
            dataGridViewCellStyle33.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle33.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle33.SelectionBackColor = Color.Black;
            dataGridViewCellStyle33.SelectionForeColor = Color.White;
            dataGridViewCellStyle33.WrapMode = DataGridViewTriState.False;
            dgvDriverList.DefaultCellStyle = dataGridViewCellStyle33;
            dgvDriverList.EnableHeadersVisualStyles = false;
            dgvDriverList.Location = new Point(576, 42);
            dgvDriverList.Name = "dgvDriverList";
            dgvDriverList.ReadOnly = true;
            dataGridViewCellStyle34.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle34.BackColor = SystemColors.Control;
            dataGridViewCellStyle34.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle34.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle34.SelectionBackColor = Color.Black;
            dataGridViewCellStyle34.SelectionForeColor = Color.White;
            dataGridViewCellStyle34.WrapMode = DataGridViewTriState.True;
            dgvDriverList.RowHeadersDefaultCellStyle = dataGridViewCellStyle34;
            dgvDriverList.RowHeadersWidth = 20;
            dgvDriverList.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle35.BackColor = Color.Bisque;
            dataGridViewCellStyle35.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle35.SelectionBackColor = Color.Black;
            dataGridViewCellStyle35.SelectionForeColor = Color.White;
            dataGridViewCellStyle35.WrapMode = DataGridViewTriState.False;
            dgvDriverList.RowsDefaultCellStyle = dataGridViewCellStyle35;
            dgvDriverList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvDriverList.Size = new Size(190, 11);
            dgvDriverList.TabIndex = 657;
            dgvDriverList.Visible = false;
            dgvDriverList.DataBindingComplete += dgvDriverList_DataBindingComplete;
            dgvDriverList.KeyDown += dgvDriverList_KeyDown;
            // 
            // dgvPumpList
            // 
            dgvPumpList.AllowUserToAddRows = false;
            dgvPumpList.AllowUserToDeleteRows = false;
            dgvPumpList.AllowUserToResizeRows = false;
            dataGridViewCellStyle36.BackColor = Color.AliceBlue;
            dataGridViewCellStyle36.Font = new Font("Calibri", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle36.SelectionBackColor = Color.Black;
            dataGridViewCellStyle36.SelectionForeColor = Color.White;
            dataGridViewCellStyle36.WrapMode = DataGridViewTriState.False;
            dgvPumpList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle36;
            dgvPumpList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvPumpList.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dgvPumpList.BackgroundColor = Color.Thistle;
            dataGridViewCellStyle37.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle37.BackColor = Color.PaleTurquoise;
            dataGridViewCellStyle37.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle37.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle37.SelectionBackColor = Color.FromArgb(255, 255, 192);
            dataGridViewCellStyle37.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle37.WrapMode = DataGridViewTriState.True;
            dgvPumpList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle37;
            dgvPumpList.ColumnHeadersHeight = 30;
            dgvPumpList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle38.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle38.BackColor = Color.Bisque;
            dataGridViewCellStyle38.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle38.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle38.SelectionBackColor = Color.Black;
            dataGridViewCellStyle38.SelectionForeColor = Color.White;
            dataGridViewCellStyle38.WrapMode = DataGridViewTriState.False;
            dgvPumpList.DefaultCellStyle = dataGridViewCellStyle38;
            dgvPumpList.EnableHeadersVisualStyles = false;
            dgvPumpList.Location = new Point(576, 56);
            dgvPumpList.Name = "dgvPumpList";
            dgvPumpList.ReadOnly = true;
            dataGridViewCellStyle39.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle39.BackColor = SystemColors.Control;
            dataGridViewCellStyle39.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle39.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle39.SelectionBackColor = Color.Black;
            dataGridViewCellStyle39.SelectionForeColor = Color.White;
            dataGridViewCellStyle39.WrapMode = DataGridViewTriState.True;
            dgvPumpList.RowHeadersDefaultCellStyle = dataGridViewCellStyle39;
            dgvPumpList.RowHeadersWidth = 20;
            dgvPumpList.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle40.BackColor = Color.Bisque;
            dataGridViewCellStyle40.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle40.SelectionBackColor = Color.Black;
            dataGridViewCellStyle40.SelectionForeColor = Color.White;
            dataGridViewCellStyle40.WrapMode = DataGridViewTriState.False;
            dgvPumpList.RowsDefaultCellStyle = dataGridViewCellStyle40;
            dgvPumpList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvPumpList.Size = new Size(190, 10);
            dgvPumpList.TabIndex = 658;
            dgvPumpList.Visible = false;
            dgvPumpList.DataBindingComplete += dgvPumpList_DataBindingComplete;
            dgvPumpList.KeyDown += dgvPumpList_KeyDown;
            // 
            // label37
            // 
            label37.AutoSize = true;
            label37.Font = new Font("Cambria", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label37.Location = new Point(283, 86);
            label37.Name = "label37";
            label37.Size = new Size(112, 19);
            label37.TabIndex = 660;
            label37.Text = "TYPE(ENTRY)";
            // 
            // cmbENTRYTYPE
            // 
            cmbENTRYTYPE.AutoCompleteMode = AutoCompleteMode.Suggest;
            cmbENTRYTYPE.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmbENTRYTYPE.FormattingEnabled = true;
            cmbENTRYTYPE.Location = new Point(401, 82);
            cmbENTRYTYPE.MaxLength = 45;
            cmbENTRYTYPE.Name = "cmbENTRYTYPE";
            cmbENTRYTYPE.Size = new Size(209, 27);
            cmbENTRYTYPE.TabIndex = 5;
            cmbENTRYTYPE.TextChanged += cmbENTRYTYPE_TextChanged;
            cmbENTRYTYPE.KeyPress += cmbENTRYTYPE_KeyPress;
            // 
            // PCFIFFCOFCIENTRY
            // 
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(782, 631);
            Controls.Add(label37);
            Controls.Add(cmbENTRYTYPE);
            Controls.Add(dgvPumpList);
            Controls.Add(dgvDriverList);
            Controls.Add(dgvMaterialList);
            Controls.Add(dgvToLocation);
            Controls.Add(dgvFromLocation);
            Controls.Add(dgvCenter);
            Controls.Add(dgvVehOwnerList);
            Controls.Add(dgvBillToList);
            Controls.Add(txtVEHICLETYPE);
            Controls.Add(label36);
            Controls.Add(label35);
            Controls.Add(txtGROUPID);
            Controls.Add(label34);
            Controls.Add(txtBAGKG);
            Controls.Add(label33);
            Controls.Add(txtTripRemark);
            Controls.Add(label32);
            Controls.Add(txtOTHEREXPENSES);
            Controls.Add(cmbYear);
            Controls.Add(cmbMonth);
            Controls.Add(label30);
            Controls.Add(label31);
            Controls.Add(label29);
            Controls.Add(cmbTYPE);
            Controls.Add(btnDELETE);
            Controls.Add(label28);
            Controls.Add(txtFUELQTY);
            Controls.Add(txtDRIVERID);
            Controls.Add(label27);
            Controls.Add(txtDRIVERNAME);
            Controls.Add(btnCLOSE);
            Controls.Add(btnRESET);
            Controls.Add(btnSAVE);
            Controls.Add(label26);
            Controls.Add(txtGN);
            Controls.Add(label25);
            Controls.Add(txtDRIVERAMOUNT);
            Controls.Add(label24);
            Controls.Add(cmbMATCH);
            Controls.Add(label23);
            Controls.Add(txtWEIGHT);
            Controls.Add(label21);
            Controls.Add(txtFUELAMT);
            Controls.Add(label22);
            Controls.Add(txtFUELRATE);
            Controls.Add(txtPUMPID);
            Controls.Add(label20);
            Controls.Add(txtPUMPNAME);
            Controls.Add(label18);
            Controls.Add(txtDISTKM);
            Controls.Add(label19);
            Controls.Add(txtDALA);
            Controls.Add(label16);
            Controls.Add(txtCHABENI);
            Controls.Add(label17);
            Controls.Add(txtFOODING);
            Controls.Add(label14);
            Controls.Add(txtUNLOADAMOUNT);
            Controls.Add(label15);
            Controls.Add(txtUNLOADRATE);
            Controls.Add(label13);
            Controls.Add(txtLOADAMOUNT);
            Controls.Add(label11);
            Controls.Add(txtLOADRATE);
            Controls.Add(label10);
            Controls.Add(txtBAGS);
            Controls.Add(rbtnMODIFY);
            Controls.Add(rbtnNEW);
            Controls.Add(label8);
            Controls.Add(txtCENTER);
            Controls.Add(label6);
            Controls.Add(txtACTKM);
            Controls.Add(label9);
            Controls.Add(cmbTRIP);
            Controls.Add(label2);
            Controls.Add(txtGRNO);
            Controls.Add(txtMATERIAL);
            Controls.Add(label12);
            Controls.Add(label1);
            Controls.Add(txtTOLOCATION);
            Controls.Add(label4);
            Controls.Add(txtFROMLOCATION);
            Controls.Add(txtVEHICLENO);
            Controls.Add(label5);
            Controls.Add(txtPARTYID);
            Controls.Add(label7);
            Controls.Add(txtPARTYNAME);
            Controls.Add(pbFINDENTRY);
            Controls.Add(label42);
            Controls.Add(txtENTRYNO);
            Controls.Add(maskedTBGRDate);
            Controls.Add(label3);
            Controls.Add(toolStrip1);
            Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            Margin = new Padding(3, 4, 3, 4);
            MaximizeBox = false;
            Name = "PCFIFFCOFCIENTRY";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "PCF/IFFCO/FCI ENTRY";
            Load += PCFIFFOCFCIENTRY_Load;
            KeyDown += PCFIFFCOFCIENTRY_KeyDown;
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pbFINDENTRY).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgvBillToList).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgvVehOwnerList).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgvCenter).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgvFromLocation).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgvToLocation).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgvMaterialList).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgvDriverList).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgvPumpList).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
