using System.Drawing;
using System.Windows.Forms;
using Guna.UI2.WinForms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    partial class GENERATEBILLCASH
    {
        private System.ComponentModel.IContainer components = null;

        private Guna2TabControl gunaTCCASH;
        private TabPage tbpCASHRENT, tbpCASHBILL;
        private ToolTip toolTip;
        private Button btnSAVE, btnDELETE, btnRESET, btnCLOSE, btnONEADD, btnTWOADD;
        private PictureBox pbBILLHELP, pbSHOW, pbPRINT, pbTWOBILLHELP, pbTWOSHOW, pbTWOPRINT;
        private RadioButton rbtnONENEW, rbtnONEMODIFY, rbtnTWONEW, rbtnTWOMODIFY;
        private DateTimePicker dateOneBill, dateOneBilty, dateTwoBill, dateTwoBilty;
        private DataGridView dgvCASHRENT, dgvOneBillToList, dgvOneMaterialList;
        private DataGridView dgvCASH, dgvTwoBillToList, dgvTwoMaterialList, dgvTwoVehOwnerList, dgvTwoFromLocation, dgvTwoToLocation;
        private ComboBox cmbONEFIRM, cmbONEENTRYTYPE, cmbONETRIPTYPE, cmbONETYPE, cmbONEMONTH, cmbONEYEAR, cmbONEOTHCHGAL;
        private ComboBox cmbTWOFIRM, cmbTWOENTRYTYPE, cmbTWOTRIPTYPE, cmbTWOTYPE, cmbTWOMONTH, cmbTWOYEAR, cmbTWOOTHCHGAL;
        private TextBox txtONEINVOICENO, txtONEBILLTOID, txtONEBILLTONAME, txtONEFROM, txtONETO;
        private TextBox txtONECHALLANNO, txtONEVEHICLENO, txtONEVEHICLETYPE, txtONEFROMLOCATION, txtONETOLOCATION, txtONEMATERIAL;
        private TextBox txtONEBAGKG, txtONEBAGS, txtONEWEIGHT, txtONEDISTKM, txtONEPMTFAIR, txtONEPMTAMOUNT, txtONEGAMOUNT;
        private TextBox txtONETOTCHALLAN, txtONETOTBAG, txtONETOTWEIGHT, txtONETOTRENT, txtONETOTAMOUNT;
        private TextBox txtONEEXTRALABEL1, txtONEOTHCHG, txtONEGROUNDOFF, txtONEGTOTAL, txtONETDSPER, txtONETDSAMT, txtONETROUNDOFF, txtONETAMOUNT;
        private TextBox txtTWOINVOICENO, txtTWOBILLTOID, txtTWOBILLTONAME, txtTWOFROM, txtTWOTO;
        private TextBox txtTWOCHALLANNO, txtTWOVEHICLENO, txtTWOVEHICLETYPE, txtTWOFROMLOCATION, txtTWOTOLOCATION, txtTWOMATERIAL;
        private TextBox txtTWOBAGKG, txtTWOBAGS, txtTWOWEIGHT, txtTWODISTKM, txtTWOPMTFAIR, txtTWOPMTAMOUNT, txtTWOGAMOUNT;
        private TextBox txtTWOTOTCHALLAN, txtTWOTOTBAG, txtTWOTOTWEIGHT, txtTWOTOTRENT, txtTWOTOTAMOUNT;
        private TextBox txtTWOEXTRALABEL1, txtTWOOTHCHG, txtTWOGROUNDOFF, txtTWOGTOTAL, txtTWOTDSPER, txtTWOTDSAMT, txtTWOTROUNDOFF, txtTWOTAMOUNT;

        private static readonly object[] Months = { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };
        private static readonly object[] GenTypes = { "TRIP", "RR TRIP" };
        // Columns 1 to 19 of both bill grids, in the order the code reads them by index.
        private static readonly string[,] LineColumns = { { "TH_ID", "ID" }, { "TH_BiltyDate", "DATE" }, { "TH_BiltyNo", "CHALLAN NO." }, { "TH_VehicleNo", "VEHICLE NO." }, { "TH_VehicleType", "VEHICLE TYPE" }, { "TH_FLocation", "FROM" }, { "TH_TLocation", "TO" }, { "TH_TMaterial", "MATERIAL" }, { "TH_BAGKG", "BAG KG" }, { "TH_BAG", "BAGS" }, { "TH_Weight", "WEIGHT" }, { "TH_KMDIST", "KM" }, { "TH_KattRate", "RATE" }, { "TH_KattAmt", "RENT" }, { "TH_LoadingRate", "LOAD RATE" }, { "TH_LoadingAmount", "LOADING" }, { "TH_UnLoadingRate", "UNLOAD RATE" }, { "TH_UnLoadingAmount", "UNLOADING" }, { "TH_GROSSAMOUNT", "AMOUNT" } };
        private int tabIndex;


        // Places a control with its caption above it; TabIndex follows the order of placing.
        private void Put(Control parent, Control c, string name, int x, int y, int w, string caption)
        {
            c.Name = name;
            c.Location = new Point(x, y);
            c.Size = new Size(w, c is DataGridView ? 300 : 24);
            c.TabIndex = tabIndex++;
            parent.Controls.Add(c);
            if (caption != null) parent.Controls.Add(new Label { Text = caption, AutoSize = true, Location = new Point(x, y - 16), TabIndex = tabIndex++ });
        }

        // A box the code fills itself: read-only and skipped by Enter.
        private void Shown(Control parent, TextBox c, string name, int x, int y, int w, string caption)
        {
            c.ReadOnly = true;
            c.TabStop = false;
            Put(parent, c, name, x, y, w, caption);
        }

        // Column 0 removes the line; 1 to 19 hold the line fields.
        private void LineGrid(Control parent, DataGridView g, string name)
        {
            g.AllowUserToAddRows = false;
            g.AllowUserToDeleteRows = false;
            g.RowHeadersVisible = false;
            g.TabStop = false;
            g.Columns.Add(new DataGridViewButtonColumn { Name = "DELETE", HeaderText = "", Text = "X", UseColumnTextForButtonValue = true, Width = 30 });
            for (int i = 0; i < LineColumns.GetLength(0); i++)
                g.Columns.Add(new DataGridViewTextBoxColumn { Name = LineColumns[i, 0], HeaderText = LineColumns[i, 1], Visible = i > 0, Width = 70 });
            Put(parent, g, name, 10, 145, 1240, null);
        }

        // A look-up list shown over the tab while its box is typed in; Load sets its place and size.
        private void Popup(Control parent, DataGridView g, string name)
        {
            g.Name = name;
            g.Visible = false;
            g.ReadOnly = true;
            g.AllowUserToAddRows = false;
            g.AllowUserToDeleteRows = false;
            g.RowHeadersVisible = false;
            g.MultiSelect = false;
            g.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            g.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            g.TabStop = false;
            parent.Controls.Add(g);
            g.BringToFront();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new ToolTip(this.components);
            this.gunaTCCASH = new Guna2TabControl();
            this.tbpCASHRENT = new TabPage { Name = "tbpCASHRENT", Text = "CASH RENT-BILL" };
            this.tbpCASHBILL = new TabPage { Name = "tbpCASHBILL", Text = "CASH-BILL" };
            this.gunaTCCASH.SuspendLayout();
            this.SuspendLayout();

            // tab ONE: CASH RENT-BILL
            TabPage p = this.tbpCASHRENT;
            Put(p, rbtnONENEW = new RadioButton { Text = "NEW", Checked = true }, "rbtnONENEW", 10, 22, 60, null);
            Put(p, rbtnONEMODIFY = new RadioButton { Text = "MODIFY" }, "rbtnONEMODIFY", 75, 22, 80, null);
            Put(p, cmbONEFIRM = new ComboBox(), "cmbONEFIRM", 160, 22, 220, "FIRM");
            Put(p, txtONEINVOICENO = new TextBox(), "txtONEINVOICENO", 390, 22, 120, "INVOICE NO.");
            Put(p, pbBILLHELP = new PictureBox { BorderStyle = BorderStyle.FixedSingle, Cursor = Cursors.Hand }, "pbBILLHELP", 515, 22, 24, null);
            Put(p, pbSHOW = new PictureBox { BorderStyle = BorderStyle.FixedSingle, Cursor = Cursors.Hand }, "pbSHOW", 543, 22, 24, null);
            Put(p, pbPRINT = new PictureBox { BorderStyle = BorderStyle.FixedSingle, Cursor = Cursors.Hand }, "pbPRINT", 571, 22, 24, null);
            Put(p, dateOneBill = new DatePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "dd/MM/yyyy" }, "dateOneBill", 605, 22, 110, "BILL DATE");
            Put(p, txtONEBILLTOID = new TextBox(), "txtONEBILLTOID", 10, 68, 100, "BILL TO");
            Put(p, txtONEBILLTONAME = new TextBox { ReadOnly = true, TabStop = false }, "txtONEBILLTONAME", 115, 68, 250, null);
            Put(p, cmbONEENTRYTYPE = new ComboBox(), "cmbONEENTRYTYPE", 370, 68, 120, "ENTRY TYPE");
            Put(p, cmbONETRIPTYPE = new ComboBox(), "cmbONETRIPTYPE", 495, 68, 120, "TRIP TYPE");
            Put(p, cmbONETYPE = new ComboBox(), "cmbONETYPE", 620, 68, 100, "TYPE");
            cmbONETYPE.Items.AddRange(GenTypes);
            cmbONETYPE.SelectedIndex = 0;
            Put(p, cmbONEMONTH = new ComboBox(), "cmbONEMONTH", 725, 68, 100, "MONTH");
            cmbONEMONTH.Items.AddRange(Months);
            Put(p, cmbONEYEAR = new ComboBox(), "cmbONEYEAR", 830, 68, 70, "YEAR");
            Put(p, txtONEFROM = new TextBox(), "txtONEFROM", 905, 68, 160, "FROM");
            Put(p, txtONETO = new TextBox(), "txtONETO", 1070, 68, 160, "TO");
            Put(p, txtONECHALLANNO = new TextBox(), "txtONECHALLANNO", 10, 114, 90, "CHALLAN NO.");
            Put(p, dateOneBilty = new DatePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "dd/MM/yyyy" }, "dateOneBilty", 105, 114, 100, "CHALLAN DATE");
            Put(p, txtONEVEHICLENO = new TextBox(), "txtONEVEHICLENO", 210, 114, 100, "VEHICLE NO.");
            Put(p, txtONEVEHICLETYPE = new TextBox(), "txtONEVEHICLETYPE", 315, 114, 80, "TYPE");
            Put(p, txtONEFROMLOCATION = new TextBox(), "txtONEFROMLOCATION", 400, 114, 120, "FROM LOCATION");
            Put(p, txtONETOLOCATION = new TextBox(), "txtONETOLOCATION", 525, 114, 120, "TO LOCATION");
            Put(p, txtONEMATERIAL = new TextBox(), "txtONEMATERIAL", 650, 114, 100, "MATERIAL");
            Put(p, txtONEBAGKG = new TextBox(), "txtONEBAGKG", 755, 114, 50, "BAG KG");
            Put(p, txtONEBAGS = new TextBox(), "txtONEBAGS", 810, 114, 55, "BAGS");
            Put(p, txtONEWEIGHT = new TextBox(), "txtONEWEIGHT", 870, 114, 65, "WEIGHT");
            Put(p, txtONEDISTKM = new TextBox(), "txtONEDISTKM", 940, 114, 50, "KM");
            Put(p, txtONEPMTFAIR = new TextBox(), "txtONEPMTFAIR", 995, 114, 60, "RATE");
            Put(p, txtONEPMTAMOUNT = new TextBox(), "txtONEPMTAMOUNT", 1060, 114, 70, "RENT");
            Shown(p, txtONEGAMOUNT = new TextBox(), "txtONEGAMOUNT", 1135, 114, 70, "AMOUNT");
            Put(p, btnONEADD = new Button { Text = "ADD" }, "btnONEADD", 1210, 113, 45, null);
            LineGrid(p, dgvCASHRENT = new DataGridView(), "dgvCASHRENT");
            Put(p, cmbONEOTHCHGAL = new ComboBox(), "cmbONEOTHCHGAL", 500, 470, 45, "+/-");
            cmbONEOTHCHGAL.Items.AddRange(new object[] { "+", "-" });
            Put(p, txtONEEXTRALABEL1 = new TextBox(), "txtONEEXTRALABEL1", 550, 470, 55, "%");
            Shown(p, txtONEOTHCHG = new TextBox(), "txtONEOTHCHG", 610, 470, 80, "OTHER CHG.");
            Shown(p, txtONEGROUNDOFF = new TextBox(), "txtONEGROUNDOFF", 695, 470, 70, "ROUND OFF");
            Shown(p, txtONEGTOTAL = new TextBox(), "txtONEGTOTAL", 770, 470, 100, "TOTAL");
            Put(p, txtONETDSPER = new TextBox(), "txtONETDSPER", 875, 470, 55, "TDS %");
            Shown(p, txtONETDSAMT = new TextBox(), "txtONETDSAMT", 935, 470, 80, "TDS");
            Shown(p, txtONETROUNDOFF = new TextBox(), "txtONETROUNDOFF", 1020, 470, 70, "ROUND OFF");
            Shown(p, txtONETAMOUNT = new TextBox(), "txtONETAMOUNT", 1095, 470, 110, "NET AMOUNT");
            Shown(p, txtONETOTCHALLAN = new TextBox(), "txtONETOTCHALLAN", 10, 470, 70, "CHALLANS");
            Shown(p, txtONETOTBAG = new TextBox(), "txtONETOTBAG", 85, 470, 80, "BAGS");
            Shown(p, txtONETOTWEIGHT = new TextBox(), "txtONETOTWEIGHT", 170, 470, 90, "WEIGHT");
            Shown(p, txtONETOTRENT = new TextBox(), "txtONETOTRENT", 265, 470, 100, "RENT");
            Shown(p, txtONETOTAMOUNT = new TextBox(), "txtONETOTAMOUNT", 370, 470, 110, "AMOUNT");
            Popup(p, dgvOneBillToList = new DataGridView(), "dgvOneBillToList");
            Popup(p, dgvOneMaterialList = new DataGridView(), "dgvOneMaterialList");

            // tab TWO: CASH-BILL
            p = this.tbpCASHBILL;
            Put(p, rbtnTWONEW = new RadioButton { Text = "NEW", Checked = true }, "rbtnTWONEW", 10, 22, 60, null);
            Put(p, rbtnTWOMODIFY = new RadioButton { Text = "MODIFY" }, "rbtnTWOMODIFY", 75, 22, 80, null);
            Put(p, cmbTWOFIRM = new ComboBox(), "cmbTWOFIRM", 160, 22, 220, "FIRM");
            Put(p, txtTWOINVOICENO = new TextBox(), "txtTWOINVOICENO", 390, 22, 120, "INVOICE NO.");
            Put(p, pbTWOBILLHELP = new PictureBox { BorderStyle = BorderStyle.FixedSingle, Cursor = Cursors.Hand }, "pbTWOBILLHELP", 515, 22, 24, null);
            Put(p, pbTWOSHOW = new PictureBox { BorderStyle = BorderStyle.FixedSingle, Cursor = Cursors.Hand }, "pbTWOSHOW", 543, 22, 24, null);
            Put(p, pbTWOPRINT = new PictureBox { BorderStyle = BorderStyle.FixedSingle, Cursor = Cursors.Hand }, "pbTWOPRINT", 571, 22, 24, null);
            Put(p, dateTwoBill = new DatePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "dd/MM/yyyy" }, "dateTwoBill", 605, 22, 110, "BILL DATE");
            Put(p, txtTWOBILLTOID = new TextBox(), "txtTWOBILLTOID", 10, 68, 100, "BILL TO");
            Put(p, txtTWOBILLTONAME = new TextBox { ReadOnly = true, TabStop = false }, "txtTWOBILLTONAME", 115, 68, 250, null);
            Put(p, cmbTWOENTRYTYPE = new ComboBox(), "cmbTWOENTRYTYPE", 370, 68, 120, "ENTRY TYPE");
            Put(p, cmbTWOTRIPTYPE = new ComboBox(), "cmbTWOTRIPTYPE", 495, 68, 120, "TRIP TYPE");
            Put(p, cmbTWOTYPE = new ComboBox(), "cmbTWOTYPE", 620, 68, 100, "TYPE");
            cmbTWOTYPE.Items.AddRange(GenTypes);
            cmbTWOTYPE.SelectedIndex = 0;
            Put(p, cmbTWOMONTH = new ComboBox(), "cmbTWOMONTH", 725, 68, 100, "MONTH");
            cmbTWOMONTH.Items.AddRange(Months);
            Put(p, cmbTWOYEAR = new ComboBox(), "cmbTWOYEAR", 830, 68, 70, "YEAR");
            Put(p, txtTWOFROM = new TextBox(), "txtTWOFROM", 905, 68, 160, "FROM");
            Put(p, txtTWOTO = new TextBox(), "txtTWOTO", 1070, 68, 160, "TO");
            Put(p, txtTWOCHALLANNO = new TextBox(), "txtTWOCHALLANNO", 10, 114, 90, "CHALLAN NO.");
            Put(p, dateTwoBilty = new DatePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "dd/MM/yyyy" }, "dateTwoBilty", 105, 114, 100, "CHALLAN DATE");
            Put(p, txtTWOVEHICLENO = new TextBox(), "txtTWOVEHICLENO", 210, 114, 100, "VEHICLE NO.");
            Put(p, txtTWOVEHICLETYPE = new TextBox(), "txtTWOVEHICLETYPE", 315, 114, 80, "TYPE");
            Put(p, txtTWOFROMLOCATION = new TextBox(), "txtTWOFROMLOCATION", 400, 114, 120, "FROM LOCATION");
            Put(p, txtTWOTOLOCATION = new TextBox(), "txtTWOTOLOCATION", 525, 114, 120, "TO LOCATION");
            Put(p, txtTWOMATERIAL = new TextBox(), "txtTWOMATERIAL", 650, 114, 100, "MATERIAL");
            Put(p, txtTWOBAGKG = new TextBox(), "txtTWOBAGKG", 755, 114, 50, "BAG KG");
            Put(p, txtTWOBAGS = new TextBox(), "txtTWOBAGS", 810, 114, 55, "BAGS");
            Put(p, txtTWOWEIGHT = new TextBox(), "txtTWOWEIGHT", 870, 114, 65, "WEIGHT");
            Put(p, txtTWODISTKM = new TextBox(), "txtTWODISTKM", 940, 114, 50, "KM");
            Put(p, txtTWOPMTFAIR = new TextBox(), "txtTWOPMTFAIR", 995, 114, 60, "RATE");
            Put(p, txtTWOPMTAMOUNT = new TextBox(), "txtTWOPMTAMOUNT", 1060, 114, 70, "RENT");
            Shown(p, txtTWOGAMOUNT = new TextBox(), "txtTWOGAMOUNT", 1135, 114, 70, "AMOUNT");
            Put(p, btnTWOADD = new Button { Text = "ADD" }, "btnTWOADD", 1210, 113, 45, null);
            LineGrid(p, dgvCASH = new DataGridView(), "dgvCASH");
            Put(p, cmbTWOOTHCHGAL = new ComboBox(), "cmbTWOOTHCHGAL", 500, 470, 45, "+/-");
            cmbTWOOTHCHGAL.Items.AddRange(new object[] { "+", "-" });
            Put(p, txtTWOEXTRALABEL1 = new TextBox(), "txtTWOEXTRALABEL1", 550, 470, 55, "%");
            Shown(p, txtTWOOTHCHG = new TextBox(), "txtTWOOTHCHG", 610, 470, 80, "OTHER CHG.");
            Shown(p, txtTWOGROUNDOFF = new TextBox(), "txtTWOGROUNDOFF", 695, 470, 70, "ROUND OFF");
            Shown(p, txtTWOGTOTAL = new TextBox(), "txtTWOGTOTAL", 770, 470, 100, "TOTAL");
            Put(p, txtTWOTDSPER = new TextBox(), "txtTWOTDSPER", 875, 470, 55, "TDS %");
            Shown(p, txtTWOTDSAMT = new TextBox(), "txtTWOTDSAMT", 935, 470, 80, "TDS");
            Shown(p, txtTWOTROUNDOFF = new TextBox(), "txtTWOTROUNDOFF", 1020, 470, 70, "ROUND OFF");
            Shown(p, txtTWOTAMOUNT = new TextBox(), "txtTWOTAMOUNT", 1095, 470, 110, "NET AMOUNT");
            Shown(p, txtTWOTOTCHALLAN = new TextBox(), "txtTWOTOTCHALLAN", 10, 470, 70, "CHALLANS");
            Shown(p, txtTWOTOTBAG = new TextBox(), "txtTWOTOTBAG", 85, 470, 80, "BAGS");
            Shown(p, txtTWOTOTWEIGHT = new TextBox(), "txtTWOTOTWEIGHT", 170, 470, 90, "WEIGHT");
            Shown(p, txtTWOTOTRENT = new TextBox(), "txtTWOTOTRENT", 265, 470, 100, "RENT");
            Shown(p, txtTWOTOTAMOUNT = new TextBox(), "txtTWOTOTAMOUNT", 370, 470, 110, "AMOUNT");
            Popup(p, dgvTwoBillToList = new DataGridView(), "dgvTwoBillToList");
            Popup(p, dgvTwoVehOwnerList = new DataGridView(), "dgvTwoVehOwnerList");
            Popup(p, dgvTwoFromLocation = new DataGridView(), "dgvTwoFromLocation");
            Popup(p, dgvTwoToLocation = new DataGridView(), "dgvTwoToLocation");
            Popup(p, dgvTwoMaterialList = new DataGridView(), "dgvTwoMaterialList");

            // the tab control and the shared buttons
            this.gunaTCCASH.Name = "gunaTCCASH";
            this.gunaTCCASH.Location = new Point(0, 0);
            this.gunaTCCASH.Size = new Size(1275, 540);
            this.gunaTCCASH.TabIndex = tabIndex++;
            this.gunaTCCASH.Controls.Add(this.tbpCASHRENT);
            this.gunaTCCASH.Controls.Add(this.tbpCASHBILL);
            this.Controls.Add(this.gunaTCCASH);
            Put(this, btnSAVE = new Button { Text = "SAVE" }, "btnSAVE", 10, 550, 100, null);
            Put(this, btnDELETE = new Button { Text = "DELETE" }, "btnDELETE", 115, 550, 100, null);
            Put(this, btnRESET = new Button { Text = "RESET" }, "btnRESET", 220, 550, 100, null);
            Put(this, btnCLOSE = new Button { Text = "CLOSE" }, "btnCLOSE", 325, 550, 100, null);

            // GENERATEBILLCASH
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1280, 590);
            this.KeyPreview = true;
            this.Name = "GENERATEBILLCASH";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "GENERATE BILL (CASH)";

            // events: every handler to the control and event its name says
            this.Load += GENERATEBILLCASH_Load;
            this.KeyDown += GENERATEBILLCASH_KeyDown;
            this.gunaTCCASH.SelectedIndexChanged += gunaTCCASH_SelectedIndexChanged;
            this.btnSAVE.Click += btnSAVE_Click;
            this.btnDELETE.Click += btnDELETE_Click;
            this.btnRESET.Click += btnRESET_Click;
            this.btnCLOSE.Click += btnCLOSE_Click;
            this.btnONEADD.Click += btnONEADD_Click;
            this.btnTWOADD.Click += btnTWOADD_Click;
            this.pbBILLHELP.Click += pbBILLHELP_Click;
            this.pbSHOW.Click += pbSHOW_Click;
            this.pbPRINT.Click += pbPRINT_Click;
            this.pbTWOBILLHELP.Click += pbTWOBILLHELP_Click;
            this.pbTWOSHOW.Click += pbTWOSHOW_Click;
            this.pbTWOPRINT.Click += pbTWOPRINT_Click;
            this.rbtnONENEW.CheckedChanged += rbtnONENEW_CheckedChanged;
            this.rbtnONEMODIFY.CheckedChanged += rbtnONEMODIFY_CheckedChanged;
            this.rbtnTWONEW.CheckedChanged += rbtnTWONEW_CheckedChanged;
            this.rbtnTWOMODIFY.CheckedChanged += rbtnTWOMODIFY_CheckedChanged;
            this.cmbONEFIRM.KeyDown += cmbONEFIRM_KeyDown;
            this.cmbONEFIRM.KeyPress += cmbONEFIRM_KeyPress;
            this.cmbONEFIRM.TextChanged += cmbONEFIRM_TextChanged;
            this.cmbONEENTRYTYPE.KeyPress += cmbONEENTRYTYPE_KeyPress;
            this.cmbONEENTRYTYPE.TextChanged += cmbONEENTRYTYPE_TextChanged;
            this.cmbONETRIPTYPE.KeyDown += cmbONETRIPTYPE_KeyDown;
            this.cmbONETRIPTYPE.KeyPress += cmbONETRIPTYPE_KeyPress;
            this.cmbONETRIPTYPE.TextChanged += cmbONETRIPTYPE_TextChanged;
            this.cmbONETYPE.KeyDown += cmbONETYPE_KeyDown;
            this.cmbONETYPE.KeyPress += cmbONETYPE_KeyPress;
            this.cmbONETYPE.TextChanged += cmbONETYPE_TextChanged;
            this.cmbONEYEAR.KeyDown += cmbONEYEAR_KeyDown;
            this.cmbONEYEAR.KeyPress += cmbONEYEAR_KeyPress;
            this.cmbONEOTHCHGAL.KeyDown += cmbONEOTHCHGAL_KeyDown;
            this.cmbONEOTHCHGAL.KeyPress += cmbONEOTHCHGAL_KeyPress;
            this.cmbONEOTHCHGAL.TextChanged += cmbONEOTHCHGAL_TextChanged;
            this.cmbTWOFIRM.KeyDown += cmbTWOFIRM_KeyDown;
            this.cmbTWOFIRM.KeyPress += cmbTWOFIRM_KeyPress;
            this.cmbTWOFIRM.TextChanged += cmbTWOFIRM_TextChanged;
            this.cmbTWOENTRYTYPE.KeyPress += cmbTWOENTRYTYPE_KeyPress;
            this.cmbTWOENTRYTYPE.TextChanged += cmbTWOENTRYTYPE_TextChanged;
            this.cmbTWOTRIPTYPE.KeyDown += cmbTWOTRIPTYPE_KeyDown;
            this.cmbTWOTRIPTYPE.KeyPress += cmbTWOTRIPTYPE_KeyPress;
            this.cmbTWOTRIPTYPE.TextChanged += cmbTWOTRIPTYPE_TextChanged;
            this.cmbTWOTYPE.KeyDown += cmbTWOTYPE_KeyDown;
            this.cmbTWOTYPE.KeyPress += cmbTWOTYPE_KeyPress;
            this.cmbTWOTYPE.TextChanged += cmbTWOTYPE_TextChanged;
            this.cmbTWOYEAR.KeyDown += cmbTWOYEAR_KeyDown;
            this.cmbTWOYEAR.KeyPress += cmbTWOYEAR_KeyPress;
            this.cmbTWOOTHCHGAL.KeyDown += cmbTWOOTHCHGAL_KeyDown;
            this.cmbTWOOTHCHGAL.KeyPress += cmbTWOOTHCHGAL_KeyPress;
            this.cmbTWOOTHCHGAL.TextChanged += cmbTWOOTHCHGAL_TextChanged;
            this.txtONECHALLANNO.KeyPress += txtONECHALLANNO_KeyPress;
            this.txtONECHALLANNO.Leave += txtONECHALLANNO_Leave;
            this.txtONEBAGKG.KeyPress += txtONEBAGKG_KeyPress;
            this.txtONEBAGKG.TextChanged += txtONEBAGKG_TextChanged;
            this.txtONEBAGS.KeyPress += txtONEBAGS_KeyPress;
            this.txtONEBAGS.TextChanged += txtONEBAGS_TextChanged;
            this.txtONEWEIGHT.KeyPress += txtONEWEIGHT_KeyPress;
            this.txtONEWEIGHT.TextChanged += txtONEWEIGHT_TextChanged;
            this.txtONEDISTKM.KeyPress += txtONEDISTKM_KeyPress;
            this.txtONEDISTKM.TextChanged += txtONEDISTKM_TextChanged;
            this.txtONEPMTFAIR.KeyPress += txtONEPMTFAIR_KeyPress;
            this.txtONEPMTFAIR.Leave += txtONEPMTFAIR_Leave;
            this.txtONEPMTFAIR.TextChanged += txtONEPMTFAIR_TextChanged;
            this.txtONEPMTAMOUNT.KeyPress += txtONEPMTAMOUNT_KeyPress;
            this.txtONEPMTAMOUNT.Leave += txtONEPMTAMOUNT_Leave;
            this.txtONEPMTAMOUNT.TextChanged += txtONEPMTAMOUNT_TextChanged;
            this.txtONEEXTRALABEL1.KeyPress += txtONEEXTRALABEL1_KeyPress;
            this.txtONEEXTRALABEL1.TextChanged += txtONEEXTRALABEL1_TextChanged;
            this.txtONETDSPER.KeyPress += txtONETDSPER_KeyPress;
            this.txtONETDSPER.TextChanged += txtONETDSPER_TextChanged;
            this.txtONEBILLTOID.KeyPress += txtONEBILLTOID_KeyPress;
            this.txtONEBILLTOID.KeyDown += txtONEBILLTOID_KeyDown;
            this.txtONEBILLTOID.PreviewKeyDown += txtONEBILLTOID_PreviewKeyDown;
            this.txtONEBILLTOID.KeyUp += txtONEBILLTOID_KeyUp;
            this.txtONEBILLTOID.Leave += txtONEBILLTOID_Leave;
            this.txtONEMATERIAL.KeyPress += txtONEMATERIAL_KeyPress;
            this.txtONEMATERIAL.KeyDown += txtONEMATERIAL_KeyDown;
            this.txtONEMATERIAL.PreviewKeyDown += txtONEMATERIAL_PreviewKeyDown;
            this.txtONEMATERIAL.KeyUp += txtONEMATERIAL_KeyUp;
            this.txtONEMATERIAL.Leave += txtONEMATERIAL_Leave;
            this.txtTWOCHALLANNO.KeyPress += txtTWOCHALLANNO_KeyPress;
            this.txtTWOCHALLANNO.Leave += txtTWOCHALLANNO_Leave;
            this.txtTWOBAGKG.KeyPress += txtTWOBAGKG_KeyPress;
            this.txtTWOBAGKG.TextChanged += txtTWOBAGKG_TextChanged;
            this.txtTWOBAGS.KeyPress += txtTWOBAGS_KeyPress;
            this.txtTWOBAGS.TextChanged += txtTWOBAGS_TextChanged;
            this.txtTWOWEIGHT.KeyPress += txtTWOWEIGHT_KeyPress;
            this.txtTWOWEIGHT.TextChanged += txtTWOWEIGHT_TextChanged;
            this.txtTWODISTKM.KeyPress += txtTWODISTKM_KeyPress;
            this.txtTWODISTKM.TextChanged += txtTWODISTKM_TextChanged;
            this.txtTWOPMTFAIR.KeyPress += txtTWOPMTFAIR_KeyPress;
            this.txtTWOPMTFAIR.Leave += txtTWOPMTFAIR_Leave;
            this.txtTWOPMTFAIR.TextChanged += txtTWOPMTFAIR_TextChanged;
            this.txtTWOPMTAMOUNT.KeyPress += txtTWOPMTAMOUNT_KeyPress;
            this.txtTWOPMTAMOUNT.Leave += txtTWOPMTAMOUNT_Leave;
            this.txtTWOPMTAMOUNT.TextChanged += txtTWOPMTAMOUNT_TextChanged;
            this.txtTWOEXTRALABEL1.KeyPress += txtTWOEXTRALABEL1_KeyPress;
            this.txtTWOEXTRALABEL1.TextChanged += txtTWOEXTRALABEL1_TextChanged;
            this.txtTWOTDSPER.KeyPress += txtTWOTDSPER_KeyPress;
            this.txtTWOTDSPER.TextChanged += txtTWOTDSPER_TextChanged;
            this.txtTWOBILLTOID.KeyPress += txtTWOBILLTOID_KeyPress;
            this.txtTWOBILLTOID.KeyDown += txtTWOBILLTOID_KeyDown;
            this.txtTWOBILLTOID.PreviewKeyDown += txtTWOBILLTOID_PreviewKeyDown;
            this.txtTWOBILLTOID.KeyUp += txtTWOBILLTOID_KeyUp;
            this.txtTWOBILLTOID.Leave += txtTWOBILLTOID_Leave;
            this.txtTWOVEHICLENO.KeyPress += txtTWOVEHICLENO_KeyPress;
            this.txtTWOVEHICLENO.KeyDown += txtTWOVEHICLENO_KeyDown;
            this.txtTWOVEHICLENO.PreviewKeyDown += txtTWOVEHICLENO_PreviewKeyDown;
            this.txtTWOVEHICLENO.KeyUp += txtTWOVEHICLENO_KeyUp;
            this.txtTWOVEHICLENO.Leave += txtTWOVEHICLENO_Leave;
            this.txtTWOFROMLOCATION.KeyPress += txtTWOFROMLOCATION_KeyPress;
            this.txtTWOFROMLOCATION.KeyDown += txtTWOFROMLOCATION_KeyDown;
            this.txtTWOFROMLOCATION.PreviewKeyDown += txtTWOFROMLOCATION_PreviewKeyDown;
            this.txtTWOFROMLOCATION.KeyUp += txtTWOFROMLOCATION_KeyUp;
            this.txtTWOFROMLOCATION.Leave += txtTWOFROMLOCATION_Leave;
            this.txtTWOTOLOCATION.KeyPress += txtTWOTOLOCATION_KeyPress;
            this.txtTWOTOLOCATION.KeyDown += txtTWOTOLOCATION_KeyDown;
            this.txtTWOTOLOCATION.PreviewKeyDown += txtTWOTOLOCATION_PreviewKeyDown;
            this.txtTWOTOLOCATION.KeyUp += txtTWOTOLOCATION_KeyUp;
            this.txtTWOTOLOCATION.Leave += txtTWOTOLOCATION_Leave;
            this.dgvCASHRENT.CellContentClick += dgvCASHRENT_CellContentClick;
            this.dgvCASHRENT.CellDoubleClick += dgvCASHRENT_CellDoubleClick;
            this.dgvCASHRENT.DataBindingComplete += dgvCASHRENT_DataBindingComplete;
            this.dgvCASH.CellContentClick += dgvCASH_CellContentClick;
            this.dgvCASH.CellDoubleClick += dgvCASH_CellDoubleClick;
            this.dgvCASH.DataBindingComplete += dgvCASH_DataBindingComplete;
            this.dgvOneBillToList.DataBindingComplete += dgvOneBillToList_DataBindingComplete;
            this.dgvOneBillToList.KeyDown += dgvOneBillToList_KeyDown;
            this.dgvOneMaterialList.DataBindingComplete += dgvOneMaterialList_DataBindingComplete;
            this.dgvOneMaterialList.KeyDown += dgvOneMaterialList_KeyDown;
            this.dgvTwoBillToList.DataBindingComplete += dgvTwoBillToList_DataBindingComplete;
            this.dgvTwoBillToList.KeyDown += dgvTwoBillToList_KeyDown;
            this.dgvTwoVehOwnerList.DataBindingComplete += dgvTwoVehOwnerList_DataBindingComplete;
            this.dgvTwoVehOwnerList.KeyDown += dgvTwoVehOwnerList_KeyDown;
            this.dgvTwoFromLocation.DataBindingComplete += dgvTwoFromLocation_DataBindingComplete;
            this.dgvTwoFromLocation.KeyDown += dgvTwoFromLocation_KeyDown;
            this.dgvTwoToLocation.DataBindingComplete += dgvTwoToLocation_DataBindingComplete;
            this.dgvTwoToLocation.KeyDown += dgvTwoToLocation_KeyDown;

            this.gunaTCCASH.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
