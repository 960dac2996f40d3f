/*
 * Holds the project directory that an optimization run passes to the Git optimize command and to
 * the commit counter reset.
 */
using Zenranix.Modeler.Core.Background.Activities;

namespace Zenranix.Modeler.VersionControl.Git.Activities;

public class GitStorageOptimizationActivityArguments : ActivityArguments
{
    public string ProjectDir { get; }

    public GitStorageOptimizationActivityArguments(string projectDir)
    {
        this.ProjectDir = projectDir;
    }
}
