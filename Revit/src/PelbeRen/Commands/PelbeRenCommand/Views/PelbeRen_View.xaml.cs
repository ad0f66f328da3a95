using System.Windows;
using System.Windows.Input;
using Revit.ObleVex;
using Revit.PelbeRen.Commands.PelbeRenCommand.ViewModels;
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
            DataContextChanged += PelbeRen_View_DataContextChanged;
        }

        /// <summary>
        /// The opener sets the view model as DataContext after construction; its close request and
        /// the window's wheel, key and closing events are wired to it here.
        /// </summary>
        private void PelbeRen_View_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is PelbeRen_ViewModel viewModel)
            {
                viewModel.CloseWindow += (s, args) => Close();
                MouseWheel += viewModel.EventMouseWheel;
                KeyDown += viewModel.EscDown;
                Closing += (s, args) => viewModel.AnyCloseWindow();
            }
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Closing first and clearing the open flag before opening settings keeps the panel
            // from being treated as still open while the settings command runs.
            Close();
            GlobalDataApplication.PelbeRenViewIsOpening = false;
            new PelbeRenSettingsCommand().GetPelbeRenSetting();
        }
    }
}
