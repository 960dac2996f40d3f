/*
 * Internal named document contract giving a handler name and a doc handler name.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
    internal interface IRequestHandlerDocument : INamedDocument
    {
        string HandlerName { get; }
        string DocHandlerName { get; }
    }
}
