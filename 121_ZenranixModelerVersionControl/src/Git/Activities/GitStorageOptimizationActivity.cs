/*
 * Runs the Git command-line optimize step on an open project, either manually or automatically
 * once enough commits have built up. A CommitCounterChangedEvent starts a job only when TryReset
 * on the commit counter reports Reset, and that call is also what resets the counter for automatic
 * runs. Manual runs reset the counter after a successful optimize. Each run opens an analytics
 * scope that records success, the CLI error or the exception. The activity stays off while no CLI
 * client exists, no project is open or auto optimization is off, and it waits while a commit,
 * push, checkout, rebase or merge runs.
 */
using Zenranix.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Abstract;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope.Enums;
using Zenranix.Modeler.VersionControl.Services.CommitCounter;

namespace Zenranix.Modeler.VersionControl.Git.Activities;

using System;
using System.Threading.Tasks;
using Core.Background.Activities;
using Core.Background.Activities.Config;
using Core.Background.Activities.Config.Rules;
using Core.Background.Engine.Pool.Jobs;
using Core.State;
using Utility;
using Utility.Logging;


[Service]
public class GitStorageOptimizationActivity : Activity<GitStorageOptimizationActivityArguments>
{
    private readonly IModelerSettingsManager settingsManager;
    private readonly ILogger logger;
    private readonly IGitCommandLineClientFactory commandLineClientFactory;
    private readonly IGitVersionControlAnalyticsScopeFactory analyticScopeFactory;
    private readonly IGitCommitCounterService commitCounterService;
    /// <summary>
    /// Created once in the constructor and never replaced; null when the factory could not create a
    /// client, which keeps Disabled true for the life of this instance.
    /// </summary>
    private readonly IGitCommandLineClient commandLineClient;

    public override string Title => "Git Repository Optimization";
    public override string Description => "Performs some Git repository optimizations";
    public override string ContextSlug => "git-optimization";

    /// <summary>
    /// Evaluated on each read, so opening or closing a project or toggling the auto optimization
    /// setting changes it without rebuilding the activity.
    /// </summary>
    public override bool Disabled => this.commandLineClient is null
        || this.ProjectIsNotOpened()
        || !this.settingsManager.Settings.EnableAutoGitOptimization;

    public GitStorageOptimizationActivity(IRootContext rootContext,
        IModelerSettingsManager settingsManager,
        IGitCommandLineClientFactory commandLineClientFactory,
        IGitVersionControlAnalyticsScopeFactory analyticScopeFactory,
        IGitCommitCounterService commitCounterService,
        ILogManager logManager) : base(rootContext)
    {
        this.settingsManager = settingsManager;
        this.commandLineClientFactory = commandLineClientFactory;
        this.analyticScopeFactory = analyticScopeFactory;
        this.commitCounterService = commitCounterService;
        this.logger = logManager.GetCurrentClassLogger();
        // Reconfigure is hooked to every settings save.
        settingsManager.SettingsSaved += this.Reconfigure;
        this.commandLineClient = this.TryGetCliClient();
    }

    private bool ProjectIsNotOpened()
    {
        return !this.rootContext.PropertyExists("project.instance");
    }

    private IGitCommandLineClient TryGetCliClient()
    {
        return this.commandLineClientFactory.TryCreate().IsOk(out var client)
            ? client
            : null;
    }

    protected override Task Execute(GitStorageOptimizationActivityArguments arguments, IJobExecutionContext context)
    {
        // The trigger mode tag comes from the job context: automatic jobs are recorded as
        // Automatic, all others as Manual.
        var operationScope = this.analyticScopeFactory
            .OpenOptimizeStorageOperationScope(context.IsAutomaticJob ? GitTriggeredMode.Automatic : GitTriggeredMode.Manual);
        try
        {
            this.logger.Info("Git repository optimization process started");

            var evaluation = this.commandLineClient.Optimize(arguments.ProjectDir);
            // On an Optimize error the scope first records the error. The thrown
            // InvalidOperationException is then caught below, recorded as a failure and rethrown,
            // so a CLI error reaches the scope twice.
            evaluation.IsError(out var err).ThenThrow(() =>
            {
                operationScope.AcceptError(err);
                return new InvalidOperationException($"{err.ErrorMessage}, {err.ErrorDetails}");
            });

            operationScope.AcceptSuccess();

            // Automatic runs already reset the counter through TryReset in the trigger, so only
            // manual runs reset it here, and only after success.
            if (context.IsManualJob)
            {
                commitCounterService.Reset(arguments.ProjectDir);
            }

            this.logger.Info("Git repository optimization process finished");
        }
        catch (Exception ex)
        {
            operationScope.AcceptFailure(ex);
            throw;
        }

        return Task.CompletedTask;
    }

    protected override void Configure(IActivityConfigurationBuilder<GitStorageOptimizationActivityArguments> config)
    {
        // Never runs at the same time as GitFetchActivity. Each BlockOnProperty holds the job
        // while the named version-control flag is set, and its label is shown as the reason.
        config.ForVersionControlAppsOnly()
            .MutualExclusiveTo<GitFetchActivity>()
            .TriggeredBy<CommitCounterChangedEvent>(
                (evt, _) => this.commitCounterService.TryReset(evt.ProjectDir) == CommitCounterResetResult.Reset,
                evt => new GitStorageOptimizationActivityArguments(evt.ProjectDir),
                GetWaitingDescription
            )
            .BlockOnProperty("version-control.commit.running", "Commit process")
            .BlockOnProperty("version-control.push.running", "Push process")
            .BlockOnProperty("version-control.checkout.running", "Checkout process")
            .BlockOnProperty("version-control.rebase.running", "Rebase process")
            .BlockOnProperty("version-control.merge.running", "Merge process");
    }

    /// <summary>
    /// Builds the waiting text as the configured threshold minus the commits counted since the last
    /// optimization. A threshold of 50 with 12 counted gives "38 more commit(s)", and a null event
    /// shows the full threshold.
    /// </summary>
    private string GetWaitingDescription([CanBeNull] CommitCounterChangedEvent evt)
    {
        var optimizeAfterXCommits = settingsManager.Settings.NumberOfCommitsForGitOptimization;
        if (evt != null)
        {
            var commitsSinceLastOptimization = this.commitCounterService.GetCommitsSinceLastOptimization(evt.ProjectDir);
            optimizeAfterXCommits = optimizeAfterXCommits - commitsSinceLastOptimization;
        }

        return $"{optimizeAfterXCommits} more commit(s)";
    }
}
