/*
 * Returns the ribbon panel with the given name on a tab, making one only when none matches, so
 * repeated calls do not add duplicate panels.
 */
using Autodesk.Revit.UI;

using System.Collections.Generic;

namespace Revit.ObleVex.UiApp
{
    internal class UIAppPanels
    {
        internal static RibbonPanel CreatePanel(UIControlledApplication app, string tab, string panel)
        {
            RibbonPanel ribbonPanel = null;
            IList<RibbonPanel> panels = app.GetRibbonPanels(tab);
            // Names are compared by exact string equality, and the first match wins.
            foreach (RibbonPanel p in panels)
            {
                if (p.Name == panel)
                {
                    ribbonPanel = p;
                    break;
                }
            }

            if (ribbonPanel == null)
            {
                ribbonPanel = app.CreateRibbonPanel(tab, panel);
            }
            return ribbonPanel;
        }
    }
}
