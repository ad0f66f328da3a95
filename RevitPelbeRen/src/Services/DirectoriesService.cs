/*
 * Finds or creates a PelbeRen folder in each supported-version subfolder of two base directories,
 * one under the AppData path and one under the ProgramData path, and returns the folders' full
 * paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Revit.PelbeRen.Models;

namespace Revit.PelbeRen.Services
{
    /// <summary>
    /// Класс содержит методы взаимодействия с системными директориями
    /// </summary>
    internal class DirectoriesService
    {
        /// <summary>
        /// Возвращает список директорий PelbeRen в AppData
        /// </summary>
        /// <returns></returns>
        internal List<string> GetDirectoriesPelbeRenAppData()
        {
            List<string> resultList = new List<string>();
            // Only subdirectories named after a supported version are used, and a missing
            // PelbeRen folder is created, so this method writes to disk.
            var directories = Directory.GetDirectories(Path.Combine(Paths.PATH_APPDATA_DIRECTORY, Paths.PATH_ADD_REVIT_VERSIONS_DIRECTORY));
            foreach (var directory in directories)
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(directory);
                // A subfolder is used only if its bare name is in
                // RevitVersions.ActualRevitVersions.Versions; a folder named 2023, for example,
                // counts only when that list holds "2023".
                if (RevitVersions.ActualRevitVersions.Versions.Contains(directoryInfo.Name))
                {
                    // Takes the first child folder whose full path contains the case-sensitive
                    // text PelbeRen; when none exists, the else branch creates <version>\PelbeRen
                    // and adds that.
                    string path = Directory.GetDirectories(directory).FirstOrDefault(it => it.Contains("PelbeRen"));
                    if (!string.IsNullOrEmpty(path))
                    {
                        resultList.Add(path);
                    }
                    else
                    {
                        resultList.Add(Directory.CreateDirectory(Path.Combine(directory, "PelbeRen")).FullName);
                    }
                }

            }
            // Order follows Directory.GetDirectories; the list is empty when no subfolder has a
            // supported version name.
            return resultList;
        }
        /// <summary>
        /// Возвращает список директорий PelbeRen в ProgramData
        /// </summary>
        /// <returns></returns>
        internal List<string> GetDirectoriesPelbeRenProgramData()
        {
            List<string> resultList = new List<string>();
            // Same search as the AppData method, including creating missing PelbeRen folders; a
            // missing base directory makes GetDirectories throw.
            var directories = Directory.GetDirectories(Path.Combine(Paths.PATH_PROGRAMDATA_DIRECTORY, Paths.PATH_ADD_REVIT_VERSIONS_DIRECTORY));
            foreach (var directory in directories)
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(directory);
                if (RevitVersions.ActualRevitVersions.Versions.Contains(directoryInfo.Name))
                {
                    string path = Directory.GetDirectories(directory).FirstOrDefault(it => it.Contains("PelbeRen"));
                    if (!string.IsNullOrEmpty(path))
                    {
                        resultList.Add(path);
                    }
                    else
                    {
                        resultList.Add(Directory.CreateDirectory(Path.Combine(directory, "PelbeRen")).FullName);
                    }
                }

            }
            return resultList;
        }
    }
}
