/*
 * Shows the terminal page in an embedded browser and prints any .jpg the page navigates to.
 * Navigating cancels those requests and hands the address to printPhoto, which downloads the image
 * into the cache folder and prints it with the configured offset and scale. A one-second timer
 * counts idle seconds; Navigated and ad clicks reset the count, and once it reaches maxRemainTime
 * the page reloads and, with local ads on, this user's cached ad images cycle full-screen until
 * clicked. pageUrl must be set before the form loads, since Load navigates to it.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using wxprint.Properties;

namespace wxprint
{
    public partial class frmMain : Form
    {
        public string userId;
        public string printerId;
        public string pageUrl;
        public string baseUrl;

        /// <summary>
        /// Form closed together with this one; while null, closing closes nothing else.
        /// </summary>
        private Form parent = null;
        private int offsetx = 0;
        private int offsety = 0;
        private float scalex = 1;
        private float scaley = 1;
        /// <summary>
        /// Idle limit in seconds; each timer tick adds one second, since the interval is 1000 ms.
        /// </summary>
        private int maxRemainTime = 60;
        private int remainTime = 0;//页面空闲秒数
        /// <summary>
        /// Starts empty and is filled only when an idle timeout finds ad files.
        /// </summary>
        private string[] adFiles = new string[0];
        private int adIndex = 0;

        public frmMain()
        {
            InitializeComponent();
        }

        public void setParent(Form parent)
        {
            this.parent = parent;
        }

        public void setOffsetx(int offsetx)
        {
            this.offsetx = offsetx;
        }

        public void setOffsety(int offsety)
        {
            this.offsety = offsety;
        }

        public void setScalex(float scalex)
        {
            this.scalex = scalex;
        }

        public void setScaley(float scaley)
        {
            this.scaley = scaley;
        }

        public void SetMaxRemainTime(int seconds)
        {
            this.maxRemainTime = seconds;
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            webBrowser1.Navigate(pageUrl);
            timer1.Start();
        }

        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {//关闭主窗口即退出程序
            timer1.Stop();
            if (parent != null)
            {
                parent.Close();
            }
        }

        private void webBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            remainTime = 0;
        }

        private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {//页面请求照片即打印
            // Only paths ending in .jpg, compared case-insensitively, are intercepted; every other
            // navigation proceeds.
            if (!e.Url.AbsolutePath.ToLower().EndsWith(".jpg"))
            {
                return;
            }
            // Cancelling keeps the browser on the current page while the image is fetched
            // separately for printing.
            e.Cancel = true;
            printPhoto(e.Url);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            remainTime++;
            // While ads show, the count keeps rising and every fifth tick advances to the next ad;
            // the timeout check is skipped, so the page is not reloaded again.
            if (pbAD.Visible)
            {//每5秒换一张广告
                if (remainTime % 5 == 0)
                {
                    showAD(adIndex + 1);
                }
                return;
            }
            if (remainTime < maxRemainTime)
            {
                return;
            }
            //空闲超时，返回首页并播放本地广告
            remainTime = 0;
            // Resetting first makes the next timeout a full maxRemainTime later.
            webBrowser1.Navigate(pageUrl);
            if (Settings.Default.mLocalAd)
            {
                // Only cache files named imgAD*_<userId>_*.jpg match, so ads for other users are
                // skipped; sorting fixes the order, e.g. imgAD1 before imgAD2.
                adFiles = Directory.GetFiles(Settings.Default.mCacheDir, "imgAD*_" + userId + "_*.jpg");
                Array.Sort(adFiles);
                if (adFiles.Length > 0)
                {
                    showAD(0);
                    pbAD.Visible = true;
                    pbAD.BringToFront();
                }
            }
        }

        private void showAD(int i)
        {
            // Modulo makes the index loop: with 3 files, index 3 wraps back to 0.
            adIndex = i % adFiles.Length;
            pbAD.Load(adFiles[adIndex]);
        }

        private void pbAD_Click(object sender, EventArgs e)
        {
            pbAD.Visible = false;
            remainTime = 0;
        }

        private void printPhoto(Uri url)
        {
            try
            {
                // The local copy takes the last segment of the URL path as its name, so a later
                // photo with the same name overwrites it.
                string filename = Path.Combine(Settings.Default.mCacheDir, Path.GetFileName(url.AbsolutePath));
                new WebClient().DownloadFile(url, filename);
                using (Image img = Image.FromFile(filename))
                {
                    PrintDocument pd = new PrintDocument();
                    pd.PrintPage += delegate(object s, PrintPageEventArgs ev)
                    {
                        // Drawn at (offsetx, offsety) with each side multiplied by its scale: a
                        // 600x400 image with scalex 1.5 and scaley 1 prints 900 wide and 400 high.
                        ev.Graphics.DrawImage(img, offsetx, offsety, img.Width * scalex, img.Height * scaley);
                    };
                    // The handler uses img, so printing happens inside the using block before the
                    // image is disposed.
                    pd.Print();
                    string printerName = pd.PrinterSettings.PrinterName;
                    this.Text = "打印机:" + PrinterInfo.checkPrinter(printerName) + " 剩余:" + PrinterInfo.getPrintRemain(printerName) + " 已打印:" + PrinterInfo.getPrintCount(printerName);
                }
            }
            catch (Exception ex)
            {
                // A failed download, decode or print is reported in the window title, with no
                // dialog.
                this.Text = "打印失败:" + ex.Message;
            }
        }
    }
}
