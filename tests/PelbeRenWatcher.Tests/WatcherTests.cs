/*
 * Tests of the tray helper PelbeRenWatcher: the update job against a local FTP server (Debian's
 * python3-pyftpdlib, started here on 127.0.0.1:21), then the rules it rests on. Under Mono the
 * special folders follow XDG_CONFIG_HOME / XDG_DATA_HOME, which are pointed at a temp folder.
 */
using FluentFTP;
using Newtonsoft.Json;
using PelbeRenWatcher.Models;
using PelbeRenWatcher.Services;
using PelbeRenWatcher.ViewModels;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace PelbeRenWatcher.Tests
{
    public class WatcherTests
    {
        static readonly string Root = Path.Combine(Path.GetTempPath(), "PelbeRenWatcher.Tests");

        static WatcherTests()
        {
            if (Directory.Exists(Root)) Directory.Delete(Root, true);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
        }

        [Fact]
        public void ReadsHostVersionsWritesActualVersionAndDownloadsTheAddin()
        {
            string site = Path.Combine(Root, "ftp");
            string addin = typeof(JsonConvert).Assembly.Location; // any .NET assembly stands for the add-in
            string watcherExe = typeof(HostService).Assembly.Location;
            Directory.CreateDirectory(Path.Combine(site, "pelberen_common"));
            Directory.CreateDirectory(Path.Combine(site, "pelberen_watcher"));
            File.Copy(addin, Path.Combine(site, "pelberen_common", "Revit.ObleVex.dll"));
            File.Copy(watcherExe, Path.Combine(site, "pelberen_watcher", "PelbeRenWatcher.exe"));

            Process ftpServer = StartFtpServer(site);
            try
            {
                var host = new HostService();
                string common = host.GetVersionFileDll("/pelberen_common/", "Revit.ObleVex.dll");
                string watcher = host.GetVersionFileDll("/pelberen_watcher/", "PelbeRenWatcher.exe");
                Assert.Equal(AssemblyName.GetAssemblyName(addin).Version.ToString(), common);
                Assert.Equal(AssemblyName.GetAssemblyName(watcherExe).Version.ToString(), watcher);
                Assert.NotEqual(common, watcher);

                Assert.True(new FileService().UpdateActualVersionFile(common, watcher));
                string json = File.ReadAllText(Path.Combine(Root, "data", "PelbeRen", "ActualVersion.json"));
                var written = JsonConvert.DeserializeObject<ActualVersion>(json);
                Assert.Equal(common, written.Version);
                Assert.Equal(watcher, written.Handler);

                // DownloadAllFiles opens the progress window (WPF), so its view model runs the download here. Under
                // Mono its progress step (Dispatcher.Invoke with a priority) throws NotImplementedException after the
                // first file, which the view model reports in DescriptionText: only that first download is checked.
                var folders = new List<string> { Path.Combine(Root, "2023", "PelbeRen"), Path.Combine(Root, "2024", "PelbeRen") };
                var ftpClient = (FtpClient)typeof(HostService).GetField("_ftpClient", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host);
                new UpdaterProgressBar_ViewModel(ftpClient, "/pelberen_common/", folders).StartUpdatePlugin();
                Assert.Equal(File.ReadAllBytes(addin), File.ReadAllBytes(Path.Combine(folders[0], "Revit.ObleVex.dll")));
                host.DisconnectClient();
            }
            finally
            {
                ftpServer.Kill();
                ftpServer.WaitForExit();
            }
        }

        [Fact]
        public void IsNewerVersionComparesNumbersNumericallyAndOtherTextOrdinally()
        {
            var method = typeof(HostService).Assembly.GetType("PelbeRenWatcher.App").GetMethod("IsNewerVersion", BindingFlags.NonPublic | BindingFlags.Static);
            var isNewer = (Func<string, string, bool>)Delegate.CreateDelegate(typeof(Func<string, string, bool>), method);

            Assert.True(isNewer("1.10.0.0", "1.9.0.0"));
            Assert.False(isNewer("1.9.0.0", "1.10.0.0"));
            Assert.True(isNewer("beta", "Alpha"));
            Assert.False(isNewer("1.0.0.0", "1.0.0.0-rc"));
        }

        [Fact]
        public async Task PipeCommandOtherThanUpdatePelbeRenDoesNothing()
        {
            // No HostService: an update would kill Revit, download through it and exit the process.
            Task serving = new ServerTray().StartPipeServer(null);
            using (var client = new NamedPipeClientStream(".", "TrayAppPipe", PipeDirection.InOut))
            {
                client.Connect(5000);
                using (var writer = new StreamWriter(client) { AutoFlush = true })
                    writer.WriteLine("CheckUpdates");
            }
            Assert.Same(serving, await Task.WhenAny(serving, Task.Delay(2000)));
            await serving;
        }

        [Fact]
        public void GetAllPathsTakesOnlyExistingVersionFolders()
        {
            // The product combines ApplicationData with @"Autodesk\Revit\Addins": on Linux that is one folder
            // whose name holds the backslashes, built here the same way.
            string addins = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Autodesk\Revit\Addins");
            Directory.CreateDirectory(Path.Combine(addins, "2021", "PelbeRen"));
            Directory.CreateDirectory(Path.Combine(addins, "2022"));
            Directory.CreateDirectory(Path.Combine(addins, "2024", "PelbeRen"));
            Directory.CreateDirectory(Path.Combine(addins, "2025", "PelbeRen"));

            Assert.Equal(new[] { Path.Combine(addins, "2021", "PelbeRen"), Path.Combine(addins, "2024", "PelbeRen") }, Paths.GetAllPaths());
        }

        static Process StartFtpServer(string site)
        {
            // Debian's interpreter: the package python3-pyftpdlib installs there, not into another python3 on PATH.
            var start = new ProcessStartInfo("/usr/bin/python3", $"-m pyftpdlib -i 127.0.0.1 -p 21 -u pelberen -P pelberen -d \"{site}\" -w")
            { UseShellExecute = false, RedirectStandardError = true };
            Process server = Process.Start(start);
            var log = new StringBuilder();
            server.ErrorDataReceived += (s, e) => log.AppendLine(e.Data);
            server.BeginErrorReadLine();
            for (int i = 0; i < 100; i++)
            {
                if (server.HasExited && server.WaitForExit(1000))
                    throw new InvalidOperationException("python3 -m pyftpdlib did not start (apt-get install python3-pyftpdlib): " + log);
                try
                {
                    using (new TcpClient("127.0.0.1", 21)) return server;
                }
                catch (SocketException) { System.Threading.Thread.Sleep(100); }
            }
            server.Kill();
            throw new TimeoutException("python3 -m pyftpdlib does not listen on 127.0.0.1:21");
        }
    }
}
