/*
 * Integer type codes for URL tokens, BRACKET 0 through PARAMETER 4.
 */
namespace Zenranix.Modeler.Core.View.UrlForm
{
	public static class UrlTokens
	{
		public const int BRACKET = 0;
		public const int TEXT = 1;
		public const int IDENTIFIER = 2;
		public const int SEPARATOR = 3;
		public const int PARAMETER = 4;
	}
}
