/*
 * Reads two versions of the watcher executable: the expected one from the Watcher entry of the
 * local actual-version file, and the installed one from PelbeRenWatcher.exe in the watcher
 * directory. Both readers return an empty string instead of throwing when the data cannot be read.
 * Update hands the download work to HostService.
 */
using Newtonsoft.Json;
using Revit.PelbeRen.Models;
using Revit.PelbeRen.Models.Extensions;
using Revit.PelbeRen.Models.Licensing;
using Revit.PelbeRen.Models.LogMessage;
using System;
using System.IO;
using System.Reflection;

namespace Revit.PelbeRen.Services
{
    internal class WatcherService
    {
        internal string GetActualVersion()
        {
            var actualVersionPathLocal = Paths.GetLocalActualVersionFile();

            if (actualVersionPathLocal != null && File.Exists(actualVersionPathLocal))
            {
                try
                {
                    var data = JsonConvert.DeserializeObject<ActualVersion>(File.ReadAllText(actualVersionPathLocal));
                    // Same file that VersionService.GetActualVersion reads, but only its Watcher
                    // field is used here.
                    return data.Watcher;
                }
                catch (Exception ex)
                {
                    LoggerService.SendLogMessage(new LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                    return string.Empty;
                }
            }
            return string.Empty;
        }

        internal string GetCurrentVersion()
        {
            var fileName = "PelbeRenWatcher.exe";

            try
            {
                var pluginDirectory = Paths.GetWatcherPath();
                // GetAssemblyName reads version metadata without loading the executable; a missing
                // or non-.NET file throws and ends in the catch below.
                var assemblyName = AssemblyName.GetAssemblyName(System.IO.Path.Combine(pluginDirectory, fileName));

                var version = assemblyName.Version;

                return version.ToString();
            }
            catch (Exception ex)
            {
                LoggerService.SendLogMessage(new LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                return string.Empty;
            }

        }


        /// <summary>
        /// Starts the downloads without comparing any versions itself.
        /// </summary>
        internal void Update()
        {
            var ftpClient = new HostService();
            ftpClient.Downloads();
        }
    }
}
