/*
 * Follows the settings dialog from the login window to where its values are used. Values saved
 * with OK must survive Reload, drive PrinterInfo and reach the main window that a real login
 * against PrintHost opens. Cancel must leave the saved values unchanged.
 */
using System;
using System.Windows.Forms;
using wxprint;
using wxprint.Properties;
using Xunit;

public class SettingTests : IDisposable
{
    public SettingTests() { Ui.Start(); }
    public void Dispose() { Ui.CloseAll(); Environment.SetEnvironmentVariable("EKUSB_PRINTERS", null); }

    [Fact]
    public void WhatTheDialogSavesIsWhatLoginAndPrinterInfoUse()
    {
        using (PrintHost host = new PrintHost())
        {
            // Registers a machine on the host; the ID and key it returns are typed into the login
            // form later.
            string[] machine = host.Join("alice");
            // PrintHost's constructor already set the base URI, so it is cleared here to prove the
            // dialog's entry is what gets saved.
            Settings.Default.mBaseUri = "";
            Environment.SetEnvironmentVariable("EKUSB_PRINTERS", "1");
            frmLogin login = Ui.Login();
            // The button opens the dialog modally, so Dialog runs this lambda from a timer once
            // the dialog is open.
            Ui.Dialog<frmSetting>(login, "btnSetting", setting =>
            {
                // Checks the default that Ui.Start's Reset restored.
                Assert.Equal("60", Ui.Get<NumericUpDown>(setting, "nudMaxRemainTime").Text);
                Ui.Get<TextBox>(setting, "txtBaseUri").Text = host.BaseUrl;
                Ui.Get<NumericUpDown>(setting, "nudOffsetx").Value = -12;
                Ui.Get<NumericUpDown>(setting, "nudScaley").Value = 1.5m;
                Ui.Get<NumericUpDown>(setting, "nudMaxRemainTime").Value = 30;
                Ui.Get<ComboBox>(setting, "cbPrinterType").SelectedItem = "auto";
                Ui.Click(setting, "btnOK");
            });
            // Reload reads the stored settings again, which shows OK wrote them out and did not
            // only change memory.
            Settings.Default.Reload();
            Assert.Equal(host.BaseUrl, Settings.Default.mBaseUri);
            Assert.Equal(-12, Settings.Default.mOffsetx);
            Assert.Equal(1.5f, Settings.Default.mScaley);
            Assert.Equal("auto", Settings.Default.mPrinterType);
            // With one KD305 in the environment and auto saved, detection returns KD305.
            Assert.Equal("KD305", PrinterInfo.checkPrinter(""));

            // Cancel keeps what was saved
            Ui.Dialog<frmSetting>(login, "btnSetting", setting =>
            {
                Ui.Get<NumericUpDown>(setting, "nudOffsetx").Value = 5;
                Ui.Click(setting, "btnCancel");
            });
            Settings.Default.Reload();
            Assert.Equal(-12, Settings.Default.mOffsetx);

            Ui.Get<TextBox>(login, "txtUser").Text = "alice";
            Ui.Get<TextBox>(login, "txtPrinterId").Text = machine[0];
            Ui.Get<TextBox>(login, "txtPrinterPass").Text = machine[1];
            Ui.Click(login, "btnLogin");
            frmMain main = Ui.Main();
            Assert.Equal(host.BaseUrl, main.baseUrl);
            // The main window keeps these values in private fields, read here through reflection.
            Assert.Equal(-12, Ui.Field<int>(main, "offsetx"));
            Assert.Equal(1.5f, Ui.Field<float>(main, "scaley"));
            Assert.Equal(30, Ui.Field<int>(main, "maxRemainTime"));
        }
    }
}
