/*
 * Contract that supplies the Mars endpoint as a string.
 */
namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService
{
    public interface IMarsSettingsProvider
    {
        string EndPoint { get; }
    }
}
