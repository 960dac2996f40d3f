/*
 * Pixel-size constants for icons, plus arrays listing the PNG icon and favicon sizes.
 */
namespace Zenranix.Modeler.WebUI.Deployment
{

    public static class ImageSizes
    {
        public const int APPLE_TOUCH_ICON_SIZE = 180;
        public const int MINIMUM_APP_ICON_SIZE = 512;

        /// <summary>
        /// Ascending order; the last entry equals MINIMUM_APP_ICON_SIZE.
        /// </summary>
        public static readonly int[] PngIconSizes = new[] { 16, 32, 192, 512 };
        public static readonly int[] FaviconSizes = new[] { 16, 32 };
    }
}
