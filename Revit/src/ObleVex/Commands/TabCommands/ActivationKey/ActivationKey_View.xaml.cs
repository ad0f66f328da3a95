/*
 * Licence key window: key, e-mail and password fields with activate, register and cancel buttons.
 * The view model closes it through CloseWindow; the password is handed over as typed.
 */
using Revit.ObleVex.Services;
using System.Windows;

namespace Revit.ObleVex.Commands.TabCommands.ActivationKey
{
    public partial class ActivationKey_View : Window
    {
        private readonly ActivationKey_ViewModel _viewModel = new ActivationKey_ViewModel();

        public ActivationKey_View()
        {
            if (GlobalDataApplication.CurrentUserProfiles != null)
                ThemeService.ApplyTheme(this, GlobalDataApplication.CurrentUserProfiles.ThemeStyle);
            InitializeComponent();

            _viewModel.CloseWindow += (s, e) => Close();
            DataContext = _viewModel;
        }

        private void PasswordInput_PasswordChanged(object sender, RoutedEventArgs e)
        {
            _viewModel.Password = PasswordInput.Password;
        }
    }
}
