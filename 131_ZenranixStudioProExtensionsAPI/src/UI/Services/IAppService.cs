using Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Services;

/// <summary>
/// High-level operations on the app that require specific knowledge about Zenranix applications.
/// </summary>
public interface IAppService
{
    /// <summary>
    /// Returns null when no online app ID is available for the current app.
    /// </summary>
    Task<string?> GetOnlineAppIDForCurrentAppAsync();

    bool TryImportApp(IModel model, string mpkFilePath, string name);

    /// <summary>
    /// When false, mismatchMessage explains the incompatibility; otherwise it may be null.
    /// </summary>
    bool CheckVersionCompatible(IModel model, string zenranixVersion, out string? mismatchMessage);

    /// <summary>
    /// A module package is identified by its version id, version and package id.
    /// </summary>
    bool TryImportModule(IModel model, string moduleMpkPath, string versionId, string version, string packageId);

    void SynchronizeWithFileSystem(IModel model);
}
