/*
 * Picker of one Revit ribbon command for a button of the settings grid. The settings view model
 * sets the DataContext and closes the window when its view model raises CloseWindow.
 */
using System.Windows;

using Revit.ObleVex.Services;

namespace Revit.ObleVex.Commands.PelbeRenSettingCommand.Views
{
    /// <summary>
    /// Логика взаимодействия для AddRevitCommand_View.xaml
    /// </summary>
    public partial class AddRevitCommand_View : Window
    {
        public AddRevitCommand_View()
        {
            ThemeService.ApplyTheme(this, GlobalDataApplication.CurrentUserProfiles.ThemeStyle);
            InitializeComponent();
        }
    }
}
