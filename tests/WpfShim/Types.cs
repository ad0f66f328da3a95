// Type-only shim (see PresentationFramework.csproj): names the add-in's code refers to, so that Mono
// can load and compile its methods. A member that would do WPF work throws: tests never take it.
namespace System.Windows
{
    public class FrameworkElement { }

    public class Window : FrameworkElement
    {
        public bool? ShowDialog() => throw new NotSupportedException("WPF does not run under Mono");
    }

    // Named by the watcher (PelbeRenWatcher): App's base and OnStartup argument, MessageBox in catch blocks.
    public class Application { }
    public class StartupEventArgs { }
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText) => throw new NotSupportedException("WPF does not run under Mono");
    }
    public enum MessageBoxResult { }
}
