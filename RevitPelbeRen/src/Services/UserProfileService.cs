/*
 * Keeps user profiles as JSON in an encrypted file whose path depends on the current Revit
 * version. Writing serializes and then encrypts. Reading first seeds a missing file from an
 * embedded resource, then decrypts and deserializes. Neither path throws: any exception is sent to
 * the log file and to a window, and failure is signalled with false or null.
 */
using Newtonsoft.Json;
using Revit.PelbeRen.Models;
using Revit.PelbeRen.Models.LogMessage;
using System;
using System.IO;

namespace Revit.PelbeRen.Services
{
    internal static class UserProfileService
    {
        internal static bool WriteUserProfiles(UserProfiles userProfiles)
        {
            try
            {
                var serializedData = JsonConvert.SerializeObject(userProfiles, new JsonSerializerSettings());

                DirectoriesService service = new DirectoriesService();
                CryptographService.WriteEncryptFile(serializedData, Paths.GetUserProfilePath(GlobalDataApplication.CurrentRevitVersion));
            }
            catch (Exception ex)
            {
                // A failure is reported twice, once to the version-specific log file and once to a
                // window, before returning false.
                LoggerService.SendLogMessage(new LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                LoggerService.SendLogMessage(new LogMessageToWindow(), ex);
                return false;
            }

            return true;
        }

        internal static UserProfiles ReadUserProfiles()
        {
            UserProfiles userProfiles = new UserProfiles();
            try
            {
                if (!File.Exists(Paths.GetUserProfilePath(GlobalDataApplication.CurrentRevitVersion)))
                {
                    // On a first run the profile file comes from the bundled UserProfile.crypt, so
                    // the decrypt below has a file to read.
                    EmbeddedResourceService.CopyToFile("UserProfile.crypt", Paths.GetUserProfilePath(GlobalDataApplication.CurrentRevitVersion));
                }
                userProfiles = JsonConvert.DeserializeObject<UserProfiles>(CryptographService.ReadDecryptFile(Paths.GetUserProfilePath(GlobalDataApplication.CurrentRevitVersion)));
            }
            catch (Exception ex)
            {
                LoggerService.SendLogMessage(new LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                LoggerService.SendLogMessage(new LogMessageToWindow(), ex);
                // Callers must handle null here, as distinct from the empty default instance
                // created above.
                return null;
            }

            return userProfiles;
        }

        internal static bool UpdateUserProfiles(UserProfiles userProfiles)
        {
            // Updating is the same operation as writing: the whole collection is serialized and
            // stored again.
            return WriteUserProfiles(userProfiles);
        }
    }
}
