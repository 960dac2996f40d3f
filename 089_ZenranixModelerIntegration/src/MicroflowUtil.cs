/*
 * Static helpers over microflows: they read a parameter's type, propose a resource name from the
 * entity a microflow works with, and find the published REST operations that call a microflow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
    public static class MicroflowUtil
    {
        /// <summary>
        /// The type of the microflow's parameter with the given name, or Unknown when it has no
        /// parameter by that name.
        /// </summary>
        public static Zenranix.Modeler.Common.DataType GetParameterType(IMicroflow microflow, string parameterName)
        {
            // The name match uses string equality, so it is case-sensitive, and the first match
            // wins.
            var parameter = microflow.GetParameters().FirstOrDefault(p => p.Name == parameterName);
            return parameter != null ? parameter.Type : Zenranix.Modeler.Common.DataType.Unknown;
        }

        public static string SuggestResourceName(this IMicroflow microflow)
        {
            // The first object or list parameter decides the name; only without one does the
            // return type count, and "resource" is the fallback. A parameter of entity Order gives
            // "order".
            var firstObjectParameter = microflow.GetParameters()
                .FirstOrDefault(p => p.Type.IsObjectOrList);
            
            if(firstObjectParameter == null)
            {
                if(!microflow.ReturnType.IsObjectOrList)
                {
                    return "resource";
                }

                return microflow.ReturnType.EntityId.Name.LowerCaseFirst();
            }
            
            return firstObjectParameter.Type.EntityId.Name.LowerCaseFirst();
        }

        public static IEnumerable<PublishedRestServiceOperation> FindRestOperations(this IMicroflow microflow)
        {
            // Walks every module not taken from the app store, then each published REST service,
            // resource and operation, and keeps the operations whose Microflow is this same
            // microflow instance. ToList runs the whole search at once.
            return microflow.GetProject()
                .GetOrderedModules(ModuleTypeFilter.All, AppStoreModuleFilter.NotFromAppStore)
                .SelectMany(module => module.GetDocuments<PublishedRestService>(false), 
                    (module, service) => new { module, service })
                .SelectMany(a => a.service.Resources, (a, resource) => new { a.module, a.service, resource })
                .SelectMany(a => a.resource.Operations, (a, operation) => new { a.module, a.service, a.resource, operation })
                .Where(a => a.operation.Microflow == microflow)
                .Select(a => a.operation)
                .ToList();
        }
    }
}
