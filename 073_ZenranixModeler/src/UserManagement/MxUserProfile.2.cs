/*
 * Display name and email that SignInManager reads from an ID token claim, mapped by Json.NET
 * property names.
 */
using Newtonsoft.Json;

namespace Zenranix.Modeler.UserManagement
{
    public sealed class MxUserProfile
    {
        [JsonProperty("display_name")]
        public string DisplayName { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }
    }
}
