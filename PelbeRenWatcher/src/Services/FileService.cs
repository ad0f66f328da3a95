/*
 * Writes the versions reported by the host into ActualVersion.json, in a PelbeRen folder under the
 * user's local application data. It creates the folder if needed and replaces any earlier content.
 * Errors are shown in a message box and reported as false instead of being thrown.
 */
using PelbeRenWatcher.Models;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Windows;

namespace PelbeRenWatcher.Services
{
    internal class FileService
    {
        public FileService()
        {

        }

        /// <summary>
        /// version_common is stored as Version and version_watcher as Handler; an empty description
        /// produces an empty Description field.
        /// </summary>
        internal bool UpdateActualVersionFile(string version_common, string version_watcher, string description = "")
        {
            string directoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PelbeRen");
            string filePath = Path.Combine(directoryPath, "ActualVersion.json");

            try
            {
                var newActualVersion = new ActualVersion()
                {
                    Version = version_common,
                    Description = description,
                    Handler = version_watcher,
                };

                // Serializing before touching the disk means a serialization failure leaves the
                // old file intact.
                string actualVersion = JsonConvert.SerializeObject(newActualVersion);

                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }

                // FileMode.Create truncates an existing file; FileShare.None makes the open fail
                // if another handle already has the file open.
                using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
                using (StreamWriter writer = new StreamWriter(fs))
                {
                    writer.Write(actualVersion);
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
                return false;
            }
        }

    }
}
