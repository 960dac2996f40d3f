/*
 * Provides the tabbed editor and the form for the system text collection. The editor builds its
 * content from the system text grid spec. While it is open, it listens to the document's undo
 * manager and raises a structure-changed notification on the owning project after every committed
 * change. The constructor's subscription is removed when the editor closes, so a closed editor
 * stops reacting to commits.
 */
using Zenranix.Modeler.Core.View.Clipboard;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.FormRegistry;
using Zenranix.Modeler.Core.View.NotificationBar;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Core.View.Documents;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.Texts
{
    public class SystemTextCollectionEditor : UIFrameworkTabbedEditor
    {
        public override LocalizableString Title => "System Texts";

        public SystemTextCollectionEditor(SystemTextCollection systemTextCollection, IProjectManager projectManager, Operations.IStorageUI storageUI, IToolWindowManager toolWindowManager, IClipboard clipboard, IDialogs dialogs, IModelerSettingsManager modelerSettingsManager, IUIFrameworkControlFactory uiFrameworkControlFactory, IEnumerable<INotificationBarFactory> notificationBarFactories)
            : base(systemTextCollection, projectManager, storageUI, toolWindowManager, clipboard, dialogs, modelerSettingsManager, uiFrameworkControlFactory, notificationBarFactories)
        {
            Init(new SystemTextCollectionControlSpec(systemTextCollection));
            Document.UndoManager.AfterCommit += UndoManager_OnAfterCommit;
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            Document!.UndoManager.AfterCommit -= UndoManager_OnAfterCommit;
        }

        /// <summary>
        /// The commit details are ignored and every commit triggers the same notification, with
        /// null passed as its argument.
        /// </summary>
        private void UndoManager_OnAfterCommit(AfterCommitEventArgs args)
        {
            Document!.GetProject().RaiseStructureChanged(null);
        }

        protected override bool AllowEditorContainerScrolling => false;
    }

    /// <summary>
    /// The attribute registers this class as the form for SystemTextCollection; it adds nothing to
    /// the empty base form.
    /// </summary>
    [Form(typeof(SystemTextCollection))]
    public class SystemTextCollectionForm : EmptyDocumentObjectForm<SystemTextCollection>
    {
        public SystemTextCollectionForm(SystemTextCollection element) : base(element) { }
    }
}
