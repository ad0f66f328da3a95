/*
 * Wraps an FTP client built from host and credentials in the embedded secret.json resource, and
 * uses it to read the assembly version of a remote DLL and to start a plugin update behind a
 * progress window. The constructor connects at once. Listing and version lookup check IsConnected
 * first and return null or an empty string when the client is offline.
 */
using FluentFTP;
using PelbeRenWatcher.Models;
using PelbeRenWatcher.ViewModels;
using PelbeRenWatcher.Views;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace PelbeRenWatcher.Services
{
    internal class HostService
    {
        public HostService()
        {
            string secretFileContent = EmbededResourceService.GetEmbeddedFileAsString("secret.json");

            // A client is created and connected only when the secret resource reads non-empty.
            if (!string.IsNullOrEmpty(secretFileContent))
            {
                var secretData = JsonConvert.DeserializeObject<SecretData>(secretFileContent);

                _ftpClient = new FtpClient(secretData.Host, secretData.Username, secretData.Password);

                ConnectClient();
            }
        }

        internal void ConnectClient() => _ftpClient.Connect();

        internal void DisconnectClient() => _ftpClient.Disconnect();

        internal bool IsConnected()
        {
            if (!_ftpClient.IsConnected)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Yields null when disconnected; otherwise the full listing of remotePath, requested with
        /// FtpListOption.AllFiles.
        /// </summary>
        internal List<FtpListItem> GetAllFiles(string remotePath) => IsConnected() ? _ftpClient.GetListing(remotePath, FtpListOption.AllFiles)?.ToList() : null;

        /// <summary>
        /// Downloads the first remote entry whose name ends with fileName to the temp folder and
        /// reads its assembly version from that copy. A null remotePath means the shared remote
        /// folder. No connection, no match or any download or read failure all give an empty
        /// string.
        /// </summary>
        internal string GetVersionFileDll(string remotePath, string fileName)
        {
            if (remotePath == null) remotePath = _remotePath;

            if (IsConnected())
            {
                var file = GetAllFiles(remotePath).FirstOrDefault(it => it.Name.EndsWith(fileName));

                if (file != null)
                {
                    string fullNamePathToDownloadFile = Path.Combine(Path.GetTempPath(), file.Name);

                    try
                    {
                        _ftpClient.DownloadFile(fullNamePathToDownloadFile, file.FullName);
                        return AssemblyName.GetAssemblyName(fullNamePathToDownloadFile).Version.ToString();

                    }
                    catch (Exception)
                    {
                        return string.Empty;
                    }
                    finally
                    {
                        // Runs after both the return and the catch, so the temp copy is removed in
                        // every outcome.
                        File.Delete(fullNamePathToDownloadFile);
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Copies the stream into a temp file because GetAssemblyName takes only a path. The temp
        /// file is deleted even when reading fails, and the caller keeps the stream, which is not
        /// disposed here.
        /// </summary>
        internal static AssemblyName GetAssemblyNameFromStream(Stream stream)
        {
            var tempFile = Path.GetTempFileName();
            try
            {
                using (FileStream fileStream = File.Create(tempFile))
                {
                    stream.CopyTo(fileStream);
                }

                return AssemblyName.GetAssemblyName(tempFile);
            }
            finally
            {
                File.Delete(tempFile);
            }
        }

        internal bool DownloadAllFiles(List<string> allPath)
        {
            try
            {
                var wnd = new UpdaterProgressBar();
                var vm = new UpdaterProgressBar_ViewModel(_ftpClient, _remotePath, allPath);
                wnd.DataContext = vm;

                // Subscribed before the update starts, so the view model can close the window when
                // it raises CloseWindow.
                vm.CloseWindow += (s, e) => wnd.Close();
                wnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                wnd.Show();

                // Show is non-modal, so this returns StartUpdatePlugin's result; any exception
                // while building the window or updating gives false.
                return vm.StartUpdatePlugin();
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        FtpClient _ftpClient;
        /// <summary>
        /// Remote folder used when GetVersionFileDll receives a null path, and handed to the
        /// progress view model as the update source.
        /// </summary>
        string _remotePath = "/pelberen_common/";
    }
}
