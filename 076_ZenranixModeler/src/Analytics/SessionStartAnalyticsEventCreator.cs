/*
 * Builds a session-start analytics event that describes the machine, from a string dictionary of
 * system facts and a sequence of screen entries. System values that can fail to be read are
 * wrapped, so a failure gives a placeholder rather than aborting the event. The screen data comes
 * from an iterator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using Microsoft.VisualBasic.Devices;
using Zenranix.Modeler.Analytics.Creators;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics
{
    [Service]
    public class SessionStartAnalyticsEventCreator : ISessionStartAnalyticsEventCreator
    {
        public IAnalyticsEvent GetAnalyticsEvent()
        {
           return new SessionStartAnalyticsEvent(GetSystemData(), GetScreenData());
        }

        /// <summary>
        /// OS name, OS version and RAM are read through RetrieveValue. Culture, screen count and
        /// processor count are read directly, so an exception from any of them reaches the caller.
        /// </summary>
        private static IReadOnlyDictionary<string, string> GetSystemData()
        {
            var computer = new Computer();
            var computerInfo = computer.Info;

            return new Dictionary<string, string>
            {
                ["os_name"] = RetrieveValue(() => computerInfo.OSFullName),
                ["os_version"] = RetrieveValue(() => Environment.OSVersion.VersionString),
                ["ram_size_mb"] = RetrieveValue(() => ToMegabytes(computerInfo.TotalPhysicalMemory)),
                ["ui_culture"] = CultureInfo.InstalledUICulture.Name,
                ["number_of_screens"] = Screen.AllScreens.Length.ToString(),
                ["processor_count"] = Environment.ProcessorCount.ToString()
            };
        }

        /// <summary>
        /// Only SecurityException, InvalidOperationException and Win32Exception become "&lt;not
        /// available&gt;". Any other exception propagates.
        /// </summary>
        private static string RetrieveValue(Func<string> valueFunc)
        {
            try
            {
                return valueFunc();
            }
            catch (Exception ex) when ((ex is SecurityException) ||
                                     (ex is InvalidOperationException) ||
                                     (ex is Win32Exception))
            {
                return "<not available>";
            }
        }

        /// <summary>
        /// Because this is an iterator, the screens are queried only when the returned sequence is
        /// enumerated, and they are queried again on each enumeration.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, object>> GetScreenData()
        {
            // Computed once and used in two ways: as the primary screen's reported scaling factor
            // and as the divisor for auxiliary screen sizes.
            var primaryScreenFactor = DpiUtil.DpiAware(1f);

            var primaryScreen = Screen.PrimaryScreen;
            if (primaryScreen != null)
            {
                yield return new KeyValuePair<string, object>("primary_screen", new
                {
                    width = primaryScreen.Bounds.Width,
                    height = primaryScreen.Bounds.Height,
                    scalingFactor = primaryScreenFactor
                });
            }

            var allAuxiliaryScreens = Screen.AllScreens.Where(x => !x.Primary).ToArray();
            // Always yields exactly three auxiliary_screen_N entries. With one secondary screen,
            // auxiliary_screen_0 holds its size and entries 1 and 2 are empty objects. Screens
            // beyond the third are left out.
            for (var i = 0; i < 3; i++)
            {
                var screenData = i < allAuxiliaryScreens.Length
                    ? AddScreenData(primaryScreenFactor, allAuxiliaryScreens[i])
                    : new { };

                yield return new KeyValuePair<string, object>($"auxiliary_screen_{i}", screenData);
            }
        }

        /// <summary>
        /// Divides the raw bounds by the primary factor and truncates the result. For example, a
        /// width of 2560 with factor 1.5 gives 1706.
        /// </summary>
        private static object AddScreenData(float primaryScreenFactor, Screen currentScreen)
        {
            return new
            {
                width = (int)(currentScreen.Bounds.Width / primaryScreenFactor),
                height = (int)(currentScreen.Bounds.Height / primaryScreenFactor)
            };
        }

        /// <summary>
        /// Integer division by 1,048,576 (2^20) truncates. For example, 8,589,934,592 bytes gives
        /// "8192".
        /// </summary>
        private static string ToMegabytes(ulong valueInBytes)
        {
            return $"{valueInBytes / 1_048_576}";
        }
    }
}
