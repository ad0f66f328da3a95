/*
 * Passes an exception to whichever ILogMessage target the caller supplies, such as a file or a
 * window.
 */
using Revit.PelbeRen.Interfaces;
using System;

namespace Revit.PelbeRen.Services
{
    internal class LoggerService
    {
        public static void SendLogMessage(ILogMessage logMessageModel, Exception exception)
        {
            logMessageModel.SendLogMessage(exception);
        }
    }
}
