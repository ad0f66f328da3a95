/*
 * Reports two plugin versions: the one built into the running assembly, and the one named in a
 * local actual-version JSON file, together with its description. Reading that file does not throw.
 * A null path, a missing file or a failed read each yield a pair of empty strings, and only the
 * failed read is logged.
 */
using Newtonsoft.Json;
using Revit.PelbeRen.Models;
using Revit.PelbeRen.Models.Extensions;
using Revit.PelbeRen.Models.Licensing;
using Revit.PelbeRen.Models.LogMessage;
using System;
using System.IO;
using System.Reflection;
using System.Security.Policy;

namespace Revit.PelbeRen.Services
{
    internal class VersionService
    {
        internal static string GetCurrentVersionPluginAsString()
        {

            string pluginApplicationPath = System.IO.Path.Combine(
                Paths.PATH_PROGRAMDATA_DIRECTORY,
                Paths.PATH_ADD_REVIT_VERSIONS_DIRECTORY,
                GlobalDataApplication.CurrentRevitVersion);
            // Reads the version from the metadata of the executing assembly's file; ToString gives
            // all four parts, such as 1.2.0.0.
            var version = AssemblyName.GetAssemblyName(Assembly.GetExecutingAssembly().Location).Version.ToString();

            return version;
        }

        internal static (string, string) GetActualVersion()
        {
            var actualVersionPathLocal = Paths.GetLocalActualVersionFile();
            if (actualVersionPathLocal != null && File.Exists(actualVersionPathLocal))
            {
                try
                {
                    var data = JsonConvert.DeserializeObject<ActualVersion>(File.ReadAllText(actualVersionPathLocal));
                    // The tuple order is version first, then description.
                    return (data.Version, data.Description);
                }
                catch (Exception ex)
                {
                    LoggerService.SendLogMessage(new LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                    return (string.Empty, string.Empty);
                }

            }
            return (string.Empty, string.Empty);
        }
    }
}
