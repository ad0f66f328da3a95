using System.Windows;
using System.Windows.Input;
using Revit.ObleVex;
using Revit.PelbeRen.Commands.PelbeRenSettingCommand;

namespace Revit.PelbeRen.Commands.PelbeRenCommand.Views
{
    /// <summary>
    /// Логика взаимодействия для PelbeRen_View.xaml
    /// </summary>
    public partial class PelbeRen_View
    {
        public PelbeRen_View()
        {
            InitializeComponent();
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Closing first and clearing the open flag before opening settings keeps the panel
            // from being treated as still open while the settings command runs.
            Close();
            GlobalDataApplication.PelbeRenViewIsOpening = false;
            PelbeRenSettingsCommand s = new PelbeRenSettingsCommand();
            s.GetPelbeRenSetting();
        }
    }
}
