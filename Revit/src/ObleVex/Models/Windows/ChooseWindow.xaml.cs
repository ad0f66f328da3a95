/*
 * Confirmation dialog for deleting a named profile. It applies the current theme, shows the
 * warning text with the light or dark attention image, and reports the user's choice through
 * IsDelete after it closes.
 */
using Microsoft.Win32;
using Revit.ObleVex.Models.Errores;
using Revit.ObleVex.Models.Licensing;
using Revit.ObleVex.Models.LogMessage;
using Revit.ObleVex.Models.Paths;
using Revit.ObleVex.Services;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace Revit.ObleVex.Models.Windows
{
    /// <summary>
    /// Логика взаимодействия для ChooseWindow.xaml
    /// </summary>
    public partial class ChooseWindow : Window
    {
        /// <summary>
        /// False unless OK was pressed; closing the window any other way leaves it false.
        /// </summary>
        public bool IsDelete {  get; set; }
        public ChooseWindow(string profile_name)
        {
            // The theme dictionary is merged before InitializeComponent, so it is already in the
            // resources when the markup loads.
            ThemeService.ApplyTheme(this, GlobalDataApplication.CurrentUserProfiles.ThemeStyle);
            InitializeComponent();
           
            // Заполнение полей диалогового окна
            MessageTitle.Text = "Внимание";
            MessageDescription.Text = "Профиль " + profile_name + " будет безвозвратно удален.";

            // Any theme other than "Светлая" shows the dark image, matching the fallback in
            // ThemeService.ApplyTheme.
            if (GlobalDataApplication.CurrentUserProfiles.ThemeStyle == "Светлая")
            {
                light_attention.Visibility = Visibility.Visible;
                dark_attention.Visibility = Visibility.Collapsed;
            }

            else
            {
                light_attention.Visibility = Visibility.Collapsed;
                dark_attention.Visibility = Visibility.Visible;
            }
        }

        private void Button_Click_OK(object sender, RoutedEventArgs e)
        {
            IsDelete = true;
            Close();
        }

        private void Button_Click_Cancel(object sender, RoutedEventArgs e)
        {
            IsDelete = false;
            Close();
        }
    }
}
