/*
 * Marks the return type of each operation of every published web service as optional unless the
 * return type is void; void operations keep their current flag.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
    public class ConvertReturnTypes : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "ConvertReturnTypes"; }
        }

        public override void Convert(IProject project)
        {
            IEnumerable<PublishedWebService> services = ProjectUtil.GetDocuments<PublishedWebService>(project, false, true);
            var publishedWebServices = services.ToList();          
            // Only PublishedWebService documents are included, and operations from all their
            // versions are gathered before any flag is set.
            var operations = publishedWebServices.SelectMany(s => s.VersionedServices).SelectMany(v => v.Operations).ToList();
            foreach (PublishedOperation operation in operations)
            {
                if (!operation.ReturnType.IsVoid)
                {
                    operation.ReturnTypeIsOptional = true;                  
                }
            }
        }
    }
}
