using System;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class IMPORTEXPORTMLR
    {
        /// <summary>
        /// RESET: the first type and the configured folder again, as the screen opens.
        /// </summary>
        private void toolStripNew_Click(object sender, EventArgs e)
        {
            cmbIETYPE.Text = "MATERIAL";
            txtFILEPATH.Text = filepath;
            cmbIETYPE.Focus();
        }
    }
}
