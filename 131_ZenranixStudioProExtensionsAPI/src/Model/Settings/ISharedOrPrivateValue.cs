namespace Zenranix.StudioPro.ExtensionsAPI.Model.Settings;

/// <summary>
/// The value of a constant in a configuration: shared in the model, or private (kept in the
/// secret manager under the constant value's SecretManagerKey).
/// </summary>
public interface ISharedOrPrivateValue : IElement
{
}

public interface IPrivateValue : ISharedOrPrivateValue
{
}
