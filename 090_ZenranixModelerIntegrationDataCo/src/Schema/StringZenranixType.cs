/*
 * Primitive string type, either capped at MaxLength or unlimited, and allowed in keys.
 */
namespace Zenranix.Modeler.Integration.DataContract.Schema;

public readonly struct StringZenranixType : IPrimitiveZenranixType
{
    public StringZenranixType(int maxLength)
    {
        MaxLength = maxLength;
        IsUnlimited = false;
    }

    /// <summary>
    /// Marks the string as unlimited. default(StringZenranixType) skips this constructor, giving
    /// IsUnlimited false and the name "String (0)".
    /// </summary>
    public StringZenranixType()
    {
        IsUnlimited = true;
        MaxLength = 0;
    }

    public DataTypeKind DataTypeKind => DataTypeKind.String;

    public bool IsSupportedInKey => true;

    /// <summary>
    /// A limit of 200, for example, gives "String (200)".
    /// </summary>
    public string Name => IsUnlimited ? "String (unlimited)" : $"String ({MaxLength})";

    public int MaxLength { get; }
    public bool IsUnlimited { get; }
}
