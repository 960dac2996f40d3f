/*
 * Reports a changed event prefix as one re-import warning line, keeping the old prefix, the new
 * prefix and the event name that the message needs.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiContract;

public class ChangePrefixCommand : IReImportCommand
{
    private readonly string oldPrefix;
    private readonly string newPrefix;
    private readonly string eventName;

    public ChangePrefixCommand(string oldPrefix, string newPrefix, string eventName)
    {
        this.oldPrefix = oldPrefix;
        this.newPrefix = newPrefix;
        this.eventName = eventName;
    }

    public void Execute(IModel model)
    {
    }

    public string FormatWarningMessageLine()
    {
        // Both prefixes are quoted so that leading or trailing spaces and empty prefixes stay
        // visible in the warning.
        return $"The prefix of event {eventName} has changed from \"{oldPrefix}\" to \"{newPrefix}\", when importing this document the prefix for event {eventName} will be updated.";
    }
}
