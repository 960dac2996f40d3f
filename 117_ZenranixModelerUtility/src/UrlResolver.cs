/*
 * Builds documentation, forum and MyAppsUrl addresses from configuration settings. The
 * documentation base and domain are read on first use, normalized and cached, so later changes to
 * those settings are not seen. The forum and MyAppsUrl settings are read on every call.
 */
using System;
using Zenranix.Common;
using Zenranix.Common.Util;

namespace Zenranix.Modeler.Utility
{
	[Service]
	internal class UrlResolver : IUrlResolver
	{
		private readonly IConfigurationProvider configurationProvider;
		private string documentationBaseUrl;
		private string documentationDomain;

		public UrlResolver(IConfigurationProvider configurationProvider)
		{
			this.configurationProvider = configurationProvider;
		}

		private string GetDocumentationBaseUrl()
		{
			if (string.IsNullOrEmpty(documentationBaseUrl))
			{
				documentationBaseUrl = configurationProvider.GetSetting("DocumentationUrl");
				// A missing or blank setting throws ArgumentNullException with no parameter name.
				// Nothing usable is cached then, so the next call reads the setting again.
				if (string.IsNullOrWhiteSpace(documentationBaseUrl))
				{
					throw new ArgumentNullException(null, "The 'DocumentationUrl' configuration setting is not provided.");
				}
				// Ensures the suffixes appended below start a new path segment: a base ending in
				// 'docs' becomes 'docs/', giving 'docs/refguide11/'.
				if (!documentationBaseUrl.EndsWith("/"))
				{
					documentationBaseUrl += "/";
				}
			}

			return documentationBaseUrl;
		}

		public string ResolveHelpBaseUrl()
		{
			return GetDocumentationBaseUrl() + "refguide11/";
		}

		public string ResolveHowToBaseUrl()
		{
			return GetDocumentationBaseUrl() + "howto11/";
		}

		public string ResolveDocumentationUrl()
		{
			return GetDocumentationBaseUrl();
		}

		public string ResolveForumUrl()
		{
			return configurationProvider.GetSetting("ForumUrl");
		}

		public string ResolveMyAppsUrl()
		{
			return configurationProvider.GetSetting("MyAppsUrl");
		}

		public Uri GetAbsoluteHelpPageUrl(string pageNameOrUrl)
		{
			// A value that UrlUtil turns into an absolute Uri must pass IsValidHelpUrl against
			// this resolver, or an ArgumentException carries its message. Any other value is taken
			// as a page name relative to the help base.
			var pageUrl = UrlUtil.AsAbsoluteUrl(pageNameOrUrl);
			if (pageUrl != null)
			{
				if (!UrlUtil.IsValidHelpUrl(pageUrl, this, out var errorMessage))
				{
					throw new ArgumentException(errorMessage);
				}

				return pageUrl;
			}

			return new Uri(ResolveHelpBaseUrl() + pageNameOrUrl);
		}

		public Uri GetAbsoluteHowToPageUrl(string howToPage)
		{
			return new Uri(ResolveHowToBaseUrl() + howToPage);
		}

		public string GetDocumentationDomain()
		{
			if (string.IsNullOrEmpty(documentationDomain))
			{
				documentationDomain = configurationProvider.GetSetting("DocumentationDomain");
				if (string.IsNullOrWhiteSpace(documentationDomain))
				{
					throw new ArgumentNullException(null, "The 'DocumentationDomain' configuration setting is not provided.");
				}
				if (!documentationDomain.StartsWith("."))
				{
					documentationDomain = "." + documentationDomain;
				}
			}

			return documentationDomain;
		}
	}
}
