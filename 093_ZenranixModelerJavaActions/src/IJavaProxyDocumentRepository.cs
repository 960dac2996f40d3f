using System.Collections.Generic;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.JavaActions
{
    interface IJavaProxyDocumentRepository
    {
        /// <summary>
        /// Each lookup defaults to the system and source modules. Callers that omit the argument
        /// get only those modules, so pass another filter explicitly when needed.
        /// </summary>
        IEnumerable<IEntity> GetEntities(ModuleTypeFilter moduleTypeFilter = ModuleTypeFilter.System | ModuleTypeFilter.Source);
        IEnumerable<IEnumeration> GetEnumerations(ModuleTypeFilter moduleTypeFilter = ModuleTypeFilter.System | ModuleTypeFilter.Source);
        IEnumerable<IConstant> GetConstants(ModuleTypeFilter moduleTypeFilter = ModuleTypeFilter.System | ModuleTypeFilter.Source);
        IEnumerable<IMicroflow> GetMicroflows(ModuleTypeFilter moduleTypeFilter = ModuleTypeFilter.System | ModuleTypeFilter.Source);
    }
}
