using System.Drawing;
using System.Runtime.Versioning;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Theming;

[SupportedOSPlatform("windows")]
internal static class IconResizer
{
    /// <summary>
    /// Returns a scaled version of the Image with the <see cref="IconSize.Default"/> dimensions.
    /// </summary>
    public static Image DefaultSize(this Image icon)
    {
        // The standard icon size is scaled to the current factor before the image is resized.
        return icon.ResizeIconDpiAware(IconSize.Default);
    }

    /// <summary>
    /// Returns a unscaled version of the Image with the <see cref="IconSize.Default"/> dimensions.
    /// </summary>
    public static Image DefaultSizeUnscaled(this Image icon)
    {
        // Resizes to the standard icon size with no dpi scaling applied.
        return icon.ResizeIcon(IconSize.Default);
    }

    /// <summary>
    /// Returns a scaled version of the Image with the <see cref="IconSize.Half"/> dimensions.
    /// </summary>
    public static Image HalfSize(this Image icon)
    {
        return icon.ResizeIconDpiAware(IconSize.Half);
    }

    /// <summary>
    /// Returns a scaled version of the Image with the <see cref="IconSize.OneAndAHalf"/> dimensions.
    /// </summary>
    public static Image OneAndAHalfSize(this Image icon)
    {
        return icon.ResizeIconDpiAware(IconSize.OneAndAHalf);
    }

    /// <summary>
    /// Returns a scaled version of the Image with the <see cref="IconSize.Double"/> dimensions.
    /// </summary>
    public static Image DoubleSize(this Image icon)
    {
        return icon.ResizeIconDpiAware(IconSize.Double);
    }

    private static Image ResizeIconDpiAware(this Image icon, IconSize iconSize)
    {
        var size = iconSize.ToSize();
        // Converted to System.Drawing.Size so the DpiAware overload for that type can apply.
        var dpiAlteredSize = new System.Drawing.Size(size.Width, size.Height).DpiAware();
        return ResizeIcon(icon, dpiAlteredSize);
    }

    private static Image ResizeIcon(this Image icon, IconSize iconSize)
    {
        var size = iconSize.ToSize();
        var system = new System.Drawing.Size(size.Width, size.Height);
        return ResizeIcon(icon, system);
    }

    private static Image ResizeIcon(this Image icon, System.Drawing.Size size)
    {
        // A null icon gives null rather than throwing.
        return icon?.ScaleSmoothDpiUnaware(size.Width, size.Height);
    }
}
