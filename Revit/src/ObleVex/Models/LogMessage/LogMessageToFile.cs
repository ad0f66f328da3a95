/*
 * Appends an exception, with its time and stack trace, to a log file.
 */
using Revit.ObleVex.Interfaces;
using System;
using System.IO;

namespace Revit.ObleVex.Models.LogMessage
{
    internal class LogMessageToFile : ILogMessage
    {
        private readonly string _path;

        public LogMessageToFile(string path)
        {
            _path = path;
        }

        public void SendLogMessage(Exception exception)
        {
            File.AppendAllText(_path, $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] {exception}{Environment.NewLine}");
        }
    }
}
