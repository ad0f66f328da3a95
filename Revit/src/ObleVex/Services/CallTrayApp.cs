/*
 * Sends one command line to the tray helper PelbeRenWatcher over its named pipe; no answer is read.
 */
using System.IO;
using System.IO.Pipes;

namespace Revit.ObleVex.Services
{
    internal static class CallTrayApp
    {
        internal const string PipeName = "TrayAppPipe";

        internal static void Call(string command)
        {
            using (var client = new NamedPipeClientStream(".", PipeName, PipeDirection.InOut))
            {
                client.Connect(5000);
                using (var writer = new StreamWriter(client) { AutoFlush = true })
                {
                    writer.WriteLine(command);
                }
            }
        }
    }
}
