/*
 * All of a user's settings as stored in UserProfile.crypt: the flow profiles, the one selected,
 * the theme name ("Светлая" or "Темная") and the two hotkey parts as key names.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Revit.ObleVex.Models.UserProfileModels
{
    internal class UserProfiles
    {
        [JsonProperty("SelectedProfile")]
        public FlowProfile SelectedProfile { get; set; }

        [JsonProperty("FlowProfiles")]
        public List<FlowProfile> FlowProfiles { get; set; } = new List<FlowProfile>();

        [JsonProperty("ThemeStyle")]
        public string ThemeStyle { get; set; }

        [JsonProperty("ModifierKey")]
        public string ModifierKey { get; set; }

        [JsonProperty("HookKey")]
        public string HookKey { get; set; }

        /// <summary>
        /// The file holds the selected profile as a copy; after reading, it is the list's entry
        /// with the same Index, so edits to the selected profile reach the list.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            SelectedProfile = FlowProfiles.FirstOrDefault(it => it.Index == SelectedProfile?.Index) ?? SelectedProfile;
        }
    }
}
