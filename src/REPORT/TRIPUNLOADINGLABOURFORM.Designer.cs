using TRANSPORTMANAGEMENTSOFTWARE.REPORT;

namespace TRANSPORTMANAGEMENTSOFTWARE.REPORT
{
    public partial class TRIPUNLOADINGLABOURFORM : global::System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer1;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(TRIPUNLOADINGLABOURFORM));
            crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
            SuspendLayout();
            crystalReportViewer1.ActiveViewIndex = -1;
            crystalReportViewer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            crystalReportViewer1.Cursor = System.Windows.Forms.Cursors.Default;
            crystalReportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            crystalReportViewer1.Location = new System.Drawing.Point(0, 0);
            crystalReportViewer1.Name = "crystalReportViewer1";
            crystalReportViewer1.ShowCloseButton = false;
            crystalReportViewer1.ShowLogo = false;
            crystalReportViewer1.ShowRefreshButton = false;
            crystalReportViewer1.Size = new System.Drawing.Size(800, 450);
            crystalReportViewer1.TabIndex = 0;
            crystalReportViewer1.ToolPanelView = CrystalDecisions.Windows.Forms.ToolPanelViewType.None;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(800, 450);
            Controls.Add(crystalReportViewer1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            KeyPreview = true;
            Name = "TRIPUNLOADINGLABOURFORM";
            Text = "TRIP UNLOADING LABOUR REPORT";
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(TRIPUNLOADINGLABOURFORM_FormClosing);
            Load += new System.EventHandler(TRIPUNLOADINGLABOURREPORT_Load);
            KeyDown += new System.Windows.Forms.KeyEventHandler(TRIPUNLOADINGLABOURREPORT_KeyDown);
            ResumeLayout(false);
        }
    }
}
