/*
 * Defines a hidden command-line option that takes a value. TokenStore parses that value as whole
 * seconds and uses it to cap how long an access token counts as enduring.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.UserManagement
{
	[Service]
	public class ShortenAccessTokenLifetimeOption : IOptionDefinition
	{
		public string Name => "shorten-access-token-lifetime";

		public string Description => "Shorten the time the access token is valid (in seconds)";

		public bool TakesValue => true;

		public bool IsHidden => true;
	}
}
