/*
 * Entry point of the tray helper: App has no App.xaml, so it is created and run here.
 */
using System;

namespace PelbeRenWatcher
{
    internal static class Program
    {
        [STAThread]
        private static void Main() => new App().Run();
    }
}
