/*
 * Picks one numeric result type for a list of operand types by precedence: any Decimal wins, then
 * any Float, then any operand whose attribute type is LongAttributeType. Otherwise the first entry
 * is returned unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Oql.Ast
{
    static class DataTypeHelper
    {
        public static (DataType, IAttributeType) UnifyNumericTypes(List<(DataType, IAttributeType)> types)
        {
            if (types.Any(t => t.Item1 == DataType.Decimal))
            {
                return (DataType.Decimal, new DecimalAttributeType());
            }

            if (types.Any(t => t.Item1 == DataType.Float))
            {
                return (DataType.Float, null);
            }

            if (types.Select(t => t.Item2).OfType<LongAttributeType>().Any())
            {
                return (DataType.Integer, new LongAttributeType());
            }

            // An empty list throws here.
            return types[0];
        }
    }
}
