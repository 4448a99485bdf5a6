/*
 * Declares two delegate types nested in the PURCHASEENTRYONE form, giving handlers fixed
 * signatures for receiving string values together with a ComboBox.
 */
using Guna.UI2.WinForms;
using Guna.UI2.WinForms.Suite;
using System.Data.SqlClient;
using System.Windows.Forms;
using TRANSPORTMANAGEMENTSOFTWARE.QUERYFILES;
using static TRANSPORTMANAGEMENTSOFTWARE.PURCHASEENTRYONE;
using static TRANSPORTMANAGEMENTSOFTWARE.QueryCollection;
namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class PURCHASEENTRYONE : Form
    {
        /// <summary>
        /// A bound method must take these nine parameters in this order: eight strings and one
        /// ComboBox.
        /// </summary>
        public delegate void delPASSLEDGERDATA(string fdt, string tdt, string party, string pcode, string dw, string partytype,
            string ssn, ComboBox sbfm, string fm);
        /// <summary>
        /// Takes a help string, two other strings and a ComboBox.
        /// </summary>
        public delegate void delPassPV(string strhelp, string ssn, ComboBox subfm, string fm);
    }
}
