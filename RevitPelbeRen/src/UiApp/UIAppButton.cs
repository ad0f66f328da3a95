using Autodesk.Revit.UI;

namespace Revit.PelbeRen.UiApp
{
    /// <summary>
    /// Класс описывает сущность кнопки Revit
    /// </summary>
    internal class UIAppButton
    {
        #region Fields
        private PushButton _pushButton;
        #endregion

        #region Constructors
        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="ribbonPanel"></param>
        /// <param name="buttonData"></param>
        internal UIAppButton(RibbonPanel ribbonPanel, UIAppButtonData buttonData)
        {
            // The cast gives null if the panel returns an item that is not a push button.
            this._pushButton = ribbonPanel.AddItem(buttonData.GetPushButtonData()) as PushButton;
        }
        #endregion
    }
}
