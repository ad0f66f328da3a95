using System.Windows;

namespace Revit.ObleVex.Commands.PelbeRenSettingCommand.Views
{
    public partial class AddRevitCommand_View : Window
    {
        public AddRevitCommand_View()
        {
            InitializeComponent();
        }
    }
}
