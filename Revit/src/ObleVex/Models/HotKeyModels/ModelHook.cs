/*
 * The embedded TemplateModel.json: the file name of the assembly the manager hook loads from the
 * Watcher folder.
 */
namespace Revit.ObleVex.Models.HotKeyModels
{
    internal class ModelHook
    {
        public string ModelName { get; set; }
    }
}
