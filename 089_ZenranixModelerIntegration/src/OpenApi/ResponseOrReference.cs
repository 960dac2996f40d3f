/*
 * A common base, so a response slot can hold either a full response or a reference.
 */
namespace Zenranix.Modeler.Integration.OpenApi;

public abstract class ResponseOrReference
{
}
