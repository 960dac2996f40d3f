/*
 * Adds the steps that initialize a project to a progress process.
 */
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.ProjectHandling.Creators
{
    interface IProjectInitializer
    {
        void AddInitializationSteps(CreateProjectConfig config, IProcess process);
    }
}
