using Newtonsoft.Json;

namespace Zenranix.Modeler.UserManagement
{
	public sealed class MxUserProfile
	{
		/// <summary>
		/// Immutable; Newtonsoft fills it through this constructor using the snake_case JSON names.
		/// </summary>
		[JsonConstructor]
		public MxUserProfile([JsonProperty("avatar_url")] string avatarUrl, [JsonProperty("display_name")] string displayName, [JsonProperty("user_name")] string userName)
		{
			AvatarUrl = avatarUrl;
			DisplayName = displayName;
			UserName = userName;
		}

		public string AvatarUrl { get; }

		public string DisplayName { get; }

		public string UserName { get; }

		// the e-mail claim the other version of this class reads (filled after construction)
		[JsonProperty("email")]
		public string Email { get; private set; }
	}
}
