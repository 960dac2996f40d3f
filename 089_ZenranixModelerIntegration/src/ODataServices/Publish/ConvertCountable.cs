/*
 * One-time conversion that sets the Countable option on every old published OData resource in all
 * modules. When the resource reads through a microflow that resolves, Countable follows whether
 * any parameter can be used as an OData response. Otherwise it follows the persistability of the
 * data entity and falls back to true when that is unknown. FixIDs runs on each resource
 * afterwards.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using System.Linq;

namespace Zenranix.Modeler.Integration.ODataServices.Publish;

public class ConvertCountable : OneTimeConversionBase
{
    public override string Name => "ConvertCountable";

    public override void Convert(IProject project)
    {
        project.GetModules().SelectMany(m => m.GetDocuments<OldPublishedODataService>()).SelectMany(service => service.OldResourcesStorage).ForEach(Convert);
    }

    private void Convert(OldPublishedODataResource resource)
    {
        bool? nullable;
        if (resource.OldReadMode is OldCallMicroflowToRead oldReadMode && IdentifierUtil.Resolve(oldReadMode.OldMicroflowId, resource) is IMicroflow microflow)
        {
            nullable = microflow.GetParameters().Any<IMicroflowParameter>(p => p.Type.CanBeUsedAs(resource, SystemModuleDataTypes.ODataResponseType));
        }
        else
        {
            nullable = resource.DataEntity.Entity?.Persistable;
        }

        resource.OldQueryOptions.OldCountable = nullable ?? true;
        this.FixIDs(resource);
    }
}
