using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    /// <summary>
    /// Generates pages for one entity of the module, while IExplorerOperations takes only the
    /// module.
    /// </summary>
    public interface IOverviewPagesGenerator
    {
        /// <summary>
        /// Generates overview pages the way they are defined in the bingo-howto
        /// </summary>
        void GenerateOverviewPages(IModule module, IEntity entity);
    }
}
