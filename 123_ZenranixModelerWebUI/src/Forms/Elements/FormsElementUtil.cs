/*
 * Gives form elements unique names after they are inserted and runs the follow-up steps for
 * insertion. FixElementNames collects the rename listeners and local usages under the root once,
 * then renames each named element and reports every change to both. PostInsertWidget runs that
 * renaming first, then PostInsert, and for template forms then clears external references.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.Forms.Elements
{
    public static class FormsElementUtil
    {
        public static void PostInsertWidget(this IFormsElement rootElement, bool fixNames = true)
        {
            if (fixNames)
            {
                rootElement.FixElementNames();
            }

            rootElement.PostInsert();
            // The external reference cleaning runs only when the element's document is a
            // TemplateFormBase, and it runs after PostInsert.
            if (rootElement.GetDocument() is TemplateFormBase)
            {
                DIContainer.ServiceLocator.ObsoleteResolve<IExternalReferenceCleaner>()!
                    .CleanReferences(rootElement);
            }
        }

        public static void FixElementNames(this IFormsElement rootElement)
        {
            // Listeners and usages are gathered once before any renaming, so every rename is
            // reported to the same set.
            var renameListeners = rootElement.GetAllStorageObjects<IRenameListener>().ToArray();
            var localUsages = LocalUsages.Collect(rootElement);
            rootElement.GetAllStorageObjects<INamedElement>().ForEach(e => RenameElement(e, renameListeners, localUsages));
        }

        private static void RenameElement(INamedElement e, IRenameListener[] renameListeners, LocalUsages localUsages)
        {
            string oldName = e.Name;
            string newName = e.GetUniqueName();
            // An element whose unique name already equals its current name is left unchanged, and
            // no listener or usage is told about it.
            if (oldName == newName) return;

            e.Name = newName;
            renameListeners.ForEach(listener => listener.OnRename(oldName, newName));
            localUsages.ForEach(usage => usage.LocalIdentifier.UpdateName(e, oldName, newName));
        }
    }
}
