using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    partial class SEARCHFORM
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
            this.dgvBILLLIST = new System.Windows.Forms.DataGridView();
            this.TH_No = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TH_Date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TH_BillToName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TH_AMOUNT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBILLLIST)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvBILLLIST
            // 
            this.dgvBILLLIST.AllowUserToAddRows = false;
            this.dgvBILLLIST.AllowUserToDeleteRows = false;
            this.dgvBILLLIST.AutoGenerateColumns = false;
            this.dgvBILLLIST.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvBILLLIST.BackgroundColor = System.Drawing.Color.White;
            this.dgvBILLLIST.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.TH_No, this.TH_Date, this.TH_BillToName, this.TH_AMOUNT });
            this.dgvBILLLIST.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvBILLLIST.MultiSelect = false;
            this.dgvBILLLIST.Name = "dgvBILLLIST";
            this.dgvBILLLIST.ReadOnly = true;
            this.dgvBILLLIST.RowHeadersVisible = false;
            this.dgvBILLLIST.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvBILLLIST.TabIndex = 0;
            this.dgvBILLLIST.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBILLLIST_CellDoubleClick);
            this.dgvBILLLIST.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvBILLLIST_KeyDown);
            // 
            // TH_No
            // 
            this.TH_No.DataPropertyName = "TH_No";
            this.TH_No.HeaderText = "BILL NO.";
            this.TH_No.Name = "TH_No";
            // 
            // TH_Date
            // 
            this.TH_Date.DataPropertyName = "TH_Date";
            this.TH_Date.DefaultCellStyle.Format = "dd/MM/yyyy";
            this.TH_Date.HeaderText = "DATE";
            this.TH_Date.Name = "TH_Date";
            // 
            // TH_BillToName
            // 
            this.TH_BillToName.DataPropertyName = "TH_BillToName";
            this.TH_BillToName.FillWeight = 250F;
            this.TH_BillToName.HeaderText = "BILL TO";
            this.TH_BillToName.Name = "TH_BillToName";
            // 
            // TH_AMOUNT
            // 
            this.TH_AMOUNT.DataPropertyName = "TH_AMOUNT";
            this.TH_AMOUNT.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.TH_AMOUNT.DefaultCellStyle.Format = "0.00";
            this.TH_AMOUNT.HeaderText = "AMOUNT";
            this.TH_AMOUNT.Name = "TH_AMOUNT";
            // 
            // SEARCHFORM
            // 
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.dgvBILLLIST);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;
            this.Name = "SEARCHFORM";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SEARCHFORM";
            this.Load += new System.EventHandler(this.SEARCHFORM_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SEARCHFORM_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dgvBILLLIST)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dgvBILLLIST;
        private System.Windows.Forms.DataGridViewTextBoxColumn TH_No;
        private System.Windows.Forms.DataGridViewTextBoxColumn TH_Date;
        private System.Windows.Forms.DataGridViewTextBoxColumn TH_BillToName;
        private System.Windows.Forms.DataGridViewTextBoxColumn TH_AMOUNT;
    }
}
