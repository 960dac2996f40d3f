/*
 * Abstract base for a top-level document that owns its own undo manager and sits at the root of
 * the container chain. Before each change that the undo manager reports, the change is forwarded
 * to the global transaction manager once the core is initialized. Saving writes the unit through
 * the storage UI and then marks the undo history as saved. Both container lookups return null, so
 * walks up the chain end here, while module and project come from subclasses.
 */
using System.ComponentModel;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Common
{
    [SelectableElement]
    public abstract class Document : StorageUnit, IDocument
    {
        readonly UndoManager undoManager;

        protected Document(IStorageUnit container) : base(container)
        {
            undoManager = new UndoManager();

            // Subscribing in the constructor means every change made through this document's undo
            // manager passes through BeforeChange.
            undoManager.BeforeChange += BeforeChange;
        }

        void BeforeChange()
        {
            // Changes made before the core is initialized, or while no global transaction manager
            // exists, are not forwarded anywhere.
            if (ModelerCore.IsInitialized && ModelerCore.GlobalTransactionManager != null)
            {
                ModelerCore.GlobalTransactionManager.HandleChange(undoManager);
            }
        }

        public void Save(IStorageUI storageUI)
        {
            storageUI.SaveUnit(this, GetProject(), null);

            // This runs only after SaveUnit returns, so if saving throws, the undo history stays
            // marked as unsaved.
            UndoManager.MarkAsSaved();
        }

        [Browsable(false)]
        public UndoManager UndoManager => undoManager;

        public void RaiseContentsChanged(bool onlyVisualChanges)
        {
            GetProject().RaiseDocumentContentsChanged(this, onlyVisualChanges);
        }

        public IDocument GetDocument()
        {
            return this;
        }

        public virtual IFolder GetFolderBase()
        {
            return GetModule();
        }

        public abstract IModule GetModule();
        public abstract IProject GetProject();

        public UndoManager GetUndoManager()
        {
            return undoManager;
        }

        public virtual string GetHelpPageName()
        {
            return "";
        }

        /// <summary>
        /// Returning null marks the document as the top of the chain that DocumentObjectUtil walks.
        /// </summary>
        public IDocumentObject GetUntypedContainer()
        {
            return null;
        }

        IElement IElement.GetUntypedContainer()
        {
            return null;
        }
    }
}
