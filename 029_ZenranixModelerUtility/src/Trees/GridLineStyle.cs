/*
 * Bit flags choosing which grid lines to draw; HorizontalAndVertical (3) is Horizontal (1)
 * combined with Vertical (2).
 */
using System;

namespace Zenranix.Modeler.Utility.Trees
{
    [Flags]
    public enum GridLineStyle
    {
        None                   = 0,
        Horizontal          = 1,
        Vertical      = 2,
        HorizontalAndVertical = 3,
    }
}
