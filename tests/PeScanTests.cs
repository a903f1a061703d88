/*
 * These tests cover the PE scan against a fake offline Windows stored as Mono registry folders,
 * where each key is a folder holding a values.xml of string values. The constructor writes native,
 * Wow and system-component entries plus one user entry, points PE_DRIVE_C at the fake drive, and
 * then opens the form. Each test answers the scan's folder dialog: choosing the profile adds the
 * user hive, and cancelling leaves it out.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Installed_Software_PE;
using Xunit;
using static Support;

// An offline Windows: drive C (the folder PE_DRIVE_C names) holds the SOFTWARE hive, and the
// profile folder (HOME, the folder dialog's Personal node) holds ntuser.dat, both in Mono's layout.
public class PeScanTests : IDisposable
{
    private const string Uninstall = "microsoft/windows/currentversion/uninstall/";
    private readonly string store = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
    private readonly Form1 form;

    public PeScanTests()
    {
        var driveC = Path.Combine(Home, "drive_c");
        var software = Path.Combine(driveC, "Windows/System32/config/SOFTWARE/");
        Environment.SetEnvironmentVariable("PE_DRIVE_C", driveC);
        Hive(software + Uninstall + "native", "DisplayName", "Offline Native", "UninstallString", "n.exe");
        Hive(software + "wow6432node/" + Uninstall + "wow", "DisplayName", "Offline Wow", "UninstallString", "w.exe");
        Hive(software + Uninstall + "part", "DisplayName", "Offline Part", "UninstallString", "p.exe", "SystemComponent", "1");
        Hive(Path.Combine(Home, "ntuser.dat/software/" + Uninstall + "user"), "DisplayName", "Offline User", "UninstallString", "u.exe");
        form = Open();
    }

    public void Dispose() => form.Close();

    /// <summary>
    /// Writes the name/value pairs as string values. An odd trailing name is dropped, so 5
    /// arguments give 5 / 2 = 2 values.
    /// </summary>
    private static void Hive(string key, params string[] namesAndValues)
    {
        Directory.CreateDirectory(key);
        new XElement("values", Enumerable.Range(0, namesAndValues.Length / 2).Select(i =>
            new XElement("value", new XAttribute("name", namesAndValues[2 * i]), new XAttribute("type", "string"), namesAndValues[2 * i + 1])))
            .Save(Path.Combine(key, "values.xml"));
    }

    private void PeScan(Action<Form> answerFolderDialog) => Answer(() => Click(form, "btnPEscan"), answerFolderDialog);

    private static void ChooseHome(Form dialog)
    {
        var tree = dialog.Controls.OfType<TreeView>().Single();
        tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Personal");
        Press("OK")(dialog);
    }

    [Fact]
    public void PeScanListsTheOfflineSoftwareAndUserEntries()
    {
        PeScan(ChooseHome);
        // Names come sorted. Offline Part stays out as a system component, because the include
        // checkbox is off.
        Assert.Equal(new[] { "Offline Native", "Offline User", "Offline Wow" }, Names(form));
    }

    [Fact]
    public void CancellingTheFolderDialogListsTheSoftwareHiveAlone()
    {
        PeScan(Press("Cancel"));
        Assert.Equal(new[] { "Offline Native", "Offline Wow" }, Names(form));
    }

    [Fact]
    public void ClosingUnloadsBothHives()
    {
        PeScan(ChooseHome);
        // While loaded, the hives appear in Mono's store as host_software under LocalMachine and
        // host_user under Users. Closing the form must remove both folders.
        var mounts = new[] { "LocalMachine/host_software", "Users/host_user" }.Select(m => Path.Combine(store, m)).ToList();
        Assert.All(mounts, m => Assert.True(Directory.Exists(m)));
        form.Close();
        Assert.All(mounts, m => Assert.False(Directory.Exists(m)));
    }
}
