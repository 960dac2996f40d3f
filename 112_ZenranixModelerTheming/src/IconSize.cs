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

        /// <summary>The size of the icons in the model (project explorer) tree: the same as Normal.</summary>
        ModelTree = Normal,

        /// <summary>The default icon size: the same as Normal.</summary>
        Default = Normal,

        /// <summary>One and a half times the normal size: the same as OneAndAHalf.</summary>
        OneHalf = OneAndAHalf,
    }
}
