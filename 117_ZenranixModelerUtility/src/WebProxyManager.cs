/*
 * Resolves the proxy for a destination by asking the default web proxy first and a
 * platform-specific provider second. It also keeps one NetworkCredential, which it installs as the
 * default proxy's credentials.
 */
using System.Net;
using System.Security;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility;

[Service]
internal class WebProxyManager : IWebProxyManager
{
    private readonly Option<ICustomWebProxyProvider> currentPlatformCustomWebProxyProvider;
    private readonly NetworkCredential proxyCredentials = new NetworkCredential();

    public WebProxyManager(IEnumerable<ICustomWebProxyProvider> customWebProxyProviders)
    {
        // SingleOrDefault picks the one provider supporting this platform. No such provider leaves
        // the option empty, and more than one throws.
        currentPlatformCustomWebProxyProvider = Option.From(customWebProxyProviders.SingleOrDefault(x => x.IsPlatformSupported));
    }

    public Uri GetProxyForUrl(Uri destination)
    {
        // This does get the default proxy and calls the GetProxy-implementation as defined by framework/extension writer.
        var proxy = WebRequest.DefaultWebProxy.GetProxy(destination);

        if (proxy == null && currentPlatformCustomWebProxyProvider.TryGetValue(out var customWebProxyProvider))
        {
            proxy = customWebProxyProvider.GetProxyForUri(destination);
        }

        return proxy;
    }

    public void SetDefaultCredentials(string username, SecureString securePassword)
    {
        proxyCredentials.UserName = username;
        proxyCredentials.SecurePassword = securePassword;
        // The same credential object is reused, so the instance returned by GetDefaultCredentials
        // reflects later calls too.
        WebRequest.DefaultWebProxy.Credentials = proxyCredentials;
    }

    public ICredentials GetDefaultCredentials()
    {
        return proxyCredentials;
    }

    public bool IsProxyAuthenticationRequired(Uri uri)
    {
        var proxyResolved = GetProxyForUrl(uri);
        // A proxy whose host equals the destination's host counts as no proxy.
        return proxyResolved != null && proxyResolved.Host != uri.Host;
    }
}
