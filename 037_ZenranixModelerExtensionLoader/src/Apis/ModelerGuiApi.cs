/*
 * Lets extensions drive the modeler's editor UI: opening and closing tabs, reading drag data,
 * finding the active document and opening a document. Each extension tab is wrapped once and the
 * wrapper is cached weakly, so OpenTab and CloseTab hand the editor manager the same wrapper
 * object. Modeler objects are turned into extension-facing proxies through the ProxyCache of the
 * ModelProxy that is passed in. Any other IModel implementation fails the cast.
 */
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Extension.Interactive;
using Zenranix.Modeler.Extension.Interactive.Tab;
using Zenranix.Modeler.Extension.Loader.ModelProxies;
using Zenranix.Modeler.Extension.Loader.ModelProxies.Projects;
using Zenranix.Modeler.Extension.Loader.Tab;
using Zenranix.Modeler.Extension.Model;
using Zenranix.Modeler.Extension.Model.Projects;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Document = Zenranix.Modeler.Common.Document;
using IDocument = Zenranix.Modeler.Common.IDocument;
using IModelerGui = Zenranix.Modeler.Extension.Interactive.IModelerGui;

namespace Zenranix.Modeler.Extension.Loader.Apis
{
    public class ModelerGuiApi : IModelerGui
    {
        private readonly ITabbedEditorManager tabbedEditorManager;
        private readonly IDragDropHelper dragDropHelper;
        private readonly IProjectManager projectManager;
        /// <summary>
        /// Keyed weakly on the extension's tab, so a wrapper lives only as long as the extension
        /// keeps its tab. Because the same tab maps to the same wrapper, CloseTab can find what
        /// OpenTab opened.
        /// </summary>
        private readonly ConditionalWeakTable<TabViewModel, ExtensionTabViewModel> existingTabViewModels = new ConditionalWeakTable<TabViewModel, ExtensionTabViewModel>();

        public ModelerGuiApi(
            ITabbedEditorManager tabbedEditorManager,
            IDragDropHelper dragDropHelper,
            IProjectManager projectManager
        )
        {
            this.tabbedEditorManager = tabbedEditorManager;
            this.dragDropHelper = dragDropHelper;
            this.projectManager = projectManager;
        }

        public void OpenTab(TabViewModel tab)
        {
            // GetValue creates the wrapper only on the first open. Reopening the same tab passes
            // the existing wrapper to the editor manager.
            var extensionTabVM = existingTabViewModels.GetValue(tab,
                (newTab) => new ExtensionTabViewModel(newTab));
            tabbedEditorManager.OpenTab(extensionTabVM);
        }

        public void CloseTab(TabViewModel tab)
        {
            // A tab that was never passed to OpenTab has no wrapper, so closing it throws instead
            // of being ignored.
            if (!existingTabViewModels.TryGetValue(tab, out var extensionTabVM))
            {
                throw new ArgumentException($"{nameof(TabViewModel)} does not exist.");
            }

            tabbedEditorManager.CloseTab(extensionTabVM);
        }

        public bool TryGetDragInfo(object dragData, Model.IModel model, out IAbstractUnit abstractUnit)
        {
            Validate.ArgumentNotNull(model, nameof(model));
            // Only Eto DataObject payloads are accepted. Anything else throws rather than
            // returning false.
            if (!(dragData is DataObject dragDataObject))
            {
                throw new ArgumentException($"{nameof(dragData)} is not a recognizable format.");
            }

            abstractUnit = null;
            var modelProxy = (ModelProxy)model;
            // The single dragged object is cast to a storage object and proxied as an abstract
            // unit. When no proxy of that type exists, the option is empty, so the method returns
            // false and leaves the out value null.
            var optionAcquired = ((Zenranix.Modeler.Storage.IStorageObject)dragDropHelper.GetSingle<object>(dragDataObject)).ProxyAsBase<IAbstractUnit>(modelProxy.ProxyCache);
            abstractUnit = optionAcquired.ValueOrDefault();
            return optionAcquired.HasValue;
        }

        public bool TryGetActiveDocument(Model.IModel model, out Model.Projects.IDocument document)
        {
            Validate.ArgumentNotNull(model, nameof(model));
            Validate.Precondition(projectManager.Project != null, $"A project must be opened.");

            document = null;
            // No active editor, or an editor without a document, both give false rather than an
            // error.
            var activeDocument = tabbedEditorManager.ActiveEditor?.Document;
            if (activeDocument == null)
            {
                return false;
            }

            var modelProxy = (ModelProxy)model;
            var optionAcquired = activeDocument.ProxyAsBase<Model.Projects.IDocument>(modelProxy.ProxyCache);
            document = optionAcquired.ValueOrDefault();
            return optionAcquired.HasValue;
        }

        public bool TryOpenDocument(Model.Projects.IDocument document)
        {
            var storageUnit = GetStorageUnitById(document.Id);
            if (storageUnit.HasValue)
            {
                // A unit that is found but is not a modeler document gives false. Otherwise
                // success means the editor manager returned an editor for it.
                if (storageUnit.Value is IDocument doc)
                {
                    return tabbedEditorManager.EditDocument(doc) != null;
                }
            }

            return false;
        }

        private Option<Zenranix.Modeler.Storage.IStorageUnit> GetStorageUnitById(string documentId)
        {
            Validate.Precondition(projectManager.Project != null, $"A project must be opened.");
            Validate.StringArgument(documentId, nameof(documentId), $"{nameof(documentId)} is not valid.");

            // An id that does not parse as a GUID gives an empty option, so TryOpenDocument
            // returns false for a malformed id instead of throwing.
            if (!Guid.TryParse(documentId, out var documentGuid))
            {
                return Option.None;
            }

            // Scans every storage unit in the project for a matching ID, so the cost grows with
            // the size of the project.
            return Option.From(projectManager.Project.GetAllStorageObjects<Zenranix.Modeler.Storage.IStorageUnit>().FirstOrDefault(d => d.ID == documentGuid));
        }
    }
}
