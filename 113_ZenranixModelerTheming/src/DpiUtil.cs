/*
 * Scales pixel dimensions, points, sizes, images and fonts by one process-wide factor. The factor
 * is computed lazily on first use and then stays fixed. It comes from the override if one was set,
 * otherwise from the main form's logical pixel size.
 */
using System;
using System.Drawing;
using System.Runtime.Versioning;
using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Theming;


public static class DpiUtil
{
    /// <summary>
    /// Because the value is lazy, OverrideScalingFactor only takes effect if it is called before
    /// any method here first reads Value.
    /// </summary>
    private static readonly Lazy<float> scalingFactor = new(CalculateScalingFactor);
    private static float scalingFactorOverride;

    private static float CalculateScalingFactor()
    {
        // Without an application the factor is 1 and any override is ignored, and this result is
        // cached as well.
        if (Application.Instance == null)
        {
            return 1.0f;
        }
        if (scalingFactorOverride > 0)
        {
            return scalingFactorOverride;
        }
        var form = (Window)Application.Instance.MainForm;
        return form.LogicalPixelSize;
    }

    public static void OverrideScalingFactor(float _scalingFactor)
    {
        scalingFactorOverride = _scalingFactor;
    }

    /// <summary>
    /// Converts a dpi-aware dimension back to what it was scaled from.
    /// For example DpiAware(Unscale(42)) == 42.
    /// </summary>
    /// <param name="dimension">The dpi-aware dimension to convert.</param>
    /// <returns>An integer in logical pixels.</returns>
    public static int Unscale(int dimension)
    {
        return Convert.ToInt32(dimension / scalingFactor.Value);
    }

    public static int DpiAware(this int dimension)
    {
        try
        {
            // Rounds to the nearest integer: with factor 1.5, 42 becomes 63, and Unscale(63) gives
            // 42 back.
            return Convert.ToInt32(dimension * scalingFactor.Value);
        }
        catch (OverflowException)
        {
            // Clamps to the int limit that matches the sign of the input.
            return dimension > 0 ? int.MaxValue : int.MinValue;
        }
    }

    public static float DpiAware(this float dimension)
    {
        return dimension * scalingFactor.Value;
    }

    public static double DpiAware(this double dimension)
    {
        return dimension * scalingFactor.Value;
    }

    public static Point DpiAware(this Point point)
    {
        return new Point(point.X.DpiAware(), point.Y.DpiAware());
    }

    public static Size DpiAware(this Size size)
    {
        return new Size(size.Width.DpiAware(), size.Height.DpiAware());
    }

    [SupportedOSPlatform("windows")]
    public static Image DpiAware(this Image sourceImage)
    {
        var targetSize = sourceImage.Size.DpiAware();
        // The source itself is returned when no resizing is needed, so callers must not dispose
        // the result separately from the source.
        if (targetSize == sourceImage.Size)
        {
            return sourceImage;
        }
        return new Bitmap(sourceImage, targetSize);
    }

    [SupportedOSPlatform("windows")]
    internal static Font CreateUnscaledFont(string familyName, float emSize)
    {
        // Dividing cancels later scaling: at factor 1.5, 12 becomes 8.
        return new Font(familyName, emSize / scalingFactor.Value);
    }
}
