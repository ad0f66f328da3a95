/*
 * Code-behind for a window that only loads its XAML layout.
 */
using System.Windows;

namespace PelbeRenWatcher
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

    }
}
