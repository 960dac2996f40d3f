/*
 * Three message kinds: error, information and warning.
 */
namespace Zenranix.Modeler.ObleVio.MarsService.Model
{
    public enum MessageType
    {
        Error,
        Information,
        Warning
    }
}
