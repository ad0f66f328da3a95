using Newtonsoft.Json;
using Revit.PelbeRen.Models;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Revit.PelbeRen.Services
{
    /// <summary>
    /// Класс содержит методы для работы с EmbeddedResource 
    /// </summary>
    internal class EmbeddedResourceService
    {
        /// <summary>
        /// Копирует файл из эмбиддед ресорс в папку
        /// </summary>
        /// <param name="targetFileName"></param>
        /// <param name="pathDirectory"></param>
        internal static void CopyToFile(string targetFileName, string pathDirectory)
        {
            var assembly = Assembly.GetExecutingAssembly();
            // The resource is found by substring, so the first manifest name containing the file
            // name wins.
            var assemblyName = assembly.GetManifestResourceNames().FirstOrDefault(it => it.Contains(targetFileName));

            // Проверка: есть ли такой файл в сборке
            using (Stream stream = assemblyName == null ? null : assembly.GetManifestResourceStream(assemblyName))
            {
                if (stream == null) throw new FileNotFoundException("Embedded resource not found", targetFileName);

                // Копирование: записываем файл из сборки в новую директорию
                using (var fileStream = new FileStream(pathDirectory, FileMode.Create, FileAccess.Write))
                {
                    stream.CopyTo(fileStream);
                }
            }
        }
        /// <summary>
        /// Читает файл CryptographSecret.json из Embedded Resource 
        /// </summary>
        /// <returns></returns>
        internal static Cryptograph GetEmbeddedCryptograph()
        {
            Cryptograph cryptograph = null;
            // If the resource is missing, an empty string is passed to the deserializer and the
            // result can be null; callers then fail when they read its members.
            string file = GetEmbeddedFileAsString("CryptographSecret.json");
            cryptograph = JsonConvert.DeserializeObject<Cryptograph>(file);
            return cryptograph;
        }
        /// <summary>
        /// Читает файл PelbeRenApiPaths.json из Embedded Resource 
        /// </summary>
        /// <returns></returns>
        internal static HttpPaths GetEmbeddedHttpPaths()
        {
            HttpPaths httpPaths = null;
            string file = GetEmbeddedFileAsString("PelbeRenApiPaths.json");
            httpPaths = JsonConvert.DeserializeObject<HttpPaths>(file);
            return httpPaths;
        }
        /// <summary>
        /// Извлекает файл из Embedded Resource 
        /// </summary>
        /// <param name="findFileName"></param>
        /// <returns></returns>
        private static string GetEmbeddedFileAsString(string findFileName)
        {
            try
            {
                Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                // A null name is not checked here; any exception, including a missing resource, is
                // caught below and returns an empty string.
                string name = assembly.GetManifestResourceNames().FirstOrDefault(it => it.Contains(findFileName));

                using (var stream = assembly.GetManifestResourceStream(name))
                {
                    if (stream == null) throw new FileNotFoundException("Resource CryptographFile not found.");
                    using (var reader = new StreamReader(stream))
                    {
                        return reader.ReadToEnd();
                    }
                }

            }
            catch (Exception) { return string.Empty; }
        }
    }
}
