/*
 * Classifies a result as unknown, void, primitive or complex.
 */
namespace Zenranix.Modeler.Integration.WebServices
{
    public enum ResultKindEnum
    {
        Unknown,
        Void,
        Primitive,
        Complex
    }
}
