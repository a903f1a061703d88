/*
 * xUnit tests that run the program and drive Form1 through its buttons, checkboxes and dialogs,
 * after writing uninstall entries into the registry. StartTests calls the assembly's entry point,
 * which blocks in Application.Run, so a timer inspects the started window and closes it to let
 * that call return. Form1Tests gets a window from Support.Open, which first clears the Native and
 * Wow uninstall keys, and closes it in Dispose. Dialogs are answered through Support.Answer, which
 * returns each dialog's caption and message text.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using Installed_Software_PE;
using Microsoft.Win32;
using Xunit;
using static Support;
using Timer = System.Windows.Forms.Timer;

public class StartTests
{
    [Fact]
    public void TheProgramOpensTheMainWindowWithItsControls()
    {
        string[] shown = null;
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            var started = Application.OpenForms.OfType<Form1>().FirstOrDefault();
            if (started == null)
                return;
            timer.Stop();
            shown = new[] { started.Text, started.Icon.Width.ToString(), Find<GridControl>(started, "GridControl_InstalledSoftware").Visible.ToString() }.Concat(
                new[] { "LinkLabel1", "btnExportList", "btnPEscan", "chkboxHideMicrosoft", "chkboxIncludeSystemComponents", "btnUninstall", "btnScan" }
                    .Select(name => Find<Control>(started, name).Text)).ToArray();
            // Closing the main form ends Application.Run, so the Invoke below returns and the
            // assertion can run.
            started.Close();
        };
        timer.Start();
        typeof(Form1).Assembly.EntryPoint.Invoke(null, null);

        Assert.Equal(new[] { "Installed Software (PE)", "16", "True", "© Northwind Tools", "Export List", "PE Scan", "Hide Microsoft", "Include System Components", "Uninstall", "Scan" }, shown);
    }
}

public class Form1Tests : IDisposable
{
    /// <summary>
    /// xUnit builds one instance per test, so each test gets a fresh window.
    /// </summary>
    private readonly Form1 form = Open();

    public void Dispose() => form.Close();

    [Fact]
    public void ScanListsTheUninstallEntriesSortedWithTheirDatesAndSizes()
    {
        // Alpha has no InstallDate value, and the test expects its install date to be this file's
        // last write time.
        var uninstaller = Path.Combine(Home, "uninst.exe");
        File.WriteAllText(uninstaller, "");
        File.SetLastWriteTime(uninstaller, new DateTime(2020, 6, 7));
        // Both InstallDate forms must give day 15 of month 3: 20191503 is read day before month,
        // and 20190315 month before day.
        AddEntry(Registry.LocalMachine, Wow, "DisplayName", "Charlie", "UninstallString", "c.exe", "InstallDate", "20191503");
        // The quoted UninstallString must come back without its quotes, and an EstimatedSize of
        // 1536 Kb must show as 1.5 Mb, since 1536 / 1024 = 1.5.
        AddEntry(Registry.LocalMachine, Native, "DisplayName", "Bravo", "UninstallString", "\"b.exe\"", "Publisher", "Bravo Ltd", "DisplayVersion", "2.0", "InstallDate", "20190315", "EstimatedSize", 1536);
        AddEntry(Registry.CurrentUser, Native, "DisplayName", "Alpha", "UninstallString", uninstaller.Replace('/', '\\'));
        // These three entries must be left out: one lacks a DisplayName, one lacks an
        // UninstallString, and one is a SystemComponent while the include checkbox is off.
        AddEntry(Registry.LocalMachine, Native, "UninstallString", "x.exe");
        AddEntry(Registry.LocalMachine, Native, "DisplayName", "No Uninstaller");
        AddEntry(Registry.LocalMachine, Native, "DisplayName", "System Part", "UninstallString", "s.exe", "SystemComponent", 1);

        Click(form, "btnScan");

        var rows = Rows(form);
        Assert.Equal(new[] { "Alpha", "Bravo", "Charlie" }, rows.Select(r => r.Name));
        Assert.Equal(new object[] { new DateTime(2020, 6, 7), null }, new object[] { rows[0].InstallDate, rows[0].EstimatedSize });
        Assert.Equal(new object[] { "Bravo Ltd", "2.0", "b.exe", new DateTime(2019, 3, 15), "1.5 Mb" },
            new object[] { rows[1].Publisher, rows[1].Version, rows[1].UninstallPath, rows[1].InstallDate, rows[1].EstimatedSize });
        Assert.Equal(new DateTime(2019, 3, 15), rows[2].InstallDate);
    }

    [Fact]
    public void CheckboxesFilterSystemComponentsAndMicrosoft()
    {
        AddEntry(Registry.LocalMachine, Native, "DisplayName", "Ms Tool", "UninstallString", "m.exe", "Publisher", "Microsoft Corporation");
        AddEntry(Registry.LocalMachine, Native, "DisplayName", "Ms Part", "UninstallString", "mp.exe", "Publisher", "Microsoft Corporation", "SystemComponent", 1);
        AddEntry(Registry.LocalMachine, Native, "DisplayName", "Other Part", "UninstallString", "op.exe", "Publisher", "Other", "SystemComponent", 1);
        AddEntry(Registry.LocalMachine, Native, "DisplayName", "Plain", "UninstallString", "p.exe");
        Click(form, "btnScan");
        var include = Find<CheckBox>(form, "chkboxIncludeSystemComponents");
        var hideMicrosoft = Find<CheckBox>(form, "chkboxHideMicrosoft");

        // By default, system components are hidden and Microsoft entries are shown. Each checkbox
        // change refilters at once, with no new scan.
        Assert.Equal(new[] { "Ms Tool", "Plain" }, Names(form));
        include.Checked = true;
        Assert.Equal(new[] { "Ms Part", "Ms Tool", "Other Part", "Plain" }, Names(form));
        hideMicrosoft.Checked = true;
        Assert.Equal(new[] { "Other Part", "Plain" }, Names(form));
        include.Checked = false;
        Assert.Equal(new[] { "Plain" }, Names(form));
        hideMicrosoft.Checked = false;
        Assert.Equal(new[] { "Ms Tool", "Plain" }, Names(form));
    }

    [Fact]
    public void ExportListWritesTheShownRowsToTheDesktop()
    {
        // The comma in the name forces a quoted CSV field, and the system component stays out of
        // the export because it is hidden.
        AddEntry(Registry.LocalMachine, Native, "DisplayName", "Tool, Pro", "UninstallString", "t.exe", "Publisher", "Maker", "DisplayVersion", "1.2", "InstallDate", "20200102", "EstimatedSize", 512);
        AddEntry(Registry.LocalMachine, Native, "DisplayName", "Hidden", "UninstallString", "h.exe", "SystemComponent", 1);
        Click(form, "btnScan");
        var desktop = Path.Combine(Home, "Desktop");
        Directory.CreateDirectory(desktop);

        Click(form, "btnExportList");

        Assert.Equal(new[] { "Name,Publisher,Version,Uninstall Path,Install Date,Estimated Size", "\"Tool, Pro\",Maker,1.2,t.exe,02/01/2020,512.0 Kb" },
            File.ReadAllLines(Path.Combine(desktop, "softwarelist.csv")));
        // With the Desktop folder gone, the export fails and an Error message box reports it.
        Directory.Delete(desktop, true);
        Assert.StartsWith("Error: Error Exporting: ", Answer(() => Click(form, "btnExportList"), Press("OK")));
    }

    [Fact]
    public void UninstallRunsTheUninstallerOnlyAfterYes()
    {
        // Before any scan there is no row to uninstall, so the button shows an Error message box.
        Assert.StartsWith("Error: ", Answer(() => Click(form, "btnUninstall"), Press("OK")));
        var mark = Path.Combine(Home, "uninstalled");
        // The script touches its second argument, and /S fills the first. The mark file therefore
        // appears only when the uninstaller really runs.
        AddEntry(Registry.LocalMachine, Native, "DisplayName", "Tool", "UninstallString", "\"" + Script("uninstall.exe", "touch \"$2\"") + "\" /S " + mark);
        Click(form, "btnScan");

        Assert.StartsWith("Uninstall Confirmation: Are you sure you want to run the following uninstall?", Answer(() => Click(form, "btnUninstall"), Press("No")));
        // This pause gives an uninstaller that was started anyway time to create the mark.
        Thread.Sleep(500);
        Assert.False(File.Exists(mark));
        Assert.DoesNotContain("\nError: ", Answer(() => Click(form, "btnUninstall"), Press("Yes")));
        // The script can finish after the click returns, hence the wait of up to five seconds.
        Assert.True(SpinWait.SpinUntil(() => File.Exists(mark), 5000));
    }

    [Fact]
    public void ConvertSizeFromKbPicksTheUnitAtEachBound()
    {
        // The unit bounds in Kb: 1023 stays Kb and 1024 is 1 Mb. 1048575 rounds up to 1,024.0 Mb,
        // and 1048576 is 1 Gb. 1073741824 is 1 Tb, shown with two decimals. 1099511627776, which
        // is 1024 Tb, gives an empty string.
        Assert.Equal(new[] { "1,023.0 Kb", "1.0 Mb", "1,024.0 Mb", "1.0 Gb", "1.00 Tb", "1,024.00 Tb", "" },
            new long[] { 1023, 1024, 1048575, 1048576, 1073741824, 1099511627775, 1099511627776 }.Select(Form1.ConvertSizeFromKb));
    }
}
