/*
 * Stands in for extension status tracking: every mutating call does nothing and nothing is stored,
 * so no status carries over between calls.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Extensibility.ExtensionDescriptions;
using Zenranix.Modeler.Extensibility.Status;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.CommandLine.Shared.Extensions;

[Service]
internal class ConsoleExtensionStatusHandler : IExtensionStatusHandler
{
    public void Delete(string projectFilePath, params string[] extensionIdentifiers)
    {
    }

    public void Disable(string projectFilePath, string extensionIdentifier)
    {
    }

    public Dictionary<string, ExtensionStatus> GetExtensionStatuses(string projectFilePath)
    {
        // Each call returns a new empty dictionary, so no extension has a known status and callers
        // can change it freely.
        return new Dictionary<string, ExtensionStatus>();
    }

    public void KeepEnabled(string projectFilePath, string extensionIdentifier, string newHash)
    {
    }

    public void Save(string projectFilePath)
    {
    }

    public void SetExtensionStatus(IProject project, IExtensionDescription description, string filePath, bool enabled)
    {
    }

    public void SetFailedStatus(IExtensionDescription description, string error)
    {
    }

    public Result<bool> ToggleEnabledStatus(IProject project, string extensionIdentifier, string extensionName)
    {
        // Converted implicitly to Result<bool>, so the toggle gives false whatever project or
        // identifiers are passed.
        return false;
    }
}
