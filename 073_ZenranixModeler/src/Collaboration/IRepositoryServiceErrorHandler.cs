/*
 * Turns an error reply, given as parsed JSON or raw text, into an ErrorResponse, and logs errors
 * that have no content.
 */
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Collaboration
{
    public interface IRepositoryServiceErrorHandler
    {
        void HandleError(string message, JToken content, out ErrorResponse errorResponse);
        void HandleError(string message, string content, out ErrorResponse errorResponse);
        void LogError(string message, int errorCode);
    }
}
