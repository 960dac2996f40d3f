using System.ServiceModel;

namespace Zenranix.StudioPro.ExtensionsAPI.Services
{
	/// <summary>
	/// Service to access SOAP Clients.
	/// </summary>
	public interface ISoapClientService
	{
		/// <summary>
		/// Creates a SOAP Client for a given service, by it's generated Port Type and Client type.
		/// </summary>
		/// <param name="endpointAddress">The address of the SOAP service instance the client should call.</param>
		/// <typeparam name="TClient">The client class.</typeparam>
		/// <typeparam name="TPortType">The service's port type. Port type should not be an inheriting interface of <see cref="IDisposable"/> interface.</typeparam>
		/// <returns>The client class.</returns>
		TClient CreateClient<TClient, TPortType>(EndpointAddress endpointAddress)
			where TClient : ClientBase<TPortType>, TPortType
			where TPortType : class;
	}
}
