/*
 * Exposes an EndpointChanged event whose handlers receive a single string.
 */
namespace Zenranix.Modeler.CloudConnector
{
    using System;

    public interface IEndPointChangeNotifier
    {
        event Action<string> EndpointChanged;
    }
}
