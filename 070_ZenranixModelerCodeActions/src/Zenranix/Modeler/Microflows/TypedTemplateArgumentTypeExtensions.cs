/*
 * Maps each typed template argument kind to the common data type of the same name, one to one for
 * the five listed kinds.
 */
using System;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows;

public static class TypedTemplateArgumentTypeExtensions
{
    public static DataType ToDataType(this TypedTemplateArgumentType templateArgumentType)
    {
        // Any other value, such as a number cast to the enum, throws ArgumentOutOfRangeException
        // rather than falling back to a default type.
        return templateArgumentType switch
        {
            TypedTemplateArgumentType.Boolean => DataType.Boolean,
            TypedTemplateArgumentType.DateTime => DataType.DateTime,
            TypedTemplateArgumentType.Decimal => DataType.Decimal,
            TypedTemplateArgumentType.Integer => DataType.Integer,
            TypedTemplateArgumentType.String => DataType.String,
            _ => throw new ArgumentOutOfRangeException(nameof(templateArgumentType), "Unsupported argument type"),
        };
    }
}
