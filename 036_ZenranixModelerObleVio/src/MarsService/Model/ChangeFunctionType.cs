/*
 * Four change operations: Add, Clear, Remove and Set.
 */
namespace Zenranix.Modeler.ObleVio.MarsService.Model
{
    public enum ChangeFunctionType
    {
        Add,
        Clear,
        Remove,
        Set
    }
}
