/*
 * Builds the session-start analytics event from the system info provider. The event gets a map of
 * system values keyed by fixed names and a sequence of screen entries. GetScreenData is an
 * iterator, so GetScreenInfo is only called, and the screens only read, when that sequence is
 * enumerated, not when GetAnalyticsEvent runs.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Analytics.Creators;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Analytics
{
    [Service]
    public class SessionStartAnalyticsEventCreator : ISessionStartAnalyticsEventCreator
    {
        private readonly ISystemInfoProvider systemInfoProvider;

        public SessionStartAnalyticsEventCreator(ISystemInfoProvider systemInfoProvider)
        {
            this.systemInfoProvider = systemInfoProvider;
        }

        public IAnalyticsEvent GetAnalyticsEvent()
        {
            return new SessionStartAnalyticsEvent(GetSystemData(), GetScreenData());
        }

        private IReadOnlyDictionary<string, string> GetSystemData()
        {
            var systemInfo = this.systemInfoProvider.GetSystemInfo();
            // The keys are fixed, and each value is passed through exactly as the provider's
            // string, including null.
            return new Dictionary<string, string>
            {
                ["os_name"] = systemInfo.OperatingSystemName,
                ["os_version"] = systemInfo.OperatingSystemVersion,
                ["ram_size_mb"] = systemInfo.PhysicalMemory,
                ["ui_culture"] = systemInfo.UICulture,
                ["number_of_screens"] = systemInfo.NumberOfScreens,
                ["processor_count"] = systemInfo.NumberOfCpus
            };
        }

        private IEnumerable<KeyValuePair<string, object>> GetScreenData()
        {
            var screenInfo = systemInfoProvider.GetScreenInfo();

            var primaryScreen = screenInfo.PrimaryScreen;
            // If the primary screen is null, the primary_screen entry is left out entirely.
            if (primaryScreen != null)
            {
                yield return new KeyValuePair<string, object>("primary_screen", new
                {
                    width = primaryScreen.Width,
                    height = primaryScreen.Height,
                    scaling_factor = primaryScreen.ScalingFactor
                });
            }

            // Exactly three auxiliary entries are always produced, so the set of keys stays the
            // same whatever the screen count, and a slot with no screen gets an empty object.
            // Example: with one auxiliary screen, auxiliary_screen_0 carries its width and height,
            // while auxiliary_screen_1 and auxiliary_screen_2 are empty objects. A fourth or later
            // screen is not reported. Unlike the primary entry, auxiliary entries carry no scaling
            // factor.
            const int amountOfAuxiliaryDisplays = 3;
            // ToArray allows the loop to index the screens and check their count. If
            // AuxiliaryScreens is null, this line throws when enumeration reaches it.
            var auxiliaryScreens = screenInfo.AuxiliaryScreens.ToArray();
            for (var i = 0; i < amountOfAuxiliaryDisplays; i++)
            {
                object properties = i < auxiliaryScreens.Length
                    ? new
                    {
                        width = auxiliaryScreens[i].Width,
                        height = auxiliaryScreens[i].Height
                    }
                    : new object();
                yield return new KeyValuePair<string, object>($"auxiliary_screen_{i}", properties);
            }
        }
    }
}
