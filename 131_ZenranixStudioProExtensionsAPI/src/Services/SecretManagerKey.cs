namespace Zenranix.StudioPro.ExtensionsAPI.Services;

/// <summary>
/// Names a secret in the secret manager (e.g. the private value of a constant).
/// </summary>
public sealed record SecretManagerKey(string Category, string Identifier)
{
    public override string ToString() => $"{Category}.{Identifier}";
}
