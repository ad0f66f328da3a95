/*
 * What the global hotkey does: opens the flow popup. Nothing opens while the add-in is locked, while
 * no document is open (the UIApplication is registered only when one opens), or while the popup is
 * already open; the popup's view model clears the open flag when it closes or runs a command.
 */
using Revit.ObleVex.Enums;
using Revit.ObleVex.Services;
using Revit.PelbeRen.Commands.PelbeRenCommand.ViewModels;
using Revit.PelbeRen.Commands.PelbeRenCommand.Views;

namespace Revit.ObleVex.Models.HotKeyModels
{
    internal static class HotKeyAction
    {
        internal static void GetPelbeRen()
        {
            // Защита от запуска плагина без лицензии
            if (GlobalDataApplication.IsLocked)
            {
                return;
            }

            if (GlobalDataApplication.CountOpenedDocuments == 0 || RevitContext.UIApplication == null)
            {
                return;
            }

            if (GlobalDataApplication.PelbeRenViewIsOpening)
            {
                return;
            }

            ShowPelbeRenView();
        }

        /// <summary>
        /// The flag is raised only once the view and its view model are built, and the popup opens
        /// centred on the mouse cursor.
        /// </summary>
        private static void ShowPelbeRenView()
        {
            var pelbeRenView = new PelbeRen_View
            {
                DataContext = new PelbeRen_ViewModel(RevitContext.UIApplication)
            };

            var cursorPosition = System.Windows.Forms.Cursor.Position;
            pelbeRenView.Left = PixelService.PixelsToPoints(cursorPosition.X, Direction.Horizontal) - pelbeRenView.Width / 2;
            pelbeRenView.Top = PixelService.PixelsToPoints(cursorPosition.Y, Direction.Vertical) - pelbeRenView.Height / 2;

            GlobalDataApplication.PelbeRenViewIsOpening = true;
            pelbeRenView.Show();
        }
    }
}
