/*
 * Registers the plugin with Revit at startup. It checks Manager.IsValid() and the running Revit
 * version, then builds one tab with one panel and three command buttons. It asks the licensing
 * service whether access is allowed, starts or queries the PelbeRenWatcher process, subscribes to
 * document events and starts the global hotkey handler. Most results go into the static
 * GlobalDataApplication, which the document-event handlers keep updated with the current
 * UIApplication and an open-document count. OnShutdown undoes the subscriptions and reads the
 * globals OnStartup filled to stop the hotkey handler and save the user profiles.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;

using Revit.PelbeRen.License;
using Revit.PelbeRen.Models;
using Revit.PelbeRen.Models.HotKeyModels;
using Revit.PelbeRen.Models.LogMessage;
using Revit.PelbeRen.Services;
using Revit.PelbeRen.UiApp;

namespace Revit.PelbeRen
{
    #region Plugin - Initialize plugin
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    internal class Application : IExternalApplication
    {
        #region Fields
        /// <summary>
        /// The tab and the panel use the same text; CreatePanel looks the panel up by this name on
        /// this tab before creating one.
        /// </summary>
        private const string TAB_NAME = "PelbeRen";
        private const string PANEL_NAME = "PelbeRen";
        /// <summary>
        /// Created first in OnStartup and kept for OnShutdown, which disposes its HTTP service if
        /// it has one.
        /// </summary>
        private LicensingService _licensingService;
        #endregion

        #region Methods override
        /// <summary>
        /// Запускает плагин и инициализирует его внутри Revit
        /// </summary>
        /// <param name="application"></param>
        /// <returns></returns>
        public Result OnStartup(UIControlledApplication application)
        {
            _licensingService = new LicensingService();


            // A false result stops startup before any ribbon element, event handler or hotkey
            // exists; the exception is built only so the logger has something to write and is
            // never thrown.
            var resHash = Manager.IsValid();
            if (!resHash) 
            {
                var exception = new Exception("Manager hook is not available");
                LoggerService.SendLogMessage(new LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), exception);
                return Result.Failed;
            }
            // Stored before the version check so that check and later calls such as the log path
            // use the running Revit's version string.
            GlobalDataApplication.CurrentRevitVersion = application.ControlledApplication.VersionNumber;
            

            // An unsupported version shows a modal message listing every supported version and
            // fails startup with no ribbon created.
            if (!RevitVersions.ActualRevitVersions.Versions.Contains(GlobalDataApplication.CurrentRevitVersion)) 
            {
                var windowMessage = WindowService.CreateMessageWindow("Ошибка", $"Поддерживаемые версии Revit [{string.Join(", ", RevitVersions.ActualRevitVersions.Versions)}]", -1);
                windowMessage.ShowDialog();

                return Result.Failed;
            }



            // The tab must exist before CreatePanel, which reads the tab's panels and adds one
            // named PANEL_NAME only if none already has that name.
            application.CreateRibbonTab(TAB_NAME);
            var ribbonPanel = UIAppPanels.CreatePanel(application, TAB_NAME, PANEL_NAME);

            #region UiApp - CreateButtons
            // _commandName is reused for each button; reassigning it later does not change earlier
            // buttons, because each UIAppButtonData has already passed the string to its
            // PushButtonData. The class name must match a command type in the executing assembly,
            // whose location is given as the assembly path.
            this._commandName = "Revit.PelbeRen.Commands.TabCommands.ActivationKey.ActivationKeyCommand";
            UIAppButtonData activationKeyButtonData = new UIAppButtonData("ActivationKey", "Активация\nключа", Assembly.GetExecutingAssembly().Location, _commandName);
            activationKeyButtonData.ToolTip = DescriptionButtons.ToolTipsCommand.ActivationLicenseKey;
            activationKeyButtonData.LongDescription = DescriptionButtons.LongDescriptionsCommand.ActivationLicenseKey;
            activationKeyButtonData.CreateLargeImage("pack://application:,,,/Revit.PelbeRen;component/Images/UiAppIcons/activation_32x32.ico");
            activationKeyButtonData.CreateSmallImage("pack://application:,,,/Revit.PelbeRen;component/Images/UiAppIcons/activation_16x16.ico");
            // Only the activation button gets an availability class, so Revit asks that class
            // whether this button is enabled; the settings and manual buttons have none.
            activationKeyButtonData.GetPushButtonData().AvailabilityClassName = "Revit.PelbeRen.Models.Licensing.Availability";
            // Constructing UIAppButton is what adds the button to the panel, so the buttons appear
            // in the order they are constructed.
            UIAppButton uiAppButtonActivationKey = new UIAppButton(ribbonPanel, activationKeyButtonData);


            _commandName = "Revit.PelbeRen.Commands.TabCommands.Settings.SettingCommand";
            UIAppButtonData settingButtonData = new UIAppButtonData("Setting", "Настройки", Assembly.GetExecutingAssembly().Location, _commandName);
            settingButtonData.ToolTip = DescriptionButtons.ToolTipsCommand.Settings;
            settingButtonData.LongDescription = DescriptionButtons.LongDescriptionsCommand.Settings;
            settingButtonData.CreateLargeImage("pack://application:,,,/Revit.PelbeRen;component/Images/UiAppIcons/setting_32x32.ico");
            settingButtonData.CreateSmallImage("pack://application:,,,/Revit.PelbeRen;component/Images/UiAppIcons/setting_16x16.ico");
            UIAppButton uiAppButtonSetting = new UIAppButton(ribbonPanel, settingButtonData);


            _commandName = "Revit.PelbeRen.Commands.TabCommands.Manual.ManualCommand";
            UIAppButtonData manualButtonData = new UIAppButtonData("ManualPelbeRen", "Справка", Assembly.GetExecutingAssembly().Location, _commandName);
            manualButtonData.ToolTip = DescriptionButtons.ToolTipsCommand.Manual;
            manualButtonData.LongDescription = DescriptionButtons.LongDescriptionsCommand.Manual;
            manualButtonData.CreateLargeImage("pack://application:,,,/Revit.PelbeRen;component/Images/UiAppIcons/manual_32x32.ico");
            manualButtonData.CreateSmallImage("pack://application:,,,/Revit.PelbeRen;component/Images/UiAppIcons/manual_16x16.ico");
            UIAppButton uiAppButtonManual = new UIAppButton(ribbonPanel, manualButtonData);

           


            // Runs after the buttons exist, so the ribbon is built even for a locked license; only
            // a BadRequest result sets IsLocked, and any other status leaves it at its previous
            // value, false by default.
            var response = _licensingService.CheckAccessLicense();
            if (response.Result == System.Net.HttpStatusCode.BadRequest) 
            {
                GlobalDataApplication.IsLocked = true;
            }
            #endregion

            #region LoadMainServices - Запуск программы в трее
            var processName = "PelbeRenWatcher";
            var pathWatcher = System.IO.Path.Combine(Paths.GetWatcherPath(), processName + ".exe");
            // Matches running processes by name without the .exe extension; any match counts as
            // the watcher already running.
            var programs = Process.GetProcessesByName(processName);
            var isFindWatccherApplications = programs.Any();
            if (!isFindWatccherApplications)
            {
                // A failed launch, such as no file at pathWatcher, is only logged and startup
                // continues.
                try { Process.Start(pathWatcher); }
                catch (Exception ex) 
                {
                    LoggerService.SendLogMessage(new LogMessageToFile(Paths.GetPathLogFile(GlobalDataApplication.CurrentRevitVersion)), ex);
                }
            }
            else 
            {
                // The plugin version check runs only when the watcher was already running and the
                // license is not locked; after a fresh watcher launch it is skipped.
                if (!GlobalDataApplication.IsLocked) 
                {
                    _licensingService.CheckActualVersionPlugin();
                }
            }
            #endregion

            #region Events
            // Each subscription here has a matching removal in OnShutdown, which must be kept in
            // step when handlers are added.
            application.ControlledApplication.DocumentOpened += ControlledApplication_DocumentOpened;
            application.ControlledApplication.DocumentCreated += ControlledApplication_DocumentCreated;
            application.ControlledApplication.DocumentClosed += ControlledApplication_DocumentClosed;

            // If ReadUserProfiles returns null, the null-conditional leaves CurrentFlowProfile
            // null, and the same null goes on to SetKeys.
            GlobalDataApplication.CurrentUserProfiles = UserProfileService.ReadUserProfiles();
            GlobalDataApplication.CurrentFlowProfile = GlobalDataApplication.CurrentUserProfiles?.SelectedProfile;
            // The handler is given HotKeyAction.GetPelbeRen, takes its keys from the profiles just
            // read and is started last; OnShutdown stops it.
            GlobalDataApplication.GlobalHotkeyHandler = new HotkeyHandler(HotKeyAction.GetPelbeRen);
            GlobalDataApplication.GlobalHotkeyHandler.SetKeys(GlobalDataApplication.CurrentUserProfiles);
            GlobalDataApplication.GlobalHotkeyHandler.Start();

            #endregion
            
            return Result.Succeeded;
        }

        /// <summary>
        /// Удаление плагина после закрытия Revit 
        /// </summary>
        /// <param name="application"></param>
        /// <returns></returns>
        public Result OnShutdown(UIControlledApplication application)
        {
            application.ControlledApplication.DocumentOpened -= ControlledApplication_DocumentOpened;
            application.ControlledApplication.DocumentCreated -= ControlledApplication_DocumentCreated;
            application.ControlledApplication.DocumentClosed -= ControlledApplication_DocumentClosed;

            GlobalDataApplication.GlobalHotkeyHandler.Stop();
            // Null-conditional so shutdown continues when the licensing service holds no HTTP
            // service.
            _licensingService.HttpService?.DisposeHttpServise();
            // Saves the profiles held in GlobalDataApplication, including changes made during the
            // session, after the hotkey handler is stopped.
            UserProfileService.WriteUserProfiles(GlobalDataApplication.CurrentUserProfiles);
            return Result.Succeeded;
        }

        /// <summary>
        /// Событие. Документ Closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlledApplication_DocumentClosed(object sender, DocumentClosedEventArgs e)
        {
            // Decremented with no lower bound; the count stays balanced only because both opened
            // and created documents increment it.
            GlobalDataApplication.CountOpenedDocuments--;
        }
        /// <summary>
        /// Событние. Документ Created
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlledApplication_DocumentCreated(object sender, DocumentCreatedEventArgs e)
        {
            // The document events carry no UIApplication, so one is built from the sender before
            // the count goes up.
            SetGlobalUIApplication(sender);
            GlobalDataApplication.CountOpenedDocuments++;

        }
        /// <summary>
        /// Событие. Документ Opened 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlledApplication_DocumentOpened(object sender, DocumentOpenedEventArgs e)
        {
            SetGlobalUIApplication(sender);
            GlobalDataApplication.CountOpenedDocuments++;
        }

        /// <summary>
        /// Установка значения свойства
        /// </summary>
        /// <param name="sender"></param>
        private void SetGlobalUIApplication(object sender) 
        {
            // Only a sender of the DB-level Application type is used; for any other sender the
            // global UIApplication keeps its previous value. Each call builds a new UIApplication
            // and registers it with RevitContext, replacing the earlier one.
            if (sender is Autodesk.Revit.ApplicationServices.Application uiApplication) 
            {
                GlobalDataApplication.UIApplication = new UIApplication(uiApplication);
                RevitContext.RegisterUIApplication(GlobalDataApplication.UIApplication);
            }
        }



        #endregion

        #region Fields
        /// <summary>
        /// Written before each UIAppButtonData is created in OnStartup and read as that button's
        /// command class name.
        /// </summary>
        string _commandName = string.Empty;
        #endregion
    } 
    #endregion

}
