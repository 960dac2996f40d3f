using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Represents a published OData resource.
	/// </summary>
	[ModelInterface("Integration", "PublishedRestResource")]
	public interface IPublishedODataResource : IPublishedResource, IHasPublicDocumentation
	{
		/// <summary>
		/// Gets or sets the container.
		/// </summary>
		/// <value>
		/// The container.
		/// </value>
		[UsedImplicitly]
		IPublishedODataServiceBase Container { get; set; }

		/// <summary>
		/// Gets or sets the path.
		/// </summary>
		/// <value>
		/// The path.
		/// </value>
		[ModelProperty("Path", RetentionType.Saved)]
		string Path { get; set; }

		/// <summary>
		/// Gets or sets the name of the schema.
		/// </summary>
		/// <value>
		/// The name of the schema.
		/// </value>
		[ModelProperty("ExposedName", RetentionType.Saved)]
		string ExposedName { get; set; }

		/// <summary>
		/// Gets or sets the qualified name.
		/// </summary>
		/// <value>
		/// The qualified name.
		/// </value>
		[ModelProperty("QualifiedName", RetentionType.Computed)]
		string QualifiedName { get; }

		/// <summary>
		/// Gets the HasChangedDate flag.
		/// </summary>
		/// <value>
		///   <c>true</c> if has changed date; otherwise, <c>false</c>.
		/// </value>
		[ModelProperty("HasChangedDate", RetentionType.Computed)]
		bool HasChangedDate { get; }

		/// <summary>
		/// Gets or sets whether to use paging
		/// </summary>
		/// <value>
		///   <c>true</c> if use paging; otherwise, <c>false</c>.
		/// </value>
		[ModelProperty("UsePaging", RetentionType.Saved)]
		bool UsePaging { get; set; }

		/// <summary>
		/// Gets or sets the page size
		/// </summary>
		/// <value>
		///   The page size.
		/// </value>
		[ModelProperty("PageSize", RetentionType.Saved)]
		int PageSize { get; set; }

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

	}
}
