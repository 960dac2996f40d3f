namespace Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;

/// <summary>
/// How a database connection is given: a connection string or its parts.
/// </summary>
public interface IConnectionInput : IElement
{
}

/// <summary>
/// The value of an additional connection property: a string or a constant.
/// </summary>
public interface IAdditionalPropertyValue : IElement
{
}

/// <summary>
/// A SQL data type without a length.
/// </summary>
public interface ISimpleSqlDataType : ISqlDataType
{
}
