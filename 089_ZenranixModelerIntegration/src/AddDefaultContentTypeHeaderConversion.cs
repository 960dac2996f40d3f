/*
 * Adds a default content-type header to REST operations that send a body but have no content-type
 * header yet, as a one-time project conversion. Convert walks source modules, skipping app store
 * modules, through every consumed REST service to each operation, and passes each matching
 * operation to AddDefaultContentTypeHeader.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration;

public class AddDefaultContentTypeHeaderConversion : OneTimeConversionBase
{
    public override string Name => "AddDefaultContentTypeHeaderConversion";

    public override void Convert(IProject project)
    {
        project.GetModules(ModuleTypeFilter.Source, AppStoreModuleFilter.ExcludeAppStoreModules)
            .SelectMany(m => m.GetDocuments<ConsumedRestService>())
            .SelectMany(service => service.Operations)
            .Where(operation => operation.Method is RestOperationMethodWithBody && !operation.HasContentTypeHeader)
            .ForEach(AddDefaultContentTypeHeader);
    }

    private void AddDefaultContentTypeHeader(RestOperation operation)
    {
        operation.AddDefaultContentTypeHeader();
        // FixIDs is called with the operation only after the header has been added, so the new
        // header object is part of what it receives.
        FixIDs(operation);
    }
}
