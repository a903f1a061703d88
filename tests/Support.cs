using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Installed_Software_PE;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Opens Form1 as the program does, drives it as a user would, and writes the registry it reads.
// The README's test command points HOME and MONO_REGISTRY_PATH at a temporary folder.
internal static class Support
{
    internal const string Native = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
    internal const string Wow = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\";
    internal static readonly string Home = Environment.GetEnvironmentVariable("HOME");

    static Support()
    {
        if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
            throw new InvalidOperationException("Run the tests with the README's command, which keeps them off the machine's registry.");
    }

    internal static Form1 Open()
    {
        System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        foreach (var key in new[] { Native, Wow })
        {
            Registry.LocalMachine.DeleteSubKeyTree(key, false);
            Registry.CurrentUser.DeleteSubKeyTree(key, false);
        }
        var form = new Form1();
        form.Show();
        Application.DoEvents();
        return form;
    }

    // Each entry gets a key name of its own: Mono's registry keeps a deleted key's values for its name.
    internal static void AddEntry(RegistryKey root, string uninstallKey, params object[] namesAndValues)
    {
        using (var key = root.CreateSubKey(uninstallKey + Guid.NewGuid().ToString("N")))
            for (var i = 0; i < namesAndValues.Length; i += 2)
                key.SetValue((string)namesAndValues[i], namesAndValues[i + 1]);
    }

    internal static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

    internal static void Click(Form form, string button) => Find<Button>(form, button).PerformClick();

    internal static GridView View(Form form) => (GridView)Find<GridControl>(form, "GridControl_InstalledSoftware").MainView;

    internal static List<Form1.InstalledSoftware> Rows(Form form)
    {
        var rows = new List<Form1.InstalledSoftware>();
        for (object row; (row = View(form).GetRow(rows.Count)) != null;)
            rows.Add((Form1.InstalledSoftware)row);
        return rows;
    }

    internal static string[] Names(Form form) => Rows(form).Select(r => r.Name).ToArray();

    // Runs click; the first modal dialog it opens is handed to answer, and any later one is closed.
    // Returns each dialog's caption and, for a message box, its text, a line each; null when no
    // dialog opened.
    internal static string Answer(Action click, Action<Form> answer)
    {
        string seen = null;
        var dialogs = new List<Form>();
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && !dialogs.Contains(f));
            if (dialog == null)
                return;
            dialogs.Add(dialog);
            seen += (seen == null ? "" : "\n") + dialog.Text + ": " + dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(dialog);
            if (dialogs.Count == 1)
                answer(dialog);
            else
                dialog.Close();
        };
        timer.Start();
        click();
        timer.Dispose();
        return seen;
    }

    internal static Action<Form> Press(string button) => dialog => dialog.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();

    internal static string Script(string name, string body)
    {
        var path = Path.Combine(Home, name);
        File.WriteAllText(path, "#!/bin/sh\n" + body + "\n");
        System.Diagnostics.Process.Start("chmod", "+x " + path).WaitForExit();
        return path;
    }
}
