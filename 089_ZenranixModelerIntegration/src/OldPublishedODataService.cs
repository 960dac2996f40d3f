/*
 * Holds the stored form of an old published OData service document, under the stored type name
 * PublishedOdataServiceImpl. Every setting is a plain auto-property with no undo tracking. The
 * settings cover allowed module roles, namespace, path, service name, version, an optional
 * authentication microflow, a summary and a description. They also include flags for associations,
 * illegal characters and generalization, the OData version and the authentication types. Child
 * records hang off three lists: resources, microflows and enumerations, whose records in turn own
 * their own modes, parameters and values.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.ODataServices.Publish;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Rest", "PublishedOdataServiceImpl")]
	public sealed class OldPublishedODataService : NamedDocument
	{
		public OldPublishedODataService(IFolder container, string name) : base(container, name) { }

		/// <summary>
		/// No shown code calls this constructor. It is marked as used implicitly and passes an
		/// empty name to the public constructor.
		/// </summary>
		[UsedImplicitly]
		private OldPublishedODataService(IFolder container) : this(container, "") { }

		/// <summary>
		/// Like the other list properties, this starts as an empty list so a new document never has
		/// a null collection.
		/// </summary>
		[ModelProperty("AllowedModuleRoles", RetentionType.Model)]
		public IList<ModuleRoleIdentifier> OldAllowedRoleIds { get; set; } = new List<ModuleRoleIdentifier>();

		[ModelProperty("NamespaceName", RetentionType.Model)]
		public string OldNamespaceName { get; set; }

		[ModelProperty("Path", RetentionType.Model)]
		public string OldPath { get; set; }

		[ModelProperty("ServiceName", RetentionType.Model)]
		public string OldServiceName { get; set; }

		[ModelProperty("PublishAssociations", RetentionType.Model)]
		public bool OldPublishAssociations { get; set; }

		[ModelProperty("Version", RetentionType.Model)]
		public string OldVersion { get; set; }

		/// <summary>
		/// This is the only property of the service marked optional, so stored data may lack it.
		/// </summary>
		[ModelProperty("AuthenticationMicroflow", RetentionType.Model, Optional = true)]
		public MicroflowIdentifier OldAuthenticationMicroflowId { get; set; }

		/// <summary>
		/// Each resource here is an OldPublishedODataResource whose container is this service.
		/// </summary>
		[ModelProperty("Resources", RetentionType.Model)]
		public IList<OldPublishedODataResource> OldResourcesStorage { get; set; } = new List<OldPublishedODataResource>();

		[ModelProperty("Microflows", RetentionType.Model)]
		public IList<OldPublishedODataMicroflow> OldMicroflowsStorage { get; set; } = new List<OldPublishedODataMicroflow>();

		[ModelProperty("Summary", RetentionType.Model)]
		public string OldSummary { get; set; }

		[ModelProperty("Description", RetentionType.Model)]
		public string OldDescription { get; set; }

		[ModelProperty("ReplaceIllegalChars", RetentionType.Model)]
		public bool OldReplaceIllegalChars { get; set; }

		[ModelProperty("UseGeneralization", RetentionType.Model)]
		public bool OldUseGeneralization { get; set; }

		[ModelProperty("Enumerations", RetentionType.Model)]
		public IList<OldPublishedODataEnumeration> OldEnumerations { get; set; } = new List<OldPublishedODataEnumeration>();

		/// <summary>
		/// The version is kept in the current PublishedODataVersion type rather than an old-only
		/// type.
		/// </summary>
		[ModelProperty("ODataVersion", RetentionType.Model)]
		public PublishedODataVersion OldODataVersion { get; set; }

		[ModelProperty("AuthenticationTypes", RetentionType.Model)]
		public IList<RestAuthenticationType> OldAuthenticationTypes { get; set; } = new List<RestAuthenticationType>();
	}
}
