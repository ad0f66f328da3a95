/*
 * Decides whether the helper executable needs updating. GetCurrentVersion reads the assembly
 * version of the installed executable. GetActualVersion reads the listed version from the same
 * local version file the plugin check uses. Update hands the download to HostService.
 */
using Newtonsoft.Json;
using PelbeRenWatcher.Models;
using Revit.ObleVex.Models.Licensing;
using Revit.ObleVex.Models.LogMessage;
using Revit.ObleVex.Models.Paths;
using System;
using System.IO;
using System.Reflection;

namespace Revit.ObleVex.Services
{
    internal class WatcherService
    {
        /// <summary>
        /// Получение актуального номера версии PelbeRenWatcher.exe из локального информационного файла
        /// </summary>
        /// <returns>АКтуальная версия сборки</returns>
        internal string GetActualVersion()
        {
            string pathActualVersionFile = Paths.GetLocalActualVersionFile();

            // Returns an empty string when the file is missing or cannot be parsed; only read and
            // parse errors are logged.
            if (pathActualVersionFile != null && File.Exists(pathActualVersionFile))
            {
                try
                {
                    var actualVersionAsString = File.ReadAllText(pathActualVersionFile);
                    var actualVersionPlugin = JsonConvert.DeserializeObject<ActualVersion>(actualVersionAsString);

                    // Only the Handler field (the watcher's version) of the file is used; VersionService reads the
                    // plugin's own version from the same file.
                    return actualVersionPlugin.Handler;
                }
                catch (Exception ex)
                {
                    LoggerService.SendLogMessage(new LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Получение текущей версии сборки PelbeRenWatcher.exe
        /// </summary>
        /// <returns>Версия сборки</returns>
        internal string GetCurrentVersion()
        {
            string watcherExeName = "PelbeRenWatcher.exe";

            try
            {
                // Путь до каталога утилиты Watcher
                var watcherDirectory = Paths.GetWatcherPath();
                // GetAssemblyName throws if the file is missing or is not a .NET assembly. Either
                // way the error is logged and an empty string is returned, which the update check
                // treats as older than any listed version.
                return AssemblyName.GetAssemblyName(Path.Combine(watcherDirectory, watcherExeName)).Version.ToString();
            }
            catch (Exception ex)
            {
                LoggerService.SendLogMessage(new LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                return string.Empty;
            }
        }

        internal void Update()
        {
            HostService hostService = new HostService();
            hostService.Downloads();
        }
    }
}
