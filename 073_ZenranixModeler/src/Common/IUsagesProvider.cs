using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Interface with methods that facilitate in finding usages of identifiers (retrieving <see cref="IIdentifier"/>
    /// from a document like <see cref="IMicroflow"/>), and inserting identifiers into a document using
    /// <see cref="IdentifierRename"/>.
    /// </summary>
    /// <remarks>
    /// The semantics of 'rootObject' is for a microflow activity the microflow that contains it, for a question (a child element)
    /// the root object is the microflow containing the question's expression, for a microflow the microflow itself.
    /// 'rootObject' can also be a module root, in which case all usages of the documents in the module are returned.
    /// </remarks>
    public interface IUsagesProvider
    {
        /// <summary>
        /// Returns all usages in <param name="rootDocument"/> using caching whenever possible.
        /// </summary>
        IEnumerable<Usage> GetAllUsagesFrom(IDocument rootDocument, bool includeInferredUsages = false);

        /// <summary>
        /// The method uses caching whenever possible.
        /// </summary>
        IEnumerable<Usage> GetUsagesOf(IIdentifier targetIdentifier, IStorageObject rootObject, bool onlyRelevantReferences, bool includeInferredUsages = false);

        /// <summary>
        /// Same as the identifier overload, but starts from the target object instead of its
        /// identifier.
        /// </summary>
        IEnumerable<Usage> GetUsagesOf(IIdentifiable target, IStorageObject rootObject, bool onlyRelevantReferences, bool includeInferredUsages = false);

        IEnumerable<Usage> GetExternalUsagesOfModule(IModule module);

        void CollectUsages(IStorageObject rootObject, IUsagesProcessor processor);

        /// <summary>
        /// onlyIdsThatNeedModuleRoles restricts the result to identifiers flagged as needing module
        /// roles.
        /// </summary>
        IEnumerable<IIdentifiable> GetUsedIdentifiables(IProject project, IEnumerable<IIdentifiable> allIdentifiables, bool onlyIdsThatNeedModuleRoles);

        /// <summary>
        /// Those of allIdentifiables that nothing in the project uses.
        /// </summary>
        IEnumerable<IIdentifiable> GetUnusedIdentifiables(IProject project, IEnumerable<IIdentifiable> allIdentifiables);

        IDictionary<IIdentifier, IEnumerable<IDocumentObject>> GetUsagesOfPublicIdentifiers(IProject project);

        /// <summary>
        /// Returns a name built from prefix that does not clash with existingNames.
        /// createIdentifier is optional.
        /// </summary>
        string GetUniqueName(IProject project, string prefix, IEnumerable<string> existingNames, Func<string, Identifier>? createIdentifier = null);

        /// <summary>
        /// Rewrites identifiers under rootObject according to the rename list.
        /// </summary>
        void ApplyRenames(IStorageObject rootObject, IList<IdentifierRename> renames);

        /// <summary>
        /// Every used identifier of type T found below rootObject.
        /// </summary>
        IEnumerable<T> GetUsedIdentifiersOfType<T>(IStorageObject rootObject) where T : IIdentifier;
    }
}
