/*
 * Extends a parameter route segment with an attribute name, which may be null.
 */
namespace Zenranix.Modeler.Url
{
    public interface IParameterAttributeRouteSegment : IParameterRouteSegment
    {
        #nullable enable annotations
        string?  AttributeName();
        #nullable restore annotations
    }
}
