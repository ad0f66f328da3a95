/*
 * Carries a base address and a UsersGF path read from JSON; outside this class both are read-only.
 */
using Newtonsoft.Json;

namespace Revit.ObleVex.Models.Http
{
    internal class HttpPaths
    {
        [JsonProperty("BaseAddress")]
        public string BaseAddress { get; private set; }

        [JsonProperty("UsersGF")]
        public string UsersGF { get; private set; }
    }
}
