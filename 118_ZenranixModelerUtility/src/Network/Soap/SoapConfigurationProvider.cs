/*
 * Builds the pieces a SOAP client is configured from. GetEndpoint turns a named configuration
 * setting into the address, and GetBinding derives its security mode from that address's scheme.
 * The endpoint behaviour from GetHttpMessageHandlerEndpointBehavior swaps the endpoint's binding
 * for a copy whose HTTP transport uses the handler from IHttpClientFactory. So a client's binding
 * must already be set on its endpoint when the behaviour runs, because the behaviour wraps
 * whatever binding it finds there.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Zenranix.Modeler.Utility.Network.Soap
{
    /// <summary>
    /// The SOAP clients' endpoints (addresses from the IDE's configuration settings), their bindings
    /// (basic HTTP, with transport security for an https address) and the behaviour that sends their
    /// requests through the HTTP message handler that the IDE's HttpClients share.
    /// </summary>
    [Service]
    public class SoapConfigurationProvider : ISoapConfigurationProvider
    {
        private readonly IConfigurationProvider configurationProvider;
        private readonly IHttpClientFactory httpClientFactory;

        public SoapConfigurationProvider(IConfigurationProvider configurationProvider, IHttpClientFactory httpClientFactory)
        {
            this.configurationProvider = configurationProvider;
            this.httpClientFactory = httpClientFactory;
        }

        public EndpointAddress GetEndpoint(string configName) => new EndpointAddress(configurationProvider.GetSetting(configName));

        public Binding GetBinding(EndpointAddress endpoint)
        {
            var binding = endpoint.Uri.Scheme == Uri.UriSchemeHttps
                ? new BasicHttpBinding(BasicHttpSecurityMode.Transport)
                : new BasicHttpBinding(BasicHttpSecurityMode.None);
            // These raise the binding's receive-size and reader-quota limits to int.MaxValue, so
            // large replies, long strings and big arrays are not rejected by WCF's smaller
            // defaults.
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            return binding;
        }

        public IEndpointBehavior GetHttpMessageHandlerEndpointBehavior() =>
            new HttpMessageHandlerEndpointBehavior(httpClientFactory.GetHttpMessageHandler());

        /// <summary>
        /// Before the client's channel is built, its binding's HTTP transport gets a handler factory
        /// that gives the shared handler.
        /// </summary>
        private sealed class HttpMessageHandlerEndpointBehavior : IEndpointBehavior
        {
            private readonly HttpMessageHandler handler;

            public HttpMessageHandlerEndpointBehavior(HttpMessageHandler handler)
            {
                this.handler = handler;
            }

            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
            {
                // Wrapping the binding in a CustomBinding exposes its elements so the transport
                // can be changed. Find also matches the https transport element, because that type
                // derives from HttpTransportBindingElement.
                var binding = new CustomBinding(endpoint.Binding);
                binding.Elements.Find<HttpTransportBindingElement>().MessageHandlerFactory = new SharedHandlerFactory(handler);
                endpoint.Binding = binding;
            }

            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
            {
            }

            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
            {
            }

            public void Validate(ServiceEndpoint endpoint)
            {
            }
        }

        private sealed class SharedHandlerFactory : HttpMessageHandlerFactory
        {
            private readonly HttpMessageHandler handler;

            public SharedHandlerFactory(HttpMessageHandler handler)
            {
                this.handler = handler;
            }

            /// <summary>
            /// The inner handler offered by WCF is ignored. Every channel gets the same handler, so
            /// SOAP calls pool connections with the IDE's HttpClients.
            /// </summary>
            protected override HttpMessageHandler OnCreate(HttpMessageHandler innerChannel) => handler;
        }
    }
}
