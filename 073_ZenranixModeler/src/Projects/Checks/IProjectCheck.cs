using System.Threading;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Checks;

[RegisterAll]
public interface IProjectCheck
{
    /// <summary>
    /// Which project checks are executed in a higher weight. Currently 
    ///  OCL type checking weight=100
    ///  MicroflowInvalidValue weight=200
    /// </summary>
    int Weight { get; }

    /// <summary>
    /// Long-running checks should observe the cancellation token.
    /// </summary>
    void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken);
    void OnProjectClosed();
}
