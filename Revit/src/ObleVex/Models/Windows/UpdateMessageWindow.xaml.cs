/*
 * Asks whether to update PelbeRen to a newer version. The second, stronger warning is shown with
 * isHighVersion, in red. IsUpdate is true only when "Обновить" was pressed.
 */
using Revit.ObleVex.Services;
using System.Windows;
using System.Windows.Media;

namespace Revit.ObleVex.Models.Windows
{
    public partial class UpdateMessageWindow : Window
    {
        public bool IsUpdate { get; private set; }

        public UpdateMessageWindow(string version, string message, bool isHighVersion = false)
        {
            if (GlobalDataApplication.CurrentUserProfiles != null)
                ThemeService.ApplyTheme(this, GlobalDataApplication.CurrentUserProfiles.ThemeStyle);
            InitializeComponent();

            VersionText.Text = $"Доступна новая версия PelbeRen: {version}";
            MessageText.Text = message;
            if (isHighVersion)
            {
                MessageText.Foreground = Brushes.Red;
                MessageText.FontWeight = FontWeights.Bold;
            }
        }

        private void Button_Click_Update(object sender, RoutedEventArgs e)
        {
            IsUpdate = true;
            Close();
        }

        private void Button_Click_Cancel(object sender, RoutedEventArgs e)
        {
            IsUpdate = false;
            Close();
        }
    }
}
