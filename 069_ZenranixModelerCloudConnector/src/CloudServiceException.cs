using System;

namespace Zenranix.Modeler.CloudConnector
{
    /// <summary>
    /// A failed call to the cloud service. For a KnownError, ErrorCode holds the code the service
    /// sent (one of CloudServiceErrorCodes); otherwise it is empty.
    /// </summary>
    public class CloudServiceException : Exception
    {
        public CloudServiceException(string message, Exception innerException, CloudServiceErrorType errorType, string errorCode)
            : base(message, innerException)
        {
            ErrorType = errorType;
            ErrorCode = errorCode ?? "";
        }

        public CloudServiceErrorType ErrorType { get; }

        public string ErrorCode { get; }
    }
}
