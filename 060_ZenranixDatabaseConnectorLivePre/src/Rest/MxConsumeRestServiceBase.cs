/*
 * Sends a subclass-built HTTP request to a REST service under a fixed path beneath the given base
 * URL, blocks for the reply and returns its body as text. Execute checks the status before
 * reading, so only a 200 reply yields a body, while 404 and other codes raise different
 * exceptions.
 */
using System.Net;
using Zenranix.DatabaseConnector.Library.Exceptions;
using static Zenranix.DatabaseConnector.Library.Utilities.MessageUtils;

namespace Zenranix.DatabaseConnector.LivePreview.Rest;

public abstract class MxConsumeRestServiceBase : IDisposable
{
    protected abstract HttpRequestMessage GetHttpRequest();

    private bool _disposed;

    private readonly HttpClient _httpClient = new HttpClient();

    protected MxConsumeRestServiceBase(string aBaseUrl)
    {
        aBaseUrl = aBaseUrl + "rest/DbService/v1/";
        _httpClient.BaseAddress = new Uri(aBaseUrl);
    }

    public string Execute()
    {
        var httpRequest = GetHttpRequest();
        var httpResponse = _httpClient.SendAsync(httpRequest).GetAwaiter().GetResult();
        ValidateHttpResponse(httpResponse);
        var result = httpResponse.Content.ReadAsStringAsync();
        result.Wait();

        return result.Result;
    }

    private static void ValidateHttpResponse(HttpResponseMessage httpResponse)
    {
        // Falls back to an empty string when the response carries no request URI, so the error
        // message can still be built.
        var urlLocation = httpResponse.RequestMessage?.RequestUri?.AbsoluteUri ?? string.Empty;
        
        switch (httpResponse.StatusCode)
        {
            case HttpStatusCode.OK:
                break;
            case HttpStatusCode.NotFound:
                throw new MxNotFoundException(JoinWithComma("E038", urlLocation));
            default:
                throw new MxException(JoinWithComma("E039", urlLocation, httpResponse.StatusCode));
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            if (disposing)
            {
                _httpClient.Dispose();
            }

            _disposed = true;
        }
    }
}
