/*
 * Converts between WPF device-independent points and physical pixels, using for each axis the
 * ratio of the primary screen's pixel work area to the WPF work area.
 */
using Revit.PelbeRen.Enums;
using System.Windows;
using System.Windows.Forms;

namespace Revit.PelbeRen.Services
{
    internal class PixelService
    {
        /// <summary>
        /// With a 2880 pixel wide work area and a 1920 point WPF one, 100 points give 150 pixels.
        /// </summary>
        internal static double PointsToPixels(double wpfPoints, Direction direction)
        {
            if (direction == Direction.Horizontal)
                return wpfPoints * Screen.PrimaryScreen.WorkingArea.Width / SystemParameters.WorkArea.Width;
            else
                return wpfPoints * Screen.PrimaryScreen.WorkingArea.Height / SystemParameters.WorkArea.Height;
        }
        internal static double PixelsToPoints(int pixels, Direction direction)
        {
            if (direction == Direction.Horizontal)
                return pixels * SystemParameters.WorkArea.Width / Screen.PrimaryScreen.WorkingArea.Width;
            else 
                return pixels * SystemParameters.WorkArea.Height / Screen.PrimaryScreen.WorkingArea.Height;
        }
    }
}
