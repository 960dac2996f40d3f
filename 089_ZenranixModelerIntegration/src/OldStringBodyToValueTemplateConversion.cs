/*
 * Moves the text of old string request bodies into a ValueTemplate, as a one-time conversion. It
 * scans every module type except app store modules. It changes only operations whose method
 * carries a body that is a StringBody.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration;

public class OldStringBodyToValueTemplateConversion : OneTimeConversionBase
{
    public override string Name => "OldStringBodyToValueTemplateConversion";

    public override void Convert(IProject project)
    {
        project.GetModules(ModuleTypeFilter.All, AppStoreModuleFilter.ExcludeAppStoreModules)
            .SelectMany(m => m.GetDocuments<ConsumedRestService>())
            .SelectMany(service => service.Operations)
            .ForEach(ConvertOperation);
    }

    private void ConvertOperation(RestOperation operation)
    {
        if (operation.Method is RestOperationMethodWithBody methodWithBody && methodWithBody.Body is StringBody stringBody)
        {
            ConvertStringBodyToValueTemplate(stringBody);
        }
    }

    private void ConvertStringBodyToValueTemplate(StringBody stringBody)
    {
#pragma warning disable CS0618
        // CS0618, the obsolete-member warning, is suppressed only around this read of OldValue;
        // the new template takes the string body as its container.
        stringBody.ValueTemplate = new ValueTemplate(stringBody, stringBody.OldValue);
#pragma warning restore CS0618
        FixIDs(stringBody);
    }
}
