using System;
using Zenranix.Common;

namespace Zenranix.Modeler.DataBroker
{
    /// <summary>
    /// Structures the "id" strings of a service when reading and writing to/from file (hence the <see cref="UsedImplicitlyAttribute"/> on get properties).
    /// </summary>
    public readonly struct KafkaServiceDescriptor
    {
        /// <summary>
        /// The name of the application.
        /// </summary>
        [UsedImplicitly]
        public string ApplicationName { get; }

        /// <summary>
        /// The identifier of the application.
        /// </summary>
        public string ApplicationId { get; }

        /// <summary>
        /// The name of the service.
        /// </summary>
        public string ServiceName { get; }

        /// <summary>
        /// The version of the service.
        /// </summary>
        public string Version { get; }

        /// <summary>
        /// The service "feed".
        /// </summary>
        public string ServiceFeed { get; }

        /// <summary>
        /// The "feed metadata" of the service.
        /// </summary>
        public string Metadata { get; }

        /// <summary>
        /// The path of the service.
        /// </summary>
        [UsedImplicitly]
        public string Path { get; }

        /// <summary>
        /// A url of the form "local:/path/to/service".
        /// </summary>
        public string EndpointId => $"local:/{Path}";

        /// <summary>
        /// Values are stored without checks; any of them may be null.
        /// </summary>
        public KafkaServiceDescriptor(
            string applicationName,
            string applicationId,
            string serviceName,
            string version,
            string serviceFeed,
            string metadata,
            string path)
        {
            ApplicationName = applicationName;
            ApplicationId = applicationId;
            ServiceName = serviceName;
            Version = version;
            ServiceFeed = serviceFeed;
            Metadata = metadata;
            Path = path;
        }
    }
}
