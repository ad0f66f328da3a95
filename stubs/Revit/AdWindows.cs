// Plain stand-in for the host's ribbon (Autodesk.Windows, AdWindows): the tree the add-in walks to list commands.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace Autodesk.Windows
{
    public static class ComponentManager
    {
        /// <summary>
        /// Here it starts as an empty RibbonControl that a test can replace, while in Revit it is
        /// the live ribbon of the running application with its tabs already filled.
        /// </summary>
        public static RibbonControl Ribbon { get; set; } = new RibbonControl();
    }

    public class RibbonControl
    {
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();
    }

    public class RibbonTab
    {
        public List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();
    }

    public class RibbonPanel
    {
        public RibbonPanelSource Source { get; set; } = new RibbonPanelSource();
    }

    public class RibbonPanelSource
    {
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
    }

    public class RibbonItemCollection : Collection<RibbonItem> { }

    public class RibbonItem
    {
        public string Id { get; set; }
        public string AutomationName { get; set; }
        public string Cookie { get; set; }
        public ImageSource Image { get; set; }
    }

    public class RibbonButton : RibbonItem { }

    public class RibbonSplitButton : RibbonButton
    {
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
    }

    public class RibbonFoldPanel : RibbonItem
    {
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
    }

    public class RibbonRowPanel : RibbonItem
    {
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
    }
}
