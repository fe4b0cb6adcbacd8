/*
 * Starts the Windows Forms application: it picks the printer SDK from the saved mPrinterType
 * setting, then runs a login form that receives the command-line arguments.
 */
using System;
using System.Windows.Forms;

namespace wxprint
{
    static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。
        /// The main entry point to the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);


            PrinterInfo.setSDKName(Properties.Settings.Default.mPrinterType);
            frmLogin oMain = new frmLogin();
            oMain.SetArgs(args);
            Application.Run(oMain);
        }
    }
}
