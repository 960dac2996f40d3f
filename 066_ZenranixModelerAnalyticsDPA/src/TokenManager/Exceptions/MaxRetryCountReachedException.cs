/*
 * Token-manager failures: one thrown when token retries run out, one thrown when the service
 * answers the token request with 400.
 */
namespace Zenranix.Modeler.Analytics.DPA.TokenManager.Exceptions
{
    public class MaxRetryCountReachedException : TokenManagerException
    {
        public MaxRetryCountReachedException(string message) : base(message) { }
    }

    public class InvalidRequestException : TokenManagerException
    {
        public InvalidRequestException(string message) : base(message) { }
    }
}
