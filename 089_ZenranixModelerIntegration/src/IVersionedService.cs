/*
 * Declares the model contract for a published, versioned web service. Its ModelProperty attributes
 * bind each stored setting to a model property name and a retention kind. Name, Operations,
 * OperationNames, Version and the operation and export methods at the end are left to
 * implementations.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Binds the interface to the model type identified by the pair Integration and
	/// VersionedService.
	/// </summary>
	[ModelInterface("Integration", "VersionedService")]
	public interface IVersionedService : IDocumentObject<IPublishedServiceBase>, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, Zenranix.ModelSDK.Structures.IElement, Zenranix.ModelSDK.Structures.IElement<IPublishedServiceBase>, ICopyable, IDeletable
	{
		[ModelProperty("Documentation", RetentionType.Metadata)]
		string Documentation { get; set; }

		[ModelProperty("TargetNamespace", RetentionType.Persistent)]
		string TargetNamespace { get; set; }

		[ModelProperty("HeaderAuthentication", RetentionType.Persistent)]
		HeaderAuthentication HeaderAuthentication { get; set; }

		/// <summary>
		/// Stored under the model name Operations and marked Mergeable, unlike every other property
		/// here. The separate Operations property below has no ModelProperty attribute.
		/// </summary>
		[ModelProperty("Operations", RetentionType.Persistent, Mergeable = true)]
		IList<IPublishedOperation> DbOperations { get; }

		[ModelProperty("OptimizedXml", RetentionType.Persistent)]
		bool OptimizedXml { get; set; }

		[ModelProperty("ImportMapping", RetentionType.Persistent)]
		ImportMappingIdentifier HeaderImportMappingId { get; set; }

		/// <summary>
		/// SdkName supplies the SDK-facing name, which differs from the model name only in its
		/// lowercase first letter.
		/// </summary>
		[ModelProperty("ObjectHandlingBackup", RetentionType.Persistent, SdkName = "objectHandlingBackup")]
		ObjectHandlingBackupEnum ObjectHandlingBackup { get; set; }

		[ModelProperty("HeaderMicroflow", RetentionType.Persistent)]
		MicroflowIdentifier HeaderMicroflowId { get; set; }

		[ModelProperty("VersionNumber", RetentionType.Persistent)]
		int VersionNumber { get; set; }

		[ModelProperty("Caption", RetentionType.Metadata)]
		string Caption { get; set; }

		[ModelProperty("Description", RetentionType.Metadata)]
		string Description { get; set; }

		[ModelProperty("Image", RetentionType.Metadata)]
		ImageIdentifier ImageId { get; set; }

		[ModelProperty("Validate", RetentionType.Persistent)]
		bool Validate { get; set; }

		/// <summary>
		/// Read-only, and the only properties tagged WhenExporting rather than Persistent or
		/// Metadata.
		/// </summary>
		[ModelProperty("Wsdl", RetentionType.WhenExporting)]
		string WsdlString { get; }

		[ModelProperty("Xsd", RetentionType.WhenExporting)]
		string Xsd { get; }

		/// <summary>
		/// These four members carry no ModelProperty attribute, so none of them is declared as a
		/// model property here.
		/// </summary>
		string Name { get; }

		IList<IPublishedOperation> Operations { get; }

		IList<string> OperationNames { get; }

		string Version { get; }

		IPublishedOperation AddEntry(Microflow microflow, bool b);

		void AddOperation(IPublishedOperation publishedOperation);

		bool EditEntry(IPublishedOperation publishedOperation);

		void RemoveEntry(IPublishedOperation publishedOperation);

		void SaveWsdl(string filename);

		void SaveXsd(string filename);

		void SetToNonOptional();

		string GetCustomAuthenticationSchema();

		string GetCustomAuthenticationSchemaRootElementName();
	}
}
