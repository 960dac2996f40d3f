namespace Zenranix.Common.Util
{
    /// <summary>
    /// Tells a documentation link from a page name and checks that an absolute link goes to the
    /// documentation (the rule of HelpPageOpener.IsValidHelpUrl, with the domain taken from the resolver).
    /// </summary>
    public static class UrlUtil
    {
        private const string GithubHost = "github.com";
        private const string GithubDocumentExtension = ".md";

        /// <summary>
        /// The URL when the text is a well-formed absolute URL; null otherwise, so the caller can treat
        /// the text as a page name.
        /// </summary>
        public static Uri AsAbsoluteUrl(string pageNameOrUrl)
        {
            return Uri.IsWellFormedUriString(pageNameOrUrl, UriKind.Absolute) ? new Uri(pageNameOrUrl) : null;
        }

        /// <summary>
        /// Only absolute https links are valid, and only to a host ending in the documentation domain or to
        /// a github.com path ending in ".md". Otherwise errorMessage says why.
        /// </summary>
        public static bool IsValidHelpUrl(Uri url, IUrlResolver urlResolver, out string errorMessage)
        {
            if (!url.IsAbsoluteUri || url.Scheme != Uri.UriSchemeHttps)
            {
                errorMessage = $"The help link '{url}' is not an absolute https link.";
                return false;
            }

            var documentationDomain = urlResolver.GetDocumentationDomain();
            var isDocumentation = url.Host.EndsWith(documentationDomain, StringComparison.OrdinalIgnoreCase);
            var isGithubDocument = url.Host.Equals(GithubHost, StringComparison.OrdinalIgnoreCase) &&
                                   url.PathAndQuery.EndsWith(GithubDocumentExtension, StringComparison.OrdinalIgnoreCase);
            if (!isDocumentation && !isGithubDocument)
            {
                errorMessage = $"The help link '{url}' does not point to the documentation ({documentationDomain}).";
                return false;
            }

            errorMessage = null;
            return true;
        }
    }
}
