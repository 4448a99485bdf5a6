/*
 * Declares two delegate types nested in the GENERATEBILLFCI form, both ending in billtype, ssn,
 * subfm and fm.
 */
using System.Data.SqlClient;
using System.Management;
using System.Windows.Forms;
using ExcelDataReader;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class GENERATEBILLFCI : Form
    {
        /// <summary>
        /// The handler gets references to the live TextBox and ComboBox controls, so it can read or
        /// change them directly.
        /// </summary>
        public delegate void delPASSDATA(TextBox bno, TextBox partycode, TextBox partyname, ComboBox entrytype, ComboBox triptype, ComboBox type,
    string billtype, string passbillformat, string ssn, ComboBox subfm, string fm);
        /// <summary>
        /// Takes one string, strhelp, in place of delPASSDATA's controls and passbillformat.
        /// </summary>
        public delegate void delPassPGBSUBFM(string strhelp, string billtype, string ssn, ComboBox subfm, string fm);
    }
}
