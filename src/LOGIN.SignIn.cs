using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using TRANSPORTMANAGEMENTSOFTWARE.CLASS;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class LOGIN
    {
        /// <summary>
        /// Signs the user in: the TELRONO_LOGIN row is matched on the plain or the encrypted id, as
        /// logout matches it, with the EDPassword form of the password. The session can only be one
        /// of LOGINLOAD's list. On success the dashboard replaces the sign-in panel, the labels and
        /// the title carry the user, date, session and firm the screens read, and the permission
        /// and feature rows are applied.
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtUID.Text.Trim() == "" || txtPWD.Text == "" || cmbSession.Text == "")
                {
                    MessageBox.Show("PLEASE ENTER USER ID, PASSWORD AND SESSION");
                    return;
                }
                string query = "select User_Id,Type,Status from TELRONO_LOGIN where (User_Id=@User_Id or User_Id=@UID) and Password=@Password";
                da = new SqlDataAdapter(query, con);
                da.SelectCommand.Parameters.AddWithValue("@User_Id", txtUID.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@UID", EDPassword.Encrypt(txtUID.Text.Trim()));
                da.SelectCommand.Parameters.AddWithValue("@Password", EDPassword.Encrypt(txtPWD.Text));
                ds = new DataSet();
                da.Fill(ds, "TELRONO_LOGIN");
                if (ds.Tables["TELRONO_LOGIN"].Rows.Count == 0)
                {
                    MessageBox.Show("INVALID USER ID OR PASSWORD");
                    txtPWD.Focus();
                    return;
                }
                if (ds.Tables["TELRONO_LOGIN"].Rows[0]["Status"].ToString() != "Active")
                {
                    MessageBox.Show("USER IS NOT ACTIVE");
                    return;
                }
                textuid = txtUID.Text.Trim();
                passuid = textuid;
                pwd = txtPWD.Text;
                gettype = ds.Tables["TELRONO_LOGIN"].Rows[0]["Type"].ToString();

                da = new SqlDataAdapter("select Organization_Name from TELRONO_ORGANIZATION", con);
                ds = new DataSet();
                da.Fill(ds, "TELRONO_ORGANIZATION");
                if (ds.Tables["TELRONO_ORGANIZATION"].Rows.Count > 0)
                    firm = ds.Tables["TELRONO_ORGANIZATION"].Rows[0]["Organization_Name"].ToString();

                cmd = new SqlCommand("update TELRONO_LOGIN set Logged='1' where User_Id=@User_Id or User_Id=@UID", con);
                cmd.Parameters.AddWithValue("@User_Id", textuid);
                cmd.Parameters.AddWithValue("@UID", EDPassword.Encrypt(textuid));
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();

                lbluid.Text = textuid;
                lbluserlevel.Text = gettype;
                label9.Text = DateTime.Now.ToString("dd/MM/yyyy");
                label13.Text = cmbSession.Text;
                this.Text = "Sutra TMS-TELRONO TECH->" + firm;
                panel1.Visible = false;
                panel2.Visible = true;
                MENUENABLEDDISABLED();
                MENUVISIBLEINVISIBLE();
                if (vedocalertshow.Equals("Y"))
                    vehicleexpiretimer.Start();
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                con.Close();
            }
        }
    }
}
