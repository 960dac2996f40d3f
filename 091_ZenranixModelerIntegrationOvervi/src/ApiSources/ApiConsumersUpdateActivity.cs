/*
 * Background activity that periodically refreshes consumed Integration documents by handing the
 * current project to IApiUpdater. It tracks the open project from the root context. It runs once
 * when the app opens and then again on a fixed interval. When nobody is signed in yet, it
 * postpones the work until sign-in. The interval comes from a hidden command-line option, read
 * once in the constructor.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Activities.Config;
using Zenranix.Modeler.Core.Background.Activities.Config.Rules;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.Core.State;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.UserManagement;

namespace Zenranix.Modeler.IntegrationOverview.ApiSources;

[Service]
public class ApiConsumersUpdateActivity : Activity<ApiConsumersUpdateArguments>
{
    private const int DEFAULT_INTERVAL_MINUTES = 1440; // 1 Day
    private const int MINIMUM_INTERVAL_SECONDS = 30;
    private IProject? project;

    private readonly IApiUpdater updater;
    private readonly ISignInManager signInManager;
    private readonly TimeSpan refreshInterval;

    public override string Title => "Update API consumers";
    public override string Description => "Fetches updates for consumed Integration documents from their respective API source(s).";
    public override string ContextSlug => "integration-pane-update-apis";
    public override bool Disabled => project == null;

    public ApiConsumersUpdateActivity(
        IRootContext rootContext,
        IApiUpdater updater,
        IOptionProvider optionProvider,
        ISignInManager signInManager)
        : base(rootContext)
    {
        this.updater = updater;
        this.signInManager = signInManager;

        // Picks up a project that is already open. The ProjectOpened handler replaces it later,
        // which also turns Disabled off.
        rootContext.TryGet("project.instance", out project);
        rootContext.ProjectOpened += p => project = p;

        refreshInterval = GetRefreshInterval(optionProvider);
    }

    protected override Task Execute(ApiConsumersUpdateArguments arguments, IJobExecutionContext context)
    {
        if (signInManager.IsUserSignedIn)
        {
            return updater.RaiseApiUpdates(project!, context);
        }

        // When signed out, the returned task completes at once, so the job finishes before any
        // update runs. The update starts from the UserSignedIn event with this job's context, and
        // its task is not awaited.
        signInManager.UserSignedIn += () => { updater.RaiseApiUpdates(project!, context); };

        return Task.CompletedTask;
    }

    protected override void Configure(IActivityConfigurationBuilder<ApiConsumersUpdateArguments> config)
    {
        var options = new ApiConsumersUpdateArguments();

        config
            .RunSilently()
            .ExecuteOnAppOpened(() => options)
            .MakeRecurrent(refreshInterval, () => options, JobTime.Finish);
    }

    /// <summary>
    /// Values below MINIMUM_INTERVAL_SECONDS are rejected; unspecified or unparsable values fall back to DEFAULT_INTERVAL_MINUTES.
    /// </summary>
    private static TimeSpan GetRefreshInterval(IOptionProvider optionProvider)
    {
        // The option is in seconds: "45" gives 45 s, "10" throws NotSupportedException out of the
        // constructor, and "abc" or no option gives 1440 minutes (one day).
        return optionProvider.Options.IsOptionSpecified<ApiSourceRefreshInterval>() &&
               int.TryParse(optionProvider.Options.GetOptionValue<ApiSourceRefreshInterval>(), out var interval)
            ? interval >= MINIMUM_INTERVAL_SECONDS
                ? TimeSpan.FromSeconds(interval)
                : throw new NotSupportedException($"Refresh interval cannot be smaller than {MINIMUM_INTERVAL_SECONDS} seconds.")
            : TimeSpan.FromMinutes(DEFAULT_INTERVAL_MINUTES);
    }
}

public class ApiConsumersUpdateArguments : ActivityArguments
{
}
