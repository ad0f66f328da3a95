/*
 * Holds a name and value pair that Json.NET fills through the private setters marked with
 * JsonProperty.
 */
using Newtonsoft.Json;

namespace Revit.PelbeRen.Models
{
    internal class Cryptograph
    {
        [JsonProperty("Name")]
        public string Name { get; private set; }

        [JsonProperty("Value")]
        public string Value { get; private set; }
        public Cryptograph()
        {
        }
    }
}
