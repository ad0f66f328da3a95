/*
 * Holds a name and value pair that Json.NET fills from JSON; other code can only read them.
 */
using Newtonsoft.Json;

namespace Revit.ObleVex.Models.Crypto
{
    internal class Cryptograph
    {
        [JsonProperty("Name")]
        public string Name { get; private set; }

        [JsonProperty("Value")]
        public string Value { get; private set; }
    }
}
