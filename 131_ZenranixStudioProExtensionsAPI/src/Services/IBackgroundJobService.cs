namespace Zenranix.StudioPro.ExtensionsAPI.Services;

using Zenranix.StudioPro.ExtensionsAPI.BackgroundJobs;

/// <summary>
/// Runs a background job.
/// </summary>
public interface IBackgroundJobService
{
    /// <summary>
    /// Runs a new background job.
    /// </summary>
    /// <param name="job">The job.</param>
    bool Run(BackgroundJob job);
}
