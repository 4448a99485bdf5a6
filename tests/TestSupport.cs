extern alias app;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TRANSPORTMANAGEMENTSOFTWARE.CLASS;

namespace TRANSPORTMANAGEMENTSOFTWARE.TESTS
{
    // Builds the main window as the program does, answers message boxes and reaches private members.
    public static class TestSupport
    {
        public static DialogResult Answer = DialogResult.Yes;
        public static readonly List<string> Messages = new List<string>();
        [ThreadStatic] static Timer answerer;
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        // LOGIN behind the licence check: built, LOGINLOAD called as Form1_Load does on an enrolled
        // machine, then signed in as the seeded Admin.
        public static LOGIN LoggedIn(string user = "Admin", string password = "admin")
        {
            LOGIN login = Started();
            Call(login, "LOGINLOAD");
            Get<TextBox>(login, "txtUID").Text = user;
            Get<TextBox>(login, "txtPWD").Text = password;
            Call(login, "btnLogin_Click", login, EventArgs.Empty);
            return login;
        }

        public static LOGIN Started()
        {
            // The windows an earlier test left open go first, so none outlives the run.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                f.Dispose();
            AnswerMessageBoxes();
            Answer = DialogResult.Yes;
            Messages.Clear();
            var login = new LOGIN();
            // Its window handle, without showing it (which would run Form1_Load): child screens call back on it.
            login.Handle.ToString();
            // The switches Form1_Load reads from SETTING.ini before its licence check.
            var ini = new IniFile(@"C:\TMSSOFTWAREREPORTS\SETTING.ini");
            Set(login, "askclosemain", ini.IniReadValue("SP", "ASKCLOSEMAIN"));
            Set(login, "mfctrlexec", ini.IniReadValue("SP", "MFCTRLEXEC"));
            return login;
        }

        // A control's own Visible setting, whether or not its window is on screen.
        public static bool Shown(Control c) => (bool)typeof(Control).GetField("is_visible", All).GetValue(c);

        // Each message box is read into Messages and answered with Answer (OK where that is its only button).
        static void AnswerMessageBoxes()
        {
            if (answerer != null) return;
            answerer = new Timer { Interval = 50 };
            answerer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.GetType().FullName != "System.Windows.Forms.MessageBox+MessageBoxForm" || !f.Visible) continue;
                    Messages.Add((string)f.GetType().GetField("msgbox_text", All).GetValue(f));
                    var buttons = (MessageBoxButtons)f.GetType().GetField("msgbox_buttons", All).GetValue(f);
                    f.DialogResult = buttons == MessageBoxButtons.OK ? DialogResult.OK : Answer;
                }
            };
            answerer.Start();
        }

        public static object Call(object target, string method, params object[] args)
        {
            Type t = target as Type ?? target.GetType();
            MethodInfo m = t.GetMethods(All).First(x => x.Name == method && x.GetParameters().Length == args.Length);
            try { return m.Invoke(target is Type ? null : target, args); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        public static T Get<T>(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All);
                if (f != null) return (T)f.GetValue(target);
                PropertyInfo p = t.GetProperty(name, All);
                if (p != null) return (T)p.GetValue(target);
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        public static void Set(object target, string name, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All);
                if (f != null) { f.SetValue(target, value); return; }
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        public static T OpenForm<T>() where T : Form => Application.OpenForms.OfType<T>().LastOrDefault();

        // What the code writes to standard output (the printer of the report stand-in, the speech stand-in).
        public static string Printed(Action action)
        {
            TextWriter old = Console.Out;
            var sw = new StringWriter();
            Console.SetOut(sw);
            try { action(); }
            finally { Console.SetOut(old); }
            return sw.ToString();
        }

        // Rows of the program's database.
        public static DataTable Query(string sql, params object[] namesAndValues)
        {
            var dlac = new DataLAccess();
            dlac.CreateConnection();
            using (var con = new app::System.Data.SqlClient.SqlConnection(dlac.SqlCon.ConnectionString))
            {
                var da = new app::System.Data.SqlClient.SqlDataAdapter(sql, con);
                for (int i = 0; i < namesAndValues.Length; i += 2)
                    da.SelectCommand.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1]);
                var dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }
    }
}
