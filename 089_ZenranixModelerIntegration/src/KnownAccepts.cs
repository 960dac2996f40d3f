/*
 * Accept media types; each Description holds the exact string, such as "application/msword" for
 * ApplicationMsword.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
	public enum KnownAccepts
	{
		[Description("image/gif")]
		ImageGif,

		[Description("image/jpeg")]
		ImageJpeg,

		/// <summary>
		/// Separate from ImageJpeg, with its own media type string.
		/// </summary>
		[Description("image/pjpeg")]
		ImagePjpeg,

		[Description("application/msword")]
		ApplicationMsword,

		[Description("application/xml")]
		ApplicationXml,

		[Description("application/json")]
		ApplicationJson,

		[Description("text/html")]
		TextHtml
	}
}
