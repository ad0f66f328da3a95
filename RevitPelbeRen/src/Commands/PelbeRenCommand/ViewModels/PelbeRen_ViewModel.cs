/*
 * Backs a panel of buttons arranged by row and column, each of which posts a Revit command id
 * taken from the current flow profile held in GlobalDataApplication. The constructor reads the
 * current profile, its index and every profile name, then has ViewPropertiesService set the three
 * property objects from that profile. Each grid command first raises CloseWindow, then finds the
 * button at its row and column and posts that button's command id. Turning the mouse wheel moves
 * through the user's profiles and writes the new choice back to the shared global state. Closing
 * the window clears the global open flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Autodesk.Revit.UI;
using Prism.Commands;
using Prism.Mvvm;
using Revit.PelbeRen.Services;

namespace Revit.PelbeRen.Commands.PelbeRenCommand.ViewModels
{
    internal class PelbeRen_ViewModel : BindableBase
    {
        /// <summary>
        /// These three instances are handed to ViewPropertiesService in the constructor, which
        /// fills them from whichever flow profile is active.
        /// </summary>
        private ViewButtonProperties _viewButtonProperties = new ViewButtonProperties();
        private ViewBackgroundProperties _viewBackgroundProperties = new ViewBackgroundProperties();
        private ViewProfileProperties _viewProfileProperties = new ViewProfileProperties();

        public ViewButtonProperties ViewButtonProperties
        {
            get => _viewButtonProperties;
            set
            {
                _viewButtonProperties = value;
                RaisePropertyChanged(nameof(ViewButtonProperties));
            }
        }

        public ViewBackgroundProperties ViewBackgroundProperties
        {
            get => _viewBackgroundProperties;
            set
            {
                _viewBackgroundProperties = value;
                RaisePropertyChanged(nameof(ViewBackgroundProperties));
            }
        }

        public ViewProfileProperties ViewProfileProperties
        {
            get => _viewProfileProperties;
            set
            {
                _viewProfileProperties = value;
                RaisePropertyChanged(nameof(ViewProfileProperties));
            }
        }


        private ViewPropertiesService _viewPropertiesService;

        public UIApplication UIApplication { get; }
        /// <summary>
        /// Holds the Index of the profile shown in the panel. The wheel handler keeps it between 0
        /// and the profile count minus one, and uses it to find the neighbouring profile by Index.
        /// </summary>
        private int IndexSelectedProfile { get; set; }

        private List<string> _profileSource;

        public List<string> ProfileSource
        {
            get => _profileSource;
            set
            {
                _profileSource = value;
                RaisePropertyChanged(nameof(ProfileSource));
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
            // With no current profile the panel starts at index 0.
            IndexSelectedProfile = GlobalDataApplication.CurrentFlowProfile?.Index ?? 0;

            // Names follow the order of the FlowProfiles list, which need not match the profiles'
            // Index values.
            ProfileSource = GlobalDataApplication.CurrentUserProfiles.FlowProfiles.Select(it => it.Name).ToList();
            // The assist button is enabled only while at least one document is open.
            IsEnabledAssistButton = GlobalDataApplication.CountOpenedDocuments != 0;

            _viewPropertiesService = new ViewPropertiesService(this.ViewButtonProperties, this.ViewBackgroundProperties, this.ViewProfileProperties);
            // The current profile may be null here; the service receives it as it is.
            _viewPropertiesService?.SetViewActiveFlowProfile(GlobalDataApplication.CurrentFlowProfile);


            // The two digits in each command's name are its row and column: Command_13 runs the
            // button at row 1, column 3.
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
        /// Takes the first button in the current profile whose IndexRow and IndexColumn match. If
        /// no button matches, the id is null, and ExecuteRevitCommandId only clears the open flag.
        /// With no current profile nothing runs at all, and the flag is left as it was.
        /// </summary>
        private void ExecuteCommand(int row, int col)
        {
            if (GlobalDataApplication.CurrentFlowProfile != null)
            {
                var commandId = GlobalDataApplication.CurrentFlowProfile
                    .Buttons
                    .FirstOrDefault(it => it.IndexRow == row && it.IndexColumn == col)
                    ?.CommandIdButton;

                ExecuteRevitCommandId(commandId);
            }
        }
        /// <summary>
        /// Clears the open flag before posting, so a command run from the panel is not blocked by
        /// it. An unknown id, or one Revit refuses to post, shows an info message; a null or empty
        /// id does nothing.
        /// </summary>
        private void ExecuteRevitCommandId(string commandId)
        {
            GlobalDataApplication.PelbeRenViewIsOpening = false;
            try
            {
                if (!string.IsNullOrEmpty(commandId))
                {
                    // A name Revit does not know yields null, which takes the info-message branch
                    // below.
                    RevitCommandId id = RevitCommandId.LookupCommandId(commandId);
                    if (id != null &&
                        UIApplication.CanPostCommand(id))
                    {
                        UIApplication.PostCommand(id);
                    }
                    else
                    {
                        WindowService.CreateMessageWindow("Инфо", "Данная команда не может быть выполнена", -1);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception during lookup or posting ends here and shows the not-available
                // message as a modal dialog.
                var window = WindowService.CreateMessageWindow(ErrorCodesService.OperationNotAvailable);
                window.ShowDialog();
            }
        }

        private void OnRow0_Column0_Command()
        {
            // The window is closed before the command is looked up. Its close handling clears the
            // open flag through AnyCloseWindow, and ExecuteRevitCommandId clears it again.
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
        /// A negative Delta moves to the next profile and any other Delta to the previous one; at
        /// either end the wheel does nothing. Example with three profiles: maxIndex is 2, so
        /// scrolling down at index 2 is ignored, while scrolling up selects the profile with Index
        /// 1.
        /// </summary>
        public void EventMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var maxIndex = GlobalDataApplication.CurrentUserProfiles.FlowProfiles.Count - 1;
            if (e.Delta < 0)
            {
                if (IndexSelectedProfile < maxIndex)
                {
                    // The lookup runs before the increment, so the lambda compares against the old
                    // index plus one; the index and the displayed profile then agree again after
                    // the increment.
                    GlobalDataApplication.CurrentFlowProfile = GlobalDataApplication.CurrentUserProfiles.FlowProfiles
                        .FirstOrDefault(it => it.Index == IndexSelectedProfile + 1);
                    _viewPropertiesService?.SetViewActiveFlowProfile(GlobalDataApplication.CurrentFlowProfile);
                    IndexSelectedProfile++;
                    // Keeps the user's selected profile the same as the one now shown on the
                    // panel.
                    GlobalDataApplication.CurrentUserProfiles.SelectedProfile = GlobalDataApplication.CurrentFlowProfile;
                }
            }
            else
            {
                if (IndexSelectedProfile > 0)
                {
                    // Mirror of the branch above: look up old index minus one, refresh the view,
                    // then decrement.
                    GlobalDataApplication.CurrentFlowProfile = GlobalDataApplication.CurrentUserProfiles.FlowProfiles
                        .FirstOrDefault(it => it.Index == IndexSelectedProfile - 1);
                    _viewPropertiesService?.SetViewActiveFlowProfile(GlobalDataApplication.CurrentFlowProfile);
                    IndexSelectedProfile--;
                    GlobalDataApplication.CurrentUserProfiles.SelectedProfile = GlobalDataApplication.CurrentFlowProfile;
                }
            }
        }

        /// <summary>
        /// Raised by every grid command and by Escape; the window's subscriber closes itself in
        /// response.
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
        /// Keys other than Escape are ignored.
        /// </summary>
        internal void EscDown(object s, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                OnCloseWindow();
            }
        }

        private bool _isEnabledAssistButton;

        public bool IsEnabledAssistButton
        {
            get => _isEnabledAssistButton;
            set
            {
                _isEnabledAssistButton = value;
                RaisePropertyChanged(nameof(IsEnabledAssistButton));
            }
        }

        /// <summary>
        /// Called whenever the window closes by any route, so the open flag is always false after
        /// closing, whether or not a command ran first.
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
