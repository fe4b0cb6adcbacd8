namespace wxprint
{
    partial class frmSetting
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
            this.lbBaseUri = new System.Windows.Forms.Label();
            this.lbCacheDir = new System.Windows.Forms.Label();
            this.lbOffsetx = new System.Windows.Forms.Label();
            this.lbOffsety = new System.Windows.Forms.Label();
            this.lbScalex = new System.Windows.Forms.Label();
            this.lbScaley = new System.Windows.Forms.Label();
            this.lbMaxRemainTime = new System.Windows.Forms.Label();
            this.lbPrinterType = new System.Windows.Forms.Label();
            this.txtBaseUri = new System.Windows.Forms.TextBox();
            this.txtCacheDir = new System.Windows.Forms.TextBox();
            this.nudOffsetx = new System.Windows.Forms.NumericUpDown();
            this.nudOffsety = new System.Windows.Forms.NumericUpDown();
            this.nudScalex = new System.Windows.Forms.NumericUpDown();
            this.nudScaley = new System.Windows.Forms.NumericUpDown();
            this.nudMaxRemainTime = new System.Windows.Forms.NumericUpDown();
            this.cbPrinterType = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudOffsetx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOffsety)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScalex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScaley)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxRemainTime)).BeginInit();
            this.SuspendLayout();
            // 
            // lbBaseUri
            // 
            this.lbBaseUri.AutoSize = true;
            this.lbBaseUri.Location = new System.Drawing.Point(20, 23);
            this.lbBaseUri.Name = "lbBaseUri";
            this.lbBaseUri.Size = new System.Drawing.Size(77, 12);
            this.lbBaseUri.TabIndex = 0;
            this.lbBaseUri.Text = "服务器地址";
            // 
            // txtBaseUri
            // 
            this.txtBaseUri.Location = new System.Drawing.Point(120, 20);
            this.txtBaseUri.Name = "txtBaseUri";
            this.txtBaseUri.Size = new System.Drawing.Size(220, 21);
            this.txtBaseUri.TabIndex = 1;
            // 
            // lbCacheDir
            // 
            this.lbCacheDir.AutoSize = true;
            this.lbCacheDir.Location = new System.Drawing.Point(20, 53);
            this.lbCacheDir.Name = "lbCacheDir";
            this.lbCacheDir.Size = new System.Drawing.Size(77, 12);
            this.lbCacheDir.TabIndex = 2;
            this.lbCacheDir.Text = "缓存目录";
            // 
            // txtCacheDir
            // 
            this.txtCacheDir.Location = new System.Drawing.Point(120, 50);
            this.txtCacheDir.Name = "txtCacheDir";
            this.txtCacheDir.Size = new System.Drawing.Size(220, 21);
            this.txtCacheDir.TabIndex = 3;
            // 
            // lbOffsetx
            // 
            this.lbOffsetx.AutoSize = true;
            this.lbOffsetx.Location = new System.Drawing.Point(20, 83);
            this.lbOffsetx.Name = "lbOffsetx";
            this.lbOffsetx.Size = new System.Drawing.Size(77, 12);
            this.lbOffsetx.TabIndex = 4;
            this.lbOffsetx.Text = "打印偏移X";
            // 
            // nudOffsetx
            // 
            this.nudOffsetx.Minimum = new decimal(new int[] {1000, 0, 0, -2147483648});
            this.nudOffsetx.Maximum = new decimal(new int[] {1000, 0, 0, 0});
            this.nudOffsetx.Location = new System.Drawing.Point(120, 80);
            this.nudOffsetx.Name = "nudOffsetx";
            this.nudOffsetx.Size = new System.Drawing.Size(120, 21);
            this.nudOffsetx.TabIndex = 5;
            // 
            // lbOffsety
            // 
            this.lbOffsety.AutoSize = true;
            this.lbOffsety.Location = new System.Drawing.Point(20, 113);
            this.lbOffsety.Name = "lbOffsety";
            this.lbOffsety.Size = new System.Drawing.Size(77, 12);
            this.lbOffsety.TabIndex = 6;
            this.lbOffsety.Text = "打印偏移Y";
            // 
            // nudOffsety
            // 
            this.nudOffsety.Minimum = new decimal(new int[] {1000, 0, 0, -2147483648});
            this.nudOffsety.Maximum = new decimal(new int[] {1000, 0, 0, 0});
            this.nudOffsety.Location = new System.Drawing.Point(120, 110);
            this.nudOffsety.Name = "nudOffsety";
            this.nudOffsety.Size = new System.Drawing.Size(120, 21);
            this.nudOffsety.TabIndex = 7;
            // 
            // lbScalex
            // 
            this.lbScalex.AutoSize = true;
            this.lbScalex.Location = new System.Drawing.Point(20, 143);
            this.lbScalex.Name = "lbScalex";
            this.lbScalex.Size = new System.Drawing.Size(77, 12);
            this.lbScalex.TabIndex = 8;
            this.lbScalex.Text = "打印缩放X";
            // 
            // nudScalex
            // 
            this.nudScalex.DecimalPlaces = 2;
            this.nudScalex.Increment = new decimal(new int[] {1, 0, 0, 131072});
            this.nudScalex.Minimum = new decimal(new int[] {1, 0, 0, 131072});
            this.nudScalex.Maximum = new decimal(new int[] {10, 0, 0, 0});
            this.nudScalex.Location = new System.Drawing.Point(120, 140);
            this.nudScalex.Name = "nudScalex";
            this.nudScalex.Size = new System.Drawing.Size(120, 21);
            this.nudScalex.TabIndex = 9;
            // 
            // lbScaley
            // 
            this.lbScaley.AutoSize = true;
            this.lbScaley.Location = new System.Drawing.Point(20, 173);
            this.lbScaley.Name = "lbScaley";
            this.lbScaley.Size = new System.Drawing.Size(77, 12);
            this.lbScaley.TabIndex = 10;
            this.lbScaley.Text = "打印缩放Y";
            // 
            // nudScaley
            // 
            this.nudScaley.DecimalPlaces = 2;
            this.nudScaley.Increment = new decimal(new int[] {1, 0, 0, 131072});
            this.nudScaley.Minimum = new decimal(new int[] {1, 0, 0, 131072});
            this.nudScaley.Maximum = new decimal(new int[] {10, 0, 0, 0});
            this.nudScaley.Location = new System.Drawing.Point(120, 170);
            this.nudScaley.Name = "nudScaley";
            this.nudScaley.Size = new System.Drawing.Size(120, 21);
            this.nudScaley.TabIndex = 11;
            // 
            // lbMaxRemainTime
            // 
            this.lbMaxRemainTime.AutoSize = true;
            this.lbMaxRemainTime.Location = new System.Drawing.Point(20, 203);
            this.lbMaxRemainTime.Name = "lbMaxRemainTime";
            this.lbMaxRemainTime.Size = new System.Drawing.Size(77, 12);
            this.lbMaxRemainTime.TabIndex = 12;
            this.lbMaxRemainTime.Text = "返回首页(秒)";
            // 
            // nudMaxRemainTime
            // 
            this.nudMaxRemainTime.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.nudMaxRemainTime.Maximum = new decimal(new int[] {86400, 0, 0, 0});
            this.nudMaxRemainTime.Location = new System.Drawing.Point(120, 200);
            this.nudMaxRemainTime.Name = "nudMaxRemainTime";
            this.nudMaxRemainTime.Size = new System.Drawing.Size(120, 21);
            this.nudMaxRemainTime.TabIndex = 13;
            // 
            // lbPrinterType
            // 
            this.lbPrinterType.AutoSize = true;
            this.lbPrinterType.Location = new System.Drawing.Point(20, 233);
            this.lbPrinterType.Name = "lbPrinterType";
            this.lbPrinterType.Size = new System.Drawing.Size(77, 12);
            this.lbPrinterType.TabIndex = 14;
            this.lbPrinterType.Text = "打印机型号";
            // 
            // cbPrinterType
            // 
            this.cbPrinterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPrinterType.FormattingEnabled = true;
            this.cbPrinterType.Items.AddRange(new object[] {
            "",
            "auto",
            "HT520",
            "KD305"});
            this.cbPrinterType.Location = new System.Drawing.Point(120, 230);
            this.cbPrinterType.Name = "cbPrinterType";
            this.cbPrinterType.Size = new System.Drawing.Size(120, 21);
            this.cbPrinterType.TabIndex = 15;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(120, 270);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 32);
            this.btnOK.TabIndex = 16;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(230, 270);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 32);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmSetting
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(364, 320);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cbPrinterType);
            this.Controls.Add(this.nudMaxRemainTime);
            this.Controls.Add(this.nudScaley);
            this.Controls.Add(this.nudScalex);
            this.Controls.Add(this.nudOffsety);
            this.Controls.Add(this.nudOffsetx);
            this.Controls.Add(this.txtCacheDir);
            this.Controls.Add(this.txtBaseUri);
            this.Controls.Add(this.lbPrinterType);
            this.Controls.Add(this.lbMaxRemainTime);
            this.Controls.Add(this.lbScaley);
            this.Controls.Add(this.lbScalex);
            this.Controls.Add(this.lbOffsety);
            this.Controls.Add(this.lbOffsetx);
            this.Controls.Add(this.lbCacheDir);
            this.Controls.Add(this.lbBaseUri);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "设定";
            this.Load += new System.EventHandler(this.frmSetting_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudOffsetx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOffsety)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScalex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudScaley)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxRemainTime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lbBaseUri;
        private System.Windows.Forms.Label lbCacheDir;
        private System.Windows.Forms.Label lbOffsetx;
        private System.Windows.Forms.Label lbOffsety;
        private System.Windows.Forms.Label lbScalex;
        private System.Windows.Forms.Label lbScaley;
        private System.Windows.Forms.Label lbMaxRemainTime;
        private System.Windows.Forms.Label lbPrinterType;
        private System.Windows.Forms.TextBox txtBaseUri;
        private System.Windows.Forms.TextBox txtCacheDir;
        private System.Windows.Forms.NumericUpDown nudOffsetx;
        private System.Windows.Forms.NumericUpDown nudOffsety;
        private System.Windows.Forms.NumericUpDown nudScalex;
        private System.Windows.Forms.NumericUpDown nudScaley;
        private System.Windows.Forms.NumericUpDown nudMaxRemainTime;
        private System.Windows.Forms.ComboBox cbPrinterType;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
