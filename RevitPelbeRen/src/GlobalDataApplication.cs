/*
 * Static, process-wide state: Application fills the version, lock flag, profiles and hotkey
 * handler at startup, and its document events replace UIApplication and move CountOpenedDocuments.
 */
using Autodesk.Revit.UI;

using Revit.PelbeRen.Models;

namespace Revit.PelbeRen
{
    /// <summary>
    /// Класс хранит статические данные для использования в процессе работы плагина
    /// </summary>
    internal class GlobalDataApplication
    {
        internal static UIApplication UIApplication { get; set; }
        internal static FlowProfile CurrentFlowProfile { get; set; }
        internal static UserProfiles CurrentUserProfiles { get; set; }
        internal static bool PelbeRenViewIsOpening { get; set; }
        internal static int CountOpenedDocuments { get; set; }
        internal static string ModifierKey { get; set; }
        internal static string HookKey { get; set; }
        internal static HotkeyHandler GlobalHotkeyHandler { get; set; }
        /// <summary>
        /// Set to true at startup only when the license check returns BadRequest.
        /// </summary>
        internal static bool IsLocked { get; set; }
        internal static string CurrentRevitVersion { get; set; }
        internal static bool IsAIProfiles { get; set; }
    }
}
