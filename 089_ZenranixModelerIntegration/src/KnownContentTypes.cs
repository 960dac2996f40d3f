/*
 * Content-Type media types whose Description holds the exact string; several members share names
 * and strings with KnownAccepts, such as ImageGif.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
	public enum KnownContentTypes
	{
		[Description("application/json")]
		ApplicationJson,

		[Description("application/javascript")]
		ApplicationJavascript,

		[Description("application/pdf")]
		ApplicationPdf,

		[Description("application/xml")]
		ApplicationXml,

		[Description("image/gif")]
		ImageGif,

		[Description("image/jpeg")]
		ImageJpeg
	}
}
