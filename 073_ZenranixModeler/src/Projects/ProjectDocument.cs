/*
 * Gives documents that belong to the project rather than to a module their place in the model.
 * GetModule returns null, GetProject casts the storage container to IProject, and the document's
 * type is looked up in the DocumentTypeRegistry on each read. ProjectDocumentType<T> is the
 * factory that the Project constructor calls once per registered type, and it builds one singleton
 * explorer node per document.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Projects
{
    [ModelClass("Projects", "ProjectDocument", SdkName = "Projects$ProjectDocument")]
    public abstract class ProjectDocument : Document
    {
        public override IModule GetModule()
        {
            // Null marks the document as project-level, with no owning module.
            return null;
        }

        public override IProject GetProject()
        {
            // The cast throws InvalidCastException if the storage container is not an IProject.
            return (IProject) StorageContainer;
        }

        protected ProjectDocument(IProject container) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "project";
        }

        public IProjectDocumentType Type
        {
            get
            {
                // Looked up in the registry on every read rather than cached.
                return ServiceLocator.ObsoleteResolve<DocumentTypeRegistry>().Get(this);
            }
        }
    }

    public abstract class ProjectDocumentType<T> : DocumentType<T>, IProjectDocumentType where T : ProjectDocument
    {
        /// <summary>
        /// Called by the public Project constructor, which adds the returned document to the
        /// project's document list.
        /// </summary>
        public abstract ProjectDocument CreateDocument(IProject project);

        public abstract float Weight { get; }

        public abstract bool HasUserInterfaceTexts { get; }
        
        public ProjectExplorerNode CreateProjectExplorerNode(IExplorerOperations explorerOperations, IDynamicContextMenuProvider dynamicContextMenuProvider, ProjectDocument document, ProjectExplorerTreeInfo info)
        {
            // Always creates a singleton document node with fixed flags, whatever the concrete
            // document type.
            return DocumentNode.NewSingleton(explorerOperations, dynamicContextMenuProvider, document, info, null, false, true);
        }
    }
}
