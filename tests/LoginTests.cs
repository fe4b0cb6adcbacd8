/*
 * Drives the login, free registration, local ad download and client update paths against a
 * PrintHost, filling the login window's controls by name and checking the resulting main window,
 * messages and saved settings. The constructor and Dispose run around each test, so windows from
 * one test are closed before the next. Assertions on persisted values call Settings.Default.Reload
 * first, so they read what was saved rather than what is held in memory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using wxprint;
using wxprint.Properties;
using Xunit;

public class LoginTests : IDisposable
{
    public LoginTests() { Ui.Start(); }
    public void Dispose() { Ui.CloseAll(); }

    /// <summary>
    /// Fills all five login controls, clicks login and processes queued messages once, then returns
    /// the frmMain found; the refusal tests expect null.
    /// </summary>
    static frmMain LogIn(frmLogin login, string user, string id, string key, bool remember = false, bool localAd = false)
    {
        Ui.Get<TextBox>(login, "txtUser").Text = user;
        Ui.Get<TextBox>(login, "txtPrinterId").Text = id;
        Ui.Get<TextBox>(login, "txtPrinterPass").Text = key;
        Ui.Get<CheckBox>(login, "cbReMemberPass").Checked = remember;
        Ui.Get<CheckBox>(login, "cbLocalAd").Checked = localAd;
        Ui.Click(login, "btnLogin");
        Application.DoEvents();
        return Ui.Main();
    }

    /// <summary>
    /// Saved account, id, key and local-ad flag are expected back in the login window, with the
    /// remember box checked because a key is saved.
    /// </summary>
    [Fact]
    public void StartFillsTheWindowFromSavedSettings()
    {
        Settings.Default.mUser = "alice";
        Settings.Default.mId = "1001";
        Settings.Default.mPass = "k1";
        Settings.Default.mLocalAd = true;
        Settings.Default.Save();
        Settings.Default.Reload();
        frmLogin login = Ui.Login();
        Assert.Equal("alice", Ui.Get<TextBox>(login, "txtUser").Text);
        Assert.Equal("1001", Ui.Get<TextBox>(login, "txtPrinterId").Text);
        Assert.Equal("k1", Ui.Get<TextBox>(login, "txtPrinterPass").Text);
        Assert.True(Ui.Get<CheckBox>(login, "cbReMemberPass").Checked);
        Assert.True(Ui.Get<CheckBox>(login, "cbLocalAd").Checked);
        // Before any login the error label holds the version text.
        Assert.Equal("版本标识:1215", Ui.Get<Label>(login, "lbLogError").Text);
        login.Close();

        // no saved key: the box stays empty and 每次记住密码 unchecked
        Settings.Default.mPass = "";
        // mPass is changed without Save, so the new window reads the in-memory empty key.
        login = Ui.Login();
        Assert.False(Ui.Get<CheckBox>(login, "cbReMemberPass").Checked);
    }

    [Fact]
    public void LoginOpensTheTerminalPageAndSavesTheKeyOnlyWhenRemembered()
    {
        using (PrintHost host = new PrintHost())
        {
            string[] machine = host.Join("alice");
            frmLogin login = Ui.Login();
            frmMain main = LogIn(login, "alice", machine[0], machine[1]);
            // The page address carries printer id and user, with remote=1 when local ads are off;
            // the local-ad test expects remote=0.
            Assert.Equal(host.BaseUrl + "/index.php?printerid=" + machine[0] + "&user=alice&remote=1", main.pageUrl);
            Assert.Equal(host.BaseUrl, main.baseUrl);
            Assert.False(login.Visible);
            Settings.Default.Reload();
            Assert.Equal("alice", Settings.Default.mUser);
            Assert.Equal(machine[0], Settings.Default.mId);
            // Without remember the key is stored empty, while account and id are still kept.
            Assert.Equal("", Settings.Default.mPass);
            Ui.CloseAll();

            LogIn(Ui.Login(), "alice", machine[0], machine[1], remember: true);
            Settings.Default.Reload();
            Assert.Equal(machine[1], Settings.Default.mPass);
            Ui.CloseAll();

            // a key holding the form's separators reaches the host as typed
            host.Put("machines.json", Encoding.UTF8.GetBytes("{\"2001\": {\"user\": \"alice\", \"token\": \"k1&x=2+3\"}}"));
            // machines.json is written directly so the key holds & and +; login succeeding means
            // the host received the key unchanged.
            Assert.NotNull(LogIn(Ui.Login(), "alice", "2001", "k1&x=2+3"));
        }
    }

    [Fact]
    public void LoginRefusesMissingFieldsUnknownMachinesAndWrongKeys()
    {
        using (PrintHost host = new PrintHost())
        {
            string[] machine = host.Join("alice");
            frmLogin login = Ui.Login();
            Assert.Null(LogIn(login, "alice", "", "x"));
            Assert.Null(LogIn(login, "", machine[0], "x"));
            Assert.Null(LogIn(login, "alice", "999", "x"));
            // Missing id, missing account and unknown id are each refused with a message, expected
            // in this order.
            Assert.Equal(new[] { "必须输入机器ID!", "必须输入登录账号!", "无此机器ID:999!" }, Ui.Messages);

            // A wrong key is shown in the label instead, and the login window stays visible.
            Assert.Null(LogIn(login, "alice", machine[0], "wrong"));
            Assert.Equal("登录账号或机器秘钥错误", Ui.Get<Label>(login, "lbLogError").Text);
            Assert.True(login.Visible);

            // an unreachable host: the error shows at once, the window is not held retrying
            host.Dispose();
            DateTime start = DateTime.Now;
            Assert.Null(LogIn(login, "alice", machine[0], machine[1]));
            // The failed connection must be reported within ten seconds, so a retry loop or long
            // wait fails the test.
            Assert.True(DateTime.Now - start < TimeSpan.FromSeconds(10));
            // The label is expected to name the WebException type.
            Assert.Contains("WebException", Ui.Get<Label>(login, "lbLogError").Text);
        }
    }

    [Fact]
    public void AutoLogsInByItself()
    {
        using (PrintHost host = new PrintHost())
        {
            string[] machine = host.Join("alice");
            Settings.Default.mUser = "alice";
            Settings.Default.mId = machine[0];
            Settings.Default.mPass = machine[1];
            // /auto starts the login without a click; the test then waits until a main window
            // exists.
            frmLogin login = Ui.Login("/auto");
            Ui.Pump(() => Ui.Main() != null);
            Assert.NotNull(Ui.Main());
            Assert.False(login.Visible);
            Ui.CloseAll();

            // a failed auto login is said once; activating the window again does not log in again
            Settings.Default.mId = "999";
            login = Ui.Login("/auto");
            Ui.Pump(() => Ui.Messages.Count > 0);
            // OnActivated is protected, so reflection raises it directly to stand for the window
            // being activated again.
            typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(login, new object[] { EventArgs.Empty });
            // A second message within this wait would fail the check below, which expects only the
            // single unknown-id message.
            Ui.Pump(() => Ui.Messages.Count > 1, 3);
            Assert.Equal(new[] { "无此机器ID:999!" }, Ui.Messages);
        }
    }

    [Fact]
    public void FreeApplicationRegistersAMachineThatLogsIn()
    {
        using (PrintHost host = new PrintHost())
        {
            frmLogin login = Ui.Login();
            // The first click with an empty account is expected to be refused; the second uses
            // bob&co, whose & must survive posting.
            Ui.Dialog<frmJoin>(login, "btnFree", join =>
            {
                Ui.Click(join, "btnJoin");
                Ui.Get<TextBox>(join, "txtUser").Text = "bob&co";
                Ui.Click(join, "btnJoin");
            });

            Assert.Equal("必须输入登录账号!", Ui.Messages[0]);
            Assert.StartsWith("申请成功,机器ID:", Ui.Messages[1]);
            // Mono's data binding does not follow the settings' PropertyChanged: the saved machine
            // shows in the login window at the next start.
            login.Close();
            // Reload reads what frmJoin saved to disk.
            Settings.Default.Reload();
            Assert.Equal("bob&co", Settings.Default.mUser);
            login = Ui.Login();
            Assert.Equal(Settings.Default.mId, Ui.Get<TextBox>(login, "txtPrinterId").Text);
            Ui.Click(login, "btnLogin");
            // The account stays unescaped in the page address, so & appears literally before
            // remote=1.
            Assert.EndsWith("printerid=" + Settings.Default.mId + "&user=bob&co&remote=1", Ui.Main().pageUrl);
        }
    }

    [Fact]
    public void LocalAdsAreDownloadedIntoTheCacheFolder()
    {
        using (PrintHost host = new PrintHost())
        {
            string[] machine = host.Join("alice");
            // Two ads and a nav image for alice plus one ad for bob, each holding its own name as
            // content; only alice's three are expected in the cache.
            foreach (string name in new[] { "imgAD1_alice_1.jpg", "imgAD2_alice_1.jpg", "imgNav_alice_1.jpg", "imgAD1_bob_1.jpg" })
                host.Put("upload/" + name, Encoding.ASCII.GetBytes(name));
            string cache = Path.Combine(host.Data, "cache");
            Directory.CreateDirectory(cache);
            Settings.Default.mCacheDir = cache;

            frmMain main = LogIn(Ui.Login(), "alice", machine[0], machine[1], localAd: true);
            // Local ads switch the page address to remote=0.
            Assert.EndsWith("&user=alice&remote=0", main.pageUrl);
            Assert.Equal(new[] { "imgAD1_alice_1.jpg", "imgAD2_alice_1.jpg", "imgNav_alice_1.jpg" },
                Directory.GetFiles(cache).Select(Path.GetFileName).OrderBy(n => n));
            // Content equal to the file name shows the file was downloaded from the host rather
            // than created empty.
            Assert.Equal("imgAD2_alice_1.jpg", File.ReadAllText(Path.Combine(cache, "imgAD2_alice_1.jpg")));
            Assert.True(Settings.Default.mLocalAd);
        }
    }

    [Fact]
    public void ANewerClientOnTheHostStartsTheUpdater()
    {
        using (PrintHost host = new PrintHost())
        {
            string[] machine = host.Join("alice");
            using (MemoryStream zip = new MemoryStream())
            {
                using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
                using (StreamWriter w = new StreamWriter(archive.CreateEntry("update_probe.txt").Open()))
                    w.Write("client 2000");
                // The package for client version 2000 holds one file, whose later appearance
                // proves the update ran.
                host.Put("soft/2000/client.zip", zip.ToArray());
            }
            // The program itself, started with /auto from a copy of its folder, beside AutoUpdater.exe.
            string folder = Path.Combine(host.Data, "client");
            // A copy of the test binaries lets the child process replace files without touching
            // the running test's own folder.
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            string exe = Path.Combine(folder, "wxprint.exe");
            // The child process does not share this process's Settings.Default, so its settings
            // are written where it will look for them.
            WriteUserConfig(host.Data, exe, "mBaseUri", host.BaseUrl, "mUser", "alice", "mId", machine[0], "mPass", machine[1]);
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" /auto") { UseShellExecute = false, WorkingDirectory = folder };
            // XDG_DATA_HOME points the child at host.Data, the same root WriteUserConfig writes
            // under.
            start.EnvironmentVariables["XDG_DATA_HOME"] = host.Data;
            using (Process wxprint = Process.Start(start))
            {
                string probe = Path.Combine(folder, "update_probe.txt");
                // Waits up to 30 for update_probe.txt to appear non-empty in the copied folder,
                // which only the unpacked package supplies.
                Ui.Pump(() => File.Exists(probe) && new FileInfo(probe).Length > 0, 30);
                // The client has served its purpose once the probe exists, so it is stopped before
                // the content check.
                wxprint.Kill();
                Assert.Equal("client 2000", File.ReadAllText(probe));
            }
        }
    }

    /// <summary>Saved settings for another wxprint.exe, where Mono's settings provider looks for them.</summary>
    static void WriteUserConfig(string dataHome, string exe, params string[] settings)
    {
        byte[] hash = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes("file://" + exe));
        string dir = Path.Combine(dataHome, "wxprint", "wxprint.exe_Url_" + string.Concat(hash.Select(b => b.ToString("x2"))));
        Directory.CreateDirectory(dir);
        StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><configSections>"
            + "<sectionGroup name=\"userSettings\" type=\"System.Configuration.UserSettingsGroup, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">"
            + "<section name=\"wxprint.Properties.Settings\" type=\"System.Configuration.ClientSettingsSection, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\" />"
            + "</sectionGroup></configSections><userSettings><wxprint.Properties.Settings>");
        // settings is read as name/value pairs, index i the name and i + 1 its value; an odd count
        // throws on the last name.
        for (int i = 0; i < settings.Length; i += 2)
            xml.AppendFormat("<setting name=\"{0}\" serializeAs=\"String\"><value>{1}</value></setting>", settings[i], settings[i + 1]);
        // The closing tags appended after the pairs complete the document.
        File.WriteAllText(Path.Combine(dir, "user.config"), xml + "</wxprint.Properties.Settings></userSettings></configuration>");
    }
}
