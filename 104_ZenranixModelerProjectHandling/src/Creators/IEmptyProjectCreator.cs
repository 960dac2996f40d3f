/*
 * Builds and returns a new empty project from a creation config.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.ProjectHandling.Creators
{
    interface IEmptyProjectCreator
    {
        IProject CreateEmptyProject(CreateProjectConfig config);
    }
}
