/*
 * Lists the icon size options as named values, with no numeric scale attached.
 */
using System;

namespace Zenranix.Modeler.Theming
{
    public enum IconSize
    {
        Normal,
        NormalUnscaled,
        Half,
        OneAndAHalf,
        Double,
        Quadruple
    }
}
