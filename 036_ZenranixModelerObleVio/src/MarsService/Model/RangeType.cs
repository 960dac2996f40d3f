/*
 * Range choices: all, first, or a custom range.
 */
namespace Zenranix.Modeler.ObleVio.MarsService.Model
{
    public enum RangeType
    {
        All,
        First,
        Custom
    }
}
