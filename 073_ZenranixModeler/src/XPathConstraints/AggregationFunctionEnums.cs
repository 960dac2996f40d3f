/*
 * Describe the result type of an aggregation function and the data types it accepts.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.XPathConstraints
{
    public enum AggregationFunctionReturnType
    {
        FirstArgumentType,
        Integer,
        Decimal
    }

    public enum SupportedAggregationDataTypes
    {
        All,
        Numeric,
        Orderable
    }
}
