/*
 * Scales pixel sizes, points, paddings, images and fonts between 96-DPI units and the screen. One
 * factor is computed on first use and cached for the process: 1 on Mono, else a positive override,
 * else screen DPI times the physical-to-logical vertical resolution ratio from
 * Win32DisplayInterop, divided by 96. DpiAware multiplies by it, while Unscale,
 * DisplayWorkingAreas and CreateUnscaledFont divide by it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using Zenranix.Modeler.Utility.Processes;

namespace Zenranix.Modeler.Theming
{
    public static class DpiUtil
    {
        private const float DEFAULT_DPI = 96;
        
        /// <summary>
        /// Lazy computes this once, so an override set after the first read of Value has no effect.
        /// </summary>
        private static readonly Lazy<float> scalingFactor = new Lazy<float>(CalculateScalingFactor);
        /// <summary>
        /// Zero or below means no override.
        /// </summary>
        private static float scalingFactorOverride = 0f;

        private static float CalculateScalingFactor()
        {
            if (ProcessHelper.IsRunningOnMono)
            {
                return 1f;
            }

            if (scalingFactorOverride > 0f)
            {
                return scalingFactorOverride;
            }

            var dpi = GetScreenDpi();
            var screenScalingFactor = GetScreenScalingFactor();
            
            // Example: DpiX 96 with physical 2160 and logical 1440 rows gives 96 * 1.5 / 96 = 1.5.
            return (dpi * screenScalingFactor) / DEFAULT_DPI;
        }

        private static float GetScreenDpi()
        {
            using (var g = new Control().CreateGraphics())
            {
                return g.DpiX;
            }
        }

        private static float GetScreenScalingFactor()
        {
            var physicalVerticalResolution = Win32DisplayInterop.GetPhysicalVerticalResolution();
            var logicalVerticalResolution = Win32DisplayInterop.GetLogicalVerticalResolution();
            // The float cast keeps 2160 / 1440 at 1.5 instead of truncating it to 1.
            return (float)physicalVerticalResolution / logicalVerticalResolution;
        }

        public static void OverrideScalingFactor(float _scalingFactor)
        {
            scalingFactorOverride = _scalingFactor;
        }

        public static int Unscale(int dimension)
        {
            // Convert.ToInt32 rounds ties to even, so 5 at factor 2 gives 2.5 and then 2.
            return Convert.ToInt32(dimension / scalingFactor.Value);
        }

        /// <summary>
        /// The scaling factor itself (1 at 96 DPI, 2 at 192 DPI).
        /// </summary>
        public static float DpiAware()
        {
            return scalingFactor.Value;
        }

        public static int DpiAware(this int dimension)
        {
            try
            {
                // Example: 3 at factor 1.5 gives 4.5, which rounds to 4; a result outside Int32
                // range throws and is clamped below.
                return Convert.ToInt32(dimension * scalingFactor.Value);
            }
            catch (OverflowException)
            {
                return dimension > 0 ? Int32.MaxValue : Int32.MinValue;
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
            return new Point(DpiAware(point.X), DpiAware(point.Y));
        }

        public static System.Windows.Forms.Padding DpiAware(this System.Windows.Forms.Padding padding)
        {
            return new System.Windows.Forms.Padding(DpiAware(padding.Left), DpiAware(padding.Top), DpiAware(padding.Right), DpiAware(padding.Bottom));
        }

        public static Size DpiAware(this Size size)
        {
            return new Size(DpiAware(size.Width), DpiAware(size.Height));
        }

        public static Image DpiAware(this Image sourceImage)
        {
            var desiredSize = DpiAware(sourceImage.Size);

            // Returns the same instance when no resize is needed, so the result is only sometimes
            // a new Bitmap.
            if (desiredSize == sourceImage.Size)
                return sourceImage;

            return new Bitmap(sourceImage, desiredSize);
        }

        public static IEnumerable<System.Windows.Rect> DisplayWorkingAreas
        {
            get
            {
                // Re-queried on each enumeration; e.g. a width of 1920 at factor 1.5 becomes 1280.
                return Screen.AllScreens
                    .Select(s => s.WorkingArea)
                    .Select(r =>
                    {
                        var scalingFactor = DpiUtil.scalingFactor.Value;

                        return new System.Windows.Rect(
                            r.X / scalingFactor,
                            r.Y / scalingFactor,
                            r.Width / scalingFactor,
                            r.Height / scalingFactor);
                    });
            }
        }

        internal static Font CreateUnscaledFont(string familyName, float emSize)
        {
            // Example: 12 at factor 1.5 becomes an 8-point font.
            return new Font(familyName, emSize / scalingFactor.Value);
        }
    }
}
