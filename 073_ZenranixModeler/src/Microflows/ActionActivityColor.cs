/*
 * Colours an action activity can take, with explicit values from zero to eight; Default is zero.
 */
namespace Zenranix.Modeler.Microflows
{
    public enum ActionActivityColor
    {
        Default = 0,
        Blue = 1,
        Gray = 2,
        Green = 3,
        LightBlue = 4, // cyan
        Orange = 5,
        Purple = 6,
        Red = 7,
        Yellow = 8
    }
}
