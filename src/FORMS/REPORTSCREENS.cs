/*
 * Each report screen builds its rows in its constructor through ROW, COMBO, TEXT, DATES and
 * SUBFIRM, stacking them 30 pixels apart. It must call BUTTON last, because BUTTON sizes the form
 * from the rows so far. Nothing is read from LOGIN until Load, which runs after every constructor.
 * Load copies the user's values, presets the dates, fills and presets the sub-firm combo, and then
 * calls FILLINPUTS for the screen's own lists. The Show or Reprint handler then hands controls or
 * their text to a viewer in REPORT and opens it. All database work uses the base class's one
 * connection and adapter fields.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using TRANSPORTMANAGEMENTSOFTWARE.REPORT;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    // The report screens LOGIN opens: each takes the filters its viewer in REPORT reads through
    // DATA (DBDATA, PVBILLDATA) and opens that viewer with btnSHOW. What they share is here: the
    // user's date, session and firm from the owning LOGIN, the date range, the sub-firm combo
    // filled from the firm table as the bill screens fill theirs, and the layout of one labelled
    // input per row.
    public class REPORTSCREEN : PLAINSCREEN
    {
        /// <summary>
        /// Shared by every query of the screen; each Fill opens and closes it, and the handlers
        /// close it again in finally.
        /// </summary>
        protected SqlConnection con;
        protected SqlDataAdapter da;
        protected DataLAccess dlac = new DataLAccess();
        protected string date, userlevel, organization, session, buid;
        protected DateTimePicker dtpFROM, dtpTO;
        protected ComboBox cmbSUBFIRM;
        protected Button btnSHOW;
        /// <summary>
        /// Index of the next free row: ROW advances it and BUTTON reads it, so the layout follows
        /// the order of the calls.
        /// </summary>
        private int nextrow;

        public REPORTSCREEN()
        {
            dlac.CreateConnection();
            con = new SqlConnection(dlac.SqlCon.ConnectionString);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Load += new EventHandler(REPORTSCREEN_Load);
        }

        // One labelled input on the next row.
        protected T ROW<T>(T c, string name, string caption) where T : Control
        {
            Label lbl = new Label();
            // Drops the three-letter prefix of the input's name, so "txtCENTER" gets "lblCENTER";
            // a name shorter than three characters throws.
            lbl.Name = "lbl" + name.Substring(3);
            lbl.Text = caption;
            // Row n sits at y = 20 + 30n, with the label 3 pixels lower so its text lines up; the
            // fourth row (n = 3) puts the input at 110 and its label at 113.
            lbl.Location = new Point(20, 23 + nextrow * 30);
            lbl.Size = new Size(150, 20);
            c.Name = name;
            c.Location = new Point(180, 20 + nextrow * 30);
            c.Size = new Size(260, 22);
            this.Controls.Add(lbl);
            this.Controls.Add(c);
            nextrow++;
            return c;
        }

        protected ComboBox COMBO(string name, string caption, params object[] items)
        {
            ComboBox cmb = ROW(new ComboBox(), name, caption);
            cmb.Items.AddRange(items);
            // Only a combo given items here starts with one selected; one built empty and filled
            // later by FILL or FILLTYPES has no selection until the user picks.
            if (items.Length > 0) cmb.SelectedIndex = 0;
            return cmb;
        }

        protected TextBox TEXT(string name, string caption) => ROW(new TextBox(), name, caption);

        protected void DATES()
        {
            dtpFROM = ROW(new DateTimePicker(), "dtpFROM", "FROM DATE");
            dtpTO = ROW(new DateTimePicker(), "dtpTO", "TO DATE");
            dtpFROM.Format = dtpTO.Format = DateTimePickerFormat.Custom;
            dtpFROM.CustomFormat = dtpTO.CustomFormat = "dd/MM/yyyy";
        }

        protected void SUBFIRM() => cmbSUBFIRM = COMBO("cmbSUBFIRM", "FIRM");

        // The Show button below the last row; the form ends under it.
        protected Button BUTTON(string name, string text)
        {
            Button btn = new Button();
            btn.Name = name;
            btn.Text = text;
            // The button sits 10 pixels below where the next row would start, and the form ends 50
            // pixels lower. BILLREPORTSCREEN builds ten rows, so its button is at y = 330 and its
            // client area is 380 high.
            btn.Location = new Point(180, 30 + nextrow * 30);
            btn.Size = new Size(120, 30);
            this.Controls.Add(btn);
            this.ClientSize = new Size(470, 80 + nextrow * 30);
            // Enter pressed in an input that does not take Enter itself clicks this button.
            this.AcceptButton = btn;
            return btn;
        }

        /// <summary>
        /// The '/' in the pattern is the current culture's date separator, so these strings follow
        /// that setting.
        /// </summary>
        protected string FROMDATE => dtpFROM.Value.ToString("dd/MM/yyyy");
        protected string TODATE => dtpTO.Value.ToString("dd/MM/yyyy");

        // Adds the first column of each row the query returns to the combo's items.
        protected void FILL(ComboBox cmb, string query, params string[] namesAndValues)
        {
            da = new SqlDataAdapter(query, con);
            // Takes name, value pairs; the i + 1 < Length test drops an unpaired last entry. Items
            // are appended, not cleared, and every call here comes from Load, whose catch receives
            // any SqlException.
            for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
                da.SelectCommand.Parameters.AddWithValue(namesAndValues[i], namesAndValues[i + 1]);
            DataTable dt = new DataTable();
            da.Fill(dt);
            foreach (DataRow dr in dt.Rows)
                cmb.Items.Add(dr[0].ToString());
        }

        // The entry types and trip types of PCSNP_TYPEID, after a blank item that means all.
        protected void FILLTYPES(ComboBox cmbENTRYTYPE, ComboBox cmbTRIPTYPE)
        {
            cmbENTRYTYPE.Items.Add("");
            FILL(cmbENTRYTYPE, "select TYPENAME from PCSNP_TYPEID WHERE TYPE=@TYPE", "@TYPE", "TRIP ENTRY");
            cmbTRIPTYPE.Items.Add("");
            FILL(cmbTRIPTYPE, "select TYPENAME from PCSNP_TYPEID WHERE TYPE=@TYPE", "@TYPE", "TRIP");
        }

        // The party name of the ledger id typed in txtID, into txtNAME.
        protected void PARTYNAME(TextBox txtID, TextBox txtNAME)
        {
            try
            {
                da = new SqlDataAdapter("select PartyName from TELRONO_PARTYMASTER where PartyId=@PartyId", con);
                da.SelectCommand.Parameters.AddWithValue("@PartyId", txtID.Text.Trim());
                DataTable dt = new DataTable();
                da.Fill(dt);
                // An unknown or empty id clears the name box rather than leaving an earlier name.
                txtNAME.Text = dt.Rows.Count > 0 ? dt.Rows[0]["PartyName"].ToString() : "";
            }
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.Message);
            }
            finally
            {
                con.Close();
            }
        }

        // The screen's own lists, once the user and the firm are known.
        protected virtual void FILLINPUTS() { }

        // The viewer opens as LOGIN's other windows do, owned by LOGIN.
        protected void OPEN(Form viewer)
        {
            // The viewer is not owned by this screen, so closing the screen leaves the viewer
            // open.
            viewer.Owner = this.Owner;
            viewer.Show();
        }

        private void REPORTSCREEN_Load(object sender, EventArgs e)
        {
            try
            {
                // Without LOGIN as owner this throws; the general catch below shows the message
                // and nothing is filled.
                LOGIN objLogin = (LOGIN)this.Owner;
                date = objLogin.label9.Text;
                userlevel = objLogin.lbluserlevel.Text;
                // The firm is the title's text after "->": a title "TMS->ABC" gives "ABC".
                organization = objLogin.Text.Substring(objLogin.Text.IndexOf("->") + 2);
                session = objLogin.label13.Text;
                buid = objLogin.lbluid.Text;
                // Screens without DATES, such as the reprint screens, skip this; otherwise both
                // pickers start on the user's working date.
                if (dtpFROM != null)
                {
                    dtpFROM.Value = Convert.ToDateTime(date);
                    dtpTO.Value = Convert.ToDateTime(date);
                }
                // Lists every firm, then sets the text to the first organization with User_Level
                // 'T'; with no such row the combo is left without a selection.
                if (cmbSUBFIRM != null)
                {
                    FILL(cmbSUBFIRM, "select Organization_Name from PCSNP_FIRM");
                    da = new SqlDataAdapter("select Organization_Name from PCSNP_ORGANIZATION where User_Level='T'", con);
                    DataTable dt = new DataTable();
                    da.Fill(dt);
                    if (dt.Rows.Count > 0)
                    {
                        cmbSUBFIRM.Text = dt.Rows[0]["Organization_Name"].ToString();
                    }
                }
                // Runs last, once session and organization are set, since the screens' own lists
                // filter by them.
                FILLINPUTS();
            }
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                con.Close();
            }
        }
    }

    // Sale and bill history: bills of a date range by party, entry, trip, gen and bill type and
    // status (ALL, COMPLETED or DELETED), as the viewers' DATA takes them.
    public class BILLREPORTSCREEN : REPORTSCREEN
    {
        protected TextBox txtBILLTOID, txtBILLTONAME;
        protected ComboBox cmbENTRYTYPE, cmbTRIPTYPE, cmbTYPE, cmbBILLTYPE, cmbSTATUS;

        public BILLREPORTSCREEN()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            SUBFIRM();
            DATES();
            txtBILLTOID = TEXT("txtBILLTOID", "BILL TO (LEDGER ID)");
            txtBILLTONAME = TEXT("txtBILLTONAME", "BILL TO NAME");
            txtBILLTONAME.ReadOnly = true;
            cmbENTRYTYPE = COMBO("cmbENTRYTYPE", "ENTRY TYPE");
            cmbTRIPTYPE = COMBO("cmbTRIPTYPE", "TYPE");
            cmbTYPE = COMBO("cmbTYPE", "TRIP TYPE", "", "TRIP", "RR TRIP");
            cmbBILLTYPE = COMBO("cmbBILLTYPE", "BILL TYPE", "", "PCF-RACK", "IFFCO-RACK", "SAMITI-RACK", "IFFCO-SOCIETY", "IFFCO-CASH", "CASH-BILL", "CASH RENT-BILL", "FCI SALE-ENTRY", "FCI CLAIM-FORMA", "FCI MDM-CLAIM");
            cmbSTATUS = COMBO("cmbSTATUS", "STATUS", "ALL", "COMPLETED", "DELETED");
            btnSHOW = BUTTON("btnSHOW", "SHOW");
            this.btnSHOW.Click += new EventHandler(this.btnSHOW_Click);
            this.txtBILLTOID.Leave += new EventHandler(this.txtBILLTOID_Leave);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The entry and trip type combos stay empty until Load reaches this.
        /// </summary>
        protected override void FILLINPUTS() => FILLTYPES(cmbENTRYTYPE, cmbTRIPTYPE);

        /// <summary>
        /// Fills the read-only name box when focus leaves the id box.
        /// </summary>
        private void txtBILLTOID_Leave(object sender, EventArgs e) => PARTYNAME(txtBILLTOID, txtBILLTONAME);

        /// <summary>
        /// Does nothing here; each report overrides it, and the handler wired in
        /// InitializeComponent calls the override.
        /// </summary>
        protected virtual void btnSHOW_Click(object sender, EventArgs e) { }
    }

    public class SALEREPORT : BILLREPORTSCREEN
    {
        public SALEREPORT() { this.Text = "SALE REPORT"; }

        protected override void btnSHOW_Click(object sender, EventArgs e)
        {
            SALEREPORTFORM f = new SALEREPORTFORM();
            // Passes the controls themselves, so the viewer reads their values at that moment; the
            // trip screens pass only the sub-firm text.
            f.DATA(txtBILLTOID, txtBILLTONAME, cmbENTRYTYPE, cmbTRIPTYPE, cmbTYPE, cmbBILLTYPE, FROMDATE, TODATE, cmbSTATUS, session, cmbSUBFIRM, organization);
            OPEN(f);
        }
    }

    public class BILLHISTORY : BILLREPORTSCREEN
    {
        public BILLHISTORY() { this.Text = "BILL HISTORY REPORT"; }

        protected override void btnSHOW_Click(object sender, EventArgs e)
        {
            BILLHISTORYFORM f = new BILLHISTORYFORM();
            f.DATA(txtBILLTOID, txtBILLTONAME, cmbENTRYTYPE, cmbTRIPTYPE, cmbTYPE, cmbBILLTYPE, FROMDATE, TODATE, cmbSTATUS, session, cmbSUBFIRM, organization);
            OPEN(f);
        }
    }

    // Trip reports: trips of a date range by centre, route, entry type, trip type, type, challan
    // and trip status; the labour reports add the centre-wise view.
    public class TRIPREPORTSCREEN : REPORTSCREEN
    {
        protected TextBox txtCENTER, txtFROMLOCATION, txtTOLOCATION;
        protected ComboBox cmbENTRYTYPE, cmbTRIPTYPE, cmbTYPE, cmbBILLTYPE, cmbCHALLANSTATUS, cmbTRIPSTATUS;
        protected CheckBox chkCENTER;

        public TRIPREPORTSCREEN()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            SUBFIRM();
            DATES();
            txtCENTER = TEXT("txtCENTER", "CENTER");
            txtFROMLOCATION = TEXT("txtFROMLOCATION", "FROM LOCATION");
            txtTOLOCATION = TEXT("txtTOLOCATION", "TO LOCATION");
            cmbENTRYTYPE = COMBO("cmbENTRYTYPE", "ENTRY TYPE");
            cmbTRIPTYPE = COMBO("cmbTRIPTYPE", "TYPE");
            cmbTYPE = COMBO("cmbTYPE", "TRIP TYPE", "", "TRIP", "RR TRIP");
            cmbCHALLANSTATUS = COMBO("cmbCHALLANSTATUS", "CHALLAN STATUS", "", "Y", "N");
            cmbTRIPSTATUS = COMBO("cmbTRIPSTATUS", "TRIP STATUS", "", "Y", "N");
            chkCENTER = ROW(new CheckBox(), "chkCENTER", "CENTER WISE");
            // The viewers take a bill type but none of them reads it.
            cmbBILLTYPE = new ComboBox();
            cmbBILLTYPE.Name = "cmbBILLTYPE";
            cmbBILLTYPE.Visible = false;
            this.Controls.Add(cmbBILLTYPE);
            btnSHOW = BUTTON("btnSHOW", "SHOW");
            this.btnSHOW.Click += new EventHandler(this.btnSHOW_Click);
            this.ResumeLayout(false);
        }

        protected override void FILLINPUTS() => FILLTYPES(cmbENTRYTYPE, cmbTRIPTYPE);

        protected virtual void btnSHOW_Click(object sender, EventArgs e) { }
    }

    public class PENDINGTRIPNCTBREPORT : TRIPREPORTSCREEN
    {
        /// <summary>
        /// The base constructor has already built chkCENTER, so it can be disabled here; it then
        /// stays unchecked for these two reports.
        /// </summary>
        public PENDINGTRIPNCTBREPORT() { this.Text = "TRIP (N-CTB) PENDING"; chkCENTER.Enabled = false; }

        protected override void btnSHOW_Click(object sender, EventArgs e)
        {
            PENDINGTRIPNCTBFORM f = new PENDINGTRIPNCTBFORM();
            f.DATA(txtCENTER, txtFROMLOCATION, txtTOLOCATION, cmbENTRYTYPE, cmbTRIPTYPE, cmbTYPE, cmbBILLTYPE, cmbCHALLANSTATUS, cmbTRIPSTATUS, FROMDATE, TODATE, chkCENTER, session, cmbSUBFIRM.Text.Trim(), organization);
            OPEN(f);
        }
    }

    public class TRIPEXPENSESREPORT : TRIPREPORTSCREEN
    {
        public TRIPEXPENSESREPORT() { this.Text = "TRIP EXPENSES & BILLING"; chkCENTER.Enabled = false; }

        protected override void btnSHOW_Click(object sender, EventArgs e)
        {
            TRIPEXPENSESFORM f = new TRIPEXPENSESFORM();
            f.DATA(txtCENTER, txtFROMLOCATION, txtTOLOCATION, cmbENTRYTYPE, cmbTRIPTYPE, cmbTYPE, cmbBILLTYPE, cmbCHALLANSTATUS, cmbTRIPSTATUS, FROMDATE, TODATE, chkCENTER, session, cmbSUBFIRM.Text.Trim(), organization);
            OPEN(f);
        }
    }

    public class TRIPLOADINGLABOURREPORT : TRIPREPORTSCREEN
    {
        public TRIPLOADINGLABOURREPORT() { this.Text = "TRIP LOADING LABOUR"; }

        protected override void btnSHOW_Click(object sender, EventArgs e)
        {
            TRIPLOADINGLABOURFORM f = new TRIPLOADINGLABOURFORM();
            f.DATA(txtCENTER, txtFROMLOCATION, txtTOLOCATION, cmbENTRYTYPE, cmbTRIPTYPE, cmbTYPE, cmbBILLTYPE, cmbCHALLANSTATUS, cmbTRIPSTATUS, FROMDATE, TODATE, chkCENTER, session, cmbSUBFIRM.Text.Trim(), organization);
            OPEN(f);
        }
    }

    public class TRIPUNLOADINGLABOURREPORT : TRIPREPORTSCREEN
    {
        public TRIPUNLOADINGLABOURREPORT() { this.Text = "TRIP UNLOADING LABOUR"; }

        protected override void btnSHOW_Click(object sender, EventArgs e)
        {
            TRIPUNLOADINGLABOURFORM f = new TRIPUNLOADINGLABOURFORM();
            f.DATA(txtCENTER, txtFROMLOCATION, txtTOLOCATION, cmbENTRYTYPE, cmbTRIPTYPE, cmbTYPE, cmbBILLTYPE, cmbCHALLANSTATUS, cmbTRIPSTATUS, FROMDATE, TODATE, chkCENTER, session, cmbSUBFIRM.Text.Trim(), organization);
            OPEN(f);
        }
    }

    // Day book by head: ledger, head (TH_TripType), vehicle, kind of entry, with or without the
    // date range.
    public class DAYBOOKHEADREPORT : REPORTSCREEN
    {
        private TextBox txtLEDGERID, txtLEDGERNAME, txtVEHICLENO;
        private ComboBox cmbDBHEAD, cmbDATATYPE, cmbWD;

        public DAYBOOKHEADREPORT()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Text = "DAYBOOK HEAD REPORT";
            SUBFIRM();
            cmbWD = COMBO("cmbWD", "WITH DATE", "Y", "N");
            DATES();
            txtLEDGERID = TEXT("txtLEDGERID", "LEDGER ID");
            txtLEDGERNAME = TEXT("txtLEDGERNAME", "LEDGER NAME");
            txtLEDGERNAME.ReadOnly = true;
            cmbDBHEAD = COMBO("cmbDBHEAD", "DAYBOOK HEAD", "");
            txtVEHICLENO = TEXT("txtVEHICLENO", "VEHICLE NO.");
            cmbDATATYPE = COMBO("cmbDATATYPE", "ENTRY", "", "RECEIPT", "PAYMENT", "GENERAL ENTRY", "GENERAL ENTRY(DR)", "GENERAL ENTRY(CR)", "VM");
            btnSHOW = BUTTON("btnSHOW", "SHOW");
            this.btnSHOW.Click += new EventHandler(this.btnSHOW_Click);
            this.txtLEDGERID.Leave += new EventHandler(this.txtLEDGERID_Leave);
            this.ResumeLayout(false);
        }

        // The heads the day book holds in this session and firm.
        protected override void FILLINPUTS() => FILL(cmbDBHEAD, "select distinct TH_TripType from TELRONO_TRIPHISTORY where TH_Type IN ('RECEIPT','PAYMENT','GE','VM') and Session=@Session and Firm=@Firm order by TH_TripType", "@Session", session, "@Firm", organization);

        private void txtLEDGERID_Leave(object sender, EventArgs e) => PARTYNAME(txtLEDGERID, txtLEDGERNAME);

        private void btnSHOW_Click(object sender, EventArgs e)
        {
            DAYBOOKHEADREPORTFORM f = new DAYBOOKHEADREPORTFORM();
            // The date strings are passed whatever cmbWD holds.
            f.DBDATA(txtLEDGERID, txtLEDGERNAME, cmbDBHEAD, txtVEHICLENO, FROMDATE, TODATE, cmbDATATYPE, cmbWD, session, cmbSUBFIRM, organization);
            OPEN(f);
        }
    }

    // Settlements of a date range by settlement type and status.
    public class SETTLEMENTREPORT : REPORTSCREEN
    {
        private ComboBox cmbSETTTYPE, cmbSTATUS;

        public SETTLEMENTREPORT()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Text = "SETTLEMENT REPORT";
            SUBFIRM();
            DATES();
            cmbSETTTYPE = COMBO("cmbSETTTYPE", "SETTLEMENT TYPE", "ALL");
            cmbSTATUS = COMBO("cmbSTATUS", "STATUS", "ALL");
            btnSHOW = BUTTON("btnSHOW", "SHOW");
            this.btnSHOW.Click += new EventHandler(this.btnSHOW_Click);
            this.ResumeLayout(false);
        }

        // The types and statuses the settlements hold.
        protected override void FILLINPUTS()
        {
            // Appended after the preset "ALL", which stays selected; the <>'' conditions keep
            // blank values out of both lists.
            FILL(cmbSETTTYPE, "select distinct SETTDBTYPE from TELRONO_SETTBILLMASTER where SETTDBTYPE<>'' order by SETTDBTYPE");
            FILL(cmbSTATUS, "select distinct SETTBILLSTATUS from TELRONO_SETTBILLMASTER where SETTBILLSTATUS<>'' order by SETTBILLSTATUS");
        }

        private void btnSHOW_Click(object sender, EventArgs e)
        {
            SETTLEMENTREPORTFORM f = new SETTLEMENTREPORTFORM();
            f.DATA(FROMDATE, TODATE, cmbSETTTYPE, cmbSTATUS, session, cmbSUBFIRM, organization);
            OPEN(f);
        }
    }

    // Receipt and payment vouchers, with or without the date range.
    public class VOUCHERREPORTSCREEN : REPORTSCREEN
    {
        protected ComboBox cmbWD;

        public VOUCHERREPORTSCREEN()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            SUBFIRM();
            cmbWD = COMBO("cmbWD", "WITH DATE", "Y", "N");
            DATES();
            btnSHOW = BUTTON("btnSHOW", "SHOW");
            this.btnSHOW.Click += new EventHandler(this.btnSHOW_Click);
            this.ResumeLayout(false);
        }

        protected virtual void btnSHOW_Click(object sender, EventArgs e) { }
    }

    public class RECEIPTVOUCHERREPORT : VOUCHERREPORTSCREEN
    {
        public RECEIPTVOUCHERREPORT() { this.Text = "RECEIPT VOUCHER REPORT"; }

        protected override void btnSHOW_Click(object sender, EventArgs e)
        {
            RECEIPTVOUCHERREPORTFORM f = new RECEIPTVOUCHERREPORTFORM();
            // The date strings go along whether cmbWD is Y or N.
            f.DATA(FROMDATE, TODATE, cmbWD, session, cmbSUBFIRM, organization);
            OPEN(f);
        }
    }

    public class PAYMENTVOUCHERREPORT : VOUCHERREPORTSCREEN
    {
        public PAYMENTVOUCHERREPORT() { this.Text = "PAYMENT VOUCHER REPORT"; }

        protected override void btnSHOW_Click(object sender, EventArgs e)
        {
            PAYMENTVOUCHERREPORTFORM f = new PAYMENTVOUCHERREPORTFORM();
            f.DATA(FROMDATE, TODATE, cmbWD, session, cmbSUBFIRM, organization);
            OPEN(f);
        }
    }

    // The receipt and payment entry screens: here only the reprint of a saved voucher by its
    // number, whose date and sub-firm come from the saved voucher.
    public class VOUCHERREPRINTSCREEN : REPORTSCREEN
    {
        protected TextBox txtVOUCHERNO;
        protected Button btnREPRINT;
        protected string dbtype;

        public VOUCHERREPRINTSCREEN(string type)
        {
            // Set before InitializeComponent, which builds the title from it; the base constructor
            // has already run by then.
            dbtype = type;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Text = dbtype + " VOUCHER";
            txtVOUCHERNO = TEXT("txtVOUCHERNO", "VOUCHER NO.");
            btnREPRINT = BUTTON("btnREPRINT", "REPRINT");
            this.btnREPRINT.Click += new EventHandler(this.btnREPRINT_Click);
            this.ResumeLayout(false);
        }

        protected void btnREPRINT_Click(object sender, EventArgs e)
        {
            try
            {
                // A number that is not saved still opens the viewer, on the user's date and firm,
                // where it finds nothing.
                string vdate = date, vsubfirm = organization;
                // Rows with status 'D' are skipped; when several match, the first row gives the
                // date and sub-firm.
                da = new SqlDataAdapter("select TH_Date,SubFirm from TELRONO_TRIPHISTORY where TH_ARReceiptNo=@TH_ARReceiptNo and TH_Type=@TH_Type and TH_THStatus<>'D' and Session=@Session and Firm=@Firm", con);
                da.SelectCommand.Parameters.AddWithValue("@TH_ARReceiptNo", txtVOUCHERNO.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", dbtype);
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                DataTable dt = new DataTable();
                da.Fill(dt);
                if (dt.Rows.Count > 0)
                {
                    // Turns the stored date into the same dd/MM/yyyy text as the user's date it
                    // replaces.
                    vdate = Convert.ToDateTime(dt.Rows[0]["TH_Date"]).ToString("dd/MM/yyyy");
                    vsubfirm = dt.Rows[0]["SubFirm"].ToString();
                }
                REPRINTRECEIPTPAYMENTFORM f = new REPRINTRECEIPTPAYMENTFORM();
                f.PVBILLDATA(vdate, txtVOUCHERNO.Text.Trim(), session, vsubfirm, organization, "N", "GA5-AR1", dbtype);
                OPEN(f);
            }
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.Message);
            }
            finally
            {
                con.Close();
            }
        }
    }

    public class RECEIPTVOUCHERONE : VOUCHERREPRINTSCREEN
    {
        /// <summary>
        /// The string is both the title prefix and the TH_Type the voucher lookup matches.
        /// </summary>
        public RECEIPTVOUCHERONE() : base("RECEIPT") { }
    }

    public class PAYMENTVOUCHERONE : VOUCHERREPRINTSCREEN
    {
        public PAYMENTVOUCHERONE() : base("PAYMENT") { }
    }
}
