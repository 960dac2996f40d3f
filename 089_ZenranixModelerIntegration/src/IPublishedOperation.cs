/*
 * The model interface of an operation published by a versioned service. Properties marked with
 * ModelProperty are stored under the listed storage names, some of which differ from the C# names.
 * Parameters, ReturnType, Microflow and VersionedService have no storage mapping of their own. The
 * update methods sync the operation with its microflow and return a list of strings.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[ModelInterface("Integration", "PublishedOperation")]
	public interface IPublishedOperation : IPublishedResource
	{
		[UsedImplicitly]
		new IVersionedService Container { get; set; }

		IVersionedService VersionedService { get; }

		[ModelProperty("Name", RetentionType.Complete)]
		string Name { get; set; }

		[ModelProperty("ImageId", RetentionType.Normal)]
		ImageIdentifier ImageId { get; set; }

		[ModelProperty("Description", RetentionType.Normal)]
		string Description { get; set; }

		[ModelProperty("Documentation", RetentionType.Complete)]
		string Documentation { get; set; }

		[ModelProperty("Microflow", RetentionType.Complete)]
		MicroflowIdentifier MicroflowId { get; set; }

		[ModelProperty("Parameters", RetentionType.Complete)]
		IList<IPublishedParameter> StorageParameters { get; }

		/// <summary>
		/// Stored as "ReturnElementName" even though the property is named for the exposed entity.
		/// </summary>
		[ModelProperty("ReturnElementName", RetentionType.Complete)]
		string EntityExposedName { get; set; }

		DataType ReturnType { get; set; }

		[ModelProperty("ReturnTypeIsOptional", RetentionType.Complete)]
		bool ReturnTypeIsOptional { get; set; }

		[ModelProperty("ReturnTypeIsNillable", RetentionType.Complete)]
		bool ReturnTypeIsNillable { get; set; }

		IList<IPublishedParameter> Parameters { get; }

		/// <summary>
		/// Works on the microflow object, while MicroflowId holds the stored reference.
		/// </summary>
		IMicroflow Microflow { get; set; }

		IList<string> UpdateFromMicroflow();

		IList<string> UpdateDataTypes();

		bool RefreshExposedNames();

		DataEntityNode GetDataEntityNode();
	}
}
