/*
 * Declares two delegate types on this bill form that hand its controls and several strings to
 * whatever handler is attached.
 */
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLCASH : Form
    {
        /// <summary>
        /// Handlers receive the controls themselves rather than their text, so they can read or
        /// change them.
        /// </summary>
        public delegate void delPASSDATA(TextBox bno, TextBox partycode, TextBox partyname, ComboBox entrytype, ComboBox triptype, ComboBox type, string billtype, string passbillformat, string ssn, ComboBox subfm, string fm);
        public delegate void delPassPGBSUBFM(string strhelp, string billtype, string ssn, ComboBox subfm, string fm);
    }
}
