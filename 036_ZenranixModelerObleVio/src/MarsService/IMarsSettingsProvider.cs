/*
 * Provides the prediction service endpoint as a string.
 */
namespace Zenranix.Modeler.ObleVio.MarsService
{
    public interface IMarsSettingsProvider
    {
        string EndPoint { get; }
    }
}
