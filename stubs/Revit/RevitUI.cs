// Plain stand-in for the Revit host's UI API (Autodesk.Revit.UI, .Attributes, .DB): only the members the add-in calls.
// It keeps what the add-in hands it (ribbon items, posted commands) so a host example or a test can look at it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Autodesk.Revit.ApplicationServices;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual, ReadOnly }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }
        public TransactionMode Mode { get; }
    }
}

namespace Autodesk.Revit.DB
{
    public class ElementSet { }
    public class CategorySet { }
}

namespace Autodesk.Revit.DB.Events
{
    public class DocumentOpenedEventArgs : EventArgs { }
    public class DocumentCreatedEventArgs : EventArgs { }
    public class DocumentClosedEventArgs : EventArgs { }
}

namespace Autodesk.Revit.UI.Events
{
    internal static class NamespaceMarker { }
}

namespace Autodesk.Revit.UI
{
    public enum Result { Succeeded, Cancelled, Failed }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, DB.ElementSet elements);
    }

    public interface IExternalCommandAvailability
    {
        bool IsCommandAvailable(UIApplication applicationData, DB.CategorySet selectedCategories);
    }

    public class ExternalCommandData
    {
        public UIApplication Application { get; set; }
    }

    public class RevitCommandId
    {
        private RevitCommandId(string name) { Name = name; }
        public string Name { get; }

        /// <summary>The host knows every command by name; an empty name finds none.</summary>
        public static RevitCommandId LookupCommandId(string name) =>
            string.IsNullOrEmpty(name) ? null : new RevitCommandId(name);
    }

    public class UIApplication
    {
        public UIApplication(Application application) { Application = application; }
        public Application Application { get; }

        /// <summary>Commands posted so far, in order; the host would run each when control returns to it.</summary>
        public List<RevitCommandId> PostedCommands { get; } = new List<RevitCommandId>();

        public bool CanPostCommand(RevitCommandId commandId) => commandId != null;
        public void PostCommand(RevitCommandId commandId) => PostedCommands.Add(commandId);
    }

    public class UIControlledApplication
    {
        private readonly Dictionary<string, List<RibbonPanel>> _tabs = new Dictionary<string, List<RibbonPanel>>();

        public UIControlledApplication(ControlledApplication controlledApplication) { ControlledApplication = controlledApplication; }
        public ControlledApplication ControlledApplication { get; }

        public void CreateRibbonTab(string tabName)
        {
            if (_tabs.ContainsKey(tabName)) throw new ArgumentException("Tab already exists: " + tabName);
            _tabs[tabName] = new List<RibbonPanel>();
        }

        public List<RibbonPanel> GetRibbonPanels(string tabName) =>
            _tabs.TryGetValue(tabName, out var panels) ? panels.ToList() : throw new ArgumentException("No tab " + tabName);

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            var panel = new RibbonPanel(panelName);
            // A panel name already on the tab is accepted again here, where Revit throws
            // ArgumentException; a tab never created fails with KeyNotFoundException rather than
            // Revit's ArgumentException.
            _tabs[tabName].Add(panel);
            return panel;
        }
    }

    public class RibbonPanel
    {
        internal RibbonPanel(string name) { Name = name; }
        public string Name { get; set; }
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();

        public RibbonItem AddItem(RibbonItemData itemData)
        {
            // Only push buttons can be added here: any other item data fails this cast with
            // InvalidCastException, while Revit accepts the other button kinds and returns the
            // matching item type.
            var pushData = (PushButtonData)itemData;
            var item = new PushButton(pushData);
            Items.Add(item);
            return item;
        }
    }

    public class RibbonItem
    {
        internal RibbonItem(string name) { Name = name; }
        public string Name { get; }
    }

    public class PushButton : RibbonItem
    {
        internal PushButton(PushButtonData data) : base(data.Name) { Data = data; }
        public PushButtonData Data { get; }
        public string ClassName => Data.ClassName;
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }
        public string Name { get; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
    }

    public class PushButtonData : RibbonItemData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name)
        {
            Text = text;
            AssemblyName = assemblyName;
            ClassName = className;
        }
        public string Text { get; set; }
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public string AvailabilityClassName { get; set; }
        public ImageSource LargeImage { get; set; }
        public ImageSource Image { get; set; }
    }
}
