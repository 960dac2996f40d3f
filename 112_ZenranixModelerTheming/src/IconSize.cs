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
    }
}
