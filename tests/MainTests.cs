/*
 * Tests the main window: ads shown from the local cache while the user is idle, the case with
 * local ads turned off, and the print path that runs when the embedded browser navigates to a
 * photo. Each test starts from the settings reset in Ui.Start, and Dispose closes every open form.
 * Open builds a shown main window tied to a login window with a chosen idle limit. The print test
 * runs against a PrintHost process and takes the printer's answers from environment variables.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using wxprint;
using wxprint.Properties;
using Xunit;

public class MainTests : IDisposable
{
    public MainTests() { Ui.Start(); }
    public void Dispose() { Ui.CloseAll(); }

    /// <summary>
    /// Saves a blank 40×30 bitmap as JPEG bytes, so any test that needs a readable image file can
    /// use it.
    /// </summary>
    static byte[] Photo()
    {
        using (Bitmap bitmap = new Bitmap(40, 30))
        using (MemoryStream jpg = new MemoryStream())
        {
            bitmap.Save(jpg, ImageFormat.Jpeg);
            return jpg.ToArray();
        }
    }

    /// <summary>
    /// The tests pass a maxRemainTime of 1 so the idle ad appears within a few seconds, and 60 to
    /// keep it away during printing.
    /// </summary>
    static frmMain Open(frmLogin login, string user, int maxRemainTime)
    {
        frmMain main = new frmMain();
        main.userId = user;
        main.pageUrl = "about:blank";
        // Links the window to its login window; the first test expects closing the main window to
        // leave the login window disposed.
        main.setParent(login);
        main.SetMaxRemainTime(maxRemainTime);
        main.Show();
        return main;
    }

    [Fact]
    public void IdleTimePlaysThisUsersAdsAndClosingEndsTheProgram()
    {
        string cache = Path.Combine(Path.GetTempPath(), "wxprint-ads-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(cache);
        // There are two ads for alice, one for bob and an imgNav file, so the test can check that
        // only alice's imgAD files play, AD1 before AD2.
        foreach (string name in new[] { "imgAD1_alice_1.jpg", "imgAD2_alice_1.jpg", "imgAD1_bob_1.jpg", "imgNav_alice_1.jpg" })
            File.WriteAllBytes(Path.Combine(cache, name), Photo());
        Settings.Default.mCacheDir = cache;
        Settings.Default.mLocalAd = true;
        frmLogin login = Ui.Login();
        frmMain main = Open(login, "alice", 1);
        PictureBox ad = Ui.Get<PictureBox>(main, "pbAD");

        Ui.Pump(() => ad.Visible, 5);
        Assert.True(ad.Visible);
        Assert.Equal(Path.Combine(cache, "imgAD1_alice_1.jpg"), ad.ImageLocation);
        // Waits up to eight seconds for the picture to leave the first ad; the next one must be
        // alice's second ad, not bob's ad or the nav image.
        Ui.Pump(() => !ad.ImageLocation.EndsWith("imgAD1_alice_1.jpg"), 8);
        Assert.Equal(Path.Combine(cache, "imgAD2_alice_1.jpg"), ad.ImageLocation);
        Ui.Click(ad);
        Assert.False(ad.Visible);

        main.Close();
        // Runs the pending close messages before the disposal check.
        Application.DoEvents();
        Assert.True(login.IsDisposed);
    }

    [Fact]
    public void WithoutLocalAdsTheIdleTimerShowsNoAd()
    {
        Settings.Default.mLocalAd = false;
        frmMain main = Open(Ui.Login(), "alice", 1);
        // The condition is never true, so this waits the full two seconds, past the one-second
        // limit.
        Ui.Pump(() => false, 2);
        Assert.False(Ui.Get<PictureBox>(main, "pbAD").Visible);
    }

    [Fact]
    public void APhotoThePageOpensIsPrintedAndThePrinterStateShown()
    {
        using (PrintHost host = new PrintHost())
        {
            host.Put("upload/photo1.jpg", Photo());
            string cache = Path.Combine(host.Data, "cache");
            Directory.CreateDirectory(cache);
            Settings.Default.mCacheDir = cache;
            PrinterInfo.setSDKName("auto");
            // Makes the HT520 answer under the name of the default PrinterSettings printer.
            Environment.SetEnvironmentVariable("HITI_PRINTER", new PrinterSettings().PrinterName);
            Environment.SetEnvironmentVariable("HITI_REMAIN", "272");
            Environment.SetEnvironmentVariable("HITI_COUNT", "5");
            try
            {
                frmMain main = Open(Ui.Login(), "alice", 60);
                MethodInfo navigating = typeof(frmMain).GetMethod("webBrowser1_Navigating", BindingFlags.NonPublic | BindingFlags.Instance);
                WebBrowserNavigatingEventArgs page = new WebBrowserNavigatingEventArgs(new Uri(host.BaseUrl + "/index.php?printerid=1"), "");
                // Calls the private handler through reflection with a null sender; an ordinary
                // page must not be cancelled.
                navigating.Invoke(main, new object[] { null, page });
                Assert.False(page.Cancel);

                WebBrowserNavigatingEventArgs photo = new WebBrowserNavigatingEventArgs(new Uri(host.BaseUrl + "/upload/photo1.jpg"), "");
                navigating.Invoke(main, new object[] { null, photo });
                // The photo address is expected to be cancelled and the file downloaded into the
                // cache, with the title showing the model and the two environment numbers.
                Assert.True(photo.Cancel);
                Assert.True(File.Exists(Path.Combine(cache, "photo1.jpg")));
                Assert.Equal("打印机:HT520 剩余:272 已打印:5", main.Text);

                // A file the host lacks is expected to put a failure message in the title.
                navigating.Invoke(main, new object[] { null, new WebBrowserNavigatingEventArgs(new Uri(host.BaseUrl + "/upload/missing.jpg"), "") });
                Assert.StartsWith("打印失败:", main.Text);
            }
            finally
            {
                Environment.SetEnvironmentVariable("HITI_PRINTER", null);
            }
        }
    }
}
