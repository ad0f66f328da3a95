/*
 * The licence server's answer to a check, activation or registration: whether it succeeded and
 * the messages to show the user.
 */
using System.Collections.Generic;

namespace Revit.ObleVex.Models.Licensing
{
    internal class ResponseFromServer
    {
        public bool IsSuccess { get; set; }
        public IEnumerable<string> Messages { get; set; }
    }
}
