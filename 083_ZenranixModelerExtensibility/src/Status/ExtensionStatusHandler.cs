using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Extensibility.ExtensionDescriptions;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extensibility.Status;

/// <summary>
/// The IDE's record of each app's extensions: whether the user enabled them, the hash of the files
/// they were loaded from and the last load error, kept in the app's part of the Modeler settings.
/// </summary>
[Service]
internal class ExtensionStatusHandler : IExtensionStatusHandler
{
    private readonly IModelerSettingsManager modelerSettingsManager;
    private readonly IProjectManager projectManager;
    private readonly IHashingService hashingService;

    public ExtensionStatusHandler(IModelerSettingsManager modelerSettingsManager, IProjectManager projectManager, IHashingService hashingService)
    {
        this.modelerSettingsManager = modelerSettingsManager;
        this.projectManager = projectManager;
        this.hashingService = hashingService;
    }

    private ModelerSettings Settings => modelerSettingsManager.Settings;

    /// <summary>
    /// Recorded for the given app, else for the open app; with neither there is nowhere to keep it.
    /// </summary>
    public void SetFailedStatus(IExtensionDescription description, string error, IProject project = null)
    {
        project ??= projectManager.Project;
        if (project == null)
        {
            return;
        }

        var status = GetOrCreate(project.FilePath, description);
        status.LoadError = error;
        status.Enabled = false;
    }

    /// <summary>
    /// Stores the hash of the files the extension is loaded from, so a later change to them is
    /// seen; an extension that failed before is cleared of its error.
    /// </summary>
    public void SetExtensionStatus(IProject project, IExtensionDescription description, string filePath, bool enabled)
    {
        var status = GetOrCreate(project.FilePath, description);
        status.EnabledStateBeforeChange = status.Enabled;
        status.Enabled = enabled;
        status.FilePath = filePath;
        status.FileHash = hashingService.CreateSha256Hash(filePath);
        status.LoadError = null;
        status.ReloadRequired = false;
    }

    public Result<bool> ToggleEnabledStatus(IProject project, string extensionIdentifier, string extensionName)
    {
        if (!GetExtensionStatuses(project.FilePath).TryGetValue(extensionIdentifier, out var status))
        {
            return Result.Failure<bool>("The extension '{0}' is not known in this app.", extensionName);
        }

        status.EnabledStateBeforeChange = status.Enabled;
        status.Enabled = !status.Enabled;
        status.ReloadRequired = true;
        Save(project.FilePath);
        return Result.Success(status.Enabled);
    }

    public void Delete(string projectFilePath, params string[] extensionIdentifiers)
    {
        var statuses = GetExtensionStatuses(projectFilePath);
        foreach (var extensionIdentifier in extensionIdentifiers)
        {
            statuses.Remove(extensionIdentifier);
        }
    }

    public void Save(string projectFilePath)
    {
        modelerSettingsManager.SaveSettings();
    }

    public void KeepEnabled(string projectFilePath, string extensionIdentifier, string newHash)
    {
        if (GetExtensionStatuses(projectFilePath).TryGetValue(extensionIdentifier, out var status))
        {
            status.FileHash = newHash;
            status.Enabled = true;
            Save(projectFilePath);
        }
    }

    public void Disable(string projectFilePath, string extensionIdentifier)
    {
        if (GetExtensionStatuses(projectFilePath).TryGetValue(extensionIdentifier, out var status))
        {
            status.EnabledStateBeforeChange = status.Enabled;
            status.Enabled = false;
            Save(projectFilePath);
        }
    }

    public Dictionary<string, ExtensionStatus> GetExtensionStatuses(string projectFilePath)
    {
        return Settings.GetExtensionsStatuses(projectFilePath);
    }

    private ExtensionStatus GetOrCreate(string projectFilePath, IExtensionDescription description)
    {
        var statuses = GetExtensionStatuses(projectFilePath);
        if (!statuses.TryGetValue(description.ExtensionIdentifier, out var status))
        {
            status = new ExtensionStatus(description.ExtensionName, description.ExtensionIdentifier, description.SourceName, description.Version, description.IsDevExtension());
            Settings.SetExtensionStatus(projectFilePath, description.ExtensionIdentifier, status);
        }

        return status;
    }
}
