/*
 * Builds message windows at a fixed 400 by 250 size, either from free text with an optional code
 * that defaults to -1, or from an ErrorCode's title, description and code; callers show them
 * themselves.
 */
using Revit.PelbeRen.Common;
using Revit.PelbeRen.Models.Windows;
using System.Windows;

namespace Revit.PelbeRen.Services
{
    internal static class WindowService
    {
        #region WINDOWSERVICES FUNCTIONS
        public static Window CreateMessageWindow(string message, string description, int codeError = -1)
        {
            return new MessageWindow(message, description, codeError) { Width = 400, Height = 250 };
        }
        internal static Window CreateMessageWindow(ErrorCode errorCode)
        {
            return new MessageWindow(errorCode.Title, errorCode.Description, errorCode.Code) { Width = 400, Height = 250 };
        }
        #endregion
    }
}
