/*
 * Dialog for entering or editing a profile name. It is prefilled with the name passed in and
 * exposes both the entered text and whether Cancel was pressed.
 */
using Microsoft.Win32;
using Revit.ObleVex.Models.Errores;
using Revit.ObleVex.Models.Licensing;
using Revit.ObleVex.Models.LogMessage;
using Revit.ObleVex.Models.Paths;
using Revit.ObleVex.Services;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace Revit.ObleVex.Models.Windows
{
    /// <summary>
    /// Логика взаимодействия для ContentWindow.xaml
    /// </summary>
    public partial class ContentWindow : Window
    {
        /// <summary>
        /// Only Cancel sets this. Closing the window from its frame leaves it false, while
        /// AddedProfileName still holds the initial text.
        /// </summary>
        internal bool CancelButton { get; private set; } = false;
        public string AddedProfileName { get; private set; } = null;

        public ContentWindow(string flowProfileName = "")
        {
            ThemeService.ApplyTheme(this, GlobalDataApplication.CurrentUserProfiles.ThemeStyle);
            InitializeComponent();

            if (!String.IsNullOrEmpty(flowProfileName))
            {
                ProfileName.Text = flowProfileName;
            }
            else
            {
                ProfileName.Text = string.Empty;
            }

            // Preset to the initial text so the property is never null, even if the dialog closes
            // without OK.
            AddedProfileName = ProfileName.Text;
        }

        private void Button_Click_OK(object sender, RoutedEventArgs e)
        {
            AddedProfileName = ProfileName.Text;
            Close();
        }

        private void Button_Click_Cancel(object sender, RoutedEventArgs e)
        {
            CancelButton = true;
            Close();
        }
    }
}
