/*
 * Header names, each with its exact header text in Description. Beyond the Authorization,
 * Cache-Control and Content-Type also found in KnownHttpHeaders, it covers headers such as
 * Content-Length, Host, Range and the If- conditionals.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
	public enum KnownSingleValueHttpHeaders
	{
		[Description("Authorization")]
		Authorization,

		[Description("Cache-Control")]
		CacheControl,

		[Description("Content-Type")]
		ContentType,

		[Description("Content-Disposition")]
		ContentDisposition,

		[Description("Content-Length")]
		ContentLength,

		[Description("Date")]
		Date,

		[Description("From")]
		From,

		[Description("Host")]
		Host,

		[Description("If-Modified-Since")]
		IfModifiedSince,

		[Description("If-Range")]
		IfRange,

		[Description("If-Unmodified-Since")]
		IfUnmodifiedSince,

		[Description("Max-Forwards")]
		MaxForwards,

		[Description("Proxy-Authorization")]
		ProxyAuthorization,

		[Description("Range")]
		Range,

		/// <summary>
		/// Spelled "Referer", as in the HTTP header itself.
		/// </summary>
		[Description("Referer")]
		Referer,

		[Description("User-Agent")]
		UserAgent
	}
}
