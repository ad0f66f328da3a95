/*
 * Finds or creates a "PelbeRen" subfolder inside each version folder under the Revit add-ins
 * location and returns their full paths. GetDirectoriesPelbeRenAppData searches the AppData root
 * and GetDirectoriesPelbeRenProgramData the ProgramData root, with otherwise identical logic. Only
 * version folders whose names appear in LicenseRevitVersions.LicenseVersions are visited, and all
 * other folders are skipped.
 */
using Revit.ObleVex.Models.Errores;
using Revit.ObleVex.Models.Paths;
using Revit.ObleVex.Models.RevitVersions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Revit.ObleVex.Services
{
    internal class DirectoriesService
    {
        /// <summary>
        /// Directory.GetDirectories throws if the root folder does not exist. In each matching
        /// version folder, the first subfolder whose full path contains "PelbeRen" is used. If none
        /// is found, a new one is created, so calling this changes the disk as a side effect.
        /// </summary>
        internal List<string> GetDirectoriesPelbeRenAppData()
        {
            List<string> pathDirectondPelbeRen = new List<string>();

            string[] directories = Directory.GetDirectories(Path.Combine(Paths.PATH_APPDATA_DIRECTORY, Paths.PATH_ADD_REVIT_VERSIONS_DIRECTORY));
            foreach (string path in directories)
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(path);
                if (LicenseRevitVersions.LicenseVersions.Contains(directoryInfo.Name))
                {
                    string directoriePelbeRen = Directory.GetDirectories(path).FirstOrDefault(it => it.Contains("PelbeRen"));

                    if (!string.IsNullOrEmpty(directoriePelbeRen))
                    {
                        pathDirectondPelbeRen.Add(directoriePelbeRen);
                    }
                    else
                    {
                        var pathDirectory = Directory.CreateDirectory(Path.Combine(path, "PelbeRen")).FullName;
                        pathDirectondPelbeRen.Add(pathDirectory);
                    }
                }
            }
            return pathDirectondPelbeRen;
        }

        /// <summary>
        /// Applies the same find-or-create rule as the AppData method, starting from the
        /// ProgramData root.
        /// </summary>
        internal List<string> GetDirectoriesPelbeRenProgramData()
        {
            List<string> pathDirectondPelbeRen = new List<string>();

            string[] directories = Directory.GetDirectories(Path.Combine(Paths.PATH_PROGRAMDATA_DIRECTORY, Paths.PATH_ADD_REVIT_VERSIONS_DIRECTORY));
            foreach (string path in directories)
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(path);
                if (LicenseRevitVersions.LicenseVersions.Contains(directoryInfo.Name))
                {
                    string directoriePelbeRen = Directory.GetDirectories(path).FirstOrDefault(it => it.Contains("PelbeRen"));
                    if (!String.IsNullOrEmpty(directoriePelbeRen))
                    {
                        pathDirectondPelbeRen.Add(directoriePelbeRen);
                    }
                    else
                    {
                        var pathDirectory = Directory.CreateDirectory(Path.Combine(path, "PelbeRen")).FullName;
                        pathDirectondPelbeRen.Add(pathDirectory);
                    }
                }
            }
            return pathDirectondPelbeRen;
        }
    }
}
