/*
 * Holds one query result column: its name, alias, data type and optional attribute type.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Oql;

/// <summary>
/// AttributeType is null when not passed, and equality compares all four values.
/// </summary>
public record QueryColumn(string Name, string Alias, DataType Type, IAttributeType? AttributeType = null);
