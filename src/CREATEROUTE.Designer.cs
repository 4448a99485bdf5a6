using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class CREATEROUTE : Form
    {
        private IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripClose, toolStripNew;
        private TabControl tbCtrlKM;
        private TabPage tbKMGroup, tbKMRate, tbKMLocation, tbFRLocation;
        private TextBox txtGROUPID, txtGN, txtGROUPCENTRELOCATION, txtGROUPFROMLOCATION, txtGROUPTOLOCATION;
        private TextBox txtTRIPRATEVP, txtTRIPRATEFP, txtTRIPRATETP, txtGROUPKM, txtUNLOADINGRATE;
        private TextBox txtRATEKM, txtFAIR, txtFROMLOCATION, txtTOLOCATION, txtKMLOCATION;
        private TextBox txtFRFROMLOCATION, txtFRTOLOCATION, txtFREIGHTRATE, txtPATH;
        private ComboBox cmbVEHICLETYPE, cmbTYPE;
        private DataGridView dgvGroupCenter, dgvGroupFromLocation, dgvGroupToLocation, dgvFromLocation, dgvToLocation;
        private DataGridView dgvFRFromLocation, dgvFRToLocation, dgvKMGROUP, dgvKMRATE, dgvKMLOCATION, dgvFRLOCATION;
        private Button btnSAVE, btnRESET, btnDELETE, btnCLOSE, btnBROWSE, btnBFORMAT, btnEXPORT, btnIMPORT;
        private ToolTip tooltip;

        private int tabIndex;

        private T Put<T>(Control parent, T c, string name, int x, int y, int w, int h) where T : Control
        {
            c.Name = name;
            c.Location = new Point(x, y);
            c.Size = new Size(w, h);
            c.TabIndex = tabIndex++;
            parent.Controls.Add(c);
            return c;
        }

        private TextBox Field(Control parent, string label, string name, int x, int y)
        {
            parent.Controls.Add(new Label { Text = label, Location = new Point(x, y + 3), Size = new Size(130, 20) });
            return Put(parent, new TextBox(), name, x + 135, y, 200, 22);
        }

        // A suggestion list under its box: hidden, column 0 holds the picked value.
        private DataGridView Lookup(Control parent, string name, TextBox under)
        {
            DataGridView g = List(parent, name, under.Left, under.Bottom, 200, 150, false);
            g.Visible = false;
            g.ColumnHeadersVisible = false;
            g.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            return g;
        }

        // A read-only list; with names given, its columns are those fields in that order.
        private DataGridView List(Control parent, string name, int x, int y, int w, int h, bool rowHeaders, params string[] columns)
        {
            DataGridView g = Put(parent, new DataGridView(), name, x, y, w, h);
            g.AllowUserToAddRows = false;
            g.AllowUserToDeleteRows = false;
            g.ReadOnly = true;
            g.MultiSelect = false;
            g.RowHeadersVisible = rowHeaders;
            g.SelectionMode = rowHeaders ? DataGridViewSelectionMode.RowHeaderSelect : DataGridViewSelectionMode.FullRowSelect;
            g.AutoGenerateColumns = columns.Length == 0;
            foreach (string c in columns)
                g.Columns.Add(new DataGridViewTextBoxColumn { Name = c, DataPropertyName = c, HeaderText = c, Width = 85 });
            return g;
        }

        private void InitializeComponent()
        {
            components = new Container();
            tooltip = new ToolTip(components);
            SuspendLayout();

            toolStrip1 = new ToolStrip { Name = "toolStrip1" };
            toolStripNew = new ToolStripButton("NEW") { Name = "toolStripNew" };
            toolStripClose = new ToolStripButton("CLOSE") { Name = "toolStripClose" };
            toolStripNew.Click += toolStripNew_Click;
            toolStripClose.Click += toolStripClose_Click;
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripNew, toolStripClose });

            tbCtrlKM = Put(this, new TabControl(), "tbCtrlKM", 10, 35, 970, 470);
            tbKMGroup = new TabPage("KM GROUP") { Name = "tbKMGroup" };
            tbKMRate = new TabPage("KM RATE") { Name = "tbKMRate" };
            tbKMLocation = new TabPage("LOCATION(KM)") { Name = "tbKMLocation" };
            tbFRLocation = new TabPage("LOCATION(FREIGHT)") { Name = "tbFRLocation" };
            tbCtrlKM.TabPages.AddRange(new[] { tbKMGroup, tbKMRate, tbKMLocation, tbFRLocation });

            // KM group
            txtGROUPID = Field(tbKMGroup, "GROUP ID", "txtGROUPID", 10, 10);
            txtGN = Field(tbKMGroup, "GROUP NO.", "txtGN", 10, 38);
            txtGROUPCENTRELOCATION = Field(tbKMGroup, "CENTRE LOCATION", "txtGROUPCENTRELOCATION", 10, 66);
            txtGROUPFROMLOCATION = Field(tbKMGroup, "FROM LOCATION", "txtGROUPFROMLOCATION", 10, 94);
            txtGROUPTOLOCATION = Field(tbKMGroup, "TO LOCATION", "txtGROUPTOLOCATION", 10, 122);
            tbKMGroup.Controls.Add(new Label { Text = "VEHICLE TYPE", Location = new Point(370, 13), Size = new Size(130, 20) });
            cmbVEHICLETYPE = Put(tbKMGroup, new ComboBox(), "cmbVEHICLETYPE", 505, 10, 200, 22);
            txtTRIPRATEVP = Field(tbKMGroup, "TRIP RATE (VP)", "txtTRIPRATEVP", 370, 38);
            txtTRIPRATEFP = Field(tbKMGroup, "TRIP RATE (FP)", "txtTRIPRATEFP", 370, 66);
            txtTRIPRATETP = Field(tbKMGroup, "TRIP RATE (TP)", "txtTRIPRATETP", 370, 94);
            txtGROUPKM = Field(tbKMGroup, "DIST.(KM)", "txtGROUPKM", 370, 122);
            txtUNLOADINGRATE = Field(tbKMGroup, "UNLOADING RATE", "txtUNLOADINGRATE", 370, 150);
            dgvKMGROUP = List(tbKMGroup, "dgvKMGROUP", 10, 185, 940, 250, true, "GROUPNO", "GROUPID", "CENTRELOCATION", "FROMLOCATION", "TOLOCATION", "VEHICLETYPE", "TRVP", "TRFP", "TRTP", "DISTANCE", "UNLOADING");
            dgvGroupCenter = Lookup(tbKMGroup, "dgvGroupCenter", txtGROUPCENTRELOCATION);
            dgvGroupFromLocation = Lookup(tbKMGroup, "dgvGroupFromLocation", txtGROUPFROMLOCATION);
            dgvGroupToLocation = Lookup(tbKMGroup, "dgvGroupToLocation", txtGROUPTOLOCATION);

            // KM rate
            tbKMRate.Controls.Add(new Label { Text = "TRIP TYPE", Location = new Point(10, 13), Size = new Size(130, 20) });
            cmbTYPE = Put(tbKMRate, new ComboBox(), "cmbTYPE", 145, 10, 200, 22);
            txtRATEKM = Field(tbKMRate, "DISTANCE(KM)", "txtRATEKM", 10, 38);
            txtFAIR = Field(tbKMRate, "FAIR", "txtFAIR", 10, 66);
            dgvKMRATE = List(tbKMRate, "dgvKMRATE", 10, 100, 500, 335, false, "TRIPTYPE", "DISTANCE", "FAIR");

            // Distance between places
            txtFROMLOCATION = Field(tbKMLocation, "FROM LOCATION", "txtFROMLOCATION", 10, 10);
            txtTOLOCATION = Field(tbKMLocation, "TO LOCATION", "txtTOLOCATION", 10, 38);
            txtKMLOCATION = Field(tbKMLocation, "DIST.(KM)", "txtKMLOCATION", 10, 66);
            dgvKMLOCATION = List(tbKMLocation, "dgvKMLOCATION", 10, 100, 500, 335, false, "FROMLOCATION", "TOLOCATION", "DISTANCE");
            dgvFromLocation = Lookup(tbKMLocation, "dgvFromLocation", txtFROMLOCATION);
            dgvToLocation = Lookup(tbKMLocation, "dgvToLocation", txtTOLOCATION);

            // Freight rate between places
            txtFRFROMLOCATION = Field(tbFRLocation, "FROM LOCATION", "txtFRFROMLOCATION", 10, 10);
            txtFRTOLOCATION = Field(tbFRLocation, "TO LOCATION", "txtFRTOLOCATION", 10, 38);
            txtFREIGHTRATE = Field(tbFRLocation, "FREIGHT RATE", "txtFREIGHTRATE", 10, 66);
            dgvFRLOCATION = List(tbFRLocation, "dgvFRLOCATION", 10, 100, 500, 335, false, "FROMLOCATION", "TOLOCATION", "FAIR");
            dgvFRFromLocation = Lookup(tbFRLocation, "dgvFRFromLocation", txtFRFROMLOCATION);
            dgvFRToLocation = Lookup(tbFRLocation, "dgvFRToLocation", txtFRTOLOCATION);
            foreach (DataGridView g in new[] { dgvGroupCenter, dgvGroupFromLocation, dgvGroupToLocation, dgvFromLocation, dgvToLocation, dgvFRFromLocation, dgvFRToLocation })
                g.BringToFront();

            // Route sheet (Excel) and the buttons
            Controls.Add(new Label { Text = "PATH", Location = new Point(10, 518), Size = new Size(50, 20) });
            txtPATH = Put(this, new TextBox(), "txtPATH", 65, 515, 420, 22);
            btnBROWSE = Put(this, new Button { Text = "...." }, "btnBROWSE", 490, 514, 40, 24);
            btnBFORMAT = Put(this, new Button { Text = "BLANK FORMAT" }, "btnBFORMAT", 540, 514, 110, 24);
            btnEXPORT = Put(this, new Button { Text = "EXPORT" }, "btnEXPORT", 655, 514, 90, 24);
            btnIMPORT = Put(this, new Button { Text = "IMPORT" }, "btnIMPORT", 750, 514, 90, 24);
            btnSAVE = Put(this, new Button { Text = "SAVE" }, "btnSAVE", 10, 555, 90, 30);
            btnRESET = Put(this, new Button { Text = "RESET" }, "btnRESET", 105, 555, 90, 30);
            btnDELETE = Put(this, new Button { Text = "DELETE" }, "btnDELETE", 200, 555, 90, 30);
            btnCLOSE = Put(this, new Button { Text = "CLOSE" }, "btnCLOSE", 295, 555, 90, 30);

            btnSAVE.Click += btnSAVE_Click;
            btnRESET.Click += btnRESET_Click;
            btnDELETE.Click += btnDELETE_Click;
            btnCLOSE.Click += btnCLOSE_Click;
            btnBROWSE.Click += btnBROWSE_Click;
            btnBFORMAT.Click += btnBFORMAT_Click;
            btnEXPORT.Click += btnEXPORT_Click;
            btnIMPORT.Click += btnIMPORT_Click;

            txtGROUPID.TextChanged += txtGROUPID_TextChanged;
            txtGN.TextChanged += txtGN_TextChanged;
            txtGROUPCENTRELOCATION.TextChanged += txtGROUPCENTRELOCATION_TextChanged;
            txtGROUPFROMLOCATION.TextChanged += txtGROUPFROMLOCATION_TextChanged;
            txtGROUPTOLOCATION.TextChanged += txtGROUPTOLOCATION_TextChanged;
            dgvKMGROUP.RowHeaderMouseClick += dgvKMGROUP_RowHeaderMouseClick;

            cmbTYPE.TextChanged += cmbTYPE_TextChanged;
            txtRATEKM.TextChanged += txtRATEKM_TextChanged;

            txtFROMLOCATION.PreviewKeyDown += txtFROMLOCATION_PreviewKeyDown;
            txtFROMLOCATION.KeyUp += txtFROMLOCATION_KeyUp;
            txtFROMLOCATION.Leave += txtFROMLOCATION_Leave;
            dgvFromLocation.DataBindingComplete += dgvFromLocation_DataBindingComplete;
            dgvFromLocation.KeyDown += dgvFromLocation_KeyDown;
            txtTOLOCATION.KeyPress += txtTOLOCATION_KeyPress;
            txtTOLOCATION.KeyDown += txtTOLOCATION_KeyDown;
            txtTOLOCATION.PreviewKeyDown += txtTOLOCATION_PreviewKeyDown;
            txtTOLOCATION.KeyUp += txtTOLOCATION_KeyUp;
            txtTOLOCATION.Leave += txtTOLOCATION_Leave;
            dgvToLocation.DataBindingComplete += dgvToLocation_DataBindingComplete;
            dgvToLocation.KeyDown += dgvToLocation_KeyDown;

            txtFRFROMLOCATION.KeyPress += txtFRFROMLOCATION_KeyPress;
            txtFRFROMLOCATION.KeyDown += txtFRFROMLOCATION_KeyDown;
            txtFRFROMLOCATION.PreviewKeyDown += txtFRFROMLOCATION_PreviewKeyDown;
            txtFRFROMLOCATION.KeyUp += txtFRFROMLOCATION_KeyUp;
            txtFRFROMLOCATION.Leave += txtFRFROMLOCATION_Leave;
            txtFRFROMLOCATION.TextChanged += txtFRFROMLOCATION_TextChanged;
            dgvFRFromLocation.DataBindingComplete += dgvFRFromLocation_DataBindingComplete;
            dgvFRFromLocation.KeyDown += dgvFRFromLocation_KeyDown;
            txtFRTOLOCATION.KeyPress += txtFRTOLOCATION_KeyPress;
            txtFRTOLOCATION.KeyDown += txtFRTOLOCATION_KeyDown;
            txtFRTOLOCATION.PreviewKeyDown += txtFRTOLOCATION_PreviewKeyDown;
            txtFRTOLOCATION.KeyUp += txtFRTOLOCATION_KeyUp;
            txtFRTOLOCATION.Leave += txtFRTOLOCATION_Leave;
            txtFRTOLOCATION.TextChanged += txtFRTOLOCATION_TextChanged;
            dgvFRToLocation.DataBindingComplete += dgvFRToLocation_DataBindingComplete;
            dgvFRToLocation.KeyDown += dgvFRToLocation_KeyDown;
            txtFREIGHTRATE.KeyPress += txtFreightRate_KeyPress;
            dgvFRLOCATION.CellClick += dgvFRLOCATION_CellClick;
            dgvFRLOCATION.DataBindingComplete += dgvFRLOCATION_DataBindingComplete;

            Controls.Add(toolStrip1);
            Name = "CREATEROUTE";
            Text = "CREATE ROUTE";
            ClientSize = new Size(990, 600);
            StartPosition = FormStartPosition.CenterScreen;
            KeyPreview = true;
            KeyDown += CREATEROUTE_KeyDown;
            Load += CREATEROUTE_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
