/*
 * Four ways a request can be built: mapping, simple, advanced or custom.
 */
namespace Zenranix.Modeler.Integration.MicroflowActions
{
    public enum RequestHandlingEnum
    {
        Mapping,
        Simple,
        Advanced,
        Custom
    }
}
