/*
 * Checks how PrinterInfo detects the model and reads the remain and count values, with each
 * printer's answers set in environment variables before the calls. Printers fills Variables by
 * position and clears the rest, and Dispose clears all five so that no test passes a printer on to
 * the next.
 */
using System;
using System.Windows.Forms;
using wxprint;
using Xunit;

/// <summary>PrinterInfo against the printer stand-ins (stubs/HTRTApi.c, stubs/EKUSB.c), set by environment.</summary>
public class PrinterInfoTests : IDisposable
{
    static readonly string[] Variables = { "EKUSB_PRINTERS", "EKUSB_REMAIN", "HITI_PRINTER", "HITI_REMAIN", "HITI_COUNT" };

    public PrinterInfoTests() { Ui.Start(); }

    public void Dispose()
    {
        foreach (string v in Variables)
            Environment.SetEnvironmentVariable(v, null);
        Ui.CloseAll();
    }

    static void Printers(params string[] values)
    {
        for (int i = 0; i < Variables.Length; i++)
            Environment.SetEnvironmentVariable(Variables[i], i < values.Length ? values[i] : null);
    }

    [Fact]
    public void AutoPrefersKD305WhenBothAnswer()
    {
        // A KD305 with 300 remaining and an HT520 on P1 both answer, and auto must choose the
        // KD305.
        Printers("1", "300", "P1");
        PrinterInfo.setSDKName("auto");
        Assert.Equal("KD305", PrinterInfo.checkPrinter("P1"));
        Assert.Equal(300, PrinterInfo.getPrintRemain("P1"));
        Assert.Equal(-33, PrinterInfo.getPrintCount("P1"));
    }

    [Fact]
    public void AutoFindsHT520AndReadsItsRemainAndCount()
    {
        // No KD305 variables are set, so auto reaches the HT520, which answers only for the name
        // in HITI_PRINTER; P2 gets an empty model.
        Printers(null, null, "P1", "272", "70000");
        PrinterInfo.setSDKName("auto");
        Assert.Equal("", PrinterInfo.checkPrinter("P2"));
        Assert.Equal("HT520", PrinterInfo.checkPrinter("P1"));
        Assert.Equal(272, PrinterInfo.getPrintRemain("P1"));
        Assert.Equal(70000, PrinterInfo.getPrintCount("P1"));
    }

    [Fact]
    public void AutoFindsNoneWithTwoKD305OrNoPrinter()
    {
        // Two KD305 units give no model, just as having nothing set does; the readings then come
        // back as 0.
        Printers("2", "300");
        PrinterInfo.setSDKName("auto");
        Assert.Equal("", PrinterInfo.checkPrinter(""));
        Printers();
        Assert.Equal("", PrinterInfo.checkPrinter(""));
        Assert.Equal(0, PrinterInfo.getPrintRemain(""));
        Assert.Equal(0, PrinterInfo.getPrintCount(""));
    }

    [Fact]
    public void AModelOtherThanAutoIsKeptWithoutDetection()
    {
        Printers("1");
        // A model set by name is returned as it is even though a KD305 answers, and an empty name
        // stays empty.
        PrinterInfo.setSDKName("HT520");
        Assert.Equal("HT520", PrinterInfo.checkPrinter(""));
        PrinterInfo.setSDKName("");
        Assert.Equal("", PrinterInfo.checkPrinter(""));
    }

    [Fact]
    public void ClickingTheUserLabelShowsThePrinterCheck()
    {
        Printers("1");
        PrinterInfo.setSDKName("auto");
        frmLogin login = Ui.Login();
        Ui.Click(Ui.Get<Label>(login, "lbUser"));
        // The closer in Ui records the text of each message box; the click must show two boxes in
        // order, the check result and then the model.
        Assert.Equal(new[] { "ok!:16  1 dwRet:122", "KD305" }, Ui.Messages);
    }
}
