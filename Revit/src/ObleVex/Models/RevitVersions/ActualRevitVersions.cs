/*
 * The Revit versions the add-in loads in, the same list the watcher installs into.
 */
using PelbeRenWatcher.Models;
using System.Collections.Generic;

namespace Revit.ObleVex.Models.RevitVersions
{
    internal static class ActualRevitVersions
    {
        internal static List<string> Versions { get; } = new RevitVersion().Versions;
    }
}
