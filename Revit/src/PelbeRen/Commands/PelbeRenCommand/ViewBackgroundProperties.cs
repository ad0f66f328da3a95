/*
 * Holds the visibility of five background images for WPF binding through Prism's BindableBase.
 * Every flag starts Hidden, and nothing in this class changes it, so an image shows only after
 * outside code assigns Visibility.Visible. Each setter stores the value and raises PropertyChanged
 * under its own property name, even when the value is unchanged.
 */
using System.Windows;

namespace Revit.PelbeRen.Commands.PelbeRenCommand
{
    internal class ViewBackgroundProperties : Prism.Mvvm.BindableBase
    {
        /// <summary>
        /// The explicit Hidden overrides the enum default, Visible, so no background image appears
        /// when the view first binds.
        /// </summary>
        private Visibility _backgroundImage_00_11 = Visibility.Hidden;
        private Visibility _backgroundImage_02_11 = Visibility.Hidden;
        private Visibility _backgroundImage_11_20 = Visibility.Hidden;
        private Visibility _backgroundImage_04_13 = Visibility.Hidden;
        private Visibility _backgroundImage_13_23 = Visibility.Hidden;

        public Visibility BackgroundImage_00_11 { get => _backgroundImage_00_11; set { _backgroundImage_00_11 = value; RaisePropertyChanged("BackgroundImage_00_11"); } }

        public Visibility BackgroundImage_02_11 { get => _backgroundImage_02_11; set { _backgroundImage_02_11 = value; RaisePropertyChanged("BackgroundImage_02_11"); } }

        public Visibility BackgroundImage_11_20 { get => _backgroundImage_11_20; set { _backgroundImage_11_20 = value; RaisePropertyChanged("BackgroundImage_11_20"); } }

        public Visibility BackgroundImage_04_13 { get => _backgroundImage_04_13; set { _backgroundImage_04_13 = value; RaisePropertyChanged("BackgroundImage_04_13"); } }

        public Visibility BackgroundImage_13_23 { get => _backgroundImage_13_23; set { _backgroundImage_13_23 = value; RaisePropertyChanged("BackgroundImage_13_23"); } }


    }
}
