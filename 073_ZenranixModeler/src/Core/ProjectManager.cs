/*
 * Acts as the central event hub for the open project: Raise methods fire lifecycle, file and
 * rename events, and the manager relays document and structure events from the current project to
 * its own subscribers. The constructor hooks its own ProjectOpened and ProjectClosed handlers,
 * which attach to and detach from the project's events, so project events are relayed only between
 * those two raises. Structure changes run the postprocessor before ProjectStructureChanged and
 * AfterProjectStructureChanged fire; with a GUI they are marshalled to the GUI thread and
 * coalesced through structureChangedFlag, while headless mode raises them at once on the calling
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Core.Gui;
using IGuiThreadExecutor = Zenranix.Modeler.Core.Gui.IGuiThreadExecutor;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Core
{
    [Service]
    public sealed class ProjectManager : IProjectManager
    {
        public IProject Project { get; set; }
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly IApplicationRunModeProvider applicationRunModeProvider;
        private readonly IPostprocessor postprocessor;

        // Logging
        private readonly IProjectLogHelper projectLogHelper;

        /// <summary>
        /// Logger for ProjectManager.
        /// </summary>
        private readonly ILogger logger;

        public event EventHandler<ProjectCreatedEventArgs> ProjectCreated;
        public event Action<IProject, bool> ProjectOpened;
        public event Action<IProject, bool> ProjectClosing;
        public event Action<IProject, bool> ProjectClosed;
        public event Action BeforeProjectOpened;
        public event Action ProjectStructureChanged;
        public event Action AfterProjectStructureChanged;
        public event Action<DocumentAddedEventArgs> ProjectDocumentAdded;
        public event Action<ModuleAddedEventArgs> ProjectModuleAdded;
        public event Action<DocumentContentsChangedEventArgs> ProjectDocumentContentsChanged;
        public event Action<IdentifiableRenamedEventArgs> ProjectIdentifiableRenamed;
        public event EventHandler<ProjectFileChangedEventArgs> ProjectFileChanged;
        /// <summary>
        /// Set when an async structure-change raise is queued and cleared by whichever queued or
        /// sync raise runs first, so a burst of changes yields a single raise.
        /// </summary>
        private bool structureChangedFlag;

        public ProjectManager(IGuiThreadExecutor guiThreadExecutor, IApplicationRunModeProvider applicationRunModeProvider, IPostprocessor postprocessor, ILogManager logManager, IProjectLogHelper projectLogHelper)
        {
            this.guiThreadExecutor = guiThreadExecutor;
            this.applicationRunModeProvider = applicationRunModeProvider;
            this.postprocessor = postprocessor;
            this.projectLogHelper = projectLogHelper;

            // Logging
            logger = logManager.GetCurrentClassLogger();
            // Subscribed first, so these handlers run before any later subscriber of the same
            // events.
            ProjectOpened += OnProjectOpened;
            ProjectClosed += OnProjectClosed;
            this.projectLogHelper.StartLogging(this);
        }

        private void OnProjectOpened(IProject project, bool isNewProject)
        {
            ((IProjectInternal)project).StructureChanged += ProjectOnStructureChanged;
            project.DocumentContentsChanged += ProjectOnDocumentContentsChanged;
            project.DocumentAdded += ProjectOnDocumentAdded;
            project.ModuleAdded += ProjectOnModuleAdded;
        }

        private void OnProjectClosed(IProject project, bool modelerIsClosing)
        {
            ((IProjectInternal)project).StructureChanged -= ProjectOnStructureChanged;
            project.DocumentContentsChanged -= ProjectOnDocumentContentsChanged;
            project.DocumentAdded -= ProjectOnDocumentAdded;
            project.ModuleAdded -= ProjectOnModuleAdded;

            // Runs after the handlers are detached, so no new relayed change starts postprocessing
            // for the closed project.
            postprocessor.OnProjectClosed();
        }

        private void ProjectOnStructureChanged()
        {
            // Headless mode skips the GUI executor and raises at once on the calling thread.
            if (applicationRunModeProvider.IsHeadless())
            {
                DoRaiseStructureChanged();
                return;
            }

            structureChangedFlag = true;

            // Example: three structure changes before the GUI thread runs queue three actions; the
            // first clears the flag and raises, and the other two see false and return.
            guiThreadExecutor.ExecuteAsync(() =>
            {
                if (!structureChangedFlag)
                    return;
                structureChangedFlag = false;
                DoRaiseStructureChanged();
            });
        }

        /// <summary>
        /// Invoke after changing project structure.
        /// Use this method only when you are depending on project state update.
        /// </summary>
        public void RaiseProjectStructureChangedSync()
        {
            if (applicationRunModeProvider.IsHeadless())
            {
                DoRaiseStructureChanged();
                return;
            }

            // Execute rather than ExecuteAsync lets the caller see the postprocessed state on
            // return; clearing the flag makes any pending queued raise skip as redundant.
            guiThreadExecutor.Execute(() =>
            {
                structureChangedFlag = false;
                DoRaiseStructureChanged();
            });
        }

        private void DoRaiseStructureChanged()
        {
            LoggerUtil.Debug(logger, "[POSTPROCESS] Start: RaiseStructureChanged on UI thread");
            // Postprocessing runs before either event, so subscribers see the updated project.
            Postprocess();
            LoggerUtil.Debug(logger, "[POSTPROCESS] Done: RaiseStructureChanged on UI thread");

            ProjectStructureChanged?.Invoke();
            AfterProjectStructureChanged?.Invoke();
        }

        public void Postprocess()
        {
            postprocessor.PostprocessProject(Project);
        }

        private void ProjectOnDocumentContentsChanged(IEnumerable<IDocumentBase> documents, bool onlyVisualChanges, ChangeSource source)
        {
            documents = documents.ToList(); // Can't refer to the enumerator directly in the action below
            // The snapshot is taken on the calling thread; the project may be closed by the time
            // the queued action runs, hence the null check inside.
            guiThreadExecutor.ExecuteAsync(() =>
            {
                if (Project == null)
                    return;

                // Visual-only changes skip postprocessing, and only IDocument items are
                // postprocessed, but every document still gets its own event below.
                if (!onlyVisualChanges)
                {
                    var documentInterfaces = documents.OfType<IDocument>().ToList();
                    if (documentInterfaces.Any())
                        postprocessor.PostprocessProjectOptimized(Project, documentInterfaces);
                }

                foreach (var d in documents)
                    ProjectDocumentContentsChanged?.Invoke(new DocumentContentsChangedEventArgs(d, onlyVisualChanges, source));
            });
        }

        /// <summary>
        /// Relayed directly on the raising thread, unlike contents changes, which are queued to the
        /// GUI thread.
        /// </summary>
        private void ProjectOnDocumentAdded(IDocumentBase document, bool addedByUser, Option<DocumentCreatedAnalyticsEvent.Source> source)
        {
            ProjectDocumentAdded?.Invoke(new DocumentAddedEventArgs(document, addedByUser, source));
        }

        private void ProjectOnModuleAdded(IModule module)
        {
            ProjectModuleAdded?.Invoke(new ModuleAddedEventArgs(module));
        }

        public void RaiseProjectCreated(IProject project, Option<string> sprintrProjectID)
        {
            ProjectCreated?.Invoke(this, new ProjectCreatedEventArgs(project, sprintrProjectID));
        }

        public void RaiseBeforeProjectOpened()
        {
            BeforeProjectOpened?.Invoke();
        }

        public void RaiseProjectOpened(bool isNewProject)
        {
            // Fires with the current Project property, so Project must be set before this is
            // called.
            ProjectOpened?.Invoke(Project, isNewProject);
        }

        public void RaiseProjectClosing(IProject closedProject, bool applicationIsClosing)
        {
            ProjectClosing?.Invoke(closedProject, applicationIsClosing);
        }

        /// <summary>
        /// Let subscribers know we're done closing the project.
        /// </summary>
        public void RaiseProjectClosed(IProject closedProject, bool applicationIsClosing)
        {
            ProjectClosed?.Invoke(closedProject, applicationIsClosing);
        }

        public void RaiseProjectFileChanged(IProgressInfo info)
        {
            // Reports a change that carries progress info but no specific storage units.
            ProjectFileChanged?.Invoke(this, new ProjectFileChangedEventArgs(Option.From(info), Array.Empty<IStorageUnit>()));
        }

        public void RaiseProjectFileChanged<T>(IEnumerable<T> changedUnits, IProgressInfo info = null) where T : IStorageUnit
        {
            // A null info becomes Option.None; each unit is cast to IStorageUnit lazily by Cast.
            ProjectFileChanged?.Invoke(this, new ProjectFileChangedEventArgs(info == null
                    ? Option.None
                    : Option.From(info), changedUnits.Cast<IStorageUnit>()));
        }

        public void RaiseProjectFileChanged(IStorageUnit changedUnit)
        {
            // Wraps the single unit in a sequence and passes no progress info.
            RaiseProjectFileChanged(changedUnit.Singleton(), null);
        }

        public void RaiseProjectIdentifiableRenamed(IEnumerable<IdentifierRename> renamedIdentifiers, IEnumerable<IDocumentBase> affectedDocuments)
        {
            ProjectIdentifiableRenamed?.Invoke(new IdentifiableRenamedEventArgs(renamedIdentifiers, affectedDocuments));
        }
    }
}
