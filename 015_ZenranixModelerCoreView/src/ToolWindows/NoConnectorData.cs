/*
 * Implements IConnectorData with only a reason string, set once at construction.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    class NoConnectorData : IConnectorData
    {
        public string Reason { get; }

        public NoConnectorData(string reason)
        {
            Reason = reason;
        }
    }
}
