/*
 * Gives microflow-type documents a shared view setup: each one opens in a tabbed editor that the
 * editor factory builds and a host wraps together with the conflict status bar factory, and the
 * provider is enabled only while the cross-platform flag is set.
 */
using Zenranix.Modeler.Core.View;
using Zenranix.Modeler.TabbedEditors;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
    abstract class MicroflowBaseViewProvider<TDocument> : DocumentViewProviderBase<TDocument>
        where TDocument : MicroflowBase
    {
        private readonly IMicroflowEditorFactory microflowEditorFactory;
        private readonly ICrossPlatformYesNo crossPlatformYesNo;
        private readonly IConflictStatusBarFactory conflictStatusBarFactory;

        public override bool HasModalEditor => false;

        /// <summary>
        /// The flag is read again on every access, so enablement follows its current value rather
        /// than a value captured at construction.
        /// </summary>
        public override bool IsEnabled => this.crossPlatformYesNo.IsCrossPlatform;

        protected MicroflowBaseViewProvider(IMicroflowEditorFactory microflowEditorFactory, ICrossPlatformYesNo crossPlatformYesNo, IConflictStatusBarFactory conflictStatusBarFactory)
        {
            this.microflowEditorFactory = microflowEditorFactory;
            this.crossPlatformYesNo = crossPlatformYesNo;
            this.conflictStatusBarFactory = conflictStatusBarFactory;
        }

        protected override ITabbedEditor CreateTabbedEditor(TDocument document)
        {
            // The cast requires the factory to return a MicroflowEditor; any other editor type
            // throws InvalidCastException here.
            var editor = (MicroflowEditor)this.microflowEditorFactory.Create(document);
            // Callers receive the host, not the MicroflowEditor itself.
            var hostedTabbedEditor = new HostedTabbedEditor(this.conflictStatusBarFactory, editor);

            return hostedTabbedEditor;
        }
    }
}
