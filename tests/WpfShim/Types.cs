// Type-only shim (see PresentationFramework.csproj): names the add-in's fields use, nothing more.
namespace System.Windows
{
    public class FrameworkElement { }
    public class Window : FrameworkElement { }
}
