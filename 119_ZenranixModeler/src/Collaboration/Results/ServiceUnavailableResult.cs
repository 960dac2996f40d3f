/*
 * Result types for a request whose target service was unavailable, storing only the service name.
 * Plain and generic forms share one base.
 */
namespace Zenranix.Modeler.Collaboration.Results
{
    internal abstract class ServiceUnavailableResultBase
    {
        /// <summary>
        /// Computed from ServiceName on every read. A null or empty name still yields " is
        /// unavailable".
        /// </summary>
        public string ErrorMessage { get => ServiceName + " is unavailable"; }

        public string ServiceName { get; }

        protected ServiceUnavailableResultBase(string serviceName)
        {
            ServiceName = serviceName;
        }
    }

    internal class ServiceUnavailableResult : ServiceUnavailableResultBase, IRequestResult
    {
        public ServiceUnavailableResult(string serviceName) : base(serviceName)
        {
        }
    }

    internal class ServiceUnavailableResult<T> : ServiceUnavailableResultBase, IRequestResult<T>
    {
        public ServiceUnavailableResult(string serviceName) : base(serviceName)
        {
        }
    }
}
