/*
 * Adds a fluent Cast<T> that applies an explicit cast; mismatched types throw
 * InvalidCastException.
 */
namespace Zenranix.Modeler.WebUI.Export.Util
{
    static class ObjectExtensions
    {
        public static T Cast<T>(this object obj)
        {
            return   (T) obj;
        }
    }
}
