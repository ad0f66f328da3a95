// Type-only shim (see ../PresentationFramework.csproj): names the add-in's fields use, nothing more.
namespace System.Windows
{
    public enum Visibility { Visible = 0, Hidden = 1, Collapsed = 2 }
}

namespace System.Windows.Media
{
    public abstract class ImageSource { }
}

// Named by a field of WrapRevitRibbonItem (the ribbon walk of RevitCommandService).
namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource { }
}
