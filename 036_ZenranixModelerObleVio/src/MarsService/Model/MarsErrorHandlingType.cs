/*
 * Four error handling choices, from Rollback to Continue.
 */
namespace Zenranix.Modeler.ObleVio.MarsService.Model
{
    public enum MarsErrorHandlingType
    {
        Rollback,
        Custom,
        CustomWithoutRollback,
        Continue
    }
}
