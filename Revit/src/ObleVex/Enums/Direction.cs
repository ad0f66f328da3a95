/*
 * Two orientation values, vertical as zero and horizontal as one.
 */
namespace Revit.ObleVex.Enums
{
    internal enum Direction
    {
        Vertical = 0,
        Horizontal = 1
    }
}
