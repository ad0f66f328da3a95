/*
 * Reports whether the assembly named in the embedded TemplateModel.json resource can be loaded
 * from a fixed subfolder of the user's local application data. Any failure along the way, from a
 * missing resource to a bad file, returns false.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Revit.ObleVex.Models.Paths;
using Newtonsoft.Json;
using Revit.ObleVex.Models.HotKeyModels;

namespace Revit.ObleVex.Services
{
    internal class ManagerModelHook
    {
        internal static bool IsValid()
        {
            try
            {
                // Загрузка и десериализация данных
                var model = new ModelHook();
                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                // FirstOrDefault gives null when no resource name matches, and
                // GetManifestResourceStream then throws, which the catch turns into false.
                var resourceName = assembly.GetManifestResourceNames().FirstOrDefault(it => it.Contains("TemplateModel.json"));
                using (var stream = assembly.GetManifestResourceStream(resourceName))
                {
                    if (stream == null) 
                        throw new FileNotFoundException("Resource TemplateModel file not found.");
                    using (var reader = new StreamReader(stream))
                    {
                        model = JsonConvert.DeserializeObject<ModelHook>(reader.ReadToEnd());
                    }
                }

                string userProfilePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                string directoryPath = Path.Combine(userProfilePath, "PelbeRen", "Watcher");
                string pathToDll = Path.Combine(directoryPath, model.ModelName);
                // Loaded from its bytes, so the file stays free for the watcher's update; the
                // assembly stays loaded in the process, and true means only that loading did not throw.
                System.Reflection.Assembly.Load(File.ReadAllBytes(pathToDll));

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
