/*
 * What the global hotkey does: opens the flow popup.
 */
namespace Revit.ObleVex.Models.HotKeyModels
{
    internal static class HotKeyAction
    {
        internal static void GetPelbeRen()
        {
        }
    }
}
