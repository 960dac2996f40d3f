/*
 * Declares a route segment that is bound to a callable document parameter and can generate an
 * example value.
 */
using Zenranix.Modeler.CallableDocument;

namespace Zenranix.Modeler.Url
{
    public interface IParameterRouteSegment : IRouteSegment
    {
        ICallableDocumentParameter UrlParameter { get; }

        string GenerateExampleValue();
    }
}
