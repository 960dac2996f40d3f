/*
 * Runs a cancellable check of a project as a task that yields its problems; Stop ends the check.
 */
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.View.Problems
{
    internal interface IBackgroundCheckRunner
    {
        Task<IProblems> Start(IProject project, CancellationToken cancellationToken);
        void Stop();
    }
}
