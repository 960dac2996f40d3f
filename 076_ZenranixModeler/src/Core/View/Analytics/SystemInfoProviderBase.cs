/*
 * Collects system and screen details for analytics from the .NET runtime, the Eto screen list and
 * the system theme detector. Physical memory and render mode are left to platform subclasses.
 * Reads that are known to fail are wrapped so those failures become a fixed placeholder string
 * instead of an exception.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using Eto.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.Analytics
{
    internal abstract class SystemInfoProviderBase : ISystemInfoProvider
    {
        protected const string VALUE_NOT_AVAILABLE = "<not available>";

        protected abstract ulong PhysicalMemory { get; }
        protected abstract string RenderMode { get; }

        /// <summary>
        /// Only the OS description, the OS version and the memory read are guarded. The other
        /// values are read directly, and RenderMode is passed on as the subclass returns it.
        /// </summary>
        public SystemInfo GetSystemInfo()
        {
            var (osColorMode, appsColorMode) = GetThemeInfo();
            return new SystemInfo(
                RetrieveValue(() => RuntimeInformation.OSDescription),
                RetrieveValue(() => Environment.OSVersion.VersionString),
                osColorMode,
                appsColorMode,
                RetrieveValue(() => ToMegabytes(PhysicalMemory)),
                CultureInfo.InstalledUICulture.Name,
                Screen.Screens.Count().ToString(),
                Environment.ProcessorCount.ToString(),
                RenderMode);
        }

        public ScreenInfo GetScreenInfo()
        {
            // The auxiliary screens are a deferred query over Screen.Screens, so they are read
            // when they are consumed, not when this method runs.
            var primaryScreen = GetScreenProperties(Screen.PrimaryScreen);
            var auxiliaryScreens =
                Screen.Screens
                    .Where(screen => !screen.IsPrimary)
                    .Select(GetScreenProperties);
            return new ScreenInfo(primaryScreen, auxiliaryScreens);
        }

        private static ScreenProperties GetScreenProperties(Screen screen)
        {
            return new ScreenProperties()
            {
                Width = (int)screen.Bounds.Width,
                Height = (int)screen.Bounds.Height,
                ScalingFactor = screen.LogicalPixelSize
            };
        }

        /// <summary>
        /// Only security, invalid-operation and Win32 exceptions become the placeholder. Any other
        /// exception propagates out of GetSystemInfo.
        /// </summary>
        private static string RetrieveValue(Func<string> valueFunc)
        {
            try
            {
                return valueFunc();
            }
            catch (Exception exception) when (
                exception is SecurityException ||
                exception is InvalidOperationException ||
                exception is Win32Exception)
            {
                return VALUE_NOT_AVAILABLE;
            }
        }

        /// <summary>
        /// Integer division truncates: 1,610,612,736 bytes gives 1536, and 1,048,575 bytes gives 0.
        /// </summary>
        private static string ToMegabytes(ulong valueInBytes)
        {
            return (valueInBytes / (1024 * 1024)).ToString();
        }

        private static (string osColorMode, string appsColorMode) GetThemeInfo()
        {
            var themeInfo = new SystemThemeDetector().GetThemeInfo();
            var operatingSystemColorMode = GetOsColorModeString(themeInfo.OsColorMode);
            var operatingSystemAppsColorMode = GetOsColorModeString(themeInfo.AppsColorMode);
            return (operatingSystemColorMode, operatingSystemAppsColorMode);
        }

        /// <summary>
        /// NoPreference maps to the same placeholder as a failed read. Any other enum value throws,
        /// and nothing in GetSystemInfo catches that exception.
        /// </summary>
        private static string GetOsColorModeString(OsColorMode colorMode)
        {
            return colorMode switch
            {
                OsColorMode.NoPreference => VALUE_NOT_AVAILABLE,
                OsColorMode.Light => "light",
                OsColorMode.Dark => "dark",
                _ => throw new ArgumentOutOfRangeException(nameof(colorMode), colorMode, null)
            };
        }
    }
}
