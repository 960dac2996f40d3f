/*
 * Collects operating system, memory, culture, processor and screen details as strings and screen
 * records. GetSystemInfo passes the readings that can fail through RetrieveValue, so one
 * unreadable value becomes a placeholder and the rest of the record is still built. GetScreenInfo
 * reads the Windows Forms screen list and applies the DPI factor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Windows;
using Zenranix.Modeler.Core.View.Analytics;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Microsoft.VisualBasic.Devices;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.Core.View.Windows.Analytics
{
    [Service]
    internal class SystemInfoProvider: ISystemInfoProvider
    {
        public SystemInfo GetSystemInfo()
        {
            var computerInfo = new Computer().Info;

            // Only the OS name, OS version and memory go through RetrieveValue. Culture, screen
            // count and CPU count are read directly, so an exception there reaches the caller.
            return new SystemInfo(
                operatingSystemName: RetrieveValue(() => computerInfo.OSFullName),
                operatingSystemVersion: RetrieveValue(() => Environment.OSVersion.VersionString),
                physicalMemory: RetrieveValue(() => ToMegabytes(computerInfo.TotalPhysicalMemory)),
                uiCulture: CultureInfo.InstalledUICulture.Name,
                numberOfScreens: System.Windows.Forms.Screen.AllScreens.Length.ToString(),
                numberOfCpus: Environment.ProcessorCount.ToString());
        }

        public ScreenInfo GetScreenInfo()
        {
            // The factor DpiUtil.DpiAware gives for a unit value. It is stored on the primary
            // screen and divided into each secondary screen's size.
            var scale = DpiUtil.DpiAware(1);

            // Stays null when Windows Forms reports no primary screen.
            ScreenProperties primaryScreen = null;
            var screen = System.Windows.Forms.Screen.PrimaryScreen;
            if (screen != null)
            {
                // The primary screen keeps its raw Bounds size, and the factor is stored alongside
                // it rather than applied.
                primaryScreen = new ScreenProperties
                {
                    Width = screen.Bounds.Width,
                    Height = screen.Bounds.Height,
                    ScalingFactor = scale
                };
            }

            var secondaryScreens = new List<ScreenProperties>();

            // Each non-primary screen is listed with its bounds divided by the factor and no
            // ScalingFactor set. With a single monitor the list is empty.
            foreach (var screenToCheck in System.Windows.Forms.Screen.AllScreens.Where(x => !x.Primary))
            {
                secondaryScreens.Add(new ScreenProperties
                {
                    Width = screenToCheck.Bounds.Width / scale,
                    Height = screenToCheck.Bounds.Height / scale
                });
            }

            return new ScreenInfo(primaryScreen, secondaryScreens);
        }


        /// <summary>
        /// Runs the reader and turns a security, invalid-operation or Win32 error into a
        /// placeholder text. Any other exception type still propagates.
        /// </summary>
        private static string RetrieveValue(Func<string> valueFunc)
        {
            try
            {
                return valueFunc();
            }
            catch (Exception e) when (e is SecurityException || e is InvalidOperationException || e is Win32Exception)
            {
                return "<not available>";
            }
        }

        private static string ToMegabytes(ulong valueInBytes)
        {
            // Integer division truncates twice: 17,179,869,184 bytes gives 16384, and 1,572,863
            // bytes gives 1.
            return $"{valueInBytes / 1024 / 1024}";
        }
    }
}
