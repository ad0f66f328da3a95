/*
 * Backs a settings window that edits a list of button profiles and the modifier and hook keys
 * given to the global hotkey handler. Each profile has fourteen slots, and each slot is filled
 * with a ribbon item chosen in a picker dialog. Profiles live in the shared GlobalDataApplication
 * state, and the one on screen is CurrentFlowProfile. Slot edits first go into
 * ViewButtonProperties and raise the _isChangeFlowProfile flag. SaveFlowProfile then copies them
 * into a fresh profile object that replaces the stored one, before the view is reloaded through
 * ViewPropertiesService. Save writes everything through UserProfileService, while Cancel and
 * Escape re-read storage and drop the in-memory changes.
 */
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Revit.PelbeRen.Models.HotKeyModels;
using System.Windows.Forms;
using Revit.PelbeRen.Commands.PelbeRenCommand;
using Revit.PelbeRen.Services;
using Revit.PelbeRen.Models.RevitRibbonItems;
using Revit.PelbeRen.Models;
using System.Reflection;
using Revit.PelbeRen.Commands.PelbeRenSettingCommand.Views;
using Revit.PelbeRen.Enums;
using Revit.PelbeRen.Models.Windows;

namespace Revit.PelbeRen.Commands.PelbeRenSettingCommand.ViewModels
{
  /// <summary>
  /// Each profile's Index is kept equal to its position in FlowProfiles. SaveFlowProfile inserts at
  /// Index, removal renumbers the profiles after the removed one, and a new profile takes the old
  /// count as its Index. Methods that reach SaveFlowProfile or SaveUserProfiles need a non-null
  /// CurrentFlowProfile, because both read its Index or Name directly.
  /// </summary>
  internal class Setting_ViewModel : BindableBase
  {
    /// <summary>
    /// Used only in the constructor, to load the ribbon item list once.
    /// </summary>
    private Services.RevitCommandService _revitCommandService;
    /// <summary>
    /// Receives the three view property objects at construction. SetViewActiveFlowProfile is called
    /// on it with the new current profile each time the shown profile changes, and after a reset or
    /// rename.
    /// </summary>
    private ViewPropertiesService _viewPropertiesService;
    /// <summary>
    /// Set by every slot command and cleared only by SaveFlowProfile. Rename and SaveUserProfiles
    /// check it to decide whether the view slots still need copying into the stored profile.
    /// Switching and adding profiles save regardless of it.
    /// </summary>
    private bool _isChangeFlowProfile = false;

    /// <summary>
    /// Loaded once, and every picker dialog receives this same list, so ribbon items are not
    /// re-read while the window stays open.
    /// </summary>
    private List<WrapRevitRibbonItem> _allRevitRibbonItems;
    private List<string> _modificationKeySource;
    /// <summary>
    /// Modifier key choices held as strings, so the selection can be stored as text without
    /// conversion.
    /// </summary>
    public List<string> ModificationKeySource
    {
      get
      {
        return _modificationKeySource;
      }
      set
      {
        _modificationKeySource = value;
        RaisePropertyChanged(nameof(ModificationKeySource));
      }
    }

    private string _selectedModificationKey;
    /// <summary>
    /// Saved unchanged into the user profiles' ModifierKey by SaveUserProfiles.
    /// </summary>
    public string SelectedModificationKey
    {
      get
      {
        return _selectedModificationKey;
      }
      set
      {
        _selectedModificationKey = value;
        RaisePropertyChanged(nameof(SelectedModificationKey));
      }

    }

    private List<Keys> _hookKeyItemSource = new List<Keys>();
    /// <summary>
    /// Hook key choices; the constructor picks SelectedHookKey from this list.
    /// </summary>
    public List<Keys> HookKeyItemSource
    {
      get { return _hookKeyItemSource; }
      set
      {
        _hookKeyItemSource = value;
        RaisePropertyChanged(nameof(HookKeyItemSource));
      }
    }

    private Keys _selectedHookKey;
    /// <summary>
    /// Written back on save as the Keys enum name produced by ToString.
    /// </summary>
    public Keys SelectedHookKey
    {
      get
      {
        return _selectedHookKey;
      }
      set
      {
        _selectedHookKey = value;
        RaisePropertyChanged(nameof(SelectedHookKey));
      }
    }

    private ViewButtonProperties _viewButtonProperties = new ViewButtonProperties();

    /// <summary>
    /// Holds the fourteen slots the view binds to, named by a two-digit suffix: 00–04, 10, 11, 13,
    /// 14 and 20–24. Edits stay here until SaveFlowProfile copies them into a profile. The
    /// properties service receives the instance created by the field initializer.
    /// </summary>
    public ViewButtonProperties ViewButtonProperties
    {
      get { return _viewButtonProperties; }
      set
      {
        _viewButtonProperties = value;
        RaisePropertyChanged(nameof(ViewButtonProperties));
      }
    }

    private ViewBackgroundProperties _viewBackgroundProperties = new ViewBackgroundProperties();

    /// <summary>
    /// Passed to ViewPropertiesService with the other two property objects; this class reads and
    /// writes none of its members itself.
    /// </summary>
    public ViewBackgroundProperties ViewBackgroundProperties
    {
      get { return _viewBackgroundProperties; }
      set
      {
        _viewBackgroundProperties = value;
        RaisePropertyChanged(nameof(ViewBackgroundProperties));
      }
    }

    private ViewProfileProperties _viewProfileProperties = new ViewProfileProperties();

    /// <summary>
    /// Within this class, only SetFlowProfileInView writes to it, through its IsEnabled_0N flags.
    /// </summary>
    public ViewProfileProperties ViewProfileProperties
    {
      get { return _viewProfileProperties; }
      set
      {
        _viewProfileProperties = value;
        RaisePropertyChanged(nameof(ViewProfileProperties));
      }
    }

    private string _flowProfileName;
    /// <summary>
    /// Name of the current profile as shown. SaveFlowProfile and SaveUserProfiles take the profile
    /// name from here, not from the profile object.
    /// </summary>
    public string FlowProfileName
    {
      get { return _flowProfileName; }

      set
      {
        _flowProfileName = value;
        RaisePropertyChanged(nameof(FlowProfileName));
      }
    }

    /// <summary>
    /// Built once from the executing assembly's version, with a Russian label in front.
    /// </summary>
    public string CurrentLicenseVersion { get; private set; }

    /// <summary>
    /// Each AddCommand_XX edits the slot with the same suffix. There is no _12 because the middle
    /// group has no slot 2.
    /// </summary>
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


    /// <summary>
    /// Order matters here: the ribbon items are loaded before any picker can open, and the
    /// properties service exists before it is pointed at the current profile. A null current
    /// profile is passed through as it is.
    /// </summary>
    public Setting_ViewModel()
    {
      CurrentLicenseVersion = "Версия: " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
      _revitCommandService = new RevitCommandService();
      _allRevitRibbonItems = _revitCommandService.GetWrapRibbonItems();
      _viewPropertiesService = new ViewPropertiesService(ViewButtonProperties, ViewBackgroundProperties, ViewProfileProperties);
      _viewPropertiesService?.SetViewActiveFlowProfile(GlobalDataApplication.CurrentFlowProfile);
      // Falls back to a fixed Russian placeholder name when no profile is current.
      FlowProfileName = (GlobalDataApplication.CurrentFlowProfile?.Name ?? "Пустой профиль");

      ModificationKeySource = InputKeys.GetModificationHookKeys();
      // Kept as the text form of the handler's modifiers, because the modifier selection is a
      // string.
      SelectedModificationKey = GlobalDataApplication.GlobalHotkeyHandler.GetModifiersKey().ToString();

      HookKeyItemSource = InputKeys.GetCommonHookKeys();
      // First throws if the handler's current hook key is not in the common hook key list, so that
      // list must hold every key the handler can have.
      SelectedHookKey = HookKeyItemSource.First(it => it == GlobalDataApplication.GlobalHotkeyHandler.GetHookKey());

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

      AddProfileCommand = new DelegateCommand(OnAddProfileCommand);
      RemoveProfileCommand = new DelegateCommand(OnRemoveProfileCommand);
      ResetButtonsCurrentProfile = new DelegateCommand(OnResetButtonsCurrentProfile);

      RenameProfile = new DelegateCommand(OnRenameProfile);

      SaveSettingCommand = new DelegateCommand(OnSaveSettingCommand);
      CancelSettingCommand = new DelegateCommand(OnCancelSettingCommand);
    }

    /// <summary>
    /// The dialog is seeded with the current name. A non-empty result renames the global current
    /// profile and the bound name together, then reloads the view from that profile. An empty
    /// result shows the invalid-name message and changes nothing.
    /// </summary>
    private void OnRenameProfile()
    {
      var profileNameWindow = new ContentWindow(FlowProfileName);
      profileNameWindow.ShowDialog();
      if (!string.IsNullOrEmpty(profileNameWindow.AddedProfileName))
      {
        var inputProfileName = profileNameWindow.AddedProfileName;
        GlobalDataApplication.CurrentFlowProfile.Name = inputProfileName;
        FlowProfileName = inputProfileName;
        // Pending slot edits are written into the profile before the view is reloaded from it.
        if (_isChangeFlowProfile) SaveFlowProfile(FlowProfileName, ViewButtonProperties);
        _viewPropertiesService?.SetViewActiveFlowProfile(GlobalDataApplication.CurrentFlowProfile);
      }
      else
      {
        var emptyProfileNameWindow = WindowService.CreateMessageWindow(ErrorCodesService.InvalidProfileName);
        emptyProfileNameWindow.ShowDialog();
      }
    }


    /// <summary>
    /// An empty name shows the invalid-name message only when the dialog was not cancelled, so
    /// cancelling adds nothing and shows nothing.
    /// </summary>
    private void OnAddProfileCommand()
    {
      var addProfileNameWindow = new ContentWindow("");
      addProfileNameWindow.ShowDialog();
      if (string.IsNullOrEmpty(addProfileNameWindow.AddedProfileName))
      {
        if (!addProfileNameWindow.CancelButton)
        {
          var emptyProfileNameWindow = WindowService.CreateMessageWindow(ErrorCodesService.InvalidProfileName);
          emptyProfileNameWindow.ShowDialog();
        }
      }
      else
      {
        // Read before the new profile is added; the same value becomes the new profile's Index.
        int profileCount = GlobalDataApplication.CurrentUserProfiles.FlowProfiles.Count;
        // The check uses the count before the add, so up to five profiles can exist: with five
        // profiles the count is 5 and the overflow message is shown.
        if (profileCount < 5)
        {
          // Runs before FlowProfileName changes, so the outgoing profile is saved under its own
          // name and index. It saves even when no slot was edited.
          SaveFlowProfile(FlowProfileName, ViewButtonProperties);
          FlowProfileName = addProfileNameWindow.AddedProfileName;
          // Example: with three profiles at indexes 0–2, the new one gets index 3 and is appended
          // at list position 3, so Index and position still agree.
          var flowProfile = CreateNewEmptyFlowProfile(FlowProfileName, profileCount);
          GlobalDataApplication.CurrentUserProfiles.FlowProfiles.Add(flowProfile);
          GlobalDataApplication.CurrentFlowProfile = flowProfile;
          GlobalDataApplication.CurrentFlowProfile.Index = flowProfile.Index;
          _viewPropertiesService?.SetViewActiveFlowProfile(GlobalDataApplication.CurrentFlowProfile);
        }
        else
        {
          var overflowProfileNameWindow = WindowService.CreateMessageWindow(ErrorCodesService.ProfileOverflow);
          overflowProfileNameWindow.ShowDialog();
        }
      }
    }

    /// <summary>
    /// Removes the current profile by list position, which relies on Index equal to position. It
    /// then renumbers the profiles after it and selects a neighbour. The only remaining profile
    /// cannot be removed, and pending slot edits are not saved before the view reloads.
    /// </summary>
    private void OnRemoveProfileCommand()
    {
      int indexSelectedProfile = GlobalDataApplication.CurrentFlowProfile?.Index ?? 0;
      int countProfiles = GlobalDataApplication.CurrentUserProfiles.FlowProfiles.Count;
      if (countProfiles == 1)
      {
        var messageWindow = WindowService.CreateMessageWindow(ErrorCodesService.DeleteLastProfile);
        messageWindow.ShowDialog();
      }
      else
      {
        // With no current profile, index 0 is used; an Index at or beyond the count does nothing.
        if (indexSelectedProfile < countProfiles)
        {
          GlobalDataApplication.CurrentUserProfiles.FlowProfiles.RemoveAt(indexSelectedProfile);
          // Example: removing index 1 of four leaves three. Positions 1 and 2 are renumbered 1 and
          // 2, and the profile that used to have index 2 becomes the current one.
          ChangeFlowProfiles(indexSelectedProfile, countProfiles - 1);
          // After removing the last position, nothing has that index any more, so the previous one
          // is chosen: removing index 3 of four selects index 2.
          if (indexSelectedProfile == (countProfiles - 1)) indexSelectedProfile--;

          // FirstOrDefault gives null when no index matches, and the name below then falls back to
          // the placeholder.
          GlobalDataApplication.CurrentFlowProfile = GlobalDataApplication.CurrentUserProfiles.FlowProfiles.FirstOrDefault(it => it.Index == indexSelectedProfile);
          _viewPropertiesService?.SetViewActiveFlowProfile(GlobalDataApplication.CurrentFlowProfile);
          FlowProfileName = (GlobalDataApplication.CurrentFlowProfile?.Name ?? "Пустой профиль");
        }
      }
    }

    /// <summary>
    /// Sets each profile's Index to its list position, from indexSelectedProfile up to but not
    /// including countProfiles, which callers pass as the list size after removal. Starting at the
    /// removed position is enough, because earlier profiles did not move.
    /// </summary>
    private void ChangeFlowProfiles(int indexSelectedProfile, int countProfiles)
    {
      for (int i = indexSelectedProfile; i < countProfiles; i++)
      {
        var flowProfile = GlobalDataApplication.CurrentUserProfiles.FlowProfiles[i];
        flowProfile.Index = i;
      }
    }

    /// <summary>
    /// Blanks the current profile's buttons in place in the shared list. Storage sees the change
    /// only after Save, and Cancel's re-read undoes it. The pending-edit flag is left as it was.
    /// </summary>
    private void OnResetButtonsCurrentProfile()
    {
      FlowProfile currentFlowProfile = GlobalDataApplication.CurrentFlowProfile;
      ResetFlowButtons(currentFlowProfile);
      _viewPropertiesService.SetViewActiveFlowProfile(GlobalDataApplication.CurrentFlowProfile);
    }

    /// <summary>
    /// A null profile is ignored. Each button keeps its two position numbers; only its name,
    /// command id, cookie and icon path become empty.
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
    /// Adds fourteen blank buttons whose two numbers are the digits of the slot suffixes, in the
    /// same order SaveFlowProfile uses: 0,0 to 0,4, then 1,0, 1,1, 1,3, 1,4, then 2,0 to 2,4.
    /// profileCount becomes the profile's Index.
    /// </summary>
    private FlowProfile CreateNewEmptyFlowProfile(string flowProfileName, int profileCount)
    {
      var flowProfile = new FlowProfile(flowProfileName, profileCount);
      var button = new FlowButton("", "", "", 0, 0, "");
      flowProfile.Buttons.Add(button);
      button = new FlowButton("", "", "", 0, 1, "");
      flowProfile.Buttons.Add(button);
      button = new FlowButton("", "", "", 0, 2, "");
      flowProfile.Buttons.Add(button);
      button = new FlowButton("", "", "", 0, 3, "");
      flowProfile.Buttons.Add(button);
      button = new FlowButton("", "", "", 0, 4, "");
      flowProfile.Buttons.Add(button);

      // Position 1,2 is skipped, matching the view, which has no slot 12.
      button = new FlowButton("", "", "", 1, 0, "");
      flowProfile.Buttons.Add(button);
      button = new FlowButton("", "", "", 1, 1, "");
      flowProfile.Buttons.Add(button);
      button = new FlowButton("", "", "", 1, 3, "");
      flowProfile.Buttons.Add(button);
      button = new FlowButton("", "", "", 1, 4, "");
      flowProfile.Buttons.Add(button);

      button = new FlowButton("", "", "", 2, 0, "");
      flowProfile.Buttons.Add(button);
      button = new FlowButton("", "", "", 2, 1, "");
      flowProfile.Buttons.Add(button);
      button = new FlowButton("", "", "", 2, 2, "");
      flowProfile.Buttons.Add(button);
      button = new FlowButton("", "", "", 2, 3, "");
      flowProfile.Buttons.Add(button);
      button = new FlowButton("", "", "", 2, 4, "");
      flowProfile.Buttons.Add(button);

      return flowProfile;
    }

    /// <summary>
    /// Maps profile Index 0–4 to IsEnabled_01–IsEnabled_05 and sets only that one flag. A null
    /// profile counts as index 0, and an index above 4 sets nothing. Flags already set are not
    /// cleared.
    /// </summary>
    private void SetFlowProfileInView(FlowProfile currentFlowProfile)
    {
      int index = currentFlowProfile?.Index ?? 0;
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


    /// <summary>
    /// Opens the picker seeded with the slot's current command id, or an empty string when none is
    /// set. A returned item fills the slot with its name, its image as a string, its ButtonCookie
    /// as tooltip, its ButtonID, and its CookieOriginal as the stored cookie. An item with no image
    /// gets the bundled placeholder icon. No item empties and hides the slot. Either way the slot
    /// is marked changed, so a later save copies it.
    /// </summary>
    private void OnAddCommand_00()
    {
      var wrapRevitRibbonItem = AddRevitCommandId(ViewButtonProperties.ButtonId_00 ?? "");
      if (wrapRevitRibbonItem != null)
      {
        ViewButtonProperties.IsVisibility_00 = Visibility.Visible;
        ViewButtonProperties.NameButton_00 = wrapRevitRibbonItem.ButtonName;
        ViewButtonProperties.PathImage_00 = wrapRevitRibbonItem.ImageSource?.ToString() ?? "pack://application:,,,/Revit.PelbeRen;component/Images/Icons/dontHaveImageSource.ico";
        ViewButtonProperties.ToolTip_00 = wrapRevitRibbonItem.ButtonCookie;
        ViewButtonProperties.ButtonId_00 = wrapRevitRibbonItem.ButtonID;
        ViewButtonProperties.Coockie_00 = wrapRevitRibbonItem.CookieOriginal;
      }
      else
      {
        ViewButtonProperties.IsVisibility_00 = Visibility.Hidden;
        ViewButtonProperties.NameButton_00 = string.Empty;
        ViewButtonProperties.PathImage_00 = string.Empty;
        ViewButtonProperties.ToolTip_00 = string.Empty;
        ViewButtonProperties.ButtonId_00 = string.Empty;
        ViewButtonProperties.Coockie_00 = string.Empty;
      }
      _isChangeFlowProfile = true;
    }

    /// <summary>
    /// Same steps as OnAddCommand_00 for slot 01, which SaveFlowProfile stores as button 0,1.
    /// </summary>
    private void OnAddCommand_01()
    {
      var wrapRevitRibbonItem = AddRevitCommandId(ViewButtonProperties.ButtonId_01 ?? "");
      if (wrapRevitRibbonItem != null)
      {
        ViewButtonProperties.IsVisibility_01 = Visibility.Visible;
        ViewButtonProperties.NameButton_01 = wrapRevitRibbonItem.ButtonName;
        ViewButtonProperties.PathImage_01 = wrapRevitRibbonItem.ImageSource?.ToString() ?? "pack://application:,,,/Revit.PelbeRen;component/Images/Icons/dontHaveImageSource.ico";
        ViewButtonProperties.ToolTip_01 = wrapRevitRibbonItem.ButtonCookie;
        ViewButtonProperties.ButtonId_01 = wrapRevitRibbonItem.ButtonID;
        ViewButtonProperties.Coockie_01 = wrapRevitRibbonItem.CookieOriginal;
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
    /// Same steps for slot 02, stored as button 0,2.
    /// </summary>
    private void OnAddCommand_02()
    {
      var wrapRevitRibbonItem = AddRevitCommandId(ViewButtonProperties.ButtonId_02 ?? "");
      if (wrapRevitRibbonItem != null)
      {
        ViewButtonProperties.IsVisibility_02 = Visibility.Visible;
        ViewButtonProperties.NameButton_02 = wrapRevitRibbonItem.ButtonName;
        ViewButtonProperties.PathImage_02 = wrapRevitRibbonItem.ImageSource?.ToString() ?? "pack://application:,,,/Revit.PelbeRen;component/Images/Icons/dontHaveImageSource.ico";
        ViewButtonProperties.ToolTip_02 = wrapRevitRibbonItem.ButtonCookie;
        ViewButtonProperties.ButtonId_02 = wrapRevitRibbonItem.ButtonID;
        ViewButtonProperties.Coockie_02 = wrapRevitRibbonItem.CookieOriginal;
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
    /// Same steps for slot 03, stored as button 0,3.
    /// </summary>
    private void OnAddCommand_03()
    {
      var wrapRevitRibbonItem = AddRevitCommandId(ViewButtonProperties.ButtonId_03 ?? "");
      if (wrapRevitRibbonItem != null)
      {
        ViewButtonProperties.IsVisibility_03 = Visibility.Visible;
        ViewButtonProperties.NameButton_03 = wrapRevitRibbonItem.ButtonName;
        ViewButtonProperties.PathImage_03 = wrapRevitRibbonItem.ImageSource?.ToString() ?? "pack://application:,,,/Revit.PelbeRen;component/Images/Icons/dontHaveImageSource.ico";
        ViewButtonProperties.ToolTip_03 = wrapRevitRibbonItem.ButtonCookie;
        ViewButtonProperties.ButtonId_03 = wrapRevitRibbonItem.ButtonID;
        ViewButtonProperties.Coockie_03 = wrapRevitRibbonItem.CookieOriginal;
      }
      else
      {
        ViewButtonProperties.IsVisibility_03 = Visibility.Hidden;
        ViewButtonProperties.NameButton_03 = string.Empty;
        ViewButtonProperties.PathImage_03 = string.Empty;
        ViewButtonProperties.ToolTip_03 = string.Empty;
        ViewButtonProperties.ButtonId_03 = string.Empty;
        ViewButtonProperties.Coockie_03 = string.Empty;
      }
      _isChangeFlowProfile = true;
    }

    /// <summary>
    /// Same steps for slot 04, stored as button 0,4.
    /// </summary>
    private void OnAddCommand_04()
    {
      var wrapRevitRibbonItem = AddRevitCommandId(ViewButtonProperties.ButtonId_04 ?? "");
      if (wrapRevitRibbonItem != null)
      {
        ViewButtonProperties.IsVisibility_04 = Visibility.Visible;
        ViewButtonProperties.NameButton_04 = wrapRevitRibbonItem.ButtonName;
        ViewButtonProperties.PathImage_04 = wrapRevitRibbonItem.ImageSource?.ToString() ?? "pack://application:,,,/Revit.PelbeRen;component/Images/Icons/dontHaveImageSource.ico";
        ViewButtonProperties.ToolTip_04 = wrapRevitRibbonItem.ButtonCookie;
        ViewButtonProperties.ButtonId_04 = wrapRevitRibbonItem.ButtonID;
        ViewButtonProperties.Coockie_04 = wrapRevitRibbonItem.CookieOriginal;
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
    /// Same steps for slot 10, stored as button 1,0.
    /// </summary>
    private void OnAddCommand_10()
    {
      var wrapRevitRibbonItem = AddRevitCommandId(ViewButtonProperties.ButtonId_10 ?? "");
      if (wrapRevitRibbonItem != null)
      {
        ViewButtonProperties.IsVisibility_10 = Visibility.Visible;
        ViewButtonProperties.NameButton_10 = wrapRevitRibbonItem.ButtonName;
        ViewButtonProperties.PathImage_10 = wrapRevitRibbonItem.ImageSource?.ToString() ?? "pack://application:,,,/Revit.PelbeRen;component/Images/Icons/dontHaveImageSource.ico";
        ViewButtonProperties.ToolTip_10 = wrapRevitRibbonItem.ButtonCookie;
        ViewButtonProperties.ButtonId_10 = wrapRevitRibbonItem.ButtonID;
        ViewButtonProperties.Coockie_10 = wrapRevitRibbonItem.CookieOriginal;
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
    /// Same steps for slot 11, stored as button 1,1.
    /// </summary>
    private void OnAddCommand_11()
    {
      var wrapRevitRibbonItem = AddRevitCommandId(ViewButtonProperties.ButtonId_11 ?? "");
      if (wrapRevitRibbonItem != null)
      {
        ViewButtonProperties.IsVisibility_11 = Visibility.Visible;
        ViewButtonProperties.NameButton_11 = wrapRevitRibbonItem.ButtonName;
        ViewButtonProperties.PathImage_11 = wrapRevitRibbonItem.ImageSource?.ToString() ?? "pack://application:,,,/Revit.PelbeRen;component/Images/Icons/dontHaveImageSource.ico";
        ViewButtonProperties.ToolTip_11 = wrapRevitRibbonItem.ButtonCookie;
        ViewButtonProperties.ButtonId_11 = wrapRevitRibbonItem.ButtonID;
        ViewButtonProperties.Coockie_11 = wrapRevitRibbonItem.CookieOriginal;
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
    /// Same steps for slot 13, stored as button 1,3; the middle group goes straight from 1,1 to
    /// 1,3.
    /// </summary>
    private void OnAddCommand_13()
    {
      var wrapRevitRibbonItem = AddRevitCommandId(ViewButtonProperties.ButtonId_13 ?? "");
      if (wrapRevitRibbonItem != null)
      {
        ViewButtonProperties.IsVisibility_13 = Visibility.Visible;
        ViewButtonProperties.NameButton_13 = wrapRevitRibbonItem.ButtonName;
        ViewButtonProperties.PathImage_13 = wrapRevitRibbonItem.ImageSource?.ToString() ?? "pack://application:,,,/Revit.PelbeRen;component/Images/Icons/dontHaveImageSource.ico";
        ViewButtonProperties.ToolTip_13 = wrapRevitRibbonItem.ButtonCookie;
        ViewButtonProperties.ButtonId_13 = wrapRevitRibbonItem.ButtonID;
        ViewButtonProperties.Coockie_13 = wrapRevitRibbonItem.CookieOriginal;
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
    /// Same steps for slot 14, stored as button 1,4.
    /// </summary>
    private void OnAddCommand_14()
    {
      var wrapRevitRibbonItem = AddRevitCommandId(ViewButtonProperties.ButtonId_14 ?? "");
      if (wrapRevitRibbonItem != null)
      {
        ViewButtonProperties.IsVisibility_14 = Visibility.Visible;
        ViewButtonProperties.NameButton_14 = wrapRevitRibbonItem.ButtonName;
        ViewButtonProperties.PathImage_14 = wrapRevitRibbonItem.ImageSource?.ToString() ?? "pack://application:,,,/Revit.PelbeRen;component/Images/Icons/dontHaveImageSource.ico";
        ViewButtonProperties.ToolTip_14 = wrapRevitRibbonItem.ButtonCookie;
        ViewButtonProperties.ButtonId_14 = wrapRevitRibbonItem.ButtonID;
        ViewButtonProperties.Coockie_14 = wrapRevitRibbonItem.CookieOriginal;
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
    /// Same steps for slot 20, stored as button 2,0.
    /// </summary>
    private void OnAddCommand_20()
    {
      var wrapRevitRibbonItem = AddRevitCommandId(ViewButtonProperties.ButtonId_20 ?? "");
      if (wrapRevitRibbonItem != null)
      {
        ViewButtonProperties.IsVisibility_20 = Visibility.Visible;
        ViewButtonProperties.NameButton_20 = wrapRevitRibbonItem.ButtonName;
        ViewButtonProperties.PathImage_20 = wrapRevitRibbonItem.ImageSource?.ToString() ?? "pack://application:,,,/Revit.PelbeRen;component/Images/Icons/dontHaveImageSource.ico";
        ViewButtonProperties.ToolTip_20 = wrapRevitRibbonItem.ButtonCookie;
        ViewButtonProperties.ButtonId_20 = wrapRevitRibbonItem.ButtonID;
        ViewButtonProperties.Coockie_20 = wrapRevitRibbonItem.CookieOriginal;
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
    /// Same steps for slot 21, stored as button 2,1.
    /// </summary>
    private void OnAddCommand_21()
    {
      var wrapRevitRibbonItem = AddRevitCommandId(ViewButtonProperties.ButtonId_21 ?? "");
      if (wrapRevitRibbonItem != null)
      {
        ViewButtonProperties.IsVisibility_21 = Visibility.Visible;
        ViewButtonProperties.NameButton_21 = wrapRevitRibbonItem.ButtonName;
        ViewButtonProperties.PathImage_21 = wrapRevitRibbonItem.ImageSource?.ToString() ?? "pack://application:,,,/Revit.PelbeRen;component/Images/Icons/dontHaveImageSource.ico";
        ViewButtonProperties.ToolTip_21 = wrapRevitRibbonItem.ButtonCookie;
        ViewButtonProperties.ButtonId_21 = wrapRevitRibbonItem.ButtonID;
        ViewButtonProperties.Coockie_21 = wrapRevitRibbonItem.CookieOriginal;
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
    /// Same steps for slot 22, stored as button 2,2.
    /// </summary>
    private void OnAddCommand_22()
    {
      var wrapRevitRibbonItem = AddRevitCommandId(ViewButtonProperties.ButtonId_22 ?? "");
      if (wrapRevitRibbonItem != null)
      {
        ViewButtonProperties.IsVisibility_22 = Visibility.Visible;
        ViewButtonProperties.NameButton_22 = wrapRevitRibbonItem.ButtonName;
        ViewButtonProperties.PathImage_22 = wrapRevitRibbonItem.ImageSource?.ToString() ?? "pack://application:,,,/Revit.PelbeRen;component/Images/Icons/dontHaveImageSource.ico";
        ViewButtonProperties.ToolTip_22 = wrapRevitRibbonItem.ButtonCookie;
        ViewButtonProperties.ButtonId_22 = wrapRevitRibbonItem.ButtonID;
        ViewButtonProperties.Coockie_22 = wrapRevitRibbonItem.CookieOriginal;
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
    /// Same steps for slot 23, stored as button 2,3.
    /// </summary>
    private void OnAddCommand_23()
    {
      var wrapRevitRibbonItem = AddRevitCommandId(ViewButtonProperties.ButtonId_23 ?? "");
      if (wrapRevitRibbonItem != null)
      {
        ViewButtonProperties.IsVisibility_23 = Visibility.Visible;
        ViewButtonProperties.NameButton_23 = wrapRevitRibbonItem.ButtonName;
        ViewButtonProperties.PathImage_23 = wrapRevitRibbonItem.ImageSource?.ToString() ?? "pack://application:,,,/Revit.PelbeRen;component/Images/Icons/dontHaveImageSource.ico";
        ViewButtonProperties.ToolTip_23 = wrapRevitRibbonItem.ButtonCookie;
        ViewButtonProperties.ButtonId_23 = wrapRevitRibbonItem.ButtonID;
        ViewButtonProperties.Coockie_23 = wrapRevitRibbonItem.CookieOriginal;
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
    /// Same steps for slot 24, stored as button 2,4.
    /// </summary>
    private void OnAddCommand_24()
    {
      var wrapRevitRibbonItem = AddRevitCommandId(ViewButtonProperties.ButtonId_24 ?? "");
      if (wrapRevitRibbonItem != null)
      {
        ViewButtonProperties.IsVisibility_24 = Visibility.Visible;
        ViewButtonProperties.NameButton_24 = wrapRevitRibbonItem.ButtonName;
        ViewButtonProperties.PathImage_24 = wrapRevitRibbonItem.ImageSource?.ToString() ?? "pack://application:,,,/Revit.PelbeRen;component/Images/Icons/dontHaveImageSource.ico";
        ViewButtonProperties.ToolTip_24 = wrapRevitRibbonItem.ButtonCookie;
        ViewButtonProperties.ButtonId_24 = wrapRevitRibbonItem.ButtonID;
        ViewButtonProperties.Coockie_24 = wrapRevitRibbonItem.CookieOriginal;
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
    /// Builds the picker window and its view model by hand, and hands over the slot's current id
    /// and the cached ribbon items. ShowDialog blocks until the window closes. The result is
    /// whatever item the picker's view model holds afterwards, or null.
    /// </summary>
    private WrapRevitRibbonItem AddRevitCommandId(string buttonId)
    {
      Window addRevitCommandWindow = new AddRevitCommand_View();
      var addSetting_ViewModel = new AddRevitCommand_ViewModel(buttonId, _allRevitRibbonItems);
      addRevitCommandWindow.DataContext = addSetting_ViewModel;
      // The picker's view model ends the modal dialog by raising CloseWindow, and this handler
      // turns that into Close.
      addSetting_ViewModel.CloseWindow += (s, e) => addRevitCommandWindow.Close();
      addRevitCommandWindow.ShowDialog();

      if (addSetting_ViewModel.WrapRevitRibbonItem != null)
      {
        return addSetting_ViewModel.WrapRevitRibbonItem;
      }
      return null;
    }

    /// <summary>
    /// Adding, removing, renaming and resetting profiles changed the shared globals directly, so
    /// re-reading the stored profiles is what undoes them. The selected profile and both keys are
    /// restored from what was read, and then the window is asked to close.
    /// </summary>
    private void OnCancelSettingCommand()
    {
      GlobalDataApplication.CurrentUserProfiles = UserProfileService.ReadUserProfiles();
      GlobalDataApplication.CurrentFlowProfile = GlobalDataApplication.CurrentUserProfiles?.SelectedProfile;
      GlobalDataApplication.ModifierKey = GlobalDataApplication.CurrentUserProfiles?.ModifierKey;
      GlobalDataApplication.HookKey = GlobalDataApplication.CurrentUserProfiles?.HookKey;

      OnCloseWindow();
    }

    /// <summary>
    /// Closing follows saving; if saving throws, CloseWindow is not raised.
    /// </summary>
    private void OnSaveSettingCommand()
    {
      SaveUserProfiles();
      OnCloseWindow();
    }

    /// <summary>
    /// Copies the fourteen view slots into a new FlowProfile that has the current Index and the
    /// name in FlowProfileName. The new object replaces the stored profile with that index and
    /// becomes both SelectedProfile and CurrentFlowProfile. References still held to the old object
    /// no longer point into the list.
    /// </summary>
    void SaveFlowProfile(string flowProfileName, ViewButtonProperties viewButtonProperties, ViewTypes view_type = ViewTypes.None)
    {
      FlowProfile flowProfile = new FlowProfile(FlowProfileName, GlobalDataApplication.CurrentFlowProfile.Index);

      // Every call in this class relies on the default ViewTypes.None.
      flowProfile.ViewType = view_type;

      // Missing image paths become empty strings. Names, ids and cookies are copied exactly as the
      // view holds them.
      FlowButton button = new FlowButton(viewButtonProperties.NameButton_00, viewButtonProperties.ButtonId_00,
        viewButtonProperties.PathImage_00 ?? string.Empty, 0, 0, viewButtonProperties.Coockie_00);
      flowProfile.Buttons.Add(button);
      button = new FlowButton(viewButtonProperties.NameButton_01, viewButtonProperties.ButtonId_01,
        viewButtonProperties.PathImage_01 ?? string.Empty, 0, 1, viewButtonProperties.Coockie_01);
      flowProfile.Buttons.Add(button);
      button = new FlowButton(viewButtonProperties.NameButton_02, viewButtonProperties.ButtonId_02,
        viewButtonProperties.PathImage_02 ?? string.Empty, 0, 2, viewButtonProperties.Coockie_02);
      flowProfile.Buttons.Add(button);
      button = new FlowButton(viewButtonProperties.NameButton_03, viewButtonProperties.ButtonId_03,
        viewButtonProperties.PathImage_03 ?? string.Empty, 0, 3, viewButtonProperties.Coockie_03);
      flowProfile.Buttons.Add(button);
      button = new FlowButton(viewButtonProperties.NameButton_04, viewButtonProperties.ButtonId_04,
        viewButtonProperties.PathImage_04 ?? string.Empty, 0, 4, viewButtonProperties.Coockie_04);
      flowProfile.Buttons.Add(button);

      button = new FlowButton(viewButtonProperties.NameButton_10, viewButtonProperties.ButtonId_10,
        viewButtonProperties.PathImage_10 ?? string.Empty, 1, 0, viewButtonProperties.Coockie_10);
      flowProfile.Buttons.Add(button);
      button = new FlowButton(viewButtonProperties.NameButton_11, viewButtonProperties.ButtonId_11,
        viewButtonProperties.PathImage_11 ?? string.Empty, 1, 1, viewButtonProperties.Coockie_11);
      flowProfile.Buttons.Add(button);
      button = new FlowButton(viewButtonProperties.NameButton_13, viewButtonProperties.ButtonId_13,
        viewButtonProperties.PathImage_13 ?? string.Empty, 1, 3, viewButtonProperties.Coockie_13);
      flowProfile.Buttons.Add(button);
      button = new FlowButton(viewButtonProperties.NameButton_14, viewButtonProperties.ButtonId_14,
        viewButtonProperties.PathImage_14 ?? string.Empty, 1, 4, viewButtonProperties.Coockie_14);
      flowProfile.Buttons.Add(button);

      button = new FlowButton(viewButtonProperties.NameButton_20, viewButtonProperties.ButtonId_20,
        viewButtonProperties.PathImage_20 ?? string.Empty, 2, 0, viewButtonProperties.Coockie_20);
      flowProfile.Buttons.Add(button);
      button = new FlowButton(viewButtonProperties.NameButton_21, viewButtonProperties.ButtonId_21,
        viewButtonProperties.PathImage_21 ?? string.Empty, 2, 1, viewButtonProperties.Coockie_21);
      flowProfile.Buttons.Add(button);
      button = new FlowButton(viewButtonProperties.NameButton_22, viewButtonProperties.ButtonId_22,
        viewButtonProperties.PathImage_22 ?? string.Empty, 2, 2, viewButtonProperties.Coockie_22);
      flowProfile.Buttons.Add(button);
      button = new FlowButton(viewButtonProperties.NameButton_23, viewButtonProperties.ButtonId_23,
        viewButtonProperties.PathImage_23 ?? string.Empty, 2, 3, viewButtonProperties.Coockie_23);
      flowProfile.Buttons.Add(button);
      button = new FlowButton(viewButtonProperties.NameButton_24, viewButtonProperties.ButtonId_24,
        viewButtonProperties.PathImage_24 ?? string.Empty, 2, 4, viewButtonProperties.Coockie_24);
      flowProfile.Buttons.Add(button);

      // RemoveAll drops every profile with this Index, and Insert puts the new one back at the
      // position equal to Index. Example: saving index 1 of three removes position 1 and inserts
      // at 1. Insert throws if Index is larger than the remaining count.
      GlobalDataApplication.CurrentUserProfiles.FlowProfiles.RemoveAll(it => it.Index == GlobalDataApplication.CurrentFlowProfile.Index);
      GlobalDataApplication.CurrentUserProfiles.FlowProfiles.Insert(GlobalDataApplication.CurrentFlowProfile.Index, flowProfile);
      // Looked up again after the insert, so SelectedProfile is the object just built.
      GlobalDataApplication.CurrentUserProfiles.SelectedProfile = GlobalDataApplication.CurrentUserProfiles.FlowProfiles.Where(it => it.Index == GlobalDataApplication.CurrentFlowProfile.Index).FirstOrDefault();
      GlobalDataApplication.CurrentFlowProfile = GlobalDataApplication.CurrentUserProfiles.SelectedProfile;

      // Pending slot edits are now stored in the profile.
      _isChangeFlowProfile = false;
    }

    /// <summary>
    /// Copies pending slot edits into the profile, stores both key choices and the current name,
    /// and marks the current profile as selected. It then applies the keys to the global hotkey
    /// handler and writes the whole profile set through UserProfileService.
    /// </summary>
    private void SaveUserProfiles()
    {
      if (_isChangeFlowProfile) SaveFlowProfile(FlowProfileName, ViewButtonProperties);
      GlobalDataApplication.CurrentUserProfiles.ModifierKey = SelectedModificationKey;
      GlobalDataApplication.CurrentUserProfiles.HookKey = SelectedHookKey.ToString();
      GlobalDataApplication.CurrentFlowProfile.Name = FlowProfileName;
      GlobalDataApplication.CurrentUserProfiles.SelectedProfile = GlobalDataApplication.CurrentFlowProfile;
      GlobalDataApplication.GlobalHotkeyHandler.SetKeys(GlobalDataApplication.CurrentUserProfiles);
      UserProfileService.WriteUserProfiles(GlobalDataApplication.CurrentUserProfiles);
    }

    /// <summary>
    /// A negative Delta moves to the next Index and any other Delta to the previous one, saving the
    /// shown profile first. At either end nothing happens. countProfiles here holds the highest
    /// valid index. Example: with three profiles and index 2 current, a negative Delta fails 2 &lt;
    /// 2, so the profile stays.
    /// </summary>
    public void EventMouseWheel(object sender, MouseWheelEventArgs e)
    {
      int countProfiles = GlobalDataApplication.CurrentUserProfiles.FlowProfiles.Count - 1;
      if (e.Delta < 0)
      {
        if (GlobalDataApplication.CurrentFlowProfile.Index < countProfiles)
        {
          SaveFlowProfile(FlowProfileName, ViewButtonProperties);
          // The lambda runs inside FirstOrDefault, before the assignment, so it compares against
          // the old current index plus one.
          GlobalDataApplication.CurrentFlowProfile = GlobalDataApplication.CurrentUserProfiles.FlowProfiles.FirstOrDefault(it => it.Index == GlobalDataApplication.CurrentFlowProfile.Index + 1);
          _viewPropertiesService?.SetViewActiveFlowProfile(GlobalDataApplication.CurrentFlowProfile);
          FlowProfileName = (GlobalDataApplication.CurrentFlowProfile?.Name ?? "Пустой профиль");
        }
      }
      else
      {
        // A Delta of zero also lands here and steps back one profile.
        if (GlobalDataApplication.CurrentFlowProfile.Index > 0)
        {
          SaveFlowProfile(FlowProfileName, ViewButtonProperties);
          GlobalDataApplication.CurrentFlowProfile = GlobalDataApplication.CurrentUserProfiles.FlowProfiles.FirstOrDefault(it => it.Index == GlobalDataApplication.CurrentFlowProfile.Index - 1);
          _viewPropertiesService?.SetViewActiveFlowProfile(GlobalDataApplication.CurrentFlowProfile);
          FlowProfileName = (GlobalDataApplication.CurrentFlowProfile?.Name ?? "Пустой профиль");
        }
      }
    }


    /// <summary>
    /// Raised after Save and Cancel, including Cancel through Escape, with this view model as
    /// sender.
    /// </summary>
    public event EventHandler CloseWindow;
    private void OnCloseWindow()
    {
      CloseWindow?.Invoke(this, EventArgs.Empty);
    }


    /// <summary>
    /// Raised through OnHideWindow with empty event args; nothing happens when no handler is
    /// attached.
    /// </summary>
    public event EventHandler HideWindow;
    private void OnHideWindow()
    {
      HideWindow?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Raised through OnShowWindow in the same way as HideWindow.
    /// </summary>
    public event EventHandler ShowWindow;
    private void OnShowWindow()
    {
      ShowWindow?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Escape acts as Cancel: it reloads the stored profiles and closes without saving.
    /// </summary>
    internal void EscDown(object s, System.Windows.Input.KeyEventArgs e)
    {
      // Other keys are ignored, and the event is not marked handled.
      if (e.Key == Key.Escape)
      {
        OnCancelSettingCommand();
      }
    }
  }
}
