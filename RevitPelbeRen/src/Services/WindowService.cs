/*
 * Builds message windows of a fixed 400 by 250 size, from free text or from an ErrorCode's title,
 * description and code.
 */
using Revit.PelbeRen.Common;
using Revit.PelbeRen.Models.Windows;
using System.Windows;
using static System.Net.WebRequestMethods;

namespace Revit.PelbeRen.Services
{
    internal static class WindowService
    {
        /// <summary>
        /// A codeError of -1 is used when the caller supplies no code.
        /// </summary>
        public static Window CreateMessageWindow(string message, string description, int codeError = -1)
        {
            return new MessageWindow(message, description, codeError)
            {
                Width = 400,
                Height = 250
            };
        }

        internal static Window CreateMessageWindow(ErrorCode errorCode)
        {
            return new MessageWindow(errorCode.Title, errorCode.Description, errorCode.Code)
            {
                Width = 400,
                Height = 250
            };
        }
    }
}
