// GENERATEBILLRACK hands its data to SEARCHFORM and BILLPRINTFORM through these delegate types by their bare names;
// they are the ones the other bill screens declare, named here for the whole program rather than declared once more.
global using delPASSDATA = global::TRANSPORTMANAGEMENTSOFTWARE.GENERATEBILLIFFCO.delPASSDATA;
global using delPassPGBSUBFM = global::TRANSPORTMANAGEMENTSOFTWARE.GENERATEBILLIFFCO.delPassPGBSUBFM;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class SEARCHFORM : Form
    {
        Form owner;

        public SEARCHFORM(Form owner)
        {
            InitializeComponent();
            this.owner = owner;
        }

        public void TXTPGBTYPESUBFMDATA(string strhelp, string billtype, string ssn, ComboBox subfm, string fm)
        {
        }
    }
}
