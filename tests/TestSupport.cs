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
            Press(login, "btnLogin");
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
            // Shown as Program.Main shows it: Form1_Load reads SETTING.ini and runs the licence check,
            // which on this unenrolled machine opens CONFIGUREDATABASE and loads no session.
            var login = new LOGIN();
            login.Show();
            Application.DoEvents();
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

        // A user's press of the named button, menu item or picture, through the control, so that it
        // does nothing when the control's Click is not joined (a button only while it can be pressed).
        public static void Press(object form, string control)
        {
            object c = Get<object>(form, control);
            if (c is ToolStripItem item) item.PerformClick();
            else if (c is Button button) button.PerformClick();
            else Raise((Control)c, "Click", EventArgs.Empty);
        }

        // An event raised by the control itself, as a key, a leave or a cell click raises it.
        public static void Raise(Control control, string name, EventArgs e) => Call(control, "On" + name, e);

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
