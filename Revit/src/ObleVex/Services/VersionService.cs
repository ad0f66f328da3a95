/*
 * Supplies the two sides of the plugin update check: the running assembly's version, and the
 * version and description listed in a local version file. Both are plain strings that are compared
 * elsewhere.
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
    internal class VersionService
    {
        /// <summary>
        /// Получение текущей версии сборки PelbeRen.dll как строки
        /// </summary>
        /// <returns>Версия сборки</returns>
        internal static string GetCurrentVersionPluginAsString()
        {
            var pathOfPackage = Path.Combine(Paths.PATH_PROGRAMDATA_DIRECTORY, Paths.PATH_ADD_REVIT_VERSIONS_DIRECTORY, GlobalDataApplication.CurrentRevitVersion);
            var pathOfPackageAsString = Assembly.GetExecutingAssembly().Location;
            var versionPlagin = AssemblyName.GetAssemblyName(pathOfPackageAsString).Version.ToString();

            return versionPlagin;
        }

        /// <summary>
        /// Получение актуального номера версии сборки PelbeRen.dll из локального информационного файла
        /// </summary>
        /// <returns>АКтуальная версия сборки</returns>
        internal static (string Version, string Description) GetActualVersion()
        {
            string pathActualVersionFile = Paths.GetLocalActualVersionFile();

            // A missing path or file, unreadable JSON or a null parse result all give two empty
            // strings. Only the exception cases are logged.
            if (pathActualVersionFile != null && File.Exists(pathActualVersionFile))
            {
                try
                {
                    var actualVersionAsString = File.ReadAllText(pathActualVersionFile);
                    var actualVersionPlugin = JsonConvert.DeserializeObject<ActualVersion>(actualVersionAsString);

                    // Version and Description come from the same parsed file; either may be null
                    // if its JSON field is absent.
                    return (actualVersionPlugin.Version, actualVersionPlugin.Description);
                }
                catch (Exception ex)
                {
                    LoggerService.SendLogMessage(new LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                    return (string.Empty, string.Empty);
                }
            }
            else
            {
                return (string.Empty, string.Empty);
            }
        }
    }
}
