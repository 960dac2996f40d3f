/*
 * Abstracts web service discovery over System.Web.Services.Discovery types: credentials and client
 * certificates for requests, DiscoverAny and ResolveAll to fetch, and References and Errors for
 * results.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services.Discovery;

namespace Zenranix.Modeler.Integration
{
    public interface IDiscoveryClient
    {
        X509CertificateCollection ClientCertificates { get; }
        ICredentials Credentials { set; }
        void DiscoverAny(string url);
        DiscoveryExceptionDictionary Errors { get; }
        void ResolveAll();
        DiscoveryClientReferenceCollection References { get; }
    }
}
