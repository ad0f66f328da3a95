/*
 * Modal message: a title, a description and, when the code is not -1, the error code.
 */
using Revit.ObleVex.Services;
using System.Windows;

namespace Revit.ObleVex.Models.Windows
{
    public partial class MessageWindow : Window
    {
        /// <summary>
        /// A code of -1 leaves the code line empty; any other value is shown, so 42 gives "Код
        /// ошибки [42]".
        /// </summary>
        public MessageWindow(string title, string description, int code)
        {
            // The user's theme is applied before InitializeComponent, and only once profiles are
            // loaded; otherwise no theme is applied.
            if (GlobalDataApplication.CurrentUserProfiles != null)
                ThemeService.ApplyTheme(this, GlobalDataApplication.CurrentUserProfiles.ThemeStyle);
            InitializeComponent();

            Title = title;
            MessageTitle.Text = title;
            MessageDescription.Text = description;
            MessageCode.Text = code == -1 ? string.Empty : $"Код ошибки [{code}]";
        }

        private void Button_Click_OK(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
