/*
 * Stores the user profiles as encrypted JSON in a per-Revit-version file. Reading first seeds a
 * missing file from the embedded UserProfile.crypt resource, then decrypts and deserializes it.
 * Both directions log any exception to the log file and to a window and report failure, with false
 * on write and null on read. UpdateUserProfiles is the same as a write and replaces the whole
 * file.
 */
using Newtonsoft.Json;
using Revit.PelbeRen.Models;
using Revit.PelbeRen.Models.LogMessage;
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Revit.PelbeRen.Services
{
    internal static class UserProfileService
    {
        internal static bool WriteUserProfiles(UserProfiles userProfiles)
        {
            try
            {
                var userProfileSettinns = new JsonSerializerSettings();
                var stringJsonContent = JsonConvert.SerializeObject(userProfiles, userProfileSettinns);
                DirectoriesService directoriesService = new DirectoriesService();
                CryptographService.WriteEncryptFile(stringJsonContent, Paths
                    .GetUserProfilePath(GlobalDataApplication.CurrentRevitVersion));
            }
            catch (Exception ex)
            {
                // The error goes to both the log file and a window, so the user sees why saving
                // failed.
                LoggerService.SendLogMessage(new LogMessageToFile(Paths
                          .GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                LoggerService.SendLogMessage(new LogMessageToWindow(), ex);
                return false;
            }
            return true;
        }
        internal static UserProfiles ReadUserProfiles()
        {
            UserProfiles? profiles = new UserProfiles();
            try
            {
                if (!File.Exists(Paths.GetUserProfilePath(GlobalDataApplication.CurrentRevitVersion)))
                {
                    // Copies the embedded default so that a first run starts from the shipped
                    // profiles instead of failing.
                    EmbeddedResourceService.CopyToFile("UserProfile.crypt", Paths
                        .GetUserProfilePath(GlobalDataApplication.CurrentRevitVersion));
                }
                profiles = JsonConvert.DeserializeObject<UserProfiles?>(CryptographService
                    .ReadDecryptFile(Paths.GetUserProfilePath(GlobalDataApplication.CurrentRevitVersion)));
            }
            catch (Exception ex)
            {
                LoggerService.SendLogMessage(new LogMessageToFile(Paths
                          .GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                LoggerService.SendLogMessage(new LogMessageToWindow(), ex);
                return null;
            }
            return profiles;
        }
        internal static bool UpdateUserProfiles(UserProfiles userProfiles)
        {
            return WriteUserProfiles(userProfiles);
        }
    }
}
