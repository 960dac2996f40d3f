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
        /// Each lookup defaults to the AllowedInJavaProxy filter. Callers that omit the argument
        /// get only what that filter admits, so pass another filter explicitly when needed.
        /// </summary>
        IEnumerable<IEntity> GetEntities(ModuleTypeFilter moduleTypeFilter = ModuleTypeFilter.AllowedInJavaProxy);
        IEnumerable<IEnumeration> GetEnumerations(ModuleTypeFilter moduleTypeFilter = ModuleTypeFilter.AllowedInJavaProxy);
        IEnumerable<IConstant> GetConstants(ModuleTypeFilter moduleTypeFilter = ModuleTypeFilter.AllowedInJavaProxy);
        IEnumerable<IMicroflow> GetMicroflows(ModuleTypeFilter moduleTypeFilter = ModuleTypeFilter.AllowedInJavaProxy);
    }
}
