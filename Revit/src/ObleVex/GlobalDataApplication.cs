/*
 * Static state for the whole Revit session, shared by startup, the popup view model and the hotkey
 * handler. Nothing here locks, so each reader sees the last value written by any of them.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI;

using Revit.ObleVex.Models.HotKeyModels;
using Revit.ObleVex.Models.UserProfileModels;

using System.Windows;

namespace Revit.ObleVex
{
    internal class GlobalDataApplication
    {
        internal static UIApplication UIApplication { get; set; }

        internal static FlowProfile CurrentFlowProfile { get; set; }
        internal static UserProfiles CurrentUserProfiles { get; set; }
        /// <summary>
        /// Set to false when a command posts and when the popup closes.
        /// </summary>
        internal static bool PelbeRenViewIsOpening { get; set; }

        /// <summary>
        /// Raised by document open and create, lowered by close.
        /// </summary>
        internal static int CountOpenedDocuments { get; set; }
        internal static string ModifierKey { get; set; }
        internal static string HookKey { get; set; }

        internal static HotkeyHandler GlobalHotkeyHandler { get; set; }

        internal static bool IsLocked { get; set; }

        internal static string CurrentRevitVersion { get; set; }

        internal static bool IsAIProfiles { get; set; }
        internal static FrameworkElement CurrentWindow { get; set; }
    }
}
