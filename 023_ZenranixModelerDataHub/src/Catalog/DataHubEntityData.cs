/*
 * Holds an immutable description of one remote entity: its attributes, its associations, its
 * catalog link and where it came from. Each public constructor covers one origin. The
 * service-based one requires a service name and version and leaves LocalName and SourceDocument
 * null. The document-based one requires a source document and leaves ServiceName and
 * ServiceVersion null. Both go through the private constructor, which rejects a null remote name.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.DataHub.Catalog
{
    public class DataHubEntityData
    {
        public string RemoteName { get; }
        public string RemoteId { get; }
        [CanBeNull]
        public string LocalName { get; }

        [CanBeNull]
        public Uri CatalogUrl { get; }

        [CanBeNull]
        public string ServiceName { get; }

        [CanBeNull]
        public string ServiceVersion { get; }

        /// <summary>
        /// Nullable, and stored exactly as passed, so callers must handle a missing attribute or
        /// association list.
        /// </summary>
        [CanBeNull]
        public IEnumerable<DataHubAttributeData> Attributes { get; }

        [CanBeNull]
        public IEnumerable<DataHubAssociationData> Associations { get; }

        [CanBeNull]
        public RemoteEntitySourceDocument SourceDocument { get; }

        private DataHubEntityData(
            [NotNull] string remoteName, string remoteId, string localName, IEnumerable<DataHubAttributeData> attributes, IEnumerable<DataHubAssociationData> associations, Uri catalogUrl)
        {
            this.RemoteName = remoteName ?? throw new ArgumentNullException(nameof(remoteName));
            this.LocalName = localName;
            this.Attributes = attributes;
            this.Associations = associations;
            this.CatalogUrl = catalogUrl;
            // RemoteId falls back to the remote name. For example, remoteName "Customer" with a
            // null remoteId gives RemoteId "Customer", so RemoteId is never null.
            this.RemoteId = remoteId ?? this.RemoteName;
        }

        public DataHubEntityData(
            [NotNull] string remoteName,
            IEnumerable<DataHubAttributeData> attributes,
            IEnumerable<DataHubAssociationData> associations,
            Uri catalogUrl,
            [NotNull] string serviceName,
            [NotNull] string serviceVersion, string remoteId)
            :this(remoteName, remoteId, null, attributes, associations, catalogUrl)
        {
            // Both service fields are required here, so a service-based entity always carries a
            // name and a version.
            this.ServiceName = serviceName ?? throw new ArgumentNullException(nameof(serviceName));
            this.ServiceVersion = serviceVersion ?? throw new ArgumentNullException(nameof(serviceVersion));
        }

        public DataHubEntityData(
            [NotNull] string remoteName,
            string localName,
            IEnumerable<DataHubAttributeData> attributes,
            IEnumerable<DataHubAssociationData> associations,
            Uri catalogUrl,
            [NotNull] RemoteEntitySourceDocument sourceDocument, string remoteId)
            : this (remoteName, remoteId, localName, attributes, associations, catalogUrl)
        {
            this.SourceDocument = sourceDocument ?? throw new ArgumentNullException(nameof(sourceDocument));
        }
    }
}
