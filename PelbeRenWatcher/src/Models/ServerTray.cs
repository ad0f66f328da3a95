/*
 * Waits on a named pipe for one client and reads a single command line. On "UpdatePelbeRen" it
 * kills running Revit processes, pauses, and downloads the plugin files through HostService into
 * every directory from Paths.GetAllPaths. On success it ends the whole process with
 * Environment.Exit. Errors raised during the update are reported in a message box. After one
 * connection and one command the method returns.
 */
using PelbeRenWatcher.Services;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace PelbeRenWatcher.Models
{
    internal class ServerTray
    {
        public async Task StartPipeServer(HostService hostService)
        {
            _hostService = hostService;

            // The client must open the same pipe name; this server stream accepts one connection.
            NamedPipeServerStream server = new NamedPipeServerStream("TrayAppPipe", PipeDirection.InOut);

            await server.WaitForConnectionAsync();

            using (StreamReader reader = new StreamReader(server))
            {
                using (StreamWriter writer = new StreamWriter(server) { AutoFlush = true })
                {
                    string command = await reader.ReadLineAsync();

                    // Any other line is ignored.
                    if (command == "UpdatePelbeRen")
                    {
                        try
                        {
                            // A failed update leaves its error in the progress window until the user closes it.
                            if (UpdatePelbeRen())
                                Environment.Exit(0);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show($"Ошибка при обновлении плагина PelbeRen. Перезапустите Revit и попробуйте снова.");

                        }
                    }
                }
            }

        }

        /// <summary>
        /// Process.Kill returns without waiting for the process to end, so the three-second sleep
        /// gives Revit time to exit before its files are overwritten.
        /// </summary>
        public bool UpdatePelbeRen()
        {
            foreach (Process process in Process.GetProcessesByName("Revit"))
            {
                process.Kill();
            }

            Thread.Sleep(3000);

            return DownloadFilesFromServer();

        }

        private bool DownloadFilesFromServer()
        {
            return _hostService.DownloadAllFiles(_paths_to_pelberen_dll);
        }

        /// <summary>
        /// The field initializer runs when ServerTray is constructed, so the set of target
        /// directories is fixed from then on.
        /// </summary>
        List<string> _paths_to_pelberen_dll = Paths.GetAllPaths();

        HostService _hostService = null;
    }
}
