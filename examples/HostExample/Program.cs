/*
 * Does the host's part for the add-in where no Revit is installed, using the Revit stand-in: reads
 * the .addin manifest, loads the class it names, calls OnStartup, raises a document event and
 * calls OnShutdown. The add-in shows WPF windows, so this runs on Windows (.NET Framework 4.8), and
 * like Revit it creates the WPF application first, which registers the pack: URIs of the add-in's icons.
 * Usage: HostExample <path to Revit.ObleVex.addin> [Revit version, default 2024]
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI;
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace HostExample
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            string manifestPath = Path.GetFullPath(args.Length > 0 ? args[0] : "Revit.ObleVex.addin");
            XElement addIn = XDocument.Load(manifestPath).Root.Element("AddIn");
            string assemblyPath = Path.Combine(Path.GetDirectoryName(manifestPath), addIn.Element("Assembly").Value);

            Type type = Assembly.LoadFrom(assemblyPath).GetType(addIn.Element("FullClassName").Value, true);
            var addInApplication = (IExternalApplication)Activator.CreateInstance(type, true);
            new System.Windows.Application { ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown };

            var controlledApplication = new ControlledApplication(new Application(args.Length > 1 ? args[1] : "2024"));
            var uiControlledApplication = new UIControlledApplication(controlledApplication);

            Result startup = addInApplication.OnStartup(uiControlledApplication);
            Console.WriteLine($"OnStartup: {startup}");
            if (startup != Result.Succeeded)
                return 1;

            controlledApplication.RaiseDocumentOpened();
            Console.WriteLine("DocumentOpened raised");

            Console.WriteLine($"OnShutdown: {addInApplication.OnShutdown(uiControlledApplication)}");
            return 0;
        }
    }
}
