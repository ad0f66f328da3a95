/*
 * Adds one push button, built from the given data, to a ribbon panel.
 */
using Autodesk.Revit.UI;

namespace Revit.ObleVex.UiApp
{
    internal class UIAppButton
    {
        private PushButton _pushButton;

        internal UIAppButton(RibbonPanel ribbonPanel, UIAppButtonData buttonData)
        {
            _pushButton = ribbonPanel.AddItem(buttonData.GetPushButtonData()) as PushButton;
        }
    }
}
