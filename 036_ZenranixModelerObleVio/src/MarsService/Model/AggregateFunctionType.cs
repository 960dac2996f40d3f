/*
 * Five aggregate functions, from Average to Sum.
 */
namespace Zenranix.Modeler.ObleVio.MarsService.Model
{
    public enum AggregateFunctionType
    {
        Average,
        Count,
        Maximum,
        Minimum,
        Sum
    }
}
