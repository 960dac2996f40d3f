/*
 * Gives form-type documents an editor view. Each concrete provider passes in three services, and
 * the provider reports itself enabled only when the cross-platform check says yes. It builds a tab
 * by asking the form editor factory for an editor and wrapping it in a hosted tab that also gets
 * the conflict status bar factory.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.TabbedEditors;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;

namespace Zenranix.Modeler.WebUI.Forms.Documents
{
    abstract class FormBaseViewProvider<TDocument> : DocumentViewProviderBase<TDocument> where TDocument : FormBase
    {
        private readonly IFormEditorFactory formEditorFactory;
        private readonly ICrossPlatformYesNo crossPlatformYesNo;
        private readonly IConflictStatusBarFactory conflictStatusBarFactory;

        protected FormBaseViewProvider(
            IFormEditorFactory formEditorFactory,
            ICrossPlatformYesNo crossPlatformYesNo,
            IConflictStatusBarFactory conflictStatusBarFactory
        )
        {
            this.formEditorFactory = formEditorFactory;
            this.crossPlatformYesNo = crossPlatformYesNo;
            this.conflictStatusBarFactory = conflictStatusBarFactory;
        }

        /// <summary>
        /// Always false, so this provider never reports a modal editor.
        /// </summary>
        public override bool HasModalEditor
        {
            get { return false; }
        }


        public override bool IsEnabled
        {
            // Read on every access, so the result tracks the service's current value.
            get { return crossPlatformYesNo.IsCrossPlatform; }
        }

        protected override ITabbedEditor CreateTabbedEditor(TDocument document)
        {
            var tabbedEditor = formEditorFactory.Create(document);

            return new HostedTabbedEditor(conflictStatusBarFactory, tabbedEditor);
        }
    }
}
