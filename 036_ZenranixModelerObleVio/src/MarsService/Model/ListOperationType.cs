/*
 * Ten list operations, from Contains to Union, in alphabetical order.
 */
namespace Zenranix.Modeler.ObleVio.MarsService.Model
{
    public enum ListOperationType
    {
        Contains,
        Equals,
        Filter,
        Find,
        Head,
        Intersect,
        Sort,
        Subtract,
        Tail,
        Union
    }
}
