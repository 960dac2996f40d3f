using System;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.DropZones
{
    /// <summary>
    /// What every drop zone of the page editor does with a dropped view: one undo step that takes a
    /// moved element out of its old place, puts it in the new one and lets a new element ask for
    /// its settings; when that is cancelled the whole step is rolled back.
    /// </summary>
    public static class DropZoneUtil
    {
        /// <param name="view">The dropped view.</param>
        /// <param name="target">The model element or view the element goes in (its undo manager is used).</param>
        /// <param name="insert">Puts the element in place.</param>
        public static void InsertElement(IMoveableView view, object target, Action insert)
        {
            var provider = target as IUndoManagerProvider
                           ?? (target as IHasElement)?.Element
                           ?? (target as IFormsContainerView)?.Form as IUndoManagerProvider
                           ?? (view as IHasElement)?.Element;

            bool Insert()
            {
                if (view.Origin == ViewOrigin.Page)
                {
                    // A moved element leaves its old container first: a model element has one
                    // container.
                    view.ContainerView?.DeleteChild(view);
                }
                insert();
                return view.PostInsert();
            }

            var undoManager = provider?.GetUndoManager();
            if (undoManager == null || undoManager.IsInTransaction)
            {
                // Already part of the caller's undo step.
                Insert();
                return;
            }

            var description = view.Origin == ViewOrigin.Page ? Localizations.I18n("move element") : Localizations.I18n("add element");
            UndoManager.DoConditionally(provider, description, Insert);
        }

        /// <summary>
        /// For a single-widget slot: sets the dropped widget as the slot's element, as InsertElement.
        /// </summary>
        public static void UndoAwareSetElement(IView dropZone, IMoveableView view, Action setElement)
        {
            InsertElement(view, dropZone, setElement);
        }
    }
}
