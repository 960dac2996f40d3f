/*
 * Turns an attribute type into a JSON schema and parses a text value of that type into a JSON
 * token. Integer, long and auto-number types get an explicit int32 or int64 format here, and every
 * other type falls through to the data type's own schema generation.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json.Linq;
using Zenranix.Modeler.Integration.JsonSchema;

namespace Zenranix.Modeler.Integration.JsonSchema
{
    public static class AttributeTypeExtensions
    {
        /// <summary>
        /// Auto-number and long share the int64 format; a null attributeType reaches the last arm
        /// and yields null.
        /// </summary>
        public static JSchema? GenerateJSchema(this IAttributeType? attributeType) => attributeType switch
        {
            AutoNumberAttributeType or LongAttributeType => new JSchema {Type = JSchemaType.Integer, Format = JSchemaFormat.Int64.Format},
            IntegerAttributeType => new JSchema {Type = JSchemaType.Integer, Format = JSchemaFormat.Int32.Format},
            _ => attributeType?.GetDataType().GenerateAttributeJSchema(attributeType)
        };

        public static Result<JToken> ParseJToken(this IAttributeType attributeType, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return Result.Success<JToken>(null);
            }

            var typeKind = attributeType.GetDataType().Kind;
            // Date-time values skip CheckValue and are checked only by ParseDateTime inside the
            // try block, where any exception becomes a failure result.
            if (typeKind != DataTypeKind.DateTime)
            {
                Result valueCheckResult = attributeType.CheckValue(value);
                if (valueCheckResult.Failed)
                {
                    return Result.Failure<JToken>(valueCheckResult.ErrorMessage);
                }
            }

            try
            {
                // Binary, string and enumeration text is wrapped as a JSON string; other kinds are
                // parsed as JSON literals, so "42" for an integer becomes a number token.
                return typeKind switch
                {
                    DataTypeKind.DateTime => Result.Success<JToken>(new JValue(DateTimeAttributeType.ParseDateTime(value))),
                    DataTypeKind.Binary or DataTypeKind.String or DataTypeKind.Enumeration => Result.Success<JToken>(new JValue(value)),
                    _ => Result.Success<JToken>(JToken.Parse(value))
                };
            }
            catch (Exception e)
            {
                return Result.Failure<JToken>(e);
            }
        }
    }
}
