using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core
{
	/// <summary>
	/// Expose the Module interface so it can be used by SDK, UI and other internal code
	/// </summary>
	[ModelInterface("Projects", "Module")]
	public interface IModule :
	IFolder,
	IStorageUnit,
	INamedObject,
	IHasContext,
	IIdentifiable,
	IFromAppStore
	{
		/// <summary>
		/// The domain model of this module.
		/// </summary>
		IDomainModel DomainModel { get; }

		/// <summary>
		/// The position of this module in the module list.
		/// </summary>
		double SortIndex { get; set; }

		/// <summary>
		/// The security settings of this module.
		/// </summary>
		ModuleSecurity ModuleSecurity { get; }

		/// <summary>
		/// The identifier of this module.
		/// </summary>
		ModuleIdentifier Identifier { get; }

		/// <summary>
		/// The project that holds this module.
		/// </summary>
		IProject Container { get; set; }

		/// <summary>
		/// Whether the module can be edited.
		/// </summary>
		bool IsEditable { get; set; }

		/// <summary>
		/// Whether this is the system module.
		/// </summary>
		bool IsSystemModule { get; set; }

		/// <summary>
		/// The metadata of this module if it is a protected module.
		/// </summary>
		Option<IProtectedModuleMetadata> ProtectedModuleMetadata { get; }

		/// <summary>
		/// Get the names of documents of the given type that are in scope of this module.
		/// </summary>
		IEnumerable<string> GetNamesInScope(INamedDocumentType documentType);

		/// <summary>
		/// Get a document name, based on the proposed name, that is not used yet.
		/// </summary>
		string GetUniqueDocumentName(INamedDocumentType documentType, string proposedName);

		/// <summary>
		/// Get a folder name, based on the proposed name, that is not used yet in the container.
		/// </summary>
		string GetUniqueFolderName(IFolder container, string proposedName);

		/// <summary>
		/// Check whether a new document of the given type may have the given name.
		/// </summary>
		Result ValidateNewDocumentName(string newDocumentName, INamedDocumentType documentType);

		/// <summary>
		/// Check whether the name of an existing document is valid.
		/// </summary>
		Result ValidateExistingDocumentName(INamedDocument document);

		/// <summary>
		/// Rename this module.
		/// </summary>
		bool Rename(ActionMode actionMode, string newName, bool confirm = true);

		/// <summary>
		/// Rename this module in-place.
		/// </summary>
		void UnsafeRename(string newName);
	}
}
