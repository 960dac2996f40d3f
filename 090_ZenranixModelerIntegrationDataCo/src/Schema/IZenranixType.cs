/*
 * Platform types; primitive ones also report the data kind they map to.
 */
namespace Zenranix.Modeler.Integration.DataContract.Schema
{
    public interface IZenranixType
    {
        bool IsSupportedInKey { get; }

        string Name { get; }
    }

    public interface IPrimitiveZenranixType : IZenranixType
    {
        DataTypeKind DataTypeKind { get; }
    }
}
