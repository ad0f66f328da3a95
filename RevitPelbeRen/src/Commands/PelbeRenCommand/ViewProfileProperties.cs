/*
 * Keeps five profile entries, each with a caption, an enabled flag and a background-button flag,
 * and makes the enabled flags mutually exclusive. Turning any IsEnabled_N on first clears all five
 * through ResetEnabledProfiles, then enables N and turns its background-button flag off. As a
 * result, at most one profile is enabled, and it is the only profile whose background-button flag
 * is false. Turning a flag off affects only that profile.
 */
using Prism.Mvvm;

namespace Revit.PelbeRen.Commands.PelbeRenCommand
{
    internal class ViewProfileProperties: BindableBase
    {
        #region Profile No.01
        /// <summary>
        /// These fields have no initializers, so every flag starts false, background-button flags
        /// included, until the first assignment to the matching property.
        /// </summary>
        private string _profileNameContent_01;
        private bool _isEnabled_01;
        private bool _isEnabledBackgroundButton_01;
        #endregion

        #region Profile No.02
        private string _profileNameContent_02;
        private bool _isEnabled_02;
        private bool _isEnabledBackgroundButton_02;
        #endregion

        #region Profile No.03
        private string _profileNameContent_03;
        private bool _isEnabled_03;
        private bool _isEnabledBackgroundButton_03;
        #endregion

        #region Profile No.04
        private string _profileNameContent_04;
        private bool _isEnabled_04;
        private bool _isEnabledBackgroundButton_04;
        #endregion

        #region Profile No.05
        private string _profileNameContent_05;
        private bool _isEnabled_05;
        private bool _isEnabledBackgroundButton_05;
        #endregion

        public string ProfileNameContent_01 
        { 
            get => _profileNameContent_01; 
            set 
            {
                _profileNameContent_01 = value;
                RaisePropertyChanged("ProfileNameContent_01");
            } 
        }
        public bool IsEnabled_01 
        { 
            get => _isEnabled_01; 
            set 
            {

                // The reset must run before the field is written; run afterwards, it would set
                // _isEnabled_01 back to false. The reset's own calls pass false, so they never
                // re-enter the reset, and the recursion stops after one level.
                if (value)
                {
                    ResetEnabledProfiles();
                }
                _isEnabled_01 = value;
                RaisePropertyChanged("IsEnabled_01");
                // After this setter runs, this profile's background-button flag is always the
                // inverse of its enabled flag.
                IsEnabledBackgroundButton_01 = !value;
            } 
        }
        /// <summary>
        /// This flag can be set directly without touching IsEnabled_01. The two can then differ
        /// until IsEnabled_01 or the reset next writes them.
        /// </summary>
        public bool IsEnabledBackgroundButton_01
        {
            get => _isEnabledBackgroundButton_01;
            set
            {
                _isEnabledBackgroundButton_01 = value;
                RaisePropertyChanged("IsEnabledBackgroundButton_01");
            }
        }
        public string ProfileNameContent_02
        {
            get => _profileNameContent_02;
            set
            {
                _profileNameContent_02 = value;
                RaisePropertyChanged("ProfileNameContent_02");
            }
        }
        public bool IsEnabled_02
        {
            get => _isEnabled_02;

            set
            {

                if (value)
                {
                    ResetEnabledProfiles();
                }
                _isEnabled_02 = value;
                RaisePropertyChanged("IsEnabled_02");
                IsEnabledBackgroundButton_02 = !value;
            }
        }
        public bool IsEnabledBackgroundButton_02
        {
            get => _isEnabledBackgroundButton_02;
            set
            {
                _isEnabledBackgroundButton_02 = value;
                RaisePropertyChanged("IsEnabledBackgroundButton_02");
            }
        }
        public string ProfileNameContent_03
        {
            get => _profileNameContent_03;
            set
            {
                _profileNameContent_03 = value;
                RaisePropertyChanged("ProfileNameContent_03");
            }
        }
        public bool IsEnabled_03
        {
            get => _isEnabled_03;
            set
            {
                // Worked case: with profile 01 enabled, setting IsEnabled_03 to true clears 01–05
                // and sets all five background flags true. It then sets 03 true and
                // IsEnabledBackgroundButton_03 false, so only 03 stays enabled.
                if (value) ResetEnabledProfiles();
                _isEnabled_03 = value;
                RaisePropertyChanged("IsEnabled_03");
                IsEnabledBackgroundButton_03 = !value;
            }
        }
        public bool IsEnabledBackgroundButton_03
        {
            get => _isEnabledBackgroundButton_03;
            set
            {
                _isEnabledBackgroundButton_03 = value;
                RaisePropertyChanged("IsEnabledBackgroundButton_03");
            }
        }
        public string ProfileNameContent_04
        {
            get => _profileNameContent_04;
            set
            {
                _profileNameContent_04 = value;
                RaisePropertyChanged("ProfileNameContent_04");
            }
        }
        public bool IsEnabled_04
        {
            get => _isEnabled_04;
            set
            {
                if (value) ResetEnabledProfiles();
                _isEnabled_04 = value;
                RaisePropertyChanged("IsEnabled_04");
                IsEnabledBackgroundButton_04= !value;
            }
        }
        public bool IsEnabledBackgroundButton_04
        {
            get => _isEnabledBackgroundButton_04;
            set
            {
                _isEnabledBackgroundButton_04 = value;
                RaisePropertyChanged("IsEnabledBackgroundButton_04");
            }
        }
        public string ProfileNameContent_05
        {
            get => _profileNameContent_05;
            set
            {
                _profileNameContent_05 = value;
                RaisePropertyChanged("ProfileNameContent_05");
            }
        }
        public bool IsEnabled_05
        {
            get => _isEnabled_05;
            
            set
            {
                // Setting this to false skips the reset, so the other profiles keep their state
                // and possibly none remains enabled.
                if (value) ResetEnabledProfiles();
                _isEnabled_05 = value;
                RaisePropertyChanged("IsEnabled_05");
                IsEnabledBackgroundButton_05 = !value;
            }
        }
        public bool IsEnabledBackgroundButton_05
        {
            get => _isEnabledBackgroundButton_05;
            set
            {
                _isEnabledBackgroundButton_05 = value;
                RaisePropertyChanged("IsEnabledBackgroundButton_05");
            }
        }

        /// <summary>
        /// Each IsEnabled_N = false call already sets that profile's background flag to true, and
        /// the five assignments that follow set the same values again. Each background flag
        /// therefore raises PropertyChanged twice per reset, even when nothing changes.
        /// </summary>
        private void ResetEnabledProfiles()
        {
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
