using Prism.Mvvm;
using System.Windows;

namespace Revit.PelbeRen.Commands.PelbeRenCommand
{
    /// <summary>
    /// Holds whether each connector image between two panels is shown. The name reads as start
    /// panel, then end panel: 00_11 joins panel 00 to panel 11.
    /// </summary>
    internal class ViewBackgroundProperties: BindableBase
    {
        /// <summary>
        /// All connectors start Hidden, unlike the button visibilities, which default to Visible.
        /// The view shows no links until something turns them on.
        /// </summary>
        private Visibility _backgroundImage_00_11 = Visibility.Hidden;
        private Visibility _backgroundImage_02_11 = Visibility.Hidden;
        private Visibility _backgroundImage_11_20 = Visibility.Hidden;
        private Visibility _backgroundImage_04_13 = Visibility.Hidden;
        private Visibility _backgroundImage_13_23 = Visibility.Hidden;

        /// <summary>
        /// BackgroundImage go from Panel No.00 to Panel No.11
        /// </summary>
        public Visibility BackgroundImage_00_11 
        { 
            get => _backgroundImage_00_11; 
            set 
            { 
                // No equality check is made, so setting the same value still raises
                // PropertyChanged.
                _backgroundImage_00_11 = value; 
                RaisePropertyChanged("BackgroundImage_00_11"); 
            } 
        }
        /// <summary>
        /// BackgroundImage go from Panel No.02 to Panel No.11
        /// </summary>
        public Visibility BackgroundImage_02_11
        {
            get => _backgroundImage_02_11;
            set
            {
                _backgroundImage_02_11 = value;
                RaisePropertyChanged("BackgroundImage_02_11");
            }
        }
        /// <summary>
        /// BackgroundImage go from Panel No.11 to Panel No.20
        /// </summary>
        public Visibility BackgroundImage_11_20
        {
            get => _backgroundImage_11_20;
            set
            {
                _backgroundImage_11_20 = value;
                RaisePropertyChanged("BackgroundImage_11_20");
            }
        }
        /// <summary>
        /// BackgroundImage go from Panel No.04 to Panel No.13
        /// </summary>
        public Visibility BackgroundImage_04_13
        {
            get => _backgroundImage_04_13;
            set
            {
                _backgroundImage_04_13 = value;
                RaisePropertyChanged("BackgroundImage_04_13");
            }
        }
        /// <summary>
        /// BackgroundImage go from Panel No.13 to Panel No.23
        /// </summary>
        public Visibility BackgroundImage_13_23
        {
            get => _backgroundImage_13_23;
            set
            {
                _backgroundImage_13_23 = value;
                RaisePropertyChanged("BackgroundImage_13_23");
            }
        }
    }
}
