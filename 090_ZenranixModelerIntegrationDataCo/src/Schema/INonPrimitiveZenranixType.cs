namespace Zenranix.Modeler.Integration.DataContract.Schema;

/// <summary>
/// Default interface member: non-primitive types are never allowed in a key.
/// </summary>
public interface INonPrimitiveZenranixType : IZenranixType
{
    IEntity Entity { get; }
    bool IZenranixType.IsSupportedInKey => false;
}
