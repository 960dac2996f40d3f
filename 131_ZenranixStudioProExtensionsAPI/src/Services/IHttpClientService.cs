/*
 * Factory method that produces IHttpClient instances.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Services;

public interface IHttpClientService
{
	IHttpClient CreateHttpClient();
}
