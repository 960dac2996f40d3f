using Zenranix.Modeler.Core.Background.Activities;

namespace Zenranix.Modeler.VersionControl.Git.Activities;

/// <summary>
/// Carries no data; the project directory is read from the open project when the fetch runs.
/// </summary>
internal class GitFetchActivityArguments : ActivityArguments
{ }
