/*
 * Declares part of the form class, holding only two delegate types whose signatures pass several
 * strings and a ComboBox to a handler.
 */
using Guna.UI2.WinForms;
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class PURCHASEENTRYTWO : Form
    {
        public delegate void delPASSLEDGERDATA(string fdt, string tdt, string party, string pcode, string dw, String partytype, String ssn, ComboBox sbfm, string fm);
        public delegate void delPassPV(string strhelp, string ssn, ComboBox subfm, string fm);
    }
}
