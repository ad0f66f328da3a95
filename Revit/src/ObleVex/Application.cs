/*
 * Sets up the add-in when Revit starts and tears it down on exit. Startup checks the manager hook
 * and the Revit version and cancels loading if either fails. It then loads the user profiles,
 * builds the ribbon buttons, checks the licence and makes sure the watcher process is running.
 * Finally it hooks the document events and starts the global hotkey handler. Shutdown unhooks the
 * events, stops the handler, disposes the licence HTTP service and saves the profiles, including
 * any selection changed from the popup.
 */
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;

using Revit.ObleVex.Models.HotKeyModels;
using Revit.ObleVex.Models.Paths;
using Revit.ObleVex.Models.RevitVersions;
using Revit.ObleVex.Services;
using Revit.ObleVex.UiApp;

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace Revit.ObleVex
{
    internal class Application : IExternalApplication
    {
        private string _commandName = string.Empty;

        /// <summary>
        /// Created at the start of OnStartup and used again in OnShutdown to dispose its HTTP
        /// service.
        /// </summary>
        private LicensingService _licensingService;

        private const string TAB_NAME = "PelbeRen";
        private const string PANEL_NAME = "PelbeRen";

        public Result OnStartup(UIControlledApplication application)
        {
            _licensingService = new LicensingService();

            // A failed hook check is logged to the log of the host's version and stops loading
            // before the version is recorded or any ribbon item is made.
            if (!ManagerModelHook.IsValid())
            {
                Exception ex = new Exception("Manager hook is not available");
                LoggerService.SendLogMessage(new Models.LogMessage.LogMessageToFile(Paths.GetPathLogFile(application.ControlledApplication.VersionNumber)), ex);
                return Result.Cancelled;
            }

            GlobalDataApplication.CurrentRevitVersion = application.ControlledApplication.VersionNumber;

            // The version string Revit reports must be one of ActualRevitVersions.Versions.
            // Otherwise the supported list is shown, joined with commas, and the add-in does not
            // load.
            if (!ActualRevitVersions.Versions.Contains(GlobalDataApplication.CurrentRevitVersion))
            {
                var errorWindow = WindowService.CreateMessageWindow("Ошибка",
                        $"Поддерживаемые версии Revit [{string.Join(", ", ActualRevitVersions.Versions)}]");
                errorWindow.ShowDialog();

                return Result.Cancelled;
            }

            GlobalDataApplication.CurrentUserProfiles = UserProfileService.ReadUserProfiles();
            GlobalDataApplication.CurrentFlowProfile = GlobalDataApplication.CurrentUserProfiles?.SelectedProfile;

            application.CreateRibbonTab(TAB_NAME);

            // Reuses a panel of this name if the tab already has one, so the buttons are not split
            // over two panels.
            RibbonPanel ribbonPanel = UIAppPanels.CreatePanel(application, TAB_NAME, PANEL_NAME);

            // Full type name of the command class each button runs, looked up in this assembly.
            // The field is overwritten for each button because the value is copied into the button
            // data when it is built.
            _commandName = "Revit.ObleVex.Commands.TabCommands.ActivationKey.ActivationKeyCommand";
            var activationKeyButtonData = new UIAppButtonData("ActivationKey",
                "Активация\nключа",
                Assembly.GetExecutingAssembly().Location,
                _commandName);
            activationKeyButtonData.CreateLargeImage("pack://application:,,,/Revit.ObleVex;component/Images/UiAppIcons/activation_32x32.ico");
            activationKeyButtonData.CreateSmallImage("pack://application:,,,/Revit.ObleVex;component/Images/UiAppIcons/activation_16x16.ico");
            var activationUIAppButton = new UIAppButton(ribbonPanel, activationKeyButtonData);

            _commandName = "Revit.ObleVex.Commands.TabCommands.Settings.SettingCommand";
            var settingButtonData = new UIAppButtonData("Setting",
                "Настройки",
                Assembly.GetExecutingAssembly().Location,
                _commandName);
            settingButtonData.CreateLargeImage("pack://application:,,,/Revit.ObleVex;component/Images/UiAppIcons/setting_32x32.ico");
            settingButtonData.CreateSmallImage("pack://application:,,,/Revit.ObleVex;component/Images/UiAppIcons/setting_16x16.ico");
            var settingUIAppButton = new UIAppButton(ribbonPanel, settingButtonData);

            _commandName = "Revit.ObleVex.Commands.TabCommands.Manual.ManualCommand";
            var manualButtonData = new UIAppButtonData("ManualPelbeRen",
                "Справка",
                Assembly.GetExecutingAssembly().Location,
                _commandName);
            manualButtonData.CreateLargeImage("pack://application:,,,/Revit.ObleVex;component/Images/UiAppIcons/manual_32x32.ico");
            manualButtonData.CreateSmallImage("pack://application:,,,/Revit.ObleVex;component/Images/UiAppIcons/manual_16x16.ico");
            var manualUIAppButton = new UIAppButton(ribbonPanel, manualButtonData);

            // Result blocks startup until the licence check returns. Only an HTTP 400 answer locks
            // the add-in; every other status leaves IsLocked unchanged.
            if (_licensingService.CheckAccessLicense().Result == System.Net.HttpStatusCode.BadRequest)
            {
                GlobalDataApplication.IsLocked = true;
            }

            // Защита от запуска плагина без лицензии
            if (!GlobalDataApplication.IsLocked)
            {
                _licensingService.CheckUpdateWatcher();
            }

            // Слежка за процессом и проверка обновления
            string processName = "PelbeRenWatcher";
            // The watcher is found by process name alone, so any running process with that name
            // counts as running.
            string pathToExe = Path.Combine(Paths.GetWatcherPath(), $"{processName}.exe");
            var isProcessRunning = Process.GetProcessesByName(processName).Any();

            if (!isProcessRunning)
            {
                try
                {
                    // Запускаем новый экземпляр
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = pathToExe,
                        UseShellExecute = true
                    });
                }
                catch (Exception ex)
                {
                    LoggerService.SendLogMessage(new Models.LogMessage.LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                }
            }
            else
            {
                // Защита от запуска плагина без лицензии
                if (!GlobalDataApplication.IsLocked)
                {
                    // The plugin version is checked only when the watcher was already running, and
                    // only when the add-in is unlocked.
                    _licensingService.CheckActualVersionPlugin();
                }
            }

            // The open-document count goes up on open and create and down on close; the popup
            // reads it to enable the assist button.
            application.ControlledApplication.DocumentOpened += ControlledApplication_DocumentOpened;
            application.ControlledApplication.DocumentCreated += ControlledApplication_DocumentCreated;
            application.ControlledApplication.DocumentClosed += ControlledApplication_DocumentClosed;

            // Keys come from the profiles loaded above, so the hotkey matches the stored settings
            // when Revit starts; Stop in OnShutdown ends it.
            GlobalDataApplication.GlobalHotkeyHandler = new HotkeyHandler(HotKeyAction.GetPelbeRen);
            GlobalDataApplication.GlobalHotkeyHandler.SetKeys(GlobalDataApplication.CurrentUserProfiles);
            GlobalDataApplication.GlobalHotkeyHandler.Start();

            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            application.ControlledApplication.DocumentOpened -= ControlledApplication_DocumentOpened;
            application.ControlledApplication.DocumentCreated -= ControlledApplication_DocumentCreated;
            application.ControlledApplication.DocumentClosed -= ControlledApplication_DocumentClosed;

            GlobalDataApplication.GlobalHotkeyHandler.Stop();

            // The null-conditional skips disposal when the licensing service holds no HTTP
            // service.
            _licensingService.HttpService?.DisposeHttpServise();
            // Saves the shared profiles last, after the handler has stopped, so the popup's
            // profile choice is kept.
            UserProfileService.WriteUserProfiles(GlobalDataApplication.CurrentUserProfiles);

            return Result.Succeeded;
        }

        private void ControlledApplication_DocumentClosed(object sender, DocumentClosedEventArgs e)
        {
            GlobalDataApplication.CountOpenedDocuments--;
        }

        private void ControlledApplication_DocumentCreated(object sender, DocumentCreatedEventArgs e)
        {
            SetGlobalUIApplication(sender);
            GlobalDataApplication.CountOpenedDocuments++;
        }

        private void ControlledApplication_DocumentOpened(object sender, DocumentOpenedEventArgs e)
        {
            SetGlobalUIApplication(sender);
            GlobalDataApplication.CountOpenedDocuments++;
        }

        /// <summary>
        /// Document events send the Revit Application object; it is wrapped in a new UIApplication
        /// and registered with RevitContext. Any other sender changes nothing.
        /// </summary>
        private void SetGlobalUIApplication(object sender)
        {
            if (sender is Autodesk.Revit.ApplicationServices.Application app)
            {
                GlobalDataApplication.UIApplication = new UIApplication(app);
                RevitContext.RegisterUIApplication(GlobalDataApplication.UIApplication);
            }
        }
    }
}
