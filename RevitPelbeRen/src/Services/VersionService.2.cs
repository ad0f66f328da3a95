/*
 * Supplies the two version strings that the update check compares: the running plugin's assembly
 * version, and the actual version with its description from a local JSON file.
 */
using Autodesk.Revit.Creation;
using Newtonsoft.Json;
using Revit.PelbeRen.Common;
using Revit.PelbeRen.Helpers;
using Revit.PelbeRen.Models;
using Revit.PelbeRen.Models.Licensing;
using Revit.PelbeRen.Models.LogMessage;
using Revit.PelbeRen.Models.Windows;
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using static Revit.PelbeRen.Models.Paths;

namespace Revit.PelbeRen.Services
{
    internal class VersionService
    {
        internal static string GetCurrentVersionPluginAsString()
        {
            string pathFolderPluginDirectory = Path.Combine(Paths.PATH_PROGRAMDATA_DIRECTORY, PATH_ADD_REVIT_VERSIONS_DIRECTORY, GlobalDataApplication.CurrentRevitVersion);
            // Reads the version from the assembly file on disk, giving a four-part form such as
            // 1.2.0.0.
            var assemblyName = AssemblyName.GetAssemblyName(Assembly.GetExecutingAssembly().Location);
            string? version = assemblyName.Version.ToString();
            return version;
        }
        /// <summary>
        /// Returns an empty pair when the path is null, the file is missing or its JSON fails to
        /// parse; only the parse failure is logged.
        /// </summary>
        internal static (string, string) GetActualVersion()
        {
            string? pathVersionFile = Paths.GetLocalActualVersionFile();
            if (pathVersionFile != null && File.Exists(pathVersionFile))
            {
                try
                {
                    var serverActualVersion = JsonConvert.DeserializeObject<ActualVersion>(File.ReadAllText(pathVersionFile));
                    // Item1 is the version and Item2 is the description.
                    return (serverActualVersion.Version, serverActualVersion.Description);
                }
                catch (Exception ex)
                {
                    LoggerService.SendLogMessage(new LogMessageToFile(Paths
                          .GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                    return (string.Empty, string.Empty);
                }
            }
            return (string.Empty, string.Empty);
        }
    }
}
