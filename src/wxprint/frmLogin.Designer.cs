namespace wxprint
{
    partial class frmLogin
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLogin));
            this.btnLogin = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbReMemberPass = new System.Windows.Forms.CheckBox();
            this.btnSetting = new System.Windows.Forms.Button();
            this.lbUser = new System.Windows.Forms.Label();
            this.pbUpdate = new System.Windows.Forms.ProgressBar();
            this.cbLocalAd = new System.Windows.Forms.CheckBox();
            this.lbLogError = new System.Windows.Forms.Label();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.txtPrinterPass = new System.Windows.Forms.TextBox();
            this.txtPrinterId = new System.Windows.Forms.TextBox();
            this.btnFree = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(111, 186);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(75, 32);
            this.btnLogin.TabIndex = 0;
            this.btnLogin.Text = "登录";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(59, 74);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "机器编号";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(59, 112);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "机器秘钥";
            // 
            // cbReMemberPass
            // 
            this.cbReMemberPass.AutoSize = true;
            this.cbReMemberPass.Location = new System.Drawing.Point(55, 151);
            this.cbReMemberPass.Name = "cbReMemberPass";
            this.cbReMemberPass.Size = new System.Drawing.Size(96, 16);
            this.cbReMemberPass.TabIndex = 5;
            this.cbReMemberPass.Text = "每次记住密码";
            this.cbReMemberPass.UseVisualStyleBackColor = true;
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(243, 186);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(38, 32);
            this.btnSetting.TabIndex = 6;
            this.btnSetting.Text = "设定";
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // lbUser
            // 
            this.lbUser.AutoSize = true;
            this.lbUser.Location = new System.Drawing.Point(59, 35);
            this.lbUser.Name = "lbUser";
            this.lbUser.Size = new System.Drawing.Size(53, 12);
            this.lbUser.TabIndex = 7;
            this.lbUser.Text = "登录用户";
            this.lbUser.Click += new System.EventHandler(this.lbUser_Click);
            // 
            // pbUpdate
            // 
            this.pbUpdate.Location = new System.Drawing.Point(43, 252);
            this.pbUpdate.Name = "pbUpdate";
            this.pbUpdate.Size = new System.Drawing.Size(222, 14);
            this.pbUpdate.TabIndex = 9;
            this.pbUpdate.Visible = false;
            // 
            // cbLocalAd
            // 
            this.cbLocalAd.AutoSize = true;
            this.cbLocalAd.Location = new System.Drawing.Point(167, 151);
            this.cbLocalAd.Name = "cbLocalAd";
            this.cbLocalAd.Size = new System.Drawing.Size(96, 16);
            this.cbLocalAd.TabIndex = 10;
            this.cbLocalAd.Text = "本地播放广告";
            this.cbLocalAd.UseVisualStyleBackColor = true;
            // 
            // lbLogError
            // 
            this.lbLogError.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.lbLogError.Location = new System.Drawing.Point(41, 231);
            this.lbLogError.Name = "lbLogError";
            this.lbLogError.Size = new System.Drawing.Size(222, 35);
            this.lbLogError.TabIndex = 11;
            this.lbLogError.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbLogError.Click += new System.EventHandler(this.lbLogError_Click);
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(129, 32);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(120, 21);
            this.txtUser.TabIndex = 8;
            this.txtUser.Text = global::wxprint.Properties.Settings.Default.mId;
            // 
            // txtPrinterPass
            // 
            this.txtPrinterPass.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::wxprint.Properties.Settings.Default, "mPass", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtPrinterPass.Location = new System.Drawing.Point(129, 109);
            this.txtPrinterPass.Name = "txtPrinterPass";
            this.txtPrinterPass.PasswordChar = '*';
            this.txtPrinterPass.Size = new System.Drawing.Size(120, 21);
            this.txtPrinterPass.TabIndex = 4;
            this.txtPrinterPass.Text = global::wxprint.Properties.Settings.Default.mPass;
            // 
            // txtPrinterId
            // 
            this.txtPrinterId.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::wxprint.Properties.Settings.Default, "mId", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtPrinterId.Location = new System.Drawing.Point(129, 71);
            this.txtPrinterId.Name = "txtPrinterId";
            this.txtPrinterId.Size = new System.Drawing.Size(120, 21);
            this.txtPrinterId.TabIndex = 2;
            this.txtPrinterId.Text = global::wxprint.Properties.Settings.Default.mId;
            this.txtPrinterId.TextChanged += new System.EventHandler(this.txtPrinterId_TextChanged);
            // 
            // btnFree
            // 
            this.btnFree.Location = new System.Drawing.Point(255, 30);
            this.btnFree.Name = "btnFree";
            this.btnFree.Size = new System.Drawing.Size(62, 25);
            this.btnFree.TabIndex = 12;
            this.btnFree.Text = "免费申请";
            this.btnFree.UseVisualStyleBackColor = true;
            this.btnFree.Click += new System.EventHandler(this.btnFree_Click);
            // 
            // frmLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(321, 272);
            this.Controls.Add(this.btnFree);
            this.Controls.Add(this.cbLocalAd);
            this.Controls.Add(this.pbUpdate);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.lbUser);
            this.Controls.Add(this.btnSetting);
            this.Controls.Add(this.cbReMemberPass);
            this.Controls.Add(this.txtPrinterPass);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtPrinterId);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.lbLogError);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WXPrinter.1215";
            this.Activated += new System.EventHandler(this.frmLogin_Activated);
            this.Load += new System.EventHandler(this.frmLogin_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtPrinterId;
        private System.Windows.Forms.TextBox txtPrinterPass;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cbReMemberPass;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.TextBox txtUser;
        private System.Windows.Forms.Label lbUser;
        private System.Windows.Forms.ProgressBar pbUpdate;
        private System.Windows.Forms.CheckBox cbLocalAd;
        private System.Windows.Forms.Label lbLogError;
        private System.Windows.Forms.Button btnFree;
    }
}
