using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;

/// <summary>
/// The type of a microflow variable, parameter or return value. Primitive types are single
/// instances; object and list types carry the entity they hold.
/// Two data types are equal when they are of the same kind and, for object and list types,
/// name the same entity.
/// </summary>
public abstract class DataType : IEquatable<DataType>
{
    private protected DataType() { }

    public static DataType Void { get; } = new VoidType();
    public static DataType Boolean { get; } = new BooleanType();
    public static DataType Integer { get; } = new IntegerType();
    public static DataType Decimal { get; } = new DecimalType();
    public static DataType DateTime { get; } = new DateTimeType();
    public static DataType String { get; } = new StringType();

    /// <summary>
    /// An object of the given entity.
    /// </summary>
    public static DataType Object(IQualifiedName<IEntity> entityName) => new ObjectType(entityName);

    /// <summary>
    /// A list of objects of the given entity.
    /// </summary>
    public static DataType List(IQualifiedName<IEntity> entityName) => new ListType(entityName);

    public virtual bool Equals(DataType? other) => other is not null && other.GetType() == GetType();

    public override bool Equals(object? obj) => Equals(obj as DataType);

    public override int GetHashCode() => GetType().GetHashCode();

    public static bool operator ==(DataType? left, DataType? right) => left is null ? right is null : left.Equals(right);

    public static bool operator !=(DataType? left, DataType? right) => !(left == right);
}

public sealed class VoidType : DataType
{
    internal VoidType() { }
    public override string ToString() => "Void";
}

public sealed class BooleanType : DataType
{
    internal BooleanType() { }
    public override string ToString() => "Boolean";
}

public sealed class IntegerType : DataType
{
    internal IntegerType() { }
    public override string ToString() => "Integer";
}

public sealed class DecimalType : DataType
{
    internal DecimalType() { }
    public override string ToString() => "Decimal";
}

public sealed class DateTimeType : DataType
{
    internal DateTimeType() { }
    public override string ToString() => "DateTime";
}

public sealed class StringType : DataType
{
    internal StringType() { }
    public override string ToString() => "String";
}

/// <summary>
/// A data type that holds objects of an entity.
/// </summary>
public abstract class EntityType : DataType
{
    private protected EntityType(IQualifiedName<IEntity> entityName)
    {
        EntityName = entityName ?? throw new ArgumentNullException(nameof(entityName));
    }

    public IQualifiedName<IEntity> EntityName { get; }

    public override bool Equals(DataType? other) =>
        base.Equals(other) && string.Equals(((EntityType)other!).EntityName.FullName, EntityName.FullName, StringComparison.Ordinal);

    public override int GetHashCode() => base.GetHashCode() ^ (EntityName.FullName?.GetHashCode() ?? 0);
}

public sealed class ObjectType : EntityType
{
    internal ObjectType(IQualifiedName<IEntity> entityName) : base(entityName) { }
    public override string ToString() => $"Object({EntityName.FullName})";
}

public sealed class ListType : EntityType
{
    internal ListType(IQualifiedName<IEntity> entityName) : base(entityName) { }
    public override string ToString() => $"List({EntityName.FullName})";
}
