/*
 * Enum with two values, Back and Forward, kept in the analytics namespace.
 */
namespace Zenranix.Modeler.Core.View.Analytics
{
    public enum NavigationDirection
    {
        Back,
        Forward
    }
}
