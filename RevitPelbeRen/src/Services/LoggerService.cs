/*
 * Passes an exception to whichever ILogMessage sink the caller supplies, so the object passed in
 * decides where the message goes.
 */
using Revit.PelbeRen.Interfaces;
using Revit.PelbeRen.Models;
using Revit.PelbeRen.Models.LogMessage;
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
