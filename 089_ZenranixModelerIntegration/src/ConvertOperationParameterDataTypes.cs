/*
 * Sets the type of each parameter of every published operation from the microflow parameter with
 * the same name, looked up through MicroflowUtil.GetParameterType.
 */
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;


namespace Zenranix.Modeler.Integration
{
    public class ConvertOperationParameterDataTypes: OneTimeConversionBase
    {
        public override string Name
        {
            get { return "ConvertOperationParameterDataTypes"; }
        }

        public override void Convert(IProject project)
        {
            IEnumerable<IPublishedServiceBase> services = ProjectUtil.GetDocuments<IPublishedServiceBase>(project, false, true);
            List<IPublishedServiceBase> publishedServices = services.ToList();
            foreach (IPublishedServiceBase service in publishedServices)
            {
                foreach (VersionedService versionedService in service.VersionedServices)
                {
                    SetDataTypes(versionedService);
                }
            }
        }

        /// <summary>
        /// Works on one versioned service at a time; the microflow is read once per operation and
        /// reused for all of its parameters.
        /// </summary>
        private static void SetDataTypes(VersionedService versionedService)
        {
            foreach (PublishedOperation operation in versionedService.Operations)
            {
                var microflow = operation.Microflow;

                foreach (IPublishedParameter parameter in operation.Parameters)
                {
                    // The lookup uses the name from the parameter's ParameterId, and whatever type
                    // it returns is assigned without further checks.
                    var parameterType = MicroflowUtil.GetParameterType(microflow, parameter.ParameterId.Name);                
                    
                    parameter.Type = parameterType;
                }
            }
        }

    }
}
