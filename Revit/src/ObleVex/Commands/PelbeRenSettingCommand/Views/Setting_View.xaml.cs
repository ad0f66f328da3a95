/*
 * The settings window. The window is made the current one before its view model is built, because
 * the view model's constructor applies the stored theme to GlobalDataApplication.CurrentWindow.
 * The view model closes the window through CloseWindow; the mouse wheel switches profiles and
 * Escape closes without saving.
 */
using System.Windows;

using Revit.PelbeRen.Commands.PelbeRenSettingCommand.ViewModels;

namespace Revit.ObleVex.Commands.PelbeRenSettingCommand.Views
{
    /// <summary>
    /// Логика взаимодействия для Setting_View.xaml
    /// </summary>
    public partial class Setting_View : Window
    {
        public Setting_View()
        {
            InitializeComponent();

            GlobalDataApplication.CurrentWindow = this;
            var settingViewModel = new Setting_ViewModel();
            DataContext = settingViewModel;

            settingViewModel.CloseWindow += (s, e) => Close();
            MouseWheel += settingViewModel.EventMouseWheel;
            KeyDown += settingViewModel.EscDown;
        }
    }
}
