/*
 * Resolves help, how-to, support and troubleshooting requests to absolute URIs and passes them to
 * the injected IUrlOpener. A bare page name is appended to the help base URL. An absolute URL is
 * passed through only if IsValidHelpUrl accepts it. Help and how-to pages go through
 * OpenUrlWithModelerQuery, and the support page goes through OpenUrl.
 */
using System;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility
{
	[Service]
	public class HelpPageOpener : IHelpPageOpener
	{
		private const string HELP_BASE_URL = "https://docs.zenranix.com/refguide8/";
		private const string HOWTO_BASE_URL = "https://docs.zenranix.com/howto8/";
		public const string WHITELIST_ZENRANIX_DOMAIN = ".zenranix.com";
		public const string WHITELIST_GITHUB_DOMAIN = "github.com";
		public const string WHITELIST_GITHUB_EXTENSION = ".md";

		private readonly IUrlOpener urlOpener;

		public HelpPageOpener([NotNull] IUrlOpener urlOpener) => this.urlOpener = urlOpener ?? throw new ArgumentNullException(nameof(urlOpener));

		public void OpenHelpPage(string pageNameOrUrl)
		{
			// An empty name falls back to the default overview page; null is not replaced here and
			// reaches GetAbsoluteUrl unchanged.
			if (pageNameOrUrl == "")
				pageNameOrUrl = "studio-pro-overview";
			urlOpener.OpenUrlWithModelerQuery(GetAbsoluteUrl(pageNameOrUrl).ToString());
		}

		/// <summary>
		/// Accepts only absolute HTTPS URIs whose host ends with WHITELIST_ZENRANIX_DOMAIN, so any
		/// subdomain passes, or whose host equals WHITELIST_GITHUB_DOMAIN exactly with a path and
		/// query ending in WHITELIST_GITHUB_EXTENSION.
		/// </summary>
		public static bool IsValidHelpUrl(Uri url) => url.IsAbsoluteUri && url.Scheme.Equals(Uri.UriSchemeHttps) &&
								  (url.Host.EndsWith(WHITELIST_ZENRANIX_DOMAIN) || (
										url.Host.Equals(WHITELIST_GITHUB_DOMAIN) && url.PathAndQuery.EndsWith(WHITELIST_GITHUB_EXTENSION))
								  );

		public static Uri GetUrl(string pageNameOrUrl)
		{
			// Returns null instead of throwing for relative or malformed input, so the caller can
			// treat the text as a page name.
			if (!Uri.IsWellFormedUriString(pageNameOrUrl, UriKind.Absolute))
				return null;
			return new Uri(pageNameOrUrl);
		}

		public static Uri GetAbsoluteUrl(string pageNameOrUrl)
		{
			Uri maybeFullUri = GetUrl(pageNameOrUrl);
			// Example: a bare slug is not absolute, so it becomes HELP_BASE_URL plus the slug; an
			// absolute URL that fails IsValidHelpUrl is likewise appended to the base instead of
			// being opened directly.
			if (maybeFullUri != null && IsValidHelpUrl(maybeFullUri))
				return maybeFullUri;
			return new Uri(HELP_BASE_URL + pageNameOrUrl);
		}

		public void OpenHowToPage(string howToName) => urlOpener.OpenUrlWithModelerQuery(HOWTO_BASE_URL + howToName);

		public Uri SupportPageUrl => new Uri("https://support.zenranix.com/");

		public void OpenSupportPage() => urlOpener.OpenUrl(SupportPageUrl.ToString());

		public Uri TroubleshootingPageUrl => GetAbsoluteUrl("collaborative-development-troubleshooting");

		public void OpenTroubleshootingPage() => OpenHelpPage("collaborative-development-troubleshooting");
	}
}
