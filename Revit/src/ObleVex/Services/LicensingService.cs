/*
 * Reads and writes the encrypted licence record, checks it with the server, and registers or
 * activates a key. Failures are reported through modal message windows and the per-version log
 * file. ReadFromFileCustomerDto feeds CheckAccessLicense, while ActivationLicense builds or
 * updates the record before sending it through the shared HttpService. Server answers arrive as
 * JSON text and are parsed into ResponseFromServer. The two update checks compare the running
 * plugin and the helper executable against versions from a local version file, then hand off to
 * other services.
 */
using Newtonsoft.Json;
using Revit.ObleVex.Models.Errores;
using Revit.ObleVex.Models.LogMessage;
using Revit.ObleVex.Models.Licensing;
using Revit.ObleVex.Models.Paths;
using System;
using System.Net;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Web;
using System.Threading.Tasks;
using Revit.ObleVex.Models;
using System.Windows.Markup;
using System.Security.Policy;
using System.Windows.Interop;
using WinForms = System.Windows.Forms;
using Revit.ObleVex.Models.Windows;


namespace Revit.ObleVex.Services
{
    /// <summary>
    /// Осуществляет проверку лицензионного ключа
    /// </summary>
    internal class LicensingService
    {
        /// <summary>
        /// Created once in the constructor and reused for every check, registration and activation
        /// request.
        /// </summary>
        public HttpService HttpService { get; private set; }

        public LicensingService()
        {
            HttpService = new HttpService();
        }

        /// <summary>
        /// Получение данных о лицензионном ключе из .json файла
        /// </summary>
        internal CustomerDto ReadFromFileCustomerDto(string currentRevitVersion)
        {
            // Stays null when there is no licence file for this Revit version, so a missing file
            // and a failed decrypt or parse both reach the caller as null.
            CustomerDto customerDto = null;

            if (File.Exists(Paths.GetLicensePath(currentRevitVersion)))
            {
                try
                {
                    // Чтение лицензии из файла
                    customerDto = JsonConvert.DeserializeObject<CustomerDto>(CryptographService.ReadDecryptFile(Paths.GetLicensePath(currentRevitVersion)));

                    if (customerDto != null)
                    {
                        // Missing credentials become empty strings, the same values
                        // ActivationLicense gives a record it creates from scratch.
                        if (customerDto.Email == null)
                            customerDto.Email = string.Empty;

                        if (customerDto.Password == null)
                            customerDto.Password = string.Empty;
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            }

            return customerDto;
        }

        /// <summary>
        /// Serialises the record and writes it encrypted under the licence file name into the
        /// application-data directories. Any exception, including one from the directory lookup,
        /// gives false instead of propagating.
        /// </summary>
        internal bool WriteToFileCustomerDto(CustomerDto custometDto)
        {
            try
            {
                DirectoriesService directoriesService = new DirectoriesService();
                var directories = directoriesService.GetDirectoriesPelbeRenAppData();

                // Запись данных в файл ======================================================
                CryptographService.WriteEncryptFile(JsonConvert.SerializeObject(custometDto, new JsonSerializerSettings() { }), directories, Paths.LICENSE_FILE_NAME);
                // ============================================================================================================

                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Проверяет лицензионный ключ
        /// </summary>
        internal async Task<HttpStatusCode> CheckAccessLicense()
        {
            // Получение актуальнных данных из файла
            CustomerDto customerDto = ReadFromFileCustomerDto(GlobalDataApplication.CurrentRevitVersion);

            // Если файл не пустой
            if (customerDto != null)
            {
                // Every failure path shows its own modal window before returning, so callers only
                // branch on OK versus BadRequest. The value is chosen here and is not the HTTP
                // status the server actually sent.
                try
                {
                    // Отправляем запрос на сервер с целью проверки доступа тользователя к Revit плагину  
                    string check_license = await HttpService.CheckLicense(customerDto);

                    // Если ответ получен
                    if (check_license != null)
                    {
                        // Преобразование полученных данных из формата JSON 
                        ResponseFromServer response = JsonConvert.DeserializeObject<ResponseFromServer>(check_license.ToString());

                        // Если запрос успешный
                        if (response != null && response.IsSuccess)
                        {
                            return HttpStatusCode.OK;
                        }
                        else
                        {
                            // A parsed reply with IsSuccess false shows the server's messages
                            // joined by commas, e.g. ["Key expired", "Limit reached"] becomes "Key
                            // expired, Limit reached".
                            var error_window_locked = WindowService.CreateMessageWindow("Ошибка", string.Join(", ", response?.Messages), -1);
                            error_window_locked.ShowDialog();
                            return HttpStatusCode.BadRequest;
                        }
                    }
                    else
                    {
                        // Иначе доступ закрыт
                        Window error_window = WindowService.CreateMessageWindow(ErrorCodesService.FailedResponseFromDB);
                        // A null body from CheckLicense counts as no answer from the server and is
                        // reported with the FailedResponseFromDB code.
                        error_window.ShowDialog();
                        return HttpStatusCode.BadRequest;
                    }
                }
                catch (Exception ex)
                {
                    // Network and parsing exceptions are logged to the per-version log file, then
                    // reported with a generic connection message.
                    LoggerService.SendLogMessage(new LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                    var error_window = WindowService.CreateMessageWindow("Ошибка проверки лицензии", "Не удалось проверить лицензионный ключ. Проверте подключение к интернету. Вы также можете обратиться в техподдержку support@plugin-support.example", -1);
                    error_window.ShowDialog();
                    return HttpStatusCode.BadRequest;
                }
            }
            else
            {
                // Without a readable licence file no request is sent at all, and the user is told
                // the licence is not active.
                Window error_window = WindowService.CreateMessageWindow(ErrorCodesService.LicenseIsNotActive);
                error_window.ShowDialog();
                return HttpStatusCode.BadRequest;
            }
        }

        /// <summary>
        /// The request is awaited outside the try, so an exception from HttpService.Registration
        /// reaches the caller. Only a JSON parse failure is logged and turned into null.
        /// </summary>
        internal async Task<ResponseFromServer> RegistrationLicense(CustomerDto customerDto)
        {
            // Получение данных о лицензии пользователя
            string registration_result = await HttpService.Registration(customerDto);

            try
            {
                // Преобразование полученных данных из JSON 
                ResponseFromServer registrationResult = JsonConvert.DeserializeObject<ResponseFromServer>(registration_result);

                return registrationResult;
            }
            catch (Exception ex)
            {
                LoggerService.SendLogMessage(new LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                return null;
            }
        }

        /// <summary>
        /// Обработка запроса на активацию лицензионного ключа пользоаптеля
        /// </summary>
        internal async Task<ResponseFromServer> ActivationLicense(CustomerDto customerDto, string userLicenseKey)
        {
            // A key that is not a valid GUID makes the Guid constructor throw. The outer catch
            // logs it and returns null before any request is sent.
            try
            {
                // A record passed in only has its key replaced in memory; this method does not
                // write it back to the file.
                if (customerDto != null)
                {
                    // Если customerDto был получен из файла, то переписывается только лицензионный ключ
                    customerDto.LicenseKey = new Guid(userLicenseKey);
                }
                else
                {
                    // Если customerDto равен null, то создаётся новый объект
                    customerDto = new CustomerDto();
                    // A new record starts with empty credentials and is written to disk before the
                    // server call. The bool from WriteToFileCustomerDto is not checked, so a
                    // failed write does not stop activation.
                    customerDto.Email = string.Empty;
                    customerDto.Password = string.Empty;
                    customerDto.LicenseKey = new Guid(userLicenseKey);

                    // Запись в файл
                    WriteToFileCustomerDto(customerDto);
                }

                // Проверка данных на сервере
                string activation_result = await HttpService.Activation(customerDto);

                // The inner catch handles JSON parse failures and the outer one everything else,
                // including HttpService.Activation throwing. Both log and return null, so callers
                // cannot tell them apart.
                try
                {
                    // Получение данных о лицензии пользователя
                    ResponseFromServer activationResult = JsonConvert.DeserializeObject<ResponseFromServer>(activation_result);

                    return activationResult;
                }
                catch (Exception ex)
                {
                    LoggerService.SendLogMessage(new LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                    return null;
                }
            }
            catch (Exception ex)
            {
                LoggerService.SendLogMessage(new LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                return null;
            }
        }

        /// <summary>
        /// Проверка актуальной версии в контексте обновления пакетов PelbeRen
        /// </summary>
        internal void CheckActualVersionPlugin()
        {
            string currentVersionPlagin = VersionService.GetCurrentVersionPluginAsString();
            string actualVersion = VersionService.GetActualVersion().Version;
            string description = VersionService.GetActualVersion().Description;

            if (CompareVersions(actualVersion, currentVersionPlagin) > 0)
            {
                string update_message_first = "В процессе обновления PelbeRen все активные сеансы Revit будут завершены. Убедитесь, что все файлы сохранены!";

                // The update needs two confirmations: this window, then a second warning window
                // with isHighVersion set. The update starts only if both end with IsUpdate true.
                UpdateMessageWindow win = new UpdateMessageWindow(actualVersion, update_message_first)
                {
                    WindowStartupLocation = WindowStartupLocation.CenterScreen
                };
                win.ShowDialog();

                if (win.IsUpdate)
                {
                    string update_message_second = "ВСЕ АКТИВНЫЕ СЕАНСЫ Revit БУДУТ ЗАКРЫТЫ!!!";

                    UpdateMessageWindow win_two = new UpdateMessageWindow(actualVersion, update_message_second, isHighVersion: true)
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterScreen
                    };
                    win_two.ShowDialog();

                    if (win_two.IsUpdate)
                    {
                        try
                        {
                            // If CallTrayApp.Call throws, the error is only logged and the user
                            // gets no message.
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
        /// Проверка актуальной версии  утилиты Watcher, обновлени при необходимости
        /// </summary>
        internal void CheckUpdateWatcher()
        {
            // Uses the same comparison as the plugin check, but asks for no confirmation. A
            // missing or unreadable helper executable gives an empty current version, so any
            // non-empty listed version triggers Update.
            WatcherService watcherService = new WatcherService();
            string currentVersionWatcher = watcherService.GetCurrentVersion();
            string actualVersionWatcher = watcherService.GetActualVersion();


            if (CompareVersions(actualVersionWatcher, currentVersionWatcher) > 0 )
            {
                watcherService.Update();
            }
        }

        /// <summary>
        /// Numeric comparison ranks 1.10 above 1.9. If either string is not a version, the
        /// comparison falls back to ordinal text order.
        /// </summary>
        internal static int CompareVersions(string actualVersion, string currentVersion)
        {
            return Version.TryParse(actualVersion, out Version actual) && Version.TryParse(currentVersion, out Version current)
                ? actual.CompareTo(current)
                : string.Compare(actualVersion, currentVersion, StringComparison.OrdinalIgnoreCase);
        }
    }
}
