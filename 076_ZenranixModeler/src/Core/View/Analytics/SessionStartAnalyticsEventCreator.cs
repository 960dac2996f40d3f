/*
 * Builds the session-start analytics event from two parts: a flat string dictionary of operating
 * system, runtime, theme and machine details, and a sequence of named screen entries. The system
 * part is read from the injected providers and from static runtime, theme and localization state
 * when GetAnalyticsEvent is called. The screen part is a lazy iterator, so it is read only when
 * the event enumerates it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Zenranix.Modeler.Analytics.Creators;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core.View.Environments;
using Zenranix.Modeler.Internationalization;
using static Zenranix.Modeler.Theming.ThemeManager;
using static Zenranix.Modeler.Utility.ObjectUtil;

namespace Zenranix.Modeler.Core.View.Analytics
{
    [Utility.Service]
    public class SessionStartAnalyticsEventCreator : ISessionStartAnalyticsEventCreator
    {
        private ISystemInfoProvider systemInfoProvider;
        private IStudioProInfoProvider studioProInfoProvider;
        private IVirtualMachineDetector virtualMachineDetector;

        public SessionStartAnalyticsEventCreator(ISystemInfoProvider systemInfoProvider, 
            IStudioProInfoProvider studioProInfoProvider,
            IVirtualMachineDetector virtualMachineDetector)
        {
            this.systemInfoProvider = systemInfoProvider;
            this.studioProInfoProvider = studioProInfoProvider;
            this.virtualMachineDetector = virtualMachineDetector;
        }

        public IAnalyticsEvent GetAnalyticsEvent()
        {
            return new SessionStartAnalyticsEvent(GetSystemData(), GetScreenData());
        }

        private Dictionary<string, string> GetSystemData()
        {
            var systemInfo = systemInfoProvider.GetSystemInfo();
            var isRunningInParallelsVm = virtualMachineDetector.IsRunningInParallelsVm;
            
            // Most values are already strings in SystemInfo and are copied unchanged, while the
            // boolean values become "True" or "False". ui_culture comes from the system info
            // provider, and ui_language is the current UI culture of Localizations.
            return new Dictionary<string, string>
            {
                ["os_name"] = systemInfo.OperatingSystemName,
                ["os_version"] = systemInfo.OperatingSystemVersion,
                ["os_architecture"] = RuntimeInformation.OSArchitecture.ToString(),
                ["process_architecture"] = RuntimeInformation.ProcessArchitecture.ToString(),
                ["dotnet_version"] = RuntimeInformation.FrameworkDescription,
                ["os_color_mode"] = systemInfo.OperatingSystemColorMode,
                ["os_apps_color_mode"] = systemInfo.OperatingSystemAppsColorMode,
                ["mode"] = CurrentTheme.ToLowerString(),
                ["ram_size_mb"] = systemInfo.PhysicalMemory,
                ["ui_culture"] = systemInfo.UICulture,
                ["number_of_screens"] = systemInfo.NumberOfScreens,
                ["processor_count"] = systemInfo.NumberOfCpus,
                ["self_contained"] = studioProInfoProvider.IsSelfContained().ToString(),
                ["render_mode"] = systemInfo.RenderMode,
                ["is_parallels_vm"] = isRunningInParallelsVm.ToString(),
                ["ui_language"] = Localizations.CurrentUICulture.Name
            };
        }

        /// <summary>
        /// Iterator method: nothing here runs, including GetScreenInfo, until the returned sequence
        /// is enumerated, and it all runs again on each enumeration. The primary_screen entry is
        /// left out when no primary screen is reported.
        /// </summary>
        private IEnumerable<KeyValuePair<string, object>> GetScreenData()
        {
            var screenInfo = systemInfoProvider.GetScreenInfo();

            var primaryScreen = screenInfo.PrimaryScreen;
            if (primaryScreen != null)
            {
                yield return new KeyValuePair<string, object>("primary_screen",
                    new 
                    {
                        width = primaryScreen.Width,
                        height = primaryScreen.Height,
                        scaling_factor = primaryScreen.ScalingFactor
                    });
            }

            // Exactly three auxiliary slots are always produced, so the key set is the same on
            // every machine. Screens after the third are dropped, and missing ones get an empty
            // object. For example, with one extra screen, auxiliary_screen_0 has its width and
            // height, and auxiliary_screen_1 and auxiliary_screen_2 are empty objects. Auxiliary
            // entries have no scaling factor.
            var auxiliaryScreens = screenInfo.AuxiliaryScreens.ToArray();
            for (var i = 0; i < 3; i++)
            {
                var auxiliaryProperties = i < auxiliaryScreens.Length
                    ? new 
                        {
                            width = auxiliaryScreens[i].Width, 
                            height = auxiliaryScreens[i].Height
                        }
                    : new object();
                yield return new KeyValuePair<string, object>($"auxiliary_screen_{i}", auxiliaryProperties);
            }
        }
    }
}
