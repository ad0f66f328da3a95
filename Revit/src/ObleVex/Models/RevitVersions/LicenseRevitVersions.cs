/*
 * The Revit versions whose add-in folders receive the licence file.
 */
using System.Collections.Generic;

namespace Revit.ObleVex.Models.RevitVersions
{
    internal static class LicenseRevitVersions
    {
        internal static List<string> LicenseVersions => ActualRevitVersions.Versions;
    }
}
