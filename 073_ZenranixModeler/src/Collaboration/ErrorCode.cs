/*
 * Error outcomes that a collaboration request result can carry, with Unknown set to -1.
 */
namespace Zenranix.Modeler.Collaboration
{
    public enum ErrorCode
    {
        None = 0,
        OutdatedWorkingCopy = 4,
        OperationIsInProcess = 5,
        ServiceUnavailable = 9,
        InvalidKeepAliveToken = 10,
        Unknown = -1
    }
}
