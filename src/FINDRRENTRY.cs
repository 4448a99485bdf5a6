/*
 * Lists the completed RR Allotment rows of PCSNP_TRIPHISTORY for the caller's session, sub-firm
 * and firm, with one grid row per distinct RR, and returns the chosen TH_No to SHOWRRDATA. The
 * owner constructs the form, calls DATA and then shows it. Load queries once, and each change of
 * the search box queries again. Double-click or Enter picks through PICKENTRY, and Escape closes
 * without a pick.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    /// <summary>
    /// Find screen of the RR detail: lists the RR numbers of the session and firm (their 'RR
    /// Allotment' rows, narrowed by an RR, FNR or rack text) and hands the picked one back to
    /// SHOWRRDATA.PASSRRNO.
    /// </summary>
    public class FINDRRENTRY : Form
    {
        private SqlConnection con;
        private SqlDataAdapter da;
        private DataLAccess dlac = new DataLAccess();
        private SHOWRRDATA rrform;
        /// <summary>
        /// helptext becomes part of the window title in DATA.
        /// </summary>
        private string helptext, userlevel, buid, date, session, subfirm, organization;
        private TextBox txtSEARCH;
        private DataGridView dgvENTRY;
        private Label label1;

        public FINDRRENTRY(SHOWRRDATA owner)
        {
            rrform = owner;
            dlac.CreateConnection();
            con = new SqlConnection(dlac.SqlCon.ConnectionString);
            InitializeComponent();
        }

        /// <summary>
        /// Sets no control, so no TextChanged fires here; the title becomes "FIND " plus the
        /// caller's help text, replacing the default set in InitializeComponent.
        /// </summary>
        public void DATA(string passhelptext, string ulvl, string uid, string passdate, string ssn, string sbfm, string fm)
        {
            helptext = passhelptext;
            userlevel = ulvl;
            buid = uid;
            date = passdate;
            session = ssn;
            subfirm = sbfm;
            organization = fm;
            Text = "FIND " + helptext;
        }

        private void InitializeComponent()
        {
            label1 = new Label { Text = "SEARCH", Location = new Point(12, 15), AutoSize = true };
            txtSEARCH = new TextBox { Name = "txtSEARCH", CharacterCasing = CharacterCasing.Upper, Location = new Point(80, 12), Size = new Size(250, 22), TabIndex = 0 };
            dgvENTRY = new DataGridView
            {
                Name = "dgvENTRY", Location = new Point(12, 44), Size = new Size(660, 400), TabIndex = 1,
                AllowUserToAddRows = false, AllowUserToDeleteRows = false, ReadOnly = true, RowHeadersWidth = 20,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
            };
            txtSEARCH.TextChanged += txtSEARCH_TextChanged;
            dgvENTRY.CellDoubleClick += dgvENTRY_CellDoubleClick;
            dgvENTRY.KeyDown += dgvENTRY_KeyDown;
            Controls.AddRange(new Control[] { label1, txtSEARCH, dgvENTRY });
            ClientSize = new Size(684, 456);
            Font = new Font("Tahoma", 9F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            Name = "FINDRRENTRY";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "FIND RR ENTRY";
            Load += FINDRRENTRY_Load;
            KeyDown += FINDRRENTRY_KeyDown;
        }

        private void FINDRRENTRY_Load(object sender, EventArgs e)
        {
            FINDDATA();
            ActiveControl = txtSEARCH;
        }

        private void txtSEARCH_TextChanged(object sender, EventArgs e)
        {
            // Skips queries until DATA has set the session.
            if (session != null)
                FINDDATA();
        }

        private void FINDDATA()
        {
            try
            {
                // Only the fields an RR row is looked up by are selected, so the grouping below
                // can merge its rows.
                string query = "select TH_No,TH_Date,TH_PahunchNo,TH_FLocation,TH_Wagon,TH_TMaterial from PCSNP_TRIPHISTORY where TH_Type=@TH_Type and TH_THStatus=@TH_THStatus and Session=@Session and SubFirm=@SubFirm and Firm=@Firm";
                if (!string.IsNullOrEmpty(txtSEARCH.Text.Trim()))
                    query += " and (TH_No like @Search or TH_PahunchNo like @Search or TH_FLocation like @Search)";
                // Several rows with the same number, date, pahunch, location, wagon and material
                // collapse into one grid row; rows still differing in any of these stay separate.
                // The list runs by date, then number.
                da = new SqlDataAdapter(query + " group by TH_No,TH_Date,TH_PahunchNo,TH_FLocation,TH_Wagon,TH_TMaterial order by TH_Date,TH_No", con);
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", "RR Allotment");
                da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "C");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", subfirm);
                da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                // Always bound, but referenced only when the search clause above was appended; the
                // wildcards match the text anywhere in the RR number, pahunch number or
                // from-location.
                da.SelectCommand.Parameters.AddWithValue("@Search", "%" + txtSEARCH.Text.Trim() + "%");
                DataTable dtENTRY = new DataTable();
                da.Fill(dtENTRY);
                dgvENTRY.DataSource = dtENTRY;
            }
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // Fill closes the connection it opened itself, so this mainly covers a connection
                // left open.
                con.Close();
            }
        }

        private void PICKENTRY(int row)
        {
            // Header clicks come in as row -1 and are ignored.
            if (row < 0 || row >= dgvENTRY.Rows.Count)
                return;
            // The grid column is named TH_No after the query's column.
            rrform.PASSRRNO(dgvENTRY.Rows[row].Cells["TH_No"].Value.ToString());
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
                // Suppressing the key keeps the grid from also handling this Enter.
                e.SuppressKeyPress = true;
                PICKENTRY(dgvENTRY.CurrentCell.RowIndex);
            }
        }

        private void FINDRRENTRY_KeyDown(object sender, KeyEventArgs e)
        {
            // With KeyPreview the form sees keys first: Escape closes from anywhere, and Down
            // jumps from the search box into the grid when it has rows.
            if (e.KeyCode == Keys.Escape)
                Close();
            if (e.KeyCode == Keys.Down && !dgvENTRY.Focused && dgvENTRY.Rows.Count > 0)
                dgvENTRY.Focus();
        }
    }
}
