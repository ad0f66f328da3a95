/*
 * Contract for types that can report a caught exception as a log message.
 */
using System;

namespace Revit.ObleVex.Interfaces
{
    internal interface ILogMessage
    {
        void SendLogMessage(Exception exception);
    }
}
