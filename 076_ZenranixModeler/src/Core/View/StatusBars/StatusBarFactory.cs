/*
 * Service that builds a status bar together with a new view model. The view model is wired to the
 * injected window, project, settings, cancellation and version control services. Each Create call
 * returns a new StatusBar with its own StatusBarViewModel, and that view model subscribes to those
 * services' events in its constructor.
 */
using Zenranix.Modeler.Common.ObleVio.BestPracticeBot;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.StatusBars
{
    [Service]
    class StatusBarFactory : IStatusBarFactory
    {
        private readonly IMainWindowManager mainWindowManager;
        private readonly IProjectManager projectManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IBestPracticeBotCancellationNotifier bestPracticeBotCancellationNotifier;
        private readonly IVersionControlViewModel versionControlViewModel;

        public StatusBarFactory(
            IMainWindowManager mainWindowManager,
            IProjectManager projectManager,
            IModelerSettingsManager modelerSettingsManager,
            IBestPracticeBotCancellationNotifier bestPracticeBotCancellationNotifier,
            IApplicationManager applicationManager,
            IVersionControlViewModel versionControlViewModel
        )
        {
            this.mainWindowManager = mainWindowManager;
            this.projectManager = projectManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.bestPracticeBotCancellationNotifier = bestPracticeBotCancellationNotifier;
            this.versionControlViewModel = versionControlViewModel;
        }

        /// <summary>
        /// Every bar created here receives the same injected version control view model instance.
        /// </summary>
        public StatusBar Create() => new(new StatusBarViewModel(mainWindowManager, projectManager, modelerSettingsManager, bestPracticeBotCancellationNotifier, versionControlViewModel));
    }
}
