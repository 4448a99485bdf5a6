/*
 * Declares a delegate type for sending user identifiers, dates and other string values, plus a
 * date input control, between forms.
 */
using System.Windows.Forms;
using Guna.UI2.WinForms;
using System.Data.SqlClient;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class PCFIFFCOFCIENTRY : Form
    {
        #region PASS DATA TO OTHER FORM
        /// <summary>
        /// The handler receives the MaskedTextBox itself rather than its text, so it can read or
        /// change that control directly.
        /// </summary>
        public delegate void delPASSIEDATA(string ulvl, string uid, string passdate, MaskedTextBox entrydate, string ssn, string sbfm, string fm);
        #endregion
}
}
