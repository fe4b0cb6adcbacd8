/*
 * Runs the login window of a print terminal. The machine id, key and screen size are posted to the
 * server's mlogin.php; a reply carrying url:"..." opens frmMain with that page and the stored
 * calibration values, then hides this form. The reply may also carry clientver, which starts an
 * updater when it is newer than mVersion, and adgroup, which names the ad images downloaded when
 * local playback is ticked. Settings.Default is the shared store: Load fills the fields from it,
 * and a successful login writes the user, id, password and ad flag back and saves. With /auto as
 * the first argument, the first activation hides the form and runs the same login.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.IO;
using wxprint.Properties;

namespace wxprint
{
    public partial class frmLogin : Form
    {
        /// <summary>
        /// Set only by a successful login; the new main window gets this form through setParent.
        /// </summary>
        private frmMain main = null;
        /// <summary>
        /// Filled by SetArgs and read by frmLogin_Activated through args.Length, so SetArgs must be
        /// called before the form is first activated.
        /// </summary>
        private string[] args;

        public void SetArgs(String[] ssArgs) {
            this.args = ssArgs;
        }


        /// <summary>
        /// One client shared by every image download; each file lands in temp.jpg before being
        /// copied into the cache folder.
        /// </summary>
        WebClient myWebClient = new WebClient();
        public frmLogin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Plain GET that returns the whole body as text; HttpWebRequest throws WebException on
        /// error status codes, so callers see failures as exceptions rather than as empty text.
        /// </summary>
        public static string getResponse(string strUrl)
        {
            HttpWebRequest request = WebRequest.Create(strUrl) as HttpWebRequest;
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Stream s = response.GetResponseStream();
            string responseText = string.Empty;
            using (StreamReader Reader = new StreamReader(s))
            {
                responseText = Reader.ReadToEnd();
            }
            return responseText;
        }

        /// <summary>
        /// param must already be URL-encoded; ContentLength counts UTF-8 bytes, not characters, so
        /// "a=中" is sent as 5 bytes.
        /// </summary>
        public static string getPostResponse(string strUrl, string param)
        {
            HttpWebRequest request = WebRequest.Create(strUrl) as HttpWebRequest;
            byte[] postData = Encoding.UTF8.GetBytes(param);

            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = postData.Length;

            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(postData, 0, postData.Length);
                stream.Close();
            }
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Stream s = response.GetResponseStream();
            string responseText = string.Empty;
            using (StreamReader Reader = new StreamReader(s))
            {
                responseText = Reader.ReadToEnd();
            }

            return responseText;
        }

        /// <summary>
        /// Login needs a machine id and a user, while the key may be empty. frmLogin_Activated also
        /// calls this for automatic start.
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {//登录
            if (this.txtPrinterId.Text == "")
            {
                MessageBox.Show("必须输入机器ID!");
                return;
            }
            if (this.txtUser.Text == "")
            {
                MessageBox.Show("必须输入登录账号!");
                return;
            }

            login(this.txtUser.Text,this.txtPrinterId.Text,this.txtPrinterPass.Text,this.cbReMemberPass.Checked);
        }

        /// <summary>
        /// A configured mBaseUri replaces the built-in address only when it is longer than one
        /// character, so a value such as "/" keeps the default.
        /// </summary>
        public static string getBaseUrl()
        {
            String baseUrl = "http://www.printhost.example/rallator";
            if (Properties.Settings.Default.mBaseUri.Length > 1)
            {
                baseUrl = Properties.Settings.Default.mBaseUri;
            }
            return baseUrl;
        }

        /// <summary>
        /// Returns true only when the reply contains a page URL. Every path inside try returns, so
        /// the loop repeats only through the catch.
        /// </summary>
        bool login(String user, string printerId, string printerPass , bool rememberPass)
        {

            String baseUrl = getBaseUrl();

            // Primary screen size is sent first, e.g. a 1920x1080 display gives
            // "screenw=1920&screenh=1080".
            string strPreUrl = "screenw=" + System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width + "&screenh=" + System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
            // User and machine id are joined with a dot, e.g. "shop" and "07" give printerid
            // "shop.07", escaped along with the key.
            string strUserId = user + "." + printerId;
            string url = baseUrl + "/mlogin.php";
            string param = strPreUrl + "&printerid=" + Uri.EscapeDataString(strUserId) + "&token=" + Uri.EscapeDataString(printerPass) + "&type=b&version=" + Properties.Settings.Default.mVersion;


            this.Text = "打印终端(" + baseUrl + ")";
            // Up to 1000 attempts with a 3 s pause after each exception, about 50 minutes of
            // retrying while the form is hidden.
            for (int i = 0; i < 1000; i++)//循环重试
            {
                try
                {
                    string responseText = getPostResponse(url, param);
                    // An empty reply means the id is unknown; the form is shown again so the
                    // message also reaches a hidden auto-start.
                    if (responseText == null || responseText.Equals(""))
                    {
                        this.Visible = true;
                        MessageBox.Show("无此机器ID:" + printerId + "!");
                        return false;
                    }

                    // A non-empty capture after url: is what counts as a successful login.
                    String pageUrl = Utils.RegMatch("url:\"(.*?)\"", responseText);
                    if (pageUrl.Length > 0)//判断服务器地址
                    {//成功登陆
                        // The user name is appended directly and "&remote=" follows, so the
                        // returned URL must already end in a query parameter, e.g. "…?user="
                        // becomes "…?user=shop&remote=1".
                        pageUrl += user;
                        //userName
                        if (this.cbLocalAd.Checked)
                        {
                            pageUrl += "&remote=0";
                        }
                        else
                        {
                            pageUrl += "&remote=1";
                        }

                        string newVersion = Utils.RegMatch("clientver:\"(.*?)\"", responseText); //客户端直接更新
                        if (newVersion != null && newVersion.Length > 0)
                        {
                            // If parsing fails newV stays 0, which never exceeds a non-negative
                            // mVersion, so a non-numeric clientver starts no update.
                            long newV = 0;
                            long.TryParse(newVersion, out newV);
                            if (newV  > Properties.Settings.Default.mVersion)
                            {//需要更新软件包
                                // The updater is started but login carries on in this process.
                                doClientUpdate(baseUrl, newV);
                            }
                        }

                        string adGroup = Utils.RegMatch("adgroup:\"(.*?)\"", responseText);
                        // Held in memory until the Save call after the main window opens.
                        Properties.Settings.Default.mLocalAd = this.cbLocalAd.Checked;

                        

                        // Downloads run on the UI thread; the explicit Update calls repaint the
                        // label and progress bar between files.
                        if (this.cbLocalAd.Checked)//播放本地广告，需要下载广告图片的
                        {
                            DownloadRemoteResource(baseUrl,user, adGroup);
                            this.pbUpdate.Visible = false;
                            this.Update();
                        }

                        main = new frmMain();
                        main.userId = user;
                        main.printerId = printerId;
                        main.pageUrl = pageUrl;
                        main.baseUrl = baseUrl;
                        main.setParent(this);
                        main.setOffsetx(Properties.Settings.Default.mOffsetx);
                        main.setOffsety(Properties.Settings.Default.mOffsety);
                        main.setScalex(Properties.Settings.Default.mScalex);
                        main.setScaley(Properties.Settings.Default.mScaley);
                        main.SetMaxRemainTime(Properties.Settings.Default.mMaxRemainTime);

                        this.pbUpdate.Visible = true;
                        this.Update();
                        main.Show();
                        //保存设定密码
                        if (rememberPass)
                        {
                            // A stored non-empty password is what makes Load tick the remember box
                            // next time.
                            Properties.Settings.Default.mPass = printerPass;
                        }
                        else
                        {
                            Properties.Settings.Default.mPass = "";
                        }
                        Properties.Settings.Default.mUser = user;
                        Properties.Settings.Default.mId = printerId;
                        Properties.Settings.Default.Save();
                        // Hidden, not closed, because the main window keeps a reference to this
                        // form.
                        this.Visible = false;
                        return true;//退出循环，不再重试。
                    }
                   
                    // A reply without a URL is shown as text; the 3 s sleep blocks the window,
                    // then login stops without retrying.
                    this.Visible = true;
                    lbLogError.Text = responseText;
                    System.Threading.Thread.Sleep(3000);
                    return false;
                }
                catch (Exception ex)
                {
                    lbLogError.Text = ex.ToString();
                    // A visible form means a manual login, which gives up at once; only a hidden
                    // auto login retries.
                    if (this.Visible) return false;//手动登录不重试，窗口不卡死；自动登录（隐藏）时才重试
                    System.Threading.Thread.Sleep(3000);
                    continue;
                }
            }
            return false;
        }

        /// <summary>
        /// AutoUpdater.exe is started from the program folder with the package URL as its argument,
        /// e.g. base B and version 1216 give "B/soft/1216/client.zip". The message box then blocks
        /// login until dismissed.
        /// </summary>
        private void doClientUpdate(string baseUrl, long newVersion)
        {
            //启动更新程序下载软件包
            string packUrl = baseUrl + "/soft/" + newVersion + "/client.zip";
            System.Diagnostics.Process.Start(System.Windows.Forms.Application.StartupPath + "\\AutoUpdater.exe", packUrl);
            System.Windows.Forms.MessageBox.Show("准备更新: "+packUrl);
        }


        /// <summary>
        /// 下载服务器端资源文件
        /// </summary>
        private void DownloadRemoteResource(string baseUrl, String userId, String adGroup)
        {
            List<string> fileNames = new List<string>();
            try
            {
                // Images are tried in order and the first failed download ends the series, so if
                // imgAD3 is missing only 1 and 2 are fetched.
                for (int i = 1; i <= 20; i++)
                {//最多20个广告图
                    // E.g. user "shop", group "g1", i = 2 gives "imgAD2_shop_g1.jpg".
                    string filename = "imgAD" + i + "_" + userId + "_" + adGroup + ".jpg";
                    lbLogError.Text = "下载:" + filename;
                    this.Update();
                    if (!dl(baseUrl  + "/upload/", filename))
                    {//停止下载
                        break;
                    }
                    fileNames.Add(filename);

                    // Progress rises 3 per image: 13 after the first, 70 after the twentieth,
                    // within the bar's default 0–100 range.
                    pbUpdate.Value = 10 + i * 3;
                }

                String filename2 = "imgNav_" + userId + "_" + adGroup + ".jpg";
                pbUpdate.Value = 70;
                if (dl(baseUrl + "/upload/", filename2))
                {//下载导航图
                    lbLogError.Text = "下载:" + filename2;
                    this.Update();
                    fileNames.Add(filename2);
                }
                String filename3 = "imgNav_" + userId + "_" + adGroup + ".jpg";
                pbUpdate.Value = 80;
                if (dl(baseUrl  + "/upload/", filename3))
                {
                    lbLogError.Text = "下载:" + filename3;
                    this.Update();
                    fileNames.Add(filename3);
                }
            }
            catch (Exception ex)
            {
               
            }
        }

        /// <summary>
        /// Polls each path once a second for up to 60 s, then waits 3 s more, so n missing files
        /// can block the thread for 60·n + 3 seconds.
        /// </summary>
        private void CheckAndWait(List<string> fileNames)
        {
            foreach (string item in fileNames)
            {
                for (int j = 0; j < 60; j++)
                {//最多等待60秒
                    if (File.Exists(item))
                    {
                        break;
                    }
                    lbLogError.Text = "等待:" + item;
                    System.Threading.Thread.Sleep(1000);
                }
            }
            System.Threading.Thread.Sleep(3000);
        }

        /// <summary>
        /// Any exception counts as "not there", which the caller treats as the end of the image
        /// series.
        /// </summary>
        private bool dl(String baseUrl, String s)
        {
            String url = baseUrl + s;
            try
            {
                downloadFile(url, Properties.Settings.Default.mCacheDir + "\\" + s);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// temp.jpg resolves against the current working directory; File.Copy with true overwrites
        /// an older cached copy.
        /// </summary>
        private void downloadFile(String url, string filename)
        {
            myWebClient.DownloadFile(url, "temp.jpg");
            File.Copy("temp.jpg", filename, true);
        }        


        /// <summary>
        /// Overwrites the values the Designer assigned, so the user box shows mUser; the remember
        /// box follows whether a password is stored.
        /// </summary>
        private void frmLogin_Load(object sender, EventArgs e)
        {
            this.txtPrinterId.Text = Properties.Settings.Default.mId;
            this.txtUser.Text = Properties.Settings.Default.mUser;
            this.cbLocalAd.Checked = Properties.Settings.Default.mLocalAd;
            if (Properties.Settings.Default.mPass == null || Properties.Settings.Default.mPass.Equals(""))
            {
                this.cbReMemberPass.Checked = false;
                this.txtPrinterPass.Text = "";
            }
            else
            {
                this.cbReMemberPass.Checked = true;
                this.txtPrinterPass.Text = Properties.Settings.Default.mPass;
            }

            // Shown until a login writes its progress or errors to the same label.
            this.lbLogError.Text = "版本标识:" + Properties.Settings.Default.mVersion;
            
        }

        /// <summary>
        /// Wait cursor stays while the modal settings dialog is open.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            
            this.Cursor = Cursors.WaitCursor;
            frmSetting frm = new frmSetting();
            frm.ShowDialog(this);

            this.Cursor = Cursors.Default;
        }

        private void txtPrinterId_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Activated fires on every focus gain; removing the handler makes auto login run once. The
        /// argument is trimmed and lowercased, so " /AUTO" also matches.
        /// </summary>
        private void frmLogin_Activated(object sender, EventArgs e)
        {
            if (args.Length >= 1)//主动触发，则检查是否登录
            {
                if ("/auto".Equals(args[0].Trim().ToLower()))//自动运行，则检查是否登录
                {
                    this.Activated -= frmLogin_Activated;//只自动登录一次，失败后不再随激活重复登录
                    this.Hide();
                    WindowState = FormWindowState.Minimized;
                    btnLogin_Click(sender,e);
                }

            }
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows the results of the two PrinterInfo checks one after the other, each called with an
        /// empty argument.
        /// </summary>
        private void lbUser_Click(object sender, EventArgs e)
        {
            MessageBox.Show(PrinterInfo.check305Printer(""));
            MessageBox.Show(PrinterInfo.checkPrinter(""));
        }

        private void lbLogError_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens frmJoin modally over the login form.
        /// </summary>
        private void btnFree_Click(object sender, EventArgs e)
        {
            frmJoin frm = new frmJoin();
            frm.ShowDialog();
        }
    }
}
