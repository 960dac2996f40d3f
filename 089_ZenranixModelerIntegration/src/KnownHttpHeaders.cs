/*
 * Header names whose Description holds the exact header text. Authorization, Cache-Control and
 * Content-Type also appear in KnownSingleValueHttpHeaders, with the same strings.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
	public enum KnownHttpHeaders
	{
		/// <summary>
		/// Value 0, so default(KnownHttpHeaders) is Accept.
		/// </summary>
		[Description("Accept")]
		Accept,

		[Description("Accept-Charset")]
		AcceptCharset,

		[Description("Accept-Encoding")]
		AcceptEncoding,

		[Description("Accept-Language")]
		AcceptLanguage,

		[Description("Authorization")]
		Authorization,

		[Description("Cache-Control")]
		CacheControl,

		[Description("Content-Type")]
		ContentType,

		[Description("Cookie")]
		Cookie,

		[Description("Zenranix-ApiKey")]
		ZenranixApiKey,

		[Description("Zenranix-Username")]
		ZenranixUsername,

		[Description("X-Api-Key")]
		XApiKey,

		[Description("X-Csrf-Token")]
		XCsrfToken
	}
}
