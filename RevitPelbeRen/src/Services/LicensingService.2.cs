/*
 * Drives the license workflow: it reads and writes the encrypted customer record for the current
 * Revit version, sends it through HttpService for check, registration and activation, and turns
 * the server's JSON replies into ResponseFromServer objects. CheckAccessLicense reports failures
 * to the user through modal message windows, while registration and activation leave that to their
 * caller and return null on failure. Caught exceptions are written to the per-version log file.
 * CheckActualVersionPlugin compares the running assembly version with the locally stored actual
 * version and, after two confirmations, asks the tray application to update.
 */
using Autodesk.Revit.DB;
using Newtonsoft.Json;
using Revit.PelbeRen.Models;
using Revit.PelbeRen.Models.Licensing;
using Revit.PelbeRen.Models.LogMessage;
using Revit.PelbeRen.Models.Windows;
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows;

namespace Revit.PelbeRen.Services
{
    internal class LicensingService
    {
        public HttpService HttpService { get; private set; }
        public LicensingService()
        {
            HttpService = new HttpService();
        }
        #region LICENSING FUNCTIONS
        /// <summary>
        /// Returns null when the license file is missing or cannot be decrypted or parsed;
        /// otherwise Email and Password are never null in the result.
        /// </summary>
        internal CustomerDto? ReadFromFileCustomerDto(string currentRevitVersion)
        {
            CustomerDto? customerDto = null;
            if (File.Exists(Paths.GetLicensePath(currentRevitVersion)))
            {
                try
                {
                    customerDto = JsonConvert.DeserializeObject<CustomerDto>(CryptographService
                        .ReadDecryptFile(Paths.GetLicensePath(currentRevitVersion)));
                    if (customerDto != null)
                    {
                        if (customerDto.Email == null) customerDto.Email = string.Empty;
                        if (customerDto.Password == null) customerDto.Password = string.Empty;
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return customerDto;
        }
        internal bool WriteToFileCustomerDto(CustomerDto custometDto)
        {
            try
            {
                DirectoriesService directoriesService = new DirectoriesService();
                var pathsDirectories = directoriesService.GetDirectoriesPelbeRenAppData();
                // Serializes with default settings and writes the encrypted file under
                // LICENSE_FILE_NAME in the app data directories; any exception yields false
                // instead of propagating.
                CryptographService.WriteEncryptFile(JsonConvert.SerializeObject(custometDto,
                    new JsonSerializerSettings()), pathsDirectories, Paths.LICENSE_FILE_NAME);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// HttpStatusCode serves as a pass or fail flag: OK only when the server reply parses with
        /// IsSuccess set, and BadRequest on every other path, each after a modal message window.
        /// </summary>
        internal async Task<HttpStatusCode> CheckAccessLicense()
        {
            CustomerDto customerDto = ReadFromFileCustomerDto(GlobalDataApplication.CurrentRevitVersion);
            if (customerDto != null)
            {
                try
                {
                    // HttpService.CheckLicense already blocks on the PUT itself, so only the
                    // reading of the body is awaited here.
                    var check_license = await HttpService.CheckLicense(customerDto);
                    if (check_license != null)
                    {
                        var response = JsonConvert.DeserializeObject<ResponseFromServer>(check_license.ToString());
                        if (response != null && response.IsSuccess)
                        {
                            return HttpStatusCode.OK;
                        }
                        else
                        {
                            // The server's messages are joined with commas into the dialog text,
                            // so two messages "a" and "b" show as "a, b".
                            Window error_window_locked = WindowService.CreateMessageWindow("Ошибка",
                                string.Join(", ", response?.Messages), -1);
                            error_window_locked.ShowDialog();
                            return HttpStatusCode.BadRequest;
                        }
                    }
                    else
                    {
                        Window error_window = WindowService.CreateMessageWindow(ErrorCodesService.FailedResponseFromDB);
                        error_window.ShowDialog();
                        return HttpStatusCode.BadRequest;
                    }
                }
                catch (Exception ex)
                {
                    // Network, TLS and parse failures land here; they are written to the log file
                    // and shown to the user as a connection error.
                    LoggerService.SendLogMessage(new LogMessageToFile(Paths
                        .GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                    Window error_window = WindowService.CreateMessageWindow("Ошибка проверки лицензии",
                        "Не удалось проверить лицензионный ключ. Проверте подключение к интернету. " +
                        "Вы также можете обратиться в техподдержку support@helpdesk.example", -1);
                    error_window.ShowDialog();
                    return HttpStatusCode.BadRequest;
                }
            }
            else
            {
                Window error_window = WindowService.CreateMessageWindow(ErrorCodesService.LicenseIsNotActive);
                error_window.ShowDialog();
                return HttpStatusCode.BadRequest;
            }
        }
        /// <summary>
        /// Exceptions from the request itself reach the caller because the await sits outside the
        /// try; only a reply that fails to parse is logged and returns null.
        /// </summary>
        internal async Task<ResponseFromServer> RegistrationLicense(CustomerDto customerDto)
        {
            var registration_result = await HttpService.Registration(customerDto);
            try
            {
                return JsonConvert.DeserializeObject<ResponseFromServer>(registration_result);
            }
            catch (Exception ex)
            {
                LoggerService.SendLogMessage(new LogMessageToFile(Paths
                      .GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                return null;
            }
        }
        internal async Task<ResponseFromServer> ActivationLicense(CustomerDto customerDto, string userLicenseKey)
        {
            try
            {
                if (customerDto != null)
                {
                    // new Guid throws FormatException on a malformed key, which the catch turns
                    // into a logged null result.
                    customerDto.LicenseKey = new Guid(userLicenseKey);
                }
                else
                {
                    // Without a stored record, a fresh one with empty credentials and the key is
                    // saved to disk before the request; an existing record is updated only in
                    // memory here.
                    customerDto = new CustomerDto();
                    customerDto.Email = string.Empty;
                    customerDto.Password = string.Empty;
                    customerDto.LicenseKey = new Guid(userLicenseKey);
                    WriteToFileCustomerDto(customerDto);
                }
                var activation_result = await HttpService.Activation(customerDto);
                return JsonConvert.DeserializeObject<ResponseFromServer>(activation_result);
            }
            catch (Exception ex)
            {
                LoggerService.SendLogMessage(new LogMessageToFile(Paths
                          .GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                return null;
            }
        }
        #endregion
        #region VERSION PLUGIN FUNCTIONS
        internal void CheckActualVersionPlugin()
        {
            string currentVersion = VersionService.GetCurrentVersionPluginAsString();
            string actualVersion = VersionService.GetActualVersion().Item1;
            string descriptionVersion = VersionService.GetActualVersion().Item2;
            int compareResult = Version.TryParse(actualVersion, out Version actual) && Version.TryParse(currentVersion, out Version current)
                ? actual.CompareTo(current)
                : string.Compare(actualVersion, currentVersion, StringComparison.OrdinalIgnoreCase);
            if (compareResult > 0)
            {
                string warningMessage = "В процессе обновления PelbeRen все активные сеансы Revit будут завершены. Убедитесь, что все файлы сохранены!";
                // The last constructor argument selects the first prompt (false) or the
                // confirmation (true); the update runs only if the user accepts both.
                UpdateMessageWindow updateWindow = new UpdateMessageWindow(actualVersion, warningMessage, false);
                updateWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                updateWindow.ShowDialog();
                if (updateWindow.IsUpdate)
                {
                    string confirmMessage = "ВСЕ АКТИВНЫЕ СЕВНСЫ Revit БУДУТ ЗАКРЫТЫ!!!";
                    UpdateMessageWindow confirmWindow = new UpdateMessageWindow(actualVersion, confirmMessage, true);
                    confirmWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    confirmWindow.ShowDialog();
                    if (confirmWindow.IsUpdate)
                    {
                        try
                        {
                            // Hands the update to the tray application; a failure here is only
                            // logged and Revit keeps running.
                            CallTrayApp.Call("UpdatePelbeRen");
                        }
                        catch (Exception ex)
                        {
                            LoggerService.SendLogMessage(new LogMessageToFile(Paths
                                .GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
