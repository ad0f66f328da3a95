using System.Collections.Generic;

using Autodesk.Revit.UI;

namespace Revit.PelbeRen.UiApp
{
    /// <summary>
    /// Класс для работы с панелями
    /// </summary>
    internal class UIAppPanels
    {
        #region Methods
        /// <summary>
        /// Создает панель (если не существует)
        /// </summary>
        /// <param name="app"></param>
        /// <param name="tab"></param>
        /// <param name="panel"></param>
        /// <returns></returns>
        internal static RibbonPanel CreatePanel(UIControlledApplication app, string tab, string panel)
        {
            RibbonPanel ribbonPanel = null;
            // An existing panel with the same name is reused, so calling this again does not
            // create a duplicate panel.
            IList<RibbonPanel> panels = app.GetRibbonPanels(tab);
            foreach (RibbonPanel p in panels)
            {
                if (p.Name == panel)
                {
                    ribbonPanel = p;
                    break;
                }
            }
            if (ribbonPanel is null)
            {
                ribbonPanel = app.CreateRibbonPanel(tab, panel);
            }
            return ribbonPanel;
        }
        #endregion
    }
}
