namespace Zenranix.StudioPro.ExtensionsAPI.Model;

/// <summary>
/// A structure that other structures can refer to by its qualified name.
/// </summary>
public interface IReferableStructure : IStructure
{
}
