using System;

namespace Zenranix.Modeler.Microflows
{
    /// <summary>
    /// Represents sides of a rectangle.
    /// </summary>
    [Flags]
    public enum Side
    {
        Top = 1,
        Left = 2,
        Bottom = 4,
        Right = 8
    }
}
