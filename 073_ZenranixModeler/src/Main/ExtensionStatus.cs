using Zenranix.Common;

namespace Zenranix.Modeler.Main;

/// <summary>
/// Load state of one extension; identity fields are fixed at construction, while the settable
/// members change as loading and toggling proceed.
/// </summary>
public record ExtensionStatus(
    string Name,
    string Identifier,
    string Source,
    string Version,
    bool IsDev)
{
    public string Name { get; init; } = Name;
    public string Identifier { get; init; } = Identifier;
    public string Source { get; init; } = Source;
    public string Version { get; init; } = Version;
    public bool IsDev { get; init; } = IsDev;
    /// <summary>
    /// Record equality and hashing include the settable members, so changing them alters equality
    /// for instances held in sets or as keys.
    /// </summary>
    public bool Enabled { get; set; }

    /// <summary>
    /// Hash of the file used for loading this extension.
    /// </summary>
    public string FileHash { get; set; }

    /// <summary>
    /// Path to the file used for loading this extension.
    /// </summary>
    public string FilePath { get; set; }

    /// <summary>
    /// Error message when loading the extension failed.
    /// </summary>
    public string LoadError { get; set; }

    /// <summary>
    /// Whether this extension should be reloaded.
    /// </summary>
    public bool ReloadRequired { get; set; }

    /// <summary>
    /// The previous Enabled state of this extension.
    /// </summary>
    public bool EnabledStateBeforeChange { get; set; }

    /// <summary>
    /// Tooltip shown when the extension failed to load.
    /// </summary>
    [UsedImplicitly]
    public string ErrorLogMessage => "This extension failed to load. Click here for details.";
}
