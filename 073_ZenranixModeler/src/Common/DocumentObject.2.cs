/*
 * Abstract base for objects that live inside a document. It keeps a reference to the object's
 * container and answers every context query by delegating to that container. The container is held
 * in an UndoAware wrapper bound to this object, so reads and writes of Container go through that
 * wrapper. Document, project, module, folder and undo manager lookups recurse up the container
 * chain until a Document answers, and they return null when the container is unset.
 */
using System.ComponentModel;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Common
{
    public abstract class DocumentObject<TContainer> : StorageObject,
        IDocumentObject<TContainer>
        where TContainer : class, IDocumentObject
    {
        readonly UndoAware<TContainer> _container;

        protected DocumentObject(TContainer container)
        {
            _container = new UndoAware<TContainer>(this, container);
        }

        [Browsable(false)]
        public TContainer Container
        {
            get { return _container.Value; }
            set { _container.Value = value; }
        }

        public IDocument GetDocument()
        {
            return Container?.GetDocument();
        }

        public IProject GetProject()
        {
            // The cast selects the project lookup from IHasContext, and the null-conditional makes
            // an unset container yield null instead of throwing.
            return ((IHasContext) Container)?.GetProject();
        }

        public IFolder GetFolderBase()
        {
            return Container?.GetFolderBase();
        }

        public IModule GetModule()
        {
            return Container?.GetModule();
        }

        public UndoManager GetUndoManager()
        {
            // The undo manager is resolved through the container rather than stored, so moving the
            // object to another container changes which undo manager it reports.
            return ((IUndoManagerProvider) Container)?.GetUndoManager();
        }

        public virtual string GetHelpPageName()
        {
            return "";
        }

        public IDocumentObject GetUntypedContainer()
        {
            return Container;
        }

        IElement IElement.GetUntypedContainer()
        {
            return Container;
        }

        TContainer IElement<TContainer>.Container => Container;

        public override string DebuggerDisplay
        {
            get
            {
                // Building the identifier is wrapped in try/catch, so any exception it throws
                // drops to the container-based display instead of breaking the debugger view.
                if (this is IIdentifiable)
                {
                    try
                    {
                        return ((IIdentifiable) this).Identifier.ToString();
                    }
                    catch
                    {
                        // Fall back to the container-based display below
                    }
                }

                // The container's display recurses the same way. An object with display X inside a
                // container showing Y inside a root showing Z therefore shows "X < Y < Z".
                return Container == null ? base.DebuggerDisplay : $"{base.DebuggerDisplay} < {((IStorageObject) Container).DebuggerDisplay}";
            }
        }
    }
}
