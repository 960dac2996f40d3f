/*
 * Exported through MEF as a module provider, it asks each consumed app service document in a
 * project to set up its own implementation module.
 */
using System.Linq;
using System.ComponentModel.Composition;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.ModuleProviders;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.AppServices
{
    [Export(typeof(IModuleProvider))]
    [Service]
    internal class AppServiceModuleProvider: IModuleProvider
    {
        public void BuildModules(IProject project)
        {
            // The documents are collected into a list first, so the set of services is fixed
            // before any service is changed.
            var services = project.GetDocuments<ConsumedAppService>(false, false).ToList();

            foreach (var service in services)
            {
                service.SetImplementationModule(project);
            }
        }
    }
}
