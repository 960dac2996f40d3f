namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

/// <summary>
/// What a member change changes: an attribute or an association.
/// </summary>
public interface IMemberChangeType
{
}
