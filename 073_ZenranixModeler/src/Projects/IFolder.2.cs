/*
 * A storage unit that belongs to a module and holds subfolders and named documents. Folders and
 * documents can be added, removed, listed and created through it, and the folder can report its
 * own problems into an IProblems collection.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Modules;
using Zenranix.Modeler.Projects.TypeRepositories;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Projects
{
    public interface IFolder : IStorageUnit, IHasContext
    {
        // > UNDERLYING REFERENCE <

        String Name { get; set; }

        //own reference list

        IEnumerable<IConcreteFolder> Folders { get; }

        /// <summary>
        /// With no arguments, recursive is true and includeExcluded is false.
        /// </summary>
        IEnumerable<INamedDocument> GetDocuments(bool recursive = true, bool includeExcluded = false);

        IModule GetModule();

        void AddFolder(IConcreteFolder folder);

        void RemoveFolder(IConcreteFolder folder);

        IList<String> GetFolderNames(); // no localization

        /// <summary>
        /// save must be passed, while raiseStructureChanged defaults to false and addedByUser
        /// defaults to true.
        /// </summary>
        void AddDocument(INamedDocument document, bool save, bool raiseStructureChanged = false, bool addedByUser = true);

        //Does not triggers project change if document does not hold a QualifiedName
        TDocument CreateDocument<TDocument>(string suggestedName = null, Func<TDocument, bool> initDocument = null) where TDocument : class, INamedDocument;

        void RemoveDocument(INamedDocument document);

        void Check(IProblems problems);
    }
}
