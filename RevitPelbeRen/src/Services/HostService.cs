/*
 * Connects an FTP client with host credentials read from an embedded JSON resource and uses it to
 * refresh the local watcher folder. The constructor builds and connects the client only when that
 * resource text is non-empty, so _ftpClient stays null otherwise. Downloads lists one fixed server
 * folder, ends running watcher processes when the listing has any entry, then copies each plain
 * file into the local watcher path. Any failure in Downloads is logged rather than thrown.
 */
using FluentFTP;
using Newtonsoft.Json;
using Revit.PelbeRen.Models;
using Revit.PelbeRen.Models.LogMessage;
using Revit.PelbeRen.Models.Secrets;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Revit.PelbeRen.Services
{
    internal class HostService
    {
        private FtpClient _ftpClient;
        public HostService()
        {
            var secret = EmbeddedResourceService.GetEmbeddedFileAsString("host_secret.json");
            if (!string.IsNullOrEmpty(secret))
            {
                var secretData = JsonConvert.DeserializeObject<SecretData>(secret);
                _ftpClient = new FtpClient(secretData.Host, secretData.Username, secretData.Password);
                // An unreachable host is logged and does not stop the add-in's start.
                try { ConnectClient(); }
                catch (Exception ex) { LoggerService.SendLogMessage(new LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex); }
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
                // The listing is recursive, so files in subfolders are included; a disconnected
                // client yields null rather than an empty list, and callers must handle both.
                return _ftpClient.GetListing(remotePath, FtpListOption.Recursive)?.ToList();
            }
            return null;
        }

        internal void Downloads()
        {
            var serverDir = "/pelberen_watcher/";
            var localPath = Paths.GetWatcherPath();

            try
            {
                var files = _ftpClient.GetListing(serverDir);
                // Length counts folders as well as files, so a listing that holds only folders
                // still ends the watcher processes.
                if (files.Length > 0)
                {
                    var processName = "PelbeRenWatcher";

                    foreach (Process process in Process.GetProcessesByName(processName))
                    {
                        process.Kill();
                    }
                }

                foreach (FtpListItem file in files)
                {
                    // The local folder is created only once the listing has at least one entry, so
                    // an empty server folder leaves no local folder behind.
                    if (!Directory.Exists(localPath))
                    {
                        Directory.CreateDirectory(localPath);
                    }

                    // Folder entries are skipped and the listing is not recursive, so only files
                    // directly in the server folder are copied.
                    if (file.Type == FtpObjectType.File)
                    {
                        _ftpClient.DownloadFile(Path.Combine(localPath, file.Name), file.FullName);
                    }
                }

            }
            catch (Exception ex)
            {
                LoggerService.SendLogMessage(new LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
            }
        }
    }
}
