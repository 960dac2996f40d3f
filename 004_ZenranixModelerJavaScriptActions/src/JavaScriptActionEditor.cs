/*
 * Provides the tabbed editor for one JavaScript action. It builds an
 * EditorContentJavaScriptFileManager that holds the action's code in memory. It hands that manager
 * to a CodeActionEditorView, so the view and the editor share one copy of the text. A FileChanged
 * subscription reloads that text when the action's file changes. Save writes the model first and
 * then the code file. Dispose removes the subscription.
 */
using System;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.TabbedEditors;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.InlineEditor;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebServer;

namespace Zenranix.Modeler.JavaScriptActions.View
{
    public class JavaScriptActionEditor : UIFrameworkTabbedEditor
    {
        private readonly JavaScriptAction javaScriptAction;
        private readonly IDocumentResourceManager documentResourceManager;
        private readonly EditorContentJavaScriptFileManager editorContentJavaScriptFileManager;
        private readonly CodeActionEditorView editorView;

        public JavaScriptActionEditor(JavaScriptAction javaScriptAction, IProjectManager projectManager, IStorageUI storageUI, IToolWindowManager toolWindowManager, IClipboard clipboard, IModelerSettingsManager modelerSettingsManager, IUIFrameworkControlFactory uiFrameworkControlFactory, IParameterTypeManager parameterTypeManager, IJavaScriptFilesProviderFactory javaScriptFilesProviderFactory, IDocumentResourceManager documentResourceManager, IFileSystem fileSystem, IModelerWebServer server, IConflictStatusBarFactory conflictStatusBarFactory) : base(javaScriptAction, projectManager, storageUI, toolWindowManager, clipboard, modelerSettingsManager, uiFrameworkControlFactory, conflictStatusBarFactory)
        {
            this.javaScriptAction = javaScriptAction;
            this.documentResourceManager = documentResourceManager;
            // The file manager reads the action's file in its constructor and generates the file
            // first if it is missing. This makes the content available before the view is created.
            this.editorContentJavaScriptFileManager = new EditorContentJavaScriptFileManager(javaScriptAction, javaScriptFilesProviderFactory, fileSystem);
            // The view gets this same manager instance. Its edits and file reloads therefore go
            // through one shared value.
            this.editorView = new CodeActionEditorView(javaScriptAction, parameterTypeManager, server, editorContentJavaScriptFileManager, Description.Type(typeof(Nanoflow)));
            // Init can only run after editorView has been built.
            base.Init(editorView);

            // This subscription is paired with the unsubscribe in Dispose.
            documentResourceManager.FileChanged += OnFileChanged;
        }

        protected override void JustHandleEditAction(EditAction action)
        {
            // While the web editor is active, edit actions are not passed on to the base handler.
            if (editorView.IsWebEditorActive)
            {
                return;
            }
            base.JustHandleEditAction(action);
        }

        private void OnFileChanged(IDocument document)
        {
            // FileChanged is raised for any document, so only changes to this action are acted on.
            if (!javaScriptAction.Equals(document))
            {
                return;
            }
            
            // Reloading replaces any unsaved in-memory edits with the file's text.
            editorContentJavaScriptFileManager.OverwriteFromFile();
        }

        public override void Save()
        {
            // The base document is saved first. After that, the in-memory code is written to the
            // action's absolute file path.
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
            
            // Removing the handler stops the resource manager from calling back into a disposed
            // editor.
            documentResourceManager.FileChanged -= OnFileChanged;
        }
    }
}
