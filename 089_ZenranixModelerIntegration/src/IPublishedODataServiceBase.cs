using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Shared base for published OData services; the model type name still says
	/// PublishedRestServiceBase, so serialized documents keep matching it.
	/// </summary>
	[ModelInterface("Integration", "PublishedRestServiceBase")]
	public interface IPublishedODataServiceBase : INamedDocument
	{
		/// <summary>
		/// Gets or sets the name of the namespace.
		/// </summary>
		/// <value>
		/// The name of the namespace.
		/// </value>
		[ModelProperty("NamespaceName", RetentionType.Saved)]
		string NamespaceName { get; set; }

		/// <summary>
		/// Gets or sets the path.
		/// </summary>
		/// <value>
		/// The path.
		/// </value>
		[ModelProperty("Path", RetentionType.Saved)]
		string Path { get; set; }

		/// <summary>
		/// Gets or sets the pretty name
		/// </summary>
		/// <value>
		/// The pretty name.
		/// </value>
		[ModelProperty("ServiceName", RetentionType.Loaded)]
		string ServiceName { get; set; }

		/// <summary>
		/// Gets or sets the summary.
		/// </summary>
		/// <value>
		/// The summary.
		/// </value>
		[ModelProperty("Summary", RetentionType.Loaded)]
		string Summary { get; set; }

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
		[ModelProperty("Description", RetentionType.Loaded)]
		string Description { get; set; }

		/// <summary>
		/// Gets or sets the version.
		/// </summary>
		/// <value>
		/// The version.
		/// </value>
		[ModelProperty("Version", RetentionType.Saved)]
		string Version { get; set; }

		/// <summary>
		/// Gets the token URI required for authentication
		/// </summary>
		/// <value>
		/// The token URI.
		/// </value>
		string TokenUri { get; }

		/// <summary>
		/// Example request address for the service, built from its settings; it is read-only and
		/// not a saved model property.
		/// </summary>
		string ExampleUri { get; }

		/// <summary>
		/// Gets the resources.
		/// </summary>
		/// <value>
		/// The resources.
		/// </value>
		[ModelProperty("Resources", RetentionType.Saved)]
		IList<PublishedODataResource> Resources { get; }

		/// <summary>
		/// Gets or sets the token retrieval microflow.
		/// </summary>
		/// <value>
		/// The token retrieval microflow.
		/// </value>
		[ModelProperty("AuthenticationMicroflow", RetentionType.Saved)]
		MicroflowIdentifier AuthenticationMicroflowId { get; set; }

		/// <summary>
		/// Gets an updated list of authentication types during the model upgrade
		/// </summary>
		/// <value>
		/// The authentication types.
		/// </value>
		[ModelProperty("AuthenticationTypes", RetentionType.Loaded)]
		IList<RestAuthenticationType> AuthenticationTypes { get; }

		/// <summary>
		/// Gets or sets whether to publish associations.
		/// </summary>
		bool PublishAssociations { get; set; }

		/// <summary>
		/// Checks if the path of another published OData service overlaps with this one
		/// </summary>
		/// <param name="target">The other OData service</param>
		bool PathOverlaps(IPublishedODataServiceBase target);

		/// <summary>
		/// Gets or sets a value indicating whether generalization should be published.
		/// When false, generalizations become disconnected, effectively removing them
		/// from the published schema.
		/// </summary>
		/// <value>
		///   <c>true</c> if use generalization; otherwise, <c>false</c>.
		/// </value>
		[ModelProperty("UseGeneralization", RetentionType.Saved)]
		bool UseGeneralization { get; set; }
	}
}
