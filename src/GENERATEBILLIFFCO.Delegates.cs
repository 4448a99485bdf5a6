/*
 * Declares two delegate types nested in the form, typing methods that take form controls and bill
 * strings as arguments.
 */
using System.Windows.Forms;
using TRANSPORTMANAGEMENTSOFTWARE.UTILITIES;
namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLIFFCO : Form
    {
        public delegate void delPASSDATA(TextBox bno, TextBox partycode, TextBox partyname, ComboBox entrytype, ComboBox triptype, ComboBox type, string billtype, string passbillformat, string ssn, ComboBox subfm, string fm);

        /// <summary>
        /// Swaps delPASSDATA's text boxes, first three combo boxes and passbillformat for one
        /// strhelp string.
        /// </summary>
        public delegate void delPassPGBSUBFM(string strhelp, string billtype, string ssn, ComboBox subfm, string fm);
    }
}
