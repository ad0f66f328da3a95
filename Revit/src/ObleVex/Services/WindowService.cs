/*
 * Builds fixed 400 by 250 message windows but does not show them; callers call ShowDialog
 * themselves. A window is built either from plain text or from an ErrorCode's title, description
 * and code.
 */
using Prism.Ioc;
using Revit.ObleVex.Models.Errores;
using Revit.ObleVex.Models.Windows;
using System.Windows;

namespace Revit.ObleVex.Services
{
    internal class WindowService
    {
        /// <summary>
        /// codeError defaults to -1, the value callers pass when there is no error code.
        /// </summary>
        internal static Window CreateMessageWindow(string message, string description, int codeError = -1)
        {
            return new MessageWindow(message, description, codeError)
            {
                Width = 400,
                Height = 250,
            };
        }

        internal static Window CreateMessageWindow(ErrorCode errorCode)
        {
            return new MessageWindow(errorCode.Title, errorCode.Description, errorCode.Code)
            {
                Width = 400,
                Height = 250,                
            };
        }
    }
}
