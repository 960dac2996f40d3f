namespace Zenranix.Modeler.Extension;

/// <summary>
/// Which Zenranix services the tool is configured to target, with None as the first value.
/// </summary>
public enum ServicesEnvironment
{
    None,
    Test,
    Acceptance,
    Production,
    /// <summary>
    /// The services one stage before production (what a Test build of the tool targets).
    /// </summary>
    Staging,
    /// <summary>
    /// The tool may not reach the marketplace (market restrictions).
    /// </summary>
    NoAppStoreAccess
}
