/*
 * Sets the return type of every operation of every published service from its microflow's return
 * type, or to DataType.Unknown when the operation has no microflow.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration
{
    public class ConvertOperationDataTypes: OneTimeConversionBase
    {
        public override string Name
        {
            get { return "ConvertOperationDataTypes"; }
        }

        public override void Convert(IProject project)
        {
            IEnumerable<IPublishedServiceBase> services = ProjectUtil.GetDocuments<IPublishedServiceBase>(project, false, true);
           
            // The list of operations is built before any return type is assigned.
            var operations = services.SelectMany(s => s.VersionedServices).SelectMany(v => v.Operations).ToList();
            foreach (PublishedOperation operation in operations)
            {
                operation.ReturnType = operation.Microflow != null ? operation.Microflow.ReturnType : Common.DataType.Unknown;
            }
        }
    }
}
