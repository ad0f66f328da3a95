/*
 * Shows an exception's message to the user in a message window.
 */
using Revit.ObleVex.Interfaces;
using Revit.ObleVex.Services;
using System;

namespace Revit.ObleVex.Models.LogMessage
{
    internal class LogMessageToWindow : ILogMessage
    {
        public void SendLogMessage(Exception exception)
        {
            WindowService.CreateMessageWindow("Ошибка", exception.Message).ShowDialog();
        }
    }
}
