/*
 * Fills a read-only grid from PCSNP_TRIPHISTORY with completed rows of type Trip, filtered by the
 * caller's session, sub-firm and firm, and returns the chosen TH_No to the owning entry form. The
 * owner first constructs the form, then calls DATA, then shows it. Load runs the first query, so
 * DATA has to come before Show. After that, every edit of the date or search box runs FINDDATA
 * again. A double-click or Enter goes through PICKENTRY, which passes the number back and closes
 * the form, while Escape closes it without a pick.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    /// <summary>
    /// Find screen of the trip entry: lists the saved trips of the session and firm (of one date,
    /// or all with the date left blank, narrowed by a challan, vehicle or party text) and hands
    /// the picked entry number back to PCFIFFCOFCIENTRY.PASSENTRYNO.
    /// </summary>
    public class FINDPCFIFFCOFCIENTRY : Form
    {
        /// <summary>
        /// Built from the connection string of DataLAccess's own connection; every query of this
        /// form runs on it and closes it in finally.
        /// </summary>
        private SqlConnection con;
        private SqlDataAdapter da;
        private DataLAccess dlac = new DataLAccess();
        private PCFIFFCOFCIENTRY entryform;
        private string userlevel, buid, date, session, subfirm, organization;
        private MaskedTextBox maskedTBDate;
        private TextBox txtSEARCH;
        private DataGridView dgvENTRY;
        private Label label1, label2;

        public FINDPCFIFFCOFCIENTRY(PCFIFFCOFCIENTRY owner)
        {
            entryform = owner;
            dlac.CreateConnection();
            con = new SqlConnection(dlac.SqlCon.ConnectionString);
            InitializeComponent();
        }

        /// <summary>
        /// Takes the text of the entry form's date box rather than passdate, so the list opens on
        /// the date shown there; that text is set before session, so the TextChanged it raises
        /// finds session still null and queries nothing.
        /// </summary>
        public void DATA(string ulvl, string uid, string passdate, MaskedTextBox entrydate, string ssn, string sbfm, string fm)
        {
            userlevel = ulvl;
            buid = uid;
            date = passdate;
            maskedTBDate.Text = entrydate.Text;
            session = ssn;
            subfirm = sbfm;
            organization = fm;
        }

        private void InitializeComponent()
        {
            label1 = new Label { Text = "DATE", Location = new Point(12, 15), AutoSize = true };
            maskedTBDate = new MaskedTextBox { Mask = "00/00/0000", Name = "maskedTBDate", Location = new Point(60, 12), Size = new Size(100, 22), TabIndex = 0 };
            label2 = new Label { Text = "SEARCH", Location = new Point(180, 15), AutoSize = true };
            txtSEARCH = new TextBox { Name = "txtSEARCH", CharacterCasing = CharacterCasing.Upper, Location = new Point(240, 12), Size = new Size(250, 22), TabIndex = 1 };
            dgvENTRY = new DataGridView
            {
                Name = "dgvENTRY", Location = new Point(12, 44), Size = new Size(760, 400), TabIndex = 2,
                AllowUserToAddRows = false, AllowUserToDeleteRows = false, ReadOnly = true, RowHeadersWidth = 20,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
            };
            maskedTBDate.TextChanged += FIND_TextChanged;
            txtSEARCH.TextChanged += FIND_TextChanged;
            dgvENTRY.CellDoubleClick += dgvENTRY_CellDoubleClick;
            dgvENTRY.KeyDown += dgvENTRY_KeyDown;
            Controls.AddRange(new Control[] { label1, maskedTBDate, label2, txtSEARCH, dgvENTRY });
            ClientSize = new Size(784, 456);
            Font = new Font("Tahoma", 9F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            Name = "FINDPCFIFFCOFCIENTRY";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "FIND PCF/IFFCO/FCI ENTRY";
            Load += FINDPCFIFFCOFCIENTRY_Load;
            KeyDown += FINDPCFIFFCOFCIENTRY_KeyDown;
        }

        private void FINDPCFIFFCOFCIENTRY_Load(object sender, EventArgs e)
        {
            FINDDATA();
            ActiveControl = txtSEARCH;
        }

        private void FIND_TextChanged(object sender, EventArgs e)
        {
            // Holds back queries until DATA has supplied the session, including the one raised
            // from inside DATA itself.
            if (session != null)
                FINDDATA();
        }

        private void FINDDATA()
        {
            try
            {
                string query = "select TH_No,TH_Date,TH_ChallanNo,TH_VehicleNo,TH_BillToName,TH_FLocation,TH_TLocation,TH_TMaterial,TH_BAG,TH_Weight,TH_EntryType,TH_TripType from PCSNP_TRIPHISTORY where TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                // Only a fully typed 00/00/0000 mask adds the date filter; a partly typed date
                // lists all dates.
                if (maskedTBDate.MaskFull)
                    query += " and TH_Date=@TH_Date";
                if (!string.IsNullOrEmpty(txtSEARCH.Text.Trim()))
                    query += " and (TH_ChallanNo like @Search or TH_VehicleNo like @Search or TH_BillToName like @Search)";
                da = new SqlDataAdapter(query + " order by TH_ID", con);
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "Trip");
                da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", subfirm);
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                if (maskedTBDate.MaskFull)
                    da.SelectCommand.Parameters.AddWithValue("@TH_Date", Convert.ToDateTime(maskedTBDate.Text));
                // Bound on every run, though the query names it only when the search clause was
                // appended; with the wildcards, "AB" matches any challan, vehicle or party
                // containing AB.
                da.SelectCommand.Parameters.AddWithValue("@Search", "%" + txtSEARCH.Text.Trim() + "%");
                DataTable dtENTRY = new DataTable();
                da.Fill(dtENTRY);
                dgvENTRY.DataSource = dtENTRY;
            }
            catch (FormatException)
            {
                // A date still being typed that is no date lists nothing new.
            }
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // Fill opens a closed connection and closes it again itself, so after a normal
                // fill this Close finds it already closed.
                con.Close();
            }
        }

        private void PICKENTRY(int row)
        {
            // A double-click on the column header arrives with row -1, and a click outside any row
            // has nothing to read.
            if (row < 0 || row >= dgvENTRY.Rows.Count)
                return;
            // TH_No is the name the query gives the column, and the grid's generated column takes
            // that name.
            entryform.PASSENTRYNO(dgvENTRY.Rows[row].Cells["TH_No"].Value.ToString());
            Close();
        }

        private void dgvENTRY_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            PICKENTRY(e.RowIndex);
        }

        private void dgvENTRY_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && dgvENTRY.CurrentCell != null)
            {
                // Marks the key handled and suppressed so the grid does not also act on this
                // Enter.
                e.SuppressKeyPress = true;
                PICKENTRY(dgvENTRY.CurrentCell.RowIndex);
            }
        }

        private void FINDPCFIFFCOFCIENTRY_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview runs this before the focused control, so Escape closes from any box and
            // Down moves from the date or search box into the grid when it has rows.
            if (e.KeyCode == Keys.Escape)
                Close();
            if (e.KeyCode == Keys.Down && !dgvENTRY.Focused && dgvENTRY.Rows.Count > 0)
                dgvENTRY.Focus();
        }
    }
}
