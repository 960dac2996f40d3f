/*
 * Casts any object to T with a plain explicit cast, usable fluently.
 */
namespace Zenranix.Modeler.WebUI.MicroflowAnalyzer.Util;

internal static class ObjectExtensions
{
	public static T Cast<T>(this object obj)
	{
		return (T)obj;
	}
}
