/*
 * Yields the API consumers that an implementation finds in a given project.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.IntegrationOverview.ApiSources
{
    [RegisterAll]
    public interface IApiConsumersProvider
    {
        IEnumerable<IApiConsumer> GetApiConsumers(IProject project);
    }
}
