/*
 * A re-import step that detaches a service from its source API by setting SourceApi to null when
 * executed.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiContract;

public class UnlinkSourceApiCommand : IReImportCommand
{
    private readonly IBusinessEventService service;

    public UnlinkSourceApiCommand(IBusinessEventService service)
    {
        this.service = service;
    }
    
    public void Execute(IModel model)
    {
        service.SourceApi = null;
    }

    public string FormatWarningMessageLine()
    {
        // The warning is fixed text, because the step depends only on the service and not on any
        // contract difference.
        return $"When manually re-importing the AsyncAPI document of this service, it will be unlinked from the service that was imported from the Integration pane.";
    }
}
