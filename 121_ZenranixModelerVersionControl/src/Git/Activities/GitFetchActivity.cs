using System;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Activities.Config;
using Zenranix.Modeler.Core.Background.Activities.Config.Rules;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.Core.State;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Actions;

namespace Zenranix.Modeler.VersionControl.Git.Activities;

/// <summary>
/// The background fetch of the open app's Git repository (a fetch with isAutoFetch set), every
/// AutoGitFetchInterval minutes while EnableAutoGitFetch is on. It never runs alongside the storage
/// optimization (which names it as mutually exclusive) or while a commit, push, checkout, rebase or
/// merge property is set.
/// </summary>
[Service]
internal class GitFetchActivity : Activity<GitFetchActivityArguments>
{
    private readonly IModelerSettingsManager settingsManager;
    private readonly IGitFetchAction gitFetchAction;
    private readonly ILogger logger;

    public override string Title => "Git Fetch";
    public override string Description => "Fetches the remote changes of the Git repository";
    public override string ContextSlug => "git-fetch";

    public override bool Disabled => this.ProjectIsNotOpened()
        || !this.settingsManager.Settings.EnableAutoGitFetch;

    public GitFetchActivity(IRootContext rootContext,
        IModelerSettingsManager settingsManager,
        IGitFetchAction gitFetchAction,
        ILogManager logManager) : base(rootContext)
    {
        this.settingsManager = settingsManager;
        this.gitFetchAction = gitFetchAction;
        this.logger = logManager.GetCurrentClassLogger();
        // A changed interval or switch takes effect with the next configuration.
        settingsManager.SettingsSaved += this.Reconfigure;
    }

    private bool ProjectIsNotOpened()
    {
        return !this.rootContext.PropertyExists("project.instance");
    }

    protected override Task Execute(GitFetchActivityArguments arguments, IJobExecutionContext context)
    {
        var currentProject = this.rootContext.Get<Core.IProject>("project.instance");

        this.logger.Info("Git background fetch started");

        this.gitFetchAction.Execute(currentProject.ProjectDir, isAutoFetch: true).IsError(out var err).ThenThrow(
            () => new InvalidOperationException($"{err.ErrorMessage}, {err.ErrorDetails}"));

        this.logger.Info("Git background fetch finished");

        return Task.CompletedTask;
    }

    protected override void Configure(IActivityConfigurationBuilder<GitFetchActivityArguments> config)
    {
        var activityArguments = new GitFetchActivityArguments();
        // The interval is counted from the end of the previous fetch; at least one minute.
        var interval = TimeSpan.FromMinutes(Math.Max(1, this.settingsManager.Settings.AutoGitFetchInterval));
        config
            .RunSilently()
            .ForVersionControlAppsOnly()
            .MutualExclusiveTo<GitStorageOptimizationActivity>()
            .MakeRecurrent(interval, () => activityArguments, JobTime.Finish)
            .BlockOnProperty("version-control.commit.running", "Commit process")
            .BlockOnProperty("version-control.push.running", "Push process")
            .BlockOnProperty("version-control.checkout.running", "Checkout process")
            .BlockOnProperty("version-control.rebase.running", "Rebase process")
            .BlockOnProperty("version-control.merge.running", "Merge process");
    }
}
