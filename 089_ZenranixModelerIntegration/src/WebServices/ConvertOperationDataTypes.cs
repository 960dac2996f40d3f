/*
 * One-time project conversion that fills in the data types stored on published operations and
 * parameters. For every versioned service of every published service, the return type is copied
 * from the operation's microflow and each parameter type from the resolved microflow parameter.
 * DataType.Unknown is the fallback when there is no microflow or the parameter cannot be resolved.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.MicroFlows;

namespace Zenranix.Modeler.Integration.WebServices
{
    public class ConvertOperationDataTypes : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "ConvertOperationDataTypes"; }
        }

        public override void Convert(IProject project)
        {
            // ToList takes a snapshot of the services before the loop changes any of their
            // operations.
            foreach (var service in project.GetAllStorageObjects<PublishedServiceBase>().ToList())
            {
                foreach(VersionedService versionedService in service.VersionedServices){
                    SetDataTypes(versionedService);
                }
            }
        }

        private static void SetDataTypes(VersionedService versionedService)
        {
            foreach(PublishedOperation operation in versionedService.Operations)
            {
                operation.ReturnType = operation.Microflow != null ? operation.Microflow.ReturnType : DataType.Unknown;
                foreach (PublishedParameter parameter in operation.Parameters)
                {
                    if (parameter.ParameterId != null)
                    {
                        // This is a hard cast, so a resolved object that is not a microflow
                        // parameter throws InvalidCastException; a null result falls through to
                        // Unknown.
                        var currentParameter = (IMicroflowParameter)parameter.ParameterId.Resolve(versionedService);
                        if (currentParameter != null)
                        {
                            parameter.DataType = currentParameter.Type;
                            continue;
                        }
                    }
                    parameter.DataType = DataType.Unknown;
                }
            }
        }
    }
}
