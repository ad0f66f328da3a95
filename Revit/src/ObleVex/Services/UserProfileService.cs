/*
 * Loads and saves the user profiles as encrypted JSON in a file chosen per Revit version. On first
 * read the file is seeded from an embedded default. Saving always converts icon paths to the
 * current theme first. Failures are logged both to the log file and in a window.
 */
using Newtonsoft.Json;
using Revit.ObleVex.Models.LogMessage;
using Revit.ObleVex.Models.Paths;
using Revit.ObleVex.Models.UserProfileModels;
using System;
using System.IO;

namespace Revit.ObleVex.Services
{
    internal class UserProfileService
    {
        internal static bool WriteUserProfiles(UserProfiles userProfiles)
        {
            // Icon paths are rewritten in the passed object before serialising, so the caller's
            // instance changes too. The result of this theme pass is not checked.
            ThemeService.SetThemeStyleForIcons(userProfiles);

            try
            {
                // Сонвертирует объект UserProfile в строку формата JSON.
                var outputString = JsonConvert.SerializeObject(userProfiles, new JsonSerializerSettings() { });

                // Выполняет шифрование файла
                DirectoriesService directoriesService = new DirectoriesService();
                CryptographService.WriteEncryptFile(outputString, Paths.GetUserProfilePath(GlobalDataApplication.CurrentRevitVersion));
            }
            catch (Exception ex)
            {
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
                // On first use, the encrypted default profile set shipped as an embedded resource
                // is copied into place, so the read always has a file to decrypt.
                if (!File.Exists(Paths.GetUserProfilePath(GlobalDataApplication.CurrentRevitVersion)))
                {
                    EmbededResourceService.CopyToFile("UserProfile.crypt", Paths.GetUserProfilePath(GlobalDataApplication.CurrentRevitVersion));
                }

                // Расшифровывает файл и получает JSON
                string file = CryptographService.ReadDecryptFile(Paths.GetUserProfilePath(GlobalDataApplication.CurrentRevitVersion));

                // Конвертирует отформатированный файл в объект UserProfiles.
                userProfiles = JsonConvert.DeserializeObject<UserProfiles>(file);
            }
            catch (Exception ex)
            {
                LoggerService.SendLogMessage(new LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                LoggerService.SendLogMessage(new LogMessageToWindow(), ex);
                // Callers get null on any failure, which differs from an empty UserProfiles
                // object.
                return null;
            }
            return userProfiles;
        }

        internal static bool UpdateUserProfiles(UserProfiles userProfiles)
        {
            return WriteUserProfiles(userProfiles);
        }
    }
}
