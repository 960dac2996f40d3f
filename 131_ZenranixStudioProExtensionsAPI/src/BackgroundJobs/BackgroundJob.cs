using Zenranix.StudioPro.ExtensionsAPI.Localization;

namespace Zenranix.StudioPro.ExtensionsAPI.BackgroundJobs;

/// <summary>
/// A job that IBackgroundJobService runs with a progress dialog: its steps run one after the
/// other, and the job stops at the first step that returns false.
/// </summary>
public sealed class BackgroundJob
{
    private readonly List<BackgroundJobStep> steps = [];

    public BackgroundJob(LocalizableString title)
    {
        if (string.IsNullOrEmpty(title.LocalizedString))
            throw new ArgumentNullException(nameof(title));

        Title = title;
    }

    public LocalizableString Title { get; }

    public IReadOnlyList<BackgroundJobStep> Steps => steps;

    /// <summary>
    /// Adds a step and returns this job, so steps can be chained.
    /// </summary>
    /// <param name="title">The title shown while the step runs.</param>
    /// <param name="description">The text shown under the title.</param>
    /// <param name="action">The work; returns false when the job should stop.</param>
    public BackgroundJob AddStep(LocalizableString title, LocalizableString description, Func<bool> action)
    {
        steps.Add(new BackgroundJobStep(title, description, action ?? throw new ArgumentNullException(nameof(action))));
        return this;
    }
}

/// <summary>
/// One step of a background job.
/// </summary>
public sealed record BackgroundJobStep(LocalizableString Title, LocalizableString Description, Func<bool> Action);
