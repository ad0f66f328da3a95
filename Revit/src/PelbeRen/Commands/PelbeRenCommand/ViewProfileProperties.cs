/*
 * Holds five selectable profiles, each with a display name, an active flag and a background-button
 * flag that is kept as its inverse. Turning any profile on first clears all five through
 * ResetEnabledProfiles and then sets the chosen one, so exactly one is active after any true
 * assignment. Turning a profile off clears only that one, so having no active profile is possible.
 * All flags start false, so no profile is active and every background-button flag is false until
 * the first assignment.
 */
namespace Revit.PelbeRen.Commands.PelbeRenCommand
{
    internal class ViewProfileProperties : Prism.Mvvm.BindableBase
    {

        //*******
        // 01

        private string _profileNameContent_01;

        public string ProfileNameContent_01
        {
            get => _profileNameContent_01;
            set
            {
                _profileNameContent_01 = value;
                RaisePropertyChanged("ProfileNameContent_01");
            }
        }

        private bool _isEnabled_01;

        public bool IsEnabled_01
        {
            get => _isEnabled_01;
            set
            {
                // The reset must run before the field is written, because running it afterwards
                // would clear the profile just chosen. Trace for true: all five flags go false and
                // their background flags go true, then _isEnabled_01 becomes true and
                // IsEnabledBackgroundButton_01 false.
                if (value) { ResetEnabledProfiles(); }

                _isEnabled_01 = value;
                RaisePropertyChanged("IsEnabled_01");

                // This keeps the background flag the inverse of IsEnabled_01 after every
                // assignment, whether true or false.
                IsEnabledBackgroundButton_01 = !value;
            }
        }


        private bool _isEnabledBackgroundButton_01;

        public bool IsEnabledBackgroundButton_01
        {
            get => _isEnabledBackgroundButton_01;
            set
            {
                _isEnabledBackgroundButton_01 = value;
                RaisePropertyChanged("IsEnabledBackgroundButton_01");
            }
        }

        //*******
        // 02
        private string _profileNameContent_02;

        public string ProfileNameContent_02
        {
            get => _profileNameContent_02;
            set
            {
                _profileNameContent_02 = value;
                RaisePropertyChanged("ProfileNameContent_02");
            }
        }

        private bool _isEnabled_02;

        public bool IsEnabled_02
        {
            get => _isEnabled_02;
            set
            {
                // A false assignment skips the reset, so it never disturbs the other profiles.
                if (value) { ResetEnabledProfiles(); }

                _isEnabled_02 = value;
                RaisePropertyChanged("IsEnabled_02");

                IsEnabledBackgroundButton_02 = !value;
            }
        }

        private bool _isEnabledBackgroundButton_02;

        public bool IsEnabledBackgroundButton_02
        {
            get => _isEnabledBackgroundButton_02;
            set
            {
                _isEnabledBackgroundButton_02 = value;
                RaisePropertyChanged("IsEnabledBackgroundButton_02");
            }
        }

        //*********
        // 03

        private string _profileNameContent_03;

        public string ProfileNameContent_03
        {
            get => _profileNameContent_03;
            set
            {
                _profileNameContent_03 = value;
                RaisePropertyChanged("ProfileNameContent_03");
            }
        }

        private bool _isEnabled_03;

        public bool IsEnabled_03
        {
            get => _isEnabled_03;
            set
            {
                // Observers see IsEnabled_03 raised as false inside the reset before it is raised
                // as true here, so each activation briefly reports no active profile.
                if (value) ResetEnabledProfiles();

                _isEnabled_03 = value;
                RaisePropertyChanged("IsEnabled_03");

                IsEnabledBackgroundButton_03 = !value;
            }
        }


        private bool _isEnabledBackgroundButton_03;

        public bool IsEnabledBackgroundButton_03
        {
            get => _isEnabledBackgroundButton_03;
            set
            {
                _isEnabledBackgroundButton_03 = value;
                RaisePropertyChanged("IsEnabledBackgroundButton_03");
            }
        }

        //***************
        // 04
        private string _profileNameContent_04;

        public string ProfileNameContent_04
        {
            get => _profileNameContent_04;
            set
            {
                _profileNameContent_04 = value;
                RaisePropertyChanged("ProfileNameContent_04");
            }
        }

        private bool _isEnabled_04;

        public bool IsEnabled_04
        {
            get => _isEnabled_04;
            set
            {
                if (value) ResetEnabledProfiles();

                _isEnabled_04 = value;
                RaisePropertyChanged("IsEnabled_04");

                IsEnabledBackgroundButton_04 = !value;
            }
        }


        private bool _isEnabledBackgroundButton_04;

        public bool IsEnabledBackgroundButton_04
        {
            get => _isEnabledBackgroundButton_04;
            set
            {
                _isEnabledBackgroundButton_04 = value;
                RaisePropertyChanged("IsEnabledBackgroundButton_04");
            }
        }
        //****************
        // 05

        private string _profileNameContent_05;

        public string ProfileNameContent_05
        {
            get => _profileNameContent_05;
            set
            {
                _profileNameContent_05 = value;
                RaisePropertyChanged("ProfileNameContent_05");
            }
        }

        private bool _isEnabled_05;

        public bool IsEnabled_05
        {
            get => _isEnabled_05;
            set
            {
                // The recursion ends because the reset assigns only false, and a false assignment
                // never calls ResetEnabledProfiles again.
                if (value) ResetEnabledProfiles();

                _isEnabled_05 = value;
                RaisePropertyChanged("IsEnabled_05");

                IsEnabledBackgroundButton_05 = !value;
            }
        }


        private bool _isEnabledBackgroundButton_05;

        public bool IsEnabledBackgroundButton_05
        {
            get => _isEnabledBackgroundButton_05;
            set
            {
                _isEnabledBackgroundButton_05 = value;
                RaisePropertyChanged("IsEnabledBackgroundButton_05");
            }
        }


        // function
        private void ResetEnabledProfiles()
        {
            // Each false assignment goes through its setter, which also sets that profile's
            // background flag to true, and the five lines below set those flags to true once more.
            // One activation therefore raises 17 notifications: 10 from these five lines, 5 from
            // the lines below, and 2 in the calling setter.
            IsEnabled_01 = false;
            IsEnabled_02 = false;
            IsEnabled_03 = false;
            IsEnabled_04 = false;
            IsEnabled_05 = false;

            IsEnabledBackgroundButton_01 = true;
            IsEnabledBackgroundButton_02 = true;
            IsEnabledBackgroundButton_03 = true;
            IsEnabledBackgroundButton_04 = true;
            IsEnabledBackgroundButton_05 = true;


        }
    }
}
