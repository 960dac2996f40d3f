/*
 * Eight aggregate choices, from Sum to Reduce, implicitly numbered 0 through 7 in declaration
 * order.
 */
namespace Zenranix.Modeler.Microflows.Actions {
    public enum AggregateFunctionEnum {
        Sum,
        Average,
        Count,
        Minimum,
        Maximum,
        All,
        Any,
        Reduce
    }
}
