/*
 * Opens the settings window; used by the ribbon's "Настройки" button and the popup's settings link.
 */
using Revit.ObleVex.Commands.PelbeRenSettingCommand.Views;

namespace Revit.PelbeRen.Commands.PelbeRenSettingCommand
{
    internal class PelbeRenSettingsCommand
    {
        /// <summary>
        /// Shows the settings window modally; it returns once the window is closed.
        /// </summary>
        internal void GetPelbeRenSetting()
        {
            new Setting_View().ShowDialog();
        }
    }
}
