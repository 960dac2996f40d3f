/*
 * Handles repository-service failures. Two overloads build an ErrorResponse from JSON or string
 * content, one handles a RestSharp response, and one logs a message with an error code.
 */
using Newtonsoft.Json.Linq;
using RestSharp;

namespace Zenranix.Modeler.RepositoryService
{
    public interface IRepositoryServiceErrorHandler
    {
        void HandleError(string message, JToken content, out ErrorResponse errorResponse);
        void HandleError(string message, string content, out ErrorResponse errorResponse);
        void HandleErrorResponse<T>(string message, IRestResponse<T> response);
        void LogError(string message, int errorCode);
    }
}
