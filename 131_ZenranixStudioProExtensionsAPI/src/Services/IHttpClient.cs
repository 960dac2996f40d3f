using System.Net.Http;

namespace Zenranix.StudioPro.ExtensionsAPI.Services;

/// <summary>
/// An HTTP client that goes through the IDE's proxy settings. Made by IHttpClientService.
/// </summary>
public interface IHttpClient : IDisposable
{
    TimeSpan Timeout { get; set; }

    Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken = default);
}
