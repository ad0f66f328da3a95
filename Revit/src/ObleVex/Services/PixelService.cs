/*
 * Converts between WPF device-independent units and physical pixels. It uses the ratio between the
 * primary screen's working area as Windows Forms reports it (pixels) and as WPF reports it
 * (units); other monitors are not considered.
 */
using Revit.ObleVex.Enums;
using System.Windows;
using WinForms = System.Windows.Forms;

namespace Revit.ObleVex.Services
{
    /// <summary>
    /// Служба изменения для изменения параметров размещения окна
    /// </summary>
    internal class PixelService
    {
        /// <summary>
        /// Преобразование пунктов в пиксели
        /// </summary>
        /// <param name="wpfPoints">Пункты координаты, которые следует перевести в пиксели</param>
        internal static double PointsToPixels(double wpfPoints, Direction direction)
        {
            if (direction == Direction.Horizontal)
            {
                // Example at 150% scaling: a 2560-pixel working area is 1706.67 units wide in WPF,
                // so 100 units become 100 × 2560 / 1706.67 = 150 pixels.
                return wpfPoints * WinForms.Screen.PrimaryScreen.WorkingArea.Width / SystemParameters.WorkArea.Width;
            }
            else
            {
                return wpfPoints * WinForms.Screen.PrimaryScreen.WorkingArea.Height / SystemParameters.WorkArea.Height;
            }
        }

        /// <summary>
        /// Преобразование пикселей в пункты
        /// </summary>
        /// <param name="pixels">Пиксели координаты, которые следует перевести в пункты</param>
        internal static double PixelsToPoints(int pixels, Direction direction)
        {
            if (direction == Direction.Horizontal)
            {
                // Inverse of PointsToPixels: at the same 150% scaling, 150 pixels give 100 units.
                return pixels * SystemParameters.WorkArea.Width / WinForms.Screen.PrimaryScreen.WorkingArea.Width;
            }
            else
            {
                return pixels * SystemParameters.WorkArea.Height / WinForms.Screen.PrimaryScreen.WorkingArea.Height;
            }
        }
    }
}
