using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE.REPORT
{
    partial class BILLPRINTFORM
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(1000, 600);
            this.Name = "BILLPRINTFORM";
            this.Text = "BILLPRINTFORM";
            this.ResumeLayout(false);
        }
    }
}
