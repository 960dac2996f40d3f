/*
 * Hosts the tabbed editor for one JavaScript action, pairing a CodeActionEditorView with a file
 * manager created here that holds the editor's text. Changes in the manager's modified state are
 * forwarded to the document resource manager, followed by a tab refresh through the GUI thread
 * executor. File-change notifications for this same action reload the text from disk. Saving saves
 * the document first and then writes the file, and IsModified counts unsaved changes of either
 * kind. Dispose detaches both handlers attached in the constructor.
 */
using System;
using System.Windows.Forms;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Keys = System.Windows.Forms.Keys;

namespace Zenranix.Modeler.JavaScriptActions
{
    internal class JavaScriptActionEditor : UIFrameworkTabbedEditorControl
    {
        private readonly JavaScriptAction javaScriptAction;

        private readonly IGuiThreadExecutor guiThreadExecutor;

        private readonly IDocumentResourceManager documentResourceManager;

        private readonly EditorContentJavaScriptFileManager editorContentJavaScriptFileManager;

        private readonly CodeActionEditorView editorView;

        public JavaScriptActionEditor(
            JavaScriptAction javaScriptAction,
            IParameterTypeManager parameterTypeManager,
            IJavaScriptFilesProviderFactory javaScriptFilesProviderFactory,
            IGuiThreadExecutor guiThreadExecutor,
            IDocumentResourceManager documentResourceManager,
            IFileSystem fileSystem)
            : base(javaScriptAction)
        {
            this.javaScriptAction = javaScriptAction;
            this.guiThreadExecutor = guiThreadExecutor;
            this.documentResourceManager = documentResourceManager;
            editorContentJavaScriptFileManager = new EditorContentJavaScriptFileManager(
                javaScriptAction,
                javaScriptFilesProviderFactory,
                fileSystem);

            editorView = new CodeActionEditorView(
                javaScriptAction,
                parameterTypeManager,
                editorContentJavaScriptFileManager,
                Description.Type(typeof(Nanoflow)));
            Init(editorView);
            editorContentJavaScriptFileManager.EditorModifiedStateChanged += ResourceChanged;
            documentResourceManager.FileChanged += OnFileChanged;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+Shift+S and Ctrl+S always go to the base handling, even while the view
            // suppresses keyboard events, so the save shortcuts keep working.
            if (keyData.Equals(Keys.S | Keys.Shift | Keys.Control))
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }

            if (keyData.Equals(Keys.S | Keys.Control))
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }

            // Other keys reach the base command handling only when the view is not suppressing
            // keyboard events. Otherwise false is returned and the key is not treated as a
            // command.
            return !editorView.ShouldSuppressKeyboardEvents && base.ProcessCmdKey(ref msg, keyData);
        }

        public override bool IsModified
            => base.IsModified || editorContentJavaScriptFileManager.IsEditorModified;

        private void ResourceChanged()
        {
            documentResourceManager.RaiseResourceChanged(Document);

            // Tabs are refreshed through the GUI thread executor rather than by a direct call.
            guiThreadExecutor.Execute(UpdateTabs);
        }

        private void OnFileChanged(IDocument document)
        {
            // FileChanged is raised for any document, so only notifications for this editor's
            // action reload the text.
            if (!javaScriptAction.Equals(document))
            {
                return;
            }

            // Any unsaved edits in the editor are replaced by the content on disk.
            editorContentJavaScriptFileManager.OverwriteFromFile();
        }

        public override void Save()
        {
            // The base document save runs before the JavaScript file is written.
            base.Save();
            editorContentJavaScriptFileManager.Save();
        }

        public override void FocusElement(FocusInfo focusInfo)
        {
            editorView.FocusElement(focusInfo);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            editorView.Dispose();
            // Unsubscribing keeps the manager and the resource manager from calling into a
            // disposed editor.
            editorContentJavaScriptFileManager.EditorModifiedStateChanged -= ResourceChanged;
            documentResourceManager.FileChanged -= OnFileChanged;
        }
    }
}
