/*
 * Immutable description of where an entity comes from: the entity and its remote id, plus the
 * service, application, endpoint, environment and support level of the service behind it. Two
 * public constructors share a private one. Each adds one optional link, either a service details
 * URL or a source document identifier, and leaves the other null. IsEqualTo compares two instances
 * by their stored values rather than by reference.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Eto.Drawing;
using System;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.DataHub.Catalog {
	public class EntitySourceInfo {
		[CanBeNull]
		public Image ApplicationIcon { get; }
		[NotNull]
		public string ApplicationId { get; }
		public string EndpointId { get; }
		public EnvironmentType EnvironmentType { get; }
		[NotNull]
		public DataHubServiceSupport Support { get; }
		[CanBeNull]
		public INamedDocumentIdentifier? SourceDocumentIdentifier { get; }
		public string ServiceName { get; }
		public string ServiceVersion { get; }
		public string EntityName { get; }
		public string ServiceDescription { get; }
		[CanBeNull]
		public Uri? ServiceDetailsUrl { get; }
		public string RemoteId { get; }

		/// <summary>
		/// Shared core of both public constructors; it sets neither optional link.
		/// </summary>
		private EntitySourceInfo(string entityName, string? remoteId, string serviceDescription, string serviceName, string serviceVersion, [NotNull] string applicationId, [CanBeNull] Image applicationIcon, string endpointId, EnvironmentType environmentType, DataHubServiceSupport support) {
			EntityName = entityName;
			// A missing remote id falls back to the entity name; for example, entity "Customer"
			// with remoteId null gets RemoteId "Customer".
			RemoteId = remoteId ?? entityName;
			ServiceDescription = serviceDescription;
			ServiceName = serviceName;
			ServiceVersion = serviceVersion;
			ApplicationIcon = applicationIcon;
			// A null application id throws ArgumentNullException, enforcing the NotNull contract
			// at runtime.
			ApplicationId = applicationId ?? throw new ArgumentNullException(nameof(applicationId));
			EndpointId = endpointId;
			EnvironmentType = environmentType;
			Support = support;
		}

		public bool IsEqualTo(EntitySourceInfo? other) {
			// A null other gives false. Strings and the URL are compared with ==, the icon and
			// document identifier with object.Equals, and Support with its own IsEqualTo.
			return other != null && EntityName == other.EntityName && RemoteId == other.RemoteId &&
					 ServiceDescription == other.ServiceDescription && ServiceName == other.ServiceName &&
					 ApplicationId == other.ApplicationId && Equals(ApplicationIcon, other.ApplicationIcon) &&
					 ServiceDetailsUrl == other.ServiceDetailsUrl && EndpointId == other.EndpointId && EnvironmentType == other.EnvironmentType &&
					 Equals(SourceDocumentIdentifier, other.SourceDocumentIdentifier) && Support.IsEqualTo(other.Support);
		}
		
		/// <summary>
		/// Used when a service details URL is available; SourceDocumentIdentifier stays null.
		/// </summary>
		public EntitySourceInfo(string entityName, string? remoteId, string serviceDescription, string serviceName, string serviceVersion, [NotNull] string applicationId, [CanBeNull] Image applicationIcon, [CanBeNull] Uri? serviceDetailsUrl, string endpointId, EnvironmentType environmentType, [NotNull] DataHubServiceSupport support) : this(entityName, remoteId, serviceDescription, serviceName, serviceVersion, applicationId, applicationIcon, endpointId, environmentType, support) {
			ServiceDetailsUrl = serviceDetailsUrl;
		}

		public EntitySourceInfo(string entityName, string? remoteId, string serviceDescription, string serviceName, string serviceVersion, [NotNull] string applicationId, [CanBeNull] Image applicationIcon, [NotNull] INamedDocumentIdentifier sourceDocumentIdentifier, string endpointId, EnvironmentType environmentType, [NotNull] DataHubServiceSupport support) : this (entityName, remoteId, serviceDescription, serviceName, serviceVersion, applicationId, applicationIcon, endpointId, environmentType, support) {
			// Requires a non-null document identifier; ServiceDetailsUrl stays null.
			SourceDocumentIdentifier = sourceDocumentIdentifier ?? throw new ArgumentNullException(nameof(sourceDocumentIdentifier));
		}
	}
}
