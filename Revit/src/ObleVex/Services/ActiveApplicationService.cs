/*
 * Finds the process that owns the foreground window through Win32. GetForegroundWindow gives the
 * window handle, GetWindowThreadProcessId gives its process id, and Process.GetProcessById gives
 * the process. One method returns the process name and the other the process itself. When no
 * window has focus they return an empty string or null, and on any exception they show an error
 * window first and then return the same empty result.
 */
using Autodesk.Revit.DB;

using Revit.ObleVex.Models;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Revit.ObleVex.Services
{
    internal class ActiveApplicationService
    {
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll", SetLastError = true)]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        internal static string GetActiveWindow()
        {
            try
            {
                IntPtr hwnd = GetForegroundWindow();
                if (hwnd != IntPtr.Zero)
                {
                    // The returned thread id is discarded; only the out process id is used.
                    GetWindowThreadProcessId(hwnd, out uint pid);
                    // Throws if the process has already exited; the catch below handles that case.
                    using Process p = Process.GetProcessById((int)pid);
                    return p.ProcessName;
                }
                return string.Empty;
            }
            catch
            {
                WindowService.CreateMessageWindow("Ошибка", $"Не удалось получть активный вид").ShowDialog();
                return string.Empty;
            }
        }

        internal static Process GetActiveProcess()
        {
            try
            {
                IntPtr hwnd = GetForegroundWindow();
                if (hwnd != IntPtr.Zero)
                {
                    GetWindowThreadProcessId(hwnd, out uint pid);

                    return Process.GetProcessById((int)pid);
                }
                return null;
            }
            catch
            {
                WindowService.CreateMessageWindow("Ошибка", $"Не удалось получть активный документ").ShowDialog();
                return null;
            }
        }
    }
}
