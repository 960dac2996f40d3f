/*
 * Identifies which of the four client or server publish or subscribe checkboxes changed.
 */
namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service;

public enum ChangedCheckbox
{
    ClientPublish,
    ClientSubscribe,
    ServerPublish,
    ServerSubscribe
}
