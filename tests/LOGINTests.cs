/*
 * Tests of the LOGIN main form cover start-up without a configured database, signing in and out,
 * refused credentials, per-user menu permissions, child screens that open only once, the choice of
 * purchase form and the feature filter for non-admin users. AddUser recreates a user whose
 * password "secret" is stored through EDPassword.Encrypt, so LoggedIn can sign in with the plain
 * text. Permission, feature and default-form rows are written before the sign-in or menu press
 * whose effect the test then reads back.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TRANSPORTMANAGEMENTSOFTWARE.CLASS;
using Xunit;
using static TRANSPORTMANAGEMENTSOFTWARE.TESTS.TestSupport;

namespace TRANSPORTMANAGEMENTSOFTWARE.TESTS
{
    public class LOGINTests
    {
        static void AddUser(string id, string type)
        {
            // The old row is deleted first, so a rerun with the same id leaves exactly one user,
            // who starts Active with Logged set to '0'.
            Query("delete from TELRONO_LOGIN where User_Id=@id", "@id", id);
            Query("insert into TELRONO_LOGIN (User_Id,Password,Type,Status,Logged) values (@id,@pwd,@type,'Active','0')",
                "@id", id, "@pwd", EDPassword.Encrypt("secret"), "@type", type);
        }

        [Fact]
        public void StartWithoutEnrolmentOpensConfigureDatabase()
        {
            // Started gives the form without signing in: CONFIGUREDATABASE opens and the session
            // list stays empty.
            LOGIN login = Started();
            Assert.NotNull(OpenForm<CONFIGUREDATABASE>());
            Assert.Equal(0, Get<ComboBox>(login, "cmbSession").Items.Count);
            login.Dispose();
        }

        [Fact]
        public void LoginShowsDashboardAndAppliesPermissions()
        {
            AddUser("PERMUSER", "User");
            Query("insert into PCSNP_USERPERMISSION (UserId,MenuName,IsActive,IsTrue) values ('PERMUSER','CREATE ROUTE','True','False')");
            LOGIN login = LoggedIn("PERMUSER", "secret");
            // After sign-in, panel2 (the dashboard) shows and panel1 (the sign-in panel) hides.
            Assert.True(Shown(Get<Panel>(login, "panel2")));
            Assert.False(Shown(Get<Panel>(login, "panel1")));
            Assert.Equal("PERMUSER", login.lbluid.Text);
            Assert.Equal("User", login.lbluserlevel.Text);
            Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy"), login.label9.Text);
            // label13 must hold a session shaped like "2026-2027", four digits, a dash and four
            // digits.
            Assert.Matches(@"^\d{4}-\d{4}$", login.label13.Text);
            // The title gains text after "->", so it must be longer than the bare prefix.
            Assert.StartsWith("Sutra TMS-TELRONO TECH->", login.Text);
            Assert.True(login.Text.Length > "Sutra TMS-TELRONO TECH->".Length);
            Assert.False(Get<ToolStripMenuItem>(login, "cREATEROUTEToolStripMenuItem").Enabled);
            // A successful sign-in sets Logged to "1" for the user.
            Assert.Equal("1", Query("select Logged from TELRONO_LOGIN where User_Id='PERMUSER'").Rows[0][0].ToString());
        }

        [Fact]
        public void WrongPasswordOrEmptyFieldIsRefused()
        {
            // A wrong password keeps the sign-in panel showing.
            LOGIN login = LoggedIn("Admin", "wrong");
            Assert.Contains("INVALID USER ID OR PASSWORD", Messages);
            Assert.True(Shown(Get<Panel>(login, "panel1")));
            // An empty password gets its own message, and the title stays without the "->" suffix.
            login = LoggedIn("Admin", "");
            Assert.Contains("PLEASE ENTER USER ID, PASSWORD AND SESSION", Messages);
            Assert.Equal("Sutra TMS-TELRONO TECH", login.Text);
        }

        [Fact]
        public void LogoutReturnsToSignInAndMarksUserLoggedOut()
        {
            AddUser("OUTUSER", "Admin");
            LOGIN login = LoggedIn("OUTUSER", "secret");
            // Logging out shows panel1 again, restores the bare title and writes Logged "0".
            Press(login, "lOGOUTToolStripMenuItem");
            Assert.True(Shown(Get<Panel>(login, "panel1")));
            Assert.False(Shown(Get<Panel>(login, "panel2")));
            Assert.Equal("Sutra TMS-TELRONO TECH", login.Text);
            Assert.Equal("0", Query("select Logged from TELRONO_LOGIN where User_Id='OUTUSER'").Rows[0][0].ToString());
        }

        [Fact]
        public void MenuItemAndShortcutOpenTheScreenOnceAndRaiseItAgain()
        {
            AddUser("KEYUSER", "Admin");
            // The CHANGE PASSWORD permission is granted, so the menu item can open the screen.
            Query("insert into PCSNP_USERPERMISSION (UserId,MenuName,IsActive,IsTrue) values ('KEYUSER','CHANGE PASSWORD','True','True')");
            LOGIN login = LoggedIn("KEYUSER", "secret");
            Press(login, "cHANGEPASSWORDToolStripMenuItem");
            var first = Get<CHANGEPASSWORD>(login, "cHANGEPASSWORD");
            Assert.True(first.Visible);
            Assert.Same(login, first.Owner);
            // Neither the Alt+P shortcut nor a second menu press may create another instance. The
            // same form must stay open, and there must be only one.
            login.ExecuteMainShortcut(Keys.Alt | Keys.P);
            Press(login, "cHANGEPASSWORDToolStripMenuItem");
            Assert.Same(first, Get<CHANGEPASSWORD>(login, "cHANGEPASSWORD"));
            Assert.Single(Application.OpenForms.OfType<CHANGEPASSWORD>().Where(f => f.Owner == login));
            first.Close();
            // Once the first screen is closed, Alt+P opens a new instance.
            login.ExecuteMainShortcut(Keys.Alt | Keys.P);
            Assert.NotSame(first, Get<CHANGEPASSWORD>(login, "cHANGEPASSWORD"));
        }

        [Fact]
        public void PurchaseEntryFollowsDefaultForm()
        {
            LOGIN login = LoggedIn();
            // With no default row, the menu opens PURCHASEENTRYONE.
            Query("delete from PCSNP_DEFAULTFORM where FormType='PURCHASE ENTRY'");
            Press(login, "pURCHASEENTRYToolStripMenuItem");
            Assert.NotNull(Get<PURCHASEENTRYONE>(login, "pURCHASEENTRYONE"));
            // A PURCHASEENTRYTWO default makes the same menu item open the second form instead.
            Query("insert into PCSNP_DEFAULTFORM (FormName,FormType) values ('PURCHASEENTRYTWO','PURCHASE ENTRY')");
            try
            {
                Press(login, "pURCHASEENTRYToolStripMenuItem");
                Assert.NotNull(Get<PURCHASEENTRYTWO>(login, "pURCHASEENTRYTWO"));
            }
            finally { Query("delete from PCSNP_DEFAULTFORM where FormType='PURCHASE ENTRY'"); }
        }

        [Fact]
        public void NonAdminSeesOnlyActiveFeatures()
        {
            AddUser("FEATUSER", "User");
            Query("delete from TELRONO_ACTIVEFEATURE where Module_Name in ('PCF/IFFCO/FCI Entry','RR Entry')");
            // PCF entry is marked 'True' and RR entry 'False'. For a non-admin, the first button
            // shows, while the RR button hides and its menu item is unavailable.
            Query("insert into TELRONO_ACTIVEFEATURE (Module_Name,Active) values ('PCF/IFFCO/FCI Entry','True'),('RR Entry','False')");
            LOGIN login = LoggedIn("FEATUSER", "secret");
            Assert.True(Shown(Get<Button_WOC>(login, "btnPCFIFFCOFCIENTRY")));
            Assert.False(Shown(Get<Button_WOC>(login, "btnRRENTRY")));
            Assert.False(Get<ToolStripMenuItem>(login, "rRENTRYToolStripMenuItem").Available);
        }
    }
}
