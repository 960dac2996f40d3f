/*
 * Polls the repository's rebase state once a second while a rebase is running and publishes it to
 * the root context. The job is disabled unless RebaseAvailable is true and the
 * version-control.rebase.running property is set. Each run asks IGitUpdateRebaseStateAction for
 * the current state. It stores that state under version-control.rebase.status only when nothing is
 * stored yet or HasChanged reports a difference, so listeners see an update only on a real change.
 */
using System;
using System.Threading.Tasks;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Activities.Config;
using Zenranix.Modeler.Core.Background.Activities.Config.Rules;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.Core.State;
using Zenranix.Modeler.VersionControl.Git.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Git.Activities.Rebase;

[Service]
internal class GitRebaseStatusActivity : Activity<GitRebaseStatusActivityArguments>
{
    /// <summary>
    /// Seconds between polls, passed through TimeSpan.FromSeconds in Configure.
    /// </summary>
    private const int INTERVAL = 1;
    private readonly IGitUpdateRebaseStateAction gitUpdateRebaseStateAction;

    public override string Title => "Git Get Rebase Status";
    public override string Description => "Gets rebase status from the Git repository";
    public override string ContextSlug => "git-rebase-status";

    public override bool Disabled =>
        !RebaseAvailable.IsTrue ||
        !rootContext.GetOrDefault<bool>("version-control.rebase.running");

    public GitRebaseStatusActivity(
        IRootContext rootContext,
        IGitUpdateRebaseStateAction gitUpdateRebaseStateAction
    ) : base(rootContext)
    {
        this.gitUpdateRebaseStateAction = gitUpdateRebaseStateAction;
        // Calls Reconfigure when the rebase running flag turns false; changes to other properties,
        // and the flag turning true, are ignored here.
        this.rootContext.PropertyChanged += selector =>
        {
            if (selector.Path != "version-control.rebase.running")
            {
                return;
            }

            var rebaseInProgress = rootContext.GetOrDefault<bool>(selector);
            if (!rebaseInProgress)
            {
                Reconfigure();
            }
        };
    }

    protected override Task Execute(GitRebaseStatusActivityArguments arguments, IJobExecutionContext context)
    {
        var currentProject = rootContext.Get<Core.IProject>("project.instance");

        var rebaseState = this.gitUpdateRebaseStateAction.Execute(currentProject);

        // A missing stored state counts as changed, so the first run after startup always
        // publishes.
        var oldRebaseState = rootContext.GetOrDefault<Zenranix.Modeler.VersionControl.Api.Status.IRebaseState>("version-control.rebase.status");
        if (oldRebaseState == null || oldRebaseState.HasChanged(rebaseState))
        {
            rootContext.Set("version-control.rebase.status", rebaseState);
        }

        return Task.CompletedTask;
    }

    protected override void Configure(IActivityConfigurationBuilder<GitRebaseStatusActivityArguments> config)
    {
        // One arguments instance is reused for the app-open run and for every recurrence, since it
        // carries no data.
        var activityArguments = new GitRebaseStatusActivityArguments();
        var interval = TimeSpan.FromSeconds(INTERVAL);
        config
            .RunSilently()
            .ForVersionControlAppsOnly()
            .ExecuteOnAppOpened(() => activityArguments)
            .MakeRecurrent(interval, () => activityArguments, JobTime.Start)
            .DisablePanicNotification();
    }
}
