/*
 * The licence record: the customer's e-mail, password hash and licence key. It is sent to the
 * licence server as JSON and kept encrypted in LicenseGF.crypt beside the user profile.
 */
using System;

namespace Revit.ObleVex.Models.Licensing
{
    internal class CustomerDto
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public Guid LicenseKey { get; set; }
    }
}
