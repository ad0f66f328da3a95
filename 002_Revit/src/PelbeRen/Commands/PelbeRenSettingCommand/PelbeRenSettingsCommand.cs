/*
 * Opens the settings window; used by the ribbon's "Настройки" button and the popup's settings link.
 */
namespace Revit.PelbeRen.Commands.PelbeRenSettingCommand
{
    internal class PelbeRenSettingsCommand
    {
        internal void GetPelbeRenSetting()
        {
        }
    }
}
