/*
 * Names the aggregate functions, from Sum through Reduce, that microflow actions can apply.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows.Actions;

public enum AggregateFunctionEnum
{
    Sum,
    Average,
    Count,
    Minimum,
    Maximum,
    All,
    Any,
    Reduce,
}
