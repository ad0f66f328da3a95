/*
 * Read-only pair of addresses that Json.NET fills from the BaseAddress and UsersGF keys.
 */
using Newtonsoft.Json;

namespace Revit.PelbeRen.Models
{
    internal class HttpPaths
    {
        [JsonProperty("BaseAddress")]
        public string BaseAddress { get; private set; }
        [JsonProperty("UsersGF")]
        public string UsersGF { get; private set; }
    }
}
