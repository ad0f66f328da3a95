/*
 * Runs as a tray-only WPF application that keeps a local record of the versions published on a
 * remote host and offers a manual update check. OnStartup builds the tray icon and its two-item
 * menu, registers the executable to start at logon, starts a four-hour timer, creates the host and
 * file services and starts the named-pipe listener. The timer tick and CheckUpdates both ask the
 * host for the version of the shared plugin library and of the watcher executable and pass them to
 * FileService. CheckUpdates also compares the plugin version with the one last recorded and tells
 * the user the result.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;
using System.IO;
using PelbeRenWatcher.Models;
using PelbeRenWatcher.Services;
using System.Windows.Threading;
using Newtonsoft.Json;

namespace PelbeRenWatcher
{
    public class App : System.Windows.Application
    {
        /// <summary>
        /// The only visible UI of the application; ExitApp hides and disposes it.
        /// </summary>
        private NotifyIcon _trayIcon;
        private const string AppName = "PelbeRenWatcher";
        private DispatcherTimer _periodicTimer;
        private HostService _hostService;
        private FileService _fileService;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            using (System.IO.Stream iconStream = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/Icons/Green_Icon.ico")).Stream)
            {
                _trayIcon = new NotifyIcon()
                {
                    Icon = new System.Drawing.Icon(iconStream),
                    Text = "PelbeRen",
                    Visible = true,
                    ContextMenuStrip = new ContextMenuStrip()
                };
            }

            // Both handlers run on the UI thread, so CheckUpdates can show message boxes directly.
            _trayIcon.ContextMenuStrip.Items.Add("Проверить обновления", null, (s, ev) => CheckUpdates());
            _trayIcon.ContextMenuStrip.Items.Add("Выход", null, (s, ev) => ExitApp());

            // Runs on every start, so the Run value is overwritten with the current executable
            // location each time.
            AddToAutoStart();

            // A DispatcherTimer ticks on the UI thread, and its first tick comes four hours after
            // Start, not immediately.
            _periodicTimer = new DispatcherTimer();
            _periodicTimer.Interval = TimeSpan.FromHours(4);
            _periodicTimer.Tick += PeriodicTimer_Tick;
            _periodicTimer.Start();

            // Creating the services after the timer starts is harmless because the first tick
            // cannot arrive before four hours.
            _hostService = new HostService();
            _fileService = new FileService();

            // StartPipeServer runs until its first await and then returns, so startup finishes
            // while the pipe waits for a client.
            var serverTray = new ServerTray();
            serverTray.StartPipeServer(_hostService);
        }

        private void AddToAutoStart()
        {
            string exePath = Assembly.GetExecutingAssembly().Location;
            using (var key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true))
            {
                key.SetValue(AppName, exePath);
            }
        }

        /// <summary>
        /// The icon is hidden before disposal so it leaves the notification area at once; the host
        /// connection is closed before Shutdown.
        /// </summary>
        private void ExitApp()
        {
            _trayIcon.Visible = false;
            _trayIcon.Dispose();
            _hostService.DisconnectClient();
            Shutdown();
        }

        /// <summary>
        /// Does nothing, with no message, when the host is not connected. If the stored file
        /// deserializes to null, nothing is shown either. When the host version is not newer, the
        /// file is left as is, so the recorded watcher version is not refreshed.
        /// </summary>
        private void CheckUpdates()
        {
            if (_hostService.IsConnected())
            {
                string remotePath = "/pelberen_common/";
                string pelbeRen_watcher_remotePath = "/pelberen_watcher/";
                string actualVersion = _hostService.GetVersionFileDll(remotePath, "Revit.ObleVex.dll");
                string pelbeRen_watcher = _hostService.GetVersionFileDll(pelbeRen_watcher_remotePath, "PelbeRenWatcher.exe");
                string description = "";

                // Must match the path FileService writes to, or the comparison reads a different
                // file.
                string directoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PelbeRen");
                string filePath = Path.Combine(directoryPath, "ActualVersion.json");

                if (File.Exists(filePath))
                {
                    ActualVersion previousActualVersion = JsonConvert.DeserializeObject<ActualVersion>(File.ReadAllText(filePath));

                    if (previousActualVersion != null)
                    {
                        if (IsNewerVersion(actualVersion, previousActualVersion.Version))
                        {
                            _fileService.UpdateActualVersionFile(actualVersion, pelbeRen_watcher, description);
                            System.Windows.MessageBox.Show($"Доступно обновление. Версия: {actualVersion}.\nДля установки необходимо перезапустить Revit.");
                        }
                        else
                        {
                            System.Windows.MessageBox.Show($"Актуальная версия: {previousActualVersion.Version}");
                        }
                    }
                }
                else
                {
                    // Nothing recorded yet: record the host's versions, as the timer does, and show them.
                    _fileService.UpdateActualVersionFile(actualVersion, pelbeRen_watcher, description);
                    System.Windows.MessageBox.Show($"Актуальная версия: {actualVersion}");
                }


            }
        }

        /// <summary>
        /// Compares as System.Version when both strings parse, e.g. "1.10.0" against "1.9.0" gives
        /// 1.10.0 &gt; 1.9.0, true. Otherwise it compares ordinally ignoring case, where "beta10"
        /// against "beta9" gives false because '1' sorts before '9'. A null candidate that fails to
        /// parse compares lower than any string, giving false.
        /// </summary>
        private static bool IsNewerVersion(string candidate, string current)
        {
            if (Version.TryParse(candidate, out Version candidateVersion) && Version.TryParse(current, out Version currentVersion))
                return candidateVersion > currentVersion;

            return string.Compare(candidate, current, StringComparison.OrdinalIgnoreCase) > 0;
        }

        /// <summary>
        /// Records the host's versions unconditionally, with no comparison or message. Any failure
        /// is swallowed so it cannot escape into the dispatcher, and the next attempt comes one
        /// interval later.
        /// </summary>
        private void PeriodicTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (_hostService.IsConnected())
                {
                    string remotePath = "/pelberen_common/";
                    string pelbeRen_watcher_remotePath = "/pelberen_watcher/";
                    string actualVersion = _hostService.GetVersionFileDll(remotePath, "Revit.ObleVex.dll");
                    string pelbeRen_watcher = _hostService.GetVersionFileDll(pelbeRen_watcher_remotePath, "PelbeRenWatcher.exe");
                    string description = "";

                    _fileService.UpdateActualVersionFile(actualVersion, pelbeRen_watcher, description);
                }
            }
            catch
            {
            }
        }
    }
}
