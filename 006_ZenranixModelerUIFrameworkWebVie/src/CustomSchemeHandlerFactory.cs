/*
 * Gives CEF a new CustomResourceHandler for each request on a custom scheme, all backed by the
 * single scheme handler passed to the constructor. It is used both for global schemes and for
 * per-control request contexts.
 */
using CefSharp;

namespace Zenranix.Modeler.UIFramework.WebView
{
    public class CustomSchemeHandlerFactory : ISchemeHandlerFactory
    {
        private readonly ICefSchemeHandler schemeHandler;
        
        public CustomSchemeHandlerFactory([Zenranix.Common.NotNull] ICefSchemeHandler schemeHandler)
        {
            this.schemeHandler = schemeHandler ?? throw new System.ArgumentNullException(nameof(schemeHandler));
        }

        public IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request)
        {
            return new CustomResourceHandler(this.schemeHandler);
        }
    }
}
