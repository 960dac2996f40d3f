/*
 * Runs a check of a project as a task; the token stops it.
 */
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Common
{
    interface IBackgroundCheckRunner
    {
        Task<IProblems> Start(IProject project, CancellationToken cancellationToken);
    }
}
