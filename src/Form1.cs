/*
 * Lists the software registered in Windows Uninstall registry keys and shows it in a DevExpress
 * grid. The entries come either from the running system's keys or from hive files that reg.exe
 * loads under the temporary names Host_Software and Host_User. Each scan button clears the grid,
 * sets the four DestKey paths and calls GetAppsAndShowInGrid. That method pulls raw AppInfo
 * records from GetInstalledApps, turns them into InstalledSoftware rows, fills in missing dates
 * from uninstaller file times, and binds the rows to the grid. The checkboxes then apply a grid
 * filter, Uninstall runs the focused row's uninstall string, and closing the form always tries to
 * unload the temporary hives.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.Utils;
using System.Globalization;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.IO;
using System.Runtime.CompilerServices;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;

namespace Installed_Software_PE
{
    /// <summary>
    /// The main window. Its grid, buttons and checkboxes are held in the properties of the Buttons
    /// region, whose setters move each event handler when a control is assigned.
    /// </summary>
    [DesignerGenerated]
    public class Form1 : Form
    {
        /// <summary>
        /// Load and FormClosing are subscribed here. The click and CheckedChanged handlers are
        /// attached later, when InitializeComponent assigns each control through its property
        /// setter.
        /// </summary>
        public Form1()
        {
            Load += Form1_Load;
            FormClosing += Form1_FormClosing;
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // The controls are placed at fixed positions and sizes in InitializeComponent, so the
            // window is kept at that size and cannot be resized or maximized.
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
        }

        /// <summary>
        /// Set by ShowProgressPanel at the start of each scan and passed to CloseProgressPanel when
        /// the scan ends.
        /// </summary>
        private DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle ProgressPanelHandle;

        /// <summary>
        ///  Scan Registry Settings
        /// </summary>
        public List<AppInfo> GetInstalledApps()
        {
            // Reads four Uninstall locations in turn, each in its own try block. A missing key
            // makes OpenSubKey return null, so GetSubKeyNames throws and that block adds nothing.
            // An exception part way through a loop keeps the entries already added and drops the
            // rest of that block. Duplicate entries are not removed, so an app listed under two
            // keys gives two rows. A value missing from a key gives a null string, or 0 for
            // EstimatedSize.
            var apps = new List<AppInfo>();

            try
            {
                // Block one reads DestKey1 from HKLM through the 64-bit view. Every field below
                // opens the base key and the app's subkey again, then reads one named value from
                // it.
                var appkeys = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey1).GetSubKeyNames();

                foreach (var appKey in appkeys)
                    apps.Add(new AppInfo
                    { 
                        Name = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey1 + appKey + @"\").GetValue("DisplayName")),
                        Publisher = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey1 + appKey + @"\").GetValue("Publisher")),
                        DisplayVersion = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey1 + appKey + @"\").GetValue("DisplayVersion")),
                        UnInstallPath = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey1 + appKey + @"\").GetValue("UninstallString")),
                        InstallDate = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey1 + appKey + @"\").GetValue("InstallDate")),
                        SystemComponent = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey1 + appKey + @"\").GetValue("SystemComponent")),
                        EstimatedSize = Conversions.ToLong(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey1 + appKey + @"\").GetValue("EstimatedSize"))
                    });
            }
            catch (Exception)
            {
            }

            // Block two reads DestKey2 from HKLM through the same 64-bit view.
            try
            {
                var appkeys = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey2).GetSubKeyNames();

                foreach (var appKey in appkeys)
                    apps.Add(new AppInfo
                    {
                        Name = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey2 + appKey + @"\").GetValue("DisplayName")),
                        Publisher = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey2 + appKey + @"\").GetValue("Publisher")),
                        DisplayVersion = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey2 + appKey + @"\").GetValue("DisplayVersion")),
                        UnInstallPath = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey2 + appKey + @"\").GetValue("UninstallString")),
                        InstallDate = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey2 + appKey + @"\").GetValue("InstallDate")),
                        SystemComponent = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey2 + appKey + @"\").GetValue("SystemComponent")),
                        EstimatedSize = Conversions.ToLong(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey2 + appKey + @"\").GetValue("EstimatedSize"))
                    });
            }

            catch (Exception)
            {
            }

            // Block three reads DestKey3 from HKEY_CURRENT_USER.
            try
            {
                var appkeys = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey3).GetSubKeyNames();

                foreach (var appKey in appkeys)
                    apps.Add(new AppInfo
                    {
                        Name = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey3 + appKey + @"\").GetValue("DisplayName")),
                        Publisher = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey3 + appKey + @"\").GetValue("Publisher")),
                        DisplayVersion = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey3 + appKey + @"\").GetValue("DisplayVersion")),
                        UnInstallPath = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey3 + appKey + @"\").GetValue("UninstallString")),
                        InstallDate = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey3 + appKey + @"\").GetValue("InstallDate")),
                        SystemComponent = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey3 + appKey + @"\").GetValue("SystemComponent")),
                        EstimatedSize = Conversions.ToLong(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey3 + appKey + @"\").GetValue("EstimatedSize"))
                    });
            }

            catch (Exception)
            {
            }

            // Block four reads DestKey4 from HKEY_USERS. In a PE scan this path points into the
            // user hive that MountRegistry loads.
            try
            {
                var appkeys = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.Users, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey4).GetSubKeyNames();

                foreach (string appkey in appkeys)
                    apps.Add(new AppInfo
                    { 
                        Name = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.Users, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey4 + appkey + @"\").GetValue("DisplayName")),
                        Publisher = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.Users, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey4 + appkey + @"\").GetValue("Publisher")),
                        DisplayVersion = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.Users, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey4 + appkey + @"\").GetValue("DisplayVersion")),
                        UnInstallPath = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.Users, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey4 + appkey + @"\").GetValue("UninstallString")),
                        InstallDate = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.Users, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey4 + appkey + @"\").GetValue("InstallDate")),
                        SystemComponent = Conversions.ToString(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.Users, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey4 + appkey + @"\").GetValue("SystemComponent")),
                        EstimatedSize = Conversions.ToLong(Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.Users, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(DestKey4 + appkey + @"\").GetValue("EstimatedSize"))
                    });
            }

            catch (Exception)
            {
            }

            // Returns every record collected, including ones with null names or paths.
            // GetAppsAndShowInGrid filters those out.
            return apps;
        }

        /// <summary>
        ///  Structure of App/ Software Information
        /// </summary>
        public struct AppInfo
        {
            /// <summary>
            /// Raw values from one Uninstall subkey, each converted to text as stored in the
            /// registry.
            /// </summary>
            public string Name;
            public string Publisher;
            public string DisplayVersion;
            public string UnInstallPath;
            public string SilentUnInstallPath;
            public string InstallDate;
            /// <summary>
            /// The SystemComponent value as text. The grid filters hide rows where it equals 1.
            /// </summary>
            public string SystemComponent;
            /// <summary>
            /// Treated as kilobytes by ConvertSizeFromKb. It is 0 when the registry value is
            /// absent.
            /// </summary>
            public long EstimatedSize;
        }

        /// <summary>
        ///  Structure of Installed Software (to show in grid)
        /// </summary>
        public class InstalledSoftware
        {
            /// <summary>
            /// These property names are the field names that ConfigureGrid binds and that the
            /// filter strings refer to, so renaming one breaks the column or the filter that uses
            /// it.
            /// </summary>
            public string Name { get; set; }
            public string Version { get; set; }
            public string UninstallPath { get; set; }
            public string Publisher { get; set; }
            /// <summary>
            /// Holds the default DateTime when no date can be found from the registry or from the
            /// uninstaller file.
            /// </summary>
            public DateTime InstallDate { get; set; }
            public string SystemComponent { get; set; }
            /// <summary>
            /// Text such as "1.5 Mb", or null when the registry gives no size.
            /// </summary>
            public string EstimatedSize { get; set; }
        }

        /// <summary>
        /// The list the grid is bound to. Each scan clears it before refilling it.
        /// </summary>
        private List<InstalledSoftware> InstalledSoftwareCollection = new List<InstalledSoftware>();
        /// <summary>
        /// The four DestKey paths are relative registry paths. GetInstalledApps appends a subkey
        /// name and a backslash to each, so a non-empty path must end with a backslash. Both scan
        /// handlers assign all four before GetAppsAndShowInGrid runs. DestKey1 is read from HKLM.
        /// </summary>
        private string DestKey1;
        /// <summary>
        /// Read from HKLM.
        /// </summary>
        private string DestKey2;
        /// <summary>
        /// Read from HKEY_CURRENT_USER.
        /// </summary>
        private string DestKey3;
        /// <summary>
        /// Read from HKEY_USERS.
        /// </summary>
        private string DestKey4;

        /// <summary>
        ///  Scan Button - Get Installed Software (from System Registry) 
        /// </summary>
        private void Btn_Scan_Click(object sender, EventArgs e)
        {
            // The button is disabled while the scan runs and enabled again after the filter is
            // applied.
            btnScan.Enabled = false;
            // The overlay covers the form while the scan runs on the UI thread.
            ProgressPanelHandle = ShowProgressPanel(this);
            InstalledSoftwareCollection.Clear();
            // The data source is detached and the columns are removed before ConfigureGrid adds
            // them again, so repeated scans do not pile up duplicate columns.
            GridControl_InstalledSoftware.DataSource = null;
            GridView_InstalledSoftware.Columns.Clear();
            ConfigureGrid();
            // 32-bit registrations sit under Wow6432Node. GetInstalledApps reads this path through
            // the 64-bit view, so it names the node explicitly.
            DestKey1 = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\";
            DestKey2 = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
            // The same path as DestKey2, but GetInstalledApps reads it from HKEY_CURRENT_USER,
            // which gives the per-user installs.
            DestKey3 = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
            // The HKEY_USERS block is read with an empty path in this scan.
            DestKey4 = @"";
            // Fills and binds the grid using the paths just set.
            GetAppsAndShowInGrid();
            // Each scan starts with the filter that the checkboxes show.
            InstalledSoftware_chkbox_CheckedChanged(sender, e);
            // Restores the button and removes the overlay once the grid is filled.
            btnScan.Enabled = true;
            CloseProgressPanel(ProgressPanelHandle);
        }

        /// <summary>
        ///  Scan Button - Get Installed Software (from mounted PE Registry files) 
        /// </summary>
        private void btnPEscan_Click(object sender, EventArgs e)
        {
            // Follows the same sequence as Btn_Scan_Click, but loads hive files first and points
            // the paths at them.
            btnPEscan.Enabled = false;
            ProgressPanelHandle = ShowProgressPanel(this);
            InstalledSoftwareCollection.Clear();
            GridControl_InstalledSoftware.DataSource = null;
            GridView_InstalledSoftware.Columns.Clear();
            ConfigureGrid();
            // MountRegistry must finish before the paths below can be read, because they live
            // under the keys it loads.
            MountRegistry();
            // Host_Software is the root of the loaded software hive, so these paths have no
            // SOFTWARE prefix.
            DestKey1 = @"Host_Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\";
            DestKey2 = @"Host_Software\Microsoft\Windows\CurrentVersion\Uninstall\";
            // Left empty, so the HKEY_CURRENT_USER block has no Uninstall path to read in a PE
            // scan.
            DestKey3 = @"";
            // Host_User is the loaded ntuser.dat under HKEY_USERS, so its own SOFTWARE key comes
            // first in the path.
            DestKey4 = @"Host_User\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
            GetAppsAndShowInGrid();
            // Applies the current checkbox filter to the new rows, as in the normal scan.
            InstalledSoftware_chkbox_CheckedChanged(sender, e);
            btnPEscan.Enabled = true;
            CloseProgressPanel(ProgressPanelHandle);
        }

        /// <summary>
        ///  Config Grid
        /// </summary>
        private void ConfigureGrid()
        {
            // Adds seven columns bound by field name to InstalledSoftware properties. Each
            // column's Width equals its MaxWidth, so users cannot widen a column past its set
            // size. None of the columns can be edited.
            var column_Name = GridView_InstalledSoftware.Columns.AddField("Name");
            column_Name.Caption = "Name";
            column_Name.DisplayFormat.FormatType = FormatType.DateTime;
            column_Name.Width = 260;
            column_Name.MaxWidth = 260;
            column_Name.OptionsColumn.AllowEdit = false;
            column_Name.Visible = true;

            var column_Publisher = GridView_InstalledSoftware.Columns.AddField("Publisher");
            column_Publisher.Caption = "Publisher";
            column_Publisher.DisplayFormat.FormatType = FormatType.DateTime;
            column_Publisher.Width = 180;
            column_Publisher.MaxWidth = 180;
            column_Publisher.OptionsColumn.AllowEdit = false;
            column_Publisher.Visible = true;

            var column_Version = GridView_InstalledSoftware.Columns.AddField("Version");
            column_Version.Caption = "Version";
            column_Version.DisplayFormat.FormatType = FormatType.DateTime;
            column_Version.Width = 100;
            column_Version.MaxWidth = 100;
            column_Version.OptionsColumn.AllowEdit = false;
            column_Version.Visible = true;

            var column_UninstallPath = GridView_InstalledSoftware.Columns.AddField("UninstallPath");
            column_UninstallPath.Caption = "Uninstall Path";
            column_UninstallPath.DisplayFormat.FormatType = FormatType.DateTime;
            column_UninstallPath.Width = 280;
            column_UninstallPath.MaxWidth = 280;
            column_UninstallPath.OptionsColumn.AllowEdit = false;
            column_UninstallPath.Visible = true;

            var column_InstallDate = GridView_InstalledSoftware.Columns.AddField("InstallDate");
            column_InstallDate.Caption = "Install Date";
            column_InstallDate.DisplayFormat.FormatType = FormatType.DateTime;
            // Shows dates day first. For example, 5 March 2021 displays as 05/03/2021, and a row
            // with no date found shows 01/01/0001.
            column_InstallDate.DisplayFormat.FormatString = "dd/MM/yyyy";
            column_InstallDate.Width = 80;
            column_InstallDate.MaxWidth = 80;
            column_InstallDate.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            column_InstallDate.OptionsColumn.AllowEdit = false;
            column_InstallDate.Visible = true;

            // EstimatedSize values are text such as "10.0 Mb", so the grid sorts them as text, not
            // by number.
            var column_EstimatedSize = GridView_InstalledSoftware.Columns.AddField("EstimatedSize");
            column_EstimatedSize.Caption = "Estimated Size";
            column_EstimatedSize.DisplayFormat.FormatType = FormatType.DateTime;
            column_EstimatedSize.Width = 80;
            column_EstimatedSize.MaxWidth = 80;
            column_EstimatedSize.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            column_EstimatedSize.OptionsColumn.AllowEdit = false;
            column_EstimatedSize.Visible = true;

            // Hidden but still added, because the checkbox filters test [SystemComponent].
            var column_SystemComponent = GridView_InstalledSoftware.Columns.AddField("SystemComponent");
            column_SystemComponent.Caption = "System Component";
            column_SystemComponent.DisplayFormat.FormatType = FormatType.DateTime;
            column_SystemComponent.Width = 140;
            column_SystemComponent.MaxWidth = 140;
            column_SystemComponent.OptionsColumn.AllowEdit = false;
            column_SystemComponent.Visible = false;

            // Turns on the grid's navigator and hides every editing button, leaving only
            // navigation. BeginUpdate and EndUpdate sit in try/finally, so the update always ends
            // even if a setter throws.
            GridControl_InstalledSoftware.UseEmbeddedNavigator = true;
            var navigator = GridControl_InstalledSoftware.EmbeddedNavigator;
            navigator.Buttons.BeginUpdate();

            try
            {
                navigator.Buttons.Append.Visible = false;
                navigator.Buttons.Remove.Visible = false;
                navigator.Buttons.Edit.Visible = false;
                navigator.Buttons.EndEdit.Visible = false;
                navigator.Buttons.CancelEdit.Visible = false;
            }
            finally
            {
                navigator.Buttons.EndUpdate();
            }

            // The filter comes only from the checkboxes, so the panel that would show or edit it
            // is never displayed.
            GridView_InstalledSoftware.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            GridView_InstalledSoftware.OptionsView.EnableAppearanceEvenRow = true;
            GridView_InstalledSoftware.OptionsView.EnableAppearanceOddRow = true;
            // The count summary gives each group row its number of entries when the user groups by
            // a column. Clearing first keeps a rescan from adding a second count.
            GridView_InstalledSoftware.GroupSummary.Clear();
            GridView_InstalledSoftware.GroupSummary.Add(DevExpress.Data.SummaryItemType.Count, string.Empty);
            // Highlights the whole focused row instead of one cell, because Uninstall acts on a
            // row.
            GridView_InstalledSoftware.OptionsSelection.EnableAppearanceFocusedCell = false;
            GridView_InstalledSoftware.FocusRectStyle = DrawFocusRectStyle.RowFullFocus;
        }

        /// <summary>
        ///  Get Installed Software & Load into Grid 
        /// </summary>
        private void GetAppsAndShowInGrid()
        {
            // Converts each raw record into a grid row, adds it to InstalledSoftwareCollection,
            // then binds and sorts the grid.
            foreach (AppInfo app in GetInstalledApps())
            {
                // Keeps only records that have both a name and an uninstall string. The empty
                // branch skips all others.
                if (!(app.UnInstallPath != null & app.Name != null))
                {
                }

                else
                {
                    var installedSoftware = new InstalledSoftware();
                    installedSoftware.Name = app.Name;
                    installedSoftware.Publisher = app.Publisher;
                    installedSoftware.Version = app.DisplayVersion;
                    // Quotes are removed so the path reads plainly; on uninstall it is split into
                    // the file to run and its arguments.
                    installedSoftware.UninstallPath = app.UnInstallPath.Replace(@"""", @"");

                    // Chooses the install date. An empty value uses the file date. A value
                    // containing "/", or one that is not numeric, also uses the file date.
                    // Anything else is tried as yyyyMMdd, then as yyyyddMM, and finally falls back
                    // to the file date.
                    if (string.IsNullOrEmpty(app.InstallDate))
                    {
                        // GetDateFromFile returns a short date string or null. Conversions.ToDate
                        // reads the string with the current culture and turns null into the
                        // default DateTime.
                        installedSoftware.InstallDate = Conversions.ToDate(GetDateFromFile(app.UnInstallPath));
                    }

                    else if (app.InstallDate.Contains("/") | !Versioned.IsNumeric(app.InstallDate))
                    {
                        installedSoftware.InstallDate = Conversions.ToDate(GetDateFromFile(app.UnInstallPath));
                    }
                    
                    else
                    {
                        try
                        {
                            // For example, "20210315" parses as 15 March 2021.
                            installedSoftware.InstallDate = DateTime.ParseExact(app.InstallDate, "yyyyMMdd", CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                            try
                            {
                                // For example, "20211503" fails yyyyMMdd because month 15 does not
                                // exist, and then parses here as 15 March 2021.
                                installedSoftware.InstallDate = DateTime.ParseExact(app.InstallDate, "yyyyddMM", CultureInfo.InvariantCulture);
                            }
                            catch (Exception)
                            {
                                installedSoftware.InstallDate = Conversions.ToDate(GetDateFromFile(app.UnInstallPath));
                            }
                        }
                    }

                    installedSoftware.SystemComponent = app.SystemComponent;

                    // A size of 0 comes from a missing value or a stored zero. In both cases no
                    // size text is set.
                    if (app.EstimatedSize != 0)
                    {
                        installedSoftware.EstimatedSize = ConvertSizeFromKb(app.EstimatedSize);
                    }

                    InstalledSoftwareCollection.Add(installedSoftware);
                }
            }

            // Binds the filled list. Setting the data source after all rows are added means the
            // grid loads the full list at once.
            GridControl_InstalledSoftware.DataSource = InstalledSoftwareCollection;
            // Sorts by name, then scrolls to the top and focuses the first row, so Uninstall has a
            // defined row after a scan.
            GridView_InstalledSoftware.Columns["Name"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            GridView_InstalledSoftware.TopRowIndex = 0;
            GridView_InstalledSoftware.FocusedRowHandle = 0;
        }

        /// <summary>
        ///  Get Install/ Uninstall Date from File Properties
        /// </summary>
        public object GetDateFromFile(string UnInstallPath)
        {
            // Returns null when no usable date is found, or the file's last write date as text.
            object functionReturnValue = null;

            try
            {
                string filepath = UnInstallPath.Replace(@"""", @"");
                // Drops any switches from the first "/" onward. For example, "C:\App\setup.exe /x"
                // becomes "C:\App\setup.exe " with a trailing space.
                if (filepath.Contains("/"))
                {
                    filepath = filepath.Substring(0, filepath.IndexOf("/"));
                }

                // Cuts after the first "exe " to remove arguments and trailing spaces. Continuing
                // the example, "C:\App\setup.exe " becomes "C:\App\setup.exe".
                if (filepath.Contains("exe "))
                {
                    filepath = filepath.Substring(0, filepath.IndexOf("exe ")) + "exe";
                }

                // File.GetLastWriteTime does not throw for a missing file; it returns 1 January
                // 1601 UTC in local time, which is treated as no date. The text uses the current
                // culture's short date pattern, which Conversions.ToDate in the caller reads back.
                var lastWriteTime = File.GetLastWriteTime(filepath);
                // Compares in UTC against file time zero, the value reported for a file that does
                // not exist.
                if (lastWriteTime.ToUniversalTime() != DateTime.FromFileTimeUtc(0))
                {
                    functionReturnValue = lastWriteTime.ToShortDateString();
                }
                // A null date is returned unchanged when the file has no real time.
                return functionReturnValue;
            }

            catch (Exception)
            {
            }

            // Any exception while shaping the path or reading the file time gives null, which the
            // caller turns into the default date.
            return functionReturnValue;
        }

        /// <summary>
        ///  Uninstall Button - Run Uninstall
        /// </summary>
        private void btn_Uninstall_Click(object sender, EventArgs e)
        {
            // GetRow returns the InstalledSoftware object behind the focused row. Its members are
            // read below through Visual Basic late binding, which ignores case, so "name" and
            // "uninstallpath" find Name and UninstallPath.
            var selectedrow = GridControl_InstalledSoftware.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
            object uninstallrow = selectedrow.GetRow(selectedrow.FocusedRowHandle);

            try
            {
                // The confirmation shows the name and the uninstall string, separated by a blank
                // line.
                var msg = MessageBox.Show(Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject("Are you sure you want to run the following uninstall?\r\n\r\n", NewLateBinding.LateGet(uninstallrow, null, "name", new object[] { }, null, null, null)), "\r\n"), "\r\n"),
                    NewLateBinding.LateGet(uninstallrow, null, "uninstallpath", new object[] { }, null, null, null))), "Uninstall Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Information);

                // Any answer other than Yes does nothing.
                if (msg != DialogResult.Yes)
                {
                }

                else
                {
                    // Runs only after Yes. The quote-free uninstall string is the file to run up to
                    // its first ".exe ", and the arguments after it.
                    string uninstallpath = Conversions.ToString(NewLateBinding.LateGet(uninstallrow, null, "uninstallpath", new object[] { }, null, null, null));
                    // For example, "C:\App\remove.exe /quiet" finds ".exe " at the index where
                    // ".exe" starts. The file becomes "C:\App\remove.exe" (up to fileEnd + 4) and
                    // the arguments become "/quiet" (from fileEnd + 5). The search ignores case,
                    // so ".EXE " also matches.
                    int fileEnd = uninstallpath.IndexOf(".exe ", StringComparison.OrdinalIgnoreCase);
                    if (fileEnd < 0)
                    {
                        // With no ".exe " followed by a space, the whole string is started as it
                        // is, with no separate arguments.
                        Process.Start(uninstallpath);
                    }

                    else
                    {
                        Process.Start(uninstallpath.Substring(0, fileEnd + 4), uninstallpath.Substring(fileEnd + 5));
                    }
                }
            }

            catch (Exception exception)
            {
                // Errors from late binding or from starting the process are shown to the user
                // instead of ending the handler.
                MessageBox.Show(exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        ///  Include System Components & Hide Microsoft
        /// </summary>
        private void InstalledSoftware_chkbox_CheckedChanged(object sender, EventArgs e)
        {
            // Hide Microsoft = TRUE && Include System Comonents = TRUE
            if (chkboxHideMicrosoft.Checked & chkboxIncludeSystemComponents.Checked)
            {
                // Contains matches the text anywhere in Publisher, so a publisher such as
                // "Microsoft Corporation" is hidden.
                GridView_InstalledSoftware.ActiveFilterString = "Not Contains([Publisher], 'Microsoft')";
            }

            // Hide Microsoft = TRUE && Include System Comonents = FALSE
            else if (chkboxHideMicrosoft.Checked & !chkboxIncludeSystemComponents.Checked)
            {
                // Also hides rows whose SystemComponent value equals 1.
                GridView_InstalledSoftware.ActiveFilterString = "Not Contains([Publisher], 'Microsoft') AND Not [SystemComponent] = 1";
            }

            // Hide Microsoft = FALSE && Include System Comonents = FALSE
            else if (!chkboxHideMicrosoft.Checked & !chkboxIncludeSystemComponents.Checked)
            {
                // Shows all publishers but still hides system components.
                GridView_InstalledSoftware.ActiveFilterString = "Not [SystemComponent] = 1";
            }

            // Hide Microsoft = FALSE && Include System Comonents = TRUE
            else if (!chkboxHideMicrosoft.Checked & chkboxIncludeSystemComponents.Checked)
            {
                // The four branches cover every combination of the two checkboxes, so each change
                // either sets a filter or clears it.
                GridView_InstalledSoftware.ActiveFilter.Clear();
            }
        }

        /// <summary>
        ///  Convert Size From Kb
        /// </summary>
        public static string ConvertSizeFromKb(long kilobytes)
        {
            // Picks a unit by size. Below 1024 the value shows as Kb, below 1024² as Mb, below
            // 1024³ as Gb, and below 1024⁴ as Tb. Formatting follows the current culture. For
            // example, 1536 gives 1536 / 1024 = 1.5, so "1.5 Mb", and 5242880 gives "5.0 Gb".
            var result = "";

            if (kilobytes < 1024)
            {
                // "n1" adds one decimal place and group separators. For example, 512 gives "512.0
                // Kb", and a negative value also falls into this branch.
                result = kilobytes.ToString("n1") + " Kb";
            }

            else if (kilobytes < (1024 * 1024))
            {
                result = (kilobytes / 1024d).ToString("n1") + " Mb";
            }

            else if (kilobytes >= 1048576 & kilobytes < 1073741824)
            {
                result = (kilobytes / 1048576d).ToString("n1") + " Gb";
            }

            else if (kilobytes >= 1073741824 & kilobytes < 1099511627776)
            {
                // Terabytes get two decimals. For example, 1610612736 gives "1.50 Tb".
                result = (kilobytes / 1073741824d).ToString("n2") + " Tb";
            }

            // Stays empty for 1024⁴ kilobytes or more, because no branch matches.
            return result;
        }

        /// <summary>
        ///  Mount Registry
        /// </summary>
        private void MountRegistry()
        {
            // If the dialog is cancelled, selectedPath stays empty and the user hive path becomes
            // just "\ntuser.dat".
            var selectedPath = "";
            var fbd = new FolderBrowserDialog();
            fbd.Description = "Select user profile root folder";
            fbd.SelectedPath = @"C:\Users";
            fbd.ShowNewFolderButton = true;

            DialogResult result = fbd.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                selectedPath = fbd.SelectedPath;
            }

            // Runs reg.exe hidden. WaitForExit makes each load finish before the next one and
            // before the scan reads the keys. If a load fails, its key is absent and the matching
            // block in GetInstalledApps adds nothing.
            var p = new Process();
            p.StartInfo.FileName = "reg.exe";
            p.StartInfo.WorkingDirectory = Application.StartupPath;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            // Loads the software hive file at this fixed path as HKLM\Host_Software.
            p.StartInfo.Arguments = @"load HKLM\Host_Software C:\windows\system32\config\software";
            p.Start();
            p.WaitForExit();
            // Reuses the same Process object with new arguments. The ntuser.dat path is quoted so
            // that profile folders with spaces still work.
            p.StartInfo.Arguments = @"load HKU\Host_User """ + selectedPath + @"\ntuser.dat""";
            p.Start();
            p.WaitForExit();
        }

        /// <summary>
        ///  Unmount Registry
        /// </summary>
        private void UnmountRegistry()
        {
            // Ends regedit first, because a hive with keys open in another process cannot be
            // unloaded.
            Process[] processes = Process.GetProcessesByName("regedit");

            foreach (var p in processes)
            {
                p.Kill();
            }

            // Unloads both temporary hives through cmd /c reg. This runs on every close, even if
            // nothing was loaded. In that case reg fails and the result is not read.
            var p1 = new Process();
            p1.StartInfo.FileName = "cmd.exe";
            p1.StartInfo.WorkingDirectory = Application.StartupPath;
            p1.StartInfo.UseShellExecute = false;
            p1.StartInfo.RedirectStandardOutput = true;
            p1.StartInfo.RedirectStandardError = true;
            p1.StartInfo.CreateNoWindow = true;
            // The unload names must match the names MountRegistry used when loading.
            p1.StartInfo.Arguments = @"/c reg unload HKLM\Host_Software";
            p1.Start();
            p1.WaitForExit();
            p1.StartInfo.Arguments = @"/c reg unload HKU\Host_User";
            p1.Start();
            p1.WaitForExit();
        }

        /// <summary>
        /// Unloads the hives when the window closes, so they do not stay attached to the registry.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            UnmountRegistry();
        }

        /// <summary>
        ///  Export List
        /// </summary>
        private void btnExportList_Click(object sender, EventArgs e)
        {
            try
            {
                // Writes the grid view's data to softwarelist.csv on the user's Desktop.
                GridView_InstalledSoftware.ExportToCsv(Microsoft.VisualBasic.FileIO.SpecialDirectories.Desktop + @"\softwarelist.csv");
            }
            catch (Exception exception)
            {
                // Export errors, such as a file that is locked, are shown with their message.
                MessageBox.Show("Error Exporting: " + exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void LinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the link with the system's default handler.
            Process.Start("http://www.northwind-tools.example/");
        }

        /// <summary>
        /// All Elements In Form Locked On Initial PC Scan
        /// </summary>
        private IOverlaySplashScreenHandle ShowProgressPanel(Control ControlName)
        {
            // Shows an overlay over the given control that blocks input until CloseProgressPanel
            // is called with the returned handle.
            return DevExpress.XtraSplashScreen.SplashScreenManager.ShowOverlayForm(ControlName);
        }

        private void CloseProgressPanel(DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle)
        {
            // A null handle is ignored, so closing without a shown overlay does nothing.
            if (null != handle)
            {
                DevExpress.XtraSplashScreen.SplashScreenManager.CloseOverlayForm(handle);
            }
        }

        /// <summary>
        /// Holds designer components that are released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Components are released only on an explicit Dispose, and the base class always
                // runs afterwards.
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Designer layout code. Each control assignment here runs that control's property setter
        /// in the Buttons region, which attaches its event handler.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            GridControl_InstalledSoftware = new DevExpress.XtraGrid.GridControl();
            GridView_InstalledSoftware = new DevExpress.XtraGrid.Views.Grid.GridView();
            btnScan = new System.Windows.Forms.Button();
            btnUninstall = new System.Windows.Forms.Button();
            chkboxIncludeSystemComponents = new System.Windows.Forms.CheckBox();
            chkboxHideMicrosoft = new System.Windows.Forms.CheckBox();
            btnPEscan = new System.Windows.Forms.Button();
            btnExportList = new System.Windows.Forms.Button();
            LinkLabel1 = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)GridControl_InstalledSoftware).BeginInit();
            ((System.ComponentModel.ISupportInitialize)GridView_InstalledSoftware).BeginInit();
            SuspendLayout();
            // 
            // GridControl_InstalledSoftware
            // 
            GridControl_InstalledSoftware.Location = new System.Drawing.Point(12, 41);
            GridControl_InstalledSoftware.MainView = GridView_InstalledSoftware;
            GridControl_InstalledSoftware.Name = "GridControl_InstalledSoftware";
            GridControl_InstalledSoftware.Size = new System.Drawing.Size(1022, 421);
            GridControl_InstalledSoftware.TabIndex = 0;
            GridControl_InstalledSoftware.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { GridView_InstalledSoftware });
            // 
            // GridView_InstalledSoftware
            // 
            GridView_InstalledSoftware.GridControl = GridControl_InstalledSoftware;
            GridView_InstalledSoftware.Name = "GridView_InstalledSoftware";
            // 
            // btnScan
            // 
            btnScan.Location = new System.Drawing.Point(12, 12);
            btnScan.Name = "btnScan";
            btnScan.Size = new System.Drawing.Size(75, 23);
            btnScan.TabIndex = 3;
            btnScan.Text = "Scan";
            btnScan.UseVisualStyleBackColor = true;
            // 
            // btnUninstall
            // 
            btnUninstall.Location = new System.Drawing.Point(535, 12);
            btnUninstall.Name = "btnUninstall";
            btnUninstall.Size = new System.Drawing.Size(75, 23);
            btnUninstall.TabIndex = 4;
            btnUninstall.Text = "Uninstall";
            btnUninstall.UseVisualStyleBackColor = true;
            // 
            // chkboxIncludeSystemComponents
            // 
            chkboxIncludeSystemComponents.AutoSize = true;
            chkboxIncludeSystemComponents.Location = new System.Drawing.Point(195, 16);
            chkboxIncludeSystemComponents.Name = "chkboxIncludeSystemComponents";
            chkboxIncludeSystemComponents.Size = new System.Drawing.Size(160, 17);
            chkboxIncludeSystemComponents.TabIndex = 5;
            chkboxIncludeSystemComponents.Text = "Include System Components";
            chkboxIncludeSystemComponents.UseVisualStyleBackColor = true;
            // 
            // chkboxHideMicrosoft
            // 
            chkboxHideMicrosoft.AutoSize = true;
            chkboxHideMicrosoft.Location = new System.Drawing.Point(361, 16);
            chkboxHideMicrosoft.Name = "chkboxHideMicrosoft";
            chkboxHideMicrosoft.Size = new System.Drawing.Size(94, 17);
            chkboxHideMicrosoft.TabIndex = 6;
            chkboxHideMicrosoft.Text = "Hide Microsoft";
            chkboxHideMicrosoft.UseVisualStyleBackColor = true;
            // 
            // btnPEscan
            // 
            btnPEscan.Location = new System.Drawing.Point(93, 12);
            btnPEscan.Name = "btnPEscan";
            btnPEscan.Size = new System.Drawing.Size(75, 23);
            btnPEscan.TabIndex = 9;
            btnPEscan.Text = "PE Scan";
            btnPEscan.UseVisualStyleBackColor = true;
            // 
            // btnExportList
            // 
            btnExportList.Location = new System.Drawing.Point(780, 12);
            btnExportList.Name = "btnExportList";
            btnExportList.Size = new System.Drawing.Size(75, 23);
            btnExportList.TabIndex = 10;
            btnExportList.Text = "Export List";
            btnExportList.UseVisualStyleBackColor = true;
            // 
            // LinkLabel1
            // 
            LinkLabel1.AutoSize = true;
            LinkLabel1.Location = new System.Drawing.Point(12, 465);
            LinkLabel1.Name = "LinkLabel1";
            LinkLabel1.Size = new System.Drawing.Size(108, 13);
            LinkLabel1.TabIndex = 79;
            LinkLabel1.TabStop = true;
            LinkLabel1.Text = "© Northwind Tools";
            // 
            // Form1
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1046, 486);
            Controls.Add(LinkLabel1);
            Controls.Add(btnExportList);
            Controls.Add(btnPEscan);
            Controls.Add(chkboxHideMicrosoft);
            Controls.Add(chkboxIncludeSystemComponents);
            Controls.Add(btnUninstall);
            Controls.Add(btnScan);
            Controls.Add(GridControl_InstalledSoftware);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "Form1";
            Text = "Installed Software (PE)";
            ((System.ComponentModel.ISupportInitialize)GridControl_InstalledSoftware).EndInit();
            ((System.ComponentModel.ISupportInitialize)GridView_InstalledSoftware).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #region "Buttons"

        /// <summary>
        /// The grid and its view have no handlers to move, so their setters only store the value.
        /// </summary>
        internal virtual DevExpress.XtraGrid.GridControl GridControl_InstalledSoftware { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual DevExpress.XtraGrid.Views.Grid.GridView GridView_InstalledSoftware { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        private System.Windows.Forms.Button _btnScan;

        /// <summary>
        /// Each of these control properties follows the same pattern. The setter removes the
        /// handler from the old control, stores the new control, and then attaches the handler, so
        /// reassigning never leaves the handler on the old control or subscribes it twice.
        /// Synchronized locks the form instance for the duration of each set.
        /// </summary>
        internal virtual System.Windows.Forms.Button btnScan
        {
            get
            {
                return _btnScan;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Scan clicks go to Btn_Scan_Click.
                EventHandler eventHandler = Btn_Scan_Click;

                if (_btnScan != null)
                {
                    _btnScan.Click -= eventHandler;
                }

                _btnScan = value;

                if (_btnScan != null)
                {
                    _btnScan.Click += eventHandler;
                }
            }
        }

        private Button _btnUninstall;

        internal virtual Button btnUninstall
        {
            get
            {
                return _btnUninstall;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Uninstall clicks go to btn_Uninstall_Click.
                EventHandler eventHandler = btn_Uninstall_Click;

                if (_btnUninstall != null)
                {
                    _btnUninstall.Click -= eventHandler;
                }

                _btnUninstall = value;

                if (_btnUninstall != null)
                {
                    _btnUninstall.Click += eventHandler;
                }
            }
        }

        private CheckBox _chkboxIncludeSystemComponents;

        internal virtual CheckBox chkboxIncludeSystemComponents
        {
            get
            {
                return _chkboxIncludeSystemComponents;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]

            set
            {
                // Both checkboxes share one handler, which rebuilds the whole filter from the
                // state of both boxes.
                EventHandler eventHandler = InstalledSoftware_chkbox_CheckedChanged;

                if (_chkboxIncludeSystemComponents != null)
                {
                    _chkboxIncludeSystemComponents.CheckedChanged -= eventHandler;
                }

                _chkboxIncludeSystemComponents = value;

                if (_chkboxIncludeSystemComponents != null)
                {
                    _chkboxIncludeSystemComponents.CheckedChanged += eventHandler;
                }
            }
        }

        private CheckBox _chkboxHideMicrosoft;

        internal virtual CheckBox chkboxHideMicrosoft
        {
            get
            {
                return _chkboxHideMicrosoft;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]

            set
            {
                // Same shared filter handler as the other checkbox.
                EventHandler eventHandler = InstalledSoftware_chkbox_CheckedChanged;

                if (_chkboxHideMicrosoft != null)
                {
                    _chkboxHideMicrosoft.CheckedChanged -= eventHandler;
                }

                _chkboxHideMicrosoft = value;

                if (_chkboxHideMicrosoft != null)
                {
                    _chkboxHideMicrosoft.CheckedChanged += eventHandler;
                }
            }
        }

        private Button _btnPEscan;

        internal virtual Button btnPEscan
        {
            get
            {
                return _btnPEscan;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]

            set
            {
                // PE Scan clicks go to btnPEscan_Click, which loads the hives before reading them.
                EventHandler eventHandler = btnPEscan_Click;

                if (_btnPEscan != null)
                {
                    _btnPEscan.Click -= eventHandler;
                }

                _btnPEscan = value;

                if (_btnPEscan != null)
                {
                    _btnPEscan.Click += eventHandler;
                }
            }
        }

        private Button _btnExportList;

        internal virtual Button btnExportList
        {
            get
            {
                return _btnExportList;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]

            set
            {
                // Export clicks go to btnExportList_Click.
                EventHandler eventHandler = btnExportList_Click;

                if (_btnExportList != null)
                {
                    _btnExportList.Click -= eventHandler;
                }

                _btnExportList = value;

                if (_btnExportList != null)
                {
                    _btnExportList.Click += eventHandler;
                }
            }
        }

        private LinkLabel _LinkLabel1;

        internal virtual LinkLabel LinkLabel1
        {
            get
            {
                return _LinkLabel1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]

            set
            {
                // The link label uses LinkClicked with its own delegate type instead of Click.
                LinkLabelLinkClickedEventHandler eventHandler = LinkLabel1_LinkClicked;

                if (_LinkLabel1 != null)
                {
                    _LinkLabel1.LinkClicked -= eventHandler;
                }

                _LinkLabel1 = value;

                if (_LinkLabel1 != null)
                {
                    _LinkLabel1.LinkClicked += eventHandler;
                }
            }
        }

        #endregion
    }
}
