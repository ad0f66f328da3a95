/*
 * Connection settings mapped from JSON with lowercase keys; JsonProperty lets Json.NET fill these
 * internal properties.
 */
using Newtonsoft.Json;


namespace PelbeRenWatcher.Models
{
    class SecretData
    {
        [JsonProperty("host")]
        internal string Host { get; set; }

        [JsonProperty("port")]
        internal int Port { get; set; }

        [JsonProperty("username")]
        internal string Username { get; set; }

        [JsonProperty("password")]
        internal string Password { get; set; }

    }
}
