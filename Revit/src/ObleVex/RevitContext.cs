/*
 * Holds the UIApplication of the open Revit session, registered by the document events, for the
 * popup that posts commands through it.
 */
using Autodesk.Revit.UI;

namespace Revit.ObleVex
{
    internal static class RevitContext
    {
        internal static UIApplication UIApplication { get; private set; }

        internal static void RegisterUIApplication(UIApplication uiApplication)
        {
            UIApplication = uiApplication;
        }
    }
}
