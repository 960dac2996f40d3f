namespace Zenranix.Modeler.Extension;

/// <summary>
/// Which Zenranix services the tool is configured to target, with None as the first value.
/// </summary>
public enum ServicesEnvironment
{
    None,
    Test,
    Acceptance,
    Production
}
