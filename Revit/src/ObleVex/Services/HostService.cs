/*
 * Downloads the files of the watcher tray app from an FTP server into the local Watcher folder.
 * The constructor reads the host, user name and password from the embedded host_secret.json and
 * connects at once. A failed connection is logged to the per-version log file. If that resource
 * reads as empty, no client is created. Downloads stops any running PelbeRenWatcher processes
 * before writing the files, and it logs its errors rather than throwing them.
 */
using Newtonsoft.Json;
using Revit.ObleVex.Models.Paths;
using PelbeRenWatcher.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using FluentFTP;

namespace Revit.ObleVex.Services
{
    internal class HostService
    {
        private FtpClient _ftpClient;

        public HostService()
        {
            string json = EmbededResourceService.GetEmbeddedFileAsString("host_secret.json");

            if(!string.IsNullOrEmpty(json))
            {
                var secretData = JsonConvert.DeserializeObject<SecretData>(json);
                _ftpClient = new FtpClient(secretData.Host, secretData.Username, secretData.Password);
                // An unreachable host is logged and does not stop the add-in's start.
                try { ConnectClient(); }
                catch (Exception ex) { LoggerService.SendLogMessage(new Models.LogMessage.LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex); }
            }
        }

        internal void ConnectClient()
        {
            _ftpClient.Connect();
        }

        internal void DisconnectClient()
        {
            _ftpClient.Disconnect();
        }

        internal bool IsConnected()
        {
            if (!_ftpClient.IsConnected)
            {
                return false;
            }
            return true;
        }
        internal List<FtpListItem> GetAllFiles(string remotePath)
        {
            if (IsConnected())
           {
                FtpListItem[] items = _ftpClient.GetListing(remotePath, FtpListOption.Auto);
                return items?.ToList();
           }
            // When the client is not connected, the result is null rather than an empty list.
            return null;
        }

        internal void Downloads()
        {

            string remotePath = "/pelberen_watcher/";
            string localPath = Paths.GetWatcherPath();
            try
            {
                FtpListItem[] items = _ftpClient.GetListing(remotePath);

                // Watcher processes are killed only when the remote folder lists at least one
                // entry, and before any file is written; an empty listing leaves them running.
                if (items.Length > 0)
                {
                    string watcherProcessName = "PelbeRenWatcher";
                    Process[] processes = Process.GetProcessesByName(watcherProcessName);

                   
                    foreach (Process process in processes)
                    {
                        process.Kill(); // Завершение процесса
                    }
                }

                foreach (var item in items)
                {
                    if (!Directory.Exists(localPath))
                    {
                        Directory.CreateDirectory(localPath);
                    }

                    // Only files are downloaded; other entry types are skipped, and each file
                    // keeps its remote name under localPath.
                    if (item.Type == FtpObjectType.File)
                    {
                        var status = _ftpClient.DownloadFile(Path.Combine(localPath, item.Name), item.FullName);
                    }
                }
            }
            catch (Exception ex)
            { 
                // A failure partway through is logged here, and files already downloaded stay in
                // place.
                LoggerService.SendLogMessage(new Models.LogMessage.LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
            }
           
        }
    }
}
