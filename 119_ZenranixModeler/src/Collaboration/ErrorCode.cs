/*
 * Collaboration error outcomes as enum values, with string codes for two of them; Unknown is
 * negative, apart from the other codes.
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
        Unknown        = -1
    }

    public static class ErrorCodes
    {
        public const string OUTDATED_WORKING_COPY = "RS004";
        public const string INVALID_KEEP_ALIVE_TOKEN = "RS010";
    }
}
