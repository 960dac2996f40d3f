/*
 * Maps an upper-case parameter type name to an ADO.NET DbType. Matching is case-sensitive, and any
 * other name throws MxNotSupportedException with E013 and the name.
 */
using System;
using System.Data;
using Zenranix.DatabaseConnector.Library.Exceptions;

namespace Zenranix.DatabaseConnector.Library.Utilities
{
    public class DataTypeConversionUtils
    {
        public static DbType GetDotNetDataType(string aParameterType)
        {
            switch (aParameterType)
            {
                // INTEGER and LONG both map to Int64, so integers are bound as 64-bit values.
                case "INTEGER":
                case "LONG":
                    return DbType.Int64;

                case "DECIMAL":
                    return DbType.Decimal;

                case "BOOLEAN":
                    return DbType.Boolean;

                case "DATETIME":
                    return DbType.DateTime;

                case "STRING":
                    return DbType.String;

                default: throw new MxNotSupportedException(MessageUtils.JoinWithComma("E013", aParameterType));
            }
        }
    }
}
