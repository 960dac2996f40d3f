/*
 * Distinguishes the two kinds of Java file: action and proxy.
 */
namespace Zenranix.Modeler.JavaActions
{
    public enum JavaFileKind
    {
        JavaAction,
        JavaProxy
    }
}
