using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Values offered for the Accept-Charset header.
	/// </summary>
	public enum KnownCharacterSets
	{
		[Description("us-ascii")]
		UsAscii,

		[Description("utf-8")]
		Utf8,

		[Description("unicode-1-1")]
		Unicode11
	}
}
