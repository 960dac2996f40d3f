/*
 * Results marking a service as unavailable, keeping only the service name in a base shared by a
 * non-generic and a generic subclass.
 */
namespace Zenranix.Modeler.Collaboration.Results
{
    internal abstract class ServiceUnavailableResultBase
    {
        protected ServiceUnavailableResultBase(string serviceName)
        {
            this.ServiceName = serviceName;
        }

        /// <summary>
        /// Built on each read from ServiceName. For example, "Repository service" gives "Repository
        /// service is unavailable".
        /// </summary>
        public string ErrorMessage => this.ServiceName + " is unavailable";

        public string ServiceName { get; }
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
