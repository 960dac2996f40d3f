using Zenranix.Modeler.Core.ChangeManagement;
using Zenranix.Modeler.Layouts;
using Zenranix.Modeler.UntypedModel;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Core.Interfaces;

namespace Zenranix.Modeler.ProjectHandling.Creators
{
    interface IProjectInitializer
    {
        /// <summary>
        /// Queues project setup steps onto the given process rather than running them immediately.
        /// </summary>
        void AddInitializationSteps(CreateProjectConfig config, IProcess process);
    }
}
