/*
 * Code-behind for the update progress window; it only loads the XAML layout and sets no
 * DataContext itself.
 */
using PelbeRenWatcher.ViewModels;
using System.Windows;

namespace PelbeRenWatcher.Views
{
    public partial class UpdaterProgressBar : Window
    {
        public UpdaterProgressBar()
        {
            
            InitializeComponent();
        }
    }
}
