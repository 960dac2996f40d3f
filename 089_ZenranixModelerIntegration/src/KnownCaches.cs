using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Values offered for the Cache-Control header.
	/// </summary>
	public enum KnownCaches
	{
		[Description("no-cache")]
		NoCache,

		[Description("no-store")]
		NoStore,

		[Description("no-transform")]
		NoTransform
	}
}
