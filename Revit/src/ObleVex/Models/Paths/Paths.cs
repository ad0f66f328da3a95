/*
 * Builds and prepares the local folders and files the plugin uses, and holds its fixed names and
 * service addresses as static properties that code in the same assembly can overwrite; the path
 * methods read them on each call, so a change affects every later path. The user profile, license
 * and log are placed under the roaming AppData add-in folder for the given Revit version, while
 * the actual-version file, the watcher folder and the certificate folder sit under local AppData
 * and are shared by all versions. Each path method creates any missing directory, and the log and
 * version methods also create an empty file. GetCertificateThumbprint relies on GetCertificatePath
 * for its folder and reads a certificate file that must already be in it.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;


namespace Revit.ObleVex.Models.Paths
{
    /// <summary>
    /// Static Class Create Paths for the plugin extension
    /// </summary>
    internal static class Paths
    {
        // plugin default constant properties 
        /// <summary>
        /// plugin name
        /// </summary>
        public static string COMMON_PLUGIN_NAME { get; internal set; } = "PelbeRen";

        /// <summary>
        /// plugin dll name
        /// </summary>
        public static string COMMON_DLL_NAME { get; internal set; } = "Revit.PelbeRen.dll";

        /// <summary>
        /// Local Path Addin Revit versions
        /// </summary>
        public static string PATH_ADD_REVIT_VERSIONS_DIRECTORY { get; internal set; } = @"Autodesk\Revit\Addins";

        /// <summary>
        /// File name Licence
        /// </summary>
        public static string LICENSE_FILE_NAME { get; internal set; } = "LicenseGF.crypt";

        /// <summary>
        /// User Profile File Name
        /// </summary>
        public static string USER_PROFILE_FILE_NAME { get; internal set; } = "UserProfile.crypt";

        /// <summary>
        /// File name Actual Version
        /// </summary>
        public static string ACTUAL_VERSION_FILE_NAME { get; internal set; } = "ActualVersion.json";

        /// <summary>
        /// Api url
        /// </summary>
        public static string BASE_URL { get; internal set; } = "https://203.0.113.10:8080/api/lisence";

        /// <summary>
        /// Private Api url
        /// </summary>
        public static string BASE_PRIVATE_URL { get; internal set; } = "https://localhost:8081/api/service";

        /// <summary>
        /// Url Manual Site
        /// </summary>
        public static string PATH_MANUAL_SITE { get; internal set; } = @"https://plugin-docs.example/info/";

        /// <summary>
        /// appdata 
        /// </summary>
        public static string PATH_APPDATA_DIRECTORY { get; internal set; } = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        /// <summary>
        /// local appdata 
        /// </summary>
        public static string PATH_APPDATA_LOCAL_DIRECTORY { get; internal set; } = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        /// <summary>
        /// programdata 
        /// </summary>
        public static string PATH_PROGRAMDATA_DIRECTORY { get; internal set; } = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        /// <summary>
        /// Create full path where user profile is stored
        /// </summary>
        /// <param name="currentRevitVersion"></param>
        /// <returns></returns>
        internal static string GetUserProfilePath(string currentRevitVersion)
        {
            // Stays empty unless the condition below holds, so callers then get an empty string
            // and not a path.
            var profilePath = string.Empty;
            if (Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) != null)
            {
                // Path is <roaming AppData>\Autodesk\Revit\Addins\<version>\PelbeRen, one folder
                // per Revit version.
                if (!Directory.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), PATH_ADD_REVIT_VERSIONS_DIRECTORY, currentRevitVersion, COMMON_PLUGIN_NAME)))
                {
                    // CreateDirectory also creates every missing parent, so a machine without the
                    // Addins tree still ends up with the full folder chain.
                    Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), PATH_ADD_REVIT_VERSIONS_DIRECTORY, currentRevitVersion, COMMON_PLUGIN_NAME));
                }
                // Only the folder is ensured here; the profile file itself is not created, so
                // readers must handle its absence.
                profilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), PATH_ADD_REVIT_VERSIONS_DIRECTORY, currentRevitVersion, COMMON_PLUGIN_NAME, USER_PROFILE_FILE_NAME);
            }
            return profilePath;
        }

        /// <summary>
        /// Create full path where user license file is stored on the local machine
        /// </summary>
        /// <param name="currentRevitVersion"></param>
        /// <returns></returns>
        internal static string GetLicensePath(string currentRevitVersion)
        {
            // The license goes in the same per-version plugin folder as the user profile, so both
            // files for one Revit version sit side by side.
            var licensePath = string.Empty;
            if (Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) != null)
            {
                if (!Directory.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), PATH_ADD_REVIT_VERSIONS_DIRECTORY, currentRevitVersion, COMMON_PLUGIN_NAME)))
                {
                    Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), PATH_ADD_REVIT_VERSIONS_DIRECTORY, currentRevitVersion, COMMON_PLUGIN_NAME));
                }
                // Like the profile path, only the name is appended and no license file is created.
                licensePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), PATH_ADD_REVIT_VERSIONS_DIRECTORY, currentRevitVersion, COMMON_PLUGIN_NAME, LICENSE_FILE_NAME);
            }
            return licensePath;
        }

        /// <summary>
        /// Create full path where log file is stored
        /// </summary>
        /// <returns></returns>
        internal static string GetPathLogFile(string currentRevitVersion)
        {
            var logFilePath = string.Empty;
            if (Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) != null)
            {
                // The log gets its own Log subfolder, e.g. for version "2024" it ends in
                // Addins\2024\PelbeRen\Log\Log.txt.
                var dirPath =Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), PATH_ADD_REVIT_VERSIONS_DIRECTORY, currentRevitVersion, COMMON_PLUGIN_NAME, "Log");
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }
                logFilePath = Path.Combine(dirPath, @"Log.txt");
                // An empty log file is created on first call so that writers can append without
                // checking whether it exists.
                if (!File.Exists(logFilePath))
                {
                    // The using block closes the new file at once, so no handle stays open to lock
                    // it against later writers.
                    using (FileStream fs = File.Create(logFilePath))
                    {
                        // fs.Name is the full path of the created file, the same location as the
                        // combined path above.
                        logFilePath = fs.Name;
                    }
                }
            }
            return logFilePath;
        }

        /// <summary>
        /// Create full path where version actual file is stored on the local machine
        /// </summary>
        /// <returns></returns>
        internal static string GetLocalActualVersionFile()
        {
            // This folder has no Revit version in it, so all installed Revit versions share one
            // actual-version file.
            var dirPathLocal = Path.Combine(PATH_APPDATA_LOCAL_DIRECTORY, COMMON_PLUGIN_NAME);
            if (!Directory.Exists(dirPathLocal))
            {
                Directory.CreateDirectory(dirPathLocal);
            }
            var actualVersionFilePath = Path.Combine(PATH_APPDATA_LOCAL_DIRECTORY, COMMON_PLUGIN_NAME, ACTUAL_VERSION_FILE_NAME);
            // When missing, the file is created with zero length, so readers must cope with an
            // empty file and not valid JSON.
            if (!File.Exists(actualVersionFilePath))
            {
                using (FileStream fs = File.Create(actualVersionFilePath))
                {
                    actualVersionFilePath = fs.Name;
                }
            }
            return actualVersionFilePath;
        }

        /// <summary>
        /// Returns the Watcher folder under the shared local plugin folder, creating it if absent;
        /// no file is created in it.
        /// </summary>
        internal static string GetWatcherPath()
        {
            var watcherPath = Path.Combine(PATH_APPDATA_LOCAL_DIRECTORY, COMMON_PLUGIN_NAME, "Watcher");
            if (!Directory.Exists(watcherPath))
            {
                Directory.CreateDirectory(watcherPath);
            }
            return watcherPath;
        }

        /// <summary>
        /// Only the Cert directory is ensured here; any certificate file inside it has to be put
        /// there beforehand.
        /// </summary>
        internal static string GetCertificatePath()
        {
            var watcherPath = Path.Combine(PATH_APPDATA_LOCAL_DIRECTORY, COMMON_PLUGIN_NAME, "Cert");
            if (!Directory.Exists(watcherPath))
            {
                Directory.CreateDirectory(watcherPath);
            }
            return watcherPath;
        }

        internal static string GetCertificateThumbprint()
        {
            var watcherPath = GetCertificatePath();
            var certFileName = @"localhost.cer";
            var filePath = Path.Combine(watcherPath, certFileName);
            // The certificate is read from localhost.cer in the Cert folder, so that file must
            // exist before this call.
            X509Certificate2 certificate = new X509Certificate2(filePath);
            // Thumbprint is the hex string of the certificate's SHA-1 hash, as X509Certificate2
            // exposes it.
            return certificate.Thumbprint;
        }

    }
}
