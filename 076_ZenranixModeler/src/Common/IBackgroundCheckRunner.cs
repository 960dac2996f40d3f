/*
 * Declares a cancellable asynchronous run over a project that produces an IProblems result.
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
