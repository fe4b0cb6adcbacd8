// Stand-in for the client updater (AutoUpdater.exe), not the real one: downloads the package address
// it is given (frmLogin.doClientUpdate passes <base>/soft/<N>/client.zip) and unpacks it into its own
// folder, replacing the files there.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;

namespace AutoUpdater
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: AutoUpdater.exe <package url>");
                return 2;
            }
            // wxprint starts it as StartupPath + "\\AutoUpdater.exe": the backslash is a separator here too.
            string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', '/'));
            string package = Path.Combine(Path.GetTempPath(), "client_" + Guid.NewGuid().ToString("N") + ".zip");
            try
            {
                new WebClient().DownloadFile(args[0], package);
                using (ZipArchive zip = ZipFile.OpenRead(package))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        string target = Path.GetFullPath(Path.Combine(folder, entry.FullName));
                        if (entry.Name.Length == 0)
                        {
                            Directory.CreateDirectory(target);
                            continue;
                        }
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        entry.ExtractToFile(target, true);
                    }
                }
                Console.WriteLine("updated from " + args[0]);
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
            finally
            {
                File.Delete(package);
            }
        }
    }
}
