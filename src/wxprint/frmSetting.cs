/*
 * Edits the saved settings. Load copies each stored value into its control, OK writes them all
 * back, saves and passes the printer type to PrinterInfo, and Cancel closes without saving
 * anything.
 */
using System;
using System.Windows.Forms;
using wxprint.Properties;

namespace wxprint
{
    public partial class frmSetting : Form
    {
        public frmSetting()
        {
            InitializeComponent();
        }

        private void frmSetting_Load(object sender, EventArgs e)
        {
            this.txtBaseUri.Text = Settings.Default.mBaseUri;
            this.txtCacheDir.Text = Settings.Default.mCacheDir;
            // Assigning a NumericUpDown value outside the Minimum and Maximum set in the designer
            // throws, so stored values must fall within those ranges.
            this.nudOffsetx.Value = Settings.Default.mOffsetx;
            this.nudOffsety.Value = Settings.Default.mOffsety;
            this.nudScalex.Value = (decimal)Settings.Default.mScalex;
            this.nudScaley.Value = (decimal)Settings.Default.mScaley;
            this.nudMaxRemainTime.Value = Settings.Default.mMaxRemainTime;
            this.cbPrinterType.SelectedItem = Settings.Default.mPrinterType;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {//保存设定
            Settings.Default.mBaseUri = this.txtBaseUri.Text;
            Settings.Default.mCacheDir = this.txtCacheDir.Text;
            // The decimal casts truncate toward zero; the scales become floats for the print
            // scaling in frmMain.
            Settings.Default.mOffsetx = (int)this.nudOffsetx.Value;
            Settings.Default.mOffsety = (int)this.nudOffsety.Value;
            Settings.Default.mScalex = (float)this.nudScalex.Value;
            Settings.Default.mScaley = (float)this.nudScaley.Value;
            Settings.Default.mMaxRemainTime = (int)this.nudMaxRemainTime.Value;
            // For this drop-down list Text is the selected entry, and the blank first entry gives
            // an empty string.
            Settings.Default.mPrinterType = this.cbPrinterType.Text;
            Settings.Default.Save();
            // PrinterInfo gets the new type here as well as in the saved settings; Cancel skips
            // both.
            PrinterInfo.setSDKName(Settings.Default.mPrinterType);
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
