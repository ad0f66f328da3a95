/*
 * Reads files embedded in this assembly, finding each one by the first manifest resource name that
 * contains the given text. A file can be copied to disk, read as text, or read and parsed from
 * JSON into a Cryptograph or HttpPaths object. Both parsers go through GetEmbeddedFileAsString, so
 * they receive an empty string whenever that read fails.
 */
using Newtonsoft.Json;
using Revit.ObleVex.Models.Crypto;
using Revit.ObleVex.Models.Http;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Revit.ObleVex.Services
{
    internal class EmbededResourceService
    {
        internal static void CopyToFile( string targetFileName, string targetFilePath)
        {
            var assembly = Assembly.GetExecutingAssembly();
            // The first resource name that contains targetFileName wins, so a short name can also
            // match a longer one.
            var resourceName = assembly.GetManifestResourceNames().FirstOrDefault(it => it.Contains(targetFileName));

            using var stream = resourceName == null ? null : assembly.GetManifestResourceStream(resourceName);

            if (stream == null)
                throw new FileNotFoundException("Embedded resource not found", targetFileName);
            
            // FileMode.Create replaces any file already at targetFilePath.
            using var fileStream = new FileStream(targetFilePath, FileMode.Create, FileAccess.Write);
            stream.CopyTo(fileStream);
        }

        internal static Cryptograph GetEmbeddedCryptograph()
        {
            Cryptograph result = null;

            string fileData = GetEmbeddedFileAsString("CryptographSecret.json");


            result = JsonConvert.DeserializeObject<Cryptograph>(fileData);
            return result;
        }


        internal static HttpPaths GetEmbeddedHttpPaths()
        {
            HttpPaths httpPaths = null;

            string fileData = GetEmbeddedFileAsString("PelbeRenApiPaths.json");

            httpPaths = JsonConvert.DeserializeObject<HttpPaths>(fileData);
            return httpPaths;
        }


        internal static string GetEmbeddedFileAsString(string findFileName)
        {
            // Any failure, including no matching resource name, is swallowed and yields
            // string.Empty, so callers cannot tell a failure from an empty file.
            try
            {
                var assembly = Assembly.GetExecutingAssembly();
                var resourceName = assembly.GetManifestResourceNames().FirstOrDefault(it => it.Contains(findFileName));

                using (Stream stream = assembly.GetManifestResourceStream(resourceName))
                {
                    if (stream == null)
                        throw new FileNotFoundException("Resource CryptographFile not found.");
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (Exception)
            {


            }
            return string.Empty;
        }

    }
}
