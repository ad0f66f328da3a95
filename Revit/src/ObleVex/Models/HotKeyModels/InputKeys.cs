/*
 * The keys offered in the settings window for the global hotkey: the modifier names and the keys
 * that may be pressed with them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Revit.ObleVex.Models.HotKeyModels
{
    internal static class InputKeys
    {
        internal static List<string> GetModificationHookKeys()
        {
            return new List<string> { Keys.Control.ToString(), Keys.Alt.ToString(), Keys.Shift.ToString() };
        }

        internal static List<Keys> GetCommonHookKeys()
        {
            var keys = new List<Keys> { Keys.Space };
            keys.AddRange(Enumerable.Range((int)Keys.A, 26).Select(it => (Keys)it));
            keys.AddRange(Enumerable.Range((int)Keys.D0, 10).Select(it => (Keys)it));
            keys.AddRange(Enumerable.Range((int)Keys.F1, 12).Select(it => (Keys)it));
            return keys;
        }
    }
}
