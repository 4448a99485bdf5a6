/*
 * Declares a delegate type, nested in the form, whose methods take seven strings and return
 * nothing.
 */
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE;

public partial class SHOWRRDATA : Form
{
	public delegate void delPASSIEDATA(string passhelptext, string ulvl, string uid, string passdate, string ssn, string sbfm, string fm);
}
