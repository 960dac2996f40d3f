using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using Screen = System.Windows.Forms.Screen;

namespace Zenranix.Modeler.Utility
{
    public static class DpiUtil
    {
        const float DEFAULT_DPI = 96.0f; // 1
        /// <summary>
        /// Computed once on first use and cached for the process, so later DPI or text-size changes
        /// are not picked up.
        /// </summary>
        static readonly Lazy<float> scalingFactor = new Lazy<float>(calculateScalingFactor);

        static float calculateScalingFactor()
        {
            var resolutionScalingFactor = GetScreenDpi();
            var layoutScalingFactor = GetScreenScalingFactor();
            // Both factors combine into one multiplier, e.g. 144 DPI with no text-size change
            // gives 144 * 1 / 96 = 1.5.
            return resolutionScalingFactor * layoutScalingFactor / DEFAULT_DPI; // 4
        }

        // The average DPI, same for X and Y on windows
        static float GetScreenDpi() // 2
        {
            float dpi;
            // A throwaway control supplies a Graphics for reading the DPI; the using block
            // disposes that Graphics.
            using (var graphics = new System.Windows.Forms.Control().CreateGraphics()) // 8
            {
                dpi = graphics.DpiX;
            }
            return dpi;
        }

        static float GetScreenScalingFactor()
        {
            float PhysicalScreenHeight = Win32Interop.GetPhysicalVerticalResolution(); // 5
            float LogicalScreenHeight = Win32Interop.GetLogicalVerticalResolution();
            // Ratio of desktop height to reported height; e.g. 2160 / 1440 = 1.5, and 1.0 when
            // they match.
            return PhysicalScreenHeight / LogicalScreenHeight; // 7
        }

        public static int DpiAware(this int dimension)  // 3
        {
            // The cast truncates toward zero, so 15 at a factor of 1.5 gives 22, not 23.
            return (int)(dimension * scalingFactor.Value);
        }

        // In physical pixels. Fullscreen application should use this.
        public static IEnumerable<Rect> DisplayWorkingAreas =>
            Screen.AllScreens.Select(s => s.WorkingArea)
                .Select(r => // 6
                {
                    // Divides by the factor, turning physical working-area pixels back into
                    // logical units; a factor of zero would give infinities.
                    var scalingFactor = DpiUtil.scalingFactor.Value; // 9
                    return new Rect(r.X / scalingFactor, r.Y / scalingFactor, r.Width / scalingFactor, r.Height / scalingFactor);
                });

        [Obsolete("Unscaled fonts are impossible to read on high-dpi displays.")]
        public static Font CreateUnscaledFont(string familyName, float emSize)
        {
            // Divides by the factor so the font looks the same size as it would at the default
            // DPI.
            return new Font(familyName, emSize / scalingFactor.Value);
        }
    }
}
/* DPI handling
 * 1 System.Drawing.Graphics is DPI aware on Windows Vista or up. Vista and up define a constant of 96 DPI.
 * 2 The actual DPI level as reported by graphics can be different on machines with high-resolution displays.
 * 3 Use this extension method to convert from logical to physical units.
 * 4 Due to the abovementioned change on Vista or up, we ought to take the 96.0 out of the calc.
 * 5 and 7 Windows also adds the "Change the size of the text, apps, and other items" setting which we need to take into account.
   Otherwise the textInput scaling factor would have been enough.
   Related: https://superuser.com/questions/979566/what-does-change-the-size-of-the-text-apps-and-other-items-mean-in-windows-10
 * 6 Per-monitor DPI capable apps must take this into account.
   Screen.Bounds is in device-independent pixels, Screen.WorkingArea is physical pixels.
 * 8 Always call Dispose, otherwise the application will eventually run out of memory.
 * 9 See 4
 */
