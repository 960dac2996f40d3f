namespace Zenranix.Modeler.Integration.DataContract.Schema;

/// <summary>
/// A non-primitive type; such types are never allowed in a key, so implementers answer false
/// for IsSupportedInKey (net48 has no default interface members).
/// </summary>
public interface INonPrimitiveZenranixType : IZenranixType
{
    IEntity Entity { get; }
}
