/*
 * Accepts a string only when it is a well-formed absolute URI whose scheme is http or https;
 * anything else returns false.
 */
using System;

namespace Zenranix.Modeler.Utility
{
    [Service]
    internal class UrlValidator : IUrlValidator
    {
        public bool IsValidUrl(string url)
        {
            if (!Uri.IsWellFormedUriString(url, UriKind.Absolute)) return false;
			
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri)) return false;
            
            if (uri.Scheme != Uri.UriSchemeHttp && (uri.Scheme) != Uri.UriSchemeHttps) return false;

            return true;
        }
    }
}
