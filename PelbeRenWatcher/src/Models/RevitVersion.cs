/*
 * Fixed list of Revit release years set in the constructor; the private setter stops callers
 * replacing the list, not editing it.
 */
using System.Collections.Generic;

namespace PelbeRenWatcher.Models
{
    internal class RevitVersion
    {
        internal List<string> Versions { get; private set; }

        internal RevitVersion()
        {
            Versions = new List<string>
            {
                "2020",
                "2021",
                "2022",
                "2023",
                "2024"
            };
        }
    }
}
