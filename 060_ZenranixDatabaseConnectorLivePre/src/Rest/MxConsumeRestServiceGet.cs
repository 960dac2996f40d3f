/*
 * Ties each subclass to one GET request for a fixed resource path. The request message is built
 * once per instance and the same object is returned on every call.
 */
#nullable disable

using System.Net.Http;
using Zenranix.DatabaseConnector.Library.DTO;

namespace Zenranix.DatabaseConnector.LivePreview.Rest;

public abstract class MxConsumeRestServiceGet(string aBaseUrl, string aResourceURL) : MxConsumeRestServiceBase(aBaseUrl)
{
    private readonly HttpRequestMessage _httpRequest = new(HttpMethod.Get, aResourceURL);

    protected override HttpRequestMessage GetHttpRequest()
    {
        return _httpRequest;
    }
}
