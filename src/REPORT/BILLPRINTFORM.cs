using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE.REPORT
{
    public partial class BILLPRINTFORM : Form
    {
        public BILLPRINTFORM()
        {
            InitializeComponent();
        }

        public void TRIPCFTDATA(TextBox bno, TextBox partycode, TextBox partyname, ComboBox entrytype, ComboBox triptype, ComboBox type, string billtype, string passbillformat, string ssn, ComboBox subfm, string fm)
        {
        }
    }
}
