using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using wxprint;
using wxprint.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the program's windows on the test's thread: pumps messages, closes every message box
/// and keeps its text, and keeps the settings that the tests save in a folder of their own.
/// </summary>
static class Ui
{
    public static readonly string Repo = FindRepo();
    public static readonly List<string> Messages = new List<string>();
    static System.Windows.Forms.Timer closer;

    static string FindRepo()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "stubs", "printhost.py")))
            dir = Path.GetDirectoryName(dir.TrimEnd('/'));
        return dir;
    }

    /// <summary>Fresh settings, printer model and message list; starts the message box closer on this thread.</summary>
    public static void Start()
    {
        // Mono keeps user.config under XDG_DATA_HOME: the tests never touch the user's own. Its
        // Reset() reloads what an earlier test saved there, so that file goes first.
        string settings = Path.Combine(Path.GetTempPath(), "wxprint-tests");
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", settings);
        if (Directory.Exists(settings))
            Directory.Delete(settings, true);
        Settings.Default.Reset();
        PrinterInfo.setSDKName("");
        Messages.Clear();
        if (closer != null)
            closer.Dispose();
        closer = new System.Windows.Forms.Timer { Interval = 100 };
        closer.Tick += delegate
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text == null)
                    continue;
                Messages.Add((string)text.GetValue(f));
                f.Close();
            }
        };
        closer.Start();
    }

    public static void Pump(Func<bool> done, int seconds = 15)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        Application.DoEvents();
    }

    public static T Get<T>(Form form, string name) where T : Control
    {
        return (T)form.Controls.Find(name, true).Single();
    }

    public static void Click(Form form, string name)
    {
        Get<Button>(form, name).PerformClick();
    }

    /// <summary>Clicks the button that opens a dialog of type T and, once the dialog shows, runs drive on it.</summary>
    public static void Dialog<T>(Form form, string button, Action<T> drive) where T : Form
    {
        System.Windows.Forms.Timer driver = new System.Windows.Forms.Timer { Interval = 200 };
        driver.Tick += delegate
        {
            T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
            if (dialog == null)
                return;
            driver.Stop();
            drive(dialog);
        };
        driver.Start();
        Click(form, button);
        driver.Dispose();
    }

    /// <summary>A click on a control that has no PerformClick (a label, a picture).</summary>
    public static void Click(Control control)
    {
        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
    }

    public static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    /// <summary>A login window as Program.Main makes it, shown.</summary>
    public static frmLogin Login(params string[] args)
    {
        frmLogin login = new frmLogin();
        login.SetArgs(args);
        login.Show();
        Application.DoEvents();
        return login;
    }

    /// <summary>The main window that a login opened, or null.</summary>
    public static frmMain Main()
    {
        return Application.OpenForms.OfType<frmMain>().LastOrDefault();
    }

    public static void CloseAll()
    {
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            f.Close();
        Application.DoEvents();
    }
}

/// <summary>stubs/printhost.py on a port and a data folder of its own; mBaseUri points at it.</summary>
sealed class PrintHost : IDisposable
{
    public readonly int Port;
    public readonly string Data = Path.Combine(Path.GetTempPath(), "printhost-" + Guid.NewGuid().ToString("N"));
    public string BaseUrl { get { return "http://127.0.0.1:" + Port; } }
    readonly Process process;

    public PrintHost()
    {
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        Port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        Directory.CreateDirectory(Data);
        process = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" {1} \"{2}\"", Path.Combine(Ui.Repo, "stubs", "printhost.py"), Port, Data)) { UseShellExecute = false });
        for (int i = 0; i < 100; i++)
        {
            try { new TcpClient("127.0.0.1", Port).Close(); break; }
            catch (SocketException) { Thread.Sleep(100); }
        }
        Settings.Default.mBaseUri = BaseUrl;
    }

    /// <summary>Registers a machine through the host's own mjoin.php: (ID, key).</summary>
    public string[] Join(string user)
    {
        string answer = frmLogin.getPostResponse(BaseUrl + "/mjoin.php", "user=" + user);
        return new[] { Utils.RegMatch("printerid:\"(.*?)\"", answer), Utils.RegMatch("token:\"(.*?)\"", answer) };
    }

    public void Put(string path, byte[] content)
    {
        string file = Path.Combine(Data, path);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllBytes(file, content);
    }

    public void Dispose()
    {
        if (!process.HasExited)
            process.Kill();
        process.WaitForExit();
    }
}
