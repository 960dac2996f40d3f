/*
 * One-time conversion that visits every attribute of each old published OData resource's data
 * entity across all modules. It sets EnumerationAsString on attributes of enumeration type.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using System.Linq;

namespace Zenranix.Modeler.Integration.ODataServices.Publish;

internal class ConvertEnumerationAsString : OneTimeConversionBase
{
    public override string Name => "ConvertEnumerationAsString";

    public override void Convert(IProject project)
    {
        // The module, service and resource are carried through the projections, but only the
        // attributes reach Convert.
        project.GetModules().SelectMany(module => module.GetDocuments<OldPublishedODataService>(), (module, service) => new
        {
            module,
            service
        }).SelectMany(a => a.service.OldResourcesStorage, (a, resource) => new
        {
            a,
            resource
        }).SelectMany(a => a.resource.DataEntity.ChildMembers.OfType<DataAttribute>(), (a, dataAttribute) => dataAttribute)
       .ForEach(Convert);
    }

    private void Convert(DataAttribute dataAttribute)
    {
        if (dataAttribute.DataType.IsEnumeration)
        {
            dataAttribute.EnumerationAsString = true;
        }
        // Runs for every attribute, whether or not it was changed.
        this.FixIDs(dataAttribute);
    }
}
