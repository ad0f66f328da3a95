/*
 * Reads a resource embedded in the running assembly as text and returns an empty string instead of
 * throwing when it cannot.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace PelbeRenWatcher.Services
{
    static class EmbededResourceService
    {
        internal static string GetEmbeddedFileAsString(string findFileName)
        {
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                // The match is by substring, so the first name containing findFileName wins; with
                // no match resName is null, GetManifestResourceStream throws, and the catch below
                // returns empty.
                var resName = assembly.GetManifestResourceNames().FirstOrDefault(it => it.Contains(findFileName));

                using (var stream = assembly.GetManifestResourceStream(resName))
                {
                    if (stream == null)
                        throw new FileNotFoundException($"Resource CryptographFile not found.");

                    using (StreamReader reader = new StreamReader(stream))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                // Callers treat an empty result as "not available"; the exception detail is
                // dropped.
                return string.Empty;
            }
        }
    }
}
