/*
 * Converts between WPF device-independent units and physical pixels on the primary screen. It
 * scales by the ratio of the WinForms working area in pixels to the WPF work area in units, on the
 * chosen axis.
 */
using Revit.PelbeRen.Enums;
using System.Windows;

namespace Revit.PelbeRen.Services
{
    internal class PixelService
    {
        internal static double PointsToPixels(double wpfPoints, Direction direction)
        {
            if (direction == Direction.Horizontal)
            {
                // Example: at 150% scaling, a working area 1920 pixels wide is 1280 units in WPF,
                // so 100 units become 150 pixels.
                return wpfPoints * System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width / SystemParameters.WorkArea.Width;
            }

            // Any direction other than Horizontal uses the vertical ratio.
            return wpfPoints * System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height / SystemParameters.WorkArea.Height;

        }

        internal static double PixelsToPoints(int pixels, Direction direction)
        {
            if (direction == Direction.Horizontal)
            {
                // The inverse ratio: in the 150% example, 150 pixels become 100 units.
                return pixels * SystemParameters.WorkArea.Width / System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
            }

            return pixels * SystemParameters.WorkArea.Height / System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;

        }
    }
}
