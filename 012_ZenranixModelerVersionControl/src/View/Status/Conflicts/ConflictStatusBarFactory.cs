/*
 * Builds the conflict status bar for a document as either an Eto control or a Windows Forms
 * control. Both methods use the same gate. Both wrap a new view model around a new
 * ConflictStateListener built from the status cache manager, the conflict resolution manager and
 * that document. They differ only in the control type they return. Each call creates fresh
 * objects, so every caller gets its own bar.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.VersionControl.Status.Conflicts;

namespace Zenranix.Modeler.VersionControl.View.Status.Conflicts
{
    [Service]
    internal class ConflictStatusBarFactory : IConflictStatusBarFactory, IConflictStatusBarControlFactory
    {
        private readonly IStatusCacheManager statusCacheManager;
        private readonly IConflictResolutionManager conflictResolutionManager;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IHelpPageOpener helpPageOpener;

        public ConflictStatusBarFactory(
            IStatusCacheManager statusCacheManager,
            IConflictResolutionManager conflictResolutionManager,
            IGuiThreadExecutor guiThreadExecutor,
            IModelerSettingsManager modelerSettingsManager,
            IHelpPageOpener helpPageOpener)
        {
            this.statusCacheManager = statusCacheManager;
            this.conflictResolutionManager = conflictResolutionManager;
            this.guiThreadExecutor = guiThreadExecutor;
            this.modelerSettingsManager = modelerSettingsManager;
            this.helpPageOpener = helpPageOpener;
        }

        public Option<Eto.Forms.Control> CreateStatusBar(IDocument document)
        {
            // No bar is offered unless fine-grained conflict resolution is enabled and the status
            // cache already holds a value; for example, with the setting on but no cache value,
            // the result is None.
            if (!modelerSettingsManager.Settings.EnableFineGrainedConflictResolution || !statusCacheManager.Cache.HasValue)
            {
                return Option.None;
            }
            var viewModel = new ConflictStatusBarViewModel(
                new ConflictStateListener(
                    statusCacheManager, conflictResolutionManager, document),
                helpPageOpener);
            // The control converts implicitly into a present option; only the Eto bar receives the
            // GUI thread executor.
            return new ConflictStatusBar(guiThreadExecutor, viewModel);
        }

        public Option<System.Windows.Forms.Control> CreateStatusBarControl(IDocument document)
        {
            if (!modelerSettingsManager.Settings.EnableFineGrainedConflictResolution || !statusCacheManager.Cache.HasValue)
            {
                return Option.None;
            }
            var viewModel = new ConflictStatusBarViewModel(
                new ConflictStateListener(
                    statusCacheManager, conflictResolutionManager, document),
                helpPageOpener);
            // This control takes ownership of the view model and disposes it along with itself.
            return new ConflictStatusBarControl(viewModel);
        }
    }
}
