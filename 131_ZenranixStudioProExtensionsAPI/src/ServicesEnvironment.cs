namespace Zenranix.StudioPro.ExtensionsAPI;

/// <summary>
/// The online services (marketplace, sign-in...) the IDE works against.
/// </summary>
public enum ServicesEnvironment
{
    None,
    Test,
    Acceptance,
    Production,
    RemoteServices,
}
