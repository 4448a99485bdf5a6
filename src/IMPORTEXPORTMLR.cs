/*
 * Moves master data between the SQL Server tables and Excel workbooks for six record kinds chosen
 * in the type box: materials, locations, and four kinds of TELRONO_ROUTE rows. Each of the three
 * buttons dispatches on the type text. Blank Format writes an empty workbook with one header row
 * into the folder in the path box. Export copies that blank workbook to an Import*.xlsx file and
 * fills it from the database starting at row 2. Import reads a chosen workbook through the ACE OLE
 * DB provider and inserts or updates one table row per sheet row. The path box is a folder for
 * Blank Format and Export but a file for Import, and every database step opens and closes the
 * single shared connection around one command.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Drawing;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class IMPORTEXPORTMLR : Form
    {

        /// <summary>
        /// State shared by every handler. con is the one connection that all imports and exports
        /// use, cmd and reader hold the latest command and lookup result, da holds the latest
        /// adapter, and each export fills its own DataSet before writing it to the sheet.
        /// </summary>
        SqlConnection con; SqlDataAdapter da; SqlCommand cmd; SqlDataReader reader; DataSet dsMATERIAL; DataSet dsLOCATION; DataSet dsGROUPKM; DataSet dsRATEKM; DataSet dsLOCATIONKM; DataSet dsLOCATIONFR; DataTable dt;
        /// <summary>
        /// data, i and j are fields rather than locals, so each export's nested loop overwrites
        /// them; no value in them carries over between calls.
        /// </summary>
        String data;
        int i;
        int j;


        /// <summary>
        /// Default folder. The Load handler replaces it with the MENUPATH setting, and
        /// cmbIETYPE_TextChanged copies it back into the path box whenever the type changes.
        /// </summary>
        String filepath = @"D:\MENU\\";
        /// <summary>
        /// Supplies the connection string. CreateConnection must run before SqlCon is read in the
        /// constructor.
        /// </summary>
        DataLAccess dlac = new DataLAccess();

        /// <summary>
        /// Builds con from the data layer's connection string before the controls exist. con starts
        /// closed, and every method leaves it closed again between operations.
        /// </summary>
        public IMPORTEXPORTMLR()
        {
            dlac.CreateConnection();
            // A separate SqlConnection object is made from the same string, so opening and closing
            // con does not change the state of the one held by dlac.
            con = new SqlConnection(dlac.SqlCon.ConnectionString);
            InitializeComponent();
        }
        /// <summary>
        /// Reads the MENUPATH key of section SP from the settings file, makes it both the
        /// remembered folder and the shown path, then focuses the type box.
        /// </summary>
        private void IMPORTEXPORTMLR_Load(object sender, EventArgs e)
        {
            TRANSPORTMANAGEMENTSOFTWARE.CLASS.IniFile ini = new CLASS.IniFile(@"C:\TMSSOFTWAREREPORTS\SETTING.ini");
            // The value read here becomes the folder that every Blank Format and Export uses,
            // unless the user edits the box.
            filepath = ini.IniReadValue("SP", "MENUPATH");
            txtFILEPATH.Text = filepath;
            // Focus starts on the type box, so pressing Enter, which the form's KeyDown turns into
            // a focus move, walks the remaining controls in tab order from here.
            cmbIETYPE.Focus();
        }



        /// <summary>
        /// Lets the user pick the workbook to import. Its full file name goes into the path box,
        /// and the import methods pass that to the provider as the data source.
        /// </summary>
        private void btnBROWSE_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            // Cancelling the dialog leaves the path box unchanged.
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // Browse only after choosing the type, because any later change to the type box
                // resets the path box to the folder.
                txtFILEPATH.Text = ofd.FileName.ToString();
            }
        }

        /// <summary>
        /// Delete produces no character, so KeyPress below never sees it; blocking it here keeps
        /// the combo text from being erased.
        /// </summary>
        private void cmbIETYPE_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                e.Handled = true;
        }

        private void cmbIETYPE_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Swallows every typed character, so the type text normally changes only by picking a
            // list item and matches one of the six strings the dispatchers compare against.
            e.Handled = true;
        }

        /// <summary>
        /// Runs the import that matches the chosen type. The tests are separate ifs on the trimmed
        /// text, so exactly one import runs for any of the six list items and none runs for other
        /// text.
        /// </summary>
        private void btnIMPORT_Click(object sender, EventArgs e)
        {
            if (cmbIETYPE.Text.Trim().Equals("MATERIAL"))
            {
                IMPORTMATERIALSHEET();
            }
            if (cmbIETYPE.Text.Trim().Equals("LOCATION"))
            {
                IMPORTLOCATIONSHEET();
            }
            if (cmbIETYPE.Text.Trim().Equals("GROUP(KM)"))
            {
                IMPORTGROUPKMSHEET();
            }
            if (cmbIETYPE.Text.Trim().Equals("RATE(KM)"))
            {
                IMPORTRATEKMSHEET();
            }
            if (cmbIETYPE.Text.Trim().Equals("LOCATION(KM)"))
            {
                IMPORTLOCATIONKMSHEET();
            }
            if (cmbIETYPE.Text.Trim().Equals("LOCATION(FREIGHT)"))
            {
                IMPORTFRLOCATIONSHEET();
            }
        }

        /// <summary>
        /// Turns a database null (a blank cell in the sheet) into an empty text, so the
        /// IsNullOrEmpty fallbacks in the imports apply to it, and a row whose first cell is blank
        /// is skipped.
        /// </summary>
        protected string valid(OleDbDataReader myreader, int stval)
        {
            // Columns are read by position, not by header text. Every import therefore depends on
            // the sheet keeping the column order its blank format wrote: renaming a header does no
            // harm, but moving a column does.
            object val = myreader[stval];
            if (val != System.DBNull.Value)
            {
                return val.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Upserts materials from the sheet named Material. A row whose Particular already exists
        /// gets its PBKG replaced, and any other row is inserted as active. The name in column A is
        /// the key, and the value in column B is stored exactly as read.
        /// </summary>
        private void IMPORTMATERIALSHEET()
        {
            OleDbConnection excelcon = new OleDbConnection();
            try
            {
                // The path box must hold the workbook's file name here, not the folder the exports
                // use. Path.GetFullPath makes a relative entry absolute against the current
                // directory. No HDR setting is given, so the provider takes the first sheet row as
                // column names, and the header row written by the blank format is not read as
                // data.
                excelcon.ConnectionString = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + Path.GetFullPath(txtFILEPATH.Text.Trim()) + ";Extended Properties=Excel 12.0";
                // A sheet name followed by $ selects the whole worksheet. It must match the name
                // MATERIALSHEET gives the sheet; otherwise the command fails and the catch reports
                // an invalid file.
                string getexceldata = "select * from [Material$]";
                OleDbCommand excelcom = new OleDbCommand(getexceldata, excelcon);
                excelcon.Open();
                // Rows are streamed one at a time. excelcon stays open for the whole loop, while
                // con is opened and closed for each row.
                OleDbDataReader dr = excelcom.ExecuteReader();

                string particular = "";
                string pbkg = "";
                while (dr.Read())
                {
                    particular = valid(dr, 0);
                    pbkg = valid(dr, 1);
                    // Rows with a blank key cell are skipped before any database work, so empty
                    // lines below the data are ignored.
                    if (particular == "") continue;

                    // Open and Close bracket every statement. The lookup opens con, and con is
                    // closed again before the update or insert reopens it.
                    con.Open();
                    String query = "select * from TELRONO_PARTICULAR where Particular=@Particular";
                    cmd = new SqlCommand(query, con);
                    cmd.Parameters.AddWithValue("@Particular", particular);
                    // Only whether a matching row exists is used. If the table already holds
                    // several rows with this Particular, the update changes all of them.
                    reader = cmd.ExecuteReader();
                    if (reader != null && reader.HasRows)
                    {
                        con.Close();
                        // The update touches PBKG alone, so Active and every other column keep
                        // their values.
                        String upquery = "update TELRONO_PARTICULAR set PBKG=@PBKG where Particular=@Particular";
                        cmd = new SqlCommand(upquery, con);
                        cmd.Parameters.AddWithValue("@Particular", particular);
                        cmd.Parameters.AddWithValue("@PBKG", pbkg);

                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();
                    }
                    else
                    {
                        con.Close();

                        // New rows start active. PBKG goes in as the raw cell text, which is empty
                        // when column B is blank.
                        String insquery = "insert into TELRONO_PARTICULAR(Particular,PBKG,Active)" +
                            "values(@Particular,@PBKG,@Active)";
                        cmd = new SqlCommand(insquery, con);
                        cmd.Parameters.AddWithValue("@Particular", particular);
                        cmd.Parameters.AddWithValue("@PBKG", pbkg);
                        cmd.Parameters.AddWithValue("@Active", 1);
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();

                    }

                }
                excelcon.Close();
                // Reached only when every row has gone through. A failure part way leaves the
                // earlier rows already written, because each statement commits on its own.
                MessageBox.Show("Material Import Successfully");
            }
            catch (DataException exp)
            {
                // Both catches show the exception text first and then the same general message.
                MessageBox.Show(exp.Message.ToString());
                MessageBox.Show("Not a Valid File or Format");
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message.ToString());
                MessageBox.Show("Not a Valid File or Format");
            }
            finally
            {
                // Releases the workbook even when reading fails, so the file can be opened or
                // overwritten afterwards, and the database connection, so the next import can open it.
                excelcon.Close();
                con.Close();
            }
        }

        /// <summary>
        /// Adds locations from the sheet named Location, one per non-blank cell in column A.
        /// Existing locations are left untouched, so this import only ever adds rows and never
        /// changes or removes any.
        /// </summary>
        private void IMPORTLOCATIONSHEET()
        {
            OleDbConnection excelcon = new OleDbConnection();
            try
            {
                excelcon.ConnectionString = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + Path.GetFullPath(txtFILEPATH.Text.Trim()) + ";Extended Properties=Excel 12.0";
                string getexceldata = "select * from [Location$]";
                OleDbCommand excelcom = new OleDbCommand(getexceldata, excelcon);
                excelcon.Open();
                OleDbDataReader dr = excelcom.ExecuteReader();

                string location = "";
                while (dr.Read())
                {
                    location = valid(dr, 0);
                    if (location == "") continue;

                    con.Open();
                    String query = "select * from TELRONO_LOCATION where Location=@Location";
                    cmd = new SqlCommand(query, con);
                    cmd.Parameters.AddWithValue("@Location", location);
                    reader = cmd.ExecuteReader();
                    // A match means the location is already stored, so the connection is closed
                    // and nothing else happens for that row.
                    if (reader != null && reader.HasRows)
                    {
                        con.Close();
                    }
                    else
                    {
                        con.Close();
                        // New locations are inserted as active, with DefLoc set to 0.
                        String insquery = "insert into TELRONO_LOCATION(Location,DefLoc,Active)" +
                            "values(@Location,@DefLoc,@Active)";
                        cmd = new SqlCommand(insquery, con);
                        cmd.Parameters.AddWithValue("@Location", location);
                        cmd.Parameters.AddWithValue("@DefLoc", 0);
                        cmd.Parameters.AddWithValue("@Active", 1);
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();
                    }
                }
                excelcon.Close();
                MessageBox.Show("Location Import Successfully");
            }
            catch (DataException exp)
            {
                MessageBox.Show(exp.Message.ToString());
                MessageBox.Show("Not a Valid File or Format");
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message.ToString());
                MessageBox.Show("Not a Valid File or Format");
            }
            finally
            {
                excelcon.Close();
                con.Close();
            }
        }

        /// <summary>
        /// Upserts KMGROUP rows of TELRONO_ROUTE from the sheet Group(KM). Its seven columns are
        /// read in the order GROUPKMSHEET writes them: group id, group number, centre, from, to,
        /// distance and unloading.
        /// </summary>
        private void IMPORTGROUPKMSHEET()
        {
            OleDbConnection excelcon = new OleDbConnection();
            try
            {
                excelcon.ConnectionString = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + Path.GetFullPath(txtFILEPATH.Text.Trim()) + ";Extended Properties=Excel 12.0";
                // Must match the worksheet name that GROUPKMSHEET creates and EXPORTGROUPKMSHEET
                // looks up.
                string getexceldata = "select * from [Group(KM)$]";
                OleDbCommand excelcom = new OleDbCommand(getexceldata, excelcon);
                excelcon.Open();
                OleDbDataReader dr = excelcom.ExecuteReader();

                string GROUPSID = "";
                string GROUPNO = "";
                string CENTRELOCATION = "";
                string FROMLOCATION = "";
                string TOLOCATION = "";
                string DISTANCE = "";
                string UNLOADING = "";
                while (dr.Read())
                {
                    // Column A fills GROUPSID, which is written to the GROUPID column. A blank
                    // column A skips the row even when the other cells hold data.
                    GROUPSID = valid(dr, 0);
                    GROUPNO = valid(dr, 1);
                    CENTRELOCATION = valid(dr, 2);
                    FROMLOCATION = valid(dr, 3);
                    TOLOCATION = valid(dr, 4);
                    DISTANCE = valid(dr, 5);
                    UNLOADING = valid(dr, 6);
                    if (GROUPSID == "") continue;

                    // Opened for the existence lookup only; the branches below close it before
                    // their own statement.
                    con.Open();

                    // TELRONO_ROUTE holds four kinds of row, told apart by TYPE: KMGROUP here, and
                    // KMRATE, KMLOCATION and FRLOCATION in the other imports. Each export filters
                    // on the same string, so the import and export strings must change together. A
                    // group row is identified by all five sheet keys plus TYPE.
                    String query = "select DISTANCE from TELRONO_ROUTE where GROUPID=@GROUPID and GROUPNO=@GROUPNO and CENTRELOCATION=@CENTRELOCATION and FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE";
                    cmd = new SqlCommand(query, con);
                    cmd.Parameters.AddWithValue("@GROUPID", GROUPSID);
                    cmd.Parameters.AddWithValue("@GROUPNO", GROUPNO);
                    cmd.Parameters.AddWithValue("@CENTRELOCATION", CENTRELOCATION);
                    cmd.Parameters.AddWithValue("@FROMLOCATION", FROMLOCATION);
                    cmd.Parameters.AddWithValue("@TOLOCATION", TOLOCATION);
                    cmd.Parameters.AddWithValue("@TYPE", "KMGROUP");
                    reader = cmd.ExecuteReader();
                    if (reader != null && reader.HasRows)
                    {
                        con.Close();
                        // The update sets the new DISTANCE and UNLOADING on every row that matches
                        // all six conditions.
                        String upquery = "update TELRONO_ROUTE set UNLOADING=@UNLOADING," +
                            "DISTANCE=@DISTANCE" +
                            " where GROUPID=@GROUPID and GROUPNO=@GROUPNO and CENTRELOCATION=@CENTRELOCATION and FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE";
                        cmd = new SqlCommand(upquery, con);
                        cmd.Parameters.AddWithValue("@GROUPID", GROUPSID);
                        cmd.Parameters.AddWithValue("@TYPE", "KMGROUP");
                        cmd.Parameters.AddWithValue("@GROUPNO", GROUPNO);
                        cmd.Parameters.AddWithValue("@CENTRELOCATION", CENTRELOCATION);
                        cmd.Parameters.AddWithValue("@FROMLOCATION", FROMLOCATION);
                        cmd.Parameters.AddWithValue("@TOLOCATION", TOLOCATION);
                        // The sheet has no trip rate columns, so TRVP, TRFP and TRTP keep their
                        // values. A blank DISTANCE cell is stored as "0", and UNLOADING falls back
                        // to an empty string.
                        cmd.Parameters.AddWithValue("@DISTANCE", (!string.IsNullOrEmpty(DISTANCE) ? DISTANCE : "0"));
                        cmd.Parameters.AddWithValue("@UNLOADING", (!string.IsNullOrEmpty(UNLOADING) ? UNLOADING : ""));
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();
                    }
                    else
                    {
                        con.Close();

                        // A new group row gets TRVP, TRFP and TRTP set to 0 and is tagged KMGROUP,
                        // so the group export picks it up.
                        String insquery = "insert into TELRONO_ROUTE(GROUPID,GROUPNO,CENTRELOCATION,FROMLOCATION,TOLOCATION,TRVP,TRFP,TRTP,DISTANCE,UNLOADING,TYPE)" +
                            "values(@GROUPID,@GROUPNO,@CENTRELOCATION,@FROMLOCATION,@TOLOCATION,@TRVP,@TRFP,@TRTP,@DISTANCE,@UNLOADING,@TYPE)";
                        cmd = new SqlCommand(insquery, con);
                        cmd.Parameters.AddWithValue("@GROUPID", GROUPSID);
                        cmd.Parameters.AddWithValue("@GROUPNO", GROUPNO);
                        cmd.Parameters.AddWithValue("@CENTRELOCATION", CENTRELOCATION);
                        cmd.Parameters.AddWithValue("@FROMLOCATION", FROMLOCATION);
                        cmd.Parameters.AddWithValue("@TOLOCATION", TOLOCATION);
                        cmd.Parameters.AddWithValue("@TRVP", 0);
                        cmd.Parameters.AddWithValue("@TRFP", 0);
                        cmd.Parameters.AddWithValue("@TRTP", 0);
                        cmd.Parameters.AddWithValue("@DISTANCE", (!string.IsNullOrEmpty(DISTANCE) ? DISTANCE : "0"));
                        cmd.Parameters.AddWithValue("@UNLOADING", (!string.IsNullOrEmpty(UNLOADING) ? UNLOADING : ""));
                        cmd.Parameters.AddWithValue("@TYPE", "KMGROUP");
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();
                    }
                }
                excelcon.Close();
                MessageBox.Show("GROUP(KM) Import Successfully");
            }
            catch (DataException exp)
            {
                MessageBox.Show(exp.Message.ToString());
                MessageBox.Show("Not a Valid File or Format");
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message.ToString());
                MessageBox.Show("Not a Valid File or Format");
            }
            finally
            {
                excelcon.Close();
                con.Close();
            }
        }

        /// <summary>
        /// Upserts KMRATE rows from the sheet Rate(KM). The sheet's first column, headed TYPE, is
        /// the trip type and goes to TRIPTYPE; the table's own TYPE column always receives the
        /// constant KMRATE. A rate row is identified by trip type plus distance, so one trip type
        /// can hold a separate fare for each distance.
        /// </summary>
        private void IMPORTRATEKMSHEET()
        {
            OleDbConnection excelcon = new OleDbConnection();
            try
            {
                excelcon.ConnectionString = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + Path.GetFullPath(txtFILEPATH.Text.Trim()) + ";Extended Properties=Excel 12.0";
                string getexceldata = "select * from [Rate(KM)$]";
                OleDbCommand excelcom = new OleDbCommand(getexceldata, excelcon);
                excelcon.Open();
                OleDbDataReader dr = excelcom.ExecuteReader();

                string TYPE = "";
                string DISTANCE = "";
                string FAIR = "";
                while (dr.Read())
                {
                    TYPE = valid(dr, 0);
                    DISTANCE = valid(dr, 1);
                    FAIR = valid(dr, 2);
                    // Rows are skipped only when the trip type cell is blank; a row with a blank
                    // distance or fare is still processed.
                    if (TYPE == "") continue;
                    con.Open();

                    // FAIR is selected only so the query returns a column. The code reads no
                    // values, only HasRows.
                    String query = "select FAIR from TELRONO_ROUTE where TRIPTYPE=@TRIPTYPE and DISTANCE=@DISTANCE and TYPE=@TYPE";
                    cmd = new SqlCommand(query, con);
                    cmd.Parameters.AddWithValue("@TRIPTYPE", TYPE);
                    cmd.Parameters.AddWithValue("@DISTANCE", DISTANCE);
                    cmd.Parameters.AddWithValue("@TYPE", "KMRATE");
                    reader = cmd.ExecuteReader();
                    if (reader != null && reader.HasRows)
                    {
                        con.Close();
                        // Only FAIR changes on a match, and a blank fare cell is written as "0".
                        // For example, a sheet row with trip type A, distance 50 and an empty
                        // fare, where an A/50 row exists, sets that row's FAIR to "0".
                        String upquery = "update TELRONO_ROUTE set FAIR=@FAIR where TRIPTYPE=@TRIPTYPE and DISTANCE=@DISTANCE and TYPE=@TYPE";
                        cmd = new SqlCommand(upquery, con);
                        cmd.Parameters.AddWithValue("@FAIR", (!string.IsNullOrEmpty(FAIR) ? FAIR : "0"));
                        cmd.Parameters.AddWithValue("@TRIPTYPE", TYPE);
                        cmd.Parameters.AddWithValue("@DISTANCE", (!string.IsNullOrEmpty(DISTANCE) ? DISTANCE : "0"));
                        cmd.Parameters.AddWithValue("@TYPE", "KMRATE");
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();
                    }
                    else
                    {
                        con.Close();

                        // The insert fills only these four columns; this statement sets no other
                        // TELRONO_ROUTE column.
                        String insquery = "insert into TELRONO_ROUTE(DISTANCE,FAIR,TRIPTYPE,TYPE)" +
                            "values(@DISTANCE,@FAIR,@TRIPTYPE,@TYPE)";
                        cmd = new SqlCommand(insquery, con);

                        cmd.Parameters.AddWithValue("@DISTANCE", (!string.IsNullOrEmpty(DISTANCE) ? DISTANCE : "0"));
                        cmd.Parameters.AddWithValue("@FAIR", (!string.IsNullOrEmpty(FAIR) ? FAIR : "0"));
                        cmd.Parameters.AddWithValue("@TRIPTYPE", TYPE);
                        cmd.Parameters.AddWithValue("@TYPE", "KMRATE");
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();
                    }

                }
                excelcon.Close();
                MessageBox.Show("Rate(KM) Import Successfully");
            }
            catch (DataException exp)
            {
                MessageBox.Show(exp.Message.ToString());
                MessageBox.Show("Not a Valid File or Format");
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message.ToString());
                MessageBox.Show("Not a Valid File or Format");
            }
            finally
            {
                excelcon.Close();
                con.Close();
            }
        }

        /// <summary>
        /// Upserts KMLOCATION rows from the sheet Location(KM). The from and to locations form the
        /// key and the distance is the value. A blank from location skips the row, and a blank
        /// distance is stored as "0".
        /// </summary>
        private void IMPORTLOCATIONKMSHEET()
        {
            OleDbConnection excelcon = new OleDbConnection();
            try
            {
                excelcon.ConnectionString = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + Path.GetFullPath(txtFILEPATH.Text.Trim()) + ";Extended Properties=Excel 12.0";
                string getexceldata = "select * from [Location(KM)$]";
                OleDbCommand excelcom = new OleDbCommand(getexceldata, excelcon);
                excelcon.Open();
                OleDbDataReader dr = excelcom.ExecuteReader();

                string FROMLOCATION = "";
                string TOLOCATION = "";
                string DISTANCE = "";
                while (dr.Read())
                {
                    FROMLOCATION = valid(dr, 0);
                    TOLOCATION = valid(dr, 1);
                    DISTANCE = valid(dr, 2);
                    if (FROMLOCATION == "") continue;
                    con.Open();

                    // As in the rate import, the selected column is never read; only whether a row
                    // comes back decides between update and insert.
                    String query = "select FAIR from TELRONO_ROUTE where FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE";
                    cmd = new SqlCommand(query, con);
                    cmd.Parameters.AddWithValue("@FROMLOCATION", FROMLOCATION);
                    cmd.Parameters.AddWithValue("@TOLOCATION", TOLOCATION);
                    cmd.Parameters.AddWithValue("@TYPE", "KMLOCATION");
                    reader = cmd.ExecuteReader();
                    if (reader != null && reader.HasRows)
                    {
                        con.Close();
                        // A match changes DISTANCE only.
                        String upquery = "update TELRONO_ROUTE set DISTANCE=@DISTANCE where FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE";
                        cmd = new SqlCommand(upquery, con);
                        cmd.Parameters.AddWithValue("@DISTANCE", (!string.IsNullOrEmpty(DISTANCE) ? DISTANCE : "0"));
                        cmd.Parameters.AddWithValue("@FROMLOCATION", FROMLOCATION);
                        cmd.Parameters.AddWithValue("@TOLOCATION", TOLOCATION);
                        cmd.Parameters.AddWithValue("@TYPE", "KMLOCATION");
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();
                    }
                    else
                    {
                        con.Close();

                        // Inserted rows carry just the two locations, the distance and the
                        // KMLOCATION tag.
                        String insquery = "insert into TELRONO_ROUTE(FROMLOCATION,TOLOCATION,DISTANCE,TYPE)" +
                            "values(@FROMLOCATION,@TOLOCATION,@DISTANCE,@TYPE)";
                        cmd = new SqlCommand(insquery, con);

                        cmd.Parameters.AddWithValue("@FROMLOCATION", FROMLOCATION);
                        cmd.Parameters.AddWithValue("@TOLOCATION", TOLOCATION);
                        cmd.Parameters.AddWithValue("@DISTANCE", (!string.IsNullOrEmpty(DISTANCE) ? DISTANCE : "0"));
                        cmd.Parameters.AddWithValue("@TYPE", "KMLOCATION");

                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();
                    }

                }
                excelcon.Close();
                MessageBox.Show("Location(KM) Import Successfully");
            }
            catch (DataException exp)
            {
                MessageBox.Show(exp.Message.ToString());
                MessageBox.Show("Not a Valid File or Format");
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message.ToString());
                MessageBox.Show("Not a Valid File or Format");
            }
            finally
            {
                excelcon.Close();
                con.Close();
            }
        }

        /// <summary>
        /// Upserts FRLOCATION rows from the sheet Location(FR). They are keyed on from and to
        /// location like Location(KM), but the freight rate is stored in FAIR instead of a
        /// distance. TYPE is part of every lookup, so the same location pair can have both a
        /// KMLOCATION distance row and an FRLOCATION fare row, and neither import touches the
        /// other's row.
        /// </summary>
        private void IMPORTFRLOCATIONSHEET()
        {
            OleDbConnection excelcon = new OleDbConnection();
            try
            {
                excelcon.ConnectionString = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + Path.GetFullPath(txtFILEPATH.Text.Trim()) + ";Extended Properties=Excel 12.0";
                // The worksheet is named Location(FR) even though the list item reads
                // LOCATION(FREIGHT). This name must match FREIGHTKMSHEET and EXPORTFREIGHTKMSHEET.
                string getexceldata = "select * from [Location(FR)$]";
                OleDbCommand excelcom = new OleDbCommand(getexceldata, excelcon);
                excelcon.Open();
                OleDbDataReader dr = excelcom.ExecuteReader();

                string FROMLOCATION = "";
                string TOLOCATION = "";
                string FAIR = "";
                while (dr.Read())
                {
                    FROMLOCATION = valid(dr, 0);
                    TOLOCATION = valid(dr, 1);
                    FAIR = valid(dr, 2);
                    if (FROMLOCATION == "") continue;
                    con.Open();

                    String query = "select FAIR from TELRONO_ROUTE where FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE";
                    cmd = new SqlCommand(query, con);
                    cmd.Parameters.AddWithValue("@FROMLOCATION", FROMLOCATION);
                    cmd.Parameters.AddWithValue("@TOLOCATION", TOLOCATION);
                    cmd.Parameters.AddWithValue("@TYPE", "FRLOCATION");
                    reader = cmd.ExecuteReader();
                    if (reader != null && reader.HasRows)
                    {
                        con.Close();
                        // A blank fare replaces FAIR with "0" instead of keeping the old value.
                        String upquery = "update TELRONO_ROUTE set FAIR=@FAIR where FROMLOCATION=@FROMLOCATION and TOLOCATION=@TOLOCATION and TYPE=@TYPE";
                        cmd = new SqlCommand(upquery, con);
                        cmd.Parameters.AddWithValue("@FAIR", (!string.IsNullOrEmpty(FAIR) ? FAIR : "0"));
                        cmd.Parameters.AddWithValue("@FROMLOCATION", FROMLOCATION);
                        cmd.Parameters.AddWithValue("@TOLOCATION", TOLOCATION);
                        cmd.Parameters.AddWithValue("@TYPE", "FRLOCATION");
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();
                    }
                    else
                    {
                        con.Close();

                        // The new row gets only the location pair, the fare and the FRLOCATION
                        // tag.
                        String insquery = "insert into TELRONO_ROUTE(FROMLOCATION,TOLOCATION,FAIR,TYPE)" +
                            "values(@FROMLOCATION,@TOLOCATION,@FAIR,@TYPE)";
                        cmd = new SqlCommand(insquery, con);
                        cmd.Parameters.AddWithValue("@FROMLOCATION", FROMLOCATION);
                        cmd.Parameters.AddWithValue("@TOLOCATION", TOLOCATION);
                        cmd.Parameters.AddWithValue("@FAIR", (!string.IsNullOrEmpty(FAIR) ? FAIR : "0"));
                        cmd.Parameters.AddWithValue("@TYPE", "FRLOCATION");
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();
                    }

                }
                excelcon.Close();
                MessageBox.Show("Location(Freight) Import Successfully");
            }
            catch (DataException exp)
            {
                MessageBox.Show(exp.Message.ToString());
                MessageBox.Show("Not a Valid File or Format");
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message.ToString());
                MessageBox.Show("Not a Valid File or Format");
            }
            finally
            {
                excelcon.Close();
                con.Close();
            }
        }

        /// <summary>
        /// Runs the export for the chosen type. As in the import dispatcher, text that matches none
        /// of the six items does nothing.
        /// </summary>
        private void btnEXPORT_Click(object sender, EventArgs e)
        {
            if (cmbIETYPE.Text.Trim().Equals("MATERIAL"))
            {
                EXPORTMATERIALSHEET();
            }
            if (cmbIETYPE.Text.Trim().Equals("LOCATION"))
            {
                EXPORTLOCATIONSHEET();
            }
            if (cmbIETYPE.Text.Trim().Equals("GROUP(KM)"))
            {
                EXPORTGROUPKMSHEET();
            }
            if (cmbIETYPE.Text.Trim().Equals("RATE(KM)"))
            {
                EXPORTRATEKMSHEET();
            }
            if (cmbIETYPE.Text.Trim().Equals("LOCATION(KM)"))
            {
                EXPORTLOCATIONKMSHEET();
            }
            if (cmbIETYPE.Text.Trim().Equals("LOCATION(FREIGHT)"))
            {
                EXPORTFREIGHTKMSHEET();
            }

        }

        /// <summary>
        /// Writes every material row into ImportMaterial.xlsx, a copy of BlankFormatMaterial.xlsx,
        /// in the folder held by the path box. Column A gets Particular and column B gets PBKG, the
        /// same order IMPORTMATERIALSHEET reads back, so an exported file can be edited and
        /// imported again.
        /// </summary>
        private void EXPORTMATERIALSHEET()
        {
            try
            {
                String a = "select Particular,PBKG from TELRONO_PARTICULAR";
                da = new SqlDataAdapter(a, con);
                dsMATERIAL = new DataSet();
                // Fill opens con if it is closed and returns it to closed afterwards, so no
                // explicit Open is needed here.
                da.Fill(dsMATERIAL);

                // Here the text box is read as a folder holding the blank formats. A missing
                // folder stops here; a missing template ends in the catch below.
                DirectoryInfo newdir = new DirectoryInfo(txtFILEPATH.Text.Trim());
                if (!newdir.Exists)
                {
                    MessageBox.Show("First click on a Blank Format then click on Export");
                    return;
                }

                FileInfo template = new FileInfo(newdir.FullName + @"\BlankFormatMaterial.xlsx");
                // The output replaces any earlier export of the same kind. If that file is open
                // elsewhere, the delete throws and the catch shows the message.
                FileInfo newFile = new FileInfo(newdir.FullName + @"\ImportMaterial.xlsx");
                if (newFile.Exists)
                {
                    newFile.Delete();
                    // A fresh FileInfo is made after the delete, so the package constructor sees
                    // the file's current state rather than the state read before the delete.
                    newFile = new FileInfo(newdir.FullName + @"\ImportMaterial.xlsx");
                }
                // The package starts as a copy of the template and is saved to newFile, so the
                // template itself stays unchanged. A missing template makes this line throw, which
                // ends in the catch.
                using (ExcelPackage xlPackage = new ExcelPackage(newFile, template))
                {
                    // Looked up by name. If the template has no sheet called Material, the result
                    // is null and the first cell write throws, which the catch reports.
                    ExcelWorksheet worksheet = xlPackage.Workbook.Worksheets["Material"];

                    // Row 1 is left to the template's header, so table row i lands on sheet row i
                    // + 2 and column j on sheet column j + 1. For example, the third material (i =
                    // 2) goes to row 4, and its PBKG (j = 1) goes to column B, cell B4.
                    for (i = 0; i <= dsMATERIAL.Tables[0].Rows.Count - 1; i++)
                    {
                        for (j = 0; j <= dsMATERIAL.Tables[0].Columns.Count - 1; j++)
                        {
                            // Every value is written as its ToString text. Numbers therefore
                            // arrive in the sheet as text, and a database null becomes an empty
                            // string.
                            data = dsMATERIAL.Tables[0].Rows[i].ItemArray[j].ToString();
                            worksheet.Cells[i + 2, j + 1].Value = data;
                        }
                    }
                    // Shows the sheet in normal view rather than page layout view.
                    worksheet.View.PageLayoutView = false;
                    xlPackage.Save();
                    MessageBox.Show("Data(Material) Exported successfully");
                }
            }
            catch (Exception exp)
            {
                // Any failure, from the database read to the save, is reported the same way: the
                // exception message followed by the blank format hint.
                MessageBox.Show(exp.Message);
                MessageBox.Show("Please first create a blank format");
            }
        }

        /// <summary>
        /// Exports the Location column of every location row to ImportLocation.xlsx, using
        /// BlankFormatLocation.xlsx as the template. Only column A is filled, matching the one
        /// column IMPORTLOCATIONSHEET reads.
        /// </summary>
        private void EXPORTLOCATIONSHEET()
        {
            try
            {
                String a = "select Location from TELRONO_LOCATION";
                da = new SqlDataAdapter(a, con);
                dsLOCATION = new DataSet();
                da.Fill(dsLOCATION);

                DirectoryInfo newdir = new DirectoryInfo(txtFILEPATH.Text.Trim());
                if (!newdir.Exists)
                {
                    MessageBox.Show("First click on a Blank Format then click on Export");
                    return;
                }

                FileInfo template = new FileInfo(newdir.FullName + @"\BlankFormatLocation.xlsx");
                FileInfo newFile = new FileInfo(newdir.FullName + @"\ImportLocation.xlsx");
                if (newFile.Exists)
                {
                    newFile.Delete();
                    newFile = new FileInfo(newdir.FullName + @"\ImportLocation.xlsx");
                }
                using (ExcelPackage xlPackage = new ExcelPackage(newFile, template))
                {
                    ExcelWorksheet worksheet = xlPackage.Workbook.Worksheets["Location"];

                    for (i = 0; i <= dsLOCATION.Tables[0].Rows.Count - 1; i++)
                    {
                        for (j = 0; j <= dsLOCATION.Tables[0].Columns.Count - 1; j++)
                        {
                            data = dsLOCATION.Tables[0].Rows[i].ItemArray[j].ToString();
                            worksheet.Cells[i + 2, j + 1].Value = data;
                        }
                    }
                    worksheet.View.PageLayoutView = false;
                    xlPackage.Save();
                    MessageBox.Show("Data(Location) Exported successfully");
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
                MessageBox.Show("Please first create a blank format");
            }
        }

        /// <summary>
        /// Exports KMGROUP route rows into ImportGroupKM.xlsx. The select lists columns in the
        /// order of the sheet headers: GROUPID to A, GROUPNO to B, CENTRELOCATION to C,
        /// FROMLOCATION to D, TOLOCATION to E, DISTANCE to F and UNLOADING to G.
        /// </summary>
        private void EXPORTGROUPKMSHEET()
        {
            try
            {
                String a = "select GROUPID,GROUPNO,CENTRELOCATION,FROMLOCATION,TOLOCATION,DISTANCE,UNLOADING from TELRONO_ROUTE where TYPE=@TYPE";
                da = new SqlDataAdapter(a, con);
                // Uses the same tag the group import writes, so only group rows come out, never
                // the rate or location rows that share the table.
                da.SelectCommand.Parameters.AddWithValue("@TYPE", "KMGROUP");
                dsGROUPKM = new DataSet();
                da.Fill(dsGROUPKM);

                DirectoryInfo newdir = new DirectoryInfo(txtFILEPATH.Text.Trim());
                if (!newdir.Exists)
                {
                    MessageBox.Show("First click on a Blank Format then click on Export");
                    return;
                }

                FileInfo template = new FileInfo(newdir.FullName + @"\BlankFormatGroupKM.xlsx");
                FileInfo newFile = new FileInfo(newdir.FullName + @"\ImportGroupKM.xlsx");
                if (newFile.Exists)
                {
                    newFile.Delete();
                    newFile = new FileInfo(newdir.FullName + @"\ImportGroupKM.xlsx");
                }
                using (ExcelPackage xlPackage = new ExcelPackage(newFile, template))
                {
                    ExcelWorksheet worksheet = xlPackage.Workbook.Worksheets["Group(KM)"];

                    for (i = 0; i <= dsGROUPKM.Tables[0].Rows.Count - 1; i++)
                    {
                        for (j = 0; j <= dsGROUPKM.Tables[0].Columns.Count - 1; j++)
                        {
                            data = dsGROUPKM.Tables[0].Rows[i].ItemArray[j].ToString();
                            worksheet.Cells[i + 2, j + 1].Value = data;
                        }
                    }
                    worksheet.View.PageLayoutView = false;
                    xlPackage.Save();
                    MessageBox.Show("Data(Group(KM)) Exported successfully");
                }
            }
            catch (Exception exp)
            {
                // Unlike the other exports, this one shows the whole exception text, stack trace
                // included.
                MessageBox.Show(exp.ToString());
                MessageBox.Show("Please first create a blank format");
            }
        }

        /// <summary>
        /// Exports KMRATE rows as trip type, distance and fare into columns A to C of
        /// ImportRateKM.xlsx. TRIPTYPE fills the column headed TYPE, just as the rate import reads
        /// it back.
        /// </summary>
        private void EXPORTRATEKMSHEET()
        {
            try
            {
                String a = "select TRIPTYPE,DISTANCE,FAIR from TELRONO_ROUTE where TYPE=@TYPE";
                da = new SqlDataAdapter(a, con);
                da.SelectCommand.Parameters.AddWithValue("@TYPE", "KMRATE");
                dsRATEKM = new DataSet();
                da.Fill(dsRATEKM);

                DirectoryInfo newdir = new DirectoryInfo(txtFILEPATH.Text.Trim());
                if (!newdir.Exists)
                {
                    MessageBox.Show("First click on a Blank Format then click on Export");
                    return;
                }

                // Template and output both sit in the folder named by the path box, so Blank
                // Format must have run for this type in that same folder.
                FileInfo template = new FileInfo(newdir.FullName + @"\BlankFormatRateKM.xlsx");
                FileInfo newFile = new FileInfo(newdir.FullName + @"\ImportRateKM.xlsx");
                if (newFile.Exists)
                {
                    newFile.Delete();
                    newFile = new FileInfo(newdir.FullName + @"\ImportRateKM.xlsx");
                }
                using (ExcelPackage xlPackage = new ExcelPackage(newFile, template))
                {
                    ExcelWorksheet worksheet = xlPackage.Workbook.Worksheets["Rate(KM)"];

                    for (i = 0; i <= dsRATEKM.Tables[0].Rows.Count - 1; i++)
                    {
                        for (j = 0; j <= dsRATEKM.Tables[0].Columns.Count - 1; j++)
                        {
                            data = dsRATEKM.Tables[0].Rows[i].ItemArray[j].ToString();
                            worksheet.Cells[i + 2, j + 1].Value = data;
                        }
                    }
                    worksheet.View.PageLayoutView = false;
                    xlPackage.Save();
                    MessageBox.Show("Data(Rate(KM)) Exported successfully");
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
                MessageBox.Show("Please first create a blank format");
            }
        }

        /// <summary>
        /// Exports KMLOCATION rows as from location, to location and distance into
        /// ImportLocationKM.xlsx, using the Location(KM) sheet of its blank format.
        /// </summary>
        private void EXPORTLOCATIONKMSHEET()
        {
            try
            {
                String a = "select FROMLOCATION,TOLOCATION,DISTANCE from TELRONO_ROUTE where TYPE=@TYPE";
                da = new SqlDataAdapter(a, con);
                da.SelectCommand.Parameters.AddWithValue("@TYPE", "KMLOCATION");
                dsLOCATIONKM = new DataSet();
                da.Fill(dsLOCATIONKM);

                DirectoryInfo newdir = new DirectoryInfo(txtFILEPATH.Text.Trim());
                if (!newdir.Exists)
                {
                    MessageBox.Show("First click on a Blank Format then click on Export");
                    return;
                }

                FileInfo template = new FileInfo(newdir.FullName + @"\BlankFormatLocationKM.xlsx");
                FileInfo newFile = new FileInfo(newdir.FullName + @"\ImportLocationKM.xlsx");
                if (newFile.Exists)
                {
                    newFile.Delete();
                    newFile = new FileInfo(newdir.FullName + @"\ImportLocationKM.xlsx");
                }
                using (ExcelPackage xlPackage = new ExcelPackage(newFile, template))
                {
                    ExcelWorksheet worksheet = xlPackage.Workbook.Worksheets["Location(KM)"];

                    for (i = 0; i <= dsLOCATIONKM.Tables[0].Rows.Count - 1; i++)
                    {
                        for (j = 0; j <= dsLOCATIONKM.Tables[0].Columns.Count - 1; j++)
                        {
                            data = dsLOCATIONKM.Tables[0].Rows[i].ItemArray[j].ToString();
                            worksheet.Cells[i + 2, j + 1].Value = data;
                        }
                    }
                    worksheet.View.PageLayoutView = false;
                    xlPackage.Save();
                    MessageBox.Show("Data(Location(KM)) Exported successfully");
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
                MessageBox.Show("Please first create a blank format");
            }
        }

        /// <summary>
        /// Exports FRLOCATION rows as from location, to location and fare into
        /// ImportLocationFR.xlsx, using the Location(FR) sheet of BlankFormatLocationFR.xlsx.
        /// </summary>
        private void EXPORTFREIGHTKMSHEET()
        {
            try
            {
                String a = "select FROMLOCATION,TOLOCATION,FAIR from TELRONO_ROUTE where TYPE=@TYPE";
                da = new SqlDataAdapter(a, con);
                da.SelectCommand.Parameters.AddWithValue("@TYPE", "FRLOCATION");
                dsLOCATIONFR = new DataSet();
                da.Fill(dsLOCATIONFR);

                DirectoryInfo newdir = new DirectoryInfo(txtFILEPATH.Text.Trim());
                if (!newdir.Exists)
                {
                    MessageBox.Show("First click on a Blank Format then click on Export");
                    return;
                }

                FileInfo template = new FileInfo(newdir.FullName + @"\BlankFormatLocationFR.xlsx");
                FileInfo newFile = new FileInfo(newdir.FullName + @"\ImportLocationFR.xlsx");
                if (newFile.Exists)
                {
                    newFile.Delete();
                    newFile = new FileInfo(newdir.FullName + @"\ImportLocationFR.xlsx");
                }
                using (ExcelPackage xlPackage = new ExcelPackage(newFile, template))
                {
                    ExcelWorksheet worksheet = xlPackage.Workbook.Worksheets["Location(FR)"];

                    for (i = 0; i <= dsLOCATIONFR.Tables[0].Rows.Count - 1; i++)
                    {
                        for (j = 0; j <= dsLOCATIONFR.Tables[0].Columns.Count - 1; j++)
                        {
                            data = dsLOCATIONFR.Tables[0].Rows[i].ItemArray[j].ToString();
                            worksheet.Cells[i + 2, j + 1].Value = data;
                        }
                    }
                    worksheet.View.PageLayoutView = false;
                    xlPackage.Save();
                    MessageBox.Show("Data(Location(FR)) Exported successfully");
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
                MessageBox.Show("Please first create a blank format");
            }
        }

        /// <summary>
        /// Creates the empty template workbook for the chosen type. Export needs this template in
        /// the same folder before it can run.
        /// </summary>
        private void btnBLANKFORMAT_Click(object sender, EventArgs e)
        {
            if (cmbIETYPE.Text.Trim().Equals("MATERIAL"))
            {
                MATERIALSHEET();
            }
            if (cmbIETYPE.Text.Trim().Equals("LOCATION"))
            {
                LOCATIONSHEET();
            }
            if (cmbIETYPE.Text.Trim().Equals("GROUP(KM)"))
            {
                GROUPKMSHEET();
            }
            if (cmbIETYPE.Text.Trim().Equals("RATE(KM)"))
            {
                RATEKMSHEET();
            }
            if (cmbIETYPE.Text.Trim().Equals("LOCATION(KM)"))
            {
                LOCATIONKMSHEET();
            }
            if (cmbIETYPE.Text.Trim().Equals("LOCATION(FREIGHT)"))
            {
                FREIGHTKMSHEET();
            }
        }

        /// <summary>
        /// Creates BlankFormatMaterial.xlsx in the folder from the path box, with one sheet named
        /// Material and a bold, filled header row MATERIAL, BAG/KG. The material export and import
        /// depend on the sheet name and the header count.
        /// </summary>
        private void MATERIALSHEET()
        {
            try
            {
                // Creates the folder and any missing parent folders, and does nothing if it
                // already exists. If the folder cannot be created the call throws and the general
                // catch runs.
                Directory.CreateDirectory(txtFILEPATH.Text.Trim());
                DirectoryInfo newdir = new DirectoryInfo(txtFILEPATH.Text.Trim());
                if (!newdir.Exists)
                {
                    MessageBox.Show("Output Directory doesn't Exist.Please Create Directory on this location");
                }
                FileInfo newFile = new FileInfo(newdir.FullName + @"\BlankFormatMaterial.xlsx");
                // An older template is deleted first, so the package builds a new workbook instead
                // of opening the existing file, where adding a second sheet named Material would
                // fail. A file held open elsewhere makes the delete throw.
                if (newFile.Exists)
                {
                    newFile.Delete();
                    newFile = new FileInfo(newdir.FullName + @"\BlankFormatMaterial.xlsx");
                }
                using (ExcelPackage excelPackage = new ExcelPackage(newFile))
                {
                    // Worksheets.Add names the sheet. The import's [Material$] query and the
                    // export's lookup both rely on this exact name.
                    ExcelWorksheet workSheet = excelPackage.Workbook.Worksheets.Add("Material");
                    //First add the headers
                    workSheet.Cells[1, 1].Value = "MATERIAL";
                    workSheet.Cells[1, 2].Value = "BAG/KG";

                    // The styled range covers A1 through B1, one cell per header. The other blank
                    // formats widen it to their own header count.
                    using (ExcelRange Rng = workSheet.Cells[1, 1, 1, 2])
                    {
                        Rng.Style.Font.Bold = true;
                        Rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        Rng.Style.Fill.BackgroundColor.SetColor(Color.Azure);
                        Rng.Style.Font.Color.SetColor(Color.Black);
                    }

                    // Print header and footer. The footer fields are Excel codes filled in at
                    // print time with the page number and count, the sheet name, and the file path
                    // and name.
                    workSheet.HeaderFooter.OddHeader.CenteredText = "&24&U&\"Arial,Regular Bold\" Menu Items";
                    workSheet.HeaderFooter.OddFooter.RightAlignedText = string.Format("Page {0} of {1}", ExcelHeaderFooter.PageNumber, ExcelHeaderFooter.NumberOfPages);
                    workSheet.HeaderFooter.OddFooter.CenteredText = ExcelHeaderFooter.SheetName;
                    workSheet.HeaderFooter.OddFooter.LeftAlignedText = ExcelHeaderFooter.FilePath + ExcelHeaderFooter.FileName;
                    // Workbook properties only; this form never reads them back.
                    excelPackage.Workbook.Properties.Title = "Material";
                    excelPackage.Workbook.Properties.Author = "Example Author";
                    excelPackage.Workbook.Properties.Comments = "This excel sheet for Material";
                    excelPackage.Workbook.Properties.Company = "Example Company";
                    excelPackage.Save();
                    MessageBox.Show("Blank Format(Material) created Successfully");
                }
            }
            catch (SqlException exp)
            {
                exp.ToString();
            }
            catch (Exception X)
            {
                // Every other failure, such as a failed delete or save, shows the same hint about
                // an open workbook.
                MessageBox.Show("Excel Sheet might be open");
                X.ToString();
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Same steps as MATERIALSHEET for BlankFormatLocation.xlsx, with a single LOCATION header
        /// in A1 on the sheet Location.
        /// </summary>
        private void LOCATIONSHEET()
        {
            try
            {
                Directory.CreateDirectory(txtFILEPATH.Text.Trim());
                DirectoryInfo newdir = new DirectoryInfo(txtFILEPATH.Text.Trim());
                if (!newdir.Exists)
                {
                    MessageBox.Show("Output Directory doesn't Exist.Please Create Directory on this location");
                }
                FileInfo newFile = new FileInfo(newdir.FullName + @"\BlankFormatLocation.xlsx");
                if (newFile.Exists)
                {
                    newFile.Delete();
                    newFile = new FileInfo(newdir.FullName + @"\BlankFormatLocation.xlsx");
                }
                using (ExcelPackage excelPackage = new ExcelPackage(newFile))
                {
                    ExcelWorksheet workSheet = excelPackage.Workbook.Worksheets.Add("Location");
                    //First add the headers
                    workSheet.Cells[1, 1].Value = "LOCATION";

                    using (ExcelRange Rng = workSheet.Cells[1, 1, 1, 1])
                    {
                        Rng.Style.Font.Bold = true;
                        Rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        Rng.Style.Fill.BackgroundColor.SetColor(Color.Azure);
                        Rng.Style.Font.Color.SetColor(Color.Black);
                    }

                    workSheet.HeaderFooter.OddHeader.CenteredText = "&24&U&\"Arial,Regular Bold\" Menu Items";
                    workSheet.HeaderFooter.OddFooter.RightAlignedText = string.Format("Page {0} of {1}", ExcelHeaderFooter.PageNumber, ExcelHeaderFooter.NumberOfPages);
                    workSheet.HeaderFooter.OddFooter.CenteredText = ExcelHeaderFooter.SheetName;
                    workSheet.HeaderFooter.OddFooter.LeftAlignedText = ExcelHeaderFooter.FilePath + ExcelHeaderFooter.FileName;
                    excelPackage.Workbook.Properties.Title = "Location";
                    excelPackage.Workbook.Properties.Author = "Example Author";
                    excelPackage.Workbook.Properties.Comments = "This excel sheet for Location";
                    excelPackage.Workbook.Properties.Company = "Example Company";
                    excelPackage.Save();
                    MessageBox.Show("Blank Format(Location) created Successfully");
                }
            }
            catch (SqlException exp)
            {
                exp.ToString();
            }
            catch (Exception X)
            {
                MessageBox.Show("Excel Sheet might be open");
                X.ToString();
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Builds BlankFormatGroupKM.xlsx with the seven Group(KM) headers in A1 to G1. Their order
        /// is the column order the group import reads and the group export writes.
        /// </summary>
        private void GROUPKMSHEET()
        {
            try
            {
                Directory.CreateDirectory(txtFILEPATH.Text.Trim());
                DirectoryInfo newdir = new DirectoryInfo(txtFILEPATH.Text.Trim());
                if (!newdir.Exists)
                {
                    MessageBox.Show("Output Directory doesn't Exist.Please Create Directory on this location");
                }
                FileInfo newFile = new FileInfo(newdir.FullName + @"\BlankFormatGroupKM.xlsx");
                if (newFile.Exists)
                {
                    newFile.Delete();
                    newFile = new FileInfo(newdir.FullName + @"\BlankFormatGroupKM.xlsx");
                }
                using (ExcelPackage excelPackage = new ExcelPackage(newFile))
                {
                    ExcelWorksheet workSheet = excelPackage.Workbook.Worksheets.Add("Group(KM)");
                    //First add the headers
                    workSheet.Cells[1, 1].Value = "GROUP ID";
                    workSheet.Cells[1, 2].Value = "GROUP NO";
                    workSheet.Cells[1, 3].Value = "CENTRE LOCATION";
                    workSheet.Cells[1, 4].Value = "FROM LOCATION";
                    workSheet.Cells[1, 5].Value = "TO LOCATION";
                    workSheet.Cells[1, 6].Value = "DIST.(KM)";
                    workSheet.Cells[1, 7].Value = "UNLOADING RATE";

                    // Range A1:G1, matching the seven headers above.
                    using (ExcelRange Rng = workSheet.Cells[1, 1, 1, 7])
                    {
                        Rng.Style.Font.Bold = true;
                        Rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        Rng.Style.Fill.BackgroundColor.SetColor(Color.Azure);
                        Rng.Style.Font.Color.SetColor(Color.Black);
                    }

                    workSheet.HeaderFooter.OddHeader.CenteredText = "&24&U&\"Arial,Regular Bold\" Menu Items";
                    workSheet.HeaderFooter.OddFooter.RightAlignedText = string.Format("Page {0} of {1}", ExcelHeaderFooter.PageNumber, ExcelHeaderFooter.NumberOfPages);
                    workSheet.HeaderFooter.OddFooter.CenteredText = ExcelHeaderFooter.SheetName;
                    workSheet.HeaderFooter.OddFooter.LeftAlignedText = ExcelHeaderFooter.FilePath + ExcelHeaderFooter.FileName;
                    excelPackage.Workbook.Properties.Title = "Group(KM)";
                    excelPackage.Workbook.Properties.Author = "Example Author";
                    excelPackage.Workbook.Properties.Comments = "This excel sheet for Group(KM)";
                    excelPackage.Workbook.Properties.Company = "Example Company";
                    excelPackage.Save();
                    MessageBox.Show("Blank Format(Group(KM)) created Successfully");
                }
            }
            catch (SqlException exp)
            {
                exp.ToString();
            }
            catch (Exception X)
            {
                MessageBox.Show("Excel Sheet might be open");
                X.ToString();
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Builds BlankFormatRateKM.xlsx with the headers TYPE, DIST.(KM) and FAIR on the sheet
        /// Rate(KM), in the order the rate import reads them.
        /// </summary>
        private void RATEKMSHEET()
        {
            try
            {
                Directory.CreateDirectory(txtFILEPATH.Text.Trim());
                DirectoryInfo newdir = new DirectoryInfo(txtFILEPATH.Text.Trim());
                if (!newdir.Exists)
                {
                    MessageBox.Show("Output Directory doesn't Exist.Please Create Directory on this location");
                }
                FileInfo newFile = new FileInfo(newdir.FullName + @"\BlankFormatRateKM.xlsx");
                if (newFile.Exists)
                {
                    newFile.Delete();
                    newFile = new FileInfo(newdir.FullName + @"\BlankFormatRateKM.xlsx");
                }
                using (ExcelPackage excelPackage = new ExcelPackage(newFile))
                {
                    ExcelWorksheet workSheet = excelPackage.Workbook.Worksheets.Add("Rate(KM)");
                    //First add the headers
                    workSheet.Cells[1, 1].Value = "TYPE";
                    workSheet.Cells[1, 2].Value = "DIST.(KM)";
                    workSheet.Cells[1, 3].Value = "FAIR";

                    using (ExcelRange Rng = workSheet.Cells[1, 1, 1, 3])
                    {
                        Rng.Style.Font.Bold = true;
                        Rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        Rng.Style.Fill.BackgroundColor.SetColor(Color.Azure);
                        Rng.Style.Font.Color.SetColor(Color.Black);
                    }

                    workSheet.HeaderFooter.OddHeader.CenteredText = "&24&U&\"Arial,Regular Bold\" Menu Items";
                    workSheet.HeaderFooter.OddFooter.RightAlignedText = string.Format("Page {0} of {1}", ExcelHeaderFooter.PageNumber, ExcelHeaderFooter.NumberOfPages);
                    workSheet.HeaderFooter.OddFooter.CenteredText = ExcelHeaderFooter.SheetName;
                    workSheet.HeaderFooter.OddFooter.LeftAlignedText = ExcelHeaderFooter.FilePath + ExcelHeaderFooter.FileName;
                    excelPackage.Workbook.Properties.Title = "Rate(KM)";
                    excelPackage.Workbook.Properties.Author = "Example Author";
                    excelPackage.Workbook.Properties.Comments = "This excel sheet for Rate(KM)";
                    excelPackage.Workbook.Properties.Company = "Example Company";
                    excelPackage.Save();
                    MessageBox.Show("Blank Format(Rate(KM)) created Successfully");
                }
            }
            catch (SqlException exp)
            {
                exp.ToString();
            }
            catch (Exception X)
            {
                MessageBox.Show("Excel Sheet might be open");
                X.ToString();
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Builds BlankFormatLocationKM.xlsx with from location, to location and distance headers
        /// on the sheet Location(KM).
        /// </summary>
        private void LOCATIONKMSHEET()
        {
            try
            {
                Directory.CreateDirectory(txtFILEPATH.Text.Trim());
                DirectoryInfo newdir = new DirectoryInfo(txtFILEPATH.Text.Trim());
                if (!newdir.Exists)
                {
                    MessageBox.Show("Output Directory doesn't Exist.Please Create Directory on this location");
                }
                FileInfo newFile = new FileInfo(newdir.FullName + @"\BlankFormatLocationKM.xlsx");
                if (newFile.Exists)
                {
                    newFile.Delete();
                    newFile = new FileInfo(newdir.FullName + @"\BlankFormatLocationKM.xlsx");
                }
                using (ExcelPackage excelPackage = new ExcelPackage(newFile))
                {
                    ExcelWorksheet workSheet = excelPackage.Workbook.Worksheets.Add("Location(KM)");
                    //First add the headers
                    workSheet.Cells[1, 1].Value = "FROM LOCATION";
                    workSheet.Cells[1, 2].Value = "TO LOCATION";
                    workSheet.Cells[1, 3].Value = "DIST.(KM)";

                    using (ExcelRange Rng = workSheet.Cells[1, 1, 1, 3])
                    {
                        Rng.Style.Font.Bold = true;
                        Rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        Rng.Style.Fill.BackgroundColor.SetColor(Color.Azure);
                        Rng.Style.Font.Color.SetColor(Color.Black);
                    }

                    workSheet.HeaderFooter.OddHeader.CenteredText = "&24&U&\"Arial,Regular Bold\" Menu Items";
                    workSheet.HeaderFooter.OddFooter.RightAlignedText = string.Format("Page {0} of {1}", ExcelHeaderFooter.PageNumber, ExcelHeaderFooter.NumberOfPages);
                    workSheet.HeaderFooter.OddFooter.CenteredText = ExcelHeaderFooter.SheetName;
                    workSheet.HeaderFooter.OddFooter.LeftAlignedText = ExcelHeaderFooter.FilePath + ExcelHeaderFooter.FileName;
                    excelPackage.Workbook.Properties.Title = "Location(KM)";
                    excelPackage.Workbook.Properties.Author = "Example Author";
                    excelPackage.Workbook.Properties.Comments = "This excel sheet for Location(KM)";
                    excelPackage.Workbook.Properties.Company = "Example Company";
                    excelPackage.Save();
                    MessageBox.Show("Blank Format(Location(KM)) created Successfully");
                }
            }
            catch (SqlException exp)
            {
                exp.ToString();
            }
            catch (Exception X)
            {
                MessageBox.Show("Excel Sheet might be open");
                X.ToString();
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Builds BlankFormatLocationFR.xlsx on a sheet named Location(FR), the name both the
        /// freight import and the freight export look up.
        /// </summary>
        private void FREIGHTKMSHEET()
        {
            try
            {
                Directory.CreateDirectory(txtFILEPATH.Text.Trim());
                DirectoryInfo newdir = new DirectoryInfo(txtFILEPATH.Text.Trim());
                if (!newdir.Exists)
                {
                    MessageBox.Show("Output Directory doesn't Exist.Please Create Directory on this location");
                }
                FileInfo newFile = new FileInfo(newdir.FullName + @"\BlankFormatLocationFR.xlsx");
                if (newFile.Exists)
                {
                    newFile.Delete();
                    newFile = new FileInfo(newdir.FullName + @"\BlankFormatLocationFR.xlsx");
                }
                using (ExcelPackage excelPackage = new ExcelPackage(newFile))
                {
                    ExcelWorksheet workSheet = excelPackage.Workbook.Worksheets.Add("Location(FR)");
                    //First add the headers
                    workSheet.Cells[1, 1].Value = "FROM LOCATION";
                    workSheet.Cells[1, 2].Value = "TO LOCATION";
                    workSheet.Cells[1, 3].Value = "FREIGHT RATE";

                    using (ExcelRange Rng = workSheet.Cells[1, 1, 1, 3])
                    {
                        Rng.Style.Font.Bold = true;
                        Rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        Rng.Style.Fill.BackgroundColor.SetColor(Color.Azure);
                        Rng.Style.Font.Color.SetColor(Color.Black);
                    }

                    workSheet.HeaderFooter.OddHeader.CenteredText = "&24&U&\"Arial,Regular Bold\" Menu Items";
                    workSheet.HeaderFooter.OddFooter.RightAlignedText = string.Format("Page {0} of {1}", ExcelHeaderFooter.PageNumber, ExcelHeaderFooter.NumberOfPages);
                    workSheet.HeaderFooter.OddFooter.CenteredText = ExcelHeaderFooter.SheetName;
                    workSheet.HeaderFooter.OddFooter.LeftAlignedText = ExcelHeaderFooter.FilePath + ExcelHeaderFooter.FileName;
                    excelPackage.Workbook.Properties.Title = "Location(FR)";
                    excelPackage.Workbook.Properties.Author = "Example Author";
                    excelPackage.Workbook.Properties.Comments = "This excel sheet for Location(FR)";
                    excelPackage.Workbook.Properties.Company = "Example Company";
                    excelPackage.Save();
                    MessageBox.Show("Blank Format(Location(Freight)) created Successfully");
                }
            }
            catch (SqlException exp)
            {
                exp.ToString();
            }
            catch (Exception X)
            {
                MessageBox.Show("Excel Sheet might be open");
                X.ToString();
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Any change of type puts the remembered folder back in the path box. A file picked for
        /// import is lost once the type changes, and Blank Format and Export get a folder again.
        /// </summary>
        private void cmbIETYPE_TextChanged(object sender, EventArgs e)
        {
            txtFILEPATH.Text = filepath;
        }

        /// <summary>
        /// Closes only after the user confirms with OK; Cancel leaves the form open.
        /// </summary>
        private void btnCLOSE_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
            {
                this.Close();
            }
        }

        /// <summary>
        /// The toolbar close button asks the same question as the Close button.
        /// </summary>
        private void toolStripClose_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Handles form-level keys, which arrive before the focused control sees them because
        /// KeyPreview is on. Enter moves to the next control, and Escape asks to close.
        /// </summary>
        private void IMPORTEXPORTMLR_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Return)
            {
                // Stops Enter from also reaching the focused control as a keypress.
                e.SuppressKeyPress = true;
                // Moves forward through tab-stop controls, including nested ones, and wraps from
                // the last control back to the first.
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
            if (e.KeyCode == Keys.Escape)
            {
                // Same confirmation as the close buttons; the return ends handling for Escape
                // either way.
                if (MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                {
                    this.Close();
                }
                return;
            }
        }

    }
}
