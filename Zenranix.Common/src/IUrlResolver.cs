namespace Zenranix.Common
{
    /// <summary>
    /// Resolves the documentation links the IDE opens (implemented by Zenranix.Modeler.Utility.UrlResolver
    /// from the configuration settings).
    /// </summary>
    public interface IUrlResolver
    {
        /// <summary>A page name under the help base, or an absolute help URL.</summary>
        Uri GetAbsoluteHelpPageUrl(string pageNameOrUrl);

        string ResolveDocumentationUrl();

        string ResolveHowToBaseUrl();

        string ResolveMyAppsUrl();

        /// <summary>The documentation host suffix with a leading dot, e.g. ".example.com".</summary>
        string GetDocumentationDomain();
    }
}
