using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Guna.UI2.WinForms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLRACK : Form
    {
        private IContainer components;
        private Guna2TabControl gunaTCRACK;
        private TabPage tbpPCFRACK, tbpSAMITIRACK, tbpIFFCORACK;
        private Button btnSAVE;
        private RadioButton rbtnONENEW, rbtnONEMODIFY, rbtnTWONEW, rbtnTWOMODIFY, rbtnTHREEMODIFY;
        private ComboBox cmbONEFIRM, cmbONEENTRYTYPE, cmbONETRIPTYPE, cmbONETYPE, cmbONEMONTH, cmbONEYEAR;
        private ComboBox cmbONEOTHCHGAL, cmbTWOFIRM, cmbTWOENTRYTYPE, cmbTWOTRIPTYPE, cmbTWOTYPE, cmbTWOMONTH;
        private ComboBox cmbTWOYEAR, cmbTWOOTHCHGAL, cmbTHREEFIRM, cmbTHREEENTRYTYPE, cmbTHREETRIPTYPE, cmbTHREETYPE;
        private ComboBox cmbTHREEMONTH, cmbTHREEYEAR, cmbTHREEOTHCHGAL;
        private TextBox txtONEINVOICENO, txtONEBILLTOID, txtONEBILLTONAME, txtONEFROM, txtONETO, txtONECHALLANNO;
        private TextBox txtONEVEHICLENO, txtONEVEHICLETYPE, txtONEFROMLOCATION, txtONETOLOCATION, txtONEMATERIAL, txtONEBAGKG;
        private TextBox txtONEBAGS, txtONEWEIGHT, txtONEDISTKM, txtONEPMTFAIR, txtONEPMTAMOUNT, txtONEGAMOUNT;
        private TextBox txtONETOTCHALLAN, txtONETOTBAG, txtONETOTWEIGHT, txtONETOTRENT, txtONETOTAMOUNT, txtONEEXTRALABEL1;
        private TextBox txtONEOTHCHG, txtONEGROUNDOFF, txtONEGTOTAL, txtONETDSPER, txtONETDSAMT, txtONETROUNDOFF;
        private TextBox txtONETAMOUNT, txtTWOINVOICENO, txtTWOBILLTOID, txtTWOBILLTONAME, txtTWOFROM, txtTWOTO;
        private TextBox txtTWOCHALLANNO, txtTWOVEHICLENO, txtTWOVEHICLETYPE, txtTWOFROMLOCATION, txtTWOTOLOCATION, txtTWOMATERIAL;
        private TextBox txtTWOBAGKG, txtTWOBAGS, txtTWOWEIGHT, txtTWODISTKM, txtTWOPMTFAIR, txtTWOPMTAMOUNT;
        private TextBox txtTWOLOADINGFAIR, txtTWOLOADINGAMOUNT, txtTWOUNLOADINGFAIR, txtTWOUNLOADINGAMOUNT, txtTWOGAMOUNT, txtTWOTOTCHALLAN;
        private TextBox txtTWOTOTBAG, txtTWOTOTWEIGHT, txtTWOTOTRENT, txtTWOTOTLOADING, txtTWOTOTUNLOADING, txtTWOTOTAMOUNT;
        private TextBox txtTWOEXTRALABEL1, txtTWOOTHCHG, txtTWOGROUNDOFF, txtTWOGTOTAL, txtTWOTDSPER, txtTWOTDSAMT;
        private TextBox txtTWOTROUNDOFF, txtTWOTAMOUNT, txtTHREEINVOICENO, txtTHREEBILLTOID, txtTHREEBILLTONAME, txtTHREEFROM;
        private TextBox txtTHREETO, txtTHREETOTCHALLAN, txtTHREETOTBAG, txtTHREETOTWEIGHT, txtTHREETOTRENT, txtTHREETOTAMOUNT;
        private TextBox txtTHREEEXTRALABEL1, txtTHREEOTHCHG, txtTHREEGROUNDOFF, txtTHREEGTOTAL, txtTHREETDSPER, txtTHREETDSAMT;
        private TextBox txtTHREETROUNDOFF, txtTHREETAMOUNT;
        private PictureBox pbONEBILLHELP, pbONESHOW, pbONEPRINT, pbTWOBILLHELP, pbTWOSHOW, pbTWOPRINT;
        private PictureBox pbTHREEBILLHELP, pbTHREESHOW, pbTHREEPRINT;
        private DateTimePicker dateOneBill, dateOneBilty, dateTwoBill, dateTwoBilty, dateThreeBill, dateTHREEFROMWP;
        private DateTimePicker dateTHREETOWP;
        private Button btnONEADD, btnTWOADD, btnTHREEADD;
        private DataGridView dgvPCFRACK, dgvOneBillToList, dgvOneMaterialList, dgvSAMITIRACK, dgvTwoBillToList, dgvTwoMaterialList;
        private DataGridView dgvThreeBillToList, dgvThreeMaterialList;

        private static readonly object[] Months = { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };
        private static readonly object[] GenTypes = { "TRIP", "RR TRIP" };
        private static readonly object[] Signs = { "+", "-" };

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // A day-first date picker whose Text takes any date text of the current culture (a loaded
        // TH_Date) and reads as its format even before it has a handle, as on Windows; Mono's own
        // parses only the custom format.
        private class DatePicker : DateTimePicker
        {
            public DatePicker()
            {
                Format = DateTimePickerFormat.Custom;
                CustomFormat = "dd/MM/yyyy";
            }

            public override string Text
            {
                get { return Value.ToString(CustomFormat); }
                set { if (!string.IsNullOrEmpty(value)) Value = System.DateTime.Parse(value); }
            }
        }

        private int tabIndex;

        // Places a control on its tab page, with its caption above it.
        private void Put(Control parent, Control c, string name, int x, int y, int w, int h, string caption = null)
        {
            c.Name = name;
            c.Location = new Point(x, y);
            c.Size = new Size(w, h);
            c.TabIndex = tabIndex++;
            parent.Controls.Add(c);
            if (caption != null)
            {
                parent.Controls.Add(new Label { Text = caption, Location = new Point(x, y - 15), AutoSize = true, Font = new Font(Font.FontFamily, 7.5f) });
            }
        }

        // The bill grids: column 0 removes the line, 1 to 19 hold the line fields in the order the code reads them.
        private void GridColumns(DataGridView g)
        {
            g.AllowUserToAddRows = false;
            g.AllowUserToDeleteRows = false;
            g.ReadOnly = true;
            g.RowHeadersVisible = false;
            g.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            g.Columns.Add(new DataGridViewButtonColumn { Name = "DELETE", HeaderText = "", Text = "X", UseColumnTextForButtonValue = true, Width = 30 });
            string[] names = { "TH_ID", "TH_BiltyDate", "TH_BiltyNo", "TH_VehicleNo", "TH_VehicleType", "TH_FLocation", "TH_TLocation", "TH_TMaterial", "TH_BAGKG", "TH_BAG", "TH_Weight", "TH_KMDIST", "TH_KattRate", "TH_KattAmt", "TH_LoadingRate", "TH_LoadingAmount", "TH_UnLoadingRate", "TH_UnLoadingAmount", "TH_GROSSAMOUNT" };
            string[] heads = { "ID", "DATE", "CHALLAN NO.", "VEHICLE NO.", "VEHICLE TYPE", "FROM", "TO", "MATERIAL", "KG", "BAGS", "WEIGHT", "KM", "RATE", "FREIGHT", "LOAD RATE", "LOADING", "UNLOAD RATE", "UNLOADING", "AMOUNT" };
            for (int i = 0; i < names.Length; i++)
            {
                g.Columns.Add(new DataGridViewTextBoxColumn { Name = names[i], HeaderText = heads[i], Visible = i > 0, Width = 70 });
            }
        }

        // The pop-up look-up lists: the first two columns of the look-up result, picked by row.
        private static void PopUp(DataGridView g)
        {
            g.AllowUserToAddRows = false;
            g.ReadOnly = true;
            g.RowHeadersVisible = false;
            g.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            g.MultiSelect = false;
            g.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            g.BringToFront();
        }

        private void InitializeComponent()
        {
            components = new Container();
            toolTip = new ToolTip(components);
            SuspendLayout();
            gunaTCRACK = new Guna2TabControl { Name = "gunaTCRACK", Location = new Point(0, 0), Size = new Size(1260, 660) };
            tbpPCFRACK = new TabPage { Name = "tbpPCFRACK", Text = "PCF-RACK" };
            tbpSAMITIRACK = new TabPage { Name = "tbpSAMITIRACK", Text = "SAMITI-RACK" };
            tbpIFFCORACK = new TabPage { Name = "tbpIFFCORACK", Text = "IFFCO-RACK" };
            gunaTCRACK.TabPages.AddRange(new[] { tbpPCFRACK, tbpSAMITIRACK, tbpIFFCORACK });
            // PCF-RACK
            Put(tbpPCFRACK, rbtnONENEW = new RadioButton() { Text = "NEW", Checked = true }, "rbtnONENEW", 8, 22, 70, 24);
            Put(tbpPCFRACK, rbtnONEMODIFY = new RadioButton() { Text = "MODIFY" }, "rbtnONEMODIFY", 84, 22, 80, 24);
            Put(tbpPCFRACK, cmbONEFIRM = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDown }, "cmbONEFIRM", 170, 22, 200, 24, "FIRM");
            Put(tbpPCFRACK, txtONEINVOICENO = new TextBox(), "txtONEINVOICENO", 376, 22, 110, 24, "INVOICE NO.");
            Put(tbpPCFRACK, pbONEBILLHELP = new PictureBox() { BorderStyle = BorderStyle.FixedSingle, Cursor = Cursors.Hand }, "pbONEBILLHELP", 492, 22, 40, 24, "FIND");
            Put(tbpPCFRACK, pbONESHOW = new PictureBox() { BorderStyle = BorderStyle.FixedSingle, Cursor = Cursors.Hand }, "pbONESHOW", 538, 22, 40, 24, "SHOW");
            Put(tbpPCFRACK, pbONEPRINT = new PictureBox() { BorderStyle = BorderStyle.FixedSingle, Cursor = Cursors.Hand }, "pbONEPRINT", 584, 22, 40, 24, "PRINT");
            Put(tbpPCFRACK, dateOneBill = new DatePicker(), "dateOneBill", 630, 22, 110, 24, "BILL DATE");
            Put(tbpPCFRACK, txtONEBILLTOID = new TextBox(), "txtONEBILLTOID", 8, 68, 90, 24, "BILL TO");
            Put(tbpPCFRACK, txtONEBILLTONAME = new TextBox(), "txtONEBILLTONAME", 104, 68, 200, 24, "NAME");
            Put(tbpPCFRACK, cmbONEENTRYTYPE = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDown }, "cmbONEENTRYTYPE", 310, 68, 100, 24, "ENTRY TYPE");
            Put(tbpPCFRACK, cmbONETRIPTYPE = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDown }, "cmbONETRIPTYPE", 416, 68, 100, 24, "TRIP TYPE");
            Put(tbpPCFRACK, cmbONETYPE = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDown }, "cmbONETYPE", 522, 68, 90, 24, "TYPE");
            cmbONETYPE.Items.AddRange(GenTypes);
            Put(tbpPCFRACK, cmbONEMONTH = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDown }, "cmbONEMONTH", 618, 68, 100, 24, "MONTH");
            cmbONEMONTH.Items.AddRange(Months);
            Put(tbpPCFRACK, cmbONEYEAR = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDown }, "cmbONEYEAR", 724, 68, 70, 24, "YEAR");
            Put(tbpPCFRACK, txtONEFROM = new TextBox(), "txtONEFROM", 800, 68, 110, 24, "FROM");
            Put(tbpPCFRACK, txtONETO = new TextBox(), "txtONETO", 916, 68, 110, 24, "TO");
            Put(tbpPCFRACK, dateOneBilty = new DatePicker(), "dateOneBilty", 8, 114, 100, 24, "CHALLAN DATE");
            Put(tbpPCFRACK, txtONECHALLANNO = new TextBox(), "txtONECHALLANNO", 114, 114, 90, 24, "CHALLAN NO.");
            Put(tbpPCFRACK, txtONEVEHICLENO = new TextBox(), "txtONEVEHICLENO", 210, 114, 100, 24, "VEHICLE NO.");
            Put(tbpPCFRACK, txtONEVEHICLETYPE = new TextBox(), "txtONEVEHICLETYPE", 316, 114, 80, 24, "VEH. TYPE");
            Put(tbpPCFRACK, txtONEFROMLOCATION = new TextBox(), "txtONEFROMLOCATION", 402, 114, 110, 24, "LOADING POINT");
            Put(tbpPCFRACK, txtONETOLOCATION = new TextBox(), "txtONETOLOCATION", 518, 114, 110, 24, "UNLOADING POINT");
            Put(tbpPCFRACK, txtONEMATERIAL = new TextBox(), "txtONEMATERIAL", 634, 114, 110, 24, "MATERIAL");
            Put(tbpPCFRACK, txtONEBAGKG = new TextBox(), "txtONEBAGKG", 750, 114, 50, 24, "KG/BAG");
            Put(tbpPCFRACK, txtONEBAGS = new TextBox(), "txtONEBAGS", 806, 114, 60, 24, "BAGS");
            Put(tbpPCFRACK, txtONEWEIGHT = new TextBox(), "txtONEWEIGHT", 872, 114, 70, 24, "WEIGHT");
            Put(tbpPCFRACK, txtONEDISTKM = new TextBox(), "txtONEDISTKM", 948, 114, 60, 24, "KM");
            Put(tbpPCFRACK, txtONEPMTFAIR = new TextBox(), "txtONEPMTFAIR", 1014, 114, 70, 24, "RATE");
            Put(tbpPCFRACK, txtONEPMTAMOUNT = new TextBox(), "txtONEPMTAMOUNT", 1090, 114, 90, 24, "FREIGHT");
            Put(tbpPCFRACK, txtONEGAMOUNT = new TextBox(), "txtONEGAMOUNT", 8, 160, 90, 24, "AMOUNT");
            Put(tbpPCFRACK, btnONEADD = new Button() { Text = "ADD" }, "btnONEADD", 104, 160, 60, 24);
            Put(tbpPCFRACK, dgvPCFRACK = new DataGridView(), "dgvPCFRACK", 8, 192, 1230, 300);
            GridColumns(dgvPCFRACK);
            Put(tbpPCFRACK, txtONETOTCHALLAN = new TextBox() { ReadOnly = true }, "txtONETOTCHALLAN", 8, 514, 60, 24, "CHALLANS");
            Put(tbpPCFRACK, txtONETOTBAG = new TextBox() { ReadOnly = true }, "txtONETOTBAG", 74, 514, 80, 24, "BAGS");
            Put(tbpPCFRACK, txtONETOTWEIGHT = new TextBox() { ReadOnly = true }, "txtONETOTWEIGHT", 160, 514, 90, 24, "WEIGHT");
            Put(tbpPCFRACK, txtONETOTRENT = new TextBox() { ReadOnly = true }, "txtONETOTRENT", 256, 514, 100, 24, "FREIGHT");
            Put(tbpPCFRACK, txtONETOTAMOUNT = new TextBox() { ReadOnly = true }, "txtONETOTAMOUNT", 362, 514, 110, 24, "AMOUNT");
            Put(tbpPCFRACK, cmbONEOTHCHGAL = new ComboBox(), "cmbONEOTHCHGAL", 8, 560, 45, 24, "+/-");
            cmbONEOTHCHGAL.Items.AddRange(Signs);
            cmbONEOTHCHGAL.Text = "+";
            Put(tbpPCFRACK, txtONEEXTRALABEL1 = new TextBox(), "txtONEEXTRALABEL1", 59, 560, 60, 24, "%");
            Put(tbpPCFRACK, txtONEOTHCHG = new TextBox() { ReadOnly = true }, "txtONEOTHCHG", 125, 560, 90, 24, "CHARGE");
            Put(tbpPCFRACK, txtONEGROUNDOFF = new TextBox() { ReadOnly = true }, "txtONEGROUNDOFF", 221, 560, 70, 24, "ROUND OFF");
            Put(tbpPCFRACK, txtONEGTOTAL = new TextBox() { ReadOnly = true }, "txtONEGTOTAL", 297, 560, 110, 24, "TOTAL");
            Put(tbpPCFRACK, txtONETDSPER = new TextBox(), "txtONETDSPER", 413, 560, 60, 24, "TDS %");
            Put(tbpPCFRACK, txtONETDSAMT = new TextBox() { ReadOnly = true }, "txtONETDSAMT", 479, 560, 90, 24, "TDS");
            Put(tbpPCFRACK, txtONETROUNDOFF = new TextBox() { ReadOnly = true }, "txtONETROUNDOFF", 575, 560, 70, 24, "ROUND OFF");
            Put(tbpPCFRACK, txtONETAMOUNT = new TextBox() { ReadOnly = true }, "txtONETAMOUNT", 651, 560, 110, 24, "NET AMOUNT");
            Put(tbpPCFRACK, dgvOneBillToList = new DataGridView() { Visible = false }, "dgvOneBillToList", 142, 117, 1077, 460);
            Put(tbpPCFRACK, dgvOneMaterialList = new DataGridView() { Visible = false }, "dgvOneMaterialList", 950, 172, 271, 405);
            PopUp(dgvOneBillToList); PopUp(dgvOneMaterialList);
            // SAMITI-RACK
            Put(tbpSAMITIRACK, rbtnTWONEW = new RadioButton() { Text = "NEW", Checked = true }, "rbtnTWONEW", 8, 22, 70, 24);
            Put(tbpSAMITIRACK, rbtnTWOMODIFY = new RadioButton() { Text = "MODIFY" }, "rbtnTWOMODIFY", 84, 22, 80, 24);
            Put(tbpSAMITIRACK, cmbTWOFIRM = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDown }, "cmbTWOFIRM", 170, 22, 200, 24, "FIRM");
            Put(tbpSAMITIRACK, txtTWOINVOICENO = new TextBox(), "txtTWOINVOICENO", 376, 22, 110, 24, "INVOICE NO.");
            Put(tbpSAMITIRACK, pbTWOBILLHELP = new PictureBox() { BorderStyle = BorderStyle.FixedSingle, Cursor = Cursors.Hand }, "pbTWOBILLHELP", 492, 22, 40, 24, "FIND");
            Put(tbpSAMITIRACK, pbTWOSHOW = new PictureBox() { BorderStyle = BorderStyle.FixedSingle, Cursor = Cursors.Hand }, "pbTWOSHOW", 538, 22, 40, 24, "SHOW");
            Put(tbpSAMITIRACK, pbTWOPRINT = new PictureBox() { BorderStyle = BorderStyle.FixedSingle, Cursor = Cursors.Hand }, "pbTWOPRINT", 584, 22, 40, 24, "PRINT");
            Put(tbpSAMITIRACK, dateTwoBill = new DatePicker(), "dateTwoBill", 630, 22, 110, 24, "BILL DATE");
            Put(tbpSAMITIRACK, txtTWOBILLTOID = new TextBox(), "txtTWOBILLTOID", 8, 68, 90, 24, "BILL TO");
            Put(tbpSAMITIRACK, txtTWOBILLTONAME = new TextBox(), "txtTWOBILLTONAME", 104, 68, 200, 24, "NAME");
            Put(tbpSAMITIRACK, cmbTWOENTRYTYPE = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDown }, "cmbTWOENTRYTYPE", 310, 68, 100, 24, "ENTRY TYPE");
            Put(tbpSAMITIRACK, cmbTWOTRIPTYPE = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDown }, "cmbTWOTRIPTYPE", 416, 68, 100, 24, "TRIP TYPE");
            Put(tbpSAMITIRACK, cmbTWOTYPE = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDown }, "cmbTWOTYPE", 522, 68, 90, 24, "TYPE");
            cmbTWOTYPE.Items.AddRange(GenTypes);
            Put(tbpSAMITIRACK, cmbTWOMONTH = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDown }, "cmbTWOMONTH", 618, 68, 100, 24, "MONTH");
            cmbTWOMONTH.Items.AddRange(Months);
            Put(tbpSAMITIRACK, cmbTWOYEAR = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDown }, "cmbTWOYEAR", 724, 68, 70, 24, "YEAR");
            Put(tbpSAMITIRACK, txtTWOFROM = new TextBox(), "txtTWOFROM", 800, 68, 110, 24, "FROM");
            Put(tbpSAMITIRACK, txtTWOTO = new TextBox(), "txtTWOTO", 916, 68, 110, 24, "TO");
            Put(tbpSAMITIRACK, dateTwoBilty = new DatePicker(), "dateTwoBilty", 8, 114, 100, 24, "CHALLAN DATE");
            Put(tbpSAMITIRACK, txtTWOCHALLANNO = new TextBox(), "txtTWOCHALLANNO", 114, 114, 90, 24, "CHALLAN NO.");
            Put(tbpSAMITIRACK, txtTWOVEHICLENO = new TextBox(), "txtTWOVEHICLENO", 210, 114, 100, 24, "VEHICLE NO.");
            Put(tbpSAMITIRACK, txtTWOVEHICLETYPE = new TextBox(), "txtTWOVEHICLETYPE", 316, 114, 80, 24, "VEH. TYPE");
            Put(tbpSAMITIRACK, txtTWOFROMLOCATION = new TextBox(), "txtTWOFROMLOCATION", 402, 114, 110, 24, "LOADING POINT");
            Put(tbpSAMITIRACK, txtTWOTOLOCATION = new TextBox(), "txtTWOTOLOCATION", 518, 114, 110, 24, "UNLOADING POINT");
            Put(tbpSAMITIRACK, txtTWOMATERIAL = new TextBox(), "txtTWOMATERIAL", 634, 114, 110, 24, "MATERIAL");
            Put(tbpSAMITIRACK, txtTWOBAGKG = new TextBox(), "txtTWOBAGKG", 750, 114, 50, 24, "KG/BAG");
            Put(tbpSAMITIRACK, txtTWOBAGS = new TextBox(), "txtTWOBAGS", 806, 114, 60, 24, "BAGS");
            Put(tbpSAMITIRACK, txtTWOWEIGHT = new TextBox(), "txtTWOWEIGHT", 872, 114, 70, 24, "WEIGHT");
            Put(tbpSAMITIRACK, txtTWODISTKM = new TextBox(), "txtTWODISTKM", 948, 114, 60, 24, "KM");
            Put(tbpSAMITIRACK, txtTWOPMTFAIR = new TextBox(), "txtTWOPMTFAIR", 1014, 114, 70, 24, "RATE");
            Put(tbpSAMITIRACK, txtTWOPMTAMOUNT = new TextBox(), "txtTWOPMTAMOUNT", 1090, 114, 90, 24, "FREIGHT");
            Put(tbpSAMITIRACK, txtTWOLOADINGFAIR = new TextBox(), "txtTWOLOADINGFAIR", 8, 160, 60, 24, "LOAD RATE");
            Put(tbpSAMITIRACK, txtTWOLOADINGAMOUNT = new TextBox(), "txtTWOLOADINGAMOUNT", 74, 160, 80, 24, "LOADING");
            Put(tbpSAMITIRACK, txtTWOUNLOADINGFAIR = new TextBox(), "txtTWOUNLOADINGFAIR", 160, 160, 60, 24, "UNLOAD RATE");
            Put(tbpSAMITIRACK, txtTWOUNLOADINGAMOUNT = new TextBox(), "txtTWOUNLOADINGAMOUNT", 226, 160, 80, 24, "UNLOADING");
            Put(tbpSAMITIRACK, txtTWOGAMOUNT = new TextBox(), "txtTWOGAMOUNT", 312, 160, 90, 24, "AMOUNT");
            Put(tbpSAMITIRACK, btnTWOADD = new Button() { Text = "ADD" }, "btnTWOADD", 408, 160, 60, 24);
            Put(tbpSAMITIRACK, dgvSAMITIRACK = new DataGridView(), "dgvSAMITIRACK", 8, 192, 1230, 300);
            GridColumns(dgvSAMITIRACK);
            Put(tbpSAMITIRACK, txtTWOTOTCHALLAN = new TextBox() { ReadOnly = true }, "txtTWOTOTCHALLAN", 8, 514, 60, 24, "CHALLANS");
            Put(tbpSAMITIRACK, txtTWOTOTBAG = new TextBox() { ReadOnly = true }, "txtTWOTOTBAG", 74, 514, 80, 24, "BAGS");
            Put(tbpSAMITIRACK, txtTWOTOTWEIGHT = new TextBox() { ReadOnly = true }, "txtTWOTOTWEIGHT", 160, 514, 90, 24, "WEIGHT");
            Put(tbpSAMITIRACK, txtTWOTOTRENT = new TextBox() { ReadOnly = true }, "txtTWOTOTRENT", 256, 514, 100, 24, "FREIGHT");
            Put(tbpSAMITIRACK, txtTWOTOTLOADING = new TextBox() { ReadOnly = true }, "txtTWOTOTLOADING", 362, 514, 100, 24, "LOADING");
            Put(tbpSAMITIRACK, txtTWOTOTUNLOADING = new TextBox() { ReadOnly = true }, "txtTWOTOTUNLOADING", 468, 514, 100, 24, "UNLOADING");
            Put(tbpSAMITIRACK, txtTWOTOTAMOUNT = new TextBox() { ReadOnly = true }, "txtTWOTOTAMOUNT", 574, 514, 110, 24, "AMOUNT");
            Put(tbpSAMITIRACK, cmbTWOOTHCHGAL = new ComboBox(), "cmbTWOOTHCHGAL", 8, 560, 45, 24, "+/-");
            cmbTWOOTHCHGAL.Items.AddRange(Signs);
            cmbTWOOTHCHGAL.Text = "+";
            Put(tbpSAMITIRACK, txtTWOEXTRALABEL1 = new TextBox(), "txtTWOEXTRALABEL1", 59, 560, 60, 24, "%");
            Put(tbpSAMITIRACK, txtTWOOTHCHG = new TextBox() { ReadOnly = true }, "txtTWOOTHCHG", 125, 560, 90, 24, "CHARGE");
            Put(tbpSAMITIRACK, txtTWOGROUNDOFF = new TextBox() { ReadOnly = true }, "txtTWOGROUNDOFF", 221, 560, 70, 24, "ROUND OFF");
            Put(tbpSAMITIRACK, txtTWOGTOTAL = new TextBox() { ReadOnly = true }, "txtTWOGTOTAL", 297, 560, 110, 24, "TOTAL");
            Put(tbpSAMITIRACK, txtTWOTDSPER = new TextBox(), "txtTWOTDSPER", 413, 560, 60, 24, "TDS %");
            Put(tbpSAMITIRACK, txtTWOTDSAMT = new TextBox() { ReadOnly = true }, "txtTWOTDSAMT", 479, 560, 90, 24, "TDS");
            Put(tbpSAMITIRACK, txtTWOTROUNDOFF = new TextBox() { ReadOnly = true }, "txtTWOTROUNDOFF", 575, 560, 70, 24, "ROUND OFF");
            Put(tbpSAMITIRACK, txtTWOTAMOUNT = new TextBox() { ReadOnly = true }, "txtTWOTAMOUNT", 651, 560, 110, 24, "NET AMOUNT");
            Put(tbpSAMITIRACK, dgvTwoBillToList = new DataGridView() { Visible = false }, "dgvTwoBillToList", 142, 117, 1077, 460);
            Put(tbpSAMITIRACK, dgvTwoMaterialList = new DataGridView() { Visible = false }, "dgvTwoMaterialList", 950, 172, 271, 405);
            PopUp(dgvTwoBillToList); PopUp(dgvTwoMaterialList);
            // IFFCO-RACK
            Put(tbpIFFCORACK, rbtnTHREENEW = new RadioButton() { Text = "NEW", Checked = true }, "rbtnTHREENEW", 8, 22, 70, 24);
            Put(tbpIFFCORACK, rbtnTHREEMODIFY = new RadioButton() { Text = "MODIFY" }, "rbtnTHREEMODIFY", 84, 22, 80, 24);
            Put(tbpIFFCORACK, cmbTHREEFIRM = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDown }, "cmbTHREEFIRM", 170, 22, 200, 24, "FIRM");
            Put(tbpIFFCORACK, txtTHREEINVOICENO = new TextBox(), "txtTHREEINVOICENO", 376, 22, 110, 24, "INVOICE NO.");
            Put(tbpIFFCORACK, pbTHREEBILLHELP = new PictureBox() { BorderStyle = BorderStyle.FixedSingle, Cursor = Cursors.Hand }, "pbTHREEBILLHELP", 492, 22, 40, 24, "FIND");
            Put(tbpIFFCORACK, pbTHREESHOW = new PictureBox() { BorderStyle = BorderStyle.FixedSingle, Cursor = Cursors.Hand }, "pbTHREESHOW", 538, 22, 40, 24, "SHOW");
            Put(tbpIFFCORACK, pbTHREEPRINT = new PictureBox() { BorderStyle = BorderStyle.FixedSingle, Cursor = Cursors.Hand }, "pbTHREEPRINT", 584, 22, 40, 24, "PRINT");
            Put(tbpIFFCORACK, dateThreeBill = new DatePicker(), "dateThreeBill", 630, 22, 110, 24, "BILL DATE");
            Put(tbpIFFCORACK, txtTHREEBILLTOID = new TextBox(), "txtTHREEBILLTOID", 8, 68, 90, 24, "BILL TO");
            Put(tbpIFFCORACK, txtTHREEBILLTONAME = new TextBox(), "txtTHREEBILLTONAME", 104, 68, 200, 24, "NAME");
            Put(tbpIFFCORACK, cmbTHREEENTRYTYPE = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDown }, "cmbTHREEENTRYTYPE", 310, 68, 100, 24, "ENTRY TYPE");
            Put(tbpIFFCORACK, cmbTHREETRIPTYPE = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDown }, "cmbTHREETRIPTYPE", 416, 68, 100, 24, "TRIP TYPE");
            Put(tbpIFFCORACK, cmbTHREETYPE = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDown }, "cmbTHREETYPE", 522, 68, 90, 24, "TYPE");
            cmbTHREETYPE.Items.AddRange(GenTypes);
            Put(tbpIFFCORACK, cmbTHREEMONTH = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDown }, "cmbTHREEMONTH", 618, 68, 100, 24, "MONTH");
            cmbTHREEMONTH.Items.AddRange(Months);
            Put(tbpIFFCORACK, cmbTHREEYEAR = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDown }, "cmbTHREEYEAR", 724, 68, 70, 24, "YEAR");
            Put(tbpIFFCORACK, txtTHREEFROM = new TextBox(), "txtTHREEFROM", 800, 68, 110, 24, "FROM");
            Put(tbpIFFCORACK, txtTHREETO = new TextBox(), "txtTHREETO", 916, 68, 110, 24, "TO");
            Put(tbpIFFCORACK, dateTHREEFROMWP = new DatePicker(), "dateTHREEFROMWP", 1032, 68, 100, 24, "FROM WP");
            Put(tbpIFFCORACK, dateTHREETOWP = new DatePicker(), "dateTHREETOWP", 1138, 68, 100, 24, "TO WP");
            Put(tbpIFFCORACK, dateThreeBilty = new DatePicker(), "dateThreeBilty", 8, 114, 100, 24, "CHALLAN DATE");
            Put(tbpIFFCORACK, txtTHREECHALLANNO = new TextBox(), "txtTHREECHALLANNO", 114, 114, 90, 24, "CHALLAN NO.");
            Put(tbpIFFCORACK, txtTHREEVEHICLENO = new TextBox(), "txtTHREEVEHICLENO", 210, 114, 100, 24, "VEHICLE NO.");
            Put(tbpIFFCORACK, txtTHREEVEHICLETYPE = new TextBox(), "txtTHREEVEHICLETYPE", 316, 114, 80, 24, "VEH. TYPE");
            Put(tbpIFFCORACK, txtTHREEFROMLOCATION = new TextBox(), "txtTHREEFROMLOCATION", 402, 114, 110, 24, "LOADING POINT");
            Put(tbpIFFCORACK, txtTHREETOLOCATION = new TextBox(), "txtTHREETOLOCATION", 518, 114, 110, 24, "UNLOADING POINT");
            Put(tbpIFFCORACK, txtTHREEMATERIAL = new TextBox(), "txtTHREEMATERIAL", 634, 114, 110, 24, "MATERIAL");
            Put(tbpIFFCORACK, txtTHREEBAGKG = new TextBox(), "txtTHREEBAGKG", 750, 114, 50, 24, "KG/BAG");
            Put(tbpIFFCORACK, txtTHREEBAGS = new TextBox(), "txtTHREEBAGS", 806, 114, 60, 24, "BAGS");
            Put(tbpIFFCORACK, txtTHREEWEIGHT = new TextBox(), "txtTHREEWEIGHT", 872, 114, 70, 24, "WEIGHT");
            Put(tbpIFFCORACK, txtTHREEDISTKM = new TextBox(), "txtTHREEDISTKM", 948, 114, 60, 24, "KM");
            Put(tbpIFFCORACK, txtTHREEPMTFAIR = new TextBox(), "txtTHREEPMTFAIR", 1014, 114, 70, 24, "RATE");
            Put(tbpIFFCORACK, txtTHREEPMTAMOUNT = new TextBox(), "txtTHREEPMTAMOUNT", 1090, 114, 90, 24, "FREIGHT");
            Put(tbpIFFCORACK, txtTHREEGAMOUNT = new TextBox(), "txtTHREEGAMOUNT", 8, 160, 90, 24, "AMOUNT");
            Put(tbpIFFCORACK, btnTHREEADD = new Button() { Text = "ADD" }, "btnTHREEADD", 104, 160, 60, 24);
            Put(tbpIFFCORACK, dgvIFFCORACK = new DataGridView(), "dgvIFFCORACK", 8, 192, 1230, 300);
            GridColumns(dgvIFFCORACK);
            Put(tbpIFFCORACK, txtTHREETOTCHALLAN = new TextBox() { ReadOnly = true }, "txtTHREETOTCHALLAN", 8, 514, 60, 24, "CHALLANS");
            Put(tbpIFFCORACK, txtTHREETOTBAG = new TextBox() { ReadOnly = true }, "txtTHREETOTBAG", 74, 514, 80, 24, "BAGS");
            Put(tbpIFFCORACK, txtTHREETOTWEIGHT = new TextBox() { ReadOnly = true }, "txtTHREETOTWEIGHT", 160, 514, 90, 24, "WEIGHT");
            Put(tbpIFFCORACK, txtTHREETOTRENT = new TextBox() { ReadOnly = true }, "txtTHREETOTRENT", 256, 514, 100, 24, "FREIGHT");
            Put(tbpIFFCORACK, txtTHREETOTAMOUNT = new TextBox() { ReadOnly = true }, "txtTHREETOTAMOUNT", 362, 514, 110, 24, "AMOUNT");
            Put(tbpIFFCORACK, cmbTHREEOTHCHGAL = new ComboBox(), "cmbTHREEOTHCHGAL", 8, 560, 45, 24, "+/-");
            cmbTHREEOTHCHGAL.Items.AddRange(Signs);
            cmbTHREEOTHCHGAL.Text = "+";
            Put(tbpIFFCORACK, txtTHREEEXTRALABEL1 = new TextBox(), "txtTHREEEXTRALABEL1", 59, 560, 60, 24, "%");
            Put(tbpIFFCORACK, txtTHREEOTHCHG = new TextBox() { ReadOnly = true }, "txtTHREEOTHCHG", 125, 560, 90, 24, "CHARGE");
            Put(tbpIFFCORACK, txtTHREEGROUNDOFF = new TextBox() { ReadOnly = true }, "txtTHREEGROUNDOFF", 221, 560, 70, 24, "ROUND OFF");
            Put(tbpIFFCORACK, txtTHREEGTOTAL = new TextBox() { ReadOnly = true }, "txtTHREEGTOTAL", 297, 560, 110, 24, "TOTAL");
            Put(tbpIFFCORACK, txtTHREETDSPER = new TextBox(), "txtTHREETDSPER", 413, 560, 60, 24, "TDS %");
            Put(tbpIFFCORACK, txtTHREETDSAMT = new TextBox() { ReadOnly = true }, "txtTHREETDSAMT", 479, 560, 90, 24, "TDS");
            Put(tbpIFFCORACK, txtTHREETROUNDOFF = new TextBox() { ReadOnly = true }, "txtTHREETROUNDOFF", 575, 560, 70, 24, "ROUND OFF");
            Put(tbpIFFCORACK, txtTHREETAMOUNT = new TextBox() { ReadOnly = true }, "txtTHREETAMOUNT", 651, 560, 110, 24, "NET AMOUNT");
            Put(tbpIFFCORACK, dgvThreeBillToList = new DataGridView() { Visible = false }, "dgvThreeBillToList", 142, 117, 1077, 460);
            Put(tbpIFFCORACK, dgvThreeMaterialList = new DataGridView() { Visible = false }, "dgvThreeMaterialList", 950, 172, 271, 405);
            PopUp(dgvThreeBillToList); PopUp(dgvThreeMaterialList);
            btnSAVE = new Button { Name = "btnSAVE", Text = "SAVE", Location = new Point(1160, 665), Size = new Size(90, 30) };
            Controls.Add(gunaTCRACK);
            Controls.Add(btnSAVE);
            this.KeyDown += GENERATEBILLRACK_KeyDown;
            this.Load += GENERATEBILLRACK_Load;
            btnONEADD.Click += btnONEADD_Click;
            btnSAVE.Click += btnSAVE_Click;
            btnTHREEADD.Click += btnTHREEADD_Click;
            btnTWOADD.Click += btnTWOADD_Click;
            cmbONEENTRYTYPE.KeyPress += cmbONEENTRYTYPE_KeyPress;
            cmbONEENTRYTYPE.TextChanged += cmbONEENTRYTYPE_TextChanged;
            cmbONEFIRM.KeyDown += cmbONEFIRM_KeyDown;
            cmbONEFIRM.KeyPress += cmbONEFIRM_KeyPress;
            cmbONEFIRM.TextChanged += cmbONEFIRM_TextChanged;
            cmbONEOTHCHGAL.KeyDown += cmbONEOTHCHGAL_KeyDown;
            cmbONEOTHCHGAL.KeyPress += cmbONEOTHCHGAL_KeyPress;
            cmbONEOTHCHGAL.TextChanged += cmbONEOTHCHGAL_TextChanged;
            cmbONETRIPTYPE.KeyDown += cmbONETRIPTYPE_KeyDown;
            cmbONETRIPTYPE.KeyPress += cmbONETRIPTYPE_KeyPress;
            cmbONETRIPTYPE.TextChanged += cmbONETRIPTYPE_TextChanged;
            cmbONETYPE.KeyDown += cmbONETYPE_KeyDown;
            cmbONETYPE.KeyPress += cmbONETYPE_KeyPress;
            cmbONEYEAR.KeyDown += cmbONEYEAR_KeyDown;
            cmbONEYEAR.KeyPress += cmbONEYEAR_KeyPress;
            cmbTHREEENTRYTYPE.KeyPress += cmbTHREEENTRYTYPE_KeyPress;
            cmbTHREEENTRYTYPE.TextChanged += cmbTHREEENTRYTYPE_TextChanged;
            cmbTHREEFIRM.KeyDown += cmbTHREEFIRM_KeyDown;
            cmbTHREEFIRM.KeyPress += cmbTHREEFIRM_KeyPress;
            cmbTHREEFIRM.TextChanged += cmbTHREEFIRM_TextChanged;
            cmbTHREEOTHCHGAL.KeyDown += cmbTHREEOTHCHGAL_KeyDown;
            cmbTHREEOTHCHGAL.KeyPress += cmbTHREEOTHCHGAL_KeyPress;
            cmbTHREEOTHCHGAL.TextChanged += cmbTHREEOTHCHGAL_TextChanged;
            cmbTHREETRIPTYPE.KeyDown += cmbTHREETRIPTYPE_KeyDown;
            cmbTHREETRIPTYPE.KeyPress += cmbTHREETRIPTYPE_KeyPress;
            cmbTHREETRIPTYPE.TextChanged += cmbTHREETRIPTYPE_TextChanged;
            cmbTHREETYPE.KeyDown += cmbTHREETYPE_KeyDown;
            cmbTHREETYPE.KeyPress += cmbTHREETYPE_KeyPress;
            cmbTHREETYPE.TextChanged += cmbTHREETYPE_TextChanged;
            cmbTHREEYEAR.KeyDown += cmbTHREEYEAR_KeyDown;
            cmbTHREEYEAR.KeyPress += cmbTHREEYEAR_KeyPress;
            cmbTWOENTRYTYPE.KeyPress += cmbTWOENTRYTYPE_KeyPress;
            cmbTWOENTRYTYPE.TextChanged += cmbTWOENTRYTYPE_TextChanged;
            cmbTWOFIRM.KeyDown += cmbTWOFIRM_KeyDown;
            cmbTWOFIRM.KeyPress += cmbTWOFIRM_KeyPress;
            cmbTWOFIRM.TextChanged += cmbTWOFIRM_TextChanged;
            cmbTWOOTHCHGAL.KeyDown += cmbTWOOTHCHGAL_KeyDown;
            cmbTWOOTHCHGAL.KeyPress += cmbTWOOTHCHGAL_KeyPress;
            cmbTWOOTHCHGAL.TextChanged += cmbTWOOTHCHGAL_TextChanged;
            cmbTWOTRIPTYPE.KeyDown += cmbTWOTRIPTYPE_KeyDown;
            cmbTWOTRIPTYPE.KeyPress += cmbTWOTRIPTYPE_KeyPress;
            cmbTWOTRIPTYPE.TextChanged += cmbTWOTRIPTYPE_TextChanged;
            cmbTWOTYPE.KeyDown += cmbTWOTYPE_KeyDown;
            cmbTWOTYPE.KeyPress += cmbTWOTYPE_KeyPress;
            cmbTWOTYPE.TextChanged += cmbTWOTYPE_TextChanged;
            cmbTWOYEAR.KeyDown += cmbTWOYEAR_KeyDown;
            cmbTWOYEAR.KeyPress += cmbTWOYEAR_KeyPress;
            dgvIFFCORACK.CellContentClick += dgvIFFCORACK_CellContentClick;
            dgvOneBillToList.DataBindingComplete += dgvOneBillToList_DataBindingComplete;
            dgvOneBillToList.KeyDown += dgvOneBillToList_KeyDown;
            dgvOneMaterialList.DataBindingComplete += dgvOneMaterialList_DataBindingComplete;
            dgvOneMaterialList.KeyDown += dgvOneMaterialList_KeyDown;
            dgvPCFRACK.CellContentClick += dgvPCFRACK_CellContentClick;
            dgvPCFRACK.CellDoubleClick += dgvPCFRACK_CellDoubleClick;
            dgvPCFRACK.DataBindingComplete += dgvPCFRACK_DataBindingComplete;
            dgvSAMITIRACK.CellContentClick += dgvSAMITIRACK_CellContentClick;
            dgvSAMITIRACK.CellDoubleClick += dgvSAMITIRACK_CellDoubleClick;
            dgvSAMITIRACK.DataBindingComplete += dgvSAMITIRACK_DataBindingComplete;
            dgvTwoBillToList.DataBindingComplete += dgvTwoBillToList_DataBindingComplete;
            dgvTwoBillToList.KeyDown += dgvTwoBillToList_KeyDown;
            dgvTwoMaterialList.DataBindingComplete += dgvTwoMaterialList_DataBindingComplete;
            dgvTwoMaterialList.KeyDown += dgvTwoMaterialList_KeyDown;
            gunaTCRACK.SelectedIndexChanged += gunaTCRACK_SelectedIndexChanged;
            pbONEBILLHELP.Click += pbONEBILLHELP_Click;
            pbONEPRINT.Click += pbONEPRINT_Click;
            pbONESHOW.Click += pbONESHOW_Click;
            pbTHREEBILLHELP.Click += pbTHREEBILLHELP_Click;
            pbTHREEPRINT.Click += pbTHREEPRINT_Click;
            pbTHREESHOW.Click += pbTHREESHOW_Click;
            pbTWOBILLHELP.Click += pbTWOBILLHELP_Click;
            pbTWOPRINT.Click += pbTWOPRINT_Click;
            pbTWOSHOW.Click += pbTWOSHOW_Click;
            rbtnONEMODIFY.CheckedChanged += rbtnONEMODIFY_CheckedChanged;
            rbtnONENEW.CheckedChanged += rbtnONENEW_CheckedChanged;
            rbtnTHREEMODIFY.CheckedChanged += rbtnTHREEMODIFY_CheckedChanged;
            rbtnTHREENEW.CheckedChanged += rbtnTHREENEW_CheckedChanged;
            rbtnTWOMODIFY.CheckedChanged += rbtnTWOMODIFY_CheckedChanged;
            rbtnTWONEW.CheckedChanged += rbtnTWONEW_CheckedChanged;
            txtONEBAGKG.KeyPress += txtONEBAGKG_KeyPress;
            txtONEBAGKG.TextChanged += txtONEBAGKG_TextChanged;
            txtONEBAGS.KeyPress += txtONEBAGS_KeyPress;
            txtONEBAGS.TextChanged += txtONEBAGS_TextChanged;
            txtONEBILLTOID.KeyDown += txtONEBILLTOID_KeyDown;
            txtONEBILLTOID.KeyPress += txtONEBILLTOID_KeyPress;
            txtONEBILLTOID.KeyUp += txtONEBILLTOID_KeyUp;
            txtONEBILLTOID.Leave += txtONEBILLTOID_Leave;
            txtONEBILLTOID.PreviewKeyDown += txtONEBILLTOID_PreviewKeyDown;
            txtONECHALLANNO.KeyPress += txtONECHALLANNO_KeyPress;
            txtONECHALLANNO.Leave += txtONECHALLANNO_Leave;
            txtONEDISTKM.KeyPress += txtONEDISTKM_KeyPress;
            txtONEDISTKM.TextChanged += txtONEDISTKM_TextChanged;
            txtONEEXTRALABEL1.KeyPress += txtONEEXTRALABEL1_KeyPress;
            txtONEEXTRALABEL1.TextChanged += txtONEEXTRALABEL1_TextChanged;
            txtONEMATERIAL.KeyDown += txtONEMATERIAL_KeyDown;
            txtONEMATERIAL.KeyPress += txtONEMATERIAL_KeyPress;
            txtONEMATERIAL.KeyUp += txtONEMATERIAL_KeyUp;
            txtONEMATERIAL.Leave += txtONEMATERIAL_Leave;
            txtONEMATERIAL.PreviewKeyDown += txtONEMATERIAL_PreviewKeyDown;
            txtONEPMTFAIR.KeyPress += txtONEPMTFAIR_KeyPress;
            txtONEPMTFAIR.Leave += txtONEPMTFAIR_Leave;
            txtONEPMTFAIR.TextChanged += txtONEPMTFAIR_TextChanged;
            txtONETDSPER.KeyPress += txtONETDSPER_KeyPress;
            txtONETDSPER.TextChanged += txtONETDSPER_TextChanged;
            txtONEWEIGHT.KeyPress += txtONEWEIGHT_KeyPress;
            txtONEWEIGHT.TextChanged += txtONEWEIGHT_TextChanged;
            txtTHREEBAGKG.KeyPress += txtTHREEBAGKG_KeyPress;
            txtTHREEBAGKG.TextChanged += txtTHREEBAGKG_TextChanged;
            txtTHREEBAGS.KeyPress += txtTHREEBAGS_KeyPress;
            txtTHREEBAGS.TextChanged += txtTHREEBAGS_TextChanged;
            txtTHREECHALLANNO.KeyPress += txtTHREECHALLANNO_KeyPress;
            txtTHREECHALLANNO.Leave += txtTHREECHALLANNO_Leave;
            txtTHREEDISTKM.KeyPress += txtTHREEDISTKM_KeyPress;
            txtTHREEDISTKM.TextChanged += txtTHREEDISTKM_TextChanged;
            txtTHREEEXTRALABEL1.KeyPress += txtTHREEEXTRALABEL1_KeyPress;
            txtTHREEEXTRALABEL1.TextChanged += txtTHREEEXTRALABEL1_TextChanged;
            txtTHREEPMTFAIR.KeyPress += txtTHREEPMTFAIR_KeyPress;
            txtTHREEPMTFAIR.Leave += txtTHREEPMTFAIR_Leave;
            txtTHREEPMTFAIR.TextChanged += txtTHREEPMTFAIR_TextChanged;
            txtTHREETDSPER.KeyPress += txtTHREETDSPER_KeyPress;
            txtTHREETDSPER.TextChanged += txtTHREETDSPER_TextChanged;
            txtTHREEWEIGHT.KeyPress += txtTHREEWEIGHT_KeyPress;
            txtTHREEWEIGHT.Leave += txtTHREEWEIGHT_Leave;
            txtTHREEWEIGHT.TextChanged += txtTHREEWEIGHT_TextChanged;
            txtTWOBAGKG.KeyPress += txtTWOBAGKG_KeyPress;
            txtTWOBAGKG.TextChanged += txtTWOBAGKG_TextChanged;
            txtTWOBAGS.KeyPress += txtTWOBAGS_KeyPress;
            txtTWOBAGS.TextChanged += txtTWOBAGS_TextChanged;
            txtTWOBILLTOID.KeyDown += txtTWOBILLTOID_KeyDown;
            txtTWOBILLTOID.KeyPress += txtTWOBILLTOID_KeyPress;
            txtTWOBILLTOID.KeyUp += txtTWOBILLTOID_KeyUp;
            txtTWOBILLTOID.Leave += txtTWOBILLTOID_Leave;
            txtTWOBILLTOID.PreviewKeyDown += txtTWOBILLTOID_PreviewKeyDown;
            txtTWOCHALLANNO.KeyPress += txtTWOCHALLANNO_KeyPress;
            txtTWOCHALLANNO.Leave += txtTWOCHALLANNO_Leave;
            txtTWODISTKM.KeyPress += txtTWODISTKM_KeyPress;
            txtTWODISTKM.TextChanged += txtTWODISTKM_TextChanged;
            txtTWOEXTRALABEL1.KeyPress += txtTWOEXTRALABEL1_KeyPress;
            txtTWOEXTRALABEL1.TextChanged += txtTWOEXTRALABEL1_TextChanged;
            txtTWOLOADINGFAIR.KeyPress += txtTWOLOADINGFAIR_KeyPress;
            txtTWOLOADINGFAIR.Leave += txtTWOLOADINGFAIR_Leave;
            txtTWOLOADINGFAIR.TextChanged += txtTWOLOADINGFAIR_TextChanged;
            txtTWOMATERIAL.KeyDown += txtTWOMATERIAL_KeyDown;
            txtTWOMATERIAL.KeyPress += txtTWOMATERIAL_KeyPress;
            txtTWOMATERIAL.KeyUp += txtTWOMATERIAL_KeyUp;
            txtTWOMATERIAL.Leave += txtTWOMATERIAL_Leave;
            txtTWOMATERIAL.PreviewKeyDown += txtTWOMATERIAL_PreviewKeyDown;
            txtTWOPMTFAIR.KeyPress += txtTWOPMTFAIR_KeyPress;
            txtTWOPMTFAIR.Leave += txtTWOPMTFAIR_Leave;
            txtTWOPMTFAIR.TextChanged += txtTWOPMTFAIR_TextChanged;
            txtTWOTDSPER.KeyPress += txtTWOTDSPER_KeyPress;
            txtTWOTDSPER.TextChanged += txtTWOTDSPER_TextChanged;
            txtTWOUNLOADINGFAIR.KeyPress += txtTWOUNLOADINGFAIR_KeyPress;
            txtTWOUNLOADINGFAIR.Leave += txtTWOUNLOADINGFAIR_Leave;
            txtTWOUNLOADINGFAIR.TextChanged += txtTWOUNLOADINGFAIR_TextChanged;
            txtTWOWEIGHT.KeyPress += txtTWOWEIGHT_KeyPress;
            txtTWOWEIGHT.TextChanged += txtTWOWEIGHT_TextChanged;
            ClientSize = new Size(1262, 702);
            KeyPreview = true;
            Name = "GENERATEBILLRACK";
            Text = "GENERATE BILL (RACK)";
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}
