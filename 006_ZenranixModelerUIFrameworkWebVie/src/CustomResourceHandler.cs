/*
 * Serves one custom-scheme request. It asks the scheme handler for a stream named after the URL's
 * authority and path, and reports every response as text/html.
 */
using System;
using CefSharp;

namespace Zenranix.Modeler.UIFramework.WebView
{
    internal class CustomResourceHandler : ResourceHandler
    {
        private readonly ICefSchemeHandler schemeHandler;

        public CustomResourceHandler(ICefSchemeHandler schemeHandler)
            : base("text/html", null)
        {
            this.schemeHandler = schemeHandler ?? throw new ArgumentNullException(nameof(schemeHandler));
        }

        public override CefReturnValue ProcessRequestAsync(IRequest request, ICallback callback)
        {
            var uri = new Uri(request.Url);
            var authority = uri.Authority;
            var path = uri.AbsolutePath;

            var res = authority + path;

            Stream = schemeHandler.GetResourceByName(res);

            if (Stream != null)
            {
                callback.Continue();
                return CefReturnValue.Continue;
            }

            // When no resource is found, the callback is released and the request is cancelled.
            callback.Dispose();
            return CefReturnValue.Cancel;
        }
    }
}
