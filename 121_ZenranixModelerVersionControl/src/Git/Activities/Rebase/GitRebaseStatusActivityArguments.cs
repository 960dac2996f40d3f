/*
 * Carries no data; rebase status runs need only a trigger.
 */
using Zenranix.Modeler.Core.Background.Activities;

namespace Zenranix.Modeler.VersionControl.Git.Activities.Rebase;

internal class GitRebaseStatusActivityArguments : ActivityArguments
{ }
