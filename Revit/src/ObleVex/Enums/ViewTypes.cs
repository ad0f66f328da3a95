/*
 * Kinds of view: 3D as zero, then plan, section, and None.
 */
namespace Revit.ObleVex.Enums
{
    internal enum ViewTypes
    {
        View3D = 0,
        Plan,
        Section,
        None
    }
}
