/*
 * Accept-Language values; each Description holds the language tag, e.g. "nl-NL" for Dutch.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
	public enum KnownAcceptLanguages
	{
		[Description("en-US")]
		EnglishUnitedStates,

		[Description("en-GB")]
		EnglishUnitedKingdom,

		[Description("nl-NL")]
		Dutch
	}
}
