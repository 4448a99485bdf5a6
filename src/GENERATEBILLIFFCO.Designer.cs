using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Guna.UI2.WinForms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLIFFCO : Form
    {
        private ComboBox cmbONEMONTH, cmbONEYEAR, cmbONEOTHCHGAL, cmbTWOMONTH, cmbTWOYEAR, cmbTWOOTHCHGAL;
        private DateTimePicker dateONEFROMWP, dateONETOWP, dateTWOFROMWP, dateTWOTOWP;
        private TextBox txtONEPATH, txtONETOTCHALLAN, txtONETOTBAG, txtONETOTWEIGHT, txtONETOTRENT, txtONETOTAMOUNT;
        private TextBox txtTWOMATERIAL, txtTWOBAGKG, txtTWOWEIGHT, txtTWOPMTFAIR, txtTWOPMTAMOUNT, txtTWOGAMOUNT;
        private TextBox txtTWOTOTCHALLAN, txtTWOTOTBAG, txtTWOTOTWEIGHT, txtTWOTOTRENT, txtTWOTOTAMOUNT;
        private Button btnSAVE, btnDELETE, btnRESET, btnCLOSE, btnONEBROWSE, btnONEIMPORT, btnONEREMOVEALL, btnTWOADD;
        private PictureBox pbONEBILLHELP, pbONESHOW, pbONEPRINT, pbTWOBILLHELP, pbTWOSHOW, pbTWOPRINT;

        private static readonly object[] Months = { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };
        private static readonly object[] GenTypes = { "TRIP", "RR TRIP" };
        private static readonly object[] Signs = { "+", "-" };

        private int tabIndex;

        // Places a control, with its caption in small type just above it.
        private T Put<T>(Control parent, T c, string name, int x, int y, int w, string caption = null, int h = 24) where T : Control
        {
            c.Name = name;
            c.Location = new Point(x, y);
            c.Size = new Size(w, h);
            c.TabIndex = tabIndex++;
            parent.Controls.Add(c);
            if (caption != null)
            {
                parent.Controls.Add(new Label { Text = caption, AutoSize = true, Location = new Point(x, y - 15), Font = new Font(Font.FontFamily, 7.5F) });
            }
            return c;
        }

        private static DateTimePicker Date() => new DatePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "dd/MM/yyyy" };


        private static PictureBox Pic() => new PictureBox { BorderStyle = BorderStyle.FixedSingle, Cursor = Cursors.Hand };

        // A bill grid: column 0 removes the line, columns 1 on hold the named fields in the order the code reads them.
        private static void Lines(DataGridView g, string[] names, string[] heads)
        {
            g.AllowUserToAddRows = false;
            g.AllowUserToDeleteRows = false;
            g.ReadOnly = true;
            g.RowHeadersVisible = false;
            g.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            g.Columns.Add(new DataGridViewButtonColumn { Name = "REMOVE", HeaderText = "", Text = "X", UseColumnTextForButtonValue = true, Width = 30 });
            for (int i = 0; i < names.Length; i++)
            {
                g.Columns.Add(new DataGridViewTextBoxColumn { Name = names[i], HeaderText = heads[i], Visible = i > 0, Width = 75 });
            }
        }

        // A look-up list, hidden until its text box has text.
        private static void PopUp(DataGridView g)
        {
            g.AllowUserToAddRows = false;
            g.ReadOnly = true;
            g.RowHeadersVisible = false;
            g.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            g.MultiSelect = false;
            g.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            g.Visible = false;
            g.BringToFront();
        }

        // The bill header, the same on both tabs.
        private void Header(TabPage p, string n, out RadioButton rnew, out RadioButton rmodify, out ComboBox firm, out TextBox invoice,
            out PictureBox help, out PictureBox show, out PictureBox print, out DateTimePicker bill, out TextBox billtoid, out TextBox billtoname,
            out ComboBox entrytype, out ComboBox triptype, out ComboBox type, out ComboBox month, out ComboBox year, out DateTimePicker fromwp, out DateTimePicker towp)
        {
            rnew = Put(p, new RadioButton { Text = "NEW", Checked = true }, "rbtn" + n + "NEW", 8, 22, 70);
            rmodify = Put(p, new RadioButton { Text = "MODIFY" }, "rbtn" + n + "MODIFY", 84, 22, 80);
            firm = Put(p, new ComboBox(), "cmb" + n + "FIRM", 170, 22, 230, "FIRM");
            invoice = Put(p, new TextBox(), "txt" + n + "INVOICENO", 406, 22, 120, "INVOICE NO.");
            help = Put(p, Pic(), "pb" + n + "BILLHELP", 532, 22, 36, "FIND");
            show = Put(p, Pic(), "pb" + n + "SHOW", 574, 22, 36, "SHOW");
            print = Put(p, Pic(), "pb" + n + "PRINT", 616, 22, 36, "PRINT");
            bill = Put(p, Date(), "date" + n + "Bill", 658, 22, 120, "BILL DATE");
            billtoid = Put(p, new TextBox(), "txt" + n + "BILLTOID", 8, 60, 100, "BILL TO");
            billtoname = Put(p, new TextBox { ReadOnly = true }, "txt" + n + "BILLTONAME", 114, 60, 260, "NAME");
            entrytype = Put(p, new ComboBox(), "cmb" + n + "ENTRYTYPE", 380, 60, 120, "ENTRY TYPE");
            triptype = Put(p, new ComboBox(), "cmb" + n + "TRIPTYPE", 506, 60, 120, "TRIP TYPE");
            type = Put(p, new ComboBox(), "cmb" + n + "TYPE", 632, 60, 100, "TYPE");
            type.Items.AddRange(GenTypes);
            month = Put(p, new ComboBox(), "cmb" + n + "MONTH", 738, 60, 110, "MONTH");
            month.Items.AddRange(Months);
            year = Put(p, new ComboBox(), "cmb" + n + "YEAR", 854, 60, 80, "YEAR");
            fromwp = Put(p, Date(), "date" + n + "FROMWP", 940, 60, 120, "FROM W.P.");
            towp = Put(p, Date(), "date" + n + "TOWP", 1066, 60, 120, "TO W.P.");
        }

        // The totals, other charge and TDS boxes under a bill grid.
        private void Totals(TabPage p, string n, out TextBox challans, out TextBox bags, out TextBox weight, out TextBox rent, out TextBox amount,
            out ComboBox sign, out TextBox percent, out TextBox charge, out TextBox groundoff, out TextBox gtotal,
            out TextBox tdsper, out TextBox tdsamt, out TextBox troundoff, out TextBox tamount)
        {
            challans = Put(p, new TextBox { ReadOnly = true }, "txt" + n + "TOTCHALLAN", 8, 476, 100, "CHALLANS");
            bags = Put(p, new TextBox { ReadOnly = true }, "txt" + n + "TOTBAG", 114, 476, 100, "BAGS");
            weight = Put(p, new TextBox { ReadOnly = true }, "txt" + n + "TOTWEIGHT", 220, 476, 100, "WEIGHT");
            rent = Put(p, new TextBox { ReadOnly = true }, "txt" + n + "TOTRENT", 326, 476, 100, "FREIGHT");
            amount = Put(p, new TextBox { ReadOnly = true }, "txt" + n + "TOTAMOUNT", 432, 476, 120, "AMOUNT");
            sign = Put(p, new ComboBox(), "cmb" + n + "OTHCHGAL", 8, 514, 50, "+/-");
            sign.Items.AddRange(Signs);
            percent = Put(p, new TextBox(), "txt" + n + "EXTRALABEL1", 64, 514, 70, "CHARGE %");
            charge = Put(p, new TextBox { ReadOnly = true }, "txt" + n + "OTHCHG", 140, 514, 100, "CHARGE");
            groundoff = Put(p, new TextBox { ReadOnly = true }, "txt" + n + "GROUNDOFF", 246, 514, 80, "ROUND OFF");
            gtotal = Put(p, new TextBox { ReadOnly = true }, "txt" + n + "GTOTAL", 332, 514, 120, "TOTAL");
            tdsper = Put(p, new TextBox(), "txt" + n + "TDSPER", 458, 514, 70, "TDS %");
            tdsamt = Put(p, new TextBox { ReadOnly = true }, "txt" + n + "TDSAMT", 534, 514, 100, "TDS");
            troundoff = Put(p, new TextBox { ReadOnly = true }, "txt" + n + "TROUNDOFF", 640, 514, 80, "ROUND OFF");
            tamount = Put(p, new TextBox { ReadOnly = true }, "txt" + n + "TAMOUNT", 726, 514, 120, "NET AMOUNT");
        }

        private void InitializeComponent()
        {
            components = new Container();
            toolTip = new ToolTip(components);
            SuspendLayout();
            gunaTCIFFCO = new Guna2TabControl { Name = "gunaTCIFFCO", Location = new Point(0, 0), Size = new Size(1260, 580), TabIndex = tabIndex++ };
            tbpIFFCO = new TabPage { Name = "tbpIFFCO", Text = "IFFCO-SOCIETY" };
            tbpIFFCOCASH = new TabPage { Name = "tbpIFFCOCASH", Text = "IFFCO-CASH" };
            gunaTCIFFCO.TabPages.AddRange(new[] { tbpIFFCO, tbpIFFCOCASH });
            Controls.Add(gunaTCIFFCO);
            // IFFCO-SOCIETY: challan lines imported from an Excel file
            Header(tbpIFFCO, "ONE", out rbtnONENEW, out rbtnONEMODIFY, out cmbONEFIRM, out txtONEINVOICENO, out pbONEBILLHELP, out pbONESHOW, out pbONEPRINT,
                out dateOneBill, out txtONEBILLTOID, out txtONEBILLTONAME, out cmbONEENTRYTYPE, out cmbONETRIPTYPE, out cmbONETYPE, out cmbONEMONTH, out cmbONEYEAR,
                out dateONEFROMWP, out dateONETOWP);
            dateOneBill.Name = "dateOneBill";
            txtONEFROM = Put(tbpIFFCO, new TextBox(), "txtONEFROM", 8, 98, 250, "FROM");
            txtONETO = Put(tbpIFFCO, new TextBox(), "txtONETO", 264, 98, 250, "TO");
            txtONEPATH = Put(tbpIFFCO, new TextBox { ReadOnly = true }, "txtONEPATH", 8, 136, 506, "EXCEL FILE");
            btnONEBROWSE = Put(tbpIFFCO, new Button { Text = "BROWSE" }, "btnONEBROWSE", 520, 135, 90, null, 26);
            btnONEIMPORT = Put(tbpIFFCO, new Button { Text = "IMPORT" }, "btnONEIMPORT", 616, 135, 90, null, 26);
            btnONEREMOVEALL = Put(tbpIFFCO, new Button { Text = "REMOVE ALL" }, "btnONEREMOVEALL", 712, 135, 110, null, 26);
            dgvIFFCOPCF = Put(tbpIFFCO, new DataGridView(), "dgvIFFCOPCF", 8, 168, 1236, null, 290);
            Lines(dgvIFFCOPCF,
                new[] { "TH_ID", "TH_BiltyDate", "TH_BiltyNo", "TH_VehicleNo", "TH_VehicleType", "TH_FLocation", "TH_TLocation", "TH_TMaterial", "TH_BAGKG", "TH_BAG", "TH_Weight", "TH_KMDIST", "TH_KattRate", "TH_KattAmt", "TH_LoadingRate", "TH_LoadingAmount", "TH_UnLoadingRate", "TH_UnLoadingAmount", "TH_GROSSAMOUNT" },
                new[] { "ID", "DATE", "CHALLAN NO.", "VEHICLE NO.", "VEHICLE TYPE", "GODAM", "CENTER", "PRODUCT", "BAG/KG", "BAG", "WEIGHT-MT", "DIST.(KM)", "RATE", "AMOUNT", "LOAD RATE", "LOADING", "UNLOAD RATE", "UNLOADING", "TOTAL" });
            dgvIFFCOPCF.Columns[2].DefaultCellStyle.Format = "dd/MM/yyyy";
            Totals(tbpIFFCO, "ONE", out txtONETOTCHALLAN, out txtONETOTBAG, out txtONETOTWEIGHT, out txtONETOTRENT, out txtONETOTAMOUNT,
                out cmbONEOTHCHGAL, out txtONEEXTRALABEL1, out txtONEOTHCHG, out txtONEGROUNDOFF, out txtONEGTOTAL,
                out txtONETDSPER, out txtONETDSAMT, out txtONETROUNDOFF, out txtONETAMOUNT);
            dgvOneBillToList = Put(tbpIFFCO, new DataGridView(), "dgvOneBillToList", 142, 117, 1077, null, 460);
            PopUp(dgvOneBillToList);
            // IFFCO-CASH: lines typed in with the from/to/material look-ups
            Header(tbpIFFCOCASH, "TWO", out rbtnTWONEW, out rbtnTWOMODIFY, out cmbTWOFIRM, out txtTWOINVOICENO, out pbTWOBILLHELP, out pbTWOSHOW, out pbTWOPRINT,
                out dateTwoBill, out txtTWOBILLTOID, out txtTWOBILLTONAME, out cmbTWOENTRYTYPE, out cmbTWOTRIPTYPE, out cmbTWOTYPE, out cmbTWOMONTH, out cmbTWOYEAR,
                out dateTWOFROMWP, out dateTWOTOWP);
            dateTwoBill.Name = "dateTwoBill";
            txtTWOSOURCE = Put(tbpIFFCOCASH, new TextBox(), "txtTWOSOURCE", 8, 136, 200, "FROM");
            txtTWODESTINATION = Put(tbpIFFCOCASH, new TextBox(), "txtTWODESTINATION", 214, 136, 200, "TO");
            txtTWOMATERIAL = Put(tbpIFFCOCASH, new TextBox(), "txtTWOMATERIAL", 420, 136, 180, "MATERIAL");
            txtTWOBAGKG = Put(tbpIFFCOCASH, new TextBox(), "txtTWOBAGKG", 606, 136, 60, "BAG/KG");
            txtTWOWEIGHT = Put(tbpIFFCOCASH, new TextBox(), "txtTWOWEIGHT", 672, 136, 90, "WEIGHT");
            txtTWOPMTFAIR = Put(tbpIFFCOCASH, new TextBox(), "txtTWOPMTFAIR", 768, 136, 90, "RATE");
            txtTWOPMTAMOUNT = Put(tbpIFFCOCASH, new TextBox { ReadOnly = true }, "txtTWOPMTAMOUNT", 864, 136, 110, "FREIGHT");
            txtTWOGAMOUNT = Put(tbpIFFCOCASH, new TextBox { ReadOnly = true }, "txtTWOGAMOUNT", 980, 136, 110, "AMOUNT");
            btnTWOADD = Put(tbpIFFCOCASH, new Button { Text = "ADD" }, "btnTWOADD", 1096, 135, 80, null, 26);
            dgvIFFCOCASH = Put(tbpIFFCOCASH, new DataGridView(), "dgvIFFCOCASH", 8, 168, 1236, null, 290);
            Lines(dgvIFFCOCASH,
                new[] { "TH_ID", "TH_FLocation", "TH_TLocation", "TH_TMaterial", "TH_BAGKG", "TH_BAG", "TH_Weight", "TH_KMDIST", "TH_KattRate", "TH_KattAmt", "TH_GROSSAMOUNT" },
                new[] { "ID", "FROM", "TO", "MATERIAL", "BAG/KG", "BAG", "WEIGHT", "KM", "RATE", "FREIGHT", "AMOUNT" });
            Totals(tbpIFFCOCASH, "TWO", out txtTWOTOTCHALLAN, out txtTWOTOTBAG, out txtTWOTOTWEIGHT, out txtTWOTOTRENT, out txtTWOTOTAMOUNT,
                out cmbTWOOTHCHGAL, out txtTWOEXTRALABEL1, out txtTWOOTHCHG, out txtTWOGROUNDOFF, out txtTWOGTOTAL,
                out txtTWOTDSPER, out txtTWOTDSAMT, out txtTWOTROUNDOFF, out txtTWOTAMOUNT);
            dgvTwoBillToList = Put(tbpIFFCOCASH, new DataGridView(), "dgvTwoBillToList", 142, 117, 1077, null, 460);
            dgvTwoFromLocation = Put(tbpIFFCOCASH, new DataGridView(), "dgvTwoFromLocation", 950, 173, 267, null, 402);
            dgvTwoToLocation = Put(tbpIFFCOCASH, new DataGridView(), "dgvTwoToLocation", 950, 201, 267, null, 374);
            dgvTwoMaterialList = Put(tbpIFFCOCASH, new DataGridView(), "dgvTwoMaterialList", 950, 229, 267, null, 344);
            foreach (DataGridView g in new[] { dgvTwoBillToList, dgvTwoFromLocation, dgvTwoToLocation, dgvTwoMaterialList })
            {
                PopUp(g);
            }
            // Form-level buttons, acting on the selected tab
            btnSAVE = Put(this, new Button { Text = "SAVE" }, "btnSAVE", 8, 588, 100, null, 30);
            btnDELETE = Put(this, new Button { Text = "DELETE" }, "btnDELETE", 114, 588, 100, null, 30);
            btnRESET = Put(this, new Button { Text = "RESET" }, "btnRESET", 220, 588, 100, null, 30);
            btnCLOSE = Put(this, new Button { Text = "CLOSE" }, "btnCLOSE", 326, 588, 100, null, 30);
            // Every handler of the screen, wired to the control and event its name says
            KeyDown += GENERATEBILLIFFCO_KeyDown;
            Load += GENERATEBILLIFFCO_Load;
            btnCLOSE.Click += btnCLOSE_Click;
            btnDELETE.Click += btnDELETE_Click;
            btnONEBROWSE.Click += btnONEBROWSE_Click;
            btnONEIMPORT.Click += btnONEIMPORT_Click;
            btnONEREMOVEALL.Click += btnONEREMOVEALL_Click;
            btnRESET.Click += btnRESET_Click;
            btnSAVE.Click += btnSAVE_Click;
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
            cmbONETYPE.TextChanged += cmbONETYPE_TextChanged;
            cmbONEYEAR.KeyDown += cmbONEYEAR_KeyDown;
            cmbONEYEAR.KeyPress += cmbONEYEAR_KeyPress;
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
            dgvIFFCOCASH.CellContentClick += dgvIFFCOCASH_CellContentClick;
            dgvIFFCOCASH.CellDoubleClick += dgvIFFCOCASH_CellDoubleClick;
            dgvIFFCOCASH.DataBindingComplete += dgvIFFCOCASH_DataBindingComplete;
            dgvIFFCOPCF.CellContentClick += dgvIFFCOPCF_CellContentClick;
            dgvIFFCOPCF.CellDoubleClick += dgvIFFCOPCF_CellDoubleClick;
            dgvIFFCOPCF.DataBindingComplete += dgvIFFCOPCF_DataBindingComplete;
            dgvOneBillToList.DataBindingComplete += dgvOneBillToList_DataBindingComplete;
            dgvOneBillToList.KeyDown += dgvOneBillToList_KeyDown;
            dgvTwoBillToList.DataBindingComplete += dgvTwoBillToList_DataBindingComplete;
            dgvTwoBillToList.KeyDown += dgvTwoBillToList_KeyDown;
            dgvTwoFromLocation.DataBindingComplete += dgvTwoFromLocation_DataBindingComplete;
            dgvTwoFromLocation.KeyDown += dgvTwoFromLocation_KeyDown;
            dgvTwoMaterialList.DataBindingComplete += dgvTwoMaterialList_DataBindingComplete;
            dgvTwoMaterialList.KeyDown += dgvTwoMaterialList_KeyDown;
            dgvTwoToLocation.DataBindingComplete += dgvTwoToLocation_DataBindingComplete;
            dgvTwoToLocation.KeyDown += dgvTwoToLocation_KeyDown;
            gunaTCIFFCO.SelectedIndexChanged += gunaTCIFFCO_SelectedIndexChanged;
            pbONEBILLHELP.Click += pbONEBILLHELP_Click;
            pbONEPRINT.Click += pbONEPRINT_Click;
            pbONESHOW.Click += pbONESHOW_Click;
            pbTWOBILLHELP.Click += pbTWOBILLHELP_Click;
            pbTWOPRINT.Click += pbTWOPRINT_Click;
            pbTWOSHOW.Click += pbTWOSHOW_Click;
            rbtnONEMODIFY.CheckedChanged += rbtnONEMODIFY_CheckedChanged;
            rbtnONENEW.CheckedChanged += rbtnONENEW_CheckedChanged;
            rbtnTWOMODIFY.CheckedChanged += rbtnTWOMODIFY_CheckedChanged;
            rbtnTWONEW.CheckedChanged += rbtnTWONEW_CheckedChanged;
            txtONEBILLTOID.KeyDown += txtONEBILLTOID_KeyDown;
            txtONEBILLTOID.KeyPress += txtONEBILLTOID_KeyPress;
            txtONEBILLTOID.KeyUp += txtONEBILLTOID_KeyUp;
            txtONEBILLTOID.Leave += txtONEBILLTOID_Leave;
            txtONEBILLTOID.PreviewKeyDown += txtONEBILLTOID_PreviewKeyDown;
            txtONEEXTRALABEL1.KeyPress += txtONEEXTRALABEL1_KeyPress;
            txtONEEXTRALABEL1.TextChanged += txtONEEXTRALABEL1_TextChanged;
            txtONETDSPER.KeyPress += txtONETDSPER_KeyPress;
            txtONETDSPER.TextChanged += txtONETDSPER_TextChanged;
            txtTWOBAGKG.KeyPress += txtTWOBAGKG_KeyPress;
            txtTWOBAGKG.TextChanged += txtTWOBAGKG_TextChanged;
            txtTWOBILLTOID.KeyDown += txtTWOBILLTOID_KeyDown;
            txtTWOBILLTOID.KeyPress += txtTWOBILLTOID_KeyPress;
            txtTWOBILLTOID.KeyUp += txtTWOBILLTOID_KeyUp;
            txtTWOBILLTOID.Leave += txtTWOBILLTOID_Leave;
            txtTWOBILLTOID.PreviewKeyDown += txtTWOBILLTOID_PreviewKeyDown;
            txtTWODESTINATION.KeyDown += txtTWODESTINATION_KeyDown;
            txtTWODESTINATION.KeyPress += txtTWODESTINATION_KeyPress;
            txtTWODESTINATION.KeyUp += txtTWODESTINATION_KeyUp;
            txtTWODESTINATION.Leave += txtTWODESTINATION_Leave;
            txtTWODESTINATION.PreviewKeyDown += txtTWODESTINATION_PreviewKeyDown;
            txtTWOEXTRALABEL1.KeyPress += txtTWOEXTRALABEL1_KeyPress;
            txtTWOEXTRALABEL1.TextChanged += txtTWOEXTRALABEL1_TextChanged;
            txtTWOMATERIAL.KeyDown += txtTWOMATERIAL_KeyDown;
            txtTWOMATERIAL.KeyPress += txtTWOMATERIAL_KeyPress;
            txtTWOMATERIAL.KeyUp += txtTWOMATERIAL_KeyUp;
            txtTWOMATERIAL.Leave += txtTWOMATERIAL_Leave;
            txtTWOMATERIAL.PreviewKeyDown += txtTWOMATERIAL_PreviewKeyDown;
            txtTWOPMTFAIR.KeyPress += txtTWOPMTFAIR_KeyPress;
            txtTWOPMTFAIR.Leave += txtTWOPMTFAIR_Leave;
            txtTWOPMTFAIR.TextChanged += txtTWOPMTFAIR_TextChanged;
            txtTWOSOURCE.KeyDown += txtTWOSOURCE_KeyDown;
            txtTWOSOURCE.KeyPress += txtTWOSOURCE_KeyPress;
            txtTWOSOURCE.KeyUp += txtTWOSOURCE_KeyUp;
            txtTWOSOURCE.Leave += txtTWOSOURCE_Leave;
            txtTWOSOURCE.PreviewKeyDown += txtTWOSOURCE_PreviewKeyDown;
            txtTWOTDSPER.KeyPress += txtTWOTDSPER_KeyPress;
            txtTWOTDSPER.TextChanged += txtTWOTDSPER_TextChanged;
            txtTWOWEIGHT.KeyPress += txtTWOWEIGHT_KeyPress;
            txtTWOWEIGHT.TextChanged += txtTWOWEIGHT_TextChanged;
            ClientSize = new Size(1262, 626);
            KeyPreview = true;
            Name = "GENERATEBILLIFFCO";
            Text = "GENERATE BILL (IFFCO)";
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}
