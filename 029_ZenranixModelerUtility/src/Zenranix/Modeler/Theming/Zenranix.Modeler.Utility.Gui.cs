/*
 * Provides Windows Forms helpers: native queries for the active window handle and the screen's
 * vertical resolution, image scaling extensions, and lookup of menu items by a path of display
 * names. Image scaling runs in two stages: Scale and ScaleDown compute target sizes through
 * DpiUtil.DpiAware, while ScaleDpiUnaware takes the size as given. Both stages then hand the work
 * to ScalingUtil's smooth or fast function, chosen by one flag. Menu lookup descends one drop-down
 * level per path segment.
 */
using Zenranix.Modeler.Theming;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace Zenranix.Modeler.Theming {
public static class Win32Interop
{
    public static IntPtr GetActiveWindowHandle()
    {
        return GetActiveWindow();
    }

    /// <summary>
    /// Graphics.FromHwnd(IntPtr.Zero) targets the whole screen, so the device context describes the
    /// display rather than a window. DESKTOPVERTRES gives the physical pixel height, as opposed to
    /// VERTRES in the next method.
    /// </summary>
    public static int GetPhysicalVerticalResolution()
    {
        var hdc = Graphics.FromHwnd(IntPtr.Zero).GetHdc();
        return GetDeviceCaps(hdc, (int) DeviceCap.DESKTOPVERTRES);
    }

    public static int GetLogicalVerticalResolution()
    {
        var hdc = Graphics.FromHwnd(IntPtr.Zero).GetHdc();
        return GetDeviceCaps(hdc, (int) DeviceCap.VERTRES);
    }

    /// <summary>
    /// Index values passed to GetDeviceCaps to choose which capability it reports.
    /// </summary>
    private enum DeviceCap
    {
        VERTRES = 10,
        DESKTOPVERTRES = 117
    }

    [DllImport("user32.dll")]
    private static extern IntPtr GetActiveWindow();

    [DllImport("gdi32.dll")]
    private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
}
}


namespace Zenranix.Modeler.Utility
{
    public static class ImageScaler
    {
        public static Image Scale(this Image image, double scaleFactor, bool useSmoothScaling = true)
        {
            // Example: a 200x100 image with factor 0.5 gives 100 and 50 before the DpiAware
            // adjustment. Convert.ToInt32 rounds to the nearest integer instead of truncating.
            var width = Convert.ToInt32(Theming.DpiUtil.DpiAware(image.Width * scaleFactor));
            var height = Convert.ToInt32(Theming.DpiUtil.DpiAware(image.Height * scaleFactor));
            return GetScalingFunc(useSmoothScaling)(image, width, height);
        }

        public static Image ScaleDown(this Image image, int maxWidth, int maxHeight, bool useSmoothScaling = true)
        {
            // Returns the same instance, not a copy, when the input is null or already fits.
            if (image == null || (image.Width <= maxWidth && image.Height <= maxHeight))
            {
                return image;
            }

            // Taking the smaller ratio makes both sides fit and keeps the aspect ratio. Example:
            // 400x200 into 100x100 gives min(0.25, 0.5) = 0.25, so the image becomes 100x50 before
            // the DpiAware step in Scale.
            var ratio = Math.Min((double) maxWidth/image.Width, (double) maxHeight/image.Height);
            return image.Scale(ratio, useSmoothScaling);
        }

        /// <summary>
        /// Creates a new scaled image. Resizes the given image to the passed size without taking DPI resolution into account.
        /// </summary>
        /// <param name="image">The image to scale.</param>
        /// <param name="width">Width of the target image.</param>
        /// <param name="height">Height of the target image.</param>
        /// <returns>A scaled image</returns>
        public static Image ScaleDpiUnaware(this Image image, int width, int height, bool useSmoothScaling = true)
        {
            // Zero-sized or already matching images are returned unchanged, so the caller may get
            // back the original instance.
            if (image == null || image.Width == 0 || image.Height == 0 || (image.Width == width && image.Height == height))
            {
                return image;
            }

            return GetScalingFunc(useSmoothScaling)(image, width, height);
        }

        private static Func<Image,int,int,Image> GetScalingFunc(bool useSmoothScaling)
        {
            return useSmoothScaling ? ScalingUtil.ScaleSmooth : ScalingUtil.ScaleFast;
        }
    }
}




namespace Zenranix.Modeler.Utility
{
    public static class MenuUtil
    {
        public static ToolStripMenuItem GetMenuWithPath(this MenuStrip menuStrip, params string[] menuDisplayNamePath)
        {
            return GetMenuWithPath(menuStrip.Items, menuDisplayNamePath);
        }

        public static ToolStripMenuItem GetMenuWithPath(this ToolStrip toolStrip, params string[] menuDisplayNamePath)
        {
            return GetMenuWithPath(toolStrip.Items, menuDisplayNamePath);
        }

        /// <summary>
        /// Only ToolStripMenuItem entries count, so separators and other item types are skipped at
        /// every level. An empty path returns null. Any segment with no match throws, and the
        /// message shows the full path.
        /// </summary>
        private static ToolStripMenuItem GetMenuWithPath(IEnumerable itemCollection, IEnumerable<string> menuDisplayNamePath)
        {
            ToolStripMenuItem menuItem = null;
            var subItems = itemCollection.OfType<ToolStripMenuItem>();
            var menuDisplayNames = menuDisplayNamePath.ToList();

            foreach (var menuDisplayName in menuDisplayNames)
            {
                // When several items match at one level, the first one wins.
                menuItem = subItems.FirstOrDefault(i => MatchesDisplayName(i.Text, menuDisplayName));
                if (menuItem == null)
                {
                    throw new ArgumentException($"No menu found with path [{string.Join("/", menuDisplayNames)}]",
                        nameof(menuDisplayNamePath));
                }

                subItems = menuItem.DropDownItems.OfType<ToolStripMenuItem>();
            }
            return menuItem;
        }

        private static bool MatchesDisplayName(string menuText, string displayName)
        {
            return FilterOutShortCutKeys(menuText).SequenceEqual(FilterOutShortCutKeys(displayName));
        }

        private static IEnumerable<char> FilterOutShortCutKeys(string text)
        {
            // Removes every '&' mnemonic marker, so "&File" matches "File". Null text is treated
            // as empty.
            return text?.Where(c => c != '&') ?? Enumerable.Empty<char>();
        }
    }
}
