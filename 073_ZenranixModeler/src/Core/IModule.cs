using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Core
{
    /// <summary>
    /// A module is a root node in the hierarchy of a project, and contains folders and their children. Module settings
    /// and security are also managed in modules.
    /// </summary>
    [ModelInterface("Projects", "Module")]
    public interface IModule : IFolder, IStorageUnit, IHasContext, IIdentifiable, IFromAppStore
    {
        IDomainModel DomainModel { get; }

        /// <summary>
        /// Sort position of the module. Fractional values are allowed.
        /// </summary>
        double SortIndex { get; set; }

        ModuleSecurity ModuleSecurity { get; }

        ModuleSettings ModuleSettings { get; }

        /// <summary>
        /// Typed module identifier, hiding the inherited IIdentifiable.Identifier.
        /// </summary>
        ModuleIdentifier Identifier { get; }

        /// <summary>
        /// The new modifier hides the folder Container, because a module's container is the project
        /// itself.
        /// </summary>
        new IProject Container { get; set; }

        bool IsThemeModule { get; set; }

        /// <summary>
        /// The type of the module (none, domain model module, object type module etc).
        /// </summary>
        ModuleType Type { get; }

        /// <summary>
        /// Whether this is the project's system module (its type is System).
        /// </summary>
        bool IsSystemModule { get; }

        /// <summary>
        /// Only source modules can be edited; the system module and protected modules cannot.
        /// </summary>
        bool IsEditable { get; }

        /// <summary>
        /// Empty when the module is not protected.
        /// </summary>
        Option<IProtectedModule> ProtectedModule { get; }

        bool IsApiModule { get; }
        
        bool IsImplementationModule { get; }
        
        bool IsAddOnModule { get; }
        
        bool IsSolutionModule { get; }

        /// <returns>
        /// The Names (that is/will be in the exported mpk file) of all elements of the given document type in the project (project-scope) or all elements that can be "seen" by a microflow or toolbox element (microfloow/toolbox-scope).
        /// </returns>
        IEnumerable<String> GetNamesInScope(INamedDocumentType documentType);

		/// <summary>
		/// Gets a version based unique name for a document which might contain library module prefixes or descriptions.
		/// </summary>
		/// <param name="documentType">The type of document.</param>
		/// <param name="proposedName">The intended name of the document to search in this module.</param>
		/// <returns>A version based unique name / best effort unique name.</returns>
		/// <remarks>For example, if proposed name is Page1 and export level is hidden, returned name could be Page3_v2 (Page3, Page3_v2, Page3_v2_v2 cascade exists in library module).</remarks>
		string GetUniqueDocumentName(INamedDocumentType documentType, string proposedName);

        /// <summary>
        /// The returned name is unique within the given container folder.
        /// </summary>
        string GetUniqueFolderName(IFolder container, string proposedName);

        /// <summary>
        /// Checks a name for a document that does not exist yet. Use ValidateExistingDocumentName
        /// for a document already in the module.
        /// </summary>
        Result ValidateNewDocumentName(string newDocumentName, INamedDocumentType documentType);

        Result ValidateExistingDocumentName(INamedDocument document);

        /// <summary>
        /// confirm defaults to true here, unlike the required parameter in
        /// IRenameableObject.Rename.
        /// </summary>
        bool Rename(ActionMode actionMode, string newName, bool confirm = true);

        void UnsafeRename(string newName);
    }
}
