/*
 * Two ways to handle an error result: as an HTTP response, or none.
 */
namespace Zenranix.Modeler.Integration
{
    public enum ErrorResultHandlingType
    {
        HttpResponse,
        None,
    }
}
