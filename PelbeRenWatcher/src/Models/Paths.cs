/*
 * Finds the PelbeRen folders that exist under the per-user Revit add-ins directory, testing one
 * candidate folder for each entry of RevitVersion's Versions list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace PelbeRenWatcher.Models
{
    internal static class Paths
    {
        public static List<string> GetAllPaths()
        {
            List<string> paths = new List<string>();

            foreach (var version in new RevitVersion().Versions)
            {

                // Each version string forms <AppData>\Autodesk\Revit\Addins\<version>\PelbeRen;
                // missing folders are skipped, so the list can be empty.
                string currentPath = Path.Combine(_path_dir_to_addins, version, "PelbeRen");

                if (Directory.Exists(currentPath))
                {
                    paths.Add(currentPath);
                }
            }
            return paths;
        }

        static string _path_dir_to_addins = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Autodesk\Revit\Addins");
    }
}
