/*
 * Contract that creates a prediction service client for a given base URL.
 */
namespace Zenranix.Modeler.ObleVio.MarsService
{
    public interface IMarsServiceFactory
    {
        IMarsService Create(string baseUrl);
    }
}
