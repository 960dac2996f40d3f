/*
 * Handles pasting a model share. The clipboard text is checked with the URL recognizer, and a
 * paste passes the text and a target folder to the import UI. When no folder is given, the user
 * picks one from a selector, and cancelling ends the paste without importing.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;

namespace Zenranix.Modeler.Sharing.Import
{
    [Service]
    internal class ModelSharePaster : IModelSharePaster
    {
        private readonly IClipboard clipboard;
        private readonly ISharedDocumentImportUI sharedDocumentImportUI;
        private readonly ModelShareUrlRecognizer modelShareUrlRecognizer;

        public ModelSharePaster(IClipboard clipboard, ISharedDocumentImportUI sharedDocumentImportUI, ModelShareUrlRecognizer modelShareUrlRecognizer)
        {
            this.clipboard = clipboard;
            this.sharedDocumentImportUI = sharedDocumentImportUI;
            this.modelShareUrlRecognizer = modelShareUrlRecognizer;
        }

        public bool ClipboardContainsModelShare()
        {
             // ContainsText is checked first, so GetText is only read when the clipboard holds
             // text.
             return clipboard.ContainsText() && modelShareUrlRecognizer.IsValidUrl(clipboard.GetText());
        }

        public bool CanPaste(IModule target)
        {
            if (!ClipboardContainsModelShare()) return false;

            // A null target module means no restriction, so pasting is allowed whenever the
            // clipboard holds a share URL.
            return target == null || target.IsEditable;
        }

        public void Paste(IProject project, IFolder folder)
        {
            // The selector runs only when no folder was passed; an empty Option yields null and
            // the method returns without importing.
            folder = folder ?? SelectLocation(project).ValueOrDefault;
            if (folder == null) return;

            // The URL text is read again at this point, from the Windows Forms Clipboard.
            sharedDocumentImportUI.Import(folder, Clipboard.GetText());
        }

        private static Option<IFolder> SelectLocation(IProject project)
        {
            // Lists module nodes from the AppStoreAndUser categories, including modules that are
            // not writable; no new sub-folder option is offered.
            List<Node> treeNodes = Trees.GetModuleNodes(project, writableOnly: false, folderPredicate: folder => false, moduleCategories: ModuleCategory.AppStoreAndUser);
            return Common.CommonSelectors.Select<IFolder>("Select Location to Paste Model Share", treeNodes, /* selectedElement */null, showNewSubFolder: false, newSubFolderType: null);
        }
    }
}
