/*
 * Sets up a search form and runs the location look-ups that fill its filter boxes. The constructor
 * builds a connection, and then DATA and the Load handler supply the user, type, session, firm and
 * workbook paths that later calls read. Each look-up box queries SP_LEDGERKEYUP through
 * PopulateLocationDataGridView on key release and binds the result to its grid. The key handlers
 * then copy a chosen row into the box and move focus to the next filter. The shared cmd, da and dt
 * fields are replaced on each query.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class SHOWPCFIFFCOFCIDATA : Form
    {
        private DataLAccess dlac = new DataLAccess();
        /// <summary>
        /// One connection is shared by every look-up. PopulateLocationDataGridView closes it in
        /// finally after each query.
        /// </summary>
        private SqlConnection con;
        private SqlCommand cmd;
        private SqlDataAdapter da;
        private DataTable dt, dtPIFCI;
        private string passuid, pwd, gettype, session, organization;
        private bool isGridFocused;
        /// <summary>
        /// These are null until Load has run.
        /// </summary>
        private string gridoneexcelpath, gridtwoexcelpath, gridthreeexcelpath;

        public SHOWPCFIFFCOFCIDATA()
        {
            dlac.CreateConnection();
            // Only the connection string is copied, so con is a separate SqlConnection from the
            // one DataLAccess holds.
            con = new SqlConnection(dlac.SqlCon.ConnectionString);
            InitializeComponent();
        }

        /// <summary>
        /// This only stores the three values and queries nothing. The fields stay null if it is
        /// never called.
        /// </summary>
        public void DATA(string passuid, string pwd, string gettype)
        {
            this.passuid = passuid;
            this.pwd = pwd;
            this.gettype = gettype;
        }

        /// <summary>
        /// Takes the session and firm from the owning LOGIN, as the bill screens do, and the
        /// workbook paths from the MENUPATH folder of SETTING.ini.
        /// </summary>
        private void SHOWPCFIFFCOFCIDATA_Load(object sender, EventArgs e)
        {
            try
            {
                // If the owner is not a LOGIN, the cast throws. A null owner throws on the next
                // line instead. Either way the catch shows the message and the session, firm and
                // paths stay unset.
                LOGIN objLogin = (LOGIN)this.Owner;
                // The firm is the caption text after the first "->". For "MAIN->FIRM A" this gives
                // "FIRM A". With no "->", IndexOf returns -1, so the substring starts at index 1
                // and drops only the first character.
                organization = objLogin.Text.Substring(objLogin.Text.IndexOf("->") + 2);
                session = objLogin.label13.Text;
                CLASS.IniFile ini = new CLASS.IniFile(@"C:\TMSSOFTWAREREPORTS\SETTING.ini");
                string menupath = ini.IniReadValue("SP", "MENUPATH");
                // The folder and file name are joined by plain concatenation, so MENUPATH must end
                // in a backslash. For example, C:\Menu\ gives C:\Menu\PCFIFFCOENTRY.xlsx.
                gridoneexcelpath = menupath + "PCFIFFCOENTRY.xlsx";
                gridtwoexcelpath = menupath + "FCIENTRYONE.xlsx";
                gridthreeexcelpath = menupath + "FCIENTRYTWO.xlsx";
                maskedTBFromDate.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The search button runs the same search as the layout switch, with the layout checked.
        /// </summary>
        private void btnSEARCH_Click(object sender, EventArgs e)
        {
            FINDDATA();
        }

        /// <summary>
        /// Suggestions for the loading point from SP_LEDGERKEYUP (FROMLOCATION), as SHOWRRDATA
        /// fetches them; null for blank text or an SqlException.
        /// </summary>
        private DataTable PopulateFromLocationDataGridView()
        {
            return PopulateLocationDataGridView(txtFROMLOCATION, "FROMLOCATION");
        }

        private DataTable PopulateLocationDataGridView(TextBox box, string action)
        {
            try
            {
                // Blank or whitespace-only text returns null without a query.
                if (!string.IsNullOrEmpty(box.Text.Trim()))
                {
                    cmd = new SqlCommand("SP_LEDGERKEYUP", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    da.SelectCommand.Parameters.AddWithValue("@Action", action);
                    da.SelectCommand.Parameters.AddWithValue("@SearchTerm", box.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    da.SelectCommand.Parameters.AddWithValue("@Firm", organization);
                    dt = new DataTable();
                    da.Fill(dt);
                    return dt;
                }
                return null;
            }
            catch (SqlException)
            {
                return null;
            }
            finally
            {
                con.Close();
            }
        }

        // The unloading point and centre look-ups work as the loading point's: typing lists the
        // locations, Down enters the list, Enter in the box takes the first row and Enter in the
        // list the current one, Escape returns to the box, Shift+Tab hides the list.
        private void LOCATIONKEYUP(TextBox box, DataGridView list, string action)
        {
            if (!string.IsNullOrEmpty(box.Text.Trim()))
            {
                // The grid is shown before binding and hidden again if it ends up with no rows.
                list.Visible = true;
                list.DataSource = PopulateLocationDataGridView(box, action);
                list.Visible = list.Rows.Count > 0;
                if (list.Rows.Count > 0)
                {
                    // Row 0 is selected after binding, so the ClearSelection in
                    // DataBindingComplete does not undo it. CurrentCell is set as well, because
                    // LOCATIONLISTKEYDOWN reads the row from CurrentCell.
                    list.Rows[0].Selected = true;
                    list.CurrentCell = list.Rows[0].Cells[0];
                }
            }
            else
            {
                list.DataSource = null;
                list.Visible = false;
            }
        }

        private void LOCATIONKEYDOWN(TextBox box, DataGridView list, Control next, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                // Down only moves focus to the list. It does not change the selected row.
                this.ActiveControl = list;
            }
            if (e.KeyCode == Keys.Return && list.Visible && list.Rows.Count > 0)
            {
                box.Text = list.Rows[0].Cells[0].FormattedValue.ToString();
                list.Visible = false;
                next.Focus();
            }
        }

        private void LOCATIONLISTKEYDOWN(TextBox box, DataGridView list, Control next, KeyEventArgs e)
        {
            // The CurrentCell check guards against a grid with no current cell, whose RowIndex
            // could not be read.
            if (e.KeyCode == Keys.Return && list.Rows.Count > 0 && list.CurrentCell != null)
            {
                box.Text = list.Rows[list.CurrentCell.RowIndex].Cells[0].FormattedValue.ToString();
                list.Visible = false;
                next.Focus();
            }
            if (e.KeyCode == Keys.Escape)
            {
                // The text is selected from the start, ready to be retyped, and the list stays on
                // show.
                box.Select(0, box.Text.Trim().Length);
                box.Focus();
            }
        }

        /// <summary>
        /// Clearing here leaves the selection to the code that runs after binding.
        /// </summary>
        private void dgvFromLocation_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e) { dgvFromLocation.ClearSelection(); }
        private void dgvFromLocation_KeyDown(object sender, KeyEventArgs e) { LOCATIONLISTKEYDOWN(txtFROMLOCATION, dgvFromLocation, txtTOLOCATION, e); }

        private void txtTOLOCATION_KeyPress(object sender, KeyPressEventArgs e) { toolTipTitle.Hide(txtTOLOCATION); }
        private void txtTOLOCATION_KeyDown(object sender, KeyEventArgs e) { LOCATIONKEYDOWN(txtTOLOCATION, dgvToLocation, txtCENTER, e); }
        /// <summary>
        /// Shift+Tab hides the list, so it does not stay open once focus moves back.
        /// </summary>
        private void txtTOLOCATION_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) { if (e.KeyData == (Keys.Shift | Keys.Tab)) dgvToLocation.Visible = false; }
        private void txtTOLOCATION_KeyUp(object sender, KeyEventArgs e) { LOCATIONKEYUP(txtTOLOCATION, dgvToLocation, "TOLOCATION"); }
        private void dgvToLocation_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e) { dgvToLocation.ClearSelection(); }
        private void dgvToLocation_KeyDown(object sender, KeyEventArgs e) { LOCATIONLISTKEYDOWN(txtTOLOCATION, dgvToLocation, txtCENTER, e); }

        private void txtCENTER_KeyPress(object sender, KeyPressEventArgs e) { toolTipTitle.Hide(txtCENTER); }
        /// <summary>
        /// Enter from the centre box moves focus to cmbENTRYTYPE, the last stop of the look-up
        /// chain.
        /// </summary>
        private void txtCENTER_KeyDown(object sender, KeyEventArgs e) { LOCATIONKEYDOWN(txtCENTER, dgvCenter, cmbENTRYTYPE, e); }
        private void txtCENTER_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) { if (e.KeyData == (Keys.Shift | Keys.Tab)) dgvCenter.Visible = false; }
        /// <summary>
        /// The centre box queries with the FROMLOCATION action, so it lists the same locations as
        /// the loading point.
        /// </summary>
        private void txtCENTER_KeyUp(object sender, KeyEventArgs e) { LOCATIONKEYUP(txtCENTER, dgvCenter, "FROMLOCATION"); }
        private void dgvCenter_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e) { dgvCenter.ClearSelection(); }
        private void dgvCenter_KeyDown(object sender, KeyEventArgs e) { LOCATIONLISTKEYDOWN(txtCENTER, dgvCenter, cmbENTRYTYPE, e); }

        protected override void Dispose(bool disposing)
        {
            // Only an explicit dispose releases the designer components. The finalizer path skips
            // them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
