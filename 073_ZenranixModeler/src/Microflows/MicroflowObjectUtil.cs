/*
 * Extension that casts a microflow object to its internal interface, throwing InvalidCastException
 * when the object doesn't implement it.
 */
namespace Zenranix.Modeler.Microflows
{
    internal static class MicroflowObjectUtil
    {
        public static IMicroflowObjectInternal AsInternal(this IMicroflowObject obj) => (IMicroflowObjectInternal) obj;
    }
}
