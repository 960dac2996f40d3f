/*
 * Tells whether a request may carry a body: every method except GET and HEAD.
 */
namespace Zenranix.Modeler.Integration
{
    public static class HttpMethodExtensions
    {
        public static bool MayHaveRequestBody(this HttpMethod httpMethod)
        {
            return httpMethod != HttpMethod.Get && httpMethod != HttpMethod.Head;
        }
    }
}
