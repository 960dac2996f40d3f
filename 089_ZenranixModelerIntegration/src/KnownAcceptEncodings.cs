/*
 * Accept-Encoding tokens; each Description holds the exact token text, e.g. "br" for Br.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
	public enum KnownAcceptEncodings
	{
		[Description("gzip")]
		Gzip,

		[Description("deflate")]
		Deflate,

		[Description("compress")]
		Compress,

		[Description("br")]
		Br,

		[Description("identity")]
		Identity
	}
}
