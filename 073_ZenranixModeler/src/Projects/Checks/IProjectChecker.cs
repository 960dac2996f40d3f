/*
 * Checks a project under a cancellation token and returns the problems found.
 */
using System.Threading;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Projects.Checks;

public interface IProjectChecker
{
    IProblems Check(IProject project, CancellationToken cancellationToken);
    void OnProjectClosed();
}
