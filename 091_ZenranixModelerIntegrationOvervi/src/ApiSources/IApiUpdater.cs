/*
 * Raises API updates for a project while running inside a background job, using that job's
 * execution context.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using System.Threading.Tasks;

namespace Zenranix.Modeler.IntegrationOverview.ApiSources
{
    public interface IApiUpdater
    {
        Task RaiseApiUpdates(IProject project, IJobExecutionContext context);
    }
}
