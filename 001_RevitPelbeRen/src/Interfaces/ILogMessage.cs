using System;

namespace Revit.PelbeRen.Interfaces
{
    /// <summary>
    /// Implementers receive the exception itself and decide how to record it.
    /// </summary>
    internal interface ILogMessage
    {
        void SendLogMessage(Exception exception);
    }
}
