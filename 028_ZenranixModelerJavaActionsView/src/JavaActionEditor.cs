/*
 * Hosts the Java action editing form inside a tabbed editor. The editor passes the shared services
 * to its base, creates a JavaActionEditorForm, and hands it to Init. Later focus requests go
 * straight to that form. The form only fixes the Java-specific arguments of the general code
 * action form.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.TabbedEditors;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions.View
{
    public class JavaActionEditor : UIFrameworkTabbedEditor
    {
        /// <summary>
        /// Held so FocusElement can reach the same form that Init received.
        /// </summary>
        private readonly CodeActionEditorForm editorForm;

        public JavaActionEditor(
            JavaAction javaAction,
            IProjectManager projectManager,
            IStorageUI storageUI,
            IToolWindowManager toolWindowManager,
            IClipboard clipboard,
            IModelerSettingsManager modelerSettingsManager,
            IUIFrameworkControlFactory uiFrameworkControlFactory,
            IParameterTypeManager parameterTypeManager,
            IConflictStatusBarFactory conflictStatusBarFactory) : 
                base(javaAction, projectManager, storageUI, toolWindowManager, clipboard, modelerSettingsManager, uiFrameworkControlFactory, conflictStatusBarFactory)
        {
            // The form is built before Init because Init needs it as its argument.
            this.editorForm = new JavaActionEditorForm(javaAction, parameterTypeManager);
            Init(this.editorForm);
        }

        public override void FocusElement(FocusInfo focusInfo)
        {
            // Relies on the constructor having set editorForm, which it always does.
            this.editorForm.FocusElement(focusInfo);
        }
    }

    internal class JavaActionEditorForm : CodeActionEditorForm
    {
        /// <summary>
        /// Passes the action and parameter type manager through unchanged, with a type description
        /// of Microflow as the fixed third base argument.
        /// </summary>
        public JavaActionEditorForm(JavaAction javaAction, IParameterTypeManager parameterTypeManager) :
            base(javaAction, parameterTypeManager, Description.Type(typeof(Microflows.Microflow)))
        {
        }
    }
}
