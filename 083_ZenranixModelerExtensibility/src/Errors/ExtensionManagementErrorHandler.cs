/*
 * Collects extension load issues per lifecycle and reports each collection as one batch, while
 * single errors go straight to the error renderer. Callers record issues with TrackLoadIssue, then
 * call HandleLoadIssues for that lifecycle. HandleLoadIssues marks each failed extension in the
 * status handler, clears the list and renders one aggregate error. When a project closes, the two
 * app-level lists are emptied, but IDE-level issues are kept.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Extensibility.ExtensionDescriptions;
using Zenranix.Modeler.Extensibility.Status;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extensibility.Errors
{
    [Service]
    internal sealed class ExtensionManagementErrorHandler : IExtensionManagementErrorHandler
    {
        private readonly Dictionary<ExtensionLifecycle, List<ExtensionLoadIssue>> loadErrorsPerLifecycle;
        private readonly IExtensionStatusHandler extensionStatusHandler;
        private readonly IExtensionErrorRenderer errorRenderer;

        public ExtensionManagementErrorHandler(IExtensionStatusHandler extensionStatusHandler,
            IProjectManager projectManager,
            IExtensionErrorRenderer errorRenderer)
        {
            this.extensionStatusHandler = extensionStatusHandler;
            this.errorRenderer = errorRenderer;

            // Only these three lifecycles have lists, so passing any other value to TrackLoadIssue
            // or HandleLoadIssues throws KeyNotFoundException from the indexer.
            this.loadErrorsPerLifecycle = new Dictionary<ExtensionLifecycle, List<ExtensionLoadIssue>>
            {
                [ExtensionLifecycle.AppLevelFolder] = new List<ExtensionLoadIssue>(),
                [ExtensionLifecycle.AppLevelProtectedModule] = new List<ExtensionLoadIssue>(),
                [ExtensionLifecycle.IdeLevel] = new List<ExtensionLoadIssue>()
            };

            projectManager.ProjectClosed += (_, _) =>
            {
                loadErrorsPerLifecycle[ExtensionLifecycle.AppLevelFolder].Clear();
                loadErrorsPerLifecycle[ExtensionLifecycle.AppLevelProtectedModule].Clear();
            };
        }

        public void HandleError(IExtensionError extensionError)
        {
            errorRenderer.RenderError(extensionError);
        }

        public void TrackLoadIssue(ExtensionLifecycle extensionLifecycle, ExtensionLoadIssue issue)
        {
            loadErrorsPerLifecycle[extensionLifecycle].Add(issue);
        }

        public void HandleLoadIssues(ExtensionLifecycle extensionLifecycle, IProject project = null)
        {
            var issues = loadErrorsPerLifecycle[extensionLifecycle];
            if (issues.Count == 0)
            {
                return;
            }

            var err = new ExtensionAggregateLoadError(extensionLifecycle, issues);
            foreach (var i in issues)
            {
                extensionStatusHandler.SetFailedStatus(i.ExtensionDescription, i.Reason, project);
            }

            // Cleared so that the next HandleLoadIssues call for this lifecycle does not report
            // the same issues again.
            loadErrorsPerLifecycle[extensionLifecycle].Clear();

            errorRenderer.RenderError(err);
        }
    }
}
