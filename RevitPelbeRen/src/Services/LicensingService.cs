/*
 * Manages the add-in's licence: an encrypted local file holds the customer record, and the HTTP
 * service sends it to the licence server for registration, activation and checks.
 * CheckAccessLicense reads that file, asks the server, and turns every outcome into OK or
 * BadRequest, showing a modal message for each failure. ActivationLicense writes a new record to
 * the file before sending it when no record is given. Two version checks compare the current and
 * available versions of the plug-in and of its watcher; the plug-in update needs two
 * confirmations, while the watcher is updated directly.
 */
using Newtonsoft.Json;
using Revit.PelbeRen.Helpers;
using Revit.PelbeRen.Models;
using Revit.PelbeRen.Models.Licensing;
using Revit.PelbeRen.Models.LogMessage;
using Revit.PelbeRen.Models.Windows;
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using static System.Net.Mime.MediaTypeNames;

namespace Revit.PelbeRen.Services
{
    internal class LicensingService
    {
        public HttpService HttpService { get; private set; }
        public LicensingService()
        {
            this.HttpService = new HttpService();
        }

        /// <summary>
        /// Чтение данных лицензии из файла
        /// </summary>
        /// <param name="currentRevitVersion"></param>
        /// <returns></returns>
        internal CustomerDto ReadFromFileCustomerDto(string currentRevitVersion)
        {
            CustomerDto customer = null;

            // The result is null when the file is missing, when decrypting or parsing throws, or
            // when the JSON itself is null; a record that loads always has non-null Email and
            // Password.
            if (System.IO.File.Exists(Paths.GetLicensePath(currentRevitVersion)))
            {
                try
                {
                    customer = JsonConvert.DeserializeObject<CustomerDto>(CryptographService.ReadDecryptFile(Paths.GetLicensePath(currentRevitVersion)));

                    if (customer != null)
                    {
                        if (customer.Email == null) customer.Email = string.Empty;
                        if (customer.Password == null) customer.Password = string.Empty;
                    }
                }
                catch (Exception ex)
                {
                    // A damaged file is not logged and looks the same to callers as a missing one,
                    // so CheckAccessLicense reports it as an inactive licence.
                    return null;
                }
            }
            return customer;
        }

        /// <summary>
        /// Сохранение данных лицензии в файл
        /// </summary>
        /// <param name="custometDto"></param>
        /// <returns></returns>
        internal bool WriteToFileCustomerDto(CustomerDto custometDto)
        {
            // Any failure while serializing, finding the app-data folder or writing the encrypted
            // file yields false; nothing is logged.
            try
            {
                var tempData = JsonConvert.SerializeObject(custometDto, new JsonSerializerSettings());

                DirectoriesService directoriesService = new DirectoriesService();
                var directoriesRevitPlugin = directoriesService.GetDirectoriesPelbeRenAppData();
                var tempFileName = Paths.LICENSE_FILE_NAME;

                CryptographService.WriteEncryptFile(tempData, directoriesRevitPlugin, tempFileName);
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Проверка данных по лицензии
        /// </summary>
        /// <returns></returns>
        internal async Task<HttpStatusCode> CheckAccessLicense()
        {
            // The returned codes are local verdicts, not the server's HTTP status: OK only when
            // the parsed body has IsSuccess true, BadRequest on every other path, each of which
            // shows a modal dialog first.
            CustomerDto customerDto = ReadFromFileCustomerDto(GlobalDataApplication.CurrentRevitVersion);

            if (customerDto != null)
            {
                try
                {
                    var check_license_result = await HttpService.CheckLicense(customerDto);

                    if (check_license_result != null)
                    {
                        // The raw result is turned back into text and parsed; a body that is not
                        // valid JSON throws and ends in the catch below.
                        var check_license = JsonConvert.DeserializeObject<ResponseFromServer>(check_license_result.ToString());

                        if (check_license != null && check_license.IsSuccess)
                        {
                            return HttpStatusCode.OK;
                        }
                        else
                        {
                            // Shows the server's messages joined with commas, e.g. two messages A
                            // and B become "A, B".
                            var error_window_locked = WindowService.CreateMessageWindow("Ошибка", string.Join(", ", check_license?.Messages), -1);
                            error_window_locked.ShowDialog();

                            return HttpStatusCode.BadRequest;
                        }
                    }
                    else
                    {
                        var error_window = WindowService.CreateMessageWindow(ErrorCodesService.FailedResponseFromDB);
                        error_window.ShowDialog();

                        return HttpStatusCode.BadRequest;
                    }

                }
                catch (Exception ex)
                {
                    LoggerService.SendLogMessage(new LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);

                    var error_window = WindowService.CreateMessageWindow("Ошибка проверки лицензии", "Не удалось проверить лицензионный ключ. Проверте подключение к интернету. Вы также можете обратиться в техподдержку support@helpdesk.example", -1);
                    error_window.ShowDialog();
                    return HttpStatusCode.BadRequest;
                }
            }
            else
            {
                // Reached when ReadFromFileCustomerDto returned null, which includes a file that
                // could not be decrypted.
                var error_window = WindowService.CreateMessageWindow(ErrorCodesService.LicenseIsNotActive);
                error_window.ShowDialog();
                return HttpStatusCode.BadRequest;
            }
        }

        /// <summary>
        /// Регистрация данных по лицензии
        /// </summary>
        /// <param name="customerDto"></param>
        /// <returns></returns>
        internal async Task<ResponseFromServer> RegistrationLicense(CustomerDto customerDto)
        {
            // The request is awaited outside the try, so its exceptions reach the caller; only
            // parsing failures are logged and turned into null.
            var registration_result = await HttpService.Registration(customerDto);
            try
            {
                var regist_result = JsonConvert.DeserializeObject<ResponseFromServer>(registration_result);

                return regist_result;
            }
            catch (Exception ex)
            {
                LoggerService.SendLogMessage(new LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                return null;
            }
        }



        /// <summary>
        /// Активация лицензии
        /// </summary>
        /// <param name="customerDto"></param>
        /// <param name="userLicenseKey"></param>
        /// <returns></returns>
        internal async Task<ResponseFromServer> ActivationLicense(CustomerDto customerDto, string userLicenseKey)
        {
            try
            {
                if (customerDto != null)
                {
                    // A key that is not a GUID, e.g. "abc", makes the Guid constructor throw a
                    // FormatException; the catch logs it and returns null before the server is
                    // contacted and, for a new record, before anything is written.
                    customerDto.LicenseKey = new Guid(userLicenseKey);
                }
                else
                {
                    // Without an existing record, a new one with empty credentials is saved to the
                    // licence file before the request, so the key stays on disk whatever the
                    // server answers.
                    customerDto = new CustomerDto();
                    customerDto.Email = string.Empty;
                    customerDto.Password = string.Empty;
                    customerDto.LicenseKey = new Guid(userLicenseKey);
                    WriteToFileCustomerDto(customerDto);
                }

                var activation_result = await HttpService.Activation(customerDto);

                ResponseFromServer activation_ling_result = JsonConvert.DeserializeObject<ResponseFromServer>(activation_result);

                return activation_ling_result;
            }
            catch (Exception ex)
            {
                LoggerService.SendLogMessage(new LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                return null;
            }
        }

        /// <summary>
        /// Проверка актуальности версии плагина 
        /// </summary>
        /// <returns></returns>
        internal void CheckActualVersionPlugin()
        {
            string currentVersion = VersionService.GetCurrentVersionPluginAsString();
            // GetActualVersion is called once per tuple item; Item1 holds the version text and
            // Item2 a description.
            string actualVersion = VersionService.GetActualVersion().Item1;
            string description = VersionService.GetActualVersion().Item2;

            // Numeric comparison ranks 1.10 above 1.9; text that is no version is compared as text.
            if ((Version.TryParse(actualVersion, out Version actual) && Version.TryParse(currentVersion, out Version current)
                ? actual.CompareTo(current)
                : string.Compare(actualVersion, currentVersion, StringComparison.OrdinalIgnoreCase)) > 0)
            {
                // Reached only when the actual version ranks above the current one.
                // Version.TryParse needs at least two parts, so "2.1" against "2.0" compares
                // numerically and gives 1, while "10" against "9" fails to parse and falls back to
                // text, where "1" sorts before "9" and no update is offered.
                string startDescription = "В процессе обновления PelbeRen все активные сеансы Revit будут завершены. Убедитесь, что все файлы сохранены!";
                // Two dialogs must both be confirmed, the second opened with the flag set to true;
                // IsUpdate on each decides whether the next step runs.
                var windowStart = new UpdateMessageWindow(actualVersion, startDescription, false);
                windowStart.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                windowStart.ShowDialog();

                if (windowStart.IsUpdate)
                {
                    string finishDescription = "ВСЕ АКТИВНЫЕ СЕАНСЫ Revit БУДУТ ЗАКРЫТЫ!!!";
                    var windowFinish = new UpdateMessageWindow(actualVersion, finishDescription, true);
                    windowFinish.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    windowFinish.ShowDialog();

                    if (windowFinish.IsUpdate)
                    {
                        try
                        {
                            // The update itself is handed to the tray application by name; a
                            // failure there is logged and the method returns normally.
                            CallTrayApp.Call("UpdatePelbeRen");
                        }
                        catch (Exception ex)
                        {
                            LoggerService.SendLogMessage(new LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Проверка обновления компонента Watcher
        /// </summary>
        internal void CheckUpdateWatcher()
        {
            var version = new WatcherService();

            // Uses the same comparison as CheckActualVersionPlugin, but updates without asking and
            // without a local catch, so an exception from WatcherService reaches the caller.
            var currentVersion = version.GetCurrentVersion();
            var actualVersion = version.GetActualVersion();
            if ((Version.TryParse(actualVersion, out Version actual) && Version.TryParse(currentVersion, out Version current)
                ? actual.CompareTo(current)
                : string.Compare(actualVersion, currentVersion, StringComparison.OrdinalIgnoreCase)) > 0)
            {
                version.Update();
            }
        }
    }
}
