/*
 * Holds event type name constants; the only one names the runtime-initialized event.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Runners;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Deployment.Events
{
    public static class EventTypes
    {
        public const string RUNTIME_INITIALIZED = "RUNTIME_INITIALIZED";
    }
}
