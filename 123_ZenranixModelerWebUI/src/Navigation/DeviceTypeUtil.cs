/*
 * Turns a DeviceType into its preview page address and into its web ProfileKind, using two
 * extension methods built on the same three-way switch. In both, any value other than Desktop,
 * Tablet or Phone throws ArgumentOutOfRangeException.
 */
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.WebUI.Navigation
{
    internal static class DeviceTypeUtil
    {
        /// <summary>
        /// Picks the base page name for the device, then appends ".html" and a profile query built
        /// from the device's caption, so a Tablet result starts with
        /// "index-tablet-preview.html?profile=".
        /// </summary>
        public static string GetPreviewIndex(this DeviceType deviceType)
        {
            string index;
            switch (deviceType)
            {
                case DeviceType.Desktop:
                    index = "index";
                    break;
                case DeviceType.Tablet:
                    index = "index-tablet-preview";
                    break;
                case DeviceType.Phone:
                    index = "index-phone-preview";
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // ToLowerInvariant keeps the query value the same whatever the current culture is.
            return index + ".html?profile=" + deviceType.GetCaption().ToLowerInvariant();
        }

        /// <summary>
        /// The web profile kind of a device: Desktop is the responsive profile, Tablet and Phone
        /// their browser profiles.
        /// </summary>
        public static ProfileKind ToProfileKind(this DeviceType deviceType)
        {
            switch (deviceType)
            {
                case DeviceType.Desktop:
                    return ProfileKind.Responsive;
                case DeviceType.Tablet:
                    return ProfileKind.Tablet;
                case DeviceType.Phone:
                    return ProfileKind.Phone;
                default:
                    throw new ArgumentOutOfRangeException(nameof(deviceType));
            }
        }
    }
}
