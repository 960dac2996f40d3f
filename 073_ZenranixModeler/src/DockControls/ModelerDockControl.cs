/*
 * Base class for dock panels that turns core, project manager and editor events into virtual hooks
 * with empty defaults. The constructor resolves the services only when ModelerCore is initialized.
 * Init stores the dock container and subscribes to the events, so it must run before SetDockTitle,
 * SetTabTitle or any hook can fire. When a project is opened, it also subscribes to that project's
 * DocumentContentsChanged, passes each changed IDocument to the hook, and unsubscribes when the
 * project closes.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.DockControls
{
    public abstract class ModelerDockControl : UserControl
    {
        private readonly IProjectManager projectManager;
        private readonly ITabbedEditorManager tabbedEditorManager;
    	private System.ComponentModel.IContainer components;

        /// <summary>
        /// If the core is not initialized, both service fields stay null, and Init would then fail
        /// when it subscribes to them.
        /// </summary>
        protected ModelerDockControl()
        {
            InitializeComponent();
            if (!ModelerCore.IsInitialized)
                return;

            projectManager = ServiceLocator.Resolve<IProjectManager>();
            tabbedEditorManager = ServiceLocator.Resolve<ITabbedEditorManager>();
        }

        /// <summary>
        /// Set only by Init, so it is null before Init runs.
        /// </summary>
        protected IDockControlContainer DockControlContainer { get; private set; }

        public void SetDockTitle(string title)
        {
            DockControlContainer.SetDockTitle(this, title);
        }

        public void SetTabTitle(string title)
        {
            DockControlContainer.SetDockTabText(this, title);
        }

        /// <summary>
        /// Subclasses that override this must call base.Init, otherwise they get no hooks and no
        /// container. None of these four subscriptions is removed in this class.
        /// </summary>
        public virtual void Init(IDockControlContainer container)
        {
            DockControlContainer = container;

            ModelerCore.Instance.ProjectChanged += OnProjectChanged;
            projectManager.ProjectStructureChanged += ProjectStructureChanged;
            projectManager.ProjectClosed += OnProjectClosed;
            tabbedEditorManager.ActiveEditorChanged += ActiveEditorChanged;
        }

        public void RaiseDockClosing(CancelEventArgs cancelEventArgs)
        {
            DockClosing(cancelEventArgs);
        }

        /// <summary>
        /// The project's document event is subscribed before ProjectOpened runs, so changes made
        /// during that hook are already reported.
        /// </summary>
        private void OnProjectChanged(IProject project)
        {
            project.DocumentContentsChanged += OnDocumentContentsChanged;
            ProjectOpened(project);
        }

        /// <summary>
        /// The unsubscribe always happens, but ProjectClosed is skipped when the whole modeler is
        /// closing.
        /// </summary>
        private void OnProjectClosed(IProject project, bool modelerIsClosing)
        {
            project.DocumentContentsChanged -= OnDocumentContentsChanged;
            if (!modelerIsClosing)
            {
                ProjectClosed(project);
            }
        }

        protected virtual void ProjectOpened(IProject project)
        {
        }

        protected virtual void ActiveEditorChanged(ITabbedEditor activeEditor)
        {
        }

        protected virtual void ProjectStructureChanged()
        {
        }

        /// <summary>
        /// The project reports the changed documents together; each is handed to
        /// DocumentContentsChanged.
        /// </summary>
        private void OnDocumentContentsChanged(System.Collections.Generic.IEnumerable<IDocumentBase> documents, bool onlyVisualChanges, Undo.ChangeSource source)
        {
            // Items that are not IDocument are skipped. Each remaining document gets its own hook
            // call with the same onlyVisualChanges flag, and the change source is not passed on.
            foreach (var document in System.Linq.Enumerable.OfType<IDocument>(documents))
                DocumentContentsChanged(document, onlyVisualChanges);
        }

        protected virtual void DocumentContentsChanged(IDocument document, bool onlyVisualChanges)
        {
        }

        protected virtual void ProjectClosed(IProject project)
        {
        }

        /// <summary>
        /// Reached only through RaiseDockClosing. An override can set Cancel on the arguments.
        /// </summary>
        protected virtual void DockClosing(CancelEventArgs eventArgs)
        {
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
