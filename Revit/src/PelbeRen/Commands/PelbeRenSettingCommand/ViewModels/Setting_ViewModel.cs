/*
 * Backs the settings window of the quick-command panel. It loads the stored user profiles into the
 * shared GlobalDataApplication state and mirrors the selected profile's fourteen-slot button grid
 * into bindable view objects through ViewPropertiesService. From there the user can edit slots,
 * switch profiles with the mouse wheel, add, rename, remove or reset profiles, and pick a theme
 * and a hotkey. Grid edits live only in ViewButtonProperties until SaveFlowProfile rebuilds a
 * FlowProfile from them and swaps it in at the same Index, so every path that leaves the shown
 * profile calls it first. Each profile's Index must equal its position in FlowProfiles, because
 * removal and insertion address the list by that number. Save writes through UserProfileService
 * and re-arms the global hotkey, cancel re-reads storage, and both end by raising CloseWindow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

using Prism.Commands;
using Prism.Mvvm;

using Revit.PelbeRen.Models.RevitRibbonItems;

using Revit.ObleVex;
using Revit.ObleVex.Enums;
using Revit.ObleVex.Models.UserProfileModels;
using Revit.ObleVex.Models.Windows;
using Revit.ObleVex.Services;
using Revit.ObleVex.Models.HotKeyModels;
using Revit.ObleVex.Commands.PelbeRenSettingCommand.Views;
using Revit.PelbeRen.Commands.PelbeRenCommand;

namespace Revit.PelbeRen.Commands.PelbeRenSettingCommand.ViewModels
{
    #region UserProfileSetting

    /// <summary>
    /// Keeps no profile data of its own apart from the view-bound copies. The profile set and the
    /// current profile sit in GlobalDataApplication statics, which this class reads and replaces
    /// directly, so any other reader of those statics sees edits made here before they are written
    /// to storage.
    /// </summary>
    internal class Setting_ViewModel : BindableBase
    {
        /// <summary>
        /// Created once in the constructor. It is used only to gather the list of ribbon items
        /// offered by the command picker.
        /// </summary>
        private RevitCommandService _revitCommandService;
        /// <summary>
        /// Pushes a FlowProfile into the three bound property objects. The field is null until the
        /// constructor creates it, and the theme setter runs before that point, which is why most
        /// calls go through the null-conditional operator.
        /// </summary>
        private ViewPropertiesService _viewPropertiesService;
        /// <summary>
        /// Ribbon items gathered once at construction. The same list is handed to every
        /// command-picker dialog opened from this window.
        /// </summary>
        List<WrapRevitRibbonItem> _allRevitRibbonItems;

        #region Properties
        #region UI

        /// <summary>
        /// Modifier key names as strings, filled from InputKeys in the constructor. The selected
        /// entry is stored as text in the profile set on save.
        /// </summary>
        private List <string> _modificationKeySource;
        public List<string> ModificationKeySource
        {
            get => _modificationKeySource;
            set
            {
                _modificationKeySource = value;
                RaisePropertyChanged("ModificationKeySource");
            }
        }
        /// <summary>
        /// Initialised from the running hotkey handler's modifier via ToString. A combo box bound
        /// to ModificationKeySource shows it as selected only when that text matches one of the
        /// listed strings exactly.
        /// </summary>
        private string _selectedModificationKey;
        public string SelectedModificationKey
        {
            get => _selectedModificationKey;
            set
            {
                _selectedModificationKey = value;
                RaisePropertyChanged("SelectedModificationKey");
            }
        }

        private string _imageBackgroundPath;
        public string ImageBackgroundPath
        {
            get => _imageBackgroundPath; 
            set
            {
                _imageBackgroundPath = value;
                RaisePropertyChanged("ImageBackgroundPath");
            }
        }
        private string _imageToManualPath;
        public string ImageToManualPath
        {
            get => _imageToManualPath;
            set
            {
                _imageToManualPath = value;
                RaisePropertyChanged("ImageToManualPath");
            }
        }

        /// <summary>
        /// Backing flag for the theme toggle. The profile set does not store this bool; it stores
        /// one of two fixed theme strings, which the setter writes.
        /// </summary>
        private bool _isDarkMode;
        public bool IsDarkMode
        {
            get
            {
                return _isDarkMode;
            }
            // Setting this property does more than notify. It rewrites the profile's theme string,
            // re-applies the theme to the current window, flips the paired visibility properties,
            // re-themes icons and reloads the grid. Because of this, even the constructor's first
            // assignment applies the theme.
            set
            {
                _isDarkMode = value;
                RaisePropertyChanged("IsDarkMode");
                // The dark string written here is the same one the constructor compares against to
                // derive IsDarkMode. If the two drift apart, a saved dark theme would load as
                // light.
                GlobalDataApplication.CurrentUserProfiles.ThemeStyle = value 
                    ? "Темная"
                    : "Светлая";

                ThemeService.ApplyTheme(GlobalDataApplication.CurrentWindow, 
                    GlobalDataApplication.CurrentUserProfiles.ThemeStyle);

                // Exactly one of the two visibility properties is Visible at any time. For
                // example, true gives VisibilityDark Visible and VisibilityLight Collapsed, and
                // false gives the reverse.
                if (value)
                {
                    VisibilityDark = Visibility.Visible;
                    VisibilityLight = Visibility.Collapsed;
                }
                else
                {
                    VisibilityDark = Visibility.Collapsed;
                    VisibilityLight = Visibility.Visible;
                }
                
                // Pending slot edits are first written into the current profile, so the reload
                // below keeps them. Icons are re-themed from the profile set, and then the current
                // profile is pushed into the view again. During construction the service is still
                // null, so this reload is skipped; the constructor performs it later, once the
                // service exists.
                if (_isChangeFlowProfile)
                    SaveFlowProfile(FlowProfileName, ViewButtonProperties);
                ThemeService.SetThemeStyleForIcons(GlobalDataApplication.CurrentUserProfiles);
                _viewPropertiesService?.SetViewActiveFlowProfile(
                    GlobalDataApplication.CurrentFlowProfile);
            }
        }

        private Visibility _visibilityDark;
        public Visibility VisibilityDark
        {
            get => _visibilityDark;
            set
            {
                _visibilityDark = value;
                RaisePropertyChanged("VisibilityDark");
            }
        }

        private Visibility _visibilityLight;
        public Visibility VisibilityLight
        {
            get => _visibilityLight;
            set
            {
                _visibilityLight = value;
                RaisePropertyChanged("VisibilityLight");
            }
        }

        /// <summary>
        /// Set to true by every slot picker and cleared by SaveFlowProfile. SaveUserProfiles
        /// rebuilds the current profile from the grid only while this flag is true.
        /// </summary>
        private bool _isChangeFlowProfile = false;
        /// <summary>
        /// Starts as an empty list, so bindings never see null before the constructor replaces it
        /// with the common hook keys.
        /// </summary>
        private List<Keys> _hookKeyItemSource = new List<Keys>();
        public List<Keys> HookKeyItemSource
        {
            get => _hookKeyItemSource;
            set
            {
                _hookKeyItemSource = value;
                RaisePropertyChanged("HookKeyItemSource");
            }
        }

        /// <summary>
        /// Uses the Windows Forms Keys enum. On save it is stored in the profile set as its
        /// ToString name.
        /// </summary>
        private Keys _selectedHookKey;
        public Keys SelectedHookKey
        {
            get => _selectedHookKey;
            set
            {
                _selectedHookKey = value;
                RaisePropertyChanged("SelectedHookKey");
            }
        }

        /// <summary>
        /// Per-slot name, id, image path, tooltip, cookie and visibility for the fourteen grid
        /// buttons. This object is the only place where unsaved grid edits live.
        /// </summary>
        private ViewButtonProperties _viewButtonProperties = new ViewButtonProperties();
        public ViewButtonProperties ViewButtonProperties
        {
            get => _viewButtonProperties;
            set
            {
                _viewButtonProperties = value;
                RaisePropertyChanged("ViewButtonProperties");
            }
        }

        /// <summary>
        /// Handed to ViewPropertiesService in the constructor, together with the button and profile
        /// property objects.
        /// </summary>
        private ViewBackgroundProperties _viewBackgroundProperties = new ViewBackgroundProperties();
        public ViewBackgroundProperties ViewBackgroundProperties
        {
            get => _viewBackgroundProperties;
            set
            {
                _viewBackgroundProperties = value;
                RaisePropertyChanged("ViewBackgroundProperties");
            }
        }

        private ViewProfileProperties _viewProfileProperties = new ViewProfileProperties();
        public ViewProfileProperties ViewProfileProperties
        {
            get => _viewProfileProperties;
            set
            {
                _viewProfileProperties = value;
                RaisePropertyChanged("ViewProfileProperties");
            }
        }

        /// <summary>
        /// Name shown for the current profile. It falls back to the fixed empty-profile label
        /// whenever the current profile is null, and it is copied into the profile on save.
        /// </summary>
        private string _flowProfileName;

        public string FlowProfileName
        {
            get => _flowProfileName;
            set
            {
                _flowProfileName = value;
                RaisePropertyChanged("FlowProfileName");
            }
        }
        #region Visibility
        #endregion
        #endregion

        /// <summary>
        /// Built once from the executing assembly's version, with a label in front of it.
        /// </summary>
        public string CurrentLicenseVersion { get; private set; }
        #endregion

        #region Command
        public DelegateCommand SaveSettingCommand { get; }
        public DelegateCommand CancelSettingCommand { get; }
        public DelegateCommand AddCommand_00 { get; }
        public DelegateCommand AddCommand_01 { get; }
        public DelegateCommand AddCommand_02 { get; }
        public DelegateCommand AddCommand_03 { get; }
        public DelegateCommand AddCommand_04 { get; }
        public DelegateCommand AddCommand_10 { get; }
        public DelegateCommand AddCommand_11 { get; }
        public DelegateCommand AddCommand_13 { get; }
        public DelegateCommand AddCommand_14 { get; }
        public DelegateCommand AddCommand_20 { get; }
        public DelegateCommand AddCommand_21 { get; }
        public DelegateCommand AddCommand_22 { get; }
        public DelegateCommand AddCommand_23 { get; }
        public DelegateCommand AddCommand_24 { get; }
        public DelegateCommand AddProfileCommand { get; }
        public DelegateCommand RemoveProfileCommand { get; }
        public DelegateCommand ResetButtonsCurrentProfile { get; }
        public DelegateCommand RenameProfile { get; }
        #endregion

        /// <summary>
        /// The order of steps matters. Profiles are loaded into the statics first, then the theme
        /// is applied from them, then the view service is built and filled from the selected
        /// profile, and only after that are the key lists and commands set up.
        /// </summary>
        public Setting_ViewModel()
        {
            // Replaces any in-memory profile set with the stored one, so opening the window always
            // starts from the last saved state.
            GlobalDataApplication.CurrentUserProfiles = UserProfileService.ReadUserProfiles();
            // The null-forgiving operator only quiets the compiler. If ReadUserProfiles returns
            // null, CurrentFlowProfile becomes null and the next line throws a
            // NullReferenceException when it reads ThemeStyle.
            GlobalDataApplication.CurrentFlowProfile = GlobalDataApplication.CurrentUserProfiles?.SelectedProfile!;
            // Any stored theme other than the exact dark string selects light mode. This runs
            // before the service exists, so the setter applies the theme but skips its grid
            // reload.
            IsDarkMode = GlobalDataApplication.CurrentUserProfiles.ThemeStyle == "Темная";

            #region UI
            CurrentLicenseVersion = $"Версия: {System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString()}";
            _revitCommandService = new RevitCommandService();
            _allRevitRibbonItems = _revitCommandService.GetWrapRibbonItems();

            // The service receives the three bound property objects. From here on,
            // SetViewActiveFlowProfile writes profile data into them.
            _viewPropertiesService = new ViewPropertiesService(
                ViewButtonProperties, ViewBackgroundProperties, ViewProfileProperties);

            // Fills the grid from the selected profile, now that the service exists.
            _viewPropertiesService?.SetViewActiveFlowProfile(
                GlobalDataApplication.CurrentFlowProfile);

            // Shows the fixed empty-profile label when no profile is selected.
            FlowProfileName = GlobalDataApplication.CurrentFlowProfile?.Name 
                             ?? "Пустой профиль";

            ModificationKeySource = InputKeys.GetModificationHookKeys();
            // Converts the handler's current modifier to text, so that it can be compared with the
            // string list above.
            SelectedModificationKey = 
                GlobalDataApplication.GlobalHotkeyHandler.GetModifiersKey().ToString();

            HookKeyItemSource = InputKeys.GetCommonHookKeys();
            // First throws InvalidOperationException when the handler's current hook key is not
            // among the common keys. In that case the window's view model cannot be constructed.
            SelectedHookKey = HookKeyItemSource
                .First(it => it == GlobalDataApplication.GlobalHotkeyHandler.GetHookKey());


            // Each slot command's suffix gives the row, then the column of the grid. There is no
            // 12 because row 1, column 2 is not a slot.
            AddCommand_00 = new DelegateCommand(OnAddCommand_00);
            AddCommand_01 = new DelegateCommand(OnAddCommand_01);
            AddCommand_02 = new DelegateCommand(OnAddCommand_02);
            AddCommand_03 = new DelegateCommand(OnAddCommand_03);
            AddCommand_04 = new DelegateCommand(OnAddCommand_04);

            AddCommand_10 = new DelegateCommand(OnAddCommand_10);
            AddCommand_11 = new DelegateCommand(OnAddCommand_11);
            AddCommand_13 = new DelegateCommand(OnAddCommand_13);
            AddCommand_14 = new DelegateCommand(OnAddCommand_14);
            
            AddCommand_20 = new DelegateCommand(OnAddCommand_20);
            AddCommand_21 = new DelegateCommand(OnAddCommand_21);
            AddCommand_22 = new DelegateCommand(OnAddCommand_22);
            AddCommand_23 = new DelegateCommand(OnAddCommand_23);
            AddCommand_24 = new DelegateCommand(OnAddCommand_24);

            // Profile commands: add, remove, reset and rename all act on
            // GlobalDataApplication.CurrentFlowProfile.
            AddProfileCommand = new DelegateCommand(OnAddProfileCommand);
            RemoveProfileCommand = new DelegateCommand(OnRemoveProfileCommand);
            ResetButtonsCurrentProfile = new DelegateCommand(OnResetButtonsCurrentProfile);
            RenameProfile = new DelegateCommand(OnRenameProfile);

            SaveSettingCommand = new DelegateCommand(OnSaveSettingCommand);
            CancelSettingCommand = new DelegateCommand(OnCancelSettingCommand);
            #endregion
        }

        #region Methods

        #region ProfileControlMethods

        /// <summary>
        /// Opens the name dialog pre-filled with the current name. A non-empty result renames the
        /// current profile object in place and reloads the view. An empty result, whatever caused
        /// it, shows the invalid-name message. Names are not compared with those of other profiles,
        /// so duplicates are accepted.
        /// </summary>
        private void OnRenameProfile()
        {
            var contentWindow = new ContentWindow(FlowProfileName);
            contentWindow.ShowDialog();
            if (!string.IsNullOrEmpty(contentWindow.AddedProfileName))
            {
                var newName = contentWindow.AddedProfileName;
                // The new name goes straight into the shared profile and FlowProfileName together.
                // A later SaveFlowProfile, which names the rebuilt profile from FlowProfileName,
                // therefore keeps it. Pending slot edits are written into the profile before the
                // view is reloaded from it.
                GlobalDataApplication.CurrentFlowProfile.Name = newName;
                FlowProfileName = newName;
                if (_isChangeFlowProfile)
                    SaveFlowProfile(FlowProfileName, ViewButtonProperties);
                _viewPropertiesService?.SetViewActiveFlowProfile(
                    GlobalDataApplication.CurrentFlowProfile);
            }
            else
            {
                WindowService.CreateMessageWindow(ErrorCodesService.InvalidProfileName).ShowDialog();
            }
        }

        /// <summary>
        /// Asks for a name in an empty dialog. When the dialog returns an empty name, the
        /// invalid-name message is shown unless the dialog reports that its cancel button was used;
        /// in that case nothing happens.
        /// </summary>
        private void OnAddProfileCommand()
        {
            var contentWindow = new ContentWindow("");
            contentWindow.ShowDialog();
            if (string.IsNullOrEmpty(contentWindow.AddedProfileName))
            {
                if (!contentWindow.CancelButton)
                {
                    WindowService.CreateMessageWindow(ErrorCodesService.InvalidProfileName).ShowDialog();
                }
            }
            else
            {
                var profileCount = GlobalDataApplication.CurrentUserProfiles.FlowProfiles.Count;
                // The check runs on the count before adding, so a profile can be added only while
                // there are fewer than five. With five profiles (indices 0 to 4), the attempt shows
                // the overflow message.
                if (profileCount < 5)
                {
                    // The grid still shows the old profile, so it is written back first, while
                    // CurrentFlowProfile still points at that profile. This must also happen
                    // before FlowProfileName changes on the next line, because SaveFlowProfile
                    // names the rebuilt profile from that property.
                    SaveFlowProfile(FlowProfileName, ViewButtonProperties);
                    FlowProfileName = contentWindow.AddedProfileName;
                    // The new index equals the old count, which is exactly the position Add gives
                    // it. Index therefore stays equal to list position.
                    var flowProfile = CreateNewEmptyFlowProfile(
                        FlowProfileName, 
                        profileCount);
                    GlobalDataApplication.CurrentUserProfiles.FlowProfiles.Add(flowProfile);
                    GlobalDataApplication.CurrentFlowProfile = flowProfile;
                    GlobalDataApplication.CurrentFlowProfile.Index = flowProfile.Index;
                    // Loads the new, blank grid into the view.
                    _viewPropertiesService?.SetViewActiveFlowProfile(
                        GlobalDataApplication.CurrentFlowProfile);
                }
                else
                {
                    WindowService.CreateMessageWindow(ErrorCodesService.ProfileOverflow).ShowDialog();
                }
            }
        }

        /// <summary>
        /// Asks for confirmation showing the current profile's name and refuses to delete the only
        /// profile. Otherwise it removes the current profile by its Index, renumbers the rest and
        /// selects a neighbour. Unsaved grid edits belonged to the removed profile and are replaced
        /// when the neighbour is loaded.
        /// </summary>
        private void OnRemoveProfileCommand()
        {
            var chooseWindow = new ChooseWindow(GlobalDataApplication.CurrentFlowProfile?.Name);
            chooseWindow.ShowDialog();
            if (chooseWindow.IsDelete)
            {
                // A null current profile is treated as index 0.
                var indexSelectedProfile = GlobalDataApplication.CurrentFlowProfile?.Index ?? 0;
                var profileCount = GlobalDataApplication.CurrentUserProfiles.FlowProfiles.Count;

                if (profileCount == 1)
                {
                    WindowService.CreateMessageWindow(ErrorCodesService.DeleteLastProfile).ShowDialog();
                }
                else
                {
                    // Guards RemoveAt against an Index outside the list. When the guard fails,
                    // nothing is removed and no message is shown.
                    if (indexSelectedProfile < profileCount)
                    {
                        // RemoveAt treats Index as a list position, which relies on the two being
                        // equal. ChangeFlowProfiles then renumbers the tail that shifted. For
                        // example, with three profiles, removing index 0 moves the former 1 and 2
                        // to positions 0 and 1, and they are renumbered 0 and 1.
                        GlobalDataApplication.CurrentUserProfiles.FlowProfiles.RemoveAt(indexSelectedProfile);
                        ChangeFlowProfiles(indexSelectedProfile, profileCount - 1);

                        // After removing the last entry, no profile has the old index, so the
                        // previous one is chosen: removing index 2 of three selects index 1.
                        // Otherwise the profile that slid into the removed position is chosen, for
                        // example the former index 1 after removing index 0.
                        if (indexSelectedProfile == profileCount - 1)
                            indexSelectedProfile--;

                        GlobalDataApplication.CurrentFlowProfile = 
                            GlobalDataApplication.CurrentUserProfiles.FlowProfiles
                            .FirstOrDefault(it => it.Index == indexSelectedProfile);

                        _viewPropertiesService?.SetViewActiveFlowProfile(
                            GlobalDataApplication.CurrentFlowProfile);

                        // Falls back to the fixed empty-profile label if no profile with the
                        // chosen index was found.
                        FlowProfileName = GlobalDataApplication.CurrentFlowProfile?.Name
                            ?? "Пустой профиль";
                    }
                }
            }
        }

        /// <summary>
        /// Sets Index to the list position for every position from the first argument up to, but
        /// not including, the second. It is called with the removed position and the new count, so
        /// only entries that shifted are touched. If the first argument is not below the second,
        /// the loop does nothing.
        /// </summary>
        private void ChangeFlowProfiles(int indexSelectedProfile, int countProfiles)
        {
            for (var i = indexSelectedProfile; i < countProfiles; i++)
            {
                GlobalDataApplication.CurrentUserProfiles.FlowProfiles[i].Index = i;
            }
        }

        /// <summary>
        /// Blanks every button of the current profile object in place, then reloads the view from
        /// that object, so the grid empties immediately. The pending-edit flag is not changed here.
        /// </summary>
        private void OnResetButtonsCurrentProfile()
        {
            ResetFlowButtons(GlobalDataApplication.CurrentFlowProfile);
            _viewPropertiesService!.SetViewActiveFlowProfile(
                        GlobalDataApplication.CurrentFlowProfile);
        }

        /// <summary>
        /// Clears the name, command id, cookie and icon path of each button but keeps the buttons
        /// with their row and column, so the grid layout survives. A null profile is ignored.
        /// </summary>
        private void ResetFlowButtons(FlowProfile flowProfile)
        {
            if (flowProfile != null)
            {
                foreach (var button in flowProfile.Buttons)
                {
                    button.NameButton = string.Empty;
                    button.CommandIdButton = string.Empty;
                    button.Cookie = string.Empty;
                    button.PathToIcon = string.Empty;
                }
            }
        }

        /// <summary>
        /// Builds a profile with the given index and no view type, holding the same fourteen
        /// row-and-column slots as SaveFlowProfile, all blank. The slot list and its order must
        /// stay in step with SaveFlowProfile and the slot properties: rows 0 and 2 have columns 0
        /// to 4, and row 1 skips column 2.
        /// </summary>
        private FlowProfile CreateNewEmptyFlowProfile(string flowProfileName, int profileCount)
        {
            var flowProfile = new FlowProfile(flowProfileName, profileCount, ViewTypes.None);
            //0
            var button = new FlowButton(string.Empty, string.Empty, string.Empty, 0, 0, string.Empty);
            flowProfile.Buttons.Add(button);
            button = new FlowButton(string.Empty, string.Empty, string.Empty, 0, 1, string.Empty);
            flowProfile.Buttons.Add(button);
            button = new FlowButton(string.Empty, string.Empty, string.Empty, 0, 2, string.Empty);
            flowProfile.Buttons.Add(button);
            button = new FlowButton(string.Empty, string.Empty, string.Empty, 0, 3, string.Empty);
            flowProfile.Buttons.Add(button);
            button = new FlowButton(string.Empty, string.Empty, string.Empty, 0, 4, string.Empty);
            flowProfile.Buttons.Add(button);
            //1
            button = new FlowButton(string.Empty, string.Empty, string.Empty, 1, 0, string.Empty);
            flowProfile.Buttons.Add(button);
            button = new FlowButton(string.Empty, string.Empty, string.Empty, 1, 1, string.Empty);
            flowProfile.Buttons.Add(button);
            button = new FlowButton(string.Empty, string.Empty, string.Empty, 1, 3, string.Empty);
            flowProfile.Buttons.Add(button);
            button = new FlowButton(string.Empty, string.Empty, string.Empty, 1, 4, string.Empty);
            flowProfile.Buttons.Add(button);
            //2
            button = new FlowButton(string.Empty, string.Empty, string.Empty, 2, 0, string.Empty);
            flowProfile.Buttons.Add(button);
            button = new FlowButton(string.Empty, string.Empty, string.Empty, 2, 1, string.Empty);
            flowProfile.Buttons.Add(button);
            button = new FlowButton(string.Empty, string.Empty, string.Empty, 2, 2, string.Empty);
            flowProfile.Buttons.Add(button);
            button = new FlowButton(string.Empty, string.Empty, string.Empty, 2, 3, string.Empty);
            flowProfile.Buttons.Add(button);
            button = new FlowButton(string.Empty, string.Empty, string.Empty, 2, 4, string.Empty);
            flowProfile.Buttons.Add(button);

            return flowProfile;
        }

        private void SetFlowProfileInView(FlowProfile currentFlowProfile)
        {
            var index = currentFlowProfile?.Index ?? 0;

            if (index == 0)
            {
                ViewProfileProperties.IsEnabled_01 = true;
            }
            else if (index == 1)
            {
                ViewProfileProperties.IsEnabled_02 = true;
            }
            else if (index == 2)
            {
                ViewProfileProperties.IsEnabled_03 = true;
            }
            else if (index == 3)
            {
                ViewProfileProperties.IsEnabled_04 = true;
            }
            else if (index == 4)
            {
                ViewProfileProperties.IsEnabled_05 = true;
            }
        }
        #endregion

        #region Revit Command Add

        /// <summary>
        /// Every slot handler follows this pattern for its own slot. It opens the picker with the
        /// slot's current id, or an empty string if there is none. It then either copies the chosen
        /// item into the slot's name, icon, tooltip, id and cookie and shows the slot, or blanks
        /// and hides the slot when the picker returns no item. The pending-edit flag is set in both
        /// cases, so a cleared slot is also written back on save.
        /// </summary>
        private void OnAddCommand_00()
        {
            var wrapRevit = AddRevitCommandId(ViewButtonProperties.ButtonId_00 ?? "");
            if (wrapRevit is not null)
            {
                ViewButtonProperties.IsVisibility_00 = Visibility.Visible;
                ViewButtonProperties.NameButton_00 = wrapRevit?.ButtonName;
                // When the item has no image source, a packaged default icon URI is shown instead.
                ViewButtonProperties.PathImage_00 = wrapRevit?.ImageSource?.ToString()
                    ?? "pack://application:,,,/Revit.ObleVex;component/Icons/DontHaveImageSource_16x16.ico";
                // The tooltip shows the item's ButtonCookie, while the stored cookie is
                // CookieOriginal. These come from two different members of the wrapper.
                ViewButtonProperties.ToolTip_00 = wrapRevit?.ButtonCookie;
                ViewButtonProperties.ButtonId_00 = wrapRevit?.ButtonID;
                ViewButtonProperties.Coockie_00 = wrapRevit?.CookieOriginal;
            }
            else
            {
                // Hidden rather than Collapsed, so the empty slot still takes up its place in the
                // WPF layout.
                ViewButtonProperties.IsVisibility_00 = Visibility.Hidden;
                ViewButtonProperties.NameButton_00 = string.Empty;
                ViewButtonProperties.PathImage_00 = string.Empty;
                ViewButtonProperties.ToolTip_00 = string.Empty;
                ViewButtonProperties.ButtonId_00 = string.Empty;
                ViewButtonProperties.Coockie_00 = string.Empty;
            }
            // Marks the grid as differing from the stored profile, so SaveUserProfiles will
            // rebuild it.
            _isChangeFlowProfile = true;
        }

        /// <summary>
        /// Same pattern as OnAddCommand_00, for row 0, column 1.
        /// </summary>
        private void OnAddCommand_01()
        {
            var wrapRevit = AddRevitCommandId(ViewButtonProperties.ButtonId_01 ?? "");
            if (wrapRevit is not null)
            {
                ViewButtonProperties.IsVisibility_01 = Visibility.Visible;
                ViewButtonProperties.NameButton_01 = wrapRevit?.ButtonName;
                ViewButtonProperties.PathImage_01 = wrapRevit?.ImageSource?.ToString()
                    ?? "pack://application:,,,/Revit.ObleVex;component/Images/Icons/dontHaveImageSource.ico";
                ViewButtonProperties.ToolTip_01 = wrapRevit?.ButtonCookie;
                ViewButtonProperties.ButtonId_01 = wrapRevit?.ButtonID;
                ViewButtonProperties.Coockie_01 = wrapRevit?.CookieOriginal;
            }
            else
            {
                ViewButtonProperties.IsVisibility_01 = Visibility.Hidden;
                ViewButtonProperties.NameButton_01 = string.Empty;
                ViewButtonProperties.PathImage_01 = string.Empty;
                ViewButtonProperties.ToolTip_01 = string.Empty;
                ViewButtonProperties.ButtonId_01 = string.Empty;
                ViewButtonProperties.Coockie_01 = string.Empty;
            }
            _isChangeFlowProfile = true;
        }

        /// <summary>
        /// Same pattern, for row 0, column 2.
        /// </summary>
        private void OnAddCommand_02()
        {
            var wrapRevit = AddRevitCommandId(ViewButtonProperties.ButtonId_02 ?? "");
            if (wrapRevit is not null)
            {
                ViewButtonProperties.IsVisibility_02 = Visibility.Visible;
                ViewButtonProperties.NameButton_02 = wrapRevit?.ButtonName;
                ViewButtonProperties.PathImage_02 = wrapRevit?.ImageSource?.ToString()
                    ?? "pack://application:,,,/Revit.ObleVex;component/Images/Icons/dontHaveImageSource.ico";
                ViewButtonProperties.ToolTip_02 = wrapRevit?.ButtonCookie;
                ViewButtonProperties.ButtonId_02 = wrapRevit?.ButtonID;
                ViewButtonProperties.Coockie_02 = wrapRevit?.CookieOriginal;
            }
            else
            {
                ViewButtonProperties.IsVisibility_02 = Visibility.Hidden;
                ViewButtonProperties.NameButton_02 = string.Empty;
                ViewButtonProperties.PathImage_02 = string.Empty;
                ViewButtonProperties.ToolTip_02 = string.Empty;
                ViewButtonProperties.ButtonId_02 = string.Empty;
                ViewButtonProperties.Coockie_02 = string.Empty;
            }
            _isChangeFlowProfile = true;
        }

        /// <summary>
        /// Same pattern, for row 0, column 3.
        /// </summary>
        private void OnAddCommand_03()
        {
            var wrapRevit = AddRevitCommandId(ViewButtonProperties.ButtonId_03 ?? "");
            if (wrapRevit is not null)
            {
                ViewButtonProperties.IsVisibility_03 = Visibility.Visible;
                ViewButtonProperties.NameButton_03 = wrapRevit?.ButtonName;
                ViewButtonProperties.PathImage_03 = wrapRevit?.ImageSource?.ToString()
                    ?? "pack://application:,,,/Revit.ObleVex;component/Images/Icons/dontHaveImageSource.ico";
                ViewButtonProperties.ToolTip_03 = wrapRevit?.ButtonCookie;
                ViewButtonProperties.ButtonId_03 = wrapRevit?.ButtonID;
                ViewButtonProperties.Coockie_03 = wrapRevit?.CookieOriginal;
            }
            else
            {
                ViewButtonProperties.IsVisibility_03 = Visibility.Hidden;
                ViewButtonProperties.NameButton_03 =string.Empty;
                ViewButtonProperties.PathImage_03 = string.Empty;
                ViewButtonProperties.ToolTip_03 = string.Empty;
                ViewButtonProperties.ButtonId_03 = string.Empty;
                ViewButtonProperties.Coockie_03 = string.Empty;
            }
            _isChangeFlowProfile = true;
        }

        /// <summary>
        /// Same pattern, for row 0, column 4, the last slot of the top row.
        /// </summary>
        private void OnAddCommand_04()
        {
            var wrapRevit = AddRevitCommandId(ViewButtonProperties.ButtonId_04 ?? "");
            if (wrapRevit is not null)
            {
                ViewButtonProperties.IsVisibility_04 = Visibility.Visible;
                ViewButtonProperties.NameButton_04 = wrapRevit?.ButtonName;
                ViewButtonProperties.PathImage_04 = wrapRevit?.ImageSource?.ToString()
                    ?? "pack://application:,,,/Revit.ObleVex;component/Images/Icons/dontHaveImageSource.ico";
                ViewButtonProperties.ToolTip_04 = wrapRevit?.ButtonCookie;
                ViewButtonProperties.ButtonId_04 = wrapRevit?.ButtonID;
                ViewButtonProperties.Coockie_04 = wrapRevit?.CookieOriginal;
            }
            else
            {
                ViewButtonProperties.IsVisibility_04 = Visibility.Hidden;
                ViewButtonProperties.NameButton_04 = string.Empty;
                ViewButtonProperties.PathImage_04 = string.Empty;
                ViewButtonProperties.ToolTip_04 = string.Empty;
                ViewButtonProperties.ButtonId_04 = string.Empty;
                ViewButtonProperties.Coockie_04 = string.Empty;
            }
            _isChangeFlowProfile = true;
        }
        /// <summary>
        /// Same pattern, for row 1, column 0.
        /// </summary>
        private void OnAddCommand_10()
        {
            var wrapRevit = AddRevitCommandId(ViewButtonProperties.ButtonId_10 ?? "");
            if (wrapRevit is not null)
            {
                ViewButtonProperties.IsVisibility_10 = Visibility.Visible;
                ViewButtonProperties.NameButton_10 = wrapRevit?.ButtonName;
                ViewButtonProperties.PathImage_10 = wrapRevit?.ImageSource?.ToString()
                    ?? "pack://application:,,,/Revit.ObleVex;component/Images/Icons/dontHaveImageSource.ico";
                ViewButtonProperties.ToolTip_10 = wrapRevit?.ButtonCookie;
                ViewButtonProperties.ButtonId_10 = wrapRevit?.ButtonID;
                ViewButtonProperties.Coockie_10 = wrapRevit?.CookieOriginal;
            }
            else
            {
                ViewButtonProperties.IsVisibility_10 = Visibility.Hidden;
                ViewButtonProperties.NameButton_10 = string.Empty;
                ViewButtonProperties.PathImage_10 = string.Empty;
                ViewButtonProperties.ToolTip_10 = string.Empty;
                ViewButtonProperties.ButtonId_10 = string.Empty;
                ViewButtonProperties.Coockie_10 = string.Empty;
            }
            _isChangeFlowProfile = true;
        }

        /// <summary>
        /// Same pattern, for row 1, column 1, the slot to the left of the centre position.
        /// </summary>
        private void OnAddCommand_11()
        {
            var wrapRevit = AddRevitCommandId(ViewButtonProperties.ButtonId_11 ?? "");
            if (wrapRevit is not null)
            {
                ViewButtonProperties.IsVisibility_11 = Visibility.Visible;
                ViewButtonProperties.NameButton_11 = wrapRevit?.ButtonName;
                ViewButtonProperties.PathImage_11 = wrapRevit?.ImageSource?.ToString()
                    ?? "pack://application:,,,/Revit.ObleVex;component/Images/Icons/dontHaveImageSource.ico";
                ViewButtonProperties.ToolTip_11 = wrapRevit?.ButtonCookie;
                ViewButtonProperties.ButtonId_11 = wrapRevit?.ButtonID;
                ViewButtonProperties.Coockie_11 = wrapRevit?.CookieOriginal;
            }
            else
            {
                ViewButtonProperties.IsVisibility_11 = Visibility.Hidden;
                ViewButtonProperties.NameButton_11 = string.Empty;
                ViewButtonProperties.PathImage_11 = string.Empty;
                ViewButtonProperties.ToolTip_11 = string.Empty;
                ViewButtonProperties.ButtonId_11 = string.Empty;
                ViewButtonProperties.Coockie_11 = string.Empty;
            }
            _isChangeFlowProfile = true;
        }
        /// <summary>
        /// Same pattern, for row 1, column 3. It follows directly after column 1 because the centre
        /// position has no slot.
        /// </summary>
        private void OnAddCommand_13()
        {
            var wrapRevit = AddRevitCommandId(ViewButtonProperties.ButtonId_13 ?? "");
            if (wrapRevit is not null)
            {
                ViewButtonProperties.IsVisibility_13 = Visibility.Visible;
                ViewButtonProperties.NameButton_13 = wrapRevit?.ButtonName;
                ViewButtonProperties.PathImage_13 = wrapRevit?.ImageSource?.ToString()
                    ?? "pack://application:,,,/Revit.ObleVex;component/Images/Icons/dontHaveImageSource.ico";
                ViewButtonProperties.ToolTip_13 = wrapRevit?.ButtonCookie;
                ViewButtonProperties.ButtonId_13 = wrapRevit?.ButtonID;
                ViewButtonProperties.Coockie_13 = wrapRevit?.CookieOriginal;
            }
            else
            {
                ViewButtonProperties.IsVisibility_13 = Visibility.Hidden;
                ViewButtonProperties.NameButton_13 = string.Empty;
                ViewButtonProperties.PathImage_13 = string.Empty;
                ViewButtonProperties.ToolTip_13 = string.Empty;
                ViewButtonProperties.ButtonId_13 = string.Empty;
                ViewButtonProperties.Coockie_13 = string.Empty;
            }
            _isChangeFlowProfile = true;
        }

        /// <summary>
        /// Same pattern, for row 1, column 4.
        /// </summary>
        private void OnAddCommand_14()
        {
            var wrapRevit = AddRevitCommandId(ViewButtonProperties.ButtonId_14 ?? "");
            if (wrapRevit is not null)
            {
                ViewButtonProperties.IsVisibility_14 = Visibility.Visible;
                ViewButtonProperties.NameButton_14 = wrapRevit?.ButtonName;
                ViewButtonProperties.PathImage_14 = wrapRevit?.ImageSource?.ToString()
                    ?? "pack://application:,,,/Revit.ObleVex;component/Images/Icons/dontHaveImageSource.ico";
                ViewButtonProperties.ToolTip_14 = wrapRevit?.ButtonCookie;
                ViewButtonProperties.ButtonId_14 = wrapRevit?.ButtonID;
                ViewButtonProperties.Coockie_14 = wrapRevit?.CookieOriginal;
            }
            else
            {
                ViewButtonProperties.IsVisibility_14 = Visibility.Hidden;
                ViewButtonProperties.NameButton_14 = string.Empty;
                ViewButtonProperties.PathImage_14 = string.Empty;
                ViewButtonProperties.ToolTip_14 = string.Empty;
                ViewButtonProperties.ButtonId_14 = string.Empty;
                ViewButtonProperties.Coockie_14 = string.Empty;
            }
            _isChangeFlowProfile = true;
        }
        /// <summary>
        /// Same pattern, for row 2, column 0.
        /// </summary>
        private void OnAddCommand_20()
        {
            var wrapRevit = AddRevitCommandId(ViewButtonProperties.ButtonId_20 ?? "");
            if (wrapRevit is not null)
            {
                ViewButtonProperties.IsVisibility_20 = Visibility.Visible;
                ViewButtonProperties.NameButton_20 = wrapRevit?.ButtonName;
                ViewButtonProperties.PathImage_20 = wrapRevit?.ImageSource?.ToString()
                    ?? "pack://application:,,,/Revit.ObleVex;component/Images/Icons/dontHaveImageSource.ico";
                ViewButtonProperties.ToolTip_20 = wrapRevit?.ButtonCookie;
                ViewButtonProperties.ButtonId_20 = wrapRevit?.ButtonID;
                ViewButtonProperties.Coockie_20 = wrapRevit?.CookieOriginal;
            }
            else
            {
                ViewButtonProperties.IsVisibility_20 = Visibility.Hidden;
                ViewButtonProperties.NameButton_20 = string.Empty;
                ViewButtonProperties.PathImage_20 = string.Empty;
                ViewButtonProperties.ToolTip_20 = string.Empty;
                ViewButtonProperties.ButtonId_20 = string.Empty;
                ViewButtonProperties.Coockie_20 = string.Empty;
            }
            _isChangeFlowProfile = true;
        }

        /// <summary>
        /// Same pattern, for row 2, column 1.
        /// </summary>
        private void OnAddCommand_21()
        {
            var wrapRevit = AddRevitCommandId(ViewButtonProperties.ButtonId_21 ?? "");
            if (wrapRevit is not null)
            {
                ViewButtonProperties.IsVisibility_21 = Visibility.Visible;
                ViewButtonProperties.NameButton_21 = wrapRevit?.ButtonName;
                ViewButtonProperties.PathImage_21 = wrapRevit?.ImageSource?.ToString()
                    ?? "pack://application:,,,/Revit.ObleVex;component/Images/Icons/dontHaveImageSource.ico";
                ViewButtonProperties.ToolTip_21 = wrapRevit?.ButtonCookie;
                ViewButtonProperties.ButtonId_21 = wrapRevit?.ButtonID;
                ViewButtonProperties.Coockie_21 = wrapRevit?.CookieOriginal;
            }
            else
            {
                ViewButtonProperties.IsVisibility_21 = Visibility.Hidden;
                ViewButtonProperties.NameButton_21 = string.Empty;
                ViewButtonProperties.PathImage_21 = string.Empty;
                ViewButtonProperties.ToolTip_21 = string.Empty;
                ViewButtonProperties.ButtonId_21 = string.Empty;
                ViewButtonProperties.Coockie_21 = string.Empty;
            }
            _isChangeFlowProfile = true;
        }
        /// <summary>
        /// Same pattern, for row 2, column 2.
        /// </summary>
        private void OnAddCommand_22()
        {
            var wrapRevit = AddRevitCommandId(ViewButtonProperties.ButtonId_22 ?? "");
            if (wrapRevit is not null)
            {
                ViewButtonProperties.IsVisibility_22 = Visibility.Visible;
                ViewButtonProperties.NameButton_22 = wrapRevit?.ButtonName;
                ViewButtonProperties.PathImage_22 = wrapRevit?.ImageSource?.ToString()
                    ?? "pack://application:,,,/Revit.ObleVex;component/Images/Icons/dontHaveImageSource.ico";
                ViewButtonProperties.ToolTip_22 = wrapRevit?.ButtonCookie;
                ViewButtonProperties.ButtonId_22 = wrapRevit?.ButtonID;
                ViewButtonProperties.Coockie_22 = wrapRevit?.CookieOriginal;
            }
            else
            {
                ViewButtonProperties.IsVisibility_22 = Visibility.Hidden;
                ViewButtonProperties.NameButton_22 = string.Empty;
                ViewButtonProperties.PathImage_22 = string.Empty;
                ViewButtonProperties.ToolTip_22 = string.Empty;
                ViewButtonProperties.ButtonId_22 = string.Empty;
                ViewButtonProperties.Coockie_22 = string.Empty;
            }
            _isChangeFlowProfile = true;
        }

        /// <summary>
        /// Same pattern, for row 2, column 3.
        /// </summary>
        private void OnAddCommand_23()
        {
            var wrapRevit = AddRevitCommandId(ViewButtonProperties.ButtonId_23 ?? "");
            if (wrapRevit is not null)
            {
                ViewButtonProperties.IsVisibility_23 = Visibility.Visible;
                ViewButtonProperties.NameButton_23 = wrapRevit?.ButtonName;
                ViewButtonProperties.PathImage_23 = wrapRevit?.ImageSource?.ToString()
                    ?? "pack://application:,,,/Revit.ObleVex;component/Images/Icons/dontHaveImageSource.ico";
                ViewButtonProperties.ToolTip_23 = wrapRevit?.ButtonCookie;
                ViewButtonProperties.ButtonId_23 = wrapRevit?.ButtonID;
                ViewButtonProperties.Coockie_23 = wrapRevit?.CookieOriginal;
            }
            else
            {
                ViewButtonProperties.IsVisibility_23 = Visibility.Hidden;
                ViewButtonProperties.NameButton_23 = string.Empty;
                ViewButtonProperties.PathImage_23 = string.Empty;
                ViewButtonProperties.ToolTip_23 = string.Empty;
                ViewButtonProperties.ButtonId_23 = string.Empty;
                ViewButtonProperties.Coockie_23 = string.Empty;
            }
            _isChangeFlowProfile = true;
        }

        /// <summary>
        /// Same pattern, for row 2, column 4, the last of the fourteen slots.
        /// </summary>
        private void OnAddCommand_24()
        {
            var wrapRevit = AddRevitCommandId(ViewButtonProperties.ButtonId_24 ?? "");
            if (wrapRevit is not null)
            {
                ViewButtonProperties.IsVisibility_24 = Visibility.Visible;
                ViewButtonProperties.NameButton_24 = wrapRevit?.ButtonName;
                ViewButtonProperties.PathImage_24 = wrapRevit?.ImageSource?.ToString()
                    ?? "pack://application:,,,/Revit.ObleVex;component/Images/Icons/dontHaveImageSource.ico";
                ViewButtonProperties.ToolTip_24 = wrapRevit?.ButtonCookie;
                ViewButtonProperties.ButtonId_24 = wrapRevit?.ButtonID;
                ViewButtonProperties.Coockie_24 = wrapRevit?.CookieOriginal;
            }
            else
            {
                ViewButtonProperties.IsVisibility_24 = Visibility.Hidden;
                ViewButtonProperties.NameButton_24 = string.Empty;
                ViewButtonProperties.PathImage_24 = string.Empty;
                ViewButtonProperties.ToolTip_24 = string.Empty;
                ViewButtonProperties.ButtonId_24 = string.Empty;
                ViewButtonProperties.Coockie_24 = string.Empty;
            }
            _isChangeFlowProfile = true;
        }

        /// <summary>
        /// Shows the command picker modally, seeded with the slot's current id and the ribbon item
        /// list gathered at construction. Afterwards it returns whatever item the picker's view
        /// model holds, or null if it holds none.
        /// </summary>
        private WrapRevitRibbonItem? AddRevitCommandId(string buttonId)
        {
            var addRevitCommandWindow = new AddRevitCommand_View();
            var addRevitCommandContext = new AddRevitCommand_ViewModel(buttonId,_allRevitRibbonItems);
            addRevitCommandWindow.DataContext = addRevitCommandContext;
            // The picker's view model closes its own window by raising CloseWindow. The handler is
            // attached before ShowDialog, because ShowDialog blocks until the window closes.
            addRevitCommandContext.CloseWindow += (s, e) => addRevitCommandWindow.Close();

            addRevitCommandWindow.ShowDialog();

            if (addRevitCommandContext.WrapRevitRibbonItem != null)
            {
                return addRevitCommandContext.WrapRevitRibbonItem;
            }
            return null;
        }
        #endregion

        #region Window Command
        /// <summary>
        /// Discards in-memory changes by reloading the stored profile set and re-taking from it the
        /// selected profile and both hotkey parts. Only the shared statics are reset; nothing here
        /// applies a theme or calls the hotkey handler.
        /// </summary>
        private void OnCancelSettingCommand()
        {
            GlobalDataApplication.CurrentUserProfiles = UserProfileService.ReadUserProfiles();

            GlobalDataApplication.CurrentFlowProfile = GlobalDataApplication.CurrentUserProfiles?.SelectedProfile!;
            GlobalDataApplication.ModifierKey = GlobalDataApplication.CurrentUserProfiles?.ModifierKey;
            GlobalDataApplication.HookKey = GlobalDataApplication.CurrentUserProfiles?.HookKey;
            OnCloseWindow();
        }
        /// <summary>
        /// Writes everything, then closes. If writing throws, the exception propagates and
        /// CloseWindow is not raised.
        /// </summary>
        private void OnSaveSettingCommand()
        {
            SaveUserProfiles();
            OnCloseWindow();
        }

        /// <summary>
        /// Rebuilds the current profile from the grid and swaps it into FlowProfiles at the current
        /// profile's Index, then makes it both the selected and the current profile. A fresh object
        /// replaces the old one, so references held to the previous profile object no longer match
        /// the list.
        /// </summary>
        private void SaveFlowProfile(
            string flowProfileName,
            ViewButtonProperties viewButtonProperties,
            ViewTypes view_type = ViewTypes.None)
        {
            // The name comes from the FlowProfileName property and the index from the current
            // profile. This must therefore run while CurrentFlowProfile and FlowProfileName still
            // describe the profile being shown.
            var flowProfile = new FlowProfile(FlowProfileName, 
                GlobalDataApplication.CurrentFlowProfile.Index, 
                ViewTypes.None);

            // The view type is set after construction. The callers shown here all use the default,
            // None.
            flowProfile.ViewType = view_type;
            //0
            var button = new FlowButton(
                viewButtonProperties.NameButton_00, 
                viewButtonProperties.ButtonId_00,
                viewButtonProperties.PathImage_00 ?? string.Empty, 
                0, 
                0, 
                viewButtonProperties.Coockie_00);
            // Each slot becomes one FlowButton, built from its name, id, icon path, row, column
            // and cookie. A null icon path is stored as empty, while other null fields are passed
            // on unchanged.
            flowProfile.Buttons.Add(button);
            button = new FlowButton(
                viewButtonProperties.NameButton_01, 
                viewButtonProperties.ButtonId_01,
                viewButtonProperties.PathImage_01 ?? string.Empty, 
                0, 
                1, 
                viewButtonProperties.Coockie_01);
            flowProfile.Buttons.Add(button);
            button = new FlowButton(
                viewButtonProperties.NameButton_02, 
                viewButtonProperties.ButtonId_02,
                viewButtonProperties.PathImage_02 ?? string.Empty, 
                0, 
                2, 
                viewButtonProperties.Coockie_02);
            flowProfile.Buttons.Add(button);
            button = new FlowButton(
                viewButtonProperties.NameButton_03, 
                viewButtonProperties.ButtonId_03,
                viewButtonProperties.PathImage_03 ?? string.Empty, 
                0, 
                3, 
                viewButtonProperties.Coockie_03);
            flowProfile.Buttons.Add(button);
            button = new FlowButton(
                viewButtonProperties.NameButton_04, 
                viewButtonProperties.ButtonId_04,
                viewButtonProperties.PathImage_04 ?? string.Empty, 
                0, 
                4, 
                viewButtonProperties.Coockie_04);
            flowProfile.Buttons.Add(button);            
            //1
            button = new FlowButton(
                viewButtonProperties.NameButton_10, 
                viewButtonProperties.ButtonId_10,
                viewButtonProperties.PathImage_10 ?? string.Empty, 
                1, 
                0, 
                viewButtonProperties.Coockie_10);
            flowProfile.Buttons.Add(button);
            button = new FlowButton(
                viewButtonProperties.NameButton_11, 
                viewButtonProperties.ButtonId_11,
                viewButtonProperties.PathImage_11 ?? string.Empty, 
                1, 
                1, 
                viewButtonProperties.Coockie_11);
            flowProfile.Buttons.Add(button);
            // Row 1 jumps from column 1 to column 3, because the centre position has no slot.
            button = new FlowButton(
                viewButtonProperties.NameButton_13, 
                viewButtonProperties.ButtonId_13,
                viewButtonProperties.PathImage_13 ?? string.Empty, 
                1, 
                3, 
                viewButtonProperties.Coockie_13);
            flowProfile.Buttons.Add(button);
            button = new FlowButton(
                viewButtonProperties.NameButton_14, 
                viewButtonProperties.ButtonId_14,
                viewButtonProperties.PathImage_14 ?? string.Empty, 
                1, 
                4, 
                viewButtonProperties.Coockie_14);
            flowProfile.Buttons.Add(button);
            //2
            button = new FlowButton(
                viewButtonProperties.NameButton_20, 
                viewButtonProperties.ButtonId_20,
                viewButtonProperties.PathImage_20 ?? string.Empty, 
                2, 
                0, 
                viewButtonProperties.Coockie_20);
            flowProfile.Buttons.Add(button);
            button = new FlowButton(
                viewButtonProperties.NameButton_21, 
                viewButtonProperties.ButtonId_21,
                viewButtonProperties.PathImage_21 ?? string.Empty, 
                2, 
                1, 
                viewButtonProperties.Coockie_21);
            flowProfile.Buttons.Add(button);
            button = new FlowButton(
                viewButtonProperties.NameButton_22, 
                viewButtonProperties.ButtonId_22,
                viewButtonProperties.PathImage_22 ?? string.Empty, 
                2, 
                2, 
                viewButtonProperties.Coockie_22);
            flowProfile.Buttons.Add(button);
            button = new FlowButton(
                viewButtonProperties.NameButton_23, 
                viewButtonProperties.ButtonId_23,
                viewButtonProperties.PathImage_23 ?? string.Empty, 
                2, 
                3, 
                viewButtonProperties.Coockie_23);
            flowProfile.Buttons.Add(button);
            button = new FlowButton(
                viewButtonProperties.NameButton_24, 
                viewButtonProperties.ButtonId_24,
                viewButtonProperties.PathImage_24 ?? string.Empty, 
                2, 
                4, 
                viewButtonProperties.Coockie_24);
            flowProfile.Buttons.Add(button);

            // Removing by Index and then inserting at that same number keeps Index equal to list
            // position. For example, with profiles 0, 1 and 2 and current profile 1, entry 1 is
            // removed, leaving two, and the new one is inserted at position 1. Insert throws
            // ArgumentOutOfRangeException if the index is greater than the remaining count.
            GlobalDataApplication.CurrentUserProfiles.FlowProfiles
                .RemoveAll(it => it.Index == GlobalDataApplication.CurrentFlowProfile.Index);
            GlobalDataApplication.CurrentUserProfiles.FlowProfiles
                .Insert(GlobalDataApplication.CurrentFlowProfile.Index, flowProfile);
            // Looks the entry up again by Index. While the invariant holds, this finds the profile
            // just inserted.
            GlobalDataApplication.CurrentUserProfiles.SelectedProfile = GlobalDataApplication
                        .CurrentUserProfiles.FlowProfiles.Where(it => it.Index == GlobalDataApplication.CurrentFlowProfile!.Index)
                        .FirstOrDefault()!;
            GlobalDataApplication.CurrentFlowProfile = GlobalDataApplication.CurrentUserProfiles.SelectedProfile; 
            
            // Grid and profile now agree, so a later save rebuilds the profile only if another
            // slot is edited.
            _isChangeFlowProfile = false;
        }
        /// <summary>
        /// Rebuilds the current profile only when a slot was edited, then copies the chosen keys,
        /// name and selection into the profile set. It re-arms the global hotkey and writes the set
        /// to storage. The handler is updated before writing, so if writing throws, the new keys
        /// are still active.
        /// </summary>
        private void SaveUserProfiles()
        {
            if (_isChangeFlowProfile)
                SaveFlowProfile(FlowProfileName, 
                    ViewButtonProperties);
            
            GlobalDataApplication.CurrentUserProfiles.ModifierKey = SelectedModificationKey;
            // Stored as the Keys enum name produced by ToString.
            GlobalDataApplication.CurrentUserProfiles.HookKey = SelectedHookKey.ToString();
            // Always copies the shown name, so a rename persists even when no slot was edited.
            GlobalDataApplication.CurrentFlowProfile.Name = FlowProfileName;
            GlobalDataApplication.CurrentUserProfiles.SelectedProfile
                       = GlobalDataApplication.CurrentFlowProfile;
            // Applies the new modifier and hook key to the running global hotkey handler.
            GlobalDataApplication.GlobalHotkeyHandler.SetKeys(GlobalDataApplication.CurrentUserProfiles);
            UserProfileService.WriteUserProfiles(GlobalDataApplication.CurrentUserProfiles);
        }
        #endregion

        #region Key Events
        /// <summary>
        /// Wheel down (negative Delta) moves to the next profile, and wheel up moves to the
        /// previous one; at either end nothing happens. Before switching, the grid is written back
        /// into the current profile, because the neighbour is about to overwrite the view
        /// properties. A Delta of zero is handled as wheel up.
        /// </summary>
        public void EventMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            var lastIndex = GlobalDataApplication.CurrentUserProfiles.FlowProfiles.Count - 1;
            if (e.Delta < 0)//down
            {
                if (GlobalDataApplication.CurrentFlowProfile.Index < lastIndex)
                {
                    // Writes the shown grid into the current profile and clears the pending-edit
                    // flag, even when no slot was edited.
                    SaveFlowProfile(FlowProfileName,
                        ViewButtonProperties);
                    // Neighbours are found by Index plus one. FirstOrDefault runs before the
                    // assignment, so the lambda still reads the profile just saved. For example,
                    // at index 1 of three profiles, scrolling down selects index 2, and scrolling
                    // down again does nothing because 2 is not below lastIndex 2.
                    GlobalDataApplication.CurrentFlowProfile = GlobalDataApplication.CurrentUserProfiles.FlowProfiles
                        .FirstOrDefault(it => it.Index == GlobalDataApplication.CurrentFlowProfile.Index + 1);
                    _viewPropertiesService?.SetViewActiveFlowProfile(
                        GlobalDataApplication.CurrentFlowProfile);

                    FlowProfileName = GlobalDataApplication.CurrentFlowProfile?.Name
                            ?? "Пустой профиль";
                }
            }
            else//up
            {
                if (GlobalDataApplication.CurrentFlowProfile.Index > 0)
                {
                    SaveFlowProfile(FlowProfileName,
                        ViewButtonProperties);
                    // Mirror of the downward case: Index minus one, evaluated against the profile
                    // just saved, so at index 0 this branch is never reached.
                    GlobalDataApplication.CurrentFlowProfile = GlobalDataApplication.CurrentUserProfiles.FlowProfiles
                        .FirstOrDefault(it => it.Index == GlobalDataApplication.CurrentFlowProfile.Index - 1);
                    _viewPropertiesService?.SetViewActiveFlowProfile(
                        GlobalDataApplication.CurrentFlowProfile);

                    FlowProfileName = GlobalDataApplication.CurrentFlowProfile?.Name
                            ?? "Пустой профиль";
                }
            }
        }
        #endregion

        #region WindowEvents
        /// <summary>
        /// Raised with this view model as the sender and empty arguments by save, cancel and
        /// Escape.
        /// </summary>
        public event EventHandler CloseWindow;
        private void OnCloseWindow()
        {
            CloseWindow?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler HideWindow;
        private void OnHideWindow()
        {
            HideWindow?.Invoke(this, EventArgs.Empty);
        }
        public event EventHandler ShowWindow;
        private void OnShowWindow()
        {
            ShowWindow?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Any key other than Escape is ignored. Escape acts as cancel: it re-reads the stored
        /// profiles and closes without saving.
        /// </summary>
        internal void EscDown(object s,System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                OnCancelSettingCommand();
            }
        }
        #endregion

        #endregion
    }
    #endregion
}
