namespace TRANSPORTMANAGEMENTSOFTWARE
{
    partial class IMPORTEXPORTMLR
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IMPORTEXPORTMLR));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripNew = new System.Windows.Forms.ToolStripButton();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbIETYPE = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtFILEPATH = new System.Windows.Forms.TextBox();
            this.btnBROWSE = new System.Windows.Forms.Button();
            this.btnCLOSE = new System.Windows.Forms.Button();
            this.btnBLANKFORMAT = new System.Windows.Forms.Button();
            this.btnEXPORT = new System.Windows.Forms.Button();
            this.btnIMPORT = new System.Windows.Forms.Button();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripClose,
            this.toolStripNew});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(692, 25);
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripClose
            // 
            this.toolStripClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripClose.Image = global::TRANSPORTMANAGEMENTSOFTWARE.Properties.Resources.close_icon;
            this.toolStripClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripClose.Name = "toolStripClose";
            this.toolStripClose.Size = new System.Drawing.Size(23, 22);
            this.toolStripClose.Text = "CLOSE";
            this.toolStripClose.Click += new System.EventHandler(this.toolStripClose_Click);
            // 
            // toolStripNew
            // 
            this.toolStripNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripNew.Image = global::TRANSPORTMANAGEMENTSOFTWARE.Properties.Resources.new_icon;
            this.toolStripNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripNew.Name = "toolStripNew";
            this.toolStripNew.Size = new System.Drawing.Size(23, 22);
            this.toolStripNew.Text = "RESET";
            this.toolStripNew.Click += new System.EventHandler(this.toolStripNew_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(36, 66);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(158, 20);
            this.label1.TabIndex = 5;
            this.label1.Text = "IMPORT/EXPORT TYPE";
            // 
            // cmbIETYPE
            // 
            this.cmbIETYPE.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbIETYPE.FormattingEnabled = true;
            this.cmbIETYPE.Items.AddRange(new object[] {
            "MATERIAL",
            "LOCATION",
            "GROUP(KM)",
            "RATE(KM)",
            "LOCATION(KM)",
            "LOCATION(FREIGHT)"});
            this.cmbIETYPE.Location = new System.Drawing.Point(220, 63);
            this.cmbIETYPE.Name = "cmbIETYPE";
            this.cmbIETYPE.Size = new System.Drawing.Size(183, 28);
            this.cmbIETYPE.TabIndex = 6;
            this.cmbIETYPE.Text = "MATERIAL";
            this.cmbIETYPE.TextChanged += new System.EventHandler(this.cmbIETYPE_TextChanged);
            this.cmbIETYPE.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbIETYPE_KeyDown);
            this.cmbIETYPE.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbIETYPE_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(150, 97);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 20);
            this.label2.TabIndex = 7;
            this.label2.Text = "PATH";
            // 
            // txtFILEPATH
            // 
            this.txtFILEPATH.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFILEPATH.Location = new System.Drawing.Point(220, 94);
            this.txtFILEPATH.Name = "txtFILEPATH";
            this.txtFILEPATH.Size = new System.Drawing.Size(339, 26);
            this.txtFILEPATH.TabIndex = 8;
            // 
            // btnBROWSE
            // 
            this.btnBROWSE.Location = new System.Drawing.Point(565, 93);
            this.btnBROWSE.Name = "btnBROWSE";
            this.btnBROWSE.Size = new System.Drawing.Size(75, 29);
            this.btnBROWSE.TabIndex = 9;
            this.btnBROWSE.Text = "....";
            this.btnBROWSE.UseVisualStyleBackColor = true;
            this.btnBROWSE.Click += new System.EventHandler(this.btnBROWSE_Click);
            // 
            // btnCLOSE
            // 
            this.btnCLOSE.BackColor = System.Drawing.Color.White;
            this.btnCLOSE.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCLOSE.ForeColor = System.Drawing.Color.Black;
            this.btnCLOSE.Image = global::TRANSPORTMANAGEMENTSOFTWARE.Properties.Resources.close_icon;
            this.btnCLOSE.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnCLOSE.Location = new System.Drawing.Point(532, 149);
            this.btnCLOSE.Name = "btnCLOSE";
            this.btnCLOSE.Size = new System.Drawing.Size(87, 59);
            this.btnCLOSE.TabIndex = 13;
            this.btnCLOSE.Text = "CLOSE";
            this.btnCLOSE.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnCLOSE.UseVisualStyleBackColor = false;
            this.btnCLOSE.Click += new System.EventHandler(this.btnCLOSE_Click);
            // 
            // btnBLANKFORMAT
            // 
            this.btnBLANKFORMAT.BackColor = System.Drawing.Color.White;
            this.btnBLANKFORMAT.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBLANKFORMAT.ForeColor = System.Drawing.Color.Black;
            this.btnBLANKFORMAT.Image = global::TRANSPORTMANAGEMENTSOFTWARE.Properties.Resources.blankfmtimg;
            this.btnBLANKFORMAT.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnBLANKFORMAT.Location = new System.Drawing.Point(403, 149);
            this.btnBLANKFORMAT.Name = "btnBLANKFORMAT";
            this.btnBLANKFORMAT.Size = new System.Drawing.Size(129, 59);
            this.btnBLANKFORMAT.TabIndex = 12;
            this.btnBLANKFORMAT.Text = "BLANK FORMAT";
            this.btnBLANKFORMAT.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnBLANKFORMAT.UseVisualStyleBackColor = false;
            this.btnBLANKFORMAT.Click += new System.EventHandler(this.btnBLANKFORMAT_Click);
            // 
            // btnEXPORT
            // 
            this.btnEXPORT.BackColor = System.Drawing.Color.White;
            this.btnEXPORT.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEXPORT.ForeColor = System.Drawing.Color.Black;
            this.btnEXPORT.Image = global::TRANSPORTMANAGEMENTSOFTWARE.Properties.Resources.exportimg3;
            this.btnEXPORT.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnEXPORT.Location = new System.Drawing.Point(312, 149);
            this.btnEXPORT.Name = "btnEXPORT";
            this.btnEXPORT.Size = new System.Drawing.Size(91, 59);
            this.btnEXPORT.TabIndex = 11;
            this.btnEXPORT.Text = "EXPORT";
            this.btnEXPORT.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnEXPORT.UseVisualStyleBackColor = false;
            this.btnEXPORT.Click += new System.EventHandler(this.btnEXPORT_Click);
            // 
            // btnIMPORT
            // 
            this.btnIMPORT.BackColor = System.Drawing.Color.White;
            this.btnIMPORT.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnIMPORT.ForeColor = System.Drawing.Color.Black;
            this.btnIMPORT.Image = global::TRANSPORTMANAGEMENTSOFTWARE.Properties.Resources.importimg;
            this.btnIMPORT.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnIMPORT.Location = new System.Drawing.Point(220, 149);
            this.btnIMPORT.Name = "btnIMPORT";
            this.btnIMPORT.Size = new System.Drawing.Size(92, 59);
            this.btnIMPORT.TabIndex = 10;
            this.btnIMPORT.Text = "IMPORT";
            this.btnIMPORT.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnIMPORT.UseVisualStyleBackColor = false;
            this.btnIMPORT.Click += new System.EventHandler(this.btnIMPORT_Click);
            // 
            // IMPORTEXPORTMLR
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(692, 256);
            this.Controls.Add(this.btnCLOSE);
            this.Controls.Add(this.btnBLANKFORMAT);
            this.Controls.Add(this.btnEXPORT);
            this.Controls.Add(this.btnIMPORT);
            this.Controls.Add(this.btnBROWSE);
            this.Controls.Add(this.txtFILEPATH);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbIETYPE);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("Century Schoolbook", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "IMPORTEXPORTMLR";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "IMPORT/EXPORT MATERIAL/LOCATION/ROUTE";
            this.Load += new System.EventHandler(this.IMPORTEXPORTMLR_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.IMPORTEXPORTMLR_KeyDown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripClose;
        private System.Windows.Forms.ToolStripButton toolStripNew;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbIETYPE;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtFILEPATH;
        private System.Windows.Forms.Button btnBROWSE;
        private System.Windows.Forms.Button btnIMPORT;
        private System.Windows.Forms.Button btnEXPORT;
        private System.Windows.Forms.Button btnBLANKFORMAT;
        private System.Windows.Forms.Button btnCLOSE;
    }
}
