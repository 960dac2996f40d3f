/*
 * Shows a code action in two tabs, Settings from CodeActionEditorForm and Code from an
 * InlineEditorForm, and keeps the code content in step with the model. The constructor subscribes
 * to the project's DocumentContentsChanged event. When this code action is among the changed
 * documents, the content file manager regenerates the content while keeping user code. Dispose
 * must be called to unsubscribe and to dispose the inline editor, and IsWebEditorActive needs
 * CollectControls to have run first.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.InlineEditor;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebServer;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.CodeActions
{
    public class CodeActionEditorView : DefaultControlSpec, IDisposable
    {
        private readonly CodeActionEditorForm settingsEditor;
        private readonly InlineEditorForm codeEditor;
        private readonly IProject project;
        private readonly ICodeAction codeAction;
        private readonly IEditorContentFileManager editorContentFileManager;
        private TabControlSpec tabControl;

        public CodeActionEditorView(ICodeAction codeAction, IParameterTypeManager parameterTypeManager, IModelerWebServer server, IEditorContentFileManager editorContentFileManager, string flowTypeName)
        {
            this.codeAction = codeAction;
            this.editorContentFileManager = editorContentFileManager;
            settingsEditor = new CodeActionEditorForm(codeAction, parameterTypeManager, flowTypeName);
            codeEditor = new InlineEditorForm(editorContentFileManager, server);
            project = codeAction.GetProject();
            // The project holds this handler until Dispose removes it, so the view keeps reacting
            // to changes until it is disposed.
            project.DocumentContentsChanged += RegenerateOnDocumentContentsChanged;
        }

        private void RegenerateOnDocumentContentsChanged(IEnumerable<IDocumentBase> documents, bool onlyVisualChanges, ChangeSource source)
        {
            // The event fires for any documents in the project; only changes to this code action
            // are handled.
            if (!documents.Contains(codeAction))
                return;

            // Runs whatever onlyVisualChanges and source say, as long as this code action is among
            // the changed documents.
            editorContentFileManager.UpdateContentFromModelRetainingUserCode();
        }

        /// <summary>
        /// Index 1 is the Code tab because it is the second page added in CollectControls;
        /// reordering the tabs changes this meaning, and before CollectControls tabControl is null
        /// and this throws.
        /// </summary>
        public bool IsWebEditorActive => tabControl.SelectedIndex == 1;

        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            tabControl = grp.AddTabControl();
            var formGroup = tabControl.AddTabPage("Settings");
            settingsEditor.CollectControls(formGroup,control);

            var webEditorGroup = tabControl.AddTabPage("Code");
            codeEditor.CollectControls(webEditorGroup,control);
        }

        /// <summary>
        /// Focus requests go only to the settings form; the Code tab is not involved.
        /// </summary>
        public void FocusElement(FocusInfo focusInfo)
        {
            settingsEditor.FocusElement(focusInfo);
        }

        /// <summary>
        /// Unsubscribes first so no regeneration can start on an editor that is being disposed.
        /// </summary>
        public void Dispose()
        {
            project.DocumentContentsChanged -= RegenerateOnDocumentContentsChanged;
            codeEditor.Dispose();
        }
    }
}
