/*
 * Holds one analytics context for the currently open versioned app and opens analytics scopes
 * against it. The context is built when a project opens, from the root context's "version-control"
 * property bag, or explicitly through PrepareContext, and it is cleared when the project closes.
 * Open requires a context, lets the caller's factory create the scope, pushes its correlation ID
 * onto the context and then opens it. Repository size is the total byte length of files in the
 * checkout, leaving out folders whose name contains ".git".
 */
using System;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core.State;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.AnalyticsEvents;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Abstract;

namespace Zenranix.Modeler.VersionControl.Git
{
    public abstract class VersionControlAnalyticScopeFactory : IVersionControlAnalyticScopeFactory
    {
        protected readonly IAnalyticsEventManager eventManager;
        protected readonly IRootContext rootContext;
        /// <summary>
        /// Null until a project opens with version-control state or PrepareContext runs, and again
        /// after a project closes; Open refuses to run while it is null.
        /// </summary>
        private VersionControlAnalyticScopeContext? context;

        protected VersionControlAnalyticScopeFactory(IAnalyticsEventManager eventManager, IRootContext rootContext)
        {
            this.eventManager = eventManager;
            this.rootContext = rootContext;

            rootContext.ProjectOpened += OnProjectOpened;
            rootContext.ProjectClosed += OnProjectClosed;
        }

        public abstract IVersionControlAnalyticsScope OpenUpdateOperationScope();

        private void OnProjectOpened(Core.IProject project)
        {
            var vcState = rootContext.GetPropertyBag("version-control", PropertyMissingAction.None);
            // Without that property bag the project is not treated as versioned and the current
            // context is left untouched.
            if (vcState is null)
            {
                return;
            }

            var system = vcState.Get<IVersionControlSystem>("system");
            var branch = vcState.Get<ILocalGitBranch>("branch");

            var repositorySize = CalculateRepositorySize(project.ProjectDir);
            // The computed size is also stored in the property bag so other readers of the bag can
            // use it.
            vcState.Set("repository-size", repositorySize);

            BuildContext(system, repositorySize, branch.IsMainBranch);
        }

        private void OnProjectClosed(Core.IProject project)
        {
            context = null;
        }

        private void BuildContext(IVersionControlSystem versionControlSystem, long repositorySize, bool isMainLine) 
            => context = new VersionControlAnalyticScopeContext(
                    versionControlSystem.Type, 
                    repositorySize, 
                    isMainLine
                );
        
        public void PrepareContext(IVersionControlSystem versionControlSystem, string checkoutDirectory, IGitBranch branch)
        {
            // Reduces the branch to whether it is the main branch, the only branch detail the
            // context keeps.
            PrepareContext(versionControlSystem, checkoutDirectory, branch.IsMainBranch);
        }
        
        public void PrepareContext(IVersionControlSystem versionControlSystem, string checkoutDirectory, bool isMainLine)
        {
            var repositorySize = CalculateRepositorySize(checkoutDirectory);
            BuildContext(versionControlSystem, repositorySize, isMainLine);
        }

        public TScope Open<TScope>(Func<VersionControlAnalyticScopeContext, TScope> factory) where TScope : VersionControlAnalyticsScope
        {
            Zenranix.Modeler.Utility.Validate.Precondition(context != null, "Unable to open an analytic scope for a non-versioned app");
            
            var scope = factory(context);
            
            // The scope's correlation ID is pushed onto the shared context before the scope itself
            // is opened.
            context.PushScopeId(scope.CorrelationId);
            
            scope.Open();
            return scope;
        }

        private static long CalculateRepositorySize(string path)
        {
            // Recursive sum: for files of 10 and 20 bytes plus a "src" folder holding 5 bytes, the
            // result is 35; any subfolder whose name contains ".git", such as ".github", is
            // skipped with all its contents.
            long CalculateDirectorySize(DirectoryInfo directory) => directory.GetFiles()
                .Sum(file => file.Length)
                + directory.GetDirectories()
                    .Where(dir => !dir.Name.Contains(".git")) // don't count .git folder
                    .Sum(CalculateDirectorySize);
            
            var directoryInfo = new DirectoryInfo(path);
            // A missing directory counts as size 0 rather than throwing.
            return directoryInfo.Exists ? CalculateDirectorySize(directoryInfo) : 0;
        }
    }
}
