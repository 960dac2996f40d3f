using System;

namespace Zenranix.Modeler.Theming
{
    /// <summary>
    /// Normal is value 0, so an unset IconSize field holds Normal.
    /// </summary>
    public enum IconSize
    {
        Normal,
        NormalUnscaled,
        Half,
        OneAndAHalf,
        Double,
        Quadruple,

        /// <summary>The small (16 pixel) icon size: the same as Normal.</summary>
        Small = Normal,

        /// <summary>The 16 pixel icon size, as the older callers name it: the same as Normal.</summary>
        Size16 = Normal,
    }
}
