/*
 * Drives the popup grid of command buttons and the profile switching behind it. The constructor
 * loads the user profiles into GlobalDataApplication, shows the selected profile through
 * ViewPropertiesService and binds each grid cell to a DelegateCommand. A button press raises
 * CloseWindow first, then looks up the command id stored for that row and column in the current
 * profile and posts it to Revit. The mouse wheel moves through profiles by their Index and writes
 * the choice back into the shared profile object. The view subscribes to CloseWindow and forwards
 * its wheel, key and closing events to the public handlers.
 */
using Autodesk.Revit.UI;

using Prism.Commands;
using Prism.Mvvm;

using Revit.PelbeRen.Commands.PelbeRenCommand.Views;

using Revit.ObleVex;
using Revit.ObleVex.Models.UserProfileModels;
using Revit.ObleVex.Services;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Revit.PelbeRen.Commands.PelbeRenCommand.ViewModels
{
    internal class PelbeRen_ViewModel : BindableBase
    {
        /// <summary>
        /// Created once in the constructor from the three view property objects; the wheel handler
        /// reuses it to redraw the grid for a new profile.
        /// </summary>
        private ViewPropertiesService _viewPropertiesService;

        public UIApplication UIApplication { get; }

        /// <summary>
        /// Index of the profile on screen, kept beside GlobalDataApplication.CurrentFlowProfile so
        /// the wheel handler knows its starting point; 0 means the first profile and is the value
        /// used when no profile is selected.
        /// </summary>
        private int IndexSelectedProfile { get; set; }

        private ViewButtonProperties _viewButtonProperties = new ViewButtonProperties();
        public ViewButtonProperties ViewButtonProperties
        {
            get => _viewButtonProperties;
            set
            {
                _viewButtonProperties = value;
                RaisePropertyChanged();
            }
        }

        private ViewBackgroundProperties _viewBackgroundProperties = new ViewBackgroundProperties();
        public ViewBackgroundProperties ViewBackgroundProperties
        {
            get => _viewBackgroundProperties;
            set
            {
                _viewBackgroundProperties = value;
                RaisePropertyChanged();
            }
        }

        private ViewProfileProperties _viewProfileProperties = new ViewProfileProperties();
        public ViewProfileProperties ViewProfileProperties
        {
            get => _viewProfileProperties;
            set
            {
                _viewProfileProperties = value;
                RaisePropertyChanged();
            }
        }

        private List<string> _profileSource;
        public List<string> ProfileSource
        {
            get => _profileSource;
            set
            {
                _profileSource = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Bound to the assist button; the constructor sets it true when at least one document is
        /// open, as counted by the document events in Application.
        /// </summary>
        private bool _isEnabledAssistButton;
        public bool IsEnabledAssistButton
        {
            get => _isEnabledAssistButton;
            set
            {
                _isEnabledAssistButton = value;
                RaisePropertyChanged();
            }
        }


        public DelegateCommand GetSettings { get; }
        public DelegateCommand Command_00 { get; }
        public DelegateCommand Command_01 { get; }
        public DelegateCommand Command_02 { get; }
        public DelegateCommand Command_03 { get; }
        public DelegateCommand Command_04 { get; }

        public DelegateCommand Command_10 { get; }
        public DelegateCommand Command_11 { get; }
        public DelegateCommand Command_13 { get; }
        public DelegateCommand Command_14 { get; }

        public DelegateCommand Command_20 { get; }
        public DelegateCommand Command_21 { get; }
        public DelegateCommand Command_22 { get; }
        public DelegateCommand Command_23 { get; }
        public DelegateCommand Command_24 { get; }
        public DelegateCommand GetSettingViewCommand { get; }
        public DelegateCommand SetDefaultProfile { get; }

        public PelbeRen_ViewModel(UIApplication uIApplication)
        {
            UIApplication = uIApplication;

            // Profiles are read again each time the popup is built, replacing what startup loaded,
            // so the grid reflects the latest stored profiles.
            GlobalDataApplication.CurrentUserProfiles = UserProfileService.ReadUserProfiles();
            GlobalDataApplication.CurrentFlowProfile = GlobalDataApplication.CurrentUserProfiles?.SelectedProfile;
            IndexSelectedProfile = GlobalDataApplication.CurrentFlowProfile?.Index ?? 0;

            // Profile names in the order of FlowProfiles; the wheel handler selects profiles by
            // their Index property, not by position in this list.
            ProfileSource = GlobalDataApplication.CurrentUserProfiles.FlowProfiles.Select(it => it.Name).ToList();

            IsEnabledAssistButton = GlobalDataApplication.CountOpenedDocuments != 0;

            // The service gets the same three objects the view binds to, so it changes their
            // contents rather than swapping them through the setters.
            _viewPropertiesService = new ViewPropertiesService(ViewButtonProperties, ViewBackgroundProperties, ViewProfileProperties);
            _viewPropertiesService?.SetViewActiveFlowProfile(GlobalDataApplication.CurrentFlowProfile);

            Command_00 = new DelegateCommand(OnRow0_Column0_Command);
            Command_01 = new DelegateCommand(OnRow0_Column1_Command);
            Command_02 = new DelegateCommand(OnRow0_Column2_Command);
            Command_03 = new DelegateCommand(OnRow0_Column3_Command);
            Command_04 = new DelegateCommand(OnRow0_Column4_Command);

            Command_10 = new DelegateCommand(OnRow1_Column0_Command);
            Command_11 = new DelegateCommand(OnRow1_Column1_Command);
            Command_13 = new DelegateCommand(OnRow1_Column3_Command);
            Command_14 = new DelegateCommand(OnRow1_Column4_Command);

            Command_20 = new DelegateCommand(OnRow2_Column0_Command);
            Command_21 = new DelegateCommand(OnRow2_Column1_Command);
            Command_22 = new DelegateCommand(OnRow2_Column2_Command);
            Command_23 = new DelegateCommand(OnRow2_Column3_Command);
            Command_24 = new DelegateCommand(OnRow2_Column4_Command);
        }

        /// <summary>
        /// Finds the button whose IndexRow and IndexColumn equal the given cell, e.g. row 1, column
        /// 3 for Command_13, and passes on its command id. When no profile is active, nothing runs.
        /// </summary>
        private void ExecuteCommand(int row, int col)
        {
            if (GlobalDataApplication.CurrentFlowProfile != null)
            {
                ExecuteRevitCommandId(GlobalDataApplication.CurrentFlowProfile.Buttons.
                    FirstOrDefault(it => it.IndexRow == row && it.IndexColumn == col)?.CommandIdButton);
            }
        }

        /// <summary>
        /// Clears the opening flag before anything else, so it is cleared whether the command runs,
        /// is refused or throws.
        /// </summary>
        private void ExecuteRevitCommandId(string commandId)
        {
            GlobalDataApplication.PelbeRenViewIsOpening = false;

            try
            {
                // An empty id, or none when the profile has no button at the cell, means the cell
                // has no command, and the call does nothing further.
                if (!string.IsNullOrEmpty(commandId))
                {
                    // PostCommand only queues the command; Revit runs it once control goes back to
                    // it. A lookup that finds nothing, or a command Revit won't accept now, shows
                    // an info window instead.
                    RevitCommandId id = RevitCommandId.LookupCommandId(commandId);

                    if (id != null && UIApplication.CanPostCommand(id))
                    {
                        UIApplication.PostCommand(id);
                    }
                    else
                    {
                        WindowService.CreateMessageWindow("Инфо", "Данная команда не может быть выполнена", -1).ShowDialog();
                    }
                }
            }
            catch (Exception)
            {
                WindowService.CreateMessageWindow(ErrorCodesService.OperationNotAvailable).ShowDialog();

            }
        }

        /// <summary>
        /// Every cell handler closes the popup before it posts, so the popup is gone by the time
        /// Revit runs the command.
        /// </summary>
        private void OnRow0_Column0_Command()
        {
            OnCloseWindow();
            ExecuteCommand(0, 0);
        }

        private void OnRow0_Column1_Command()
        {
            OnCloseWindow();
            ExecuteCommand(0, 1);
        }

        private void OnRow0_Column2_Command()
        {
            OnCloseWindow();
            ExecuteCommand(0, 2);
        }

        private void OnRow0_Column3_Command()
        {
            OnCloseWindow();
            ExecuteCommand(0, 3);
        }

        private void OnRow0_Column4_Command()
        {
            OnCloseWindow();
            ExecuteCommand(0, 4);
        }


        private void OnRow1_Column0_Command()
        {
            OnCloseWindow();
            ExecuteCommand(1, 0);
        }

        private void OnRow1_Column1_Command()
        {
            OnCloseWindow();
            ExecuteCommand(1, 1);
        }

        private void OnRow1_Column3_Command()
        {
            OnCloseWindow();
            ExecuteCommand(1, 3);
        }

        private void OnRow1_Column4_Command()
        {
            OnCloseWindow();
            ExecuteCommand(1, 4);
        }

        private void OnRow2_Column0_Command()
        {
            OnCloseWindow();

            ExecuteCommand(2, 0);
        }

        private void OnRow2_Column1_Command()
        {
            OnCloseWindow();

            ExecuteCommand(2, 1);
        }

        private void OnRow2_Column2_Command()
        {
            OnCloseWindow();
            ExecuteCommand(2, 2);
        }

        private void OnRow2_Column3_Command()
        {
            OnCloseWindow();
            ExecuteCommand(2, 3);
        }

        private void OnRow2_Column4_Command()
        {
            OnCloseWindow();
            ExecuteCommand(2, 4);
        }

        private void OnCloseWindowCommand()
        {
            OnCloseWindow();
        }
        /// <summary>
        /// Wheel down (negative Delta) moves to the profile whose Index is one higher, and any
        /// other Delta moves one lower. Example with three profiles: lastIndex is 2, so from index 2 a
        /// further wheel-down does nothing, and from index 0 a wheel-up does nothing.
        /// </summary>
        public void EventMouseWheel(object sender, MouseWheelEventArgs e)
        {

            int lastIndex = GlobalDataApplication.CurrentUserProfiles.FlowProfiles.Count - 1;

            if (e.Delta < 0)
            {
                if (IndexSelectedProfile < lastIndex)
                {
                    // FirstOrDefault runs right away, so it reads IndexSelectedProfile before the
                    // increment below. From index 0 it fetches Index 1, and only then does the
                    // counter become 1.
                    GlobalDataApplication.CurrentFlowProfile = GlobalDataApplication.CurrentUserProfiles.FlowProfiles.
                        FirstOrDefault(it => it.Index == IndexSelectedProfile + 1);

                    _viewPropertiesService?.SetViewActiveFlowProfile(GlobalDataApplication.CurrentFlowProfile);

                    IndexSelectedProfile++;

                    // Writing the choice into the shared UserProfiles means OnShutdown saves it as
                    // the selected profile.
                    GlobalDataApplication.CurrentUserProfiles.SelectedProfile = GlobalDataApplication.CurrentFlowProfile;
                }
            }
            else
            {
                if (IndexSelectedProfile > 0)
                {
                    GlobalDataApplication.CurrentFlowProfile = GlobalDataApplication.CurrentUserProfiles.FlowProfiles.
                        FirstOrDefault(it => it.Index == IndexSelectedProfile - 1);

                    _viewPropertiesService?.SetViewActiveFlowProfile(GlobalDataApplication.CurrentFlowProfile);

                    IndexSelectedProfile--;

                    GlobalDataApplication.CurrentUserProfiles.SelectedProfile = GlobalDataApplication.CurrentFlowProfile;
                }
            }
        }

        /// <summary>
        /// Raised by every cell command and by Escape; with no subscriber the call does nothing.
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
        /// Only the Escape key closes the popup; all other keys are ignored here.
        /// </summary>
        internal void EscDown(object s, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                OnCloseWindow();
            }
        }

        /// <summary>
        /// Called as the window closes by any route, so the opening flag is cleared even when no
        /// command was run.
        /// </summary>
        internal void AnyCloseWindow()
        {
            if (GlobalDataApplication.PelbeRenViewIsOpening)
            {
                GlobalDataApplication.PelbeRenViewIsOpening = false;
            }
        }
    }
}
