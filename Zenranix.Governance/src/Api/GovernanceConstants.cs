namespace Zenranix.Governance.Api;

public static class GovernanceConstants
{
    /// <summary>
    /// The package-url type of the platform's own packages (modules, the client), as in
    /// "pkg:zenranix/Name@1.0.0".
    /// </summary>
    public const string ZenranixPackageUrlType = "zenranix";
}
