/*
 * JSON shape of ActualVersion.json: plugin library version, a description, and the watcher
 * executable's version under Handler.
 */
using Newtonsoft.Json;

namespace PelbeRenWatcher.Models
{
    internal  class ActualVersion
    {
        [JsonProperty("Version")]
        public string Version { get; set; }

        [JsonProperty("Description")]
        public string Description { get; set; }

        [JsonProperty("Handler")]
        public string Handler { get; set; }
    }
}
