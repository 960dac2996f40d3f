/*
 * Left and right alignment values used across the UI framework.
 */
namespace Zenranix.Modeler.UIFramework
{
    public enum Alignment
    {
        Left,
        Right
    }
}
