/*
 * Runs a background job that resolves the project's module dependencies into jars and records the
 * outcome as a SyncStatus on the dependency manager. The request-queue property triggers the
 * activity: each trigger dequeues one request, and IsSyncNeeded decides whether to run. During a
 * run the status moves to InProgress and then to Succeeded or Failed. Both final states carry the
 * dependency list that was used, so later checks can compare it with the current list.
 */
namespace Zenranix.Modeler.Core.View.Jdm;

using Background.Engine.Pool.Jobs;
using Zenranix.Common;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Activities.Config;
using Zenranix.Modeler.Core.Jdm;
using Zenranix.Modeler.Core.State;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Deployment.Jdm;
using Zenranix.Modeler.Jdm;
using Zenranix.Modeler.Utility;

[Service]
public class ResolveJarsActivity : Activity<ResolveJarsArguments>
{
    private readonly IProjectManager projectManager;
    private readonly IJarDependencyManager jarDependencyManager;
    private readonly IJarResolver jarResolver;
    private readonly IVersionControlManager versionControlManager;

    public ResolveJarsActivity(IProjectManager projectManager, IRootContext context, IJarDependencyManager jarDependencyManager, IJarResolver jarResolver, IVersionControlManager versionControlManager) : base(context)
    {
        this.projectManager = projectManager;
        this.jarDependencyManager = jarDependencyManager;
        this.jarResolver = jarResolver;
        this.versionControlManager = versionControlManager;
    }

    public override string Title => "Resolve Project Dependencies";
    public override string Description => "Resolves project dependencies";
    public override string ContextSlug => "resolve-dependencies";

    protected override Task Execute(ResolveJarsArguments arguments, IJobExecutionContext context)
    {
        var project = projectManager.Project;
        var dependencies = project.ModuleDependencies();

        try {
            // InProgress is built from the previous status, so that status is still passed along
            // while resolution runs.
            jarDependencyManager.Status = new SyncStatus.InProgress(jarDependencyManager.Status);

            var result = jarResolver.ResolveDependencies(dependencies);
            if (result.IsError) {
                // The failed dependency list is kept, so a later request that is not Required
                // reruns only if that list has changed.
                jarDependencyManager.Status = new SyncStatus.Failed(result.ErrorValue, dependencies);
                context.SetFailure(result.ErrorValue.Message);
            }
            else {
                // resolve the conflict that we added to ensure the sync happened
                if (versionControlManager.GetProjectVersioningInfo(project.FilePath).IsVersionedAndSupported(versionControlManager)) {
                    versionControlManager.GetOperation<IMarkConflictAsResolvedOperation>(project.ProjectDir).Execute(project.ProjectDir, "vendorlib");
                }

                jarDependencyManager.Status = new SyncStatus.Succeeded(dependencies);
            }

            return Task.CompletedTask;
        }
        catch (Exception e) {
            // Unexpected exceptions are recorded as Failed with the full exception text and then
            // rethrown, so the job also fails.
            jarDependencyManager.Status = new SyncStatus.Failed(new DependencySynchronizationException($"Unknown dependency synchronization error: {e.Message}", e.ToString()), dependencies);
            throw;
        }
    }

    protected override void Configure(IActivityConfigurationBuilder<ResolveJarsArguments> config) =>
        config.TriggeredByProperty<RequestQueue>("project.jdm.request-queue"
                , (requestQueue, _) => IsSyncNeeded(requestQueue.Dequeue(), requestQueue.Status)
                , (_, _) => new ResolveJarsArguments()
                , _ => "Dependency sync required");

    internal bool IsSyncNeeded(Zenranix.Modeler.Utility.Option<SyncRequestType> request, SyncStatus status)
    {
        // Example: if the status is Succeeded for [a, b] and the request is not Required, a sync
        // runs only if the project now lists other dependencies. The same dependencies in a
        // different order also count as a change, because SequenceEqual compares by position. A
        // Disabled status or a request with no value never syncs.
        return status != SyncStatus.Disabled
            && request.HasValue
            && (request.Value is SyncRequestType.Required
                || status == SyncStatus.NotRun
                || (status is SyncStatus.Failed failed && DependenciesChanged(failed.FailedDependencies))
                || (status is SyncStatus.Succeeded succeeded && DependenciesChanged(succeeded.SyncedDependencies)));
    }

    private bool DependenciesChanged(IList<string> previousDependencies) =>
        !previousDependencies.SequenceEqual(projectManager.Project.ModuleDependencies());
}

public class ResolveJarsArguments : ActivityArguments
{
}
